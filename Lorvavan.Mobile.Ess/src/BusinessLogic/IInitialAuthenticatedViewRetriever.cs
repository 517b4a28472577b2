/*
 * Contract returning, synchronously, the initial authenticated view's NavigationRequest.
 */
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
    public interface IInitialAuthenticatedViewRetriever
    {
        NavigationRequest GetInitialView();
    }
}
