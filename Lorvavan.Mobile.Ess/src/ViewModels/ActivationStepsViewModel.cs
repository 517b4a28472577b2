/*
 * Handles an activation step screen that leads on to token creation. Loading blocks the app's
 * startup, sleep and resume steps and this view's unloading event, so Unloaded calls are skipped
 * until NextExecuted unblocks unloading and navigates. The unload that follows then releases the
 * three app-level blocks. The loading event is neither checked nor blocked here, so every Loaded
 * reapplies the blocks.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Mobile.Backend.BusinessLogic;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class ActivationStepsViewModel : ViewModelBase
    {
        private const string SourceFilePath = "/Users/builduser/BuildAgent/work/b10b73a2f6da4c46/src/ESS/Lorvavan.Mobile.Ess/ViewModels/ActivationStepsViewModel.cs";

        private readonly ILifecycleEventBlocker lifecycleEventBlocker;
        private readonly ILogger logger;
        private readonly INavigationService navigationService;

        public RelayCommand LoadedCommand { get; private set; }

        public RelayCommand UnloadedCommand { get; private set; }

        public RelayCommand NextCommand { get; private set; }

        public ActivationStepsViewModel(ILifecycleEventBlocker leb, ILogger l, INavigationService ns)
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
            logger.LogEmptyTrace(SourceFilePath, nameof(LoadedExecuted));

            // These are held from load until the unload that follows NextExecuted.
            lifecycleEventBlocker.BlockStartupSteps();
            lifecycleEventBlocker.BlockSleepSteps();
            lifecycleEventBlocker.BlockResumeSteps();

            lifecycleEventBlocker.BlockUnloadingEvent(nameof(ActivationStepsViewModel));
        }

        private void UnloadedExecuted()
        {
            // Skipped while the unloading block set by LoadedExecuted is in place; only
            // NextExecuted lifts it.
            var isUnloadingEventBlocked = lifecycleEventBlocker.CheckIsUnloadingEventBlocked(nameof(ActivationStepsViewModel));
            if (isUnloadingEventBlocked) return;

            logger.LogEmptyTrace(SourceFilePath, nameof(UnloadedExecuted));

            lifecycleEventBlocker.UnblockStartupSteps();
            lifecycleEventBlocker.UnblockSleepSteps();
            lifecycleEventBlocker.UnblockResumeSteps();
        }

        private void NextExecuted()
        {
            logger.LogEmptyTrace(SourceFilePath, nameof(NextExecuted));
            // Unblocked before navigating so the Unloaded raised by leaving this screen reaches
            // the cleanup in UnloadedExecuted.
            lifecycleEventBlocker.UnblockUnloadingEvent(nameof(ActivationStepsViewModel));

            navigationService.NavigateTo(nameof(CreateTokenViewModel));
        }
    }
}
