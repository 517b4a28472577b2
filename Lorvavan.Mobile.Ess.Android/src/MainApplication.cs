/*
 * Runs app-wide startup when Android creates the process's Application object. OnCreate calls
 * base.OnCreate, hands this instance to the bootstrapper and then writes a trace. A failure is
 * caught and logged, not rethrown, using a lazily resolved IoC logger or logcat as a fallback.
 */
using System;
using Android.App;
using Android.Runtime;
using Android.Util;
using Plugin.CurrentActivity;
using Plugin.FirebasePushNotification;
using Lorvavan.Mobile.Bcl.Ioc;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Ess.Android.Initialization;

namespace Lorvavan.Mobile.Ess.Android
{
	[global::Android.App.Application]
	public class MainApplication : global::Android.App.Application
	{
        private static ILogger logger;

        /// <summary>
        /// Xamarin.Android needs this constructor to wrap the Java-side Application instance.
        /// </summary>
        public MainApplication(IntPtr javaReference, JniHandleOwnership transer)
			: base(javaReference, transer)
		{
        }

        /// <summary>
        /// A null result is not cached, so a logger registered by the bootstrapper is picked up on
        /// a later call.
        /// </summary>
        private static ILogger TryGetLogger()
        {
            return logger is null
                ? logger = IocAdapter.SafeGet<ILogger>()
                : logger;
        }


        public override void OnCreate()
        {
            try
            {
                Log.Info("Lorvavan-ESS", "Starting MainApplication.OnCreate");

                base.OnCreate();

                AndroidEssBootstrapper.ExecuteMainApplicationOnCreateSteps(this);

                TryGetLogger()?.LogEmptyTrace();
            }
            catch (Exception e)
            {
                // Logcat receives the failure when no logger could be resolved.
                if(TryGetLogger() is ILogger l)
                    l.LogError(e);
                else
                    Log.Error("Lorvavan-ESS", $"{nameof(MainApplication)}.{nameof(OnCreate)} failed:{Environment.NewLine}{e}");
            }
        }
    }
}
