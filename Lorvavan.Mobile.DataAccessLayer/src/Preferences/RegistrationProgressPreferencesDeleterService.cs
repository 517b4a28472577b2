/*
 * Clears each registration-progress entry separately, each one addressed under the
 * "RegistrationProgress" first argument. Most entries sit in the plain store and are removed with
 * RemoveKeyIfExists. The password and the security question answer live in the secure store and
 * are cleared with ClearKey instead. To wipe the whole record a caller has to call every method,
 * as RegistrationProgressPreferencesService.Remove does.
 */
using Lorvavan.Mobile.Bcl.Xamarin.Preferences;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public class RegistrationProgressPreferencesDeleterService : IRegistrationProgressPreferencesDeleterService
    {

        private readonly IPreferencesWriter _preferencesWriter;
        private readonly ISecurePreferencesWriter _securePreferencesWriter;

        public RegistrationProgressPreferencesDeleterService(IPreferencesWriter preferencesWriter, ISecurePreferencesWriter securePreferencesWriter)
        {
            _preferencesWriter = preferencesWriter;
            _securePreferencesWriter = securePreferencesWriter;
        }

        public void DeleteEmailAddress()
        {
            _preferencesWriter.RemoveKeyIfExists("RegistrationProgress", "EmailAddress");
        }

        public void DeleteIsAppActivated()
        {
            _preferencesWriter.RemoveKeyIfExists("RegistrationProgress", "IsAppActivated");
        }

        public void DeleteIsExistingPortalUser()
        {
            _preferencesWriter.RemoveKeyIfExists("RegistrationProgress",
                "IsExistingPortalUser");
        }

        public void DeleteIsRegistering()
        {
            _preferencesWriter.RemoveKeyIfExists("RegistrationProgress", "IsRegistering");
        }

        public void DeleteIsTermsAndConditionsAccepted()
        {
            _preferencesWriter.RemoveKeyIfExists("RegistrationProgress", "IsTermsAndConditionsAccepted");
        }

        public void DeletePassword()
        {
            // The password is written by the secure writer, so it is cleared through the secure
            // writer, using the same scope and key that the secure reader queries.
            _securePreferencesWriter.ClearKey("RegistrationProgress", "Password");
        }

        public void DeleteSelectedClientGuid()
        {
            _preferencesWriter.RemoveKeyIfExists("RegistrationProgress", "SelectedClientGuid");
        }

        public void DeleteSelectedClientName()
        {
            _preferencesWriter.RemoveKeyIfExists("RegistrationProgress",
                "SelectedClientName");
        }

        public void DeleteSelectedSecurityQuestion()
        {
            _preferencesWriter.RemoveKeyIfExists("RegistrationProgress", "SelectedSecurityQuestion");
        }

        public void DeleteSelectedSecurityQuestionAnswer()
        {
            // Like the password, the answer is cleared in the secure store and not through the
            // plain writer.
            _securePreferencesWriter.ClearKey("RegistrationProgress", "SelectedSecurityQuestionAnswer");
        }

        public void DeleteSelfServiceRegistrationGuid()
        {
            _preferencesWriter.RemoveKeyIfExists("RegistrationProgress",
                "SelfServiceRegistrationGuid");
        }
    }
}
