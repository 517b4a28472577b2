/*
 * Backs a paged list of the user's schedules. PopulateCollectionAsync, overridden from the index
 * base, fetches one page from the schedules API and maps the payload into observable items. The
 * division it queries is read from user preferences by LoadedExecuted and kept in divisionGuid, so
 * Loaded has to run before pages are fetched for requests to carry the stored division. Tapping an
 * item navigates to the schedule details view. Two commands look up an already loaded schedule by
 * identifier and hand it to the shift removal request service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Lorvavan.Mobile.Localization;
using Lorvavan.Mobile.Models.Mappers;
using Lorvavan.Mobile.Models.Ui;

namespace Lorvavan.Mobile.Ess.ViewModels
{
	public class MySchedulesIndexViewModel : IndexViewModelBase<ObservableMySchedule>
	{
		private readonly IUserPreferencesReaderService userPreferencesReaderService;
		private readonly IMySchedulesApiService mySchedulesApiService;
		private readonly INavigationService navigationService;
		private readonly IDialogService dialogService;
		private readonly IObservableMyScheduleMapper observableMyScheduleMapper;
		private readonly IShiftRemovalRequestService shiftRemovalRequestService;

		/// <summary>
		/// Only LoadedExecuted sets this. Until then it keeps the type's default value, and
		/// PopulateCollectionAsync sends whatever value it holds.
		/// </summary>
		private Guid divisionGuid;
		
		public RelayCommand DisplayRequestDetailsCommand { get; private set; }
		
		public RelayCommand<Guid> CreateShiftRemovalRequestCommand { get; private set; }
		
		public RelayCommand<Guid> CancelPendingShiftRemovalRequestCommand { get; private set; }
		
		public MySchedulesIndexViewModel(IAppCenterAnalyticsLogger acal, IUserPreferencesReaderService uprs,
			IMySchedulesApiService msas, INavigationService ns, IDialogService ds, ILogger l,
			IObservableMyScheduleMapper omsm, IShiftRemovalRequestService srrs) : base(acal, l)
		{
			userPreferencesReaderService = uprs;
			mySchedulesApiService = msas;
			navigationService = ns;
			dialogService = ds;
			observableMyScheduleMapper = omsm;
			shiftRemovalRequestService = srrs;

			InitializeVariables();

			DisplayRequestDetailsCommand = new RelayCommand(DisplayRequestDetailsExecuted);
			CreateShiftRemovalRequestCommand = new RelayCommand<Guid>(CreateShiftRemovalRequestExecuted);
			CancelPendingShiftRemovalRequestCommand =
				new RelayCommand<Guid>(CancelPendingShiftRemovalRequestExecuted);
		}

		/// <summary>
		/// The constructor calls this method. Because the override is sealed, no derived class can
		/// replace it with code that would run before that class's own constructor body.
		/// </summary>
		protected sealed override void InitializeVariables()
		{
			logger.LogEmptyTrace();
		}

		protected override async Task<List<ObservableMySchedule>> PopulateCollectionAsync(int pageIndex)
		{
			logger.LogEmptyTrace();
			
			// The page index is passed through unchanged, and ITEMS_BATCH_SIZE from the base class
			// is used as the page size.
			var response = await mySchedulesApiService.GetAsync(divisionGuid, pageIndex, ITEMS_BATCH_SIZE);
			// On failure the user sees the server's error messages and the page yields an empty
			// list, so a failed page adds no items instead of throwing.
			if (!response.IsSuccess())
			{
				var errorMessage = response.GetErrorMessages();
				await dialogService.ShowMessage(errorMessage, StringResources.Generic_ServerError,
					StringResources.Generic_Ok, null);
				return new List<ObservableMySchedule>();
			}

			// Each API payload item is wrapped as an ObservableMySchedule. ToList materializes the
			// mapped sequence to match the List return type.
			return observableMyScheduleMapper.Map(response.Payload).ToList();
		}

		protected override void LoadedExecuted()
		{
			logger.LogEmptyTrace();
			
			// The division is read once per Loaded and reused by every later page request, so a
			// preference change takes effect only after the next Loaded.
			divisionGuid = userPreferencesReaderService.GetDivisionGuid();
		}

		protected override void ViewItemExecuted(Guid scheduleGuid)
		{
			logger.LogTrace(scheduleGuid.ToString());
			
			// The destination is chosen by the view model's name string, and the schedule
			// identifier is passed as the navigation parameter.
			navigationService.NavigateTo("MyScheduleDetailsViewModel", scheduleGuid);
		}

		private async void DisplayRequestDetailsExecuted()
		{
			logger.LogEmptyTrace();
			
			await dialogService.ShowMessage(StringResources.Tlm_CreatedShiftRemovalRequestDetailsMessage,
				StringResources.Generic_Message, StringResources.Generic_Ok, null);
		}

		private void CreateShiftRemovalRequestExecuted(Guid scheduleGuid)
		{
			logger.LogTrace($"{nameof(scheduleGuid)}: {scheduleGuid}");
			appCenterAnalyticsLogger.LogEventAsync("User tapped \"create shift removal\" button");

			// This searches only items already loaded into Collection. If nothing matches,
			// schedule is null and is passed on as is.
			var schedule = Collection.FirstOrDefault(s => s.GlobalIdentification == scheduleGuid);
			// The returned task is not awaited, so the command returns immediately while the
			// service carries out the request.
			shiftRemovalRequestService.CreateShiftRemovalRequestAsync(schedule);
		}

		private void CancelPendingShiftRemovalRequestExecuted(Guid scheduleGuid)
		{
			logger.LogTrace($"{nameof(scheduleGuid)}: {scheduleGuid}");
			appCenterAnalyticsLogger.LogEventAsync("User tapped \"cancel shift removal\" button");

			// This uses the same lookup as the create command, so a schedule that has not been
			// loaded yet arrives at the service as null.
			var schedule = Collection.FirstOrDefault(s => s.GlobalIdentification == scheduleGuid);
			shiftRemovalRequestService.CancelPendingShiftRemovalRequestAsync(schedule);
		}
	}
}
