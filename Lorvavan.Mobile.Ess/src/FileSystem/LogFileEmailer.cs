/*
 * Builds and sends an email with log files attached as text/plain: either every log found or only
 * the newest one, depending on the selection. Paths come from ILogFileRetriever, and the subject
 * names the platform from IPlatformRetriever. Sending is handed to IEmailSender, and its result is
 * returned. An unrecognized selection returns false without sending anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Lorvavan.Mobile.Bcl.Xamarin.FileSystem;
using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;

namespace Lorvavan.Mobile.Ess.FileSystem
{
	public class LogFileEmailer : ILogFileEmailer
	{
		private readonly IEmailSender emailSender;
		private readonly ILogFileRetriever logFileRetriever;
		private readonly IPlatformRetriever platformRetriever;

		public LogFileEmailer(IEmailSender es, ILogFileRetriever lfr, IPlatformRetriever pr)
		{
			emailSender = es;
			logFileRetriever = lfr;
			platformRetriever = pr;
		}
		
		public async Task<bool> SubmitLogsAsync(LogFileAttachmentSelection logFileAttachmentSelection)
		{
			var emailAttachments = new List<FileAttachment>();
			
			switch (logFileAttachmentSelection)
			{
				case LogFileAttachmentSelection.AllLogs:
					var logFilePaths = logFileRetriever.GetLogFilePaths();
					// This replaces the empty list, so when no logs exist the email goes out with
					// no attachments.
					emailAttachments = logFilePaths.Select(filepath => new FileAttachment("text/plain", filepath)).ToList();
					break;
				case LogFileAttachmentSelection.MostRecentLog:
					// This is the newest file by creation time, following GetLogFilePaths'
					// ordering.
					var logFilePath = logFileRetriever.GetPathToLastLogFile();
					var fa = new FileAttachment("text/plain", logFilePath);
					emailAttachments.Add(fa);
					break;
				default:
					return false;
			}
			
			var platform = platformRetriever.GetPlatform();
			
			var email = new Email
			{
				Subject = $"Lorvavan Mobile ({platform}) log files",
				Body = string.Empty
			};

			email.AddAttachments(emailAttachments.ToArray());
			
			return await emailSender.SendEmailAsync(email);
		}
	}
}
