using System;
using Xamarin.Forms;
using Lorvavan.Mobile.Backend.BusinessLogic;
using Lorvavan.Mobile.Bcl.Diagnostics;
using Lorvavan.Mobile.Bcl.Ioc;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.Bcl.Xamarin.Sensors;
using Lorvavan.Mobile.Bcl.Xamarin.Theme;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Localization;
using Lorvavan.Mobile.Models.Ui;
using Lorvavan.Mobile.Ess.Notifications;
using System.Net;
using System.Net.Security;

namespace Lorvavan.Mobile.Ess.Initialization
{
	/// <summary>
	/// This is meant to be executed at runtime from Xamarin.Forms project.
	/// </summary>
	public static class RuntimeEssBootstrapper
	{
		/// <summary>
		/// Set only after startup has finished, so that an app link arriving first can trigger
		/// startup itself.
		/// </summary>
		private static bool isAppInitialized;

		static RuntimeEssBootstrapper()
		{
			isAppInitialized = false;
		}

		public static void ExecuteConstructorSteps()
		{
			// Don't override the MainPage here!!  The app icon on iOS starts blank without it being set.
			// In addition, we can't set the MainPage AFTER dependency injection initialization because
			// the services would not be registered...
		}

		/// <summary>
		/// The order matters here. Every later step resolves services from the container, so
		/// dependency injection must be set up first.
		/// </summary>
		public static void ExecuteStartupSteps()
		{
			var isBlocked = CheckIsLifecycleEventBlocked(AppLifecycleEvent.Startup);
			if (isBlocked)
				return;

			InitializeDependencyInjection();
			
			SetNotificationEventHandlers();
			SetServerCertificateValidationCallback();
			// App Center is started before the UI is built, so crashes that happen while the first
			// page is set up are still reported.
			MsAppCenterBootstrapper.BootstrapAppCenter();
			SetAppCulture();

			EnforceLightTheme();
			InitializeUi(AppLifecycleEvent.Startup);
			
			// Shake detection is wired only after the flag is set and the UI exists, because the
			// prompt it opens needs a root page.
			isAppInitialized = true;

			WireUpShakeDetectionForIssueSubmission();
		}

		public static void ExecuteSuspendSteps(EssApp essApp)
		{
			var isBlocked = CheckIsLifecycleEventBlocked(AppLifecycleEvent.Sleep);
			if (isBlocked)
				return;

			// Replaces the visible page of the app that goes to sleep with a blank one while it is
			// suspended. Resume rebuilds the real root view.
			essApp.MainPage = new ContentPage();
		}

		public static void ExecuteResumeStepsAsync()
		{
			var isBlocked = CheckIsLifecycleEventBlocked(AppLifecycleEvent.Resume);
			if (isBlocked)
				return;

			EnforceLightTheme();
			InitializeUi(AppLifecycleEvent.Resume);
		}

		public static void ExecuteAppLinkRequest(Uri uri)
		{
			// An app link can arrive before startup has run, so startup runs here first. A blocked
			// startup still leaves the flag false.
			if (!isAppInitialized)
				ExecuteStartupSteps();

			if (uri == null)
				return;

			EnforceLightTheme();

			var lorvavanUrlParser = IocAdapter.Get<ILorvavanUrlParser>();

			var navRequest = lorvavanUrlParser.ParseUrl(uri);

			if (navRequest == null)
				return;

			// Only the forgot-password security-question link is acted on, and other page keys are
			// ignored. The request is stored and the start decision run, which picks it up: the app
			// getting the link (a new activity) may have its startup steps blocked by a setup page.
			if (navRequest.PageKey == "ForgotPasswordSecurityQuestionViewModel")
			{
				var repo = IocAdapter.Get<INavigationRequestRepository>();
				repo.SetNavigationRequest("ForgotPasswordSecurityQuestion", navRequest);
				InitializeUi(AppLifecycleEvent.Startup);
			}
		}

