using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.ApiParameters;
using Lorvavan.Common.Mobile.Models.ApiResponses;
using Lorvavan.Mobile.Models.Mappers;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    /// <summary>
    /// Wrapper for the UserRegistration controller. Calls that carry a body serialize parameter
    /// objects through the injected JSON mappers, while the rest send values in the query string.
    /// </summary>
    public class UserRegistrationApiService : IUserRegistrationApiService
    {
        private const string CONTROLLER_NAME = "UserRegistration";

        private readonly IJsonMapper<CredentialsLoginParameters> _credentialsLoginParametersMapper;
        private readonly IJsonMapper<FinalizeUserRegistrationParameters> _finalizeUserRegistrationParametersMapper;
        private readonly IJsonMapper<UserRegistrationVerificationParameters> _userRegistrationVerificationParametersMapper;
        private readonly ILorvavanRestClient _restClient;

        public UserRegistrationApiService(IJsonMapper<CredentialsLoginParameters> credentialsLoginParametersMapper, IJsonMapper<FinalizeUserRegistrationParameters> finalizeUserRegistrationParametersMapper, IJsonMapper<UserRegistrationVerificationParameters> userRegistrationVerificationParametersMapper, ILorvavanRestClient restClient)
        {
            _credentialsLoginParametersMapper = credentialsLoginParametersMapper;
            _finalizeUserRegistrationParametersMapper = finalizeUserRegistrationParametersMapper;
            _userRegistrationVerificationParametersMapper = userRegistrationVerificationParametersMapper;
            _restClient = restClient;
        }

        /// <summary>
        /// Uses the UserRegistration endpoint VerifyEmailAddress action and returns a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <param name="emailAddress">A string representation of the email address used to verify.</param>
        /// <returns>Returns a <strong>UserRegistrationVerificationResponse</strong> stating if the email address was successfully verified or not.</returns>
        public async Task<CommonResponse<UserRegistrationVerificationResponse>> VerifyEmailAddressAsync(string emailAddress)
        {
            var urvp = new UserRegistrationVerificationParameters { EmailAddress = emailAddress };

            // The email travels in a JSON body, so unlike the query-string calls below it is not
            // URL-encoded.
            var urvpJson = _userRegistrationVerificationParametersMapper.Serialize(urvp);
            var url = $"/UserRegistration/VerifyEmailAddress";
            var responseWithObject = await _restClient.PostAsync(url, urvpJson);
            return responseWithObject.ConvertFromObject<UserRegistrationVerificationResponse>();
        }

        /// <summary>
        /// Uses the UserRegistration endpoint SendVerificationEmail action and returns a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <param name="emailAddress">A string representation of the email address that the verification email will be sent to.</param>
        /// <param name="clientGuid">A <see langword="Guid"/> that represents the Client Id being used.</param>
        /// <returns>Returns a <strong>string</strong> representation of the current API version.  This to be considered a success if HttpStatusCode.OK is returned.</returns>
        public async Task<CommonResponse<string>> SendVerificationEmailAsync(string emailAddress, Guid clientGuid)
        {
            // The email must be URL-encoded because it can contain '+', '&' or '@'. A raw '+'
            // would be read as a space and a raw '&' would cut off clientGuid.
            emailAddress = HttpUtility.UrlEncode(emailAddress);
            var url = $"/{CONTROLLER_NAME}/SendVerificationEmail?emailAddress={emailAddress}&clientGuid={clientGuid}";
            var responseWithObject = await _restClient.PostAsync(url);
            return responseWithObject.ConvertFromObject<string>();
        }

        /// <summary>
        /// Uses the UserRegistration endpoint VerifyRegistrationCode and returns a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <param name="emailAddress">A string representation of the email address linked to the Start Registration.</param>
        /// <param name="code">The registration code that was generated from the Start Registration.</param>
        /// <returns>Returns a <see cref="UserRegistrationCodeVerificationResponse"/> if this has been a success.</returns>
        public async Task<CommonResponse<UserRegistrationCodeVerificationResponse>> VerifyRegistrationCodeAsync(string emailAddress, string code)
        {
            // Both the email and the user-entered code are encoded before concatenation, since
            // either could contain characters that break the query string.
            emailAddress = HttpUtility.UrlEncode(emailAddress);
            code = HttpUtility.UrlEncode(code);

            // Built by concatenation rather than interpolation, and the leading $ has nothing to
            // fill, so the encoded values are inserted exactly as produced above.
            var url = $"/UserRegistration/VerifyRegistrationCode?emailAddress=" + emailAddress + "&code=" + code;
            var responseWithObject = await _restClient.GetAsync(url);
            return responseWithObject.ConvertFromObject<UserRegistrationCodeVerificationResponse>();
        }

        /// <summary>
        /// Uses the UserRegistration endpoint GetSecurityQuestions and returns a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <returns>Returns a List of the available security questions in CMS.</returns>
        public async Task<CommonResponse<List<string>>> GetSecurityQuestionsAsync()
        {
            var url = $"/UserRegistration/GetSecurityQuestions";
            var responseWithObject = await _restClient.GetAsync(url);
            return responseWithObject.ConvertFromObject<List<string>>();
        }

        /// <summary>
        /// Uses the UserRegistration endpoint GetTermsAndConditionsText and returns a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <returns>Returns a <see langword="string"/> representation of the Terms and Conditions text.</returns>
        public async Task<CommonResponse<string>> GetTermsAndConditionsTextAsync()
        {
            var url = $"/UserRegistration/GetTermsAndConditionsText";
            var responseWithObject = await _restClient.GetAsync(url);
            return responseWithObject.ConvertFromObject<string>();
        }

        /// <summary>
        /// Uses the UserRegistration endpoint GetTermsAndConditionsPdf and returns the raw PDF data.
        /// </summary>
        /// <returns>Returns a <strong>byte[]</strong> of Terms and Conditions PDF.</returns>
        public async Task<byte[]> GetTermsAndConditionsPdfAsync()
        {
            var url = $"/UserRegistration/GetTermsAndConditionsPdf";
            // Raw bytes with no CommonResponse wrapper, as with the pay statement PDF.
            return await _restClient.GetByteArrayAsync(url);
        }

        /// <summary>
        /// Uses the UserRegistration endpoint VerifyUserPassword and returns a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <param name="emailAddress">A string representation of the verified email address.</param>
        /// <param name="password">A string representation of the password.</param>
        /// <returns>Returns a <strong>boolean</strong> representation on if the password is the subscribed email address is valid.</returns>
        /// <remarks>
        /// <para>There is an issue with this request.  For obscure reasons there is currently a client <see cref="Guid"/> and a division <see cref="Guid"/> that must be passed in with the request.  Even
        /// though it is not needed to verify a user's credentials.  To mitigate this <strong>Guid.Empty</strong> is always sent in this request.</para>
        /// </remarks>
        public async Task<CommonResponse<bool>> VerifyUserPasswordAsync(string emailAddress, string password)
        {
            // ClientGuid and DivisionGuid are always Guid.Empty here; only the email, sent as
            // Username, and the password identify the user.
            var clp = new CredentialsLoginParameters { ClientGuid = Guid.Empty, DivisionGuid = Guid.Empty, Password = password, Username = emailAddress };

            // The password goes in the JSON body rather than the URL, so it never appears in the
            // query string.
            var clpJson = _credentialsLoginParametersMapper.Serialize(clp);
            var url = $"/UserRegistration/VerifyUserPassword";
            var responseWithObject = await _restClient.PostAsync(url, clpJson);
            return responseWithObject.ConvertFromObject<bool>();
        }

        /// <summary>
        /// Uses the UserRegistration endpoint FinalizeNewUserRegistration and returns a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <param name="ssrGuid">A <see langword="Guid"/> of the Self Service Registration Id being used.</param>
        /// <param name="password">A string representation of the password.</param>
        /// <param name="securityQuestion">A string representation of the security question.</param>
        /// <param name="securityQuestionAnswer">A string representation of the security answer.</param>
        /// <returns>Returns a <strong>string</strong> representation of the JWT if registration was successful.</returns>
        public async Task<CommonResponse<string>> FinalizeNewUserRegistrationAsync(Guid ssrGuid, string password, string securityQuestion, string securityQuestionAnswer)
        {
            // New users supply a security question and answer along with the password. The result
            // is the token string returned by the server.
            var furp = new FinalizeUserRegistrationParameters
            {
                SecurityAnswer = securityQuestionAnswer,
                Password = password,
                SecurityQuestion = securityQuestion,
                SelfServiceRegistrationGuid = ssrGuid
            };

            var furpJson = _finalizeUserRegistrationParametersMapper.Serialize(furp);
            var url = $"/UserRegistration/FinalizeNewUserRegistration";
            var responseWithObject = await _restClient.PostAsync(url, furpJson);
            return responseWithObject.ConvertFromObject<string>();
        }

        /// <summary>
        /// Uses the UserRegistration endpoint FinalizeExistingUserRegistration and returns a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <param name="ssrGuid">A <see langword="Guid"/> of the Self Service Registration Id being used.</param>
        /// <param name="password">A string representation of the password.</param>
        /// <returns>Returns a <strong>boolean</strong> representation on if the registration is accepted.</returns>
        public async Task<CommonResponse<bool>> FinalizeExistingUserRegistrationAsync(Guid ssrGuid, string password)
        {
            // Existing users send null for the question and answer, so the mapper receives those
            // fields as null. This call yields a bool, not a token.
            var furp = new FinalizeUserRegistrationParameters
            {
                SecurityAnswer = null,
                Password = password,
                SecurityQuestion = null,
                SelfServiceRegistrationGuid = ssrGuid
            };

            var furpJson = _finalizeUserRegistrationParametersMapper.Serialize(furp);
            var url = $"/UserRegistration/FinalizeExistingUserRegistration";
            var responseWithObject = await _restClient.PostAsync(url, furpJson);
            return responseWithObject.ConvertFromObject<bool>();
        }
    }
}
