/*
 * Declares the forgot-password calls: one sends an email for a login name, and the other three,
 * fetching a security question, validating an answer and setting a new password, all take the same
 * userPasswordRecoveryGuid.
 */
using System;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    /// <summary>
    /// Service for Forgot Password Api calls.
    /// </summary>
    public interface IForgotPasswordApiService
    {
        Task<CommonResponse<ForgotPasswordRequestResponse>> SendForgotPasswordEmailAsync(string loginName);
        Task<CommonResponse<SecurityQuestionRetrievalResponse>> GetSecurityQuestionAsync(Guid userPasswordRecoveryGuid);
        Task<CommonResponse<SecurityQuestionValidationResult>> ValidateAnswerAsync(Guid userPasswordRecoveryGuid, string answer);
        Task<CommonResponse<UpdateForgottenPasswordResult>> UpdatePasswordAsync(Guid userPasswordRecoveryGuid, string newPassword);
    }
}