		/// <summary>
		/// If no blocker is registered, nothing is blocked. SafeGet is used because this check can
		/// run before the container is populated.
		/// </summary>
		private static bool CheckIsLifecycleEventBlocked(AppLifecycleEvent appLifecycleEvent)
		{
			var lifecycleEventBlocker = IocAdapter.SafeGet<ILifecycleEventBlocker>();

			if (lifecycleEventBlocker == null)
				return false;

			switch (appLifecycleEvent)
			{
				case AppLifecycleEvent.Startup:
					return lifecycleEventBlocker.IsStartupBlocked;
				case AppLifecycleEvent.Sleep:
					return lifecycleEventBlocker.IsSleepBlocked;
				case AppLifecycleEvent.Resume:
					return lifecycleEventBlocker.IsResumeBlocked;
				default:
					return false;
			}
		}

		private static void EnforceLightTheme()
		{
			// SafeGet lets this method run harmlessly when no theme setter is registered.
			var themeSetter = IocAdapter.SafeGet<IAppThemeSetter>();
			if (themeSetter == null)
				return;

			themeSetter.UseLightTheme();
		}

		private static void InitializeDependencyInjection()
		{
			EssIocRegistrar.RegisterApiServices();
			EssIocRegistrar.RegisterAppInformationRetriever();
			EssIocRegistrar.RegisterBusinessLogic();
			EssIocRegistrar.RegisterDiagnostics();
			EssIocRegistrar.RegisterDialogService();
			EssIocRegistrar.RegisterFileSystemServices();
			EssIocRegistrar.RegisterLogging();
			EssIocRegistrar.RegisterLocationServices();
			EssIocRegistrar.RegisterMappers();
			EssIocRegistrar.RegisterNavigationService();
			EssIocRegistrar.RegisterNetworkingServices();
			EssIocRegistrar.RegisterNotificationServices();
			EssIocRegistrar.RegisterPermissions();
			EssIocRegistrar.RegisterPlatformServices();
			EssIocRegistrar.RegisterPreferencesSerivces();
			EssIocRegistrar.RegisterPunchActionLogicServices();
			EssIocRegistrar.RegisterReportingServices();
			EssIocRegistrar.RegisterRestClient();
			EssIocRegistrar.RegisterRetrievers();
			EssIocRegistrar.RegisterScreenshotServices();
			EssIocRegistrar.RegisterSensorServices();
			EssIocRegistrar.RegisterStyling();
			EssIocRegistrar.RegisterThreadingServices();
			EssIocRegistrar.RegisterThemeServices();
			EssIocRegistrar.RegisterViewModels();
			EssIocRegistrar.RegisterValidators();
			EssIocRegistrar.RegisterXamarinEssentialsInterfaces();
		}

		private static void InitializeUi(AppLifecycleEvent appLifecycleEvent)
		{
			var rootViewInitializer = IocAdapter.Get<IRootViewInitializer>();
			rootViewInitializer.SetRootView(appLifecycleEvent);
		}

		private static void SetAppCulture()
		{
			var buildConfigDetector = IocAdapter.Get<IBuildConfigurationDetector>();
			// Only debug builds force en-US strings. Release builds keep the device culture.
			if (!buildConfigDetector.IsDebugBuildConfig)
				return;

			var ci = new System.Globalization.CultureInfo("en-US");
			
			StringResources.Culture = ci;
		}

		private static void SetNotificationEventHandlers()
		{
			var notificationLifecycleRegistrar = IocAdapter.Get<NotificationLifecycleRegistrar>();
			notificationLifecycleRegistrar.RegisterLifecycleEvents();
		}

		private static void SetServerCertificateValidationCallback()
		{
			ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
		}
		
		private static void WireUpShakeDetectionForIssueSubmission()
		{
			var shakeDetector = IocAdapter.Get<IShakeDetector>();

#pragma warning disable 4014
			// The callback's task is not awaited by the detector, so exceptions thrown inside the
			// prompt are not observed here.
			shakeDetector.SetShakeDetectionCallback(async() =>
#pragma warning restore 4014
			{
				var isp = IocAdapter.Get<IIssueSubmissionPrompter>();
				await isp.DisplayIssueSubmissionPromptAsync(IssueSubmissionTrigger.Shake);
			});
		}
	}
}
