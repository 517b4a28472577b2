/*
 * Builds placeholder schedule objects whose contents vary by an integer seed. Modulo tests on the
 * seed make a run of seeds cycle through long and short text, present and absent breaks, and each
 * confirmation state. Every object gets a new random global id and times relative to the current
 * clock, so results differ between runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Bcl.Extensions;

namespace Lorvavan.Mobile.Models.ApiModelFactories
{
    public static class MyScheduleFactory
    {
        public static MySchedule GetMySchedule(int seed)
        {
            // Seed 1 starts today at the current time, seed 2 tomorrow, and so on. Every other
            // time below is offset from this instant.
            var now = DateTime.Now.AddDays(seed - 1);

            // Nine hours after now; it is assigned to EndTime, while StartTime is now.
            var startTime = now.AddHours(9);
            var punchInTime = now.AddMinutes(5);
            var punchInAllowTimeFront = now.AddMinutes(-15);
            var punchInAllowTimeEnd = now.AddMinutes(15);
            // Punch-out lands ten minutes before the nine-hour end. Both allowance windows are now
            // plus or minus 15 minutes.
            var punchOutTime = startTime.AddMinutes(-10);
            var punchOutAllowTimeFront = now.AddMinutes(-15);
            var punchOutAllowTimeEnd = now.AddMinutes(15);
            DateTime? mealStartTime = now.AddHours(4);
            DateTime? mealEndTime = mealStartTime.Value.AddHours(1);

            var breaks = new List<Break>
            {
                new Break
                {
                    // The first break runs from hour 2 for 15 minutes. The second starts two hours
                    // after the meal ends at hour 5, so it covers hour 7 to 7.25.
                    StartTime = now.AddHours(2),
                    EndTime = now.AddHours(2.25),
                },
                new Break
                {
                    StartTime = mealEndTime.Value.AddHours(2),
                    EndTime = mealEndTime.Value.AddHours(2.25),
                },
            };

            // Seeds divisible by 3, such as 3 and 6, get null breaks, meal and punch times; seeds
            // 1 and 2 get them all. IsBreakEnabled and IsMealEnabled are true exactly for the
            // divisible seeds.
            var hasBreaks = seed % 3 != 0;

            var mySchedule = new MySchedule
            {
                AddressLine1 = seed % 2 == 0 ? $"{seed} SampleVeryLongName Street" : $"{seed} Fake Street",
                AddressLine2 = $"Company {seed}",
                Breaks = hasBreaks ? breaks : null,
                CanCreateShiftRemovalRequest = seed % 3 != 0,
                City = seed % 2 == 0 ? $"ExtremelyLongCity{seed}" : $"City{seed}",
                ConfirmationState = SCHEDULE_CONFIRMATION_STATES[seed % SCHEDULE_CONFIRMATION_STATES.Count],
                EndTime = startTime,
                GlobalIdentification = Guid.NewGuid(),
                HasPendingShiftRemovalRequest = seed % 3 != 1,
                IsBreakEnabled = seed % 3 == 0,
                IsMealEnabled = seed % 3 == 0,
                IsPermanent = seed % 2 == 0,
                MealEndTime = hasBreaks ? (DateTime?)mealEndTime : null,
                MealStartTime = hasBreaks ? (DateTime?)mealStartTime : null,
                Position = $"Position {seed}",
                PunchInAllowTimeEnd = hasBreaks ? (DateTime?)punchInAllowTimeEnd : null,
                PunchInAllowTimeFront = hasBreaks ? (DateTime?)punchInAllowTimeFront : null,
                PunchInTime = hasBreaks ? (DateTime?)punchInTime : null,
                PunchOutAllowTimeEnd = hasBreaks ? (DateTime?)punchOutAllowTimeEnd : null,
                PunchOutAllowTimeFront = hasBreaks ? (DateTime?)punchOutAllowTimeFront : null,
                PunchOutTime = hasBreaks ? (DateTime?)punchOutTime : null,
                StartTime = now,
                State = $"S{seed}",
                Worksite = $"Worksite {seed}",
                ZipCode = $"Z{seed}",
            };

            return mySchedule;
        }

        /// <summary>
        /// Lazy, so nothing is built until enumerated. Re-enumerating builds new objects with new
        /// ids and current times. A count of zero or less yields nothing.
        /// </summary>
        public static IEnumerable<MySchedule> GetMySchedules(int count)
        {
            for (var i = 0; i < count; i++)
            {
                yield return GetMySchedule(i + 1);
            }
        }

        /// <summary>
        /// Static initializers run before any static method here is used, so declaring this last is
        /// harmless. ConfirmationState indexes it by seed modulo its count: seed 1 picks index 1,
        /// and a seed equal to the count wraps to index 0.
        /// </summary>
        private static readonly List<ScheduleConfirmationState> SCHEDULE_CONFIRMATION_STATES = EnumExtensions.ToList<ScheduleConfirmationState>().ToList();
    }
}
