/*
 * Finds the log files in the internal Logs folder and returns their paths or their contents.
 * GetLogFilePaths is the single source: it lists *.log files newest first by creation time. The
 * last-log members take its first entry, and the binary members read each path whole from disk.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Lorvavan.Mobile.Bcl.Xamarin.FileSystem;

namespace Lorvavan.Mobile.Ess.FileSystem
{
	public class LogFileRetriever : ILogFileRetriever
	{
		private readonly IFileSystemPathBuilder fileSystemPathBuilder;
		private readonly IFileSystemReader fileSystemReader;

		public LogFileRetriever(IFileSystemPathBuilder fspb, IFileSystemReader fsr)
		{
			fileSystemPathBuilder = fspb;
			fileSystemReader = fsr;
		}

		private string GetPathToLogsFolder()
		{
			return fileSystemPathBuilder.GetPathToInternalFolder("Logs");
		}
		
		private byte[] GetFileBinary(string path)
		{
			// A null or empty path, as when no log exists, gives an empty array and no file read.
			if (string.IsNullOrEmpty(path))
				return new byte[0];
			
			return File.ReadAllBytes(path);
		}

		public byte[] GetBinaryOfLastLogFile()
		{
			var lastLogFilePath = GetPathToLastLogFile();
			return GetFileBinary(lastLogFilePath);
		}

		public string GetPathToLastLogFile()
		{
			var logPaths = GetLogFilePaths();
			// Null when the folder has no log files.
			return logPaths.FirstOrDefault();
		}

		public Dictionary<string, byte[]> GetBinariesOfLogFiles()
		{
			var logFilePaths = GetLogFilePaths();
			// Keys are full paths from one folder listing, so ToDictionary gets no duplicate keys.
			return logFilePaths.ToDictionary(filePath => filePath, filePath => GetFileBinary(filePath));
		}

		public List<string> GetLogFilePaths()
		{
			var pathToLogsFolder = GetPathToLogsFolder();
			
			var fileInfos = fileSystemReader.GetFileInfos("*.log", pathToLogsFolder);
			// Example: files created at 09:00 and 10:00 come back as the 10:00 file, then the
			// 09:00 file.
			return fileInfos.OrderByDescending(fi => fi.CreationTime).Select(fi => fi.FullName).ToList();
		}
	}
}
