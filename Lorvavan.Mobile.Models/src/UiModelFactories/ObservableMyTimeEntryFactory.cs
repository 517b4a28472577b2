/*
 * Builds sample ObservableMyTimeEntry objects from an integer seed, starting seed days from the
 * current time on a nine-hour shift. Address, position and location text embed the seed.
 * GetObservableMyTimeEntries yields entries for seeds 1 through count, building them lazily as the
 * sequence is enumerated.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Mobile.Models.Ui;

namespace Lorvavan.Mobile.Models.UiModelFactories
{
    public static class ObservableMyTimeEntryFactory
    {
        public static ObservableMyTimeEntry GetObservableMyTimeEntry(int seed)
        {
            var dt = DateTime.Now.AddDays(seed);
            var shiftEnd = dt.AddHours(9);
            DateTime? punchInTime = dt.AddMinutes(5);
            DateTime? punchOutTime = shiftEnd.AddMinutes(-10);
            DateTime? mealStartTime = dt.AddHours(4);
            DateTime? mealEndTime = mealStartTime.Value.AddHours(1);
            // When seed is a multiple of 3, the meal and punch times are all null. Otherwise
            // punch-in is 5 minutes after the start, punch-out is 10 minutes before the end, and
            // the meal runs from hour 4 to hour 5.
            var isMealEnabled = (seed % 3) != 0;

            var timeEntry = new ObservableMyTimeEntry
            {
                AddressLine1 = $"{seed} Fake St",
                AddressLine2 = $"Company {seed}",
                City = $"City{seed}",
                GlobalIdentification = Guid.NewGuid(),
                MealEndTime = isMealEnabled ? mealEndTime: null!,
                MealStartTime = isMealEnabled ? mealStartTime: null!,
                Position = $"Position {seed}",
                PunchInTime = isMealEnabled ? punchInTime: null!,
                PunchOutTime = isMealEnabled ? punchOutTime: null!,
                State = $"S{seed}",
                Worksite = $"Worksite {seed}",
                ZipCode = $"Z{seed}"
            };

            return timeEntry;
        }

        public static IEnumerable<ObservableMyTimeEntry> GetObservableMyTimeEntries(int count)
        {
            for (var i = 0; i < count; i++)
            {
                yield return GetObservableMyTimeEntry(i + 1);
            }
        }
    }
}
