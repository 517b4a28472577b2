/*
 * Runs Android startup in two phases. The application-level step only sets up push notifications.
 * The main-activity step initializes Xamarin Forms, Xamarin Essentials, the platform service
 * registrations, the current-activity plugin and the dialogs, then returns a new EssApp. The
 * activity steps follow a fixed order: experimental flags are set before Forms initializes, and
 * the app object is created before its unhandled-exception handler is attached.
 */
using System;
using System.Linq;
using Acr.UserDialogs;
using Android.App;
using Android.Content;
using Android.OS;
using Plugin.CurrentActivity;
using Plugin.FirebasePushNotification;
using Lorvavan.Mobile.Ess.Constants;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Ess.Android.Initialization
{
    public static class AndroidEssBootstrapper
    {
        /// <summary>
        /// Only configures push notifications here. The SDKs that need an Activity instance are
        /// left to ExecuteMainActivityOnCreateSteps.
        /// </summary>
        public static void ExecuteMainApplicationOnCreateSteps(global::Android.App.Application mainApplication)
        {
            InitializeNotificationsPlugin(mainApplication);
        }

        public static EssApp ExecuteMainActivityOnCreateSteps(Activity mainActivity, Bundle savedInstanceState)
        {
            //선택된 활성화를 초기화하려면 그들이 필요한 것보다 먼저 실행되어야 합니다.
            //SDK에 따라 달라짐(예: Xamarin.Essentials)
            EnableExperimentalFlags();

            //모든 SDK를 초기화하기 위해 가능한 빨리 실행합니다.
            InitializeXamarinForms(mainActivity, savedInstanceState);
            InitializeXamarinEssentials(mainActivity, savedInstanceState);
            // Registration happens before InitializeApp, so any service lookup made while the app
            // is being built already finds the Android implementations.
            InitializeDependencyInjection();
            InitializePermissionsPlugin(mainActivity, savedInstanceState);

            EssApp app = InitializeApp();

            //실제 앱 클래스에 이벤트 핸들러 부착
            InitializeUnhandledExceptionEvent(app.OnUnhandledException);

            //앱에서 SDK를 초기화하는 데 필요합니다.
            InitializeUserDialogs(mainActivity);

            return app;
        }

        private static void EnableExperimentalFlags()
        {
            string[] flagsToEnable = XamarinExperimentalFlags.GetXamarinFormsExperimentalFlagsToEnable();
            // An empty flag list skips SetFlags entirely. Otherwise every returned flag is passed
            // in a single call.
            if (!flagsToEnable.Any())
            {
                return;
            }

            global::Xamarin.Forms.Forms.SetFlags(flagsToEnable);
        }

        private static EssApp InitializeApp() => new EssApp();

        private static void InitializeDependencyInjection() => AndroidEssIocRegistrar.RegisterPlatformServices();

        private static void InitializeNotificationsPlugin(Context context)
        {
            // Notification channels exist only from Android 8.0 (API 26) onward, so the default
            // channel id and name are set only on those versions.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                FirebasePushNotificationManager.DefaultNotificationChannelId = "DefaultChannel";
                FirebasePushNotificationManager.DefaultNotificationChannelName = "General";
            }

            //푸시 알림을 초기화하려면 가능한 한 빨리 실행해야 합니다.
            //이 기능은 Xamarin.Forms보다 먼저 실행해야 합니다.
            bool forceProcessing = false; //fixes double-processing issues (at least on Android); may need to remove if implemented issues on other platforms
            // A failure is logged with only the exception message and then swallowed, so startup
            // continues without push notifications.
            try
            {
                FirebasePushNotificationManager.Initialize(context, forceProcessing);
            }
            catch (Exception e)
            {
                global::Android.Util.Log.Error("Lorvavan-ESS", "Failed to initialize notifications: " + e.Message);
            }
        }

        private static void InitializePermissionsPlugin(Activity mainActivity, Bundle bundle) => CrossCurrentActivity.Current.Init(mainActivity, bundle);

        private static void InitializeUnhandledExceptionEvent(Action<Exception> exceptionEventHandler)
        {
            // Subscribes to the process-wide event. ExceptionObject is cast with "as", so a thrown
            // object that is not an Exception reaches the handler as null.
            AppDomain.CurrentDomain.UnhandledException += (s, e) =>
            {
                var exception = e.ExceptionObject as Exception;
                exceptionEventHandler.Invoke(exception);
            };
        }

        /// <summary>
        /// The factory closes over this specific activity, so dialogs are tied to the instance
        /// passed in rather than looked up on each call.
        /// </summary>
        private static void InitializeUserDialogs(Activity mainActivity) => UserDialogs.Init(() => mainActivity);

        private static void InitializeXamarinEssentials(Activity mainActivity, Bundle savedInstanceState) => Platform.Init(mainActivity, savedInstanceState);

        private static void InitializeXamarinForms(Activity mainActivity, Bundle savedInstanceState) => global::Xamarin.Forms.Forms.Init(mainActivity, savedInstanceState);
    }
}
