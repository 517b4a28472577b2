// Stand-in for Xamarin.Forms.Platform.Android's Forms class: sets Xamarin.Forms up without a renderer
// (no phone here), as Android's Forms.Init does with its platform services.
//
// What the activity (FormsAppCompatActivity stand-in) and tests use:
// - Forms.Init(activity, bundle): once per process; the calling thread becomes the UI thread, and its
//   SynchronizationContext becomes Forms.MainThread (awaits in app code come back to it, as on Android).
// - Forms.InitWithDedicatedUiThread(): the same, but the UI thread is a background thread that runs the
//   queue by itself (for test runners, whose tests run on arbitrary threads); use Forms.MainThread.Invoke.
// - Forms.MainThread: the UI-thread queue: RunPending() (run what is queued), RunUntil(cond, timeout),
//   Wait(task), Invoke(action)/Invoke(func) (run on the UI thread and wait), IsUiThread.
// - Appearing/Disappearing are not sent by anybody without a renderer: call page.SendAppearing() /
//   page.SendDisappearing() (public in Xamarin.Forms) on the UI thread.
// - Forms.PlatformServices: the IPlatformServices set into Device (OpenedUris, QuitRequested, RequestedTheme).
using System;
using System.Threading;
using Android.App;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        private static readonly object initLock = new object();

        public static bool IsInitialized { get; private set; }

        public static MainThreadQueue MainThread { get; private set; }

        public static HeadlessPlatformServices PlatformServices { get; private set; }

        public static void SetFlags(params string[] flags) => Device.SetFlags(flags);

        public static void Init(Activity activity, Bundle bundle)
        {
            lock (initLock)
            {
                if (IsInitialized)
                {
                    return;
                }

                MainThread = new MainThreadQueue(Thread.CurrentThread);
                SynchronizationContext.SetSynchronizationContext(MainThread);
                SetUp();
            }
        }

        public static MainThreadQueue InitWithDedicatedUiThread()
        {
            lock (initLock)
            {
                if (!IsInitialized)
                {
                    MainThread = MainThreadQueue.StartDedicatedThread();
                    SetUp();
                }

                return MainThread;
            }
        }

        private static void SetUp()
        {
            PlatformServices = new HeadlessPlatformServices(MainThread);
            Device.PlatformServices = PlatformServices;
            Device.Info = new HeadlessDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlowDirection(FlowDirection.LeftToRight);
            DependencyService.Register<ISystemResourcesProvider, HeadlessSystemResourcesProvider>();
            DependencyService.Register<IDeserializer, InMemoryDeserializer>();
            IsInitialized = true;
        }
    }
}
