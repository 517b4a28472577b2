/*
 * Builds internal and external folder and file paths from one folder name or several.
 */
namespace Lorvavan.Mobile.Bcl.Xamarin.FileSystem
{
    public interface IFileSystemPathBuilder
    {
        string GetPathToInternalFolder(string folderName);

        string GetPathToInternalFolder(params string[] folderNames);

        string GetPathToInternalFile(string filename);

        /// <summary>
        /// A call with a filename and one folder name binds here rather than to the params
        /// overload.
        /// </summary>
        string GetPathToInternalFile(string filename, string folderName);

        string GetPathToInternalFile(string filename, params string[] folderNames);

        /// <summary>
        /// Only the external side has a folder overload that takes no folder name.
        /// </summary>
        string GetPathToExternalFolder();

        string GetPathToExternalFolder(string folderName);

        string GetPathToExternalFolder(params string[] folderNames);

        string GetPathToExternalFile(string filename);

        string GetPathToExternalFile(string filename, string folderName);

        string GetPathToExternalFile(string filename, params string[] folderNames);
    }
}
