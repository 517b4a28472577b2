/*
 * Drives a cascading choice of client, then domain, then division, and then registers the device
 * with the chosen values. Loading fetches the clients. Choosing a client first reports it to the
 * server and then loads its domains. Choosing a domain points the API connection at that domain's
 * host and loads divisions. Choosing a division enables Save. At each level a single returned
 * option is selected automatically, so a chain of single options runs from load straight to an
 * enabled Save. Save writes the choices to preferences, activates the device, stores its id and
 * updates the notification token before navigating on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Extensions;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Lorvavan.Mobile.Ess.Notifications;
using Lorvavan.Mobile.Localization;
using Lorvavan.Mobile.Models.Preferences;
using User = Lorvavan.Mobile.Models.Preferences.User;
using Lorvavan.Mobile.Backend.BusinessLogic;
using MobileDevice = Lorvavan.Mobile.Models.Api.MobileDevice;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    /// <summary>
    /// Lifecycle blocking ties Loaded, Unloaded and Save together. Loaded blocks the app's startup,
    /// sleep and resume steps and this view's own load and unload events. Only a successful Save
    /// releases the unload block, and only the next Unloaded then resets state and releases the
    /// rest.
    /// </summary>
    public class ProfileSettingsViewModel : ViewModelBase
    {
        #region Fields
        /// <summary>
        /// Injected services, assigned once in the constructor and never replaced.
        /// </summary>
        readonly IActivationApiService activationApiService;
        readonly IAppCenterAnalyticsLogger appCenterAnalyticsLogger;
        readonly ICommandCanExecuteEventRaiser commandCanExecuteEventRaiser;
        readonly ILifecycleEventBlocker lifecycleEventBlocker;
        readonly IMobileDeviceApiService mobileDeviceApiService;
        readonly IMobileDeviceBuilder mobileDeviceBuilder;
        readonly ILorvavanPreferencesService<User> userPreferencesService;
        readonly ILorvavanPreferencesService<ConnectionInformation> connectionInformationPreferencesService;
        readonly ILorvavanPreferencesService<Device> devicePreferencesService;
        readonly IApiConnectionUpdater apiConnectionUpdater;
        readonly INotificationTokenUpdater notificationTokenUpdater;
        readonly IDialogService dialogService;
        readonly INavigationService navigationService;
        readonly ILogger logger;

        /// <summary>
        /// Backing fields for the bindable properties below; the MvvmLight Set call raises
        /// PropertyChanged only when the new value differs from the stored one.
        /// </summary>
        bool shouldDisplayDomainsSelection;
        Client selectedClient;
        Domain selectedDomain;
        Division selectedDivision;
        #endregion

        #region Properties
        /// <summary>
        /// These lists can become null when a fetch fails, because the Get*Async helpers return
        /// null on error; the CanExecute predicates check for null before calling Any.
        /// </summary>
        public List<Client> Clients { get; set; }
        public List<Domain> Domains { get; set; }
        public List<Division> Divisions { get; set; }
        /// <summary>
        /// True only when more than one domain came back for the selected client.
        /// </summary>
        public bool ShouldDisplayDomainsSelection
        {
            get { return shouldDisplayDomainsSelection; }
            set { Set(nameof(ShouldDisplayDomainsSelection), ref shouldDisplayDomainsSelection, value); }
        }
        public Client SelectedClient
        {
            get { return selectedClient; }
            set { Set(nameof(SelectedClient), ref selectedClient, value); }
        }
        public Domain SelectedDomain
        {
            get { return selectedDomain; }
            set { Set(nameof(SelectedDomain), ref selectedDomain, value); }
        }
        public Division SelectedDivision
        {
            get { return selectedDivision; }
            set { Set(nameof(SelectedDivision), ref selectedDivision, value); }
        }
        #endregion

        #region Commands
        public AsyncCommand LoadedCommand { get; private set; }
        public RelayCommand UnloadedCommand { get; private set; }
        public AsyncCommand SaveCommand { get; private set; }
        public AsyncCommand ChangeClientCommand { get; private set; }
        public AsyncCommand ChangeDomainCommand { get; private set; }
        public AsyncCommand ChangeDivisionCommand { get; private set; }
        /// <summary>
        /// Internal commands that the On*Selected helpers fire after a choice is made, whether the
        /// user picked it or it was auto-selected.
        /// </summary>
        public AsyncCommand ClientSelectedCommand { get; private set; }
        public AsyncCommand DomainSelectedCommand { get; private set; }
        public RelayCommand DivisionSelectedCommand { get; private set; }
        #endregion

        #region Constructors
        public ProfileSettingsViewModel(
            IActivationApiService aas,
            IAppCenterAnalyticsLogger acal,
            ICommandCanExecuteEventRaiser cceer,
            ILifecycleEventBlocker leb,
            IMobileDeviceApiService mdas,
            IMobileDeviceBuilder mdb,
            ILorvavanPreferencesService<User> ups,
            ILorvavanPreferencesService<ConnectionInformation> cips,
            ILorvavanPreferencesService<Device> dps,
            IApiConnectionUpdater acu,
            INotificationTokenUpdater ntu,
            IDialogService ds,
            INavigationService ns,
            ILogger l)
        {
            activationApiService = aas;
            appCenterAnalyticsLogger = acal;
            commandCanExecuteEventRaiser = cceer;
            lifecycleEventBlocker = leb;
            mobileDeviceApiService = mdas;
            mobileDeviceBuilder = mdb;
            userPreferencesService = ups;
            connectionInformationPreferencesService = cips;
            devicePreferencesService = dps;
            apiConnectionUpdater = acu;
            notificationTokenUpdater = ntu;
            dialogService = ds;
            navigationService = ns;
            logger = l;

            // Runs after every field is assigned, because InitializeVariables logs through logger.
            InitializeVariables();

            LoadedCommand = new AsyncCommand(LoadedExecuted);
            UnloadedCommand = new RelayCommand(UnloadedExecuted);
            SaveCommand = new AsyncCommand(SaveExecuted, SaveCanExecute);
            ChangeClientCommand = new AsyncCommand(ChangeClientExecuted, ChangeClientCanExecute);
            ChangeDomainCommand = new AsyncCommand(ChangeDomainExecuted, ChangeDomainCanExecute);
            ChangeDivisionCommand = new AsyncCommand(ChangeDivisionExecuted, ChangeDivisionCanExecute);
            ClientSelectedCommand = new AsyncCommand(ClientSelectedExecuted);
            DomainSelectedCommand = new AsyncCommand(DomainSelectedExecuted);
            DivisionSelectedCommand = new RelayCommand(DivisionSelectedExecuted);
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Resets the view to an empty, nothing-selected state. The constructor uses it, and so
        /// does Unloaded, so the next visit starts clean.
        /// </summary>
        void InitializeVariables()
        {
            logger.LogEmptyTrace();

            Clients = new List<Client>();
            Domains = new List<Domain>();
            Divisions = new List<Division>();

            SelectedClient = null;
            SelectedDomain = null;
            SelectedDivision = null;
            ShouldDisplayDomainsSelection = false;
        }
        /// <summary>
        /// Fetches the clients inside a loading dialog. On an unsuccessful response it shows the
        /// error and returns null; otherwise it returns them sorted by Name, so "Beta" and "Alpha"
        /// come back as "Alpha" then "Beta".
        /// </summary>
        async Task<List<Client>> GetClientsAsync()
        {
            CommonResponse<List<Client>> clientsResponse = null;
            await dialogService.ShowLoading(StringResources.Generic_Loading, Task.Run(async () =>
            {
                clientsResponse = await activationApiService.GetClientsAsync();
            }));

            if (clientsResponse.IsSuccess() == false)
            {
                string errorMessage = clientsResponse.GetErrorMessages();
                await dialogService.ShowMessage(errorMessage, StringResources.ProfileSettingsView_ClientsFailed, StringResources.Generic_Ok);
                return null;
            }

            List<Client> receivedClients = clientsResponse.Payload.OrderBy(c => c.Name).ToList();
            return receivedClients;
        }
        /// <summary>
        /// Same pattern as GetClientsAsync, but scoped to the user and client and sorted by
        /// DomainName. Null means the call failed and its error was already shown.
        /// </summary>
        async Task<List<Domain>> GetDomainsAsync(Guid userGuid, Guid clientGuid)
        {
            CommonResponse<List<Domain>> domainsResponse = null;
            await dialogService.ShowLoading(StringResources.Generic_Loading, Task.Run(async () =>
            {
                domainsResponse = await activationApiService.GetDomainsAsync(userGuid, clientGuid);
            }));

            if (domainsResponse.IsSuccess() == false)
            {
                string errorMessage = domainsResponse.GetErrorMessages();
                await dialogService.ShowMessage(errorMessage, StringResources.ProfileSettingsView_DomainsFailed, StringResources.Generic_Ok);
                return null;
            }

            List<Domain> receivedDomains = domainsResponse.Payload.OrderBy(d => d.DomainName).ToList();
            return receivedDomains;
        }
        /// <summary>
        /// Takes no arguments. It is called only from DomainSelectedExecuted, after
        /// UpdatePortalHost has switched the host to the chosen domain.
        /// </summary>
        async Task<List<Division>> GetDivisionsAsync()
        {
            CommonResponse<List<Division>> divisionsResponse = null;
            await dialogService.ShowLoading(StringResources.Generic_Loading, Task.Run(async () =>
            {
                divisionsResponse = await activationApiService.GetDivisionsAsync();
            }));

            if (divisionsResponse.IsSuccess() == false)
            {
                string errorMessage = divisionsResponse.GetErrorMessages();
                await dialogService.ShowMessage(errorMessage, StringResources.ProfileSettingsView_DivisionsFailed, StringResources.Generic_Ok);
                return null;
            }

            List<Division> receivedDivisions = divisionsResponse.Payload.OrderBy(d => d.DivisionName).ToList();
            return receivedDivisions;
        }

        /// <summary>
        /// Callback for the client action sheet. An empty result or the Cancel button text changes
        /// nothing. First throws if no client has that exact name, and with duplicate names it
        /// takes the first in the sorted list.
        /// </summary>
        void OnClientSelected(string clientName)
        {
            if (String.IsNullOrEmpty(clientName) || clientName == StringResources.Generic_Cancel) return;

            Client client = Clients.First(c => c.Name == clientName);
            OnClientSelected(client);
        }
        /// <summary>
        /// Used directly when a single client is auto-selected. ExecuteAsync is not awaited, so
        /// this returns while the domain request may still be running.
        /// </summary>
        void OnClientSelected(Client client)
        {
            logger.LogDebug($"client: {client.Name}");
            appCenterAnalyticsLogger.LogEventAsync(String.Empty, "client", client.Name);

            SelectedClient = client;
            ClientSelectedCommand.ExecuteAsync();
        }
        void OnDomainSelected(string domainName)
        {
            if (String.IsNullOrEmpty(domainName) || domainName == StringResources.Generic_Cancel) return;

            Domain domain = Domains.First(d => d.DomainName == domainName);
            OnDomainSelected(domain);
        }
        void OnDomainSelected(Domain domain)
        {
            logger.LogDebug($"domain: {domain.DomainName}");
            appCenterAnalyticsLogger.LogEventAsync(String.Empty, "domain", domain.DomainName);

            SelectedDomain = domain;
            DomainSelectedCommand.ExecuteAsync();
        }
        void OnDivisionSelected(string divisionName)
        {
            if (String.IsNullOrEmpty(divisionName) || divisionName == StringResources.Generic_Cancel) return;

            // Logs an extra event before the lookup. A division picked from the sheet therefore
            // records two analytics events, while an auto-selected one records only the event
            // below.
            appCenterAnalyticsLogger.LogEventAsync($"Division: {divisionName}");
            Division division = Divisions.First(d => d.DivisionName == divisionName);
            OnDivisionSelected(division);
        }
        void OnDivisionSelected(Division division)
        {
            logger.LogDebug($"division: {division.DivisionName}");
            appCenterAnalyticsLogger.LogEventAsync(String.Empty, "division", division.DivisionName);

            SelectedDivision = division;
            // Runs synchronously, because selecting a division only needs to refresh whether Save
            // can execute.
            DivisionSelectedCommand.Execute();
        }

        /// <summary>
        /// Enabled only when at least one client loaded; a failed fetch leaves Clients null and
        /// keeps the picker disabled.
        /// </summary>
        bool ChangeClientCanExecute()
        {
            bool clientsValid = Clients != null && Clients.Any();
            return clientsValid;
        }
        bool ChangeDomainCanExecute()
        {
            bool clientValid = SelectedClient != null;
            bool domainsValid = Domains != null && Domains.Any();
            return clientValid && domainsValid;
        }
        /// <summary>
        /// Needs both upstream choices as well as a division list, so clearing SelectedDomain
        /// disables this picker even while an older Divisions list is still held.
        /// </summary>
        bool ChangeDivisionCanExecute()
        {
            bool clientValid = SelectedClient != null;
            bool domainValid = SelectedDomain != null;
            bool divisionsValid = Divisions != null && Divisions.Any();
            return clientValid && domainValid && divisionsValid;
        }
        /// <summary>
        /// Save needs all three levels chosen. The Selected*Executed steps null out the lower
        /// levels and re-raise CanExecuteChanged so Save disables while the cascade reloads.
        /// </summary>
        bool SaveCanExecute()
        {
            logger.LogEmptyTrace();

            bool clientValid = SelectedClient != null;
            bool domainValid = SelectedDomain != null;
            bool divisionValid = SelectedDivision != null;
            return clientValid && domainValid && divisionValid;
        }
        #endregion

        #region Commands
        async Task LoadedExecuted()
        {
            // If this view's load event was already blocked by an earlier Loaded, the call is
            // ignored, so a repeated Loaded does not refetch clients.
            bool isLoadingEventBlocked = lifecycleEventBlocker.CheckIsLoadingEventBlocked(nameof(ProfileSettingsViewModel));
            if (isLoadingEventBlocked) return;
            logger.LogEmptyTrace();
            appCenterAnalyticsLogger.LogEmptyEventAsync();

            // These blocks stay in place while the user works through the pickers;
            // UnloadedExecuted releases all of them except the unload block, which SaveExecuted
            // releases.
            lifecycleEventBlocker.BlockStartupSteps();
            lifecycleEventBlocker.BlockSleepSteps();
            lifecycleEventBlocker.BlockResumeSteps();
            lifecycleEventBlocker.BlockLoadingEvent(nameof(ProfileSettingsViewModel));
            lifecycleEventBlocker.BlockUnloadingEvent(nameof(ProfileSettingsViewModel));

            Clients = await GetClientsAsync();
            commandCanExecuteEventRaiser.RaiseCanExecuteChanged(ChangeClientCommand);

            // Auto-selects when exactly one client exists. A null Clients gives a null Count,
            // which is not equal to 1, so a failed fetch is skipped.
            if (Clients?.Count == 1) OnClientSelected(Clients.First());
        }
        void UnloadedExecuted()
        {
            bool isUnloadingEventBlocked = lifecycleEventBlocker.CheckIsUnloadingEventBlocked(nameof(ProfileSettingsViewModel));
            // Unloading stays blocked from Loaded until a successful Save, so leaving the view any
            // earlier does nothing here and the state is kept.
            if (isUnloadingEventBlocked) return;
            logger.LogEmptyTrace();

            InitializeVariables();

            lifecycleEventBlocker.UnblockStartupSteps();
            lifecycleEventBlocker.UnblockSleepSteps();
            lifecycleEventBlocker.UnblockResumeSteps();
            // The unload block is not released here; it was already released by SaveExecuted,
            // since otherwise this method would have returned early.
            lifecycleEventBlocker.UnblockLoadingEvent(nameof(ProfileSettingsViewModel));
        }

        /// <summary>
        /// Shows the client names in an action sheet; the chosen text comes back through
        /// OnClientSelected(string), which maps it to a Client.
        /// </summary>
        async Task ChangeClientExecuted()
        {
            logger.LogEmptyTrace();

            string[] clientNamesArray = Clients.Select(c => c.Name).ToArray();
            await dialogService.ShowActionSheet(StringResources.ProfileSettingsView_ClientsPickerPlaceholder, StringResources.Generic_Cancel, OnClientSelected, clientNamesArray);
        }
        async Task ChangeDomainExecuted()
        {
            logger.LogEmptyTrace();

            string[] domainNamesArray = Domains.Select(d => d.DomainName).ToArray();
            await dialogService.ShowActionSheet(StringResources.ProfileSettingsView_DomainsPickerTitle, StringResources.Generic_Cancel, OnDomainSelected, domainNamesArray);
        }
        async Task ChangeDivisionExecuted()
        {
            logger.LogEmptyTrace();

            string[] divisionNamesArray = Divisions.Select(d => d.DivisionName).ToArray();
            await dialogService.ShowActionSheet(StringResources.ProfileSettingsView_DivisionsPickerPlaceholder, StringResources.Generic_Cancel, OnDivisionSelected, divisionNamesArray);
        }

        /// <summary>
        /// Clears the lower choices before any network call, so Save is disabled while the new
        /// client's domains load.
        /// </summary>
        async Task ClientSelectedExecuted()
        {
            logger.LogEmptyTrace();

            SelectedDomain = null;
            SelectedDivision = null;
            // The Domains and Divisions lists are not cleared here. The pickers stay guarded
            // because ChangeDivisionCanExecute needs SelectedDomain, which was just cleared.
            commandCanExecuteEventRaiser.RaiseCanExecuteChanged(SaveCommand);

            CommonResponse<bool> selectClientResponse = null;
            await dialogService.ShowLoading(StringResources.Generic_Loading, Task.Run(async () =>
            {
                // The server is told about the chosen client before domains are requested. If this
                // fails, the domain list is cleared.
                selectClientResponse = await activationApiService.SetSelectedClientAsync(SelectedClient.GlobalIdentification);
            }));

            if (selectClientResponse.IsSuccess() == false)
            {
                string errorMessage = selectClientResponse.GetErrorMessages();
                await dialogService.ShowMessage(errorMessage, StringResources.ProfileSettingsView_SetClientFailed, StringResources.Generic_Ok);
                // Setting Domains to null and re-raising CanExecuteChanged disables the domain
                // picker, so stale domains from an earlier client cannot be chosen.
                Domains = null;
                ShouldDisplayDomainsSelection = false;
                commandCanExecuteEventRaiser.RaiseCanExecuteChanged(ChangeDomainCommand);
                return;
            }

            // Reads the stored user id for the domain request; this needs the user preferences
            // already set before this view is used.
            Guid userGuid = userPreferencesService.Get().UsersGlobalId;
            Domains = await GetDomainsAsync(userGuid, SelectedClient.GlobalIdentification);
            commandCanExecuteEventRaiser.RaiseCanExecuteChanged(ChangeDomainCommand);

            // With three domains the selection is shown and nothing is auto-picked; with one it
            // stays hidden and that domain is selected; with zero, or null after a failure, it
            // stays hidden and ChangeDomainCanExecute is false.
            ShouldDisplayDomainsSelection = Domains != null && Domains.Count > 1;
            if (Domains?.Count == 1) OnDomainSelected(Domains.First());
        }
        async Task DomainSelectedExecuted()
        {
            logger.LogEmptyTrace();

            // Clears only the division; the client and domain just chosen stay.
            SelectedDivision = null;
            commandCanExecuteEventRaiser.RaiseCanExecuteChanged(SaveCommand);

            // Switches the API host before the division request so that divisions come from the
            // chosen domain.
            apiConnectionUpdater.UpdatePortalHost(SelectedDomain.DomainName);

            Divisions = await GetDivisionsAsync();
            commandCanExecuteEventRaiser.RaiseCanExecuteChanged(ChangeDivisionCommand);

            // The same single-option auto-select as for clients and domains; it ends the cascade
            // by enabling Save.
            if (Divisions?.Count == 1) OnDivisionSelected(Divisions.First());
        }
        void DivisionSelectedExecuted()
        {
            logger.LogEmptyTrace();

            commandCanExecuteEventRaiser.RaiseCanExecuteChanged(SaveCommand);
        }
        /// <summary>
        /// Reached only when SaveCanExecute holds, so all three Selected* values are non-null here.
        /// </summary>
        async Task SaveExecuted()
        {
            logger.LogEmptyTrace();
            appCenterAnalyticsLogger.LogEmptyEventAsync();

            User userPreferences = userPreferencesService.Get();

            // selectedDomain and selectedDivision below are the backing fields of SelectedDomain
            // and SelectedDivision, so they hold the same values. A null EmployeeGlobalId is
            // stored as Guid.Empty.
            userPreferences.CanPunchIn = SelectedDivision.ArePunchActionsEnabled;
            userPreferences.ClientName = SelectedClient.Name;
            userPreferences.ClientsGlobalId = SelectedClient.GlobalIdentification;
            userPreferences.IsMobilePendingPunchAllowed = SelectedDivision.IsMobilePendingPunchAllowed;
            userPreferences.IsSsoClient = SelectedClient.IsSsoClient;
            userPreferences.DivisionName = SelectedDivision.DivisionName;
            userPreferences.DivisionsGlobalId = SelectedDivision.GlobalIdentification;
            userPreferences.DivisionSchedulingType = SelectedDivision.SchedulingOption;
            userPreferences.DomainName = selectedDomain.DomainName;
            userPreferences.DomainsGlobalId = selectedDomain.GlobalIdentification;
            userPreferences.EmployeeGlobalId = selectedDivision.EmployeeGlobalId.GetValueOrDefault();

            // Preferences are written before registration, so they keep the new client, domain and
            // division even if activation fails below.
            userPreferencesService.Set(userPreferences);

            ConnectionInformation connectionInformation = connectionInformationPreferencesService.Get();
            // Stores the same host that UpdatePortalHost received when the domain was chosen.
            connectionInformation.PortalHost = userPreferences.DomainName;
            connectionInformationPreferencesService.Set(connectionInformation);

            CommonResponse<MobileDevice> deviceRegistrationResponse = null;
            await dialogService.ShowLoading(StringResources.Generic_Loading, Task.Run(async () =>
            {
                string username = userPreferences.Username;
                // Built from the preferences just saved, so the device is tied to the newly chosen
                // client.
                MobileDevice mobileDevice = mobileDeviceBuilder.BuildMobileDevice(userPreferences.UsersGlobalId, userPreferences.ClientsGlobalId);
                deviceRegistrationResponse = await mobileDeviceApiService.ActivateDeviceAsync(username, mobileDevice);
            }));

            // On failure the user stays on this view with the unload block still set, so Save can
            // be tried again.
            if (deviceRegistrationResponse.IsSuccess() == false)
            {
                string errorMessage = deviceRegistrationResponse.GetErrorMessages();
                await dialogService.ShowMessage(errorMessage, StringResources.DeviceRegistrationView_RegistrationFailed, StringResources.Generic_Ok);
                return;
            }

            Guid mobileDeviceGuid = deviceRegistrationResponse.Payload.MobileDeviceGlobalId;

            // Stores the server-issued device id with an empty token, which the following
            // UpdateNotificationTokenAsync call takes over.
            Device device = new Device()
            {
                DeviceGlobalId = mobileDeviceGuid,
                NotificationToken = String.Empty
            };
            devicePreferencesService.Set(device);
            await notificationTokenUpdater.UpdateNotificationTokenAsync();

            // Released just before navigating away, so the Unloaded that follows runs fully: it
            // resets the view and releases the other lifecycle blocks.
            lifecycleEventBlocker.UnblockUnloadingEvent(nameof(ProfileSettingsViewModel));
            navigationService.NavigateTo(nameof(ActivationSuccessViewModel));
        }
        #endregion
    }
}
