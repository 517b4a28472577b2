// Stand-in for Android's system side (the phone is not to be had here): it does what Android does for this app
// and no more. It keeps the device's storage in a folder, creates the app's Application (OnCreate), starts
// activities from intents (the launcher activity, an activity named by the intent, or the one whose
// [IntentFilter] takes a VIEW link), runs their lifecycle in Android's order (standard launch mode: every start
// makes a new instance on top of the task; the one below is paused, then stopped; NoHistory activities go when
// left), and passes on home/return (pause/resume), Back, app links, notification taps and shakes.
// Everything here runs on the app's UI thread.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.Runtime;
using Xamarin.Essentials;

namespace AndroidHost
{
    public class AndroidSystem : Instrumentation
    {
        enum State { Created, Started, Resumed, Paused, Stopped }

        readonly Assembly appAssembly;
        readonly List<Activity> task = new List<Activity>();
        readonly Dictionary<Activity, State> states = new Dictionary<Activity, State>();
        readonly Queue<Action> pending = new Queue<Action>();
        Android.App.Application application;

        public AndroidSystem(Assembly appAssembly, string packageName)
        {
            this.appAssembly = appAssembly;
            PackageName = packageName;
        }

        /// <summary>The activities of the app's task, bottom first.</summary>
        public IReadOnlyList<Activity> Task => task;

        /// <summary>The activity on top, or null when the app shows nothing (home screen).</summary>
        public Activity Top => task.LastOrDefault();

        public bool IsInForeground { get; private set; }

        public bool IsProcessRunning => application != null;

        /// <summary>True once the app's process was killed (Process.KillProcess) and until it is started again.</summary>
        public bool IsProcessKilled { get; private set; }

        /// <summary>Turns the phone on: its storage in dataFolder, then the preferences set before launch.</summary>
        public void Boot(string dataFolder, IDictionary<string, string> preferences)
        {
            dataFolder = Path.GetFullPath(dataFolder);
            DataDirectory = Path.Combine(dataFolder, "data");
            ExternalStorageDirectory = Path.Combine(dataFolder, "sdcard");
            MountSharedStorage();
            DeviceStandIn.PermissionGranted = _ => MountSharedStorage();
            DeviceStandIn.Folder = Path.Combine(dataFolder, "data", "data", PackageName, "shared_prefs");
            DeviceStandIn.PackageName = PackageName;
            var locale = new CultureInfo(DeviceStandIn.Locale); // the app runs in the phone's language and region
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = locale;
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = locale;
            DeviceStandIn.CaptureScreen = () => System.Text.Encoding.UTF8.GetBytes(Screen.Capture(this).Text); // the screen is text
            foreach (KeyValuePair<string, string> p in preferences)
                Preferences.Set(p.Key, p.Value);
            Current = this;
        }

        /// <summary>
        /// The shared storage (/sdcard, kept in "storage") as the app sees it: as Android mounts a view of it per app,
        /// it leads to the storage only while the app holds the storage permission; without it nothing can be written there.
        /// </summary>
        void MountSharedStorage()
        {
            string device = Path.GetDirectoryName(ExternalStorageDirectory), storage = Path.Combine(device, "storage");
            var view = new FileInfo(ExternalStorageDirectory);
            if (Directory.Exists(ExternalStorageDirectory) && view.LinkTarget == null && !Directory.Exists(storage))
                Directory.Move(ExternalStorageDirectory, storage); // a device folder from before the views
            Directory.CreateDirectory(storage);
            if (view.LinkTarget != null)
                view.Delete();
            bool writable;
            lock (DeviceStandIn.GrantedPermissions) writable = DeviceStandIn.GrantedPermissions.Contains(nameof(Permissions.StorageWrite));
            Directory.CreateSymbolicLink(ExternalStorageDirectory, writable ? storage : Path.Combine(device, "no-storage-permission"));
        }

        /// <summary>The user taps the app's icon: the launcher activity starts, or the task comes back.</summary>
        public void Launch()
        {
            if (task.Count > 0)
            {
                Resume();
                return;
            }
            Type launcher = ActivityTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>().MainLauncher);
            var intent = new Intent(Intent.ActionMain).AddCategory(Intent.CategoryLauncher);
            intent.Component = new ComponentName(EnsureProcess(), launcher);
            Start(intent);
        }

