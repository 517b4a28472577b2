/*
 * Signed-in user state stored as a preference model. It holds identity, credentials, names,
 * client, domain and division details, employee ids and punch permissions. FullName and Initials
 * are recomputed from the names on every read. Equals and GetHashCode cover the same members in
 * the same order, so equal users hash alike. IsMobileAdmin takes part in neither, so users
 * differing only in that flag compare equal.
 */
using System;

namespace Lorvavan.Mobile.Models.Preferences
{
	public class User : ILorvavanPreferenceModel
	{
		public Guid UsersGlobalId { get; set; }
		public string LoginName { get; set; }
		public string Username { get; set; }
		/// <summary>
		/// ApiUserToUserPreferencesMapper never sets this, so mapped users carry null here, yet it
		/// still takes part in Equals and hashing.
		/// </summary>
		public string Password { get; set; }
		public int UserPin { get; set; }
		public bool IsMobileAdmin { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string ProfileImagePath { get; set; }
		/// <summary>
		/// Always joins the names with one space, even when a name is missing. A null FirstName
		/// with LastName "Lee" gives " Lee", and both null give a single space.
		/// </summary>
		public string FullName => $"{FirstName} {LastName}";
		/// <summary>
		/// Takes the first character of each name that is present. "Ann" and "Lee" give "AL", only
		/// "Lee" gives "L", and with both null or empty it returns "??". The character is used as
		/// is, so lowercase or a leading space carries through.
		/// </summary>
		public string Initials
		{
			get
			{
				if (string.IsNullOrEmpty(FirstName) && string.IsNullOrEmpty(LastName))
					return "??";
				else if (string.IsNullOrEmpty(FirstName))
					return LastName[0].ToString();
				else if (string.IsNullOrEmpty(LastName))
					return FirstName[0].ToString();
				else
					return $"{FirstName[0]}{LastName[0]}";
			}
		}

		/// <summary>
		/// ApiUserToUserPreferencesMapper leaves the client, domain and division ids and names
		/// below as Guid.Empty or null; of this group it copies only DivisionSchedulingType.
		/// </summary>
		public Guid ClientsGlobalId { get; set; }
		public string ClientName { get; set; }
		public bool IsSsoClient { get; set; }

		public Guid DomainsGlobalId { get; set; }
		public string DomainName { get; set; }

		public Guid DivisionsGlobalId { get; set; }
		public string DivisionName { get; set; }
		public string DivisionSchedulingType { get; set; }

		public Guid EmployeeGlobalId { get; set; }
		public Guid EmployeePersonalGlobalId { get; set; }
		public bool CanPunchIn { get; set; }

		public bool IsMobilePendingPunchAllowed { get; set; }

		/// <summary>
		/// Compares 21 members, including Password and the derived FullName, using ordinal
		/// case-sensitive strings and Guids by value. FullName depends only on FirstName and
		/// LastName, which are already compared, so it adds no further condition.
		/// </summary>
		public override bool Equals(object obj)
		{
			return obj is User user &&
				   UsersGlobalId.Equals(user.UsersGlobalId) &&
				   LoginName == user.LoginName &&
				   Username == user.Username &&
				   UserPin == user.UserPin &&
				   FirstName == user.FirstName &&
				   LastName == user.LastName &&
				   Password == user.Password &&
				   ProfileImagePath == user.ProfileImagePath &&
				   FullName == user.FullName &&
				   ClientsGlobalId.Equals(user.ClientsGlobalId) &&
				   ClientName == user.ClientName &&
				   IsSsoClient == user.IsSsoClient &&
				   DomainsGlobalId.Equals(user.DomainsGlobalId) &&
				   DomainName == user.DomainName &&
				   DivisionsGlobalId.Equals(user.DivisionsGlobalId) &&
				   DivisionName == user.DivisionName &&
				   DivisionSchedulingType == user.DivisionSchedulingType &&
				   EmployeeGlobalId == user.EmployeeGlobalId &&
				   EmployeePersonalGlobalId == user.EmployeePersonalGlobalId &&
				   CanPunchIn == user.CanPunchIn &&
				   IsMobilePendingPunchAllowed == user.IsMobilePendingPunchAllowed;
		}

		/// <summary>
		/// Starts from a fixed seed and, for each member that Equals checks, multiplies the running
		/// int and adds that member's hash. EqualityComparer.Default returns a hash for null
		/// strings instead of throwing. Every property is settable, so a user stored in a HashSet
		/// or used as a dictionary key must not be changed while it is there.
		/// </summary>
		public override int GetHashCode()
		{
			int hashCode = 1186598784;
			hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<Guid>.Default.GetHashCode(UsersGlobalId);
			hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(LoginName);
			hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(Username);
			hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<int>.Default.GetHashCode(UserPin);
			hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(FirstName);
			hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(LastName);
			hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(Password);
			hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(ProfileImagePath);
			hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(FullName);
			hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<Guid>.Default.GetHashCode(ClientsGlobalId);
			hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(ClientName);
			hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<bool>.Default.GetHashCode(IsSsoClient);
			hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<Guid>.Default.GetHashCode(DomainsGlobalId);
			hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(DomainName);
			hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<Guid>.Default.GetHashCode(DivisionsGlobalId);
			hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(DivisionName);
			hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(DivisionSchedulingType);
			hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<Guid>.Default.GetHashCode(EmployeeGlobalId);
			hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<Guid>.Default.GetHashCode(EmployeePersonalGlobalId);
			hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<bool>.Default.GetHashCode(CanPunchIn);
			hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<bool>.Default.GetHashCode(IsMobilePendingPunchAllowed);
			return hashCode;
		}
	}
}
