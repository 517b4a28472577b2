/*
 * Contract for a single hook that receives a Xamarin.Forms Page instance.
 */
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation
{
    public interface IPageInstancePostProcessor
    {
        void ApplyPostProcessing(Page page);
    }
}
