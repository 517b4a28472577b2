/*
 * Hosts the Xamarin.Forms UI as an Android activity that also opens for links. In OnCreate it sets
 * the tab and toolbar layouts, runs base setup, then gets an EssApp from the bootstrapper and
 * loads it. Any exception there is caught and logged, not rethrown. The lifecycle overrides only
 * write a trace entry and then call the base. A logger is fetched lazily from the IoC container
 * and cached in a static field, and Android's Log is used when none is available.
 */
using System;
using Android;
using Android.Content;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Lorvavan.Mobile.Bcl.Ioc;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Ess.Android.Initialization;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Platform = Xamarin.Essentials.Platform;

namespace Lorvavan.Mobile.Ess.Android
{
	/// <summary>
	/// AutoVerify asks Android to verify these hosts so matching http or https links open here
	/// directly; the path must have the form /ForgotPasswordSecurityQuestion/&lt;any
	/// text&gt;/Verify.
	/// </summary>
	[IntentFilter(

		new[] { Intent.ActionView },
		AutoVerify = true,
		Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
		DataHosts = new[] { "dev-server-01.example", "dev-server-20.example", "*.lorvavan.example" },
		DataSchemes = new[] { "http", "https" },
		DataPathPattern = @"/ForgotPasswordSecurityQuestion/.*/Verify")]
	[IntentFilter(
		new[] { Intent.ActionView },
		Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
		DataScheme = "lorvavan-mobile")]
	[Activity(Theme = "@style/MainTheme", MainLauncher = false,
		ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,
		ScreenOrientation = ScreenOrientation.Portrait)]
	public class MainActivity : FormsAppCompatActivity
	{
        private static ILogger logger;

        // A null result is not cached, so each later call retries the container until a logger is
        // registered.
        private static ILogger TryGetLogger()
        {
            return logger is null
                ? logger = IocAdapter.SafeGet<ILogger>()
                : logger;
        }


        protected override void OnCreate(Bundle savedInstanceState)
		{
            try
            {
                Log.Info("Lorvavan-ESS", "Starting MainActivity.OnCreate");

                // Both layouts are assigned before base.OnCreate so the Forms base activity has
                // them when it builds its views.
                TabLayoutResource = Resource.Layout.Tabbar;
                ToolbarResource = Resource.Layout.Toolbar;
                base.OnCreate(savedInstanceState);

                // Runs after base.OnCreate because it receives the already initialised activity,
                // and the EssApp it returns is what LoadApplication shows.
                EssApp essApp = AndroidEssBootstrapper.ExecuteMainActivityOnCreateSteps(this, savedInstanceState);

                LoadApplication(essApp);

                TryGetLogger()?.LogTrace("Bottom of method");
            }
            catch (Exception e)
            {
                // Falls back to logcat when no logger resolves, so a failure early in startup is
                // still recorded.
                if (TryGetLogger() is ILogger l)
                    l.LogError(e);
                else
                    Log.Error("Lorvavan-ESS", $"{nameof(MainActivity)}.{nameof(OnCreate)} failed:{Environment.NewLine}{e}");
            }
        }

		protected override void OnStart()
        {
            TryGetLogger()?.LogEmptyTrace();
            base.OnStart();
        }

		protected override void OnResume()
        {
            TryGetLogger()?.LogEmptyTrace();
            base.OnResume();
        }

		protected override void OnPause()
        {
            TryGetLogger()?.LogEmptyTrace();
            base.OnPause();
        }

		protected override void OnRestart()
        {
            TryGetLogger()?.LogEmptyTrace();
            base.OnRestart();
        }

		protected override void OnStop()
        {
            TryGetLogger()?.LogEmptyTrace();
            base.OnStop();
        }

		protected override void OnDestroy()
        {
            TryGetLogger()?.LogEmptyTrace();
            base.OnDestroy();
        }

		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
		{
            TryGetLogger()?.LogEmptyTrace();
            // Passes the results to Xamarin.Essentials first so its pending permission requests
            // can complete, then to the base activity.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
			base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
		}
	}
}
