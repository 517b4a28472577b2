/*
 * Launcher activity that passes any push notification carried by its launch intent to the Firebase
 * plugin, then starts MainActivity and finishes itself. NoHistory keeps it off the back stack.
 * Intents delivered while it is still alive are processed the same way.
 */
using Acr.UserDialogs;
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.App;
using System;
using Lorvavan.Mobile.Ess.Android.Initialization;
using Plugin.FirebasePushNotification;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Ess.Android
{
    [Activity(Theme = "@style/MainTheme.Splash", MainLauncher = true, NoHistory = true)]
    public class SplashActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                global::Android.Util.Log.Info("Lorvavan-ESS", "Starting SplashActivity.OnCreate");
                base.OnCreate(savedInstanceState);

                // The target intent is built first but started only after ProcessIntent, so the
                // push payload is handled before MainActivity is launched.
                Intent intent = new Intent(global::Android.App.Application.Context, typeof(MainActivity));

                //Handle push notification when user opens the app for the first time
                FirebasePushNotificationManager.ProcessIntent(this, Intent, true);

                StartActivity(intent);
                Finish();
            }
            catch (Exception ex)
            {
                // Any failure, including one from base.OnCreate or StartActivity, is logged with
                // the full exception and swallowed. The splash may then stay open without
                // MainActivity having started.
                global::Android.Util.Log.Error("Lorvavan-ESS", $"{nameof(SplashActivity)}.{nameof(OnCreate)} failed:{System.Environment.NewLine}{ex}");
            }
        }

        /// <summary>
        /// Processes the intent parameter passed in, whereas OnCreate processes the activity's own
        /// Intent property.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            //Handle push notification when app is in foreground
            FirebasePushNotificationManager.ProcessIntent(this, intent, true);
        }
    }
}
