// Stand-in for Android.Content.Context (Mono.Android): the app's package, its private and external files
// folders (in the device's storage folders, which the system - Instrumentation - knows) and its system services.
using System.IO;
using Android.App;
using Android.Views.InputMethods;

namespace Android.Content
{
    public abstract class Context
    {
        public const string InputMethodService = "input_method";

        static readonly InputMethodManager inputMethodManager = new InputMethodManager();

        public virtual string PackageName => Instrumentation.Current?.PackageName;

        public Context ApplicationContext => Application.Context;

        /// <summary>The app's private files folder: /data/data/&lt;package&gt;/files on the device's storage.</summary>
        public Java.IO.File FilesDir => MakeDir(Path.Combine(Instrumentation.Current.DataDirectory, "data", PackageName, "files"));

        /// <summary>The app's folder on external storage: Android/data/&lt;package&gt;/files[/type].</summary>
        public Java.IO.File GetExternalFilesDir(string type)
        {
            string path = Path.Combine(Instrumentation.Current.ExternalStorageDirectory, "Android", "data", PackageName, "files");
            return MakeDir(type == null ? path : Path.Combine(path, type));
        }

        public object GetSystemService(string name) => name == InputMethodService ? inputMethodManager : null;

        static Java.IO.File MakeDir(string path)
        {
            var dir = new Java.IO.File(path);
            dir.Mkdirs();
            return dir;
        }
    }
}
