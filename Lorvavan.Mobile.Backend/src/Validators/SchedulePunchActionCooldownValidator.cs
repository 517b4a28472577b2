/*
 * Decides whether enough time has passed since a schedule's latest punch action to allow another.
 * It takes the newest of the punch, meal and break times and compares the time elapsed since then
 * with CooldownTime. A null schedule yields false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Models.Ui;

namespace Lorvavan.Mobile.Backend.Validators
{
    public class SchedulePunchActionCooldownValidator : ISchedulePunchActionCooldownValidator
    {
        private readonly ILogger logger;

        public TimeSpan CooldownTime { get; }

        public SchedulePunchActionCooldownValidator(ILogger l)
        {
            logger = l;

            // One minute; the result must be strictly greater than this.
            CooldownTime = new TimeSpan(0, 1, 0);

            return;
        }

        public Boolean CheckHasCooldownTimePassed(ObservableMySchedule schedule)
        {
            logger.LogEmptyTrace();

            if (schedule == null)
                return false;

            // Unset times become DateTime.MinValue and so never win the Max. A schedule with no
            // recorded actions at all therefore passes.
            List<DateTime> allActionTimes = new List<DateTime>
            {
                schedule.PunchInTime.GetValueOrDefault(),
                schedule.PunchOutTime.GetValueOrDefault(),
                schedule.MealStartTime.GetValueOrDefault(),
                schedule.MealEndTime.GetValueOrDefault()
            };

            if (schedule.Breaks != null)
            {
                // Null breaks are skipped. DefaultIfEmpty supplies DateTime.MinValue so Max does
                // not throw on an empty list.
                DateTime latestBreakStart = schedule.Breaks
                    .Where(b => b != null)
                    .Select(b => b.StartTime.GetValueOrDefault())
                    .DefaultIfEmpty()
                    .Max();

                DateTime latestBreakEnd = schedule.Breaks
                    .Where(b => b != null)
                    .Select(b => b.EndTime.GetValueOrDefault())
                    .DefaultIfEmpty()
                    .Max();

                allActionTimes.Add(latestBreakStart);
                allActionTimes.Add(latestBreakEnd);
            }

            DateTime lastActionTime = allActionTimes.Max();
            TimeSpan timeSinceLastAction = DateTime.Now - lastActionTime;

            // For example, a last action at 10:00:30 checked at 10:01:20 gives 50 seconds. That is
            // not more than a minute, so the result is false.
            Boolean hasCooldownTimePassed = timeSinceLastAction > CooldownTime;
            return hasCooldownTimePassed;
        }
    }
}
