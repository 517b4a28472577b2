/*
 * Builds sample ObservableMySchedule objects from an integer seed. Each schedule starts seed days
 * from the current time and lasts nine hours. Its text fields embed the seed, and its flags and
 * optional times switch on the seed modulo 2, 3 or 4. GetObservableMySchedules feeds seeds 1
 * through count into GetObservableMySchedule.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Bcl.Extensions;
using Lorvavan.Mobile.Models.Ui;

namespace Lorvavan.Mobile.Models.UiModelFactories
{
    public static class ObservableMyScheduleFactory
    {
        /// <summary>
        /// Built once for the class; ConfirmationState cycles through this list by seed modulo its
        /// count.
        /// </summary>
        private static readonly List<ScheduleConfirmationState> SCHEDULE_CONFIRMATION_STATES = EnumExtensions.ToList<ScheduleConfirmationState>().ToList();

        public static ObservableMySchedule GetObservableMySchedule(int seed)
        {
            // DateTime.Now is read on every call, so the same seed gives different times on each
            // call, and it also gets a fresh Guid.
            var dt = DateTime.Now.AddDays(seed);
            var shiftEnd = dt.AddHours(9);
            DateTime? punchInTime = dt.AddMinutes(5);
            DateTime? punchOutTime = shiftEnd.AddMinutes(-10);
            DateTime? punchInTimeFront = dt.AddMinutes(-15);
            DateTime? punchInTimeEnd = dt.AddMinutes(15);
            DateTime? punchOutTimeFront = dt.AddMinutes(-15);
            DateTime? punchOutTimeEnd = dt.AddMinutes(15);

            DateTime? mealStartTime = dt.AddHours(4);
            DateTime? mealEndTime = mealStartTime.Value.AddHours(1);

            // The first break runs from 2:00 to 2:15 after the shift start; the second runs from
            // mealEnd + 2h to mealEnd + 2.25h, which is 7:00 to 7:15.
            var breaks = new ObservableCollection<ObservableBreak>
            {
                new ObservableBreak
                {
                    StartTime = dt.AddHours(2),
                    EndTime = dt.AddHours(2.25),
                },

                new ObservableBreak
                {
                    StartTime = mealEndTime.Value.AddHours(2),
                    EndTime = mealEndTime.Value.AddHours(2.25),
                }
            };

            // This local flag is true when seed is not a multiple of 3. It decides whether the
            // breaks, meal times and punch times are set or null, and it is separate from the
            // IsMealEnabled property, which uses seed % 4.
            var isMealEnabled = (seed % 3) != 0;

            // For example, seed 3 gives a "Fake Street" address, null breaks and punch times, and
            // a shift-removal request; seed 4 gives the long street and city names, with breaks,
            // meal and IsMealEnabled all set.
            var schedule = new ObservableMySchedule
            {
                AddressLine1 = (seed % 2) == 0
                    ? $"{seed} SampleVeryLongName Street"
                    : $"{seed} Fake Street",
                AddressLine2 = $"Company {seed}",
                Breaks = isMealEnabled? breaks:null!,
                CanCreateShiftRemovalRequest = (seed % 3) == 0,
                City = (seed % 2) == 0
                    ? $"ExtremelyLongCity{seed}"
                    : $"City{seed}",
                ConfirmationState = SCHEDULE_CONFIRMATION_STATES[seed % SCHEDULE_CONFIRMATION_STATES.Count],
                EndTime = shiftEnd,
                GlobalIdentification = Guid.NewGuid(),
                HasPendingShiftRemovalRequest = (seed % 3) == 0,
                IsBreakEnabled = (seed % 4) == 0,
                IsMealEnabled = (seed % 4) == 0,
                IsPermanent = (seed % 2) == 0,
                MealEndTime = isMealEnabled ? mealEndTime: null!,
                MealStartTime = isMealEnabled ? mealStartTime: null!,
                Position = $"Position {seed}",
                PunchInAllowTimeEnd = isMealEnabled ? punchInTimeEnd: null!,
                PunchInAllowTimeFront =isMealEnabled ? punchInTimeFront: null!,
                PunchInTime = isMealEnabled ? punchInTime: null!,
                PunchOutAllowTimeEnd = isMealEnabled ? punchOutTimeEnd: null!,
                PunchOutAllowTimeFront = isMealEnabled ? punchOutTimeFront: null!,
                PunchOutTime = isMealEnabled ? punchOutTime: null!,
                StartTime = dt,
                State = $"S{seed}",
                Worksite = $"Worksite {seed}",
                ZipCode = $"Z{seed}"
            };

            return schedule;
        }

        public static IEnumerable<ObservableMySchedule> GetObservableMySchedules(int count)
        {
            for(var i=0; i<count; i++)
            {
                // Seeds start at 1, so a count of 3 yields seeds 1, 2 and 3, and a count of zero
                // or less yields nothing. The sequence is lazy, so each enumeration builds new
                // objects.
                yield return GetObservableMySchedule(i + 1);
            }
        }
    }
}
