/*
 * Contract returning, asynchronously, the NavigationRequest for the initial error view.
 */
using System.Threading.Tasks;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
    public interface IInitialErrorViewRetriever
    {
        Task<NavigationRequest> GetInitialErrorViewAsync();
    }
}
