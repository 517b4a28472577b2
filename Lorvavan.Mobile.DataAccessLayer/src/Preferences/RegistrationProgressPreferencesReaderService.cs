/*
 * Reads each registration-progress entry under the "RegistrationProgress" scope and pairs most
 * entries with a CheckHas method that tells whether the entry is usable. Plain entries are read
 * synchronously from the plain store; the password and the security question answer come from the
 * secure store and are read asynchronously. The presence checks follow one of two rules. For
 * boolean flags only the key's existence counts. For strings and Guids the key must exist and the
 * value must be non-empty or not Guid.Empty, so a blank stored value reads as absent.
 */
using System;
using System.Threading.Tasks;
using Lorvavan.Mobile.Bcl.Xamarin.Preferences;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public class RegistrationProgressPreferencesReaderService : IRegistrationProgressPreferencesReaderService
    {

        private readonly IPreferencesReader _preferencesReader;
        private readonly ISecurePreferencesReader _securePreferencesReader;

        public RegistrationProgressPreferencesReaderService(IPreferencesReader preferencesReader, ISecurePreferencesReader securePreferencesReader)
        {
            _preferencesReader = preferencesReader;
            _securePreferencesReader = securePreferencesReader;
        }

        /// <summary>
        /// The short-circuit &amp;&amp; reads the value only when the key exists; a key that holds
        /// "" or null still yields false.
        /// </summary>
        public bool CheckHasEmailAddressKey()
        {
            bool hasEmailAddressKey = _preferencesReader.ContainsKey("RegistrationProgress", "EmailAddress")
                && !string.IsNullOrEmpty(GetEmailAddress());

            return hasEmailAddressKey;
        }

        public string GetEmailAddress()
        {
            string emailAddress = _preferencesReader.GetKeyValueOrDefault<string>("RegistrationProgress",
                "EmailAddress");

            return emailAddress;
        }

        /// <summary>
        /// Only the key's presence is tested, so a stored false still gives true here; callers read
        /// the flag itself with GetIsAppActivated.
        /// </summary>
        public bool CheckHasIsAppActivatedKey()
        {
            bool hasIsAppActivatedKey = _preferencesReader.ContainsKey("RegistrationProgress", "IsAppActivated");

            return hasIsAppActivatedKey;
        }

        public bool GetIsAppActivated()
        {
            bool isAppActivated = _preferencesReader.GetKeyValueOrDefault<bool>("RegistrationProgress",
                "IsAppActivated");

            return isAppActivated;
        }

        public bool CheckHasIsExistingPortalUserKey()
        {
            bool hasIsExistingPortalUserKey = _preferencesReader.ContainsKey("RegistrationProgress",
                "IsExistingPortalUser");

            return hasIsExistingPortalUserKey;
        }

        public bool GetIsExistingPortalUser()
        {
            bool isExistingPortalUser = _preferencesReader.GetKeyValueOrDefault<bool>("RegistrationProgress",
                "IsExistingPortalUser");

            return isExistingPortalUser;
        }

        public bool CheckHasIsRegisteringKey()
        {
            bool hasIsRegistering = _preferencesReader.ContainsKey("RegistrationProgress", "IsRegistering");

            return hasIsRegistering;
        }

        public bool GetIsRegistering()
        {
            bool isRegistering = _preferencesReader.GetKeyValueOrDefault<bool>("RegistrationProgress",
                "IsRegistering");

            return isRegistering;
        }

        /// <summary>
        /// This method has no Key suffix, but it follows the same presence-only rule as the other
        /// boolean checks.
        /// </summary>
        public bool CheckHasIsTermsAndConditionsAccepted()
        {
            bool hasIsTermsAndConditionsAccepted = _preferencesReader.ContainsKey("RegistrationProgress",
                "IsTermsAndConditionsAccepted");

            return hasIsTermsAndConditionsAccepted;
        }

        public bool GetIsTermsAndConditionsAccepted()
        {
            bool isTermsAndConditionsAccepted = _preferencesReader.GetKeyValueOrDefault<bool>("RegistrationProgress",
                "IsTermsAndConditionsAccepted");

            return isTermsAndConditionsAccepted;
        }

        /// <summary>
        /// The secure store is queried twice: first for the key, then, only if the key exists, for
        /// the value. The writer stores a null password as "", so a password set to null reads here
        /// as no password.
        /// </summary>
        public async Task<bool> CheckHasPasswordKeyAsync()
        {
            bool hasPasswordKey = await _securePreferencesReader.ContainsKeyAsync("RegistrationProgress",
                "Password");
            if (hasPasswordKey)
                hasPasswordKey = !string.IsNullOrEmpty(await GetPasswordAsync());

            return hasPasswordKey;
        }

        /// <summary>
        /// Hands the secure reader's task straight back without awaiting it. Callers either await
        /// it, as CheckHasPasswordKeyAsync does, or block on Result, as
        /// RegistrationProgressPreferencesService.Get does.
        /// </summary>
        public Task<string> GetPasswordAsync()
        {
            Task<string> task = _securePreferencesReader.GetKeyAsync("RegistrationProgress",
                "Password");
            return task;
        }

        /// <summary>
        /// A key that exists but holds Guid.Empty is treated as if no client had been selected.
        /// </summary>
        public bool CheckHasSelectedClientGuidKey()
        {
            bool hasSelectedClientGuidKey = _preferencesReader.ContainsKey("RegistrationProgress", "SelectedClientGuid")
                && GetSelectedClientGuid() != Guid.Empty;

            return hasSelectedClientGuidKey;
        }

        public Guid GetSelectedClientGuid()
        {
            Guid selectedClientGuid = _preferencesReader.GetKeyValueOrDefault<Guid>("RegistrationProgress",
                "SelectedClientGuid");

            return selectedClientGuid;
        }

        public bool CheckHasSelectedClientNameKey()
        {
            bool hasSelectedClientNameKey = _preferencesReader.ContainsKey("RegistrationProgress", "SelectedClientName")
                && !string.IsNullOrEmpty(GetSelectedClientName());

            return hasSelectedClientNameKey;
        }

        public string GetSelectedClientName()
        {
            string selectedClientName = _preferencesReader.GetKeyValueOrDefault<string>("RegistrationProgress",
                "SelectedClientName");

            return selectedClientName;
        }

        public bool CheckHasSelectedSecurityQuestionKey()
        {
            bool hasSecurityQuestionKey = _preferencesReader.ContainsKey("RegistrationProgress", "SelectedSecurityQuestion")
                && !string.IsNullOrEmpty(GetSelectedSecurityQuestion());

            return hasSecurityQuestionKey;
        }

        public string GetSelectedSecurityQuestion()
        {
            string selectedSecurityQuestion = _preferencesReader.GetKeyValueOrDefault<string>("RegistrationProgress",
                "SelectedSecurityQuestion");

            return selectedSecurityQuestion;
        }

        /// <summary>
        /// Uses the same two-step secure check as the password: the key must exist, then the value
        /// must be non-empty. An answer written as null is stored as "" and so reads as absent.
        /// </summary>
        public async Task<bool> CheckHasSelectedSecurityQuestionAnswerKeyAsync()
        {
            bool hasSecurityQuestionAnswer = await _securePreferencesReader.ContainsKeyAsync("RegistrationProgress",
                "SelectedSecurityQuestionAnswer");
            if (hasSecurityQuestionAnswer)
                hasSecurityQuestionAnswer = !string.IsNullOrEmpty(await GetSelectedSecurityQuestionAnswerAsync());

            return hasSecurityQuestionAnswer;
        }

        public Task<string> GetSelectedSecurityQuestionAnswerAsync()
        {
            Task<string> task = _securePreferencesReader.GetKeyAsync("RegistrationProgress",
                "SelectedSecurityQuestionAnswer");
            return task;
        }


        /// <summary>
        /// Follows the same rule as the selected client: the key must exist and must hold a Guid
        /// other than Guid.Empty.
        /// </summary>
        public bool CheckHasSelfServiceRegistrationGuidKey()
        {
            bool hasSelfServiceRegistrationGuidKey = _preferencesReader.ContainsKey("RegistrationProgress", "SelfServiceRegistrationGuid")
                && GetSelfServiceRegistrationGuid() != Guid.Empty;

            return hasSelfServiceRegistrationGuidKey;
        }

        public Guid GetSelfServiceRegistrationGuid()
        {
            Guid selfServiceRegistrationGuid = _preferencesReader.GetKeyValueOrDefault<Guid>("RegistrationProgress",
                "SelfServiceRegistrationGuid");

            return selfServiceRegistrationGuid;
        }
    }
}
