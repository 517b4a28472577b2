/*
 * Backs a debug screen that shows the stored build, connection, device, user and token data and
 * offers maintenance actions. LoadedExecuted fills the bindable properties from the build
 * retriever and the preference services, and UnloadedExecuted clears them again. Every destructive
 * action first asks for a Yes/No confirmation. Deleting all data and updating the connection
 * information both remove all four stored preference sets and then open activation login with
 * automatic login turned off. Dropping the token removes only the token. Emailing logs asks which
 * logs to attach and reports a failed send.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.FileSystem;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.Backend.BusinessLogic;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.Ess.FileSystem;
using Lorvavan.Mobile.Ess.ViewModelParameters;
using Lorvavan.Mobile.Models.Mobile;
using Lorvavan.Mobile.Models.Preferences;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class DebugViewModel : ViewModelBase
    {
        private readonly IApiConnectionUpdater apiConnectionUpdater;
        private readonly IAppCenterAnalyticsLogger appCenterAnalyticsLogger;
        private readonly IAsyncLorvavanPreferencesService<LorvavanToken> tokenPreferencesService;
        private readonly IAuthenticationApiService authenticationApiService;
        private readonly IBuildInformationRetriever buildInformationRetriever;
        private readonly IDialogService dialogService;
        private readonly IFileSystemPathBuilder fileSystemPathBuilder;
        private readonly ILogger logger;
        private readonly ILogFileEmailer logFileEmailer;
        private readonly INavigationService navigationService;
        private readonly ILorvavanPreferencesService<ConnectionInformation> connectionInformationPreferencesService;
        private readonly ILorvavanPreferencesService<Device> devicePreferencesService;
        private readonly ILorvavanPreferencesService<User> userPreferencesService;

        /// <summary>
        /// Backing fields for the displayed values. They are set only through the properties, so
        /// the view receives change notifications.
        /// </summary>
        private BuildInformation buildInformation;
        private ConnectionInformation connectionInformation;
        private Device device;
        private User user;
        private LorvavanToken lorvavanToken;

        public BuildInformation BuildInformation
        {
            get => buildInformation;
            set => Set(nameof(BuildInformation), ref buildInformation, value);
        }

        public ConnectionInformation ConnectionInformation
        {
            get => connectionInformation;
            set => Set(nameof(ConnectionInformation), ref connectionInformation, value);
        }

        public Device Device
        {
            get => device;
            set => Set(nameof(Device), ref device, value);
        }

        public User User
        {
            get => user;
            set => Set(nameof(User), ref user, value);
        }

        public LorvavanToken LorvavanToken
        {
            get => lorvavanToken;
            set => Set(nameof(LorvavanToken), ref lorvavanToken, value);
        }

        public AsyncCommand LoadedCommand { get; private set; }

        public RelayCommand UnloadedCommand { get; private set; }

        public AsyncCommand DeleteAllDataCommand { get; private set; }

        public AsyncCommand DropLorvavanTokenCommand { get; private set; }

        public AsyncCommand UpdateConnectionInformationCommand { get; private set; }

        public AsyncCommand EmailLogsCommand { get; private set; }

        public DebugViewModel(
            IApiConnectionUpdater acu,
            IAppCenterAnalyticsLogger acal,
            IAsyncLorvavanPreferencesService<LorvavanToken> tps,
            IAuthenticationApiService aas,
            IBuildInformationRetriever bir,
            IDialogService ds,
            IFileSystemPathBuilder fspb,
            ILogger l,
            ILogFileEmailer lfe,
            INavigationService ns,
            ILorvavanPreferencesService<ConnectionInformation> cips,
            ILorvavanPreferencesService<Device> dps,
            ILorvavanPreferencesService<User> ups)
        {
            apiConnectionUpdater = acu;
            appCenterAnalyticsLogger = acal;
            tokenPreferencesService = tps;
            authenticationApiService = aas;
            buildInformationRetriever = bir;
            dialogService = ds;
            fileSystemPathBuilder = fspb;
            logger = l;
            logFileEmailer = lfe;
            navigationService = ns;
            connectionInformationPreferencesService = cips;
            devicePreferencesService = dps;
            userPreferencesService = ups;

            InitializeProperties();

            LoadedCommand = new AsyncCommand(LoadedExecuted);
            UnloadedCommand = new RelayCommand(UnloadedExecuted);
            DeleteAllDataCommand = new AsyncCommand(DeleteAllDataExecuted);
            DropLorvavanTokenCommand = new AsyncCommand(DropLorvavanTokenExecuted);
            UpdateConnectionInformationCommand = new AsyncCommand(UpdateConnectionInformationExecuted);
            EmailLogsCommand = new AsyncCommand(EmailLogsExecuted);
        }

        /// <summary>
        /// Resets each displayed value to its type's default through the setters, so bound fields
        /// update. This runs at construction and on unload.
        /// </summary>
        private void InitializeProperties()
        {
            BuildInformation = default(BuildInformation);
            ConnectionInformation = default(ConnectionInformation);
            Device = default(Device);
            User = default(User);
            LorvavanToken = default(LorvavanToken);
        }

        /// <summary>
        /// Removes connection, device, user and token preferences. These are the four stores that
        /// DeleteAllDataExecuted and UpdateConnectionInformationExecuted clear before sending the
        /// user to activation.
        /// </summary>
        private void DeleteAllPreferences()
        {
            connectionInformationPreferencesService.Remove();
            devicePreferencesService.Remove();
            userPreferencesService.Remove();
            tokenPreferencesService.Remove();
        }

        /// <summary>
        /// The four synchronous reads come first. The token is read last, through the async
        /// preference service, and awaited before it is shown.
        /// </summary>
        private async Task LoadedExecuted()
        {
            logger.LogEmptyTrace();

            appCenterAnalyticsLogger.LogEmptyEventAsync();

            BuildInformation = buildInformationRetriever.GetBuildInformation();
            ConnectionInformation = connectionInformationPreferencesService.Get();
            Device = devicePreferencesService.Get();
            User = userPreferencesService.Get();
            LorvavanToken = await tokenPreferencesService.GetAsync();
        }

        private void UnloadedExecuted()
        {
            logger.LogEmptyTrace();

            InitializeProperties();
        }

        private async Task DeleteAllDataExecuted()
        {
            logger.LogEmptyTrace();

            // A false result, meaning No, leaves every preference in place.
            var response = await dialogService.ShowMessage(
                "Are you sure you want to delete all of the data? You'll have to reactivate the app.",
                "Delete All Data?",
                "Yes",
                "No");

            if (!response)
                return;

            DeleteAllPreferences();
            appCenterAnalyticsLogger.LogEventAsync("Data deleted");
            // Automatic login is turned off because the preferences it would rely on have just
            // been removed.
            navigationService.NavigateTo(nameof(ActivationLoginViewModel), new ActivationLoginViewModelParameters() { UseAutomaticLogin = false });
        }

        private async Task DropLorvavanTokenExecuted()
        {
            logger.LogEmptyTrace();

            var response = await dialogService.ShowMessage(
                "Are you sure you want to drop the Lorvavan Token?",
                "Drop Token?",
                "Yes",
                "No");

            if (!response)
                return;

            // The token is read again after removal so the displayed value matches what is now
            // stored.
            tokenPreferencesService.Remove();
            appCenterAnalyticsLogger.LogEventAsync("Token dropped");
            LorvavanToken = await tokenPreferencesService.GetAsync();
        }

        private async Task UpdateConnectionInformationExecuted()
        {
            logger.LogEmptyTrace();

            var response = await dialogService.ShowMessage(
                "Are you sure you want to update the connection information? You'll have to reactivate the app.",
                "Update Connection Info?",
                "Yes",
                "No");

            if (!response)
                return;

            // DeleteAllPreferences also removes the stored connection information, but the
            // ConnectionInformation property keeps its value in memory, so the next line writes
            // that value back.
            DeleteAllPreferences();

            connectionInformationPreferencesService.Set(ConnectionInformation);
            // The new hostname and portal host are pushed to the API connection updater after the
            // preference has been saved.
            apiConnectionUpdater.UpdateServerUrl(ConnectionInformation.Hostname);
            apiConnectionUpdater.UpdatePortalHost(ConnectionInformation.PortalHost);

            appCenterAnalyticsLogger.LogEventAsync("Connection information updated", ConnectionInformation.Hostname, ConnectionInformation.PortalHost);
            navigationService.NavigateTo(nameof(ActivationLoginViewModel), new ActivationLoginViewModelParameters() { UseAutomaticLogin = false });
        }

        private async Task EmailLogsExecuted()
        {
            logger.LogEmptyTrace();

            // Starts as NotSet and stays NotSet unless the callback receives one of the two option
            // labels.
            var logFileAttachmentSelection = LogFileAttachmentSelection.NotSet;

            var response = await dialogService.ShowActionSheet(
                $"Do you want to email all of the log files, or the most recent one?",
                "Cancel",
                (selectedItem) =>
                {
                    // Labels are matched as exact strings, so each case text must equal the option
                    // label passed to ShowActionSheet below. Any other text, such as the cancel
                    // label, maps to NotSet.
                    switch (selectedItem)
                    {
                        case "All logs":
                            logFileAttachmentSelection = LogFileAttachmentSelection.AllLogs;
                            break;

                        case "Most recent log":
                            logFileAttachmentSelection = LogFileAttachmentSelection.MostRecentLog;
                            break;

                        default:
                            logFileAttachmentSelection = LogFileAttachmentSelection.NotSet;
                            break;
                    }
                },
                "All logs",
                "Most recent log");

            // Submits whatever selection the callback recorded. Only a false result from the
            // emailer shows the failure message.
            var isEmailSent = await logFileEmailer.SubmitLogsAsync(logFileAttachmentSelection);

            if (!isEmailSent)
                await dialogService.ShowMessage("Failed to send email", "Email not sent", "OK");
        }
    }
}
