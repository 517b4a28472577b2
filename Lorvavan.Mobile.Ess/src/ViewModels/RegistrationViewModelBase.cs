/*
 * Serves as the shared base for registration step view models. It holds the services every step
 * uses and offers a confirmed Cancel, which deletes the saved registration progress and goes to
 * whatever initial unauthenticated view the retriever returns. It also wraps navigation and
 * lifecycle blocking. Loading and unloading blocks are keyed by the runtime type name, so each
 * derived view model has its own flags, while startup, sleep and resume steps are blocked or
 * unblocked as a whole. GoToNextView lifts this view's loading and unloading blocks before
 * navigating. An Unloaded event that is not blocked lifts every block and resets the derived state
 * through InitializeVariables.
 */
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Mobile.Backend.BusinessLogic;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Lorvavan.Mobile.Localization;
using Lorvavan.Mobile.Models.Preferences;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public abstract class RegistrationViewModelBase : GalaSoft.MvvmLight.ViewModelBase
    {
        protected readonly IAppCenterAnalyticsLogger _appCenterAnalyticsLogger;
        protected readonly ICommandCanExecuteEventRaiser _commandCanExecuteEventRaiser;
        protected readonly IDialogService _dialogService;
        protected readonly IInitialUnauthenticatedViewRetriever _initialUnauthenticatedViewRetriever;
        protected readonly ILifecycleEventBlocker _lifecycleEventBlocker;
        protected readonly ILogger _logger;
        protected readonly INavigationService _navigationService;
        protected readonly IUserRegistrationApiService _userRegistrationApiService;
        /// <summary>
        /// Holds the stored RegistrationProgress; steps read and write it, and Cancel removes it.
        /// </summary>
        protected readonly ILorvavanPreferencesService<RegistrationProgress> _registrationProgressPreferencesService;

        public AsyncCommand CancelCommand { get; private set; }

        public RelayCommand UnloadedCommand { get; private set; }

        public RegistrationViewModelBase(IAppCenterAnalyticsLogger appCenterAnalyticsLogger,
                                         ICommandCanExecuteEventRaiser commandCanExecuteEventRaiser,
                                         IDialogService dialogService,
                                         IInitialUnauthenticatedViewRetriever initialUnauthenticatedViewRetriever,
                                         ILifecycleEventBlocker lifecycleEventBlocker,
                                         ILogger logger,
                                         INavigationService navigationService,
                                         IUserRegistrationApiService userRegistrationApiService,
                                         ILorvavanPreferencesService<RegistrationProgress> registrationProgressPreferencesService)
        {
            _appCenterAnalyticsLogger = appCenterAnalyticsLogger;
            _commandCanExecuteEventRaiser = commandCanExecuteEventRaiser;
            _dialogService = dialogService;
            _initialUnauthenticatedViewRetriever = initialUnauthenticatedViewRetriever;
            _lifecycleEventBlocker = lifecycleEventBlocker;
            _logger = logger;
            _navigationService = navigationService;
            _userRegistrationApiService = userRegistrationApiService;
            _registrationProgressPreferencesService = registrationProgressPreferencesService;

            // Passed no can-execute delegate, so Cancel has no enabling condition of its own here.
            CancelCommand = new AsyncCommand(CancelExecuted, null, null, false, true);

            UnloadedCommand = new RelayCommand(UnloadedExecuted);
        }

        /// <summary>
        /// Derived classes reset their bindable state here; the base calls it after an Unloaded
        /// event that is not blocked.
        /// </summary>
        protected abstract void InitializeVariables();

        /// <summary>
        /// Navigates without a page parameter.
        /// </summary>
        protected void GoToNextView(string pageKey)
        {
            GoToNextView(pageKey, null);
        }

        protected void GoToNextView(string pageKey, object parameter)
        {
            // GetType().Name is the derived type's name, for example
            // "RegistrationVerificationViewModel", which matches the nameof key the derived Loaded
            // handler checks.
            _lifecycleEventBlocker.UnblockLoadingEvent(GetType().Name);
            _lifecycleEventBlocker.UnblockUnloadingEvent(GetType().Name);

            _navigationService.NavigateTo(pageKey, parameter);
        }

        /// <summary>
        /// Blocks startup, sleep and resume steps as a whole, plus loading and unloading for this
        /// type only.
        /// </summary>
        protected void BlockAllLifecycleEvents()
        {
            _lifecycleEventBlocker.BlockStartupSteps();
            _lifecycleEventBlocker.BlockSleepSteps();
            _lifecycleEventBlocker.BlockResumeSteps();
            _lifecycleEventBlocker.BlockLoadingEvent(GetType().Name);
            _lifecycleEventBlocker.BlockUnloadingEvent(GetType().Name);
        }

        /// <summary>
        /// The exact reverse of BlockAllLifecycleEvents, covering the same five steps.
        /// </summary>
        protected void UnblockAllLifecycleEvents()
        {
            _lifecycleEventBlocker.UnblockStartupSteps();
            _lifecycleEventBlocker.UnblockSleepSteps();
            _lifecycleEventBlocker.UnblockResumeSteps();
            _lifecycleEventBlocker.UnblockLoadingEvent(GetType().Name);
            _lifecycleEventBlocker.UnblockUnloadingEvent(GetType().Name);
        }

        /// <summary>
        /// The dialog's Yes and No answer becomes a bool, and no callback is passed.
        /// </summary>
        private async Task CancelExecuted()
        {
            _logger.LogEmptyTrace();

            var isCancelling = await _dialogService.ShowMessage(StringResources.Generic_Registration_CancelDialogMessage,
                                                                StringResources.Generic_Registration_CancelDialogTitle,
                                                                StringResources.Generic_Yes,
                                                                StringResources.Generic_No,
                                                                (System.Action<bool>)null);

            // Answering No leaves the stored progress and the current view unchanged.
            if (!isCancelling) return;

            // Records the class name of the step being cancelled as the "Step" value of the
            // analytics event.
            _appCenterAnalyticsLogger.LogEventAsync("Registration cancelled", "Step", this.GetType().Name);

            // Stored progress is deleted only after the user confirms, and before the initial view
            // is fetched.
            _registrationProgressPreferencesService.Remove();

            Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation.NavigationRequest initialNavigationRequest = await _initialUnauthenticatedViewRetriever.GetInitialViewAsync();

            // Goes through GoToNextView so this view's loading and unloading blocks are lifted
            // before leaving.
            GoToNextView(initialNavigationRequest.PageKey, initialNavigationRequest.Parameter);
        }

        /// <summary>
        /// While Loaded's BlockAllLifecycleEvents is in effect, Unloaded returns early. Once
        /// GoToNextView has lifted this type's unloading block, the next Unloaded lifts every block
        /// and resets state.
        /// </summary>
        private void UnloadedExecuted()
        {
            bool isUnloadingEventBlocked = _lifecycleEventBlocker.CheckIsUnloadingEventBlocked(GetType().Name);
            if (isUnloadingEventBlocked) return;

            _logger.LogEmptyTrace();

            UnblockAllLifecycleEvents();
            InitializeVariables();
        }
    }
}
