// Stand-in for the platform services Xamarin.Forms.Platform.Android's Forms.Init installs (no phone here):
// IPlatformServices, DeviceInfo, ISystemResourcesProvider, the Application.Properties store and the UI-thread
// queue (Android's main Looper/Handler).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>The UI thread's queue: posted work runs on the UI thread, in order.</summary>
    public sealed class MainThreadQueue : SynchronizationContext
    {
        private readonly BlockingCollection<(SendOrPostCallback Callback, object State)> queue = new BlockingCollection<(SendOrPostCallback, object)>();

        public MainThreadQueue(Thread uiThread) => UiThread = uiThread;

        public Thread UiThread { get; private set; }

        public bool IsUiThread => Thread.CurrentThread == UiThread;

        public static MainThreadQueue StartDedicatedThread()
        {
            var mainThread = new MainThreadQueue(null);
            var thread = new Thread(() =>
            {
                SetSynchronizationContext(mainThread);
                foreach (var (callback, state) in mainThread.queue.GetConsumingEnumerable())
                {
                    callback(state);
                }
            }) { IsBackground = true, Name = "UI thread" };
            mainThread.UiThread = thread;
            thread.Start();
            return mainThread;
        }

        public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsUiThread)
            {
                d(state);
                return;
            }

            Invoke(() => d(state));
        }

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Runs on the UI thread everything queued so far (and what that queues in turn).</summary>
        public void RunPending()
        {
            while (queue.TryTake(out var work))
            {
                work.Callback(work.State);
            }
        }

        public bool RunUntil(Func<bool> condition, TimeSpan timeout)
        {
            DateTime end = DateTime.UtcNow + timeout;
            while (!condition())
            {
                if (DateTime.UtcNow > end)
                {
                    return false;
                }

                if (queue.TryTake(out var work, 10))
                {
                    work.Callback(work.State);
                }
            }

            return true;
        }

        public void Wait(Task task)
        {
            RunUntil(() => task.IsCompleted, TimeSpan.FromDays(1));
            task.GetAwaiter().GetResult();
        }

        /// <summary>From another thread: runs the action on the (dedicated) UI thread and waits for it.</summary>
        public void Invoke(Action action) => Invoke<object>(() => { action(); return null; });

        public T Invoke<T>(Func<T> func)
        {
            if (IsUiThread)
            {
                return func();
            }

            var done = new TaskCompletionSource<T>();
            Post(_ =>
            {
                try
                {
                    done.SetResult(func());
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            }, null);
            return done.Task.GetAwaiter().GetResult();
        }
    }

    public sealed class HeadlessPlatformServices : IPlatformServices
    {
        private readonly MainThreadQueue mainThread;

        public HeadlessPlatformServices(MainThreadQueue mainThread) => this.mainThread = mainThread;

        public List<Uri> OpenedUris { get; } = new List<Uri>();

        public bool QuitRequested { get; private set; }

        public bool IsInvokeRequired => !mainThread.IsUiThread;

        public string RuntimePlatform { get; set; } = Device.Android;

        /// <summary>
        /// The theme is a fixed, settable value here. Android's platform services read it from the
        /// night-mode bits of the current configuration.
        /// </summary>
        public OSAppTheme RequestedTheme { get; set; } = OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => mainThread.Post(_ => action(), null);

        public Ticker CreateTicker() => new HeadlessTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                return Convert.ToHexString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
            }
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Default:
                    return targetElementType == typeof(Button) ? 14 : targetElementType == typeof(Label) ? 12
                        : targetElementType == typeof(Entry) || targetElementType == typeof(Editor) ? 18 : 14;
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Medium: return 14;
                case NamedSize.Large: return 18;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 14;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        /// <summary>
        /// Every view measures as zero here, whatever the constraints. Android's services measure
        /// the view's native renderer.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);

        /// <summary>
        /// No request is made here: every URI gives a new empty stream. Android's services download
        /// the resource.
        /// </summary>
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Task.FromResult<Stream>(new MemoryStream());

        public IIsolatedStorageFile GetUserStoreForApplication() => new EmptyStore();

        /// <summary>
        /// The URI is only recorded in OpenedUris. Android's services start an activity with a view
        /// intent for it.
        /// </summary>
        public void OpenUriAction(Uri uri) => OpenedUris.Add(uri);

        public void QuitApplication() => QuitRequested = true;

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => BeginInvokeOnMainThread(() =>
            {
                if (callback())
                {
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                }
                else
                {
                    timer.Dispose();
                }
            }), null, interval, Timeout.InfiniteTimeSpan);
        }

        // No animation timer: every animation jumps to its end at once.
        private sealed class HeadlessTicker : Ticker
        {
            public override bool SystemEnabled => false;

            protected override void EnableTimer()
            {
            }

            protected override void DisableTimer()
            {
            }
        }

        // The image cache of UriImageSource: nothing is stored.
        private sealed class EmptyStore : IIsolatedStorageFile
        {
            public Task CreateDirectoryAsync(string path) => Task.CompletedTask;

            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(true);

            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(false);

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(DateTimeOffset.MinValue);

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(new MemoryStream());

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new MemoryStream());
        }
    }

    /// <summary>A phone screen: 1080x2340 pixels at 2.625.</summary>
    public sealed class HeadlessDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// The sizes are fixed here. Android's DeviceInfo reads them from the display metrics.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 2340);

        public override Size ScaledScreenSize => new Size(PixelScreenSize.Width / ScalingFactor, PixelScreenSize.Height / ScalingFactor);

        public override double ScalingFactor => 2.625;
    }

    public sealed class HeadlessSystemResourcesProvider : ISystemResourcesProvider
    {
        /// <summary>
        /// This always returns an empty dictionary, so the Device.Styles keys are not defined here.
        /// Android's provider fills them with styles built from the theme's text appearances.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>Application.Properties kept for the life of the process.</summary>
    public sealed class InMemoryDeserializer : IDeserializer
    {
        private static IDictionary<string, object> saved = new Dictionary<string, object>();

        public Task<IDictionary<string, object>> DeserializePropertiesAsync() => Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>(saved));

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            saved = new Dictionary<string, object>(properties);
            return Task.CompletedTask;
        }
    }
}
