using Android.App;
using AndroidX.Core.Content;
using Lorvavan.Mobile.Bcl.IO;

namespace Lorvavan.Mobile.Bcl.Android.IO
{
    /// <summary>
    /// Internal: the app's private files folder. External: the app's folder on the phone's shared storage.
    /// </summary>
    public class AndroidFolderRetriever : IFolderRetriever
    {
        public string GetPathToExternalFolder() =>
            ContextCompat.GetExternalFilesDirs(Application.Context, null)[0].AbsolutePath;

        public string GetPathToInternalFolder() => Application.Context.FilesDir.AbsolutePath;
    }
}
