/*
 * Maps a User to and from separate preference entries, one per property, through reader, writer
 * and deleter services. This lets the synchronous preferences interface handle the whole profile
 * as one value. Get reads each entry and assembles a new User, Set writes each property back, and
 * Remove deletes each entry. The password is read and written asynchronously, and Get and Set
 * bridge it by blocking on a thread-pool task. Get, Set and Remove each cover the same 21
 * properties, so a new User property needs a read, a write and a delete here as well as in the
 * three services.
 */
using System;
using System.Threading.Tasks;

using Lorvavan.Mobile.Models.Preferences;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
	public class UserPreferencesService : ILorvavanPreferencesService<User>
	{
		private readonly IUserPreferencesReaderService preferencesReader;
		private readonly IUserPreferencesWriterService preferencesWriter;
		private readonly IUserPreferencesDeleterService preferencesDeleter;

		public UserPreferencesService(IUserPreferencesReaderService pr, IUserPreferencesWriterService pw, IUserPreferencesDeleterService pd)
		{
			preferencesReader = pr;
			preferencesWriter = pw;
			preferencesDeleter = pd;
		}

		/// <summary>
		/// Each value is taken as the reader returns it. Nothing here checks that a user was ever
		/// saved, so after Remove the User holds whatever the reader yields for missing keys.
		/// </summary>
		public User Get()
		{
			Guid userGuid = preferencesReader.GetUserGuid();
			string loginName = preferencesReader.GetLoginName();
			string username = preferencesReader.GetUsername();
			// The secure read runs on the thread pool, so its continuations do not need the
			// calling thread while Get waits for the result.
			string password = Task.Run(() => preferencesReader.GetPasswordAsync()).GetAwaiter().GetResult();
			int userPin = preferencesReader.GetUserPin();
			bool isMobileAdmin = preferencesReader.GetIsMobileAdmin();
			string firstName = preferencesReader.GetFirstName();
			string lastName = preferencesReader.GetLastName();
			string profileImagePath = preferencesReader.GetProfileImagePath();
			Guid clientGuid = preferencesReader.GetClientGuid();
			string clientName = preferencesReader.GetClientName();
			bool isSsoClient = preferencesReader.GetIsSsoClient();
			Guid domainGuid = preferencesReader.GetDomainGuid();
			string domainName = preferencesReader.GetDomainName();
			Guid divisionGuid = preferencesReader.GetDivisionGuid();
			string divisionName = preferencesReader.GetDivisionName();
			string divisionSchedulingType = preferencesReader.GetDivisionSchedulingType();
			Guid employeeGuid = preferencesReader.GetEmployeeGuid();
			Guid employeePersonalGuid = preferencesReader.GetEmployeePersonalGuid();
			bool canPunchIn = preferencesReader.GetCanPunchIn();
			bool isMobilePendingPunchAllowed = preferencesReader.GetIsMobilePendingPunchAllowed();

			// The User properties end in GlobalId while the reader methods end in Guid; for
			// example, GetClientGuid fills ClientsGlobalId and GetUserGuid fills UsersGlobalId.
			User user = new User
			{
				FirstName = firstName,
				LastName = lastName,
				LoginName = loginName,
				ProfileImagePath = profileImagePath,
				Username = username,
				Password = password,
				UserPin = userPin,
				IsMobileAdmin = isMobileAdmin,
				UsersGlobalId = userGuid,
				ClientName = clientName,
				ClientsGlobalId = clientGuid,
				IsSsoClient = isSsoClient,
				DivisionName = divisionName,
				DivisionsGlobalId = divisionGuid,
				DivisionSchedulingType = divisionSchedulingType,
				DomainName = domainName,
				DomainsGlobalId = domainGuid,
				EmployeeGlobalId = employeeGuid,
				EmployeePersonalGlobalId = employeePersonalGuid,
				CanPunchIn = canPunchIn,
				IsMobilePendingPunchAllowed = isMobilePendingPunchAllowed
			};
			return user;
		}

		/// <summary>
		/// The writes are not grouped into one transaction. If one of them throws, the properties
		/// written before it stay stored and the rest keep their old values. A null value throws on
		/// the first line, before anything is written.
		/// </summary>
		public void Set(User value)
		{
			preferencesWriter.SetUserGuid(value.UsersGlobalId);
			preferencesWriter.SetLoginName(value.LoginName);
			preferencesWriter.SetUsername(value.Username);
			// The secure write runs on the thread pool and is waited for, so the password is stored
			// when Set returns, and a failure here reaches the caller.
			Task.Run(() => preferencesWriter.SetPasswordAsync(value.Password)).GetAwaiter().GetResult();
			preferencesWriter.SetUserPin(value.UserPin);
			preferencesWriter.SetIsMobileAdmin(value.IsMobileAdmin);
			preferencesWriter.SetFirstName(value.FirstName);
			preferencesWriter.SetLastName(value.LastName);
			preferencesWriter.SetProfileImagePath(value.ProfileImagePath);
			// For client, domain and division, the name is written before the Guid, which is the
			// reverse of Get's read order. Each is a separate key, so either order stores the same
			// result.
			preferencesWriter.SetClientName(value.ClientName);
			preferencesWriter.SetClientGuid(value.ClientsGlobalId);
			preferencesWriter.SetIsSsoClient(value.IsSsoClient);
			preferencesWriter.SetDomainName(value.DomainName);
			preferencesWriter.SetDomainGuid(value.DomainsGlobalId);
			preferencesWriter.SetDivisionName(value.DivisionName);
			preferencesWriter.SetDivisionGuid(value.DivisionsGlobalId);
			preferencesWriter.SetDivisionSchedulingType(value.DivisionSchedulingType);
			preferencesWriter.SetEmployeeGuid(value.EmployeeGlobalId);
			preferencesWriter.SetEmployeePersonalGuid(value.EmployeePersonalGlobalId);
			preferencesWriter.SetCanPunchIn(value.CanPunchIn);
			preferencesWriter.SetIsMobilePendingPunchAllowed(value.IsMobilePendingPunchAllowed);
		}

		/// <summary>
		/// Each entry is deleted in turn and no result is used, so a failed delete goes unreported
		/// unless it throws. If one throws, the later deletes do not run.
		/// </summary>
		public void Remove()
		{
			preferencesDeleter.DeleteUserGuid();
			preferencesDeleter.DeleteLoginName();
			preferencesDeleter.DeleteUsername();
			preferencesDeleter.DeletePassword();
			preferencesDeleter.DeleteUserPin();
			preferencesDeleter.DeleteIsMobileAdmin();
			preferencesDeleter.DeleteFirstName();
			preferencesDeleter.DeleteLastName();
			preferencesDeleter.DeleteProfileImagePath();
			preferencesDeleter.DeleteClientName();
			preferencesDeleter.DeleteClientGuid();
			preferencesDeleter.DeleteIsSsoClient();
			preferencesDeleter.DeleteDomainName();
			preferencesDeleter.DeleteDomainGuid();
			preferencesDeleter.DeleteDivisionName();
			preferencesDeleter.DeleteDivisionGuid();
			preferencesDeleter.DeleteDivisionSchedulingType();
			preferencesDeleter.DeleteEmployeeGuid();
			preferencesDeleter.DeleteEmployeePersonalGuid();
			preferencesDeleter.DeleteCanPunchIn();
			preferencesDeleter.DeleteIsMobilePendingPunchAllowed();
		}
	}
}
