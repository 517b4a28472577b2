using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using AndroidHost;
using Lorvavan.Mobile.Bcl.Ioc;
using Lorvavan.Mobile.Ess.Android;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Lorvavan.Tests
{
    /// <summary>
    /// Test helper: the stand-in phone (stubs/AndroidHost) with the app launched as Android does, on the UI thread.
    /// Screen reads what it shows; WaitFor polls it; Tap/Type act on it as a user does (key: number, text or automation id).
    /// </summary>
    public sealed class Phone : IDisposable
    {
        readonly MainThreadQueue ui = Forms.InitWithDedicatedUiThread();

        public AndroidSystem System { get; private set; }

        public Phone(IDictionary<string, string> preferences)
        {
            string data = Path.Combine(Path.GetTempPath(), "lorvavan-phone-" + Guid.NewGuid().ToString("N"));
            ui.Invoke(() =>
            {
                IocAdapter.ResetIocContainer(); // a new app process: nothing registered yet
                lock (Xamarin.Essentials.DeviceStandIn.GrantedPermissions)
                    Xamarin.Essentials.DeviceStandIn.GrantedPermissions.Clear(); // a fresh install has been granted nothing
                System = new AndroidSystem(typeof(MainActivity).Assembly, "com.lorvavan.mobile.ess");
                System.Boot(data, preferences);
                System.Launch();
            });
        }

        public ScreenShot Screen => ui.Invoke(() => { System.RunPending(); return AndroidHost.Screen.Capture(System); });

        public ScreenShot WaitFor(Func<ScreenShot, bool> condition, int seconds = 15) => Poll(() => Screen, condition, shot => shot.Text, seconds);

        /// <summary>Reads until what is read meets the condition; after the seconds, fails with what it last showed.</summary>
        static T Poll<T>(Func<T> read, Func<T, bool> condition, Func<T, string> shows, int seconds = 15)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            T seen;
            while (!condition(seen = read()))
            {
                if (DateTime.UtcNow > end)
                    throw new TimeoutException("The screen never showed what was waited for; it shows:\n" + shows(seen));
                Thread.Sleep(50);
            }
            return seen;
        }

        public void Tap(string key) => ui.Invoke(() => Commands.Tap(AndroidHost.Screen.Capture(System), key));

        public void Type(string key, string text) => ui.Invoke(() => Commands.Type(AndroidHost.Screen.Capture(System), key, text));

        public void Do(Action<AndroidSystem> action) => ui.Invoke(() => action(System));

        /// <summary>
        /// After the app's process was killed: the phone goes on as the phone program does, in a new AppProcess on this
        /// phone's data folder; it takes the program's commands and returns what it printed once the screen shows the text.
        /// </summary>
        public string InNewProcess(string shows, params string[] commands)
        {
            var input = new BlockingCollection<string>();
            foreach (string command in commands)
                input.Add(command);
            var printed = new StringWriter();
            TextWriter output = TextWriter.Synchronized(printed);
            string data = Path.GetDirectoryName(System.DataDirectory);
            var phone = new Thread(() => AppProcess.Run(data, new Dictionary<string, string>(), new List<string>(), false, input, output));
            phone.Start(); // its own thread: the new process makes it its UI thread
            try
            {
                return Poll(() => { lock (output) return printed.ToString(); }, text => text.Contains(shows), text => text);
            }
            finally
            {
                input.Add("quit");
                phone.Join();
            }
        }

        /// <summary>Lets the calls the app still has on their way end (while the test's server is up) before the app closes.</summary>
        public void Settle()
        {
            for (int i = 0; i < 10; i++)
            {
                Thread.Sleep(50);
                ui.Invoke(() => System.RunPending());
            }
        }

        /// <summary>The user leaves and closes the app: every activity pauses, stops and is destroyed; the app's registrations go.</summary>
        public void Dispose() => Close();

        /// <summary>The same as Dispose, for a test that goes on with the phone: the app then starts again in this memory, cleared of what the app held.</summary>
        public void Close()
        {
            ui.Invoke(() =>
            {
                System.Pause();
                foreach (var activity in System.Task.Reverse().ToList())
                    activity.Finish();
                System.RunPending();
            });
            Settle();
            ui.Invoke(() =>
            {
                Application.ClearCurrent();
                IocAdapter.ResetIocContainer();
            });
        }
    }
}
