/*
 * Declares reads of the same eleven registration-progress values. Every Get is paired with a
 * CheckHas member, so a caller can test whether a value is stored before reading it.
 */
using System;
using System.Threading.Tasks;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public interface IRegistrationProgressPreferencesReaderService
    {
        bool CheckHasEmailAddressKey();

        string GetEmailAddress();

        bool CheckHasIsAppActivatedKey();

        bool GetIsAppActivated();

        bool CheckHasIsExistingPortalUserKey();

        bool GetIsExistingPortalUser();

        bool CheckHasIsRegisteringKey();

        bool GetIsRegistering();

        bool CheckHasIsTermsAndConditionsAccepted();

        bool GetIsTermsAndConditionsAccepted();

        /// <summary>
        /// The password and the security question answer are the only values read through a Task.
        /// Their presence checks are asynchronous too, and every other member returns
        /// synchronously.
        /// </summary>
        Task<bool> CheckHasPasswordKeyAsync();

        Task<string> GetPasswordAsync();

        bool CheckHasSelectedClientGuidKey();

        Guid GetSelectedClientGuid();

        bool CheckHasSelectedClientNameKey();

        string GetSelectedClientName();

        bool CheckHasSelectedSecurityQuestionKey();

        string GetSelectedSecurityQuestion();

        Task<bool> CheckHasSelectedSecurityQuestionAnswerKeyAsync();

        Task<string> GetSelectedSecurityQuestionAnswerAsync();
        
        bool CheckHasSelfServiceRegistrationGuidKey();

        Guid GetSelfServiceRegistrationGuid();
    }
}
