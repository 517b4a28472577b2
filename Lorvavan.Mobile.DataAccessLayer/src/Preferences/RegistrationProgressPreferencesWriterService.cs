/*
 * Writes each registration-progress entry under the "RegistrationProgress" scope. Strings, flags
 * and Guids go to the plain store through typed SetKey calls. The password and the security
 * question answer go to the secure store, and those setters return the store's task to the caller.
 * The secure setters replace null with an empty string before storing, which the reader's presence
 * checks then treat as absent; the plain setters pass null strings through unchanged.
 */
using System;
using System.Threading.Tasks;
using Lorvavan.Mobile.Bcl.Xamarin.Preferences;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public class RegistrationProgressPreferencesWriterService : IRegistrationProgressPreferencesWriterService
    {

        private readonly IPreferencesWriter _preferencesWriter;
        private readonly ISecurePreferencesWriter _securePreferencesWriter;

        public RegistrationProgressPreferencesWriterService(IPreferencesWriter preferencesWriter, ISecurePreferencesWriter securePreferencesWriter)
        {
            _preferencesWriter = preferencesWriter;
            _securePreferencesWriter = securePreferencesWriter;
        }

        public void SetEmailAddress(string emailAddress)
        {
            _preferencesWriter.SetKey("RegistrationProgress", "EmailAddress", emailAddress);
        }

        public void SetIsAppActivated(bool isAppActivated)
        {
            _preferencesWriter.SetKey("RegistrationProgress", "IsAppActivated", isAppActivated);
        }

        public void SetIsExistingPortalUser(bool isExistingPortalUser)
        {
            _preferencesWriter.SetKey("RegistrationProgress", "IsExistingPortalUser", isExistingPortalUser);
        }

        public void SetIsRegistering(bool isRegistering)
        {
            _preferencesWriter.SetKey("RegistrationProgress", "IsRegistering", isRegistering);
        }

        public void SetIsTermsAndConditionsAccepted(bool isTermsAndConditionsAccepted)
        {
            _preferencesWriter.SetKey("RegistrationProgress", "IsTermsAndConditionsAccepted", isTermsAndConditionsAccepted);
        }


        public Task SetPasswordAsync(string? password)
        {
            // Null becomes "" before the secure store sees it. The method returns the secure
            // write's task without awaiting it, so the caller decides whether to await it or block
            // on it.
            password ??= string.Empty;

            return _securePreferencesWriter.SetKeyAsync("RegistrationProgress", "Password",
                password);

        }

        /// <summary>
        /// The Guid is passed as a Guid, matching the reader's GetKeyValueOrDefault&lt;Guid&gt; for
        /// the same key. Guid.Empty can be written here and then reads as absent in
        /// CheckHasSelectedClientGuidKey.
        /// </summary>
        public void SetSelectedClientGuid(Guid selectedClientGuid)
        {
            _preferencesWriter.SetKey("RegistrationProgress", "SelectedClientGuid", selectedClientGuid);
        }

        public void SetSelectedClientName(string selectedClientName)
        {
            _preferencesWriter.SetKey("RegistrationProgress", "SelectedClientName", selectedClientName);
        }

        public void SetSelectedSecurityQuestion(string selectedSecurityQuestion)
        {
            _preferencesWriter.SetKey("RegistrationProgress", "SelectedSecurityQuestion", selectedSecurityQuestion);
        }

        public Task SetSelectedSecurityQuestionAnswerAsync(string? selectedSecurityQuestionAnswer)
        {
            // Applies the same null-to-empty rule as the password.
            selectedSecurityQuestionAnswer ??= string.Empty;

            return _securePreferencesWriter.SetKeyAsync("RegistrationProgress", "SelectedSecurityQuestionAnswer",
                selectedSecurityQuestionAnswer);
        }


        public void SetSelfServiceRegistrationGuid(Guid selfServiceRegistrationGuid)
        {
            _preferencesWriter.SetKey("RegistrationProgress", "SelfServiceRegistrationGuid", selfServiceRegistrationGuid);
        }
    }
}