        /// <summary>The user opens a link: the activity whose intent filter takes it starts on top.</summary>
        public void OpenLink(string url)
        {
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)).AddCategory(Intent.CategoryBrowsable);
            Type target = ActivityTypes().FirstOrDefault(t => Accepts(t, intent))
                ?? throw new ActivityNotFoundException("No app handles " + url);
            intent.Component = new ComponentName(EnsureProcess(), target);
            Start(intent);
        }

        /// <summary>The user taps a notification: the launcher activity starts with the notification's data as extras.</summary>
        public void TapNotification(IDictionary<string, string> data)
        {
            Type launcher = ActivityTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>().MainLauncher);
            var intent = new Intent(Intent.ActionMain).AddCategory(Intent.CategoryLauncher);
            intent.Component = new ComponentName(EnsureProcess(), launcher);
            foreach (KeyValuePair<string, string> d in data)
                intent.PutExtra(d.Key, d.Value);
            Start(intent);
        }

        /// <summary>A push arrives while the app runs: the push service hands its data to the app.</summary>
        public void Push(IDictionary<string, string> data) =>
            Plugin.FirebasePushNotification.CrossFirebasePushNotification.Manager.RaiseNotificationReceived(
                data.ToDictionary(d => d.Key, d => (object)d.Value));

        /// <summary>Home: the app goes to the background (its top activity pauses and stops).</summary>
        public void Pause()
        {
            Activity top = Top;
            if (top == null || !IsInForeground)
                return;
            IsInForeground = false;
            if (states[top] == State.Resumed)
            {
                CallActivityOnPause(top);
                states[top] = State.Paused;
            }
            CallActivityOnStop(top);
            states[top] = State.Stopped;
            RunPending();
        }

        /// <summary>The user returns to the app: its top activity restarts and resumes.</summary>
        public void Resume()
        {
            Activity top = Top;
            if (top == null || IsInForeground)
                return;
            IsInForeground = true;
            Bring(top);
            RunPending();
        }

        /// <summary>The Back key goes to the activity on top.</summary>
        public void Back()
        {
            Top?.OnBackPressed();
            RunPending();
        }

        /// <summary>The user shakes the phone.</summary>
        public bool Shake() => DeviceStandIn.Shake();

        public override void ExecStartActivity(Context who, Intent intent)
        {
            if (intent.Component == null || Type.GetType(intent.Component.ClassName) == null)
                throw new ActivityNotFoundException("No activity found to handle " + intent);
            pending.Enqueue(() => DoStart(intent));
        }

        public override void ActivityFinished(Activity activity) => pending.Enqueue(() => DoFinish(activity));

        public override void KillApplicationProcess()
        {
            task.Clear();
            states.Clear();
            pending.Clear();
            application = null;
            IsInForeground = false;
            IsProcessKilled = true; // the phone program starts the next one as a new AppProcess
            Console.WriteLine("[system] the app's process was killed");
        }

        /// <summary>Runs the activity starts and finishes the app asked for.</summary>
        public void RunPending()
        {
            while (pending.Count > 0)
                pending.Dequeue()();
        }

        void Start(Intent intent)
        {
            pending.Enqueue(() => DoStart(intent));
            RunPending();
        }

        Context EnsureProcess()
        {
            if (application != null)
                return application;
            Type appType = appAssembly.GetTypes().Single(t => t.GetCustomAttribute<ApplicationAttribute>() != null
                && typeof(Android.App.Application).IsAssignableFrom(t));
            IsProcessKilled = false;
            application = (Android.App.Application)Activator.CreateInstance(appType, IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            Environment.SetEnvironmentVariable("HOME", application.FilesDir.AbsolutePath); // as Xamarin.Android's runtime sets it
            DeviceStandIn.NewProcess();
            foreach (var dialog in Acr.UserDialogs.UserDialogs.OpenDialogs) // the dialogs of the process before went with it
                dialog.Cancel();
            foreach (var dialog in Xamarin.Forms.Platform.Android.PopupManager.OpenDialogs)
                dialog.Cancel();
            CallApplicationOnCreate(application);
            return application;
        }

        void DoStart(Intent intent)
        {
            EnsureProcess();
            Type type = Type.GetType(intent.Component.ClassName, true);
            Activity previous = Top;
            if (previous != null && states[previous] == State.Resumed)
            {
                CallActivityOnPause(previous);
                states[previous] = State.Paused;
            }

            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            task.Add(activity);
            states[activity] = State.Created;
            IsInForeground = true;
            CallActivityOnCreate(activity, null);
            if (activity.IsFinishing)
                return; // its finish is queued; the activity it started (if any) comes first
            CallActivityOnStart(activity);
            CallActivityOnResume(activity);
            states[activity] = State.Resumed;

            if (previous != null && !previous.IsDestroyed && states.TryGetValue(previous, out State s) && s != State.Stopped && s != State.Created)
            {
                CallActivityOnStop(previous);
                states[previous] = State.Stopped;
                if (previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                    previous.Finish();
            }
        }

        void DoFinish(Activity activity)
        {
            if (!task.Contains(activity))
                return;
            bool wasTop = activity == Top;
            State state = states[activity];
            if (state == State.Resumed)
                CallActivityOnPause(activity);
            task.Remove(activity);
            states.Remove(activity);
            if (wasTop && Top != null && IsInForeground && states[Top] != State.Resumed)
                Bring(Top);
            if (state == State.Started || state == State.Resumed || state == State.Paused)
                CallActivityOnStop(activity);
            CallActivityOnDestroy(activity);
            if (task.Count == 0)
                IsInForeground = false;
        }

        void Bring(Activity activity)
        {
            if (states[activity] == State.Stopped)
            {
                CallActivityOnRestart(activity);
                CallActivityOnStart(activity);
            }
            CallActivityOnResume(activity);
            states[activity] = State.Resumed;
        }

        IEnumerable<Type> ActivityTypes() =>
            appAssembly.GetTypes().Where(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>() != null);

        /// <summary>True when one of the activity's [IntentFilter]s takes the intent (action, category, scheme, host, path).</summary>
        static bool Accepts(Type activity, Intent intent)
        {
            var uri = new Uri(intent.DataString);
            foreach (IntentFilterAttribute f in activity.GetCustomAttributes<IntentFilterAttribute>())
            {
                if (!f.Actions.Contains(intent.Action) || intent.Categories.Any(c => f.Categories?.Contains(c) != true))
                    continue;
                string[] schemes = f.DataSchemes ?? (f.DataScheme != null ? new[] { f.DataScheme } : new string[0]);
                if (!schemes.Contains(uri.Scheme))
                    continue;
                if (f.DataHosts != null && !f.DataHosts.Any(h => h.StartsWith("*.") ? uri.Host.EndsWith(h.Substring(1)) : uri.Host == h))
                    continue;
                if (f.DataPathPattern != null && !Regex.IsMatch(uri.AbsolutePath, "^" + f.DataPathPattern + "$"))
                    continue;
                return true;
            }
            return false;
        }
    }
}
