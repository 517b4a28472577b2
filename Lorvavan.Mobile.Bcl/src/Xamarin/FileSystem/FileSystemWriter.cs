/*
 * Creates, writes and deletes folders and files under the internal storage root, resolving each
 * location through an IFileSystemPathBuilder. Params overloads join folder names with
 * Path.Combine. File overloads without a folder pass string.Empty, so the file sits directly in
 * the root.
 */
using System.IO;

namespace Lorvavan.Mobile.Bcl.Xamarin.FileSystem
{
    public class FileSystemWriter : IFileSystemWriter
    {
        private readonly IFileSystemPathBuilder fileSystemPathBuilder;

        public FileSystemWriter(IFileSystemPathBuilder fspb)
        {
            fileSystemPathBuilder = fspb;
        }

        public void CreateFolder(string folderName)
        {
            var path = fileSystemPathBuilder.GetPathToInternalFolder(folderName);
            // CreateDirectory also creates missing parent folders and does nothing if the folder
            // already exists.
            Directory.CreateDirectory(path);
        }

        public void CreateFolder(params string[] folderNames)
        {
            var folderName = Path.Combine(folderNames);
            CreateFolder(folderName);
        }

        public void WriteDataToFile(byte[] data, string filename)
        {
            WriteDataToFile(data, filename, string.Empty);
        }

        public void WriteDataToFile(byte[] data, string filename, string folderName)
        {
            var path = fileSystemPathBuilder.GetPathToInternalFile(filename, folderName);
            // WriteAllBytes creates or overwrites the file, but its folder must already exist.
            // Call CreateFolder first for a new subfolder.
            File.WriteAllBytes(path, data);
        }

        public void WriteDataToFile(byte[] data, string filename, params string[] folderNames)
        {
            var folderName = Path.Combine(folderNames);
            WriteDataToFile(data, filename, folderName);
        }

        public void DeleteFolder(string folderName)
        {
            var path = fileSystemPathBuilder.GetPathToInternalFolder(folderName);
            // Directory.Delete without the recursive flag throws if the folder still contains
            // files or subfolders.
            Directory.Delete(path);
        }

        public void DeleteFolder(params string[] folderNames)
        {
            var folderName = Path.Combine(folderNames);
            DeleteFolder(folderName);
        }

        public void DeleteFile(string filename)
        {
            DeleteFile(filename, string.Empty);
        }

        public void DeleteFile(string filename, string folderName)
        {
            var path = fileSystemPathBuilder.GetPathToInternalFile(filename, folderName);
            // File.Delete does nothing when the file is missing but throws if its folder does not
            // exist.
            File.Delete(path);
        }

        public void DeleteFile(string filename, params string[] folderNames)
        {
            var folderName = Path.Combine(folderNames);
            DeleteFile(filename, folderName);
        }
    }
}
