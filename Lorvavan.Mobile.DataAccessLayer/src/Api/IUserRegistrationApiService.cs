/*
 * Declares the self-service registration calls. They check an email address, send and verify a
 * registration code, fetch security questions, fetch the terms and conditions as text or as PDF
 * bytes, check a password, and finalize registration for a new or an existing user.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.ApiResponses;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    public interface IUserRegistrationApiService
    {
        Task<CommonResponse<UserRegistrationVerificationResponse>> VerifyEmailAddressAsync(
            string emailAddress);

        Task<CommonResponse<string>> SendVerificationEmailAsync(
            string emailAddress,
            Guid clientGuid);

        Task<CommonResponse<UserRegistrationCodeVerificationResponse>> VerifyRegistrationCodeAsync(
            string emailAddress,
            string code);

        Task<CommonResponse<List<string>>> GetSecurityQuestionsAsync();

        Task<CommonResponse<string>> GetTermsAndConditionsTextAsync();

        Task<byte[]> GetTermsAndConditionsPdfAsync();

        Task<CommonResponse<bool>> VerifyUserPasswordAsync(
            string emailAddress,
            string password);

        /// <summary>
        /// Both finalize calls are keyed by ssrGuid. Only the new-user form also takes a security
        /// question and answer, and it returns a string where the existing-user form returns a
        /// bool.
        /// </summary>
        Task<CommonResponse<string>> FinalizeNewUserRegistrationAsync(
            Guid ssrGuid,
            string password,
            string securityQuestion,
            string securityQuestionAnswer);

        Task<CommonResponse<bool>> FinalizeExistingUserRegistrationAsync(
            Guid ssrGuid,
            string password);
    }
}
