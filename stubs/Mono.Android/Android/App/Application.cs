// Stand-in for Android.App.Application (Mono.Android): the app's process-wide context.
using System;
using Android.Content;
using Android.Runtime;

namespace Android.App
{
    public class Application : Context
    {
        /// <summary>The application context; set when the system creates the application.</summary>
        public static Context Context { get; internal set; }

        public Application(IntPtr javaReference, JniHandleOwnership transfer)
        {
        }

        public virtual void OnCreate() { }
    }
}
