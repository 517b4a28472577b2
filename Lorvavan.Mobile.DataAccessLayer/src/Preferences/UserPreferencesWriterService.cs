/*
 * Writes each User property to device preferences under a fixed key name, with only the password
 * going to secure storage. Plain values go through IPreferencesWriter.SetKey with string, Guid,
 * int and bool arguments. SetPasswordAsync returns the secure writer's task for the caller to
 * await. The key strings are the link to the code that reads and deletes these entries. Renaming a
 * key here hides previously stored values from any reader still using the old name.
 */
using System;
using System.Threading.Tasks;

using Lorvavan.Mobile.Bcl.Xamarin.Preferences;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
	public class UserPreferencesWriterService : IUserPreferencesWriterService
	{
		private readonly IPreferencesWriter preferencesWriter;
		private readonly ISecurePreferencesWriter securePreferencesWriter;

		public UserPreferencesWriterService(IPreferencesWriter pw, ISecurePreferencesWriter spw)
		{
			preferencesWriter = pw;
			securePreferencesWriter = spw;
		}

		public void SetUserGuid(Guid userGuid)
		{
			// The key "UsersGlobalId" is named after the User property rather than this method;
			// the client, domain, division and employee Guids follow the same pattern.
			preferencesWriter.SetKey("UsersGlobalId", userGuid);
		}

		public void SetLoginName(string loginName)
		{
			preferencesWriter.SetKey("LoginName", loginName);
		}

		public void SetUsername(string username)
		{
			preferencesWriter.SetKey("Username", username);
		}

		public Task SetPasswordAsync(string password)
		{
			// A null password is replaced by an empty string, so saving a User whose Password is
			// null stores "" under "Password" and the secure entry always holds a string.
			if (password is null) password = string.Empty;
			return securePreferencesWriter.SetKeyAsync("Password", password);
		}

		public void SetUserPin(int userPin)
		{
			preferencesWriter.SetKey("UserPin", userPin);
		}

		public void SetIsMobileAdmin(bool isMobileAdmin)
		{
			preferencesWriter.SetKey("IsMobileAdmin", isMobileAdmin);
		}

		public void SetFirstName(string firstName)
		{
			preferencesWriter.SetKey("FirstName", firstName);
		}

		public void SetLastName(string lastName)
		{
			preferencesWriter.SetKey("LastName", lastName);
		}

		public void SetProfileImagePath(string profileImagePath)
		{
			preferencesWriter.SetKey("ProfileImagePath", profileImagePath);
		}

		public void SetClientGuid(Guid clientGuid)
		{
			preferencesWriter.SetKey("ClientsGlobalId", clientGuid);
		}

		public void SetClientName(string clientName)
		{
			preferencesWriter.SetKey("ClientName", clientName);
		}

		public void SetIsSsoClient(bool isSsoClient)
		{
			preferencesWriter.SetKey("IsSsoClient", isSsoClient);
		}

		public void SetDomainGuid(Guid domainGuid)
		{
			preferencesWriter.SetKey("DomainsGlobalId", domainGuid);
		}

		public void SetDomainName(string domainName)
		{
			preferencesWriter.SetKey("DomainName", domainName);
		}

		public void SetDivisionGuid(Guid divisionGuid)
		{
			preferencesWriter.SetKey("DivisionsGlobalId", divisionGuid);
		}

		public void SetDivisionName(string divisionName)
		{
			preferencesWriter.SetKey("DivisionName", divisionName);
		}

		public void SetDivisionSchedulingType(string divisionSchedulingType)
		{
			preferencesWriter.SetKey("DivisionSchedulingType", divisionSchedulingType);
		}

		public void SetEmployeeGuid(Guid employeeGuid)
		{
			preferencesWriter.SetKey("EmployeeGlobalId", employeeGuid);
		}

		public void SetEmployeePersonalGuid(Guid employeePersonalGuid)
		{
			preferencesWriter.SetKey("EmployeePersonalGlobalId", employeePersonalGuid);
		}

		public void SetCanPunchIn(bool canPunchIn)
		{
			preferencesWriter.SetKey("CanPunchIn", canPunchIn);
		}

		public void SetIsMobilePendingPunchAllowed(bool isMobilePendingPunchAllowed)
		{
			preferencesWriter.SetKey("IsMobilePendingPunchAllowed", isMobilePendingPunchAllowed);
		}
	}
}
