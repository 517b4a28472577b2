/*
 * Clears the user's entries one key at a time: twenty of them from the plain preferences store
 * with RemoveKeyIfExists, and the password from the secure store with ClearKey. These keys are
 * single-argument names with no scope, unlike the registration-progress entries, which are
 * addressed under "RegistrationProgress".
 */
using Lorvavan.Mobile.Bcl.Xamarin.Preferences;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public class UserPreferencesDeleterService : IUserPreferencesDeleterService
    {

        private readonly IPreferencesWriter preferencesWriter;
        private readonly ISecurePreferencesWriter securePreferencesWriter;

        public UserPreferencesDeleterService(IPreferencesWriter pw, ISecurePreferencesWriter spw)
        {
            preferencesWriter = pw;
            securePreferencesWriter = spw;
        }

        /// <summary>
        /// Several Guid keys differ from the method names: "UsersGlobalId", "ClientsGlobalId",
        /// "DomainsGlobalId", "DivisionsGlobalId" and "EmployeeGlobalId". These strings must match
        /// those in UserPreferencesReaderService exactly, or the delete leaves the stored entry
        /// behind.
        /// </summary>
        public void DeleteUserGuid()
        {
            preferencesWriter.RemoveKeyIfExists("UsersGlobalId");
        }
        public void DeleteLoginName()
        {
            preferencesWriter.RemoveKeyIfExists("LoginName");
        }
        public void DeleteUsername()
        {
            preferencesWriter.RemoveKeyIfExists("Username");
        }
        /// <summary>
        /// The password is the only user entry in the secure store, so it goes through the secure
        /// writer. Its single-argument key is the one that
        /// UserPreferencesReaderService.GetPasswordAsync reads.
        /// </summary>
        public void DeletePassword()
        {
            securePreferencesWriter.ClearKey("Password");
        }
        public void DeleteUserPin()
        {
            preferencesWriter.RemoveKeyIfExists("UserPin");
        }
        public void DeleteIsMobileAdmin()
        {
            preferencesWriter.RemoveKeyIfExists("IsMobileAdmin");
        }
        public void DeleteFirstName()
        {
            preferencesWriter.RemoveKeyIfExists("FirstName");
        }
        public void DeleteLastName()
        {
            preferencesWriter.RemoveKeyIfExists("LastName");
        }
        public void DeleteProfileImagePath()
        {
            preferencesWriter.RemoveKeyIfExists("ProfileImagePath");
        }
        public void DeleteClientName()
        {
            preferencesWriter.RemoveKeyIfExists("ClientName");
        }
        public void DeleteClientGuid()
        {
            preferencesWriter.RemoveKeyIfExists("ClientsGlobalId");
        }
        /// <summary>
        /// Removing this key, rather than writing false, is what makes the reader's
        /// CheckHasIsSsoClientKey report the key as absent.
        /// </summary>
        public void DeleteIsSsoClient()
        {
            preferencesWriter.RemoveKeyIfExists("IsSsoClient");
        }
        public void DeleteDomainName()
        {
            preferencesWriter.RemoveKeyIfExists("DomainName");
        }
        public void DeleteDomainGuid()
        {
            preferencesWriter.RemoveKeyIfExists("DomainsGlobalId");
        }
        public void DeleteDivisionName()
        {
            preferencesWriter.RemoveKeyIfExists("DivisionName");
        }
        public void DeleteDivisionGuid()
        {
            preferencesWriter.RemoveKeyIfExists("DivisionsGlobalId");
        }
        public void DeleteDivisionSchedulingType()
        {
            preferencesWriter.RemoveKeyIfExists("DivisionSchedulingType");
        }
        public void DeleteEmployeeGuid()
        {
            preferencesWriter.RemoveKeyIfExists("EmployeeGlobalId");
        }
        public void DeleteEmployeePersonalGuid()
        {
            preferencesWriter.RemoveKeyIfExists("EmployeePersonalGlobalId");
        }
        public void DeleteCanPunchIn()
        {
            preferencesWriter.RemoveKeyIfExists("CanPunchIn");
        }

        public void DeleteIsMobilePendingPunchAllowed()
        {
            preferencesWriter.RemoveKeyIfExists("IsMobilePendingPunchAllowed");
        }
    }
}
