/*
 * Builds sample Division records whose flags and scheduling option follow the seed's remainders,
 * with new GUIDs each time. GetDivisions yields seeds 1 through count.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.Models.ApiModelFactories
{
    public static class DivisionFactory
    {
        public static Division GetDivision(int seed)
        {
            var division = new Division
                           {
                               ArePunchActionsEnabled = seed % 3 == 0,
                               DivisionName           = $"DivisionName {seed}",
                               DivisionNo             = $"DivisionNo {seed}",
                               EmployeeGlobalId       = seed % 5 == 0 ? (Guid?)null : Guid.NewGuid(),
                               GlobalIdentification   = Guid.NewGuid(),
                               IsMobilePendingPunchAllowed = seed % 4 == 0,
                               SchedulingOption     = seed % 2 == 0 ? "ScheduleOnly" : "TimeEntryOnly"
                           };
            return division;
        }

        public static IEnumerable<Division> GetDivisions(int count)
        {
            for (var i = 0; i < count; i++)
                yield return GetDivision(i + 1);
        }
    }
}
