/*
 * Creates and deletes folders and files, and writes a byte array to a file, naming each location
 * by one folder name or several.
 */
namespace Lorvavan.Mobile.Bcl.Xamarin.FileSystem
{
    public interface IFileSystemWriter
    {
        void CreateFolder(string folderName);

        void CreateFolder(params string[] folderNames);

        void WriteDataToFile(byte[] data, string filename);

        /// <summary>
        /// A call with data, a filename and one folder name binds here rather than to the params
        /// overload.
        /// </summary>
        void WriteDataToFile(byte[] data, string filename, string folderName);

        void WriteDataToFile(byte[] data, string filename, params string[] folderNames);

        void DeleteFolder(string folderName);

        void DeleteFolder(params string[] folderNames);

        void DeleteFile(string filename);

        void DeleteFile(string filename, string folderName);

        void DeleteFile(string filename, params string[] folderNames);
    }
}
