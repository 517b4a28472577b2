/*
 * Handles the screen shown after activation succeeds, which leads to the home screen.
 * LoadedExecuted blocks the startup, sleep and resume steps plus this view's loading and unloading
 * events. Unloaded calls are skipped until NextExecuted unblocks unloading and navigates home. The
 * unload that follows releases the app-level blocks and the loading event; NextExecuted has
 * already cleared the unloading one.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Mobile.Backend.BusinessLogic;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class ActivationSuccessViewModel : ViewModelBase
    {
        private const string SourceFilePath = "/Users/builduser/BuildAgent/work/b10b73a2f6da4c46/src/ESS/Lorvavan.Mobile.Ess/ViewModels/ActivationSuccessViewModel.cs";

        private readonly ILifecycleEventBlocker lifecycleEventBlocker;
        private readonly ILogger logger;
        private readonly INavigationService navigationService;

        public RelayCommand LoadedCommand { get; private set; }

        public RelayCommand UnloadedCommand { get; private set; }

        public RelayCommand NextCommand { get; private set; }

        public ActivationSuccessViewModel(ILifecycleEventBlocker leb, ILogger l, INavigationService ns)
        {
            lifecycleEventBlocker = leb;
            logger = l;
            navigationService = ns;

            LoadedCommand = new RelayCommand(LoadedExecuted);

            UnloadedCommand = new RelayCommand(UnloadedExecuted);

            NextCommand = new RelayCommand(NextExecuted);
        }

        private void LoadedExecuted()
        {
            // A blocked loading event means this screen is already set up, so repeated Loaded
            // calls do nothing until UnloadedExecuted unblocks it.
            var isLoadingEventBlocked = lifecycleEventBlocker.CheckIsLoadingEventBlocked(nameof(ActivationSuccessViewModel));
            if (isLoadingEventBlocked) return;

            logger.LogEmptyTrace(SourceFilePath, nameof(LoadedExecuted));

            lifecycleEventBlocker.BlockStartupSteps();
            lifecycleEventBlocker.BlockSleepSteps();
            lifecycleEventBlocker.BlockResumeSteps();

            lifecycleEventBlocker.BlockLoadingEvent(nameof(ActivationSuccessViewModel));
            lifecycleEventBlocker.BlockUnloadingEvent(nameof(ActivationSuccessViewModel));
        }

        private void UnloadedExecuted()
        {
            // The cleanup runs only after NextExecuted has lifted the unloading block set at load.
            var isUnloadingEventBlocked = lifecycleEventBlocker.CheckIsUnloadingEventBlocked(nameof(ActivationSuccessViewModel));
            if (isUnloadingEventBlocked) return;

            logger.LogEmptyTrace(SourceFilePath, nameof(UnloadedExecuted));

            lifecycleEventBlocker.UnblockStartupSteps();
            lifecycleEventBlocker.UnblockSleepSteps();
            lifecycleEventBlocker.UnblockResumeSteps();

            // Only the loading event is released here, because passing the check above means the
            // unloading event was already unblocked.
            lifecycleEventBlocker.UnblockLoadingEvent(nameof(ActivationSuccessViewModel));
        }

        private void NextExecuted()
        {
            logger.LogEmptyTrace(SourceFilePath, nameof(NextExecuted));
            // Unblocked first so the unload caused by navigating home is not skipped.
            lifecycleEventBlocker.UnblockUnloadingEvent(nameof(ActivationSuccessViewModel));

            navigationService.NavigateTo(nameof(HomeViewModel));
        }
    }
}
