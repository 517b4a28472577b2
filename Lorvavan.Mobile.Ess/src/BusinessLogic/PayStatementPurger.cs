using System.Linq;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Xamarin.FileSystem;
using Lorvavan.Mobile.Ess.Constants;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
	/// <summary>
	/// Keeps the pay statement folder small: only the most recently written PDFs stay on the device,
	/// so the one just downloaded is always kept.
	/// </summary>
	public class PayStatementPurger : IPayStatementPurger
	{
		private const int KEPT_PAY_STATEMENT_COUNT = 5;

		private readonly IFileSystemReader fileSystemReader;
		private readonly IFileSystemWriter fileSystemWriter;
		private readonly ILogger logger;

		public PayStatementPurger(IFileSystemReader fsr, IFileSystemWriter fsw, ILogger l)
		{
			fileSystemReader = fsr;
			fileSystemWriter = fsw;
			logger = l;
		}

		public void PurgePayStatements()
		{
			var purgedFiles = fileSystemReader.GetFileInfos(Folders.PAYSTUBS_FOLDER)
				.OrderByDescending(fi => fi.LastWriteTimeUtc)
				.Skip(KEPT_PAY_STATEMENT_COUNT)
				.ToList();

			foreach (var fileInfo in purgedFiles)
			{
				logger.LogDebug($"Deleting pay statement {fileInfo.Name}");
				fileSystemWriter.DeleteFile(fileInfo.Name, Folders.PAYSTUBS_FOLDER);
			}
		}
	}
}
