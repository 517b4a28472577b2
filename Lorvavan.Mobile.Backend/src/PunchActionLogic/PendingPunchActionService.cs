/*
 * Lets a user record a punch in, meal start or end, or break start or end at a past time they
 * pick. Each public Perform method hands its localized texts and one schedule API call to
 * PromptPendingPunchAction. That method asks a yes/no question, then has PromptPendingTimeAsync
 * collect a date and time, then runs the API call behind a loading indicator. Declining or
 * cancelling at any step yields null instead of a response, so callers must read null as "nothing
 * was sent". Every IsPending check first requires the user preference that allows mobile pending
 * punches, then looks at the schedule or break.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.Localization;
using Xamarin.Essentials;

namespace Lorvavan.Mobile.Backend.PunchActionLogic
{
    public class PendingPunchActionService : IPendingPunchActionService
    {
        private readonly IDialogService _dialogService;
        private readonly ILogger _logger;
        /// <summary>
        /// The Perform lambdas capture this service and only call it after the user has confirmed
        /// and chosen a time.
        /// </summary>
        private readonly IMySchedulesApiService _myScheduleApiService;
        private readonly IUserPreferencesReaderService _userPreferencesReaderService;

        public PendingPunchActionService(IDialogService dialogService, ILogger logger, IMySchedulesApiService mySchedulesApiService, IUserPreferencesReaderService userPreferencesReaderService)
        {
            _myScheduleApiService = mySchedulesApiService;
            _dialogService = dialogService;
            _logger = logger;
            _userPreferencesReaderService = userPreferencesReaderService;
        }

        /// <summary>
        /// This will prompt the user for a specific pending time based
        /// on the schedule to model punch action after.
        /// </summary>
        /// <param name="schedule">The schedule to model this punch action after.</param>
        /// <returns>The date chosen if not canceled. Null otherwise.</returns>
        private async Task<DateTime?> PromptPendingTimeAsync(MySchedule schedule, String datePromptTitle, String timePromptTitle)
        {
            _logger.LogEmptyTrace();

            // pendingTime starts at today's midnight. A date prompt appears only when the schedule
            // started on an earlier day, bounded from that start date to today, so a same-day
            // schedule goes straight to the time prompt.
            var pendingTime = DateTime.Now.Date;
            if (schedule.StartTime.Date < pendingTime)
            {
                var promptedDateResult = await _dialogService.ShowDatePrompt(datePromptTitle, StringResources.Generic_Ok, StringResources.Generic_Cancel, 
                    minimumDate: schedule.StartTime.Date, maximumDate: DateTime.Now.Date, preselectedDate: null);
                // Cancelling the date prompt ends the flow with null before the time prompt is
                // shown.
                if (promptedDateResult == null)
                    return null;

                pendingTime = promptedDateResult.Value;
            }

            // The time prompt uses a 12-hour display and has no preselected time.
            var promptedTimeResult = await _dialogService.ShowTimePrompt(timePromptTitle, StringResources.Generic_Ok, StringResources.Generic_Cancel, useMilitaryTime: false, preselectedTime: null);
            if (promptedTimeResult == null)
                return null;

            // The chosen time of day is added to the chosen date's midnight. For example, the
            // start day at midnight plus 13:45 gives 13:45 on that day.
            pendingTime = pendingTime.Add(promptedTimeResult.Value);
            return pendingTime;
        }

        /// <summary>
        /// This will prompt the user to enter a pending punch action
        /// for a given schedule.
        /// </summary>
        /// <param name="schedule">The schedule to model the punch action off.</param>
        /// <param name="message">The specific message to display to the end user.</param>
        /// <param name="punchAction">The title for the pending punch action prompt.</param>
        /// <param name="datePromptTitle">The title for the pending date prompt that the user engages should they ask for the pending punch action.</param>
        /// <param name="timePromptTitle">The title for the time date prompt that the user engages should they ask for the pending punch action.</param>
        /// <param name="pendingPunchActionFunc">The function to perform when a punch action is wanted.</param>
        /// <returns>A CommonResponse wrapping the response if successful, or null if not. </returns>
        private async Task<CommonResponse<MySchedulePunchActionResponse>> PromptPendingPunchAction(MySchedule schedule, 
            String message, String punchAction, String datePromptTitle, String timePromptTitle, 
            Func<DateTime, Task<CommonResponse<MySchedulePunchActionResponse>>> pendingPunchActionFunc)
        {
            _logger.LogEmptyTrace();

            // Display pendiung punch action prompt if desired
            var willProvidePendingTime = await _dialogService.ShowMessage(message, punchAction, StringResources.Generic_Yes, StringResources.Generic_No);
            // Declining returns null before any date or time prompt, and no API call is made.
            if (!willProvidePendingTime)
            {
                return null;
            }

            DateTime? promptedTimeResult = await PromptPendingTimeAsync(schedule, datePromptTitle, timePromptTitle);
            var pendingPunchTime = promptedTimeResult;

            // A null here means the date or time prompt was cancelled.
            if (pendingPunchTime == null)
                return null;

            // The lambda passed to ShowLoading writes the API response into this local. It is read
            // only after ShowLoading's own task has been awaited, so the value returned depends on
            // ShowLoading finishing after the passed task.
            CommonResponse<MySchedulePunchActionResponse> pendingPunchActionResponse = null;
            await _dialogService.ShowLoading(StringResources.Generic_Loading, Task.Run(async () =>
            {
                pendingPunchActionResponse = await pendingPunchActionFunc(pendingPunchTime.Value);
            }));

            return pendingPunchActionResponse;
        }

        /// <summary>
        /// Pending punch in is offered only when the preference allows it and the schedule has no
        /// PunchInTime.
        /// </summary>
        public Boolean IsPendingPunchInRequired(MySchedule schedule)
            => _userPreferencesReaderService.GetIsMobilePendingPunchAllowed() && !schedule.PunchInTime.HasValue;

        public Boolean IsPendingMealStartRequired(MySchedule schedule)
            => _userPreferencesReaderService.GetIsMobilePendingPunchAllowed() && !schedule.MealStartTime.HasValue;

        /// <summary>
        /// Requires the MealStarted state together with no recorded meal end.
        /// </summary>
        public Boolean IsPendingMealEndRequired(MySchedule schedule)
            => _userPreferencesReaderService.GetIsMobilePendingPunchAllowed() &&
               (schedule.ConfirmationState == ScheduleConfirmationState.MealStarted && !schedule.MealEndTime.HasValue);

        /// <summary>
        /// Only the given break's StartTime is inspected; the schedule argument is not used.
        /// </summary>
        public Boolean IsPendingBreakStartRequired(MySchedule schedule, Break @break)
            => _userPreferencesReaderService.GetIsMobilePendingPunchAllowed() && !@break.StartTime.HasValue;

        /// <summary>
        /// True when some break other than the given one has no EndTime, compared with Equals. With
        /// break A ended and break B open, asking about A gives true and asking about B gives
        /// false.
        /// </summary>
        public Boolean IsPendingBreakEndRequired(MySchedule schedule, Break @break)
            => _userPreferencesReaderService.GetIsMobilePendingPunchAllowed() && 
               schedule.Breaks.Any(b => !b.EndTime.HasValue && !b.Equals(@break));

        /// <summary>
        /// location is only read for Latitude and Longitude when the lambda runs, which happens
        /// after the user confirms and picks a time. A null promptResult is passed straight
        /// through.
        /// </summary>
        public async Task<CommonResponse<MySchedulePunchActionResponse>> PerformPendingPunchInActionAsync(MySchedule schedule, Guid mobileDeviceGuid, Location location)
        {
            _logger.LogEmptyTrace();

            var promptResult = await PromptPendingPunchAction(schedule, 
                message: StringResources.Tlm_PendingPunchInRequiredMessage,
                punchAction: StringResources.Tlm_PunchInPunchAction, 
                datePromptTitle: StringResources.Tlm_PendingPunchInDatePromptTitle, 
                timePromptTitle: StringResources.Tlm_PendingPunchInTimePromptTitle, 
                pendingPunchActionFunc: (pendingTime) => _myScheduleApiService.StartPendingShiftAsync(schedule.GlobalIdentification, mobileDeviceGuid,
                    pendingTime, location.Latitude, location.Longitude));

            return promptResult;
        }

        /// <summary>
        /// Same flow as punch in; only the texts and the API call, StartPendingMealAsync, differ.
        /// </summary>
        public async Task<CommonResponse<MySchedulePunchActionResponse>> PerformPendingMealStartActionAsync(MySchedule schedule, Guid mobileDeviceGuid, Location location)
        {
            _logger.LogEmptyTrace();

            var promptResult = await PromptPendingPunchAction(schedule, 
                message: StringResources.Tlm_PendingMealStartRequiredMessage,
                punchAction: StringResources.Tlm_MealStartPunchAction, 
                datePromptTitle: StringResources.Tlm_PendingMealStartDatePromptTitle,
                timePromptTitle: StringResources.Tlm_PendingMealStartTimePromptTitle, 
                pendingPunchActionFunc: (pendingTime) => _myScheduleApiService.StartPendingMealAsync(schedule.GlobalIdentification, mobileDeviceGuid,
                    pendingTime, location.Latitude, location.Longitude));

            return promptResult;
        }

        /// <summary>
        /// Same flow; the API call is EndPendingMealAsync.
        /// </summary>
        public async Task<CommonResponse<MySchedulePunchActionResponse>> PerformPendingMealEndActionAsync(MySchedule schedule, Guid mobileDeviceGuid, Location location)
        {
            _logger.LogEmptyTrace();

            var promptResult = await PromptPendingPunchAction(schedule, 
                message: StringResources.Tlm_PendingMealEndRequiredMessage,
                punchAction: StringResources.Tlm_MealEndPunchAction, 
                datePromptTitle: StringResources.Tlm_PendingMealEndDatePromptTitle,
                timePromptTitle: StringResources.Tlm_PendingMealEndTimePromptTitle, 
                pendingPunchActionFunc: (pendingTime) => _myScheduleApiService.EndPendingMealAsync(schedule.GlobalIdentification, mobileDeviceGuid,
                    pendingTime, location.Latitude, location.Longitude));

            return promptResult;
        }

        /// <summary>
        /// Same flow; the API call is StartPendingBreakAsync.
        /// </summary>
        public async Task<CommonResponse<MySchedulePunchActionResponse>> PerformPendingBreakStartActionAsync(MySchedule schedule, Guid mobileDeviceGuid, Location location)
        {
            _logger.LogEmptyTrace();

            var promptResult = await PromptPendingPunchAction(schedule, 
                message: StringResources.Tlm_PendingBreakStartRequiredMessage,
                punchAction: StringResources.Tlm_BreakStartPunchAction, 
                datePromptTitle: StringResources.Tlm_PendingBreakStartDatePromptTitle,
                timePromptTitle: StringResources.Tlm_PendingBreakStartTimePromptTitle,
                pendingPunchActionFunc: (pendingTime) => _myScheduleApiService.StartPendingBreakAsync(schedule.GlobalIdentification, mobileDeviceGuid,
                    pendingTime, location.Latitude, location.Longitude));

            return promptResult;
        }

        /// <summary>
        /// Same flow; the API call is EndPendingBreakAsync.
        /// </summary>
        public async Task<CommonResponse<MySchedulePunchActionResponse>> PerformPendingBreakEndActionAsync(MySchedule schedule, Guid mobileDeviceGuid, Location location)
        {
            _logger.LogEmptyTrace();

            var promptResult = await PromptPendingPunchAction(schedule, 
                message: StringResources.Tlm_PendingBreakEndRequiredMessage,
                punchAction: StringResources.Tlm_BreakEndPunchAction, 
                datePromptTitle: StringResources.Tlm_PendingBreakEndDatePromptTitle, 
                timePromptTitle: StringResources.Tlm_PendingBreakEndTimePromptTitle,
                pendingPunchActionFunc: (pendingTime) => _myScheduleApiService.EndPendingBreakAsync(schedule.GlobalIdentification, mobileDeviceGuid,
                    pendingTime, location.Latitude, location.Longitude));

            return promptResult;
        }
    }
}
