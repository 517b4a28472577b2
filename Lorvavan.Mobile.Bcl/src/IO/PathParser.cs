using System;
using System.Linq;

namespace Lorvavan.Mobile.Bcl.IO
{
    /// <summary>
    /// Splits on both Windows and Unix separators, because caller file paths can come from either
    /// build platform.
    /// </summary>
    public static class PathParser
    {
        const char WINDOWS_FOLDER_SEPARATOR = '\\';
        const char UNIX_FOLDER_SEPARATOR = '/';

        static string GetFilename(string filePath, bool includeExtension)
        {
            // A null or empty path throws ArgumentException, so callers must supply a path.
            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentException("filePath is required.", nameof(filePath));

            //Takes the full filepath, splits it by either a Windows or Unix path delimiter, uses the last part of the filepath, which is the filename, and splits the filename by the extension
            string[] splitFilePathParts = filePath.Split(WINDOWS_FOLDER_SEPARATOR, UNIX_FOLDER_SEPARATOR);
            string filename = splitFilePathParts.Last();

            //If it's requested that the extension be included, as supplied by the parameter, simply return the full filename
            //Otherwise remove the extension from the filename and return.
            if (includeExtension)
                return filename;

            // Cuts at the first dot, not the last. "View.xaml.cs" becomes "View". A name with no
            // dot is returned whole.
            int extensionDotStartIndex = filename.IndexOf(".", StringComparison.Ordinal);
            if (extensionDotStartIndex < 0)
                extensionDotStartIndex = filename.Length;

            return filename.Substring(0, extensionDotStartIndex);
        }

        public static string GetFilenameWithoutExtension(string filePath)
        {
            return GetFilename(filePath, false);
        }

        public static string GetFilename(string filePath)
        {
            return GetFilename(filePath, true);
        }
    }
}
