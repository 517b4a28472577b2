/*
 * Converts authenticated-user API responses into User preference models, either one at a time or
 * as a lazily mapped sequence. The sequence overload calls the single-item Map for each element.
 * Client, domain and division names and ids are not copied; they come out as null or Guid.Empty.
 * Password is never assigned.
 */
using System.Collections.Generic;
using Lorvavan.Common.Mobile.Models.ApiResponses;
using Lorvavan.Mobile.Models.Preferences;

namespace Lorvavan.Mobile.Models.Mappers
{
	public class ApiUserToUserPreferencesMapper : IApiUserToUserPreferencesMapper
	{
		public User Map(AuthenticatedUser authenticatedUser)
		{
			// A null response maps to a null User, not to an empty one.
			if (authenticatedUser == null)
				return null;

			// Missing nullable values fall back to their defaults. A null EmployeeGuid,
			// EmployeePersonalGuid or UserGuid becomes Guid.Empty, and a null UserPin becomes 0.
			return new User
			{
				CanPunchIn = authenticatedUser.CanPunchIn,
				ClientName = null,
				ClientsGlobalId = System.Guid.Empty,
				IsSsoClient = false,
				DivisionName = null,
				DivisionSchedulingType = authenticatedUser.DivisionSchedulingType,
				DivisionsGlobalId = System.Guid.Empty,
				DomainName = null,
				DomainsGlobalId = System.Guid.Empty,
				EmployeeGlobalId = authenticatedUser.EmployeeGuid.GetValueOrDefault(),
				EmployeePersonalGlobalId = authenticatedUser.EmployeePersonalGuid.GetValueOrDefault(),
				FirstName = authenticatedUser.FirstName,
				IsMobileAdmin = authenticatedUser.IsMobileAdmin,
				IsMobilePendingPunchAllowed = authenticatedUser.IsMobilePendingPunchAllowed,
				LastName = authenticatedUser.LastName,
				LoginName = authenticatedUser.LoginName,
				ProfileImagePath = authenticatedUser.ProfilePicturePath,
				Username = authenticatedUser.Username,
				UserPin = authenticatedUser.UserPin.GetValueOrDefault(),
				UsersGlobalId = authenticatedUser.UserGuid.GetValueOrDefault()
			};
		}

		/// <summary>
		/// This overload is an iterator, so nothing is mapped until the result is enumerated. A
		/// null input yields an empty sequence, and each null element yields a null User.
		/// </summary>
		public IEnumerable<User> Map(IEnumerable<AuthenticatedUser> authenticatedUsers)
		{
			if (authenticatedUsers == null)
				yield break;

			foreach (var authenticatedUser in authenticatedUsers)
				yield return Map(authenticatedUser);
		}
	}
}
