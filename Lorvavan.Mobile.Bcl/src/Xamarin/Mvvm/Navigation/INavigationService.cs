/*
 * Contract for string-keyed page navigation with an optional object parameter, a back step, the
 * current key, history clearing and the last request.
 */
namespace Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation
{
    public interface INavigationService
    {
        bool IsInitialized { get; }
        string CurrentPageKey { get; }

        void GoBack();
        void NavigateTo(string pageKey);
        void NavigateTo(string pageKey, object parameter);
        NavigationRequest GetLastNavigationRequest();
        void ClearNavigationHistory();
    }
}
