/*
 * Declares one setter for each of the eleven registration-progress values that the reader and
 * deleter also cover.
 */
using System;
using System.Threading.Tasks;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public interface IRegistrationProgressPreferencesWriterService
    {
        void SetEmailAddress(
            string emailAddress);

        void SetIsAppActivated(
            bool isAppActivated);

        void SetIsExistingPortalUser(
            bool isExistingPortalUser);

        void SetIsRegistering(
            bool isRegistering);

        void SetIsTermsAndConditionsAccepted(
            bool isTermsAndConditionsAccepted);

        /// <summary>
        /// The password and security question answer setters are the only ones returning a Task.
        /// Callers await them to know the write has finished.
        /// </summary>
        Task SetPasswordAsync(
            string password);

        void SetSelectedClientGuid(
            Guid selectedClientGuid);

        void SetSelectedClientName(
            string selectedClientName);

        void SetSelectedSecurityQuestion(
            string selectedSecurityQuestion);

        Task SetSelectedSecurityQuestionAnswerAsync(
            string selectedSecurityQuestionAnswer);

        void SetSelfServiceRegistrationGuid(
            Guid selfServiceRegistrationGuid);
    }
}
