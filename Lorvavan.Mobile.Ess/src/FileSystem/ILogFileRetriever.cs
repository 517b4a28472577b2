/*
 * Contract for reading log files, the last one or all of them, as paths or as bytes.
 */
using System.Collections.Generic;

namespace Lorvavan.Mobile.Ess.FileSystem
{
    public interface ILogFileRetriever
    {
        string GetPathToLastLogFile();
        byte[] GetBinaryOfLastLogFile();
        List<string> GetLogFilePaths();
        Dictionary<string, byte[]> GetBinariesOfLogFiles();
    }
}
