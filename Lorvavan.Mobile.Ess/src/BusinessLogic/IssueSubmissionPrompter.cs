/*
 * Asks the user whether to submit an issue report. On yes, it opens the submit issue popup with
 * the log file upload parameters. Both answers are recorded as analytics events, with the trigger
 * as the event property.
 */
using System.Threading.Tasks;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Ess.Constants;
using Lorvavan.Mobile.Localization;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
	public class IssueSubmissionPrompter : IIssueSubmissionPrompter
	{
		private readonly IAppCenterAnalyticsLogger _appCenterAnalyticsLogger;
		private readonly IDialogService _dialogService;
		private readonly ILogFileUploadParametersProvider _logFileUploadParametersProvider;
		private readonly ILogger _logger;

		public IssueSubmissionPrompter(IAppCenterAnalyticsLogger appCenterAnalyticsLogger, IDialogService dialogService,
			ILogFileUploadParametersProvider logFileUploadParametersProvider, ILogger logger)
		{
			_appCenterAnalyticsLogger = appCenterAnalyticsLogger;
			_dialogService = dialogService;
			_logFileUploadParametersProvider = logFileUploadParametersProvider;
			_logger = logger;
		}

		public async Task DisplayIssueSubmissionPromptAsync(IssueSubmissionTrigger issueSubmissionTrigger)
		{
			_logger.LogTrace($"{nameof(issueSubmissionTrigger)}: {issueSubmissionTrigger}");

			// The upload parameters are fetched before the dialog appears, so they are gathered
			// even when the user then declines.
			var logFileUploadParameters =
				await _logFileUploadParametersProvider.GetLogFileUploadParametersAsync();

			// The message text, title and Yes/No labels come from localized string resources, and
			// the returned bool is true when the user picks Yes.
			var isSubmittingIssue = await _dialogService.ShowMessage(StringResources.IssueSubmissionPrompter_DialogMessage,
				StringResources.IssueSubmissionPrompter_DialogTitle,
				StringResources.Generic_Yes, StringResources.Generic_No);

			if (!isSubmittingIssue)
			{
				// The analytics call is not awaited, so the method returns without waiting for the
				// event to be sent.
				_appCenterAnalyticsLogger.LogEventAsync("Cancelling issue submission", "issueSubmissionTrigger",
					issueSubmissionTrigger.ToString());

				return;
			}

			_appCenterAnalyticsLogger.LogEventAsync("User agreed to submit issue", "issueSubmissionTrigger",
				issueSubmissionTrigger.ToString());

			// The parameters fetched earlier are handed to the popup, and the popup call is
			// neither awaited nor checked.
			_dialogService.ShowPopup("SubmitIssueViewModel", logFileUploadParameters);
		}
	}
}
