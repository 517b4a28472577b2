/*
 * Resumes an interrupted registration by mapping the saved progress preferences to the view for
 * the first incomplete step. It returns null when no registration is in progress. Otherwise it
 * checks each stored item in a fixed order, returns the view for the first one missing, and ends
 * at the finalize view once all are present. New portal users pass through password creation, a
 * security question and the terms; existing portal users only confirm their password.
 */
using System.Threading.Tasks;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.DataAccessLayer.Preferences;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
    public class InitialRegistrationViewRetriever : IInitialRegistrationViewRetriever
    {
        private readonly ILogger _logger;
        private readonly IRegistrationProgressPreferencesReaderService _registrationProgressPreferencesReaderService;

        public InitialRegistrationViewRetriever(ILogger logger,
            IRegistrationProgressPreferencesReaderService registrationProgressPreferencesReaderService)
        {
            _logger = logger;
            _registrationProgressPreferencesReaderService = registrationProgressPreferencesReaderService;
        }

        public async Task<NavigationRequest> GetInitialRegistrationViewAsync()
        {
            bool isRegistering = _registrationProgressPreferencesReaderService.GetIsRegistering();

            if (!isRegistering) return null;

            bool hasEmailAddress = _registrationProgressPreferencesReaderService.CheckHasEmailAddressKey();

            // A missing email and a missing client both lead back to the verification view, which
            // is where both are gathered.
            if (!hasEmailAddress) return new NavigationRequest("RegistrationVerificationViewModel");

            // The client counts as chosen only when both its guid and its name are stored; either
            // one alone sends the user back to verification.
            bool hasClient = _registrationProgressPreferencesReaderService.CheckHasSelectedClientGuidKey()
                             && _registrationProgressPreferencesReaderService.CheckHasSelectedClientNameKey();

            if (!hasClient) return new NavigationRequest("RegistrationVerificationViewModel");

            bool hasSelfServiceRegistrationGuid =
                _registrationProgressPreferencesReaderService.CheckHasSelfServiceRegistrationGuidKey();

            if (!hasSelfServiceRegistrationGuid) return new NavigationRequest("RegistrationCodeViewModel");

            bool isExistingPortalUser = _registrationProgressPreferencesReaderService.GetIsExistingPortalUser();

            if (!isExistingPortalUser)
            {
                bool hasPassword = await _registrationProgressPreferencesReaderService.CheckHasPasswordKeyAsync();

                if (!hasPassword) return new NavigationRequest("RegistrationCreatePasswordViewModel");

                bool hasSelectedSecurityQuestionKey =
                    _registrationProgressPreferencesReaderService.CheckHasSelectedSecurityQuestionKey();
                // The answer check runs only when a question key exists. For example, a stored
                // question without an answer gives false, and so does no question at all, so
                // either case reopens the create security question view.
                bool hasSecurityQuestion = false;

                if (hasSelectedSecurityQuestionKey)
                    hasSecurityQuestion = await _registrationProgressPreferencesReaderService
                        .CheckHasSelectedSecurityQuestionAnswerKeyAsync();

                if (!hasSecurityQuestion)
                    return new NavigationRequest("RegistrationCreateSecurityQuestionViewModel");

                bool isTermsAndConditionsAccepted =
                    _registrationProgressPreferencesReaderService.GetIsTermsAndConditionsAccepted();

                if (!isTermsAndConditionsAccepted) return new NavigationRequest("RegistrationTermsAndConditionsViewModel");
            }
            else
            {
                // Existing portal users confirm a password rather than create one, so the security
                // question and terms steps are skipped for them.
                bool hasPassword = await _registrationProgressPreferencesReaderService.CheckHasPasswordKeyAsync();

                if (!hasPassword) return new NavigationRequest("RegistrationConfirmPasswordViewModel");
            }

            // Reached only when every check for the user's branch passes.
            return new NavigationRequest("RegistrationFinalizeViewModel");
        }
    }
}
