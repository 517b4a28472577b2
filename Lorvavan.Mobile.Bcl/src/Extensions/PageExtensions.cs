/*
 * Reports whether a Xamarin.Forms page is modal by checking whether it implements IModalPage.
 */
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Xamarin.Forms;
using Page = Xamarin.Forms.Page;

namespace Lorvavan.Mobile.Bcl.Extensions
{
    public static class PageExtensions
    {
        public static bool IsModal(this Page page)
        {
            return page is IModalPage;
        }
    }
}
