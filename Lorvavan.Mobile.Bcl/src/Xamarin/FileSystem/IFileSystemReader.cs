/*
 * Answers whether an internal folder or file exists and which files a folder holds. The files can
 * come back as a count, as name strings or as FileInfo objects, optionally filtered by a file
 * mask.
 */
using System.Collections.Generic;
using System.IO;

namespace Lorvavan.Mobile.Bcl.Xamarin.FileSystem
{
    public interface IFileSystemReader
    {
        bool CheckInternalFolderExists(string folderName);

        bool CheckInternalFolderExists(params string[] folderNames);

        bool CheckInternalFileExists(string filename);

        bool CheckInternalFileExists(string filename, string folderName);

        bool CheckInternalFileExists(string filename, params string[] folderNames);

        int CountFiles(string folderName);

        int CountFiles(params string[] folderNames);

        /// <summary>
        /// Two string arguments bind to this mask-and-folder overload, not to the params one, so
        /// CountFiles("a", "b") treats "a" as the mask. Pass an array to name two folders. The same
        /// applies to GetFiles and GetFileInfos.
        /// </summary>
        int CountFiles(string fileMask, string folderName);

        int CountFiles(string fileMask, params string[] folderNames);

        IEnumerable<string> GetFiles(string folderName);

        IEnumerable<string> GetFiles(params string[] folderNames);

        IEnumerable<string> GetFiles(string fileMask, string folderName);

        IEnumerable<string> GetFiles(string fileMask, params string[] folderNames);

        IEnumerable<FileInfo> GetFileInfos(string folderName);

        IEnumerable<FileInfo> GetFileInfos(params string[] folderNames);

        IEnumerable<FileInfo> GetFileInfos(string fileMask, string folderName);

        IEnumerable<FileInfo> GetFileInfos(string fileMask, params string[] folderNames);
    }
}
