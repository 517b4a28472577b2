/*
 * Registers the app's services, view models and view mappings with the shared IocAdapter
 * container, with one public method per area. Most methods map interfaces to classes by type, some
 * register factory lambdas, and RegisterRestClient registers one ready-built client instance. The
 * class holds no fields, so all state lives in the container. GetNavigationTypes and
 * GetHiddenNavigationTypes supply the view-model-name maps that the navigation service factory
 * receives. Factory lambdas fetch their dependencies only when invoked, but RegisterRestClient
 * calls IocAdapter.Get at once, so the business-logic, mapper and reporting groups must be
 * registered before it runs.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Mobile.Backend.BusinessLogic;
using Lorvavan.Mobile.Backend.PunchActionLogic;
using Lorvavan.Mobile.Backend.Validators;
using Lorvavan.Mobile.Bcl.Diagnostics;
using Lorvavan.Mobile.Bcl.Ioc;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.App;
using Lorvavan.Mobile.Bcl.Xamarin.FileSystem;
using Lorvavan.Mobile.Bcl.Xamarin.Location;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Ui;
using Lorvavan.Mobile.Bcl.Xamarin.Networking;
using Lorvavan.Mobile.Bcl.Xamarin.Permissions;
using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;
using Lorvavan.Mobile.Bcl.Xamarin.Preferences;
using Lorvavan.Mobile.Bcl.Xamarin.Screenshots;
using Lorvavan.Mobile.Bcl.Xamarin.Sensors;
using Lorvavan.Mobile.Bcl.Xamarin.Theme;
using Lorvavan.Mobile.Bcl.Xamarin.Threading;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.DataAccessLayer.Retrievers;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Lorvavan.Mobile.Ess.FileSystem;
using Lorvavan.Mobile.Ess.Notifications;
using Lorvavan.Mobile.Ess.Styling;
using Lorvavan.Mobile.Ess.ViewModels;
using Lorvavan.Mobile.Ess.Views;
using Lorvavan.Mobile.Models.Mappers;
using Lorvavan.Mobile.Models.Preferences;
using Xamarin.Essentials.Interfaces;
using ApiActivationLoginParameters = Lorvavan.Common.Mobile.Models.ApiParameters.ActivationLoginParameters;
using ApiCredentialsLoginParameters = Lorvavan.Common.Mobile.Models.ApiParameters.CredentialsLoginParameters;
using ApiFinalizeUserRegistrationParameters = Lorvavan.Common.Mobile.Models.ApiParameters.FinalizeUserRegistrationParameters;
using ApiResetPasswordParameters = Lorvavan.Common.Mobile.Models.ApiParameters.ResetPasswordParameters;
using ApiUserRegistrationVerificationParameters = Lorvavan.Common.Mobile.Models.ApiParameters.UserRegistrationVerificationParameters;
using ApiTokenLoginParameters = Lorvavan.Common.Mobile.Models.ApiParameters.TokenLoginParameters;
using ApiLogFileUploadParameters = Lorvavan.Common.Mobile.Models.ApiParameters.LogFileUploadParameters;
using ApiMobileDevice = Lorvavan.Mobile.Models.Api.MobileDevice;
using ApiMobileLogin = Lorvavan.Mobile.Models.Api.MobileLogin;
using GeneralErrorViewModel = Lorvavan.Mobile.Ess.ViewModels.ErrorViewModel;

namespace Lorvavan.Mobile.Ess.Initialization
{
    /// <summary>
    /// Static and without fields, so calling any method a second time issues the same registrations
    /// again against the one shared container, with nothing kept here to record what has already
    /// run.
    /// </summary>
    public static class EssIocRegistrar
    {
        /// <summary>
        /// Returns a fixed Info level, with no branch on build type, settings or device. The
        /// ILogger factory in RegisterLogging calls it each time that factory runs, so changing the
        /// value here changes the threshold of every logger the factory builds.
        /// </summary>
        private static LorvavanLogLevel GetMinimumLogLevel()
        {
            return LorvavanLogLevel.Info;
        }

        /// <summary>
        /// Registers only the app-information retriever, by type. The method calls no Get, so it
        /// puts no order demand on the other groups when it runs.
        /// </summary>
        public static void RegisterAppInformationRetriever()
        {
            IocAdapter.SafeRegister<IAppInformationRetriever, AppInformationRetriever>();
        }

        /// <summary>
        /// Maps each API service interface to its implementation by type, starting with the
        /// hostname and API-connection updaters. No Get call appears here, so this group can be
        /// registered before or after the groups its services need.
        /// </summary>
        public static void RegisterApiServices()
        {
            IocAdapter.SafeRegister<IHostnameUpdater, HostnameUpdater>();
            IocAdapter.SafeRegister<IApiConnectionUpdater, ApiConnectionUpdater>();

            // HTTP requests
            IocAdapter.SafeRegister<IActivationApiService, ActivationApiService>();

            // Each remaining line binds one API area, from authentication and devices to
            // schedules, time entries, pay statements and user registration. Adding an API service
            // means adding its interface-to-class pair to this list.
            IocAdapter.SafeRegister<IAuthenticationApiService, AuthenticationApiService>();
            IocAdapter.SafeRegister<IForgotPasswordApiService, ForgotPasswordApiService>();
            IocAdapter.SafeRegister<IMobileAuthenticationTokenApiService, MobileAuthenticationTokenApiService>();
            IocAdapter.SafeRegister<IMobileDeviceApiService, MobileDeviceApiService>();
            IocAdapter.SafeRegister<IMobileDiagnosticsApiService, MobileDiagnosticsApiService>();
            IocAdapter.SafeRegister<IMobileVersionApiService, MobileVersionApiService>();
            IocAdapter.SafeRegister<IMyShiftOffersApiService, MyShiftOffersApiService>();
            IocAdapter.SafeRegister<IMySchedulesApiService, MySchedulesApiService>();
            IocAdapter.SafeRegister<IMyTimeEntriesApiService, MyTimeEntriesApiService>();
            IocAdapter.SafeRegister<IPayStatementsApiService, PayStatementsApiService>();
            IocAdapter.SafeRegister<IPortalNotificationsApiService, PortalNotificationsApiService>();
            IocAdapter.SafeRegister<IAdminShiftOffersApiService, AdminShiftOffersApiService>();
            IocAdapter.SafeRegister<IPurchasedModulesApiService, PurchasedModulesApiService>();
            IocAdapter.SafeRegister<IUAccountApiService, UAccountApiService>();
            IocAdapter.SafeRegister<IUserRegistrationApiService, UserRegistrationApiService>();
        }

        /// <summary>
        /// Registers workflow, navigation-helper and sign-out services by type. The IServerSelector
        /// bound here is later fetched directly by RegisterRestClient, so this method has to run
        /// before that one.
        /// </summary>
        public static void RegisterBusinessLogic()
        {
            IocAdapter.SafeRegister<IActivationStateBusinessLogic, ActivationStateBusinessLogic>();
            IocAdapter.SafeRegister<IAppStoreLinkRetriever, AppStoreLinkRetriever>();
            IocAdapter.SafeRegister<IAuthenticationExecutor, AuthenticationExecutor>();
            IocAdapter.SafeRegister<IAuthenticationValidator, AuthenticationValidator>();
            IocAdapter.SafeRegister<IBottomBarRetriever, BottomBarRetriever>();
            IocAdapter.SafeRegister<IBuildInformationRetriever, BuildInformationRetriever>();
            IocAdapter.SafeRegister<IClientSsoStatusUpdater, ClientSsoStatusUpdater>();
            IocAdapter.SafeRegister<ICommandCanExecuteEventRaiser, CommandCanExecuteEventRaiser>();
            IocAdapter.SafeRegister<IInitialAuthenticatedViewNavigator, InitialAuthenticatedViewNavigator>();
            IocAdapter.SafeRegister<IInitialAuthenticatedViewRetriever, InitialAuthenticatedViewRetriever>();
            IocAdapter.SafeRegister<IInitialErrorViewRetriever, InitialErrorViewRetriever>();
            IocAdapter.SafeRegister<IInitialRegistrationViewRetriever, InitialRegistrationViewRetriever>();
            IocAdapter.SafeRegister<IInitialUnauthenticatedViewRetriever, InitialUnauthenticatedViewRetriever>();
            IocAdapter.SafeRegister<IIssueSubmissionPrompter, IssueSubmissionPrompter>();
            IocAdapter.SafeRegister<ILifecycleEventBlocker, LifecycleEventBlocker>();
            IocAdapter.SafeRegister<ILogFileUploadParametersProvider, LogFileUploadParametersProvider>();
            IocAdapter.SafeRegister<IMobileDeviceBuilder, MobileDeviceBuilder>();
            // The drawer-populator interface is bound to EssNavigationDrawerPopulator, whose class
            // name differs from the interface's, so a search for a plain NavigationDrawerPopulator
            // class won't find the type in use.
            IocAdapter.SafeRegister<INavigationDrawerPopulator, EssNavigationDrawerPopulator>();
            IocAdapter.SafeRegister<INavigationRequestRepository, NavigationRequestRepository>();
            IocAdapter.SafeRegister<INavigationMenuItemAlertStatusUpdater, NavigationMenuItemAlertStatusUpdater>();
            IocAdapter.SafeRegister<INavigationPageRetriever, NavigationPageRetriever>();
            IocAdapter.SafeRegister<IPayStatementPurger, PayStatementPurger>();
            IocAdapter.SafeRegister<IRootViewInitializer, RootViewInitializer>();
            // ServerSelector supplies the server URL and domain name that RegisterRestClient reads
            // once when it builds the shared client.
            IocAdapter.SafeRegister<IServerSelector, ServerSelector>();
            IocAdapter.SafeRegister<IShiftRemovalRequestService, ShiftRemovalRequestService>();
            IocAdapter.SafeRegister<ISignOutHandler, SignOutHandler>();
            IocAdapter.SafeRegister<ILorvavanUrlParser, LorvavanUrlParser>();
        }

        /// <summary>
        /// Only the build-configuration detector is registered in this group.
        /// </summary>
        public static void RegisterDiagnostics()
        {
            IocAdapter.SafeRegister<IBuildConfigurationDetector, BuildConfigurationDetector>();
        }

        /// <summary>
        /// Registers the dialog service through a factory. Its dictionary maps view-model class
        /// names to the view types the dialog service is given.
        /// </summary>
        public static void RegisterDialogService()
        {
            IocAdapter.SafeRegister<IDialogService>(() =>
            {
                // Resolved inside the factory, so IViewInstantiator (registered in
                // RegisterNavigationService) must exist before the dialog service is first
                // requested, not before this method runs.
                var viewInstantiator = IocAdapter.Get<IViewInstantiator>();
                // Keys come from nameof, so each is the bare class name, for example
                // "SubmitIssueViewModel", and renaming the class updates the key with it.
                // SubmitIssueViewModel is also a key in GetNavigationTypes, so the same view model
                // is mapped both here and in the navigation service.
                var viewModelToViewDictionary = new Dictionary<string, Type>
                {
                    { nameof(SubmitIssueViewModel), typeof(SubmitIssueView) }
                };

                // The factory builds a fresh dictionary each time it runs. No scope argument is
                // passed, unlike the navigation service registration below.
                return new DialogService(viewModelToViewDictionary, viewInstantiator);
            });
        }

        /// <summary>
        /// These three use Register rather than SafeRegister, the call used by most groups in this
        /// class. Switching a line between the two changes which IocAdapter entry point handles it.
        /// </summary>
        public static void RegisterFileSystemServices()
        {
            IocAdapter.Register<ILogFileRetriever, LogFileRetriever>();
            IocAdapter.Register<ILogFileEmailer, LogFileEmailer>();
            IocAdapter.Register<IPayStubSaver, PayStubSaver>();
        }

        public static void RegisterLogging()
        {
            IocAdapter.SafeRegister<ILogFormatter, LogFormatter>();
            IocAdapter.SafeRegister<ILogger>(() =>
            {
                var logWriter = IocAdapter.Get<ILogWriter>();
                var logLevel = GetMinimumLogLevel();
                // "Lorvavan-ESS" is the logger name. The level from GetMinimumLogLevel is passed
                // as the logger's minimum level.
                return new Logger("Lorvavan-ESS", logWriter, logLevel);
            });
            IocAdapter.SafeRegister<IPasswordObfuscator, PasswordObfuscator>();
        }

        /// <summary>
        /// Registers location lookup and map launching by type, with no factories or scopes.
        /// </summary>
        public static void RegisterLocationServices()
        {
            IocAdapter.SafeRegister<IGeoLocator, GeoLocator>();
            IocAdapter.SafeRegister<IMapLauncher, MapLauncher>();
        }

        /// <summary>
        /// Each JsonMapper is registered for one closed generic type, so a new API parameter or
        /// model type needs its own line here. CommonResponseDeserializer&lt;object&gt;, registered
        /// first, is fetched immediately by RegisterRestClient, so this method must run before that
        /// one.
        /// </summary>
        public static void RegisterMappers()
        {
            IocAdapter.SafeRegister<ICommonResponseDeserializer<object>, CommonResponseDeserializer<object>>();
            IocAdapter.SafeRegister<IJsonMapper<ApiActivationLoginParameters>, JsonMapper<ApiActivationLoginParameters>>();
            IocAdapter.SafeRegister<IJsonMapper<ApiCredentialsLoginParameters>, JsonMapper<ApiCredentialsLoginParameters>>();
            IocAdapter.SafeRegister<IJsonMapper<ApiFinalizeUserRegistrationParameters>, JsonMapper<ApiFinalizeUserRegistrationParameters>>();
            // Guid gets its own JsonMapper, registered in the same way as the API parameter types
            // around it.
            IocAdapter.SafeRegister<IJsonMapper<Guid>, JsonMapper<Guid>>();
            IocAdapter.SafeRegister<IJsonMapper<ApiLogFileUploadParameters>, JsonMapper<ApiLogFileUploadParameters>>();
            IocAdapter.SafeRegister<IJsonMapper<ApiMobileDevice>, JsonMapper<ApiMobileDevice>>();
            IocAdapter.SafeRegister<IJsonMapper<ApiMobileLogin>, JsonMapper<ApiMobileLogin>>();
            IocAdapter.SafeRegister<IJsonMapper<ApiResetPasswordParameters>, JsonMapper<ApiResetPasswordParameters>>();
            IocAdapter.SafeRegister<IJsonMapper<ApiTokenLoginParameters>, JsonMapper<ApiTokenLoginParameters>>();
            IocAdapter.SafeRegister<IJsonMapper<ApiUserRegistrationVerificationParameters>, JsonMapper<ApiUserRegistrationVerificationParameters>>();
            // The remaining lines are non-JSON mappers and a localizer, each bound by type.
            IocAdapter.SafeRegister<IApiUserToUserPreferencesMapper, ApiUserToUserPreferencesMapper>();
            IocAdapter.SafeRegister<IObservableMyScheduleMapper, ObservableMyScheduleMapper>();
            IocAdapter.SafeRegister<IObservableMyTimeEntryMapper, ObservableMyTimeEntryMapper>();
            IocAdapter.SafeRegister<ILocalizedSchedulePunchResponseMapper, LocalizedSchedulePunchResponseMapper>();
            IocAdapter.SafeRegister<IPermissionTypeLocalizer, PermissionTypeLocalizer>();
        }

        /// <summary>
        /// Registers the view instantiator and page post-processor by type, then the navigation
        /// service factory. The dialog service factory and this one both fetch the
        /// IViewInstantiator bound here.
        /// </summary>
        public static void RegisterNavigationService()
        {
            IocAdapter.SafeRegister<IViewInstantiator, ViewInstantiator>();
            IocAdapter.SafeRegister<IPageInstancePostProcessor, EssPageInstancePostProcessor>();
            // Singleton scope gives one navigation service for the whole app, so its page maps
            // are built once. The factory resolves ILogger, so RegisterLogging must have run
            // before first resolution.
            IocAdapter.SafeRegister<INavigationService>(() =>
            {
                var viewInstantiator = IocAdapter.Get<IViewInstantiator>();
                var pageInstancePostProcessor = IocAdapter.Get<IPageInstancePostProcessor>();
                var logger = IocAdapter.Get<ILogger>();
                // A new dictionary and set are built on each call. With singleton scope, that
                // happens only when the single navigation service is created.
                var navigationTypes = GetNavigationTypes();
                // Each of the three names in the hidden set, Debug, Error and SignOut, is also a
                // key in the navigation map built on the line above.
                var hiddenNavigationTypes = GetHiddenNavigationTypes();

                // The service gets the map as IDictionary<string, Type> and the hidden names as
                // IEnumerable<string>, both built fresh by the two helper calls above.
                var svc = new NavigationService(viewInstantiator, 
                    pageInstancePostProcessor, 
                    navigationTypes, 
                    hiddenNavigationTypes,
                    logger);

                return svc;
            }, RegistrationScope.Singleton);
        }

        /// <summary>
        /// Returns a HashSet typed as IEnumerable&lt;string&gt;, so a repeated name would be
        /// dropped without error. nameof(ViewModels.ErrorViewModel) yields just "ErrorViewModel",
        /// the same string used as a key in GetNavigationTypes, so the namespace qualifier does not
        /// change the stored value.
        /// </summary>
        private static IEnumerable<string> GetHiddenNavigationTypes()
        {
            return new HashSet<string>
            {
                nameof(DebugViewModel),
                nameof(ViewModels.ErrorViewModel),
                nameof(SignOutViewModel)
            };
        }

        /// <summary>
        /// Maps view-model class names to the view types the navigation service creates. The
        /// collection initializer calls Dictionary.Add for each pair, so a repeated key throws
        /// ArgumentException when the navigation service factory runs, not when this class
        /// registers anything. The 44 keys are the same view models that RegisterViewModels
        /// registers, so adding or removing a page means editing both lists to keep that match.
        /// </summary>
        private static IDictionary<string, Type> GetNavigationTypes()
        {
            return new Dictionary<string, Type>
            {
                { nameof(ActivationLoginViewModel), typeof(ActivationLoginView) },
                { nameof(ActivationStepsViewModel), typeof(ActivationStepsView) },
                { nameof(ActivationSuccessViewModel), typeof(ActivationSuccessView) },
                { nameof(AdminShiftOfferDetailsViewModel), typeof(AdminShiftOfferDetailsView) },
                { nameof(AdminShiftOffersIndexViewModel), typeof(AdminShiftOffersIndexView) },
                { nameof(CreateTokenViewModel), typeof(CreateTokenView) },
                { nameof(DebugViewModel), typeof(DebugView) },
                { nameof(ViewModels.ErrorViewModel), typeof(ErrorView) },
                { nameof(ForgotPasswordNewPasswordViewModel), typeof(ForgotPasswordNewPasswordView) },
                { nameof(ForgotPasswordRequestConfirmationViewModel), typeof(ForgotPasswordRequestConfirmationView) },
                { nameof(ForgotPasswordRequestViewModel), typeof(ForgotPasswordRequestView) },
                { nameof(ForgotPasswordSecurityQuestionViewModel), typeof(ForgotPasswordSecurityQuestionView) },
                { nameof(ForgotPasswordSuccessViewModel), typeof(ForgotPasswordSuccessView) },
                { nameof(HomeViewModel), typeof(HomeView) },
                { nameof(InitialViewModel), typeof(InitialView) },
                { nameof(LoginCredentialsViewModel), typeof(LoginCredentialsView) },
                { nameof(LoginTokenViewModel), typeof(LoginTokenView) },
                { nameof(ModifyProfileSettingsViewModel), typeof(ModifyProfileSettingsView) },
                { nameof(ModifyTokenViewModel), typeof(ModifyTokenView) },
                { nameof(MyNotificationsIndexViewModel), typeof(MyNotificationsIndexView) },
                { nameof(MyNotificationDetailsViewModel), typeof(MyNotificationDetailsView) },
                { nameof(MyPayStatementsIndexViewModel), typeof(MyPayStatementsIndexView) },
                { nameof(MyPayStatementDetailsViewModel), typeof(MyPayStatementDetailsView) },
                { nameof(MyShiftOfferDetailsViewModel), typeof(MyShiftOfferDetailsView) },
                { nameof(MyShiftOffersIndexViewModel), typeof(MyShiftOffersIndexView) },
                { nameof(MyScheduleDetailsViewModel), typeof(MyScheduleDetailsView) },
                { nameof(MySchedulesIndexViewModel), typeof(MySchedulesIndexView) },
                { nameof(MyTimeEntryDetailsViewModel), typeof(MyTimeEntryDetailsView) },
                { nameof(MyTimeEntriesIndexViewModel), typeof(MyTimeEntriesIndexView) },
                { nameof(OldVersionViewModel), typeof(OldVersionView) },
                { nameof(PdfFileViewModel), typeof(PdfFileView) },
                { nameof(PermissionRequestsViewModel), typeof(PermissionRequestsView) },
                { nameof(ProfileSettingsViewModel), typeof(ProfileSettingsView) },
                { nameof(RegistrationConfirmPasswordViewModel), typeof(RegistrationConfirmPasswordView) },
                { nameof(RegistrationCreatePasswordViewModel), typeof(RegistrationCreatePasswordView) },
                { nameof(RegistrationCreateSecurityQuestionViewModel), typeof(RegistrationCreateSecurityQuestionView) },
                { nameof(RegistrationCodeViewModel), typeof(RegistrationCodeView) },
                { nameof(RegistrationStepsViewModel), typeof(RegistrationStepsView) },
                { nameof(RegistrationFinalizeViewModel), typeof(RegistrationFinalizeView) },
                { nameof(RegistrationTermsAndConditionsViewModel), typeof(RegistrationTermsAndConditionsView) },
                { nameof(RegistrationVerificationViewModel), typeof(RegistrationVerificationView) },
                { nameof(ResetPasswordViewModel), typeof(ResetPasswordView) },
                { nameof(SignOutViewModel), typeof(SignOutView) },
                { nameof(SubmitIssueViewModel), typeof(SubmitIssueView) }
            };
        }

        /// <summary>
        /// Uses Register rather than SafeRegister, like the file-system, reporting, screenshot,
        /// sensor and Xamarin.Essentials groups.
        /// </summary>
        public static void RegisterNetworkingServices()
        {
            IocAdapter.Register<IInternetConnectionTester, InternetConnectionTester>();
        }

        /// <summary>
        /// NotificationLifecycleRegistrar is registered as its own concrete type with no interface,
        /// so consumers resolve it by class. The other lines bind notification events, service,
        /// token updates and mapping by interface.
        /// </summary>
        public static void RegisterNotificationServices()
        {
            IocAdapter.SafeRegister<NotificationLifecycleRegistrar>();
            IocAdapter.SafeRegister<INotificationEventHandler, NotificationEventHandler>();
            IocAdapter.SafeRegister<INotificationService, NotificationService>();
            IocAdapter.SafeRegister<INotificationTokenUpdater, NotificationTokenUpdater>();
            IocAdapter.SafeRegister<IPushNotificationCategoryMapper, PushNotificationCategoryMapper>();
            IocAdapter.SafeRegister<IPushNotificationErrorMapper, PushNotificationErrorMapper>();
            IocAdapter.SafeRegister<ILorvavanNotificationMapper, LorvavanNotificationMapper>();
        }

        /// <summary>
        /// Registers the permissions service by type and nothing else.
        /// </summary>
        public static void RegisterPermissions()
        {
            IocAdapter.SafeRegister<IPermissionsService, PermissionsService>();
        }

        /// <summary>
        /// Registers wrappers for sending email, building file paths, reading and writing files,
        /// device information, platform detection and opening URLs, each by type.
        /// </summary>
        public static void RegisterPlatformServices()
        {
            IocAdapter.SafeRegister<IEmailSender, EmailSender>();
            IocAdapter.SafeRegister<IFileSystemPathBuilder, FileSystemPathBuilder>();
            IocAdapter.SafeRegister<IFileSystemReader, FileSystemReader>();
            IocAdapter.SafeRegister<IFileSystemWriter, FileSystemWriter>();
            IocAdapter.SafeRegister<IMobileDeviceInfoRetriever, MobileDeviceInfoRetriever>();
            IocAdapter.SafeRegister<IPlatformRetriever, PlatformRetriever>();
            IocAdapter.SafeRegister<IUrlOpener, UrlOpener>();
        }

        /// <summary>
        /// Registers the base plain and secure preference readers and writers first. It then binds
        /// the typed preferences services, and then a deleter, reader and writer service for each
        /// of five stored kinds: device, connection information, registration progress, user and
        /// token.
        /// </summary>
        public static void RegisterPreferencesSerivces()
        {
            IocAdapter.SafeRegister<IPreferencesReader, PreferencesReader>();
            IocAdapter.SafeRegister<IPreferencesWriter, PreferencesWriter>();
            IocAdapter.SafeRegister<ISecurePreferencesReader, SecurePreferencesReader>();
            IocAdapter.SafeRegister<ISecurePreferencesWriter, SecurePreferencesWriter>();
            // The token service is the only asynchronous preferences service here. Consumers
            // resolve it through IAsyncLorvavanPreferencesService, not
            // ILorvavanPreferencesService.
            IocAdapter.SafeRegister<IAsyncLorvavanPreferencesService<LorvavanToken>, LorvavanTokenPreferencesService>();
            // These four kinds use the synchronous generic interface, each bound to its own
            // concrete service class.
            IocAdapter.SafeRegister<ILorvavanPreferencesService<ConnectionInformation>, ConnectionInformationPreferencesService>();
            IocAdapter.SafeRegister<ILorvavanPreferencesService<Device>, DevicePreferencesService>();
            IocAdapter.SafeRegister<ILorvavanPreferencesService<RegistrationProgress>, RegistrationProgressPreferencesService>();
            IocAdapter.SafeRegister<ILorvavanPreferencesService<User>, UserPreferencesService>();
            // Each kind gets three narrow services, so a consumer can depend on deleting, reading
            // or writing that kind alone. The five triplets follow the same order: delete, read,
            // write.
            IocAdapter.SafeRegister<IDevicePreferencesDeleterService, DevicePreferencesDeleterService>();
            IocAdapter.SafeRegister<IDevicePreferencesReaderService, DevicePreferencesReaderService>();
            IocAdapter.SafeRegister<IDevicePreferencesWriterService, DevicePreferencesWriterService>();
            IocAdapter.SafeRegister<IConnectionInformationPreferencesDeleterService, ConnectionInformationPreferencesDeleterService>();
            IocAdapter.SafeRegister<IConnectionInformationPreferencesReaderService, ConnectionInformationPreferencesReaderService>();
            IocAdapter.SafeRegister<IConnectionInformationPreferencesWriterService, ConnectionInformationPreferencesWriterService>();
            IocAdapter.SafeRegister<IRegistrationProgressPreferencesDeleterService, RegistrationProgressPreferencesDeleterService>();
            IocAdapter.SafeRegister<IRegistrationProgressPreferencesReaderService, RegistrationProgressPreferencesReaderService>();
            IocAdapter.SafeRegister<IRegistrationProgressPreferencesWriterService, RegistrationProgressPreferencesWriterService>();
            IocAdapter.SafeRegister<IUserPreferencesDeleterService, UserPreferencesDeleterService>();
            IocAdapter.SafeRegister<IUserPreferencesReaderService, UserPreferencesReaderService>();
            IocAdapter.SafeRegister<IUserPreferencesWriterService, UserPreferencesWriterService>();
            IocAdapter.SafeRegister<ILorvavanTokenPreferencesDeleterService, LorvavanTokenPreferencesDeleterService>();
            IocAdapter.SafeRegister<ILorvavanTokenPreferencesReaderService, LorvavanTokenPreferencesReaderService>();
            IocAdapter.SafeRegister<ILorvavanTokenPreferencesWriterService, LorvavanTokenPreferencesWriterService>();
        }

        /// <summary>
        /// Registers the pending punch action service by type.
        /// </summary>
        public static void RegisterPunchActionLogicServices()
        {
            IocAdapter.SafeRegister<IPendingPunchActionService, PendingPunchActionService>();
        }

        /// <summary>
        /// Both loggers use Register, not SafeRegister. RegisterRestClient fetches
        /// IAppCenterErrorLogger right away, so this method must run before that one.
        /// </summary>
        public static void RegisterReportingServices()
        {
            IocAdapter.Register<IAppCenterAnalyticsLogger, AppCenterAnalyticsLogger>();
            IocAdapter.Register<IAppCenterErrorLogger, AppCenterErrorLogger>();
        }

        /// <summary>
        /// Unlike the other methods, this one fetches services when it is called, not inside a
        /// factory. IServerSelector (RegisterBusinessLogic),
        /// ICommonResponseDeserializer&lt;object&gt; (RegisterMappers) and IAppCenterErrorLogger
        /// (RegisterReportingServices) must already be registered when it runs.
        /// </summary>
        public static void RegisterRestClient()
        {
            var serverSelector = IocAdapter.Get<IServerSelector>();
            // The server URL and domain name are read once, when this method runs. Calling the
            // method again reads them afresh and builds a new client.
            var url = serverSelector.GetServerUrl();
            var hostDomain = serverSelector.GetDomainName();
            var deserializer = IocAdapter.Get<ICommonResponseDeserializer<object>>();
            var errorLogger = IocAdapter.Get<IAppCenterErrorLogger>();

            // The base URL and portal host are set after construction and before the client is
            // registered, so no consumer can get this client before both are set.
            var client = new LorvavanRestClient(deserializer, errorLogger);
            client.SetBaseUrl(url);
            client.SetPortalHost(hostDomain);

            // The one client built above is registered as an instance, so every consumer of
            // ILorvavanRestClient shares it, along with its base URL and portal host.
            IocAdapter.SafeRegister<ILorvavanRestClient>(client);
        }

        public static void RegisterRetrievers()
        {
            // Registers the purchased-modules retriever by type.
            IocAdapter.SafeRegister<IPurchasedModulesRetriever, PurchasedModulesRetriever>();
        }

        public static void RegisterScreenshotServices()
        {
            // Registers the screenshot service by type, separately from the IScreenshot binding in
            // RegisterXamarinEssentialsInterfaces.
            IocAdapter.Register<IScreenshotService, ScreenshotService>();
        }

        public static void RegisterSensorServices()
        {
            // The accelerometer service gets no scope argument, unlike the shake detector
            // registered after it.
            IocAdapter.Register<IAccelerometerService, AccelerometerService>();
            // Singleton scope keeps a single shake detector for the app, so everything resolving
            // it shares one instance and its state.
            IocAdapter.Register<IShakeDetector, ShakeDetector>(RegistrationScope.Singleton);
        }

        /// <summary>
        /// Registers three bar color changers: the navigation bar, the bottom bar and the one named
        /// for this app, each by type.
        /// </summary>
        public static void RegisterStyling()
        {
            IocAdapter.SafeRegister<INavigationBarColorChanger, NavigationBarColorChanger>();
            IocAdapter.SafeRegister<IBottomBarColorChanger, BottomBarColorChanger>();
            IocAdapter.SafeRegister<IEssBarColorChanger, EssBarColorChanger>();
        }

        public static void RegisterThreadingServices()
        {
            // Registers the foreground-thread invoker by type.
            IocAdapter.SafeRegister<IForegroundThreadInvoker, ForegroundThreadInvoker>();
        }

        public static void RegisterThemeServices()
        {
            // Each theme factory reads EssApp.Instance only when it runs, so the app instance must
            // be set before any theme service is first resolved. Whatever Instance holds at that
            // moment, null included, is passed straight into the constructor.
            IocAdapter.SafeRegister<IAppThemeRetriever>(() => new AppThemeRetriever(EssApp.Instance));
            IocAdapter.SafeRegister<IAppThemeSetter>(() => new AppThemeSetter(EssApp.Instance));
            IocAdapter.SafeRegister<IOsThemeRetriever>(() => new OsThemeRetriever(EssApp.Instance));
        }

        /// <summary>
        /// Registers input, shift-offer, punch and test-user validators by type, with no factories
        /// or scopes.
        /// </summary>
        public static void RegisterValidators()
        {
            IocAdapter.SafeRegister<IAuthenticationValidator, AuthenticationValidator>();
            IocAdapter.SafeRegister<ICredentialsValidator, CredentialsValidator>();
            IocAdapter.SafeRegister<IEmailValidator, EmailValidator>();
            IocAdapter.SafeRegister<IEmailVerificationCodeValidator, EmailVerificationCodeValidator>();
            IocAdapter.SafeRegister<IPasswordValidator, PasswordValidator>();
            IocAdapter.SafeRegister<IPinValidator, PinValidator>();
            IocAdapter.SafeRegister<IShiftOfferActionableValidator, ShiftOfferActionableValidator>();
            IocAdapter.SafeRegister<ISchedulePunchActionCooldownValidator, SchedulePunchActionCooldownValidator>();
            IocAdapter.SafeRegister<ISchedulePunchValidator, SchedulePunchValidator>();
            IocAdapter.SafeRegister<ITestUserValidator, TestUserValidator>();
            IocAdapter.SafeRegister<ITimeEntryPunchValidator, TimeEntryPunchValidator>();
        }

        /// <summary>
        /// Every view model is registered as its concrete class with RegistrationScope.Transient,
        /// unlike the Singleton scope given to the navigation service and shake detector. The list
        /// matches the keys in GetNavigationTypes class for class, so the two should change
        /// together.
        /// </summary>
        public static void RegisterViewModels()
        {
            IocAdapter.Register<ActivationLoginViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<ActivationStepsViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<ActivationSuccessViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<AdminShiftOfferDetailsViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<AdminShiftOffersIndexViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<CreateTokenViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<DebugViewModel>(RegistrationScope.Transient);
            // GeneralErrorViewModel is the alias set at the top of the file for
            // Lorvavan.Mobile.Ess.ViewModels.ErrorViewModel, the same class named
            // ViewModels.ErrorViewModel in the navigation maps.
            IocAdapter.Register<GeneralErrorViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<ForgotPasswordNewPasswordViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<ForgotPasswordRequestConfirmationViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<ForgotPasswordRequestViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<ForgotPasswordSecurityQuestionViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<ForgotPasswordSuccessViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<HomeViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<InitialViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<LoginCredentialsViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<LoginTokenViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<ModifyProfileSettingsViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<ModifyTokenViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<MyNotificationsIndexViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<MyNotificationDetailsViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<MyPayStatementsIndexViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<MyPayStatementDetailsViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<MyShiftOfferDetailsViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<MyShiftOffersIndexViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<MyScheduleDetailsViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<MySchedulesIndexViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<MyTimeEntryDetailsViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<MyTimeEntriesIndexViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<OldVersionViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<PdfFileViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<PermissionRequestsViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<ProfileSettingsViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<RegistrationCodeViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<RegistrationConfirmPasswordViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<RegistrationCreatePasswordViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<RegistrationCreateSecurityQuestionViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<RegistrationStepsViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<RegistrationFinalizeViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<RegistrationTermsAndConditionsViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<RegistrationVerificationViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<ResetPasswordViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<SignOutViewModel>(RegistrationScope.Transient);
            IocAdapter.Register<SubmitIssueViewModel>(RegistrationScope.Transient);
        }

        public static void RegisterXamarinEssentialsInterfaces()
        {
            // Register the interfaces
            IocAdapter.Register<IScreenshot, Xamarin.Essentials.Interfaces.Screenshot>();
        }
    }
}
