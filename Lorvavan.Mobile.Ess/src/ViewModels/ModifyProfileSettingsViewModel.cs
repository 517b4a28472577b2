/*
 * Backs a profile settings screen where the user switches client and division and sees which
 * requested app permissions are granted. On load, the stored user and the permission checks fill
 * the bound properties. The change commands fetch options from the activation API behind a loading
 * dialog, list them in an action sheet and write the choice into the shared User, which is then
 * saved through the preferences service. A new client is confirmed with the server first, then the
 * division is cleared and the division picker runs. Unloading resets all bound state so the next
 * load starts empty.
 */
using GalaSoft.MvvmLight;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.App;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Xamarin.Permissions;
using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.Ess.Constants;
using Lorvavan.Mobile.Localization;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.Models.Mappers;
using Lorvavan.Mobile.Models.Preferences;
using User = Lorvavan.Mobile.Models.Preferences.User;
using Lorvavan.Mobile.Models.Ui;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;
using GalaSoft.MvvmLight.Command;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class ModifyProfileSettingsViewModel : ViewModelBase
    {
        #region Fields

        private readonly IAppCenterAnalyticsLogger appCenterAnalyticsLogger;
        private readonly IAppInformationRetriever appInformationRetriever;
        private readonly ILorvavanPreferencesService<User> userPreferencesService;
        private readonly IActivationApiService activationApiService;
        private readonly IDialogService dialogService;
        private readonly ILogger logger;
        private readonly IPermissionsService permissionsService;
        private readonly IPermissionTypeLocalizer permissionTypeLocalizer;
        private readonly IPlatformRetriever platformRetriever;
        /// <summary>
        /// Mutated in place by the update methods, so changes to it need an explicit
        /// RaisePropertyChanged rather than going through the User setter.
        /// </summary>
        private User user;
        /// <summary>
        /// Despite its name this is an ordered list of name and enabled pairs. It is filled on load
        /// and emptied only by InitializeVariables.
        /// </summary>
        private ObservableCollection<PermissionStatus> permissionStatusesDictionary;
        /// <summary>
        /// True when at least one requested permission is not granted.
        /// </summary>
        private bool hasDeclinedPermissions;

        #endregion

        #region Properties

        public User User
        {
            get => user;
            set => Set(ref user, value);
        }

        public ObservableCollection<PermissionStatus> PermissionStatusesDictionary
        {
            get => permissionStatusesDictionary;
            set => Set(ref permissionStatusesDictionary, value);
        }

        public bool HasDeclinedPermissions
        {
            get => hasDeclinedPermissions;
            set => Set(ref hasDeclinedPermissions, value);
        }

        #endregion

        #region Commands

        public AsyncCommand LoadedCommand { get; private set; }

        public AsyncCommand ChangeClientCommand { get; private set; }

        public AsyncCommand ChangeDivisionCommand { get; private set; }

        public AsyncCommand ChangePermissionStatusesCommand { get; private set; }

        public RelayCommand UnloadedCommand { get; private set; }

        #endregion

        #region Constructors

        public ModifyProfileSettingsViewModel
        (
            IAppCenterAnalyticsLogger acal,
            IAppInformationRetriever air,
            ILorvavanPreferencesService<User> ups,
            IActivationApiService aas,
            IDialogService ds,
            ILogger l, 
            IPermissionsService ps, 
            IPermissionTypeLocalizer ptl, 
            IPlatformRetriever pr
        )
        {
            appCenterAnalyticsLogger = acal;
            appInformationRetriever = air;
            userPreferencesService = ups;
            activationApiService = aas;
            dialogService = ds;
            logger = l;
            permissionsService = ps;
            permissionTypeLocalizer = ptl;
            platformRetriever = pr;

            // Runs before the commands are created so bindings see a non-null User and an empty
            // permission list from the start.
            InitializeVariables();

            LoadedCommand = new AsyncCommand(LoadedExecuted);
            ChangeClientCommand = new AsyncCommand(ChangeClientExecuted);
            ChangeDivisionCommand = new AsyncCommand(ChangeDivisionExecuted);
            ChangePermissionStatusesCommand = new AsyncCommand(ChangePermissionStatusesExecuted);
            UnloadedCommand = new RelayCommand(UnloadedExecuted);
        }

        #endregion

        #region Methods

        private void InitializeVariables()
        {
            logger.LogEmptyTrace();
            User = new User();
            PermissionStatusesDictionary = new ObservableCollection<PermissionStatus>();
            HasDeclinedPermissions = false;
        }

        /// <summary>
        /// Declared async void, so the caller cannot await it, and ChangeClientExecuted finishes
        /// before the server call here completes. The local User changes only after the server
        /// accepts the new client.
        /// </summary>
        private async void UpdateSelectedClientAsync(Client selectedClient)
        {
            if (User.ClientsGlobalId == selectedClient.GlobalIdentification)
                return;

            CommonResponse<bool> selectClientResponse = await activationApiService.SetSelectedClientAsync(selectedClient.GlobalIdentification);
            // Both a successful response and a true payload are required. A success whose payload
            // is false is reported as a server error, and the user is left unchanged.
            if (!selectClientResponse.IsSuccess() || !selectClientResponse.Payload)
            {
                string errorMessage = selectClientResponse.GetErrorMessages();
                await dialogService.ShowMessage(errorMessage, StringResources.Generic_ServerError, StringResources.Generic_Ok, null);
                return;
            }

            User.ClientName = selectedClient.Name;
            User.ClientsGlobalId = selectedClient.GlobalIdentification;
            User.IsSsoClient = selectedClient.IsSsoClient;
            // The division fields are reset because the previous division was chosen under the old
            // client; Guid.Empty marks that no division is selected.
            User.DivisionName = null;
            User.DivisionSchedulingType = null;
            User.DivisionsGlobalId = Guid.Empty;
            userPreferencesService.Set(User);
            // Set in the User setter compares references, and this is the same instance, so the
            // view would not refresh without this explicit notification.
            RaisePropertyChanged(nameof(User));

            // Chains straight into the division picker so the user chooses a division for the new
            // client. The call is not awaited.
            ChangeDivisionCommand.ExecuteAsync();
        }

        private void UpdateSelectedDivision(Division selectedDivision)
        {
            // Choosing the division that is already stored changes nothing and skips the save.
            if (User.DivisionsGlobalId == selectedDivision.GlobalIdentification)
                return;

            User.DivisionName = selectedDivision.DivisionName;
            User.DivisionSchedulingType = selectedDivision.SchedulingOption;
            User.DivisionsGlobalId = selectedDivision.GlobalIdentification;
            // A null employee id is stored as Guid.Empty.
            User.EmployeeGlobalId = selectedDivision.EmployeeGlobalId.GetValueOrDefault();
            User.CanPunchIn = selectedDivision.ArePunchActionsEnabled;
            User.IsMobilePendingPunchAllowed = selectedDivision.IsMobilePendingPunchAllowed;
            userPreferencesService.Set(User);
            RaisePropertyChanged(nameof(User));
        }

        #region Actions

        private async Task LoadedExecuted()
        {
            logger.LogEmptyTrace();
            appCenterAnalyticsLogger.LogEmptyEventAsync();

            // Replaces the User instance, which raises the change through the setter.
            User = userPreferencesService.Get();

            Dictionary<PermissionType, bool> permissionStatuses = await permissionsService
                .CheckArePermissionsGrantedAsync(AppPermissions.REQUESTED_PERMISSIONS);
            // For example, with three requested permissions of which one is refused, Any finds a
            // false value and the flag becomes true.
            HasDeclinedPermissions = permissionStatuses.Values.Any(b => !b);

            foreach (KeyValuePair<PermissionType, bool> permissionStatus in permissionStatuses)
            {
                string localizedPermissionName = permissionTypeLocalizer.LocalizePermissionType(permissionStatus.Key);
                PermissionStatus uiPermissionStatus = new PermissionStatus
                {
                    IsEnabled = permissionStatus.Value,
                    PermissionName = localizedPermissionName
                };

                // Entries are appended rather than replaced. The list starts empty only because
                // UnloadedExecuted reinitialises it between visits.
                PermissionStatusesDictionary.Add(uiPermissionStatus);
            }
        }

        private async Task ChangeClientExecuted()
        {
            logger.LogEmptyTrace();

            CommonResponse<List<Client>> clientsResponse = null;
            // The response is captured in the local variable from inside the task handed to the
            // loading dialog, and is read only after that dialog's await returns.
            await dialogService.ShowLoading(StringResources.Generic_Loading, Task.Run(async () =>
            {
                clientsResponse = await activationApiService.GetClientsAsync();
            }));

            if (!clientsResponse.IsSuccess())
            {
                string errorMessage = clientsResponse.GetErrorMessages();
                await dialogService.ShowMessage(errorMessage, StringResources.Generic_ServerError, StringResources.Generic_Ok, null);
                return;
            }

            // Names are sorted for display. The names array keeps the same order as the sorted
            // list, so a selected name maps back to its client.
            List<Client> clients = clientsResponse.Payload.OrderBy(c => c.Name).ToList();
            string[] clientNamesArray = clients.Select(c => c.Name).ToArray();
            string selectedName = await dialogService.ShowActionSheet(StringResources.ProfileSettingsView_ClientsPickerPlaceholder,
                StringResources.Generic_Cancel, null, clientNamesArray);

            // Dismissing the sheet (empty result), pressing Cancel or picking the current client's
            // name all leave the selection as it is.
            if (string.IsNullOrEmpty(selectedName) 
                || selectedName == StringResources.Generic_Cancel 
                || selectedName == User.ClientName)
            {
                return;
            }
            
            // Matching is by display name. If two clients share a name, the first one in sorted
            // order is chosen.
            Client selectedClient = clients.First(c => selectedName == c.Name);

            appCenterAnalyticsLogger.LogEventAsync(string.Empty, nameof(selectedClient), selectedClient.Name);
            UpdateSelectedClientAsync(selectedClient);
        }

        private async Task ChangeDivisionExecuted()
        {
            logger.LogEmptyTrace();

            CommonResponse<List<Division>> divisionsResponse = null;
            await dialogService.ShowLoading(StringResources.Generic_Loading, Task.Run(async () =>
            {
                divisionsResponse = await activationApiService.GetDivisionsAsync();
            }));

            // This follows the same fetch, error and picker pattern as ChangeClientExecuted, but
            // for the divisions the API returns.
            if (!divisionsResponse.IsSuccess())
            {
                string errorMessage = divisionsResponse.GetErrorMessages();
                await dialogService.ShowMessage(errorMessage, StringResources.Generic_ServerError, StringResources.Generic_Ok, null);
                return;
            }

            List<Division> divisions = divisionsResponse.Payload.OrderBy(d => d.DivisionName).ToList();
            string[] divisionNamesArray = divisions.Select(d => d.DivisionName).ToArray();
            string selectedName = await dialogService.ShowActionSheet(StringResources.ProfileSettingsView_DivisionsPickerPlaceholder,
                StringResources.Generic_Cancel, null, divisionNamesArray);

            if (string.IsNullOrEmpty(selectedName) 
                || selectedName == StringResources.Generic_Cancel
                || selectedName == User.DivisionName)
            {
                return;
            }

            // As with clients, duplicate division names resolve to the first one in sorted order.
            Division selectedDivision = divisions.First(d => selectedName == d.DivisionName);

            appCenterAnalyticsLogger.LogEventAsync(string.Empty, nameof(selectedDivision), selectedDivision.DivisionName);
            // Unlike a client change, a division change is only saved locally; no server call is
            // made here.
            UpdateSelectedDivision(selectedDivision);
        }

        private async Task ChangePermissionStatusesExecuted()
        {
            logger.LogEmptyTrace();
            appCenterAnalyticsLogger.LogEmptyEventAsync();

            string message = string.Empty;
            // Only Android gets its own instructions. Every other platform value falls through to
            // the iOS text.
            if (platformRetriever.GetPlatform() == Platform.Android)
                message = StringResources.ModifyProfileSettingsView_ChangePermissionsInstructionsAndroid;
            else
                message = StringResources.ModifyProfileSettingsView_ChangePermissionsInstructionsIos;

            await dialogService.ShowMessage(
                message,
                StringResources.ModifyProfileSettingsView_PermissionsLabelText,
                StringResources.Generic_Ok,
                () => appInformationRetriever.ShowSetingsUi());
        }

        /// <summary>
        /// Clears the user, the permission list and the flag, so the next LoadedCommand rebuilds
        /// them from scratch.
        /// </summary>
        private void UnloadedExecuted()
        {
            logger.LogEmptyTrace();
            InitializeVariables();
        }

        #endregion

        #endregion
    }
}
