namespace Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation
{
    /// <summary>
    /// Marks a page that is shown modally.
    /// </summary>
    public interface IModalPage
    {
    }
}
