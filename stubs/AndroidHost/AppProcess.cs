// Part of the stand-in phone's system (stubs/AndroidHost): the app's process. As on Android, a killed app's process
// is gone, and the next start of the app runs in a new one: the app's assemblies and the stand-ins (everything in the
// program's folder) are loaded anew into an AssemblyLoadContext, so none of the static state of the process before
// is left; what lasts is the device's data folder. The kill unloads the context.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;

namespace AndroidHost
{
    public sealed class AppProcess : AssemblyLoadContext
    {
        static readonly string Folder = Path.GetDirectoryName(typeof(AppProcess).Assembly.Location);

        AppProcess() : base("app process", isCollectible: true) { }

        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(Folder, name.CultureName ?? "", name.Name + ".dll");
            return File.Exists(path) ? LoadFromAssemblyPath(path) : null;
        }

        /// <summary>
        /// The phone (Program.RunPhone) in a new process on the device in dataFolder, taking commands from input and
        /// printing its screen to output: true when the app's process was killed, false when the user quit.
        /// </summary>
        public static bool Run(string dataFolder, Dictionary<string, string> preferences, List<string> refused, bool launch,
            BlockingCollection<string> input, TextWriter output)
        {
            var process = new AppProcess();
            try
            {
                MethodInfo run = process.LoadFromAssemblyPath(typeof(AppProcess).Assembly.Location)
                    .GetType(typeof(Program).FullName).GetMethod(nameof(Program.RunPhone));
                return (bool)run.Invoke(null, BindingFlags.DoNotWrapExceptions, null,
                    new object[] { dataFolder, preferences, refused, launch, input, output }, null);
            }
            finally
            {
                process.Unload();
            }
        }
    }
}
