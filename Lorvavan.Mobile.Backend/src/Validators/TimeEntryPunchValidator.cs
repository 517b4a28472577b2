/*
 * Decides which punch actions a time entry allows from its recorded times. An entry counts as
 * punched in when its GlobalIdentification is non-empty. Only the punch-out check depends on the
 * clock.
 */
using System;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.Backend.Validators
{
    public class TimeEntryPunchValidator : ITimeEntryPunchValidator
    {
        // The number of hours after punching in during which a punch out is still allowed
        public const Int32 SCHEDULE_HOURS_TIME_LIMIT = 16;

        /// <summary>
        /// Punching in only depends on PunchInTime being unset.
        /// </summary>
        public Boolean CanPunchIn(MyTimeEntry myTimeEntry) => !myTimeEntry.PunchInTime.HasValue;

        public Boolean CanPunchOut(MyTimeEntry myTimeEntry)
        {
            Boolean isPunchedIn = myTimeEntry.GlobalIdentification != Guid.Empty;
            Boolean notAlreadyPunchedOut = !myTimeEntry.PunchOutTime.HasValue;
            // The deadline is PunchInTime plus 16 hours, inclusive: after punching in at 08:00,
            // punch out is allowed through midnight. A missing PunchInTime becomes
            // DateTime.MinValue, whose deadline has long passed, so the result is false.
            Boolean isWithinAllowedTimeofLastPunch = DateTime.Now <= myTimeEntry.PunchInTime.GetValueOrDefault().AddHours(SCHEDULE_HOURS_TIME_LIMIT);

            return isPunchedIn && notAlreadyPunchedOut && isWithinAllowedTimeofLastPunch;
        }

        public Boolean CanStartMeal(MyTimeEntry myTimeEntry)
        {
            Boolean isPunchedIn = myTimeEntry.GlobalIdentification != Guid.Empty;
            Boolean notAlreadyPunchedOut = !myTimeEntry.PunchOutTime.HasValue;
            // A meal can be started only once: any recorded start or end time blocks it.
            Boolean mealHasNotStarted = !myTimeEntry.MealStartTime.HasValue;
            Boolean mealHasNotEnded = !myTimeEntry.MealEndTime.HasValue;

            return isPunchedIn && notAlreadyPunchedOut && mealHasNotStarted && mealHasNotEnded;
        }

        public Boolean CanEndMeal(MyTimeEntry myTimeEntry)
        {
            Boolean isPunchedIn = myTimeEntry.GlobalIdentification != Guid.Empty;
            Boolean notAlreadyPunchedOut = !myTimeEntry.PunchOutTime.HasValue;
            Boolean mealHasStarted = myTimeEntry.MealStartTime.HasValue;
            Boolean mealHasNotEnded = !myTimeEntry.MealEndTime.HasValue;

            return isPunchedIn && notAlreadyPunchedOut && mealHasStarted && mealHasNotEnded;
        }
    }
}
