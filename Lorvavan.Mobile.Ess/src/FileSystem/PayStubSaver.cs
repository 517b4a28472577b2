/*
 * Copies a pay stub file into a pay stub folder on external storage, naming it from the check date
 * with a localized filename format. The date overload builds the name and calls the filename
 * overload. That overload creates the folder if needed and replaces any file with the same name.
 * On failure it logs the exception to both the logger and App Center and returns false.
 */
using System;
using System.IO;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.FileSystem;
using Lorvavan.Mobile.Localization;

namespace Lorvavan.Mobile.Ess.FileSystem
{
	public class PayStubSaver : IPayStubSaver
	{
		private readonly IAppCenterErrorLogger _appCenterErrorLogger;
		private readonly IFileSystemPathBuilder _fileSystemPathBuilder;
		private readonly ILogger _logger;

		public PayStubSaver(IAppCenterErrorLogger appCenterErrorLogger,
			IFileSystemPathBuilder fileSystemPathBuilder,
			ILogger logger)
		{
			_appCenterErrorLogger = appCenterErrorLogger;
			_fileSystemPathBuilder = fileSystemPathBuilder;
			_logger = logger;
		}

		public string GetPayStubFilename(DateTime checkDate)
		{
			_logger.LogEmptyTrace();
			
			// Uses the current culture's short date pattern with slashes turned into dashes,
			// because a slash would act as a path separator in Path.Combine. For example, an en-US
			// M/d/yyyy date becomes M-d-yyyy.
			var checkDateString = checkDate.ToString("d").Replace("/", "-");
			return string.Format(StringResources.PdfFileView_PayStubFilenameFormat, checkDateString);
		}

		public bool SavePayStub(string sourceFilePath, DateTime checkDate)
		{
			_logger.LogEmptyTrace();
			
			var payStubFilename = GetPayStubFilename(checkDate);

			return SavePayStub(sourceFilePath, payStubFilename);
		}

		public bool SavePayStub(string sourceFilePath, string newFilename)
		{
			_logger.LogEmptyTrace();
			
			try
			{
				var externalFolderPath = _fileSystemPathBuilder.GetPathToExternalFolder(StringResources.PdfFileView_PayStubFolderName);

				if (!Directory.Exists(externalFolderPath))
					Directory.CreateDirectory(externalFolderPath);

				var destinationFilePath = Path.Combine(externalFolderPath, newFilename);
				_logger.LogDebug($"destinationFilePath: {destinationFilePath}");

				// File.Copy without overwrite throws when the target exists, so an earlier copy is
				// deleted first. Saving the same check date again replaces the file.
				if (File.Exists(destinationFilePath))
				{
					_logger.LogTrace("Destination file already exists, deleting...");
					File.Delete(destinationFilePath);
				}

				File.Copy(sourceFilePath, destinationFilePath);
				return true;
			}
			catch (Exception ex)
			{
				// Any folder, delete or copy error ends here, and callers see only false.
				_logger.LogError(ex);
				_appCenterErrorLogger.LogError(ex);
				return false;
			}
		}
	}
}
