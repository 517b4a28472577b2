/*
 * Decides which punch actions a schedule allows right now. Each public check returns false for a
 * null schedule. It then combines ConfirmationState, the meal or break enable flags, recorded
 * times, and a time window tested by IsWithinTimeframe against DateTime.Now. Results change as the
 * clock moves, so they are only valid at the moment they are computed.
 */
using System;
using System.Linq;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Models.Ui;

namespace Lorvavan.Mobile.Backend.Validators
{
    public class SchedulePunchValidator : ISchedulePunchValidator
    {
        /// <summary>
        /// Used in CanAddBreak with a strict less-than, so a schedule already holding ten breaks
        /// cannot get another.
        /// </summary>
        public const Int32 MAX_BREAK_COUNT = 10;

        private Boolean IsWithinTimeframe(DateTime? timeframeStart, DateTime? timeframeEnd)
        {
            // If either bound is missing, the window is treated as open and the time check passes.
            if (timeframeStart == null || timeframeEnd == null)
                return true;

            return IsWithinTimeframe(timeframeStart.Value, timeframeEnd.Value);
        }

        private Boolean IsWithinTimeframe(DateTime timeframeStart, DateTime timeframeEnd)
        {
            // Both ends are inclusive. With a window of 9:00 to 9:15, a check at exactly 9:15
            // returns true.
            Boolean isAfterStart = timeframeStart <= DateTime.Now;
            Boolean isBeforeEnd = timeframeEnd >= DateTime.Now;

            Boolean isWithinTimeframe = isAfterStart && isBeforeEnd;
            return isWithinTimeframe;
        }

        public Boolean CanPunchIn(ObservableMySchedule schedule)
        {
            if (schedule == null)
                return false;

            // Punching in requires the NotSignedIn state and the PunchInAllowTimeFront to
            // PunchInAllowTimeEnd window.
            Boolean isConfirmed = schedule.ConfirmationState == ScheduleConfirmationState.NotSignedIn;
            Boolean isWithinPunchInTimeframe = IsWithinTimeframe(schedule.PunchInAllowTimeFront, schedule.PunchInAllowTimeEnd);

            return isConfirmed && isWithinPunchInTimeframe;
        }

        public Boolean CanPunchOut(ObservableMySchedule schedule)
        {
            if (schedule == null)
                return false;

            // Punching out is allowed in every state except SignedOut, within the punch-out allow
            // window.
            Boolean isConfirmedOut = schedule.ConfirmationState != ScheduleConfirmationState.SignedOut;
            Boolean isWithinPunchOutTimeframe = IsWithinTimeframe(schedule.PunchOutAllowTimeFront, schedule.PunchOutAllowTimeEnd);

            return isConfirmedOut && isWithinPunchOutTimeframe;
        }

        public Boolean CanStartMeal(ObservableMySchedule schedule)
        {
            if (schedule == null)
                return false;

            Boolean isConfirmedOut = schedule.ConfirmationState == ScheduleConfirmationState.SignedOut;
            // A Confirmed schedule blocks a meal start too. Any recorded MealStartTime blocks it
            // even after the meal has ended, so only one meal is possible per schedule.
            Boolean isFinished = schedule.ConfirmationState == ScheduleConfirmationState.Confirmed;
            Boolean isMealInProgress = schedule.MealStartTime.HasValue;
            Boolean isMealEnabled = schedule.IsMealEnabled;

            Boolean isWithinTimeFrame = IsWithinTimeframe(schedule.StartTime, schedule.EndTime);

            return !isConfirmedOut && !isFinished && !isMealInProgress && isMealEnabled && isWithinTimeFrame;
        }

        public Boolean CanEndMeal(ObservableMySchedule schedule)
        {
            if (schedule == null)
                return false;

            Boolean isConfirmedOut = schedule.ConfirmationState == ScheduleConfirmationState.SignedOut;
            // A meal is in progress when it has started but has no end time.
            Boolean isMealInProgress = schedule.MealStartTime.HasValue && !schedule.MealEndTime.HasValue;
            Boolean isMealEnabled = schedule.IsMealEnabled;

            Boolean isWithinTimeFrame = IsWithinTimeframe(schedule.StartTime, schedule.EndTime);

            return !isConfirmedOut && isMealInProgress && isMealEnabled && isWithinTimeFrame;
        }

        public Boolean CanAddBreak(ObservableMySchedule schedule)
        {
            if (schedule == null)
                return false;

            // A null break list means no break can be added.
            if (schedule.Breaks == null)
                return false;

            Boolean isConfirmedOut = schedule.ConfirmationState == ScheduleConfirmationState.SignedOut;
            Boolean isBreakEnabled = schedule.IsBreakEnabled;
            Boolean hasUnderMaxBreaks = schedule.Breaks.Count < MAX_BREAK_COUNT;
            // All on an empty list is true, so the first break can be added. Any break without an
            // EndTime blocks adding another.
            Boolean areAllBreaksFinished = schedule.Breaks.All(b => b.EndTime.HasValue);
            Boolean isWithinTimeFrame = IsWithinTimeframe(schedule.StartTime, schedule.EndTime);

            return !isConfirmedOut && isBreakEnabled && hasUnderMaxBreaks && areAllBreaksFinished && isWithinTimeFrame;
        }

        public Boolean CanStartBreak(ObservableMySchedule schedule, ObservableBreak @break)
        {
            if (schedule == null)
                return false;
            if (@break == null)
                return false;

            Boolean isConfirmedOut = schedule.ConfirmationState == ScheduleConfirmationState.SignedOut;
            // A break can only be started once: a recorded start or end time blocks it.
            Boolean isBreakInProgress = @break.StartTime.HasValue;
            Boolean isBreakEnded = @break.EndTime.HasValue;
            Boolean isBreakEnabled = schedule.IsBreakEnabled;

            Boolean isWithinTimeFrame = IsWithinTimeframe(schedule.StartTime, schedule.EndTime);

            return !isConfirmedOut && !isBreakInProgress && !isBreakEnded && isBreakEnabled && isWithinTimeFrame;
        }

        public Boolean CanEndBreak(ObservableMySchedule schedule, ObservableBreak @break)
        {
            if (schedule == null)
                return false;
            if (@break == null)
                return false;

            Boolean isConfirmedOut = schedule.ConfirmationState == ScheduleConfirmationState.SignedOut;
            Boolean isBreakEnabled = schedule.IsBreakEnabled;
            Boolean isBreakStarted = @break.StartTime.HasValue;
            Boolean isBreakEnded = @break.EndTime.HasValue;

            Boolean isWithinTimeFrame = IsWithinTimeframe(schedule.StartTime, schedule.EndTime);

            // Ending needs the break started and not yet ended, plus the usual state, enable and
            // window checks.
            return !isConfirmedOut && isBreakEnabled && isBreakStarted && !isBreakEnded && isWithinTimeFrame;
        }
    }
}
