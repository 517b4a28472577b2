/*
 * Builds placeholder user profiles from a seed, with empty module, database and domain lists, and
 * lazily yields seeds 1 through count.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Mobile.Models.Api;

namespace Lorvavan.Mobile.Models.ApiModelFactories
{
    public static class UserInfoFactory
    {
        public static UserInfo GetUserInfo(int seed)
        {
            // Flags come from modulo tests, so IsAllowedIn needs an even seed that is a multiple
            // of 8, such as 8 or 16. Seed 1 is locked out and inactive. Pin is seed times 9999,
            // and every third seed has no unique token.
            var userInfo = new UserInfo
            {
                AccessibleDomainAndClients = new List<DomainAndClientInfo>(),
                AllowedDatabases = new List<Guid?>(),
                AllowLogin = seed % 2 == 0,
                DivisionSchedulingType = $"DivisionSchedulingType{seed}",
                EmployeeGlobalID = Guid.NewGuid(),
                EmployeePersonalGlobalID = Guid.NewGuid(),
                FirstName = $"FirstName{seed}",
                IsActive = seed % 2 == 0,
                IsKioskUser = seed % 9 != 0,
                IsLockedOut = seed % 8 != 0,
                IsMobileAdmin = seed % 7 != 0,
                IsPortalDomainNotAvailable = seed % 6 == 0,
                IsSelfService = seed % 5 == 0,
                LastName = $"LastName{seed}",
                MiddleName = $"MiddleName{seed}",
                Pin = seed * 9999,
                PurchasedModuleNames = new List<string>(),
                UniqueToken = seed % 3 != 0 ? (Guid?)Guid.NewGuid() : null,
                Username = $"Username{seed}",
                UsersGlobalId = Guid.NewGuid(),
            };

            return userInfo;
        }

        public static IEnumerable<UserInfo> GetUserInfos(int count)
        {
            for (var i = 0; i < count; i++)
            {
                yield return GetUserInfo(i + 1);
            }
        }
    }
}
