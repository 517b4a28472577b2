/*
 * Builds placeholder time entries derived from a seed, with times relative to the current clock
 * and a fresh random id per object. GetMyTimeEntries lazily yields seeds 1 through count.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.Models.ApiModelFactories
{
    public static class MyTimeEntryFactory
    {
        public static MyTimeEntry GetMyTimeEntry(int seed)
        {
            // The offset is seed, not seed minus one, so seed 1 is already tomorrow.
            var now = DateTime.Now.AddDays(seed);

            var punchInTime = now.AddMinutes(5);
            // Punch-out is 8 hours 50 minutes after now, and the meal runs from hour 4 to hour 5.
            // Odd seeds get an empty second address line.
            var punchOutTime = now.AddHours(9).AddMinutes(-10);
            DateTime? mealStartTime = now.AddHours(4);
            var mealEndTime = mealStartTime.Value.AddHours(1);
            
            var mySchedule = new MyTimeEntry
            {
                AddressLine1 = $"{seed} Fake Street",
                AddressLine2 = seed % 2 == 0 ? $"Company {seed}" : string.Empty,
                City = $"City{seed}",
                GlobalIdentification = Guid.NewGuid(),
                MealEndTime = mealEndTime,
                MealStartTime = mealStartTime,
                Position = $"Position {seed}",
                PunchInTime = punchInTime,
                PunchOutTime = punchOutTime,
                State = $"S{seed}",
                Worksite = $"Worksite {seed}",
                ZipCode = $"Z{seed}",
            };

            return mySchedule;
        }

        public static IEnumerable<MyTimeEntry> GetMyTimeEntries(int count)
        {
            for (var i = 0; i < count; i++)
            {
                yield return GetMyTimeEntry(i + 1);
            }
        }
    }
}
