/*
 * Builds sample API User objects whose text fields carry the seed number and whose flags follow
 * its remainders, with fresh random GUIDs on every call. GetUsers lazily calls GetUser with seeds
 * 1 to count, so seed 0 never comes from it.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.Models.ApiModelFactories
{
    public static class ApiUserFactory
    {
        public static User GetUser(int seed)
        {
            // Even seeds give "ScheduleOnly" and odd ones "TimeEntryOnly", and multiples of 3 are
            // mobile admins. For example, seed 6 gives "ScheduleOnly", admin true and UserPin
            // 1240.
            var user = new User
                       {
                           DivisionSchedulingType = seed % 2 == 0 ? "ScheduleOnly" : "TimeEntryOnly",
                           EmployeeGuid           = Guid.NewGuid(),
                           EmployeePersonalGuid   = Guid.NewGuid(),
                           FirstName              = $"First{seed}",
                           IsMobileAdmin          = seed % 3 == 0,
                           LastName               = $"Last{seed}",
                           LoginName              = $"Login{seed}",
                           MiddleName             = $"Middle{seed}",
                           ProfileImagePath       = $"path/to/image/{seed}.jpg",
                           Username               = $"Username{seed}",
                           UserPin                = seed + 1234,
                           UsersGlobalId          = Guid.NewGuid()
                       };

            return user;
        }

        public static IEnumerable<User> GetUsers(int count)
        {
            for (var i = 0; i < count; i++)
                yield return GetUser(i + 1);
        }
    }
}
