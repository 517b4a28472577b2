/*
 * Contract with one method that navigates to the initial view.
 */
namespace Lorvavan.Mobile.Ess.BusinessLogic
{
    public interface IInitialAuthenticatedViewNavigator
    {
        void NavigateToInitialView();
    }
}
