/*
 * Queries internal storage through an IFileSystemPathBuilder: it checks whether folders and files
 * exist, and it lists and counts files within a folder. The overloads form a chain. Params
 * overloads join names with Path.Combine, and overloads without a mask add "*". CountFiles counts
 * GetFiles, and GetFiles maps GetFileInfos to file names. GetFileInfos is the only member that
 * reads the directory contents.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Lorvavan.Mobile.Bcl.Xamarin.FileSystem
{
    public class FileSystemReader : IFileSystemReader
    {
        private readonly IFileSystemPathBuilder fileSystemPathBuilder;

        public FileSystemReader(IFileSystemPathBuilder fspb)
        {
            fileSystemPathBuilder = fspb;
        }

        public bool CheckInternalFolderExists(string folderName)
        {
            var path = fileSystemPathBuilder.GetPathToInternalFolder(folderName);
            return Directory.Exists(path);
        }

        public bool CheckInternalFolderExists(params string[] folderNames)
        {
            var folderName = Path.Combine(folderNames);
            return CheckInternalFolderExists(folderName);
        }

        public bool CheckInternalFileExists(string filename)
        {
            // string.Empty as the folder checks for the file directly under the internal root.
            return CheckInternalFileExists(filename, string.Empty);
        }

        public bool CheckInternalFileExists(string filename, string folderName)
        {
            var path = fileSystemPathBuilder.GetPathToInternalFile(filename, folderName);
            return File.Exists(path);
        }

        public bool CheckInternalFileExists(string filename, params string[] folderNames)
        {
            var folderName = Path.Combine(folderNames);
            return CheckInternalFileExists(filename, folderName);
        }

        public int CountFiles(string folderName)
        {
            return CountFiles("*", folderName);
        }

        /// <summary>
        /// A call with two or more strings picks an overload that takes a mask as its first
        /// argument, since C# prefers those overloads. This overload is reached only with no
        /// arguments or an explicit array.
        /// </summary>
        public int CountFiles(params string[] folderNames)
        {
            var folderName = Path.Combine(folderNames);
            return CountFiles(folderName);
        }

        public int CountFiles(string fileMask, string folderName)
        {
            var filesInFolder = GetFiles(fileMask, folderName);
            return filesInFolder.Count();
        }

        public int CountFiles(string fileMask, params string[] folderNames)
        {
            var folderName = Path.Combine(folderNames);
            return CountFiles(fileMask, folderName);
        }

        public IEnumerable<string> GetFiles(string folderName)
        {
            return GetFiles("*", folderName);
        }

        /// <summary>
        /// As with CountFiles, two or more strings select a mask overload instead of this one.
        /// </summary>
        public IEnumerable<string> GetFiles(params string[] folderNames)
        {
            var folderName = Path.Combine(folderNames);
            return GetFiles(folderName);
        }

        public IEnumerable<string> GetFiles(string fileMask, string folderName)
        {
            var fileInfos = GetFileInfos(fileMask, folderName);
            // Only the bare file name is returned, without its folder path.
            return fileInfos.Select(fi => fi.Name);
        }

        public IEnumerable<string> GetFiles(string fileMask, params string[] folderNames)
        {
            var folderName = Path.Combine(folderNames);
            return GetFiles(fileMask, folderName);
        }

        public IEnumerable<FileInfo> GetFileInfos(string folderName)
        {
            return GetFileInfos("*", folderName);
        }

        public IEnumerable<FileInfo> GetFileInfos(params string[] folderNames)
        {
            var folderName = Path.Combine(folderNames);
            return GetFileInfos(folderName);
        }

        public IEnumerable<FileInfo> GetFileInfos(string fileMask, string folderName)
        {
            var folderPath = fileSystemPathBuilder.GetPathToInternalFolder(folderName);
            var directory = new DirectoryInfo(folderPath);
            // A missing folder gives an empty sequence, so counts come out as zero instead of an
            // exception.
            if (!directory.Exists)
                return Enumerable.Empty<FileInfo>();

            // Files come newest first by creation time. GetFiles reads the directory immediately,
            // but the ordering runs only when the result is enumerated.
            var files = directory.GetFiles(fileMask)
                .OrderByDescending(fi => fi.CreationTime)
                .Select(fi => fi);

            return files;
        }

        public IEnumerable<FileInfo> GetFileInfos(string fileMask, params string[] folderNames)
        {
            var folderName = Path.Combine(folderNames);
            return GetFileInfos(fileMask, folderName);
        }
    }
}
