using System;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.Localization;
using Lorvavan.Mobile.Models.Ui;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
	/// <summary>
	/// Asks the user to confirm, sends the request with a loading dialog, and on success flips
	/// HasPendingShiftRemovalRequest on the schedule, so the list and details show the other swipe
	/// action. Started without being awaited by the view models, so it shows its own results.
	/// </summary>
	public class ShiftRemovalRequestService : IShiftRemovalRequestService
	{
		private readonly IDialogService dialogService;
		private readonly ILogger logger;
		private readonly IMySchedulesApiService mySchedulesApiService;

		public ShiftRemovalRequestService(IDialogService ds, ILogger l, IMySchedulesApiService msas)
		{
			dialogService = ds;
			logger = l;
			mySchedulesApiService = msas;
		}

		public async void CreateShiftRemovalRequestAsync(ObservableMySchedule observableMySchedule)
		{
			logger.LogTrace($"Schedule: {observableMySchedule.GlobalIdentification}");

			await SendRequestAsync(observableMySchedule,
				StringResources.Tlm_ConfirmCreateShiftRemovalRequestMessageText,
				mySchedulesApiService.CreateShiftRemovalRequestAsync,
				true,
				StringResources.Tlm_ShiftRemovalRequestConfirmationMessageText);
		}

		public async void CancelPendingShiftRemovalRequestAsync(ObservableMySchedule observableMySchedule)
		{
			logger.LogTrace($"Schedule: {observableMySchedule.GlobalIdentification}");

			await SendRequestAsync(observableMySchedule,
				StringResources.Tlm_ConfirmCancelShiftRemovalRequestMessageText,
				mySchedulesApiService.CancelPendingShiftRemovalRequestAsync,
				false,
				StringResources.Tlm_CancelShiftRemovalRequestConfirmationMessageText);
		}

		private async Task SendRequestAsync(ObservableMySchedule observableMySchedule, string confirmationQuestion,
			Func<Guid, Task<CommonResponse<bool>>> apiCall, bool hasPendingRequestAfterwards, string successMessage)
		{
			var isConfirmed = await dialogService.ShowMessage(confirmationQuestion, StringResources.Generic_Confirm,
				StringResources.Generic_Yes, StringResources.Generic_No);
			if (!isConfirmed) return;

			CommonResponse<bool> response = null;
			await dialogService.ShowLoading(StringResources.Generic_Loading, Task.Run(async () =>
			{
				response = await apiCall(observableMySchedule.GlobalIdentification);
			}));

			// Only a Payload of true counts as success; the server's messages are shown otherwise.
			if (!response.IsSuccess() || !response.Payload)
			{
				await dialogService.ShowMessage(response.GetErrorMessages(), StringResources.Generic_ServerError,
					StringResources.Generic_Ok);
				return;
			}

			observableMySchedule.HasPendingShiftRemovalRequest = hasPendingRequestAfterwards;
			await dialogService.ShowMessage(successMessage, StringResources.Generic_Message, StringResources.Generic_Ok);
		}
	}
}
