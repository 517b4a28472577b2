/*
 * Chooses the first screen to show when the start view loads. Each Loaded command asks three
 * retrievers in a fixed priority (error, then registration, then unauthenticated) and navigates to
 * the first one that returns a NavigationRequest. If all three return null, the authenticated-view
 * navigator picks the target itself. Unloading resets the stored lifecycle event to Startup and
 * clears the navigation service's history.
 */
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Lorvavan.Mobile.Models.Ui;

namespace Lorvavan.Mobile.Ess.ViewModels
{
	public class InitialViewModel : ViewModelBase
    {
        #region Private variables

        private readonly IInitialAuthenticatedViewNavigator initialAuthenticatedViewNavigator;
        private readonly IInitialErrorViewRetriever initialErrorViewRetriever;
        private readonly IInitialRegistrationViewRetriever initialRegistrationViewRetriever;
        private readonly IInitialUnauthenticatedViewRetriever initialUnauthenticatedViewRetriever;
        private readonly ILogger logger;
        private readonly INavigationService navigationService;
        /// <summary>
        /// Starts as Startup and is overwritten by each Loaded call. Within this class it is only
        /// ever written, never read.
        /// </summary>
        private AppLifecycleEvent appLifecycleEvent;

        #endregion

        #region Command Properties

        public AsyncCommand<AppLifecycleEvent> LoadedCommand { get; private set; }
        public RelayCommand UnloadedCommand { get; private set; }

        #endregion

        public InitialViewModel(IInitialAuthenticatedViewNavigator iavn,
            IInitialErrorViewRetriever ievr,
            IInitialRegistrationViewRetriever irvr,
            IInitialUnauthenticatedViewRetriever iuvr,
            ILogger l,
            INavigationService ns)
        {
            initialAuthenticatedViewNavigator = iavn;
            initialErrorViewRetriever = ievr;
            initialRegistrationViewRetriever = irvr;
            initialUnauthenticatedViewRetriever = iuvr;
            navigationService = ns;
            logger = l;

            // InitializeVariables calls the logger, so it runs only after the injected logger has
            // been stored. It is shared with UnloadedExecuted so that construction and unload
            // leave the same starting state.
            InitializeVariables();

            LoadedCommand = new AsyncCommand<AppLifecycleEvent>(LoadedExecuted);
            UnloadedCommand = new RelayCommand(UnloadedExecuted);
        }

        private void InitializeVariables()
        {
            logger.LogEmptyTrace();

            appLifecycleEvent = AppLifecycleEvent.Startup;
        }

        /// <summary>
        /// The order of the checks decides the result. A retriever is awaited only when every
        /// earlier one returned null. For example, when the error retriever returns a request, the
        /// registration and unauthenticated retrievers are never called.
        /// </summary>
        private async Task LoadedExecuted(AppLifecycleEvent ale)
        {
            logger.LogTrace($"{nameof(AppLifecycleEvent)}: {ale}");

            appLifecycleEvent = ale;

            NavigationRequest initialErrorView = await initialErrorViewRetriever.GetInitialErrorViewAsync();
            if (initialErrorView != null)
            {
                // A null Parameter is logged as the text NULL. NavigateTo below still receives the
                // null itself.
                logger.LogDebug($"Next view: {initialErrorView.PageKey}, Parameter: {initialErrorView.Parameter?.ToString() ?? "NULL"}");

                navigationService.NavigateTo(initialErrorView.PageKey, initialErrorView.Parameter);

                // Returning here stops the later checks from starting a second navigation in the
                // same load.
                return;
            }

            NavigationRequest initialRegistrationView = await initialRegistrationViewRetriever.GetInitialRegistrationViewAsync();
            if (initialRegistrationView != null)
            {
                logger.LogDebug($"Next view: {initialRegistrationView.PageKey}, Parameter: {initialRegistrationView.Parameter?.ToString() ?? "NULL"}");

                navigationService.NavigateTo(initialRegistrationView.PageKey, initialRegistrationView.Parameter);

                return;
            }

            NavigationRequest initialUnauthenticatedView = await initialUnauthenticatedViewRetriever.GetInitialViewAsync();
            if (initialUnauthenticatedView != null)
            {
                logger.LogDebug($"Next view: {initialUnauthenticatedView.PageKey}, Parameter: {initialUnauthenticatedView.Parameter?.ToString() ?? "NULL"}");

                navigationService.NavigateTo(initialUnauthenticatedView.PageKey, initialUnauthenticatedView.Parameter);

                return;
            }

            // This is reached only when all three retrievers returned null. This navigator decides
            // its own target and parameter.
            initialAuthenticatedViewNavigator.NavigateToInitialView();
        }

        private void UnloadedExecuted()
        {
            logger.LogEmptyTrace();

            InitializeVariables();
            // The history is cleared after the lifecycle event is reset, so unloading leaves the
            // navigation service without earlier pages.
            navigationService.ClearNavigationHistory();
        }
    }
}
