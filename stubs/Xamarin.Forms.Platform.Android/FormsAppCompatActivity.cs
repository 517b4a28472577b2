// Stand-in for Xamarin.Forms.Platform.Android.FormsAppCompatActivity (no phone here): the activity that hosts a
// Xamarin.Forms Application. LoadApplication does what Android's does: makes the application current, hands an
// app link of the launching intent to it, and puts its MainPage on the screen (Platform); the activity's
// lifecycle drives the application's (OnCreate -> OnStart: SendStart; OnPause -> OnStop: SendSleep;
// OnRestart -> OnStart: SendResume) and the page's Appearing/Disappearing (OnResume/OnPause).
using System;
using System.ComponentModel;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : AppCompatActivity
    {
        enum LifecycleState { Uninitialized, OnCreate, OnStart, OnResume, OnPause, OnStop, OnRestart, OnDestroy }

        LifecycleState previousState = LifecycleState.Uninitialized;
        LifecycleState currentState = LifecycleState.Uninitialized;
        Xamarin.Forms.Application application;
        Platform platform;

        /// <summary>Layout resource of the tab bar (TabbedPage).</summary>
        public static int TabLayoutResource { get; set; }

        /// <summary>Layout resource of the toolbar (NavigationPage).</summary>
        public static int ToolbarResource { get; set; }

        /// <summary>What this activity shows: the application's MainPage and its modal stack.</summary>
        public Platform Platform => platform;

        public Xamarin.Forms.Application FormsApplication => application;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            PopupManager.Subscribe(this);
            SetState(LifecycleState.OnCreate);
        }

        protected void LoadApplication(Xamarin.Forms.Application application)
        {
            if (application == null)
                throw new ArgumentNullException(nameof(application));
            if (!Forms.IsInitialized)
                throw new InvalidOperationException("Call Forms.Init (Activity, Bundle) before this");

            if (this.application != null)
                this.application.PropertyChanged -= AppOnPropertyChanged;
            this.application = application;
            Xamarin.Forms.Application.SetCurrentApplication(application);
            CheckForAppLink(Intent);
            application.PropertyChanged += AppOnPropertyChanged;
            SetMainPage();
        }

        protected override void OnStart()
        {
            base.OnStart();
            SetState(LifecycleState.OnStart);
        }

        protected override void OnRestart()
        {
            base.OnRestart();
            SetState(LifecycleState.OnRestart);
        }

        protected override void OnResume()
        {
            base.OnResume();
            PopupManager.ResetBusyCount(this);
            SetState(LifecycleState.OnResume);
            platform?.OnResume();
        }

        protected override void OnPause()
        {
            platform?.OnPause();
            base.OnPause();
            SetState(LifecycleState.OnPause);
        }

        protected override void OnStop()
        {
            base.OnStop();
            SetState(LifecycleState.OnStop);
        }

        protected override void OnDestroy()
        {
            PopupManager.Unsubscribe(this);
            if (application != null)
                application.PropertyChanged -= AppOnPropertyChanged;
            platform?.Dispose();
            base.OnDestroy();
            SetState(LifecycleState.OnDestroy);
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            CheckForAppLink(intent);
        }

        /// <summary>Back goes to the pages first (modal or navigation pop); when they do not take it, the activity finishes.</summary>
        public override void OnBackPressed()
        {
            if (platform != null && platform.SendBackButtonPressed())
                return;
            base.OnBackPressed();
        }

        void SetState(LifecycleState state)
        {
            previousState = currentState;
            currentState = state;
            if (application == null)
                return;
            if (previousState == LifecycleState.OnCreate && currentState == LifecycleState.OnStart)
                application.SendStart();
            else if (previousState == LifecycleState.OnRestart && currentState == LifecycleState.OnStart)
                application.SendResume();
            else if (previousState == LifecycleState.OnPause && currentState == LifecycleState.OnStop)
                application.SendSleep();
        }

        void CheckForAppLink(Intent intent)
        {
            string action = intent?.Action;
            string link = intent?.DataString;
            if (Intent.ActionView != action || string.IsNullOrWhiteSpace(link))
                return;
            application?.SendOnAppLinkRequestReceived(new Uri(link));
        }

        void AppOnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(Xamarin.Forms.Application.MainPage))
                SetMainPage();
        }

        void SetMainPage()
        {
            if (platform == null)
                platform = new Platform(this, application);
            platform.SetPage(application.MainPage);
        }

        internal bool IsResumed => currentState == LifecycleState.OnResume;
    }
}
