using System.IO;
using Android.App;
using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;

namespace Lorvavan.Mobile.Bcl.Android.IO
{
    /// <summary>
    /// Local files live in the app's private files folder.
    /// </summary>
    public class FileHelper : IFileHelper
    {
        public string GetLocalFilePath(string filename) => Path.Combine(Application.Context.FilesDir.AbsolutePath, filename);
    }
}
