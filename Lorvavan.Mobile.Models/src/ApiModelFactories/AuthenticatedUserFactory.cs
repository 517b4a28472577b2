/*
 * Builds sample AuthenticatedUser objects from a seed. Names and login carry the seed, flags come
 * from its remainders by 2, 3 and 7, and each GUID is new per call. GetAuthenticatedUsers lazily
 * yields seeds 1 through count.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Common.Mobile.Models.ApiResponses;

namespace Lorvavan.Mobile.Models.ApiModelFactories
{
    public static class AuthenticatedUserFactory
    {
        public static AuthenticatedUser GetAuthenticatedUser(int seed)
        {
            // Every seed except multiples of 7 is a mobile admin, so seed 7 is the first
            // non-admin. Seed 6 can punch in, allows pending punches and gets UserPin 59994. The
            // photo path is the same for all seeds.
            var authenticatedUser = new AuthenticatedUser
                                    {
                                        CanPunchIn               = seed % 2 == 0,
                                        DivisionSchedulingType   = $"DivisionSchedulingType{seed}",
                                        EmployeeGuid             = Guid.NewGuid(),
                                        EmployeePersonalGuid     = Guid.NewGuid(),
                                        FirstName                = $"FirstName{seed}",
                                        IsMobileAdmin            = seed % 7 != 0,
                                        IsMobilePendingPunchAllowed = seed % 3 == 0,
                                        LastName                 = $"LastName{seed}",
                                        LoginName                = $"username{seed}@example.com",
                                        ProfilePicturePath       = "/Path/To/Photo.jpg",
                                        UserGuid                 = Guid.NewGuid(),
                                        Username                 = $"username{seed}",
                                        UserPin                  = seed * 9999
                                    };

            return authenticatedUser;
        }

        public static IEnumerable<AuthenticatedUser> GetAuthenticatedUsers(int count)
        {
            for (var i = 0; i < count; i++)
                yield return GetAuthenticatedUser(i + 1);
        }
    }
}
