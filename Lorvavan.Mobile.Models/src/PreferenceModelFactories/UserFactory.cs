/*
 * Builds sample User objects with seed-based strings and a UserPin of the seed plus 1234, so seed
 * 1 gives 1235. Even seeds are mobile admins that can punch in, allow pending punches and use
 * ScheduleOnly, with IsSsoClient false. Odd seeds get the opposite flags and TimeEntryOnly. All
 * six Guids are new on each call.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Mobile.Models.Preferences;

namespace Lorvavan.Mobile.Models.PreferenceModelFactories
{
	public static class UserFactory
	{
		public static User GetUser(int seed)
		{
			return new User
			{
				ClientName = $"Client{seed}",
				ClientsGlobalId = Guid.NewGuid(),
				IsSsoClient = (seed % 2) != 0,
				DivisionName = $"Division{seed}",
				DivisionSchedulingType = (seed % 2) == 0 ? "ScheduleOnly" : "TimeEntryOnly",
				DivisionsGlobalId = Guid.NewGuid(),
				DomainName = $"Domain{seed}",
				DomainsGlobalId = Guid.NewGuid(),
				FirstName = $"First{seed}",
				IsMobileAdmin = (seed % 2) == 0,
				LastName = $"Last{seed}",
				LoginName = $"Login{seed}@email.com",
				Password = $"Password{seed}",
				ProfileImagePath = $"path/to/image/{seed}.jpg",
				Username = $"Login{seed}",
				UserPin = seed + 1234,
				UsersGlobalId = Guid.NewGuid(),
				CanPunchIn = (seed % 2) == 0
				,
				EmployeeGlobalId = Guid.NewGuid(),
				EmployeePersonalGlobalId = Guid.NewGuid(),
				IsMobilePendingPunchAllowed = (seed % 2) == 0
			};
		}

		/// <summary>
		/// Yields seeds 1 through count.
		/// </summary>
		public static IEnumerable<User> GetUsers(int count)
		{
			for (int i = 0; i < count; i++)
				yield return GetUser(i + 1);
		}
	}
}
