using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation
{
    /// <summary>
    /// An ordinary page to be used in for modal views
    /// which avoids common alignment pitfalls for Xamarin.
    /// </summary>
    public class ModalPage
        : ContentPage
        , IModalPage
    {
        public ModalPage()
        {
            // Only iOS gets the extra 20 units of top padding, added to whatever padding was
            // already set; with a top of 0 the result is 20. Other platforms keep their padding
            // unchanged.
            if (Device.RuntimePlatform != Device.iOS)
                return;

            Padding = new Thickness(Padding.Left, Padding.Top + 20, Padding.Right, Padding.Bottom);
        }
    }
}
