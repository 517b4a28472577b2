/*
 * Declares one delete for each of eleven registration-progress values: email address, the
 * activation, existing-user, registering and terms-accepted flags, password, selected client Guid
 * and name, security question and answer, and self-service registration Guid.
 */
namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public interface IRegistrationProgressPreferencesDeleterService
    {
        void DeleteEmailAddress();

        void DeleteIsAppActivated();

        void DeleteIsExistingPortalUser();

        void DeleteIsRegistering();

        void DeleteIsTermsAndConditionsAccepted();

        void DeletePassword();

        void DeleteSelectedClientGuid();

        void DeleteSelectedClientName();

        void DeleteSelectedSecurityQuestion();

        void DeleteSelectedSecurityQuestionAnswer();

        void DeleteSelfServiceRegistrationGuid();
    }
}
