/*
 * Contract returning the initial unauthenticated view's NavigationRequest, with an overload that
 * takes whether to use automatic login.
 */
using System.Threading.Tasks;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
    public interface IInitialUnauthenticatedViewRetriever
    {
        Task<NavigationRequest> GetInitialViewAsync();
        Task<NavigationRequest> GetInitialViewAsync(bool useAutomaticLogin);
    }
}
