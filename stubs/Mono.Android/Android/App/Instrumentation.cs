// Stand-in for Android.App.Instrumentation (Mono.Android): the seam between the app and the system.
// The system (stubs/AndroidHost) derives from it: it receives StartActivity/Finish requests and calls the
// lifecycle methods of the app's Application and activities, as Android's Instrumentation does.
using System;
using Android.Content;
using Android.OS;

namespace Android.App
{
    public class Instrumentation
    {
        /// <summary>The running system; null until a system is started.</summary>
        public static Instrumentation Current { get; set; }

        /// <summary>The package of the app the system runs.</summary>
        public string PackageName { get; set; }

        /// <summary>The device's /data folder (app-private storage lives under data/&lt;package&gt;).</summary>
        public string DataDirectory { get; set; }

        /// <summary>The device's shared storage folder (/sdcard).</summary>
        public string ExternalStorageDirectory { get; set; }

        /// <summary>Activity.StartActivity lands here.</summary>
        public virtual void ExecStartActivity(Context who, Intent intent) =>
            throw new ActivityNotFoundException("No activity found to handle " + intent);

        /// <summary>Activity.Finish lands here.</summary>
        public virtual void ActivityFinished(Activity activity) { }

        /// <summary>Process.KillProcess(Process.MyPid()) lands here: the system ends the app's process.</summary>
        public virtual void KillApplicationProcess() => System.Environment.Exit(0);

        public void CallApplicationOnCreate(Application app)
        {
            Application.Context = app;
            app.OnCreate();
        }

        public void CallActivityOnCreate(Activity activity, Bundle icicle) => activity.PerformCreate(icicle);
        public void CallActivityOnStart(Activity activity) => activity.PerformStart();
        public void CallActivityOnRestart(Activity activity) => activity.PerformRestart();
        public void CallActivityOnResume(Activity activity) => activity.PerformResume();
        public void CallActivityOnPause(Activity activity) => activity.PerformPause();
        public void CallActivityOnStop(Activity activity) => activity.PerformStop();
        public void CallActivityOnDestroy(Activity activity) => activity.PerformDestroy();
        public void CallActivityOnNewIntent(Activity activity, Intent intent) => activity.PerformNewIntent(intent);
    }
}
