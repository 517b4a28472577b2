// Stand-in for Android.App.Activity (Mono.Android): the phone is not to be had here.
// An activity is created and driven by the system (Instrumentation, the host); StartActivity hands the intent to it.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class Activity : Context
    {
        public Intent Intent { get; set; }

        public bool IsFinishing { get; private set; }

        public bool IsDestroyed { get; private set; }

        public Window Window { get; } = new Window();

        public View CurrentFocus => Window.CurrentFocus;

        public Application Application => Application.Context as Application;

        /// <summary>
        /// The lifecycle bodies are empty, so an override need not call its base; on Android,
        /// onCreate through onDestroy throw SuperNotCalledException when the base call is skipped.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }

        /// <summary>Default Back: the activity finishes.</summary>
        public virtual void OnBackPressed() => Finish();

        public void StartActivity(Intent intent) => Instrumentation.Current.ExecStartActivity(this, intent);

        public void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Instrumentation.Current.ActivityFinished(this);
        }

        internal void PerformCreate(Bundle b) => OnCreate(b);
        internal void PerformStart() => OnStart();
        internal void PerformRestart() => OnRestart();
        internal void PerformResume() => OnResume();
        internal void PerformPause() => OnPause();
        internal void PerformStop() => OnStop();
        internal void PerformDestroy() { IsDestroyed = true; OnDestroy(); }
        internal void PerformNewIntent(Intent i) => OnNewIntent(i);
    }
}
