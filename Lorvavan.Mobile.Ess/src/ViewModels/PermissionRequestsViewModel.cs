/*
 * Runs the permission request screen shown before profile settings. On load it blocks the app's
 * startup, sleep and resume steps and this view model's unloading event. It then checks every
 * permission in AppPermissions.REQUESTED_PERMISSIONS and moves straight on to
 * ProfileSettingsViewModel if all are granted. Otherwise the prompt command requests them, logs
 * each status to analytics, and moves on whatever the outcome. Moving on lifts the unloading block
 * first, so a later Unloaded command is honoured and releases the startup, sleep and resume
 * blocks; one arriving earlier is ignored and leaves them blocked.
 */
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.Bcl.Xamarin.Permissions;
using Lorvavan.Mobile.Backend.BusinessLogic;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Ess.Constants;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class PermissionRequestsViewModel : ViewModelBase
    {
        // Field(s):
        private readonly IAppCenterAnalyticsLogger appCenterAnalyticsLogger;
        private readonly ILifecycleEventBlocker lifecycleEventBlocker;
        private readonly IPermissionsService permissionsService;
        private readonly IDialogService dialogService;
        private readonly INavigationService navigationService;
        private readonly ILogger logger;

        // Constructor(s):
        public PermissionRequestsViewModel(
            IAppCenterAnalyticsLogger acal,
            ILifecycleEventBlocker leb,
            IPermissionsService ps,
            IDialogService ds,
            INavigationService ns,
            ILogger l)
        {
            appCenterAnalyticsLogger = acal;
            lifecycleEventBlocker = leb;
            permissionsService = ps;
            dialogService = ds;
            navigationService = ns;
            logger = l;

            LoadedCommand = new AsyncCommand(LoadedExecuted, null, null, false, false);
            UnloadedCommand = new RelayCommand(UnloadedExecuted);
            PromptCommand = new AsyncCommand(PromptExecuted, null, null, false, false);
        }

        // Command(s):
        public AsyncCommand LoadedCommand { get; protected set; }
        public RelayCommand UnloadedCommand { get; protected set; }
        public AsyncCommand PromptCommand { get; protected set; }

        // Method(s):
        private void ContinueToNextView()
        {
            logger.LogEmptyTrace();

            // Must come before navigation so that the Unloaded command which follows is not
            // ignored and can release the step blocks set on load.
            lifecycleEventBlocker.UnblockUnloadingEvent(nameof(PermissionRequestsViewModel));
            navigationService.NavigateTo(nameof(ProfileSettingsViewModel));
        }

        private async Task LoadedExecuted()
        {
            logger.LogEmptyTrace();
            appCenterAnalyticsLogger.LogEmptyEventAsync();

            // These stay blocked until UnloadedExecuted runs after ContinueToNextView has lifted
            // the unloading block.
            lifecycleEventBlocker.BlockStartupSteps();
            lifecycleEventBlocker.BlockSleepSteps();
            lifecycleEventBlocker.BlockResumeSteps();
            lifecycleEventBlocker.BlockUnloadingEvent(nameof(PermissionRequestsViewModel));

            var permissionStatuses = await permissionsService.CheckArePermissionsGrantedAsync(AppPermissions.REQUESTED_PERMISSIONS);
            // A null result counts as not granted and keeps the user here; an empty dictionary
            // counts as all granted, because All returns true when there are no entries.
            var hasGrantedAllPermissions = permissionStatuses != null && permissionStatuses.All(kvp => kvp.Value);
            if (hasGrantedAllPermissions) { ContinueToNextView(); }
        }

        private async Task PromptExecuted()
        {
            logger.LogEmptyTrace();

            // The request result is not used; the statuses are read again afterwards so analytics
            // records what was actually granted.
            await permissionsService.RequestPermissionAsync(AppPermissions.REQUESTED_PERMISSIONS);
            var permissionStatuses = await permissionsService.CheckArePermissionsGrantedAsync(AppPermissions.REQUESTED_PERMISSIONS);
            // Unlike LoadedExecuted, there is no null check here, so permissionStatuses must be
            // non-null or ToDictionary throws; each key and flag becomes text, for example a
            // granted entry maps its permission name to "True".
            var properties = permissionStatuses.ToDictionary(kvp => kvp.Key.ToString(), kvp => kvp.Value.ToString());
            appCenterAnalyticsLogger.LogEventAsync("Permissions prompted", properties);

            // Navigation happens even if some permissions were denied, so the user is never held
            // on this screen after prompting.
            ContinueToNextView();
        }

        private void UnloadedExecuted()
        {
            // Ignored until ContinueToNextView has lifted the block set in LoadedExecuted.
            var shouldCancel = lifecycleEventBlocker.CheckIsUnloadingEventBlocked(nameof(PermissionRequestsViewModel));
            if (shouldCancel)
            {
                return;
            }

            logger.LogEmptyTrace();

            // Releases the three step blocks set in LoadedExecuted; reached only after navigation
            // has lifted the unloading block.
            lifecycleEventBlocker.UnblockStartupSteps();
            lifecycleEventBlocker.UnblockSleepSteps();
            lifecycleEventBlocker.UnblockResumeSteps();
        }
    }
}
