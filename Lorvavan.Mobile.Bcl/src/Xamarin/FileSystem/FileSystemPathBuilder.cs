/*
 * Builds paths under two roots supplied by an IFolderRetriever: an internal folder and an external
 * folder. Each params overload joins its folder names with Path.Combine and forwards to the
 * single-name overload. File paths combine that folder path with the file name. Nothing here
 * checks or creates anything on disk.
 */
using System.IO;
using Lorvavan.Mobile.Bcl.IO;

namespace Lorvavan.Mobile.Bcl.Xamarin.FileSystem
{
    public class FileSystemPathBuilder : IFileSystemPathBuilder
    {
        private readonly IFolderRetriever _folderRetriever;

        public FileSystemPathBuilder(IFolderRetriever folderRetriever)
        {
            _folderRetriever = folderRetriever;
        }

        /// <summary>
        /// Path.Combine returns folderName alone when it is rooted, so an absolute name replaces
        /// the internal root.
        /// </summary>
        public string GetPathToInternalFolder(string folderName)
        {
            var internalRoot = _folderRetriever.GetPathToInternalFolder();
            return Path.Combine(internalRoot, folderName);
        }

        public string GetPathToInternalFolder(params string[] folderNames)
        {
            // Path.Combine throws for a null array or a null element.
            var folderName = Path.Combine(folderNames);
            return GetPathToInternalFolder(folderName);
        }

        public string GetPathToInternalFile(string filename)
        {
            // Path.Combine skips the empty folder segment, so "a.txt" resolves to the root
            // followed by a.txt.
            return GetPathToInternalFile(filename, string.Empty);
        }

        public string GetPathToInternalFile(string filename, string folderName)
        {
            var internalRoot = GetPathToInternalFolder(folderName);
            return Path.Combine(internalRoot, filename);
        }

        public string GetPathToInternalFile(string filename, params string[] folderNames)
        {
            var folderName = Path.Combine(folderNames);
            return GetPathToInternalFile(filename, folderName);
        }

        /// <summary>
        /// The external root is asked from the retriever on every call; nothing is cached.
        /// </summary>
        public string GetPathToExternalFolder()
        {
            return _folderRetriever.GetPathToExternalFolder();
        }

        public string GetPathToExternalFolder(string folderName)
        {
            var externalRoot = GetPathToExternalFolder();
            return Path.Combine(externalRoot, folderName);
        }

        public string GetPathToExternalFolder(params string[] folderNames)
        {
            var folderName = Path.Combine(folderNames);
            return GetPathToExternalFolder(folderName);
        }

        public string GetPathToExternalFile(string filename)
        {
            return GetPathToExternalFile(filename, string.Empty);
        }

        public string GetPathToExternalFile(string filename, string folderName)
        {
            var externalRoot = GetPathToExternalFolder(folderName);
            return Path.Combine(externalRoot, filename);
        }

        public string GetPathToExternalFile(string filename, params string[] folderNames)
        {
            var folderName = Path.Combine(folderNames);
            return GetPathToExternalFile(filename, folderName);
        }
    }
}
