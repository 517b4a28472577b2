/*
 * Wraps the server's password recovery endpoints: every method builds a GET URL under the
 * ForgotPassword controller, sends it through the injected rest client and converts the untyped
 * reply into a typed CommonResponse. The first call is keyed by login name, while the question
 * lookup, answer check and password update are all keyed by a recovery GUID; the code itself does
 * not enforce any order among these calls.
 */
using System;
using System.Threading.Tasks;
using System.Web;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    public class ForgotPasswordApiService : IForgotPasswordApiService
    {
        private const string CONTROLLER_NAME = "ForgotPassword";

        private readonly ILorvavanRestClient restClient;

        public ForgotPasswordApiService(ILorvavanRestClient rc)
        {
            restClient = rc;
        }

        public async Task<CommonResponse<ForgotPasswordRequestResponse>> SendForgotPasswordEmailAsync(string loginName)
        {
            // Like the answer and password below, the login name is URL encoded so reserved
            // characters in it stay part of the value.
            loginName = HttpUtility.UrlEncode(loginName);
            var url = $"/{CONTROLLER_NAME}/SendForgotPasswordEmail?loginName={loginName}";

            var responseWithObject = await restClient.GetAsync(url);
            return responseWithObject.ConvertFromObject<ForgotPasswordRequestResponse>();
        }

        public async Task<CommonResponse<SecurityQuestionRetrievalResponse>> GetSecurityQuestionAsync(Guid userPasswordRecoveryGuid)
        {
            // A Guid interpolates in its default hyphenated form of hex digits, which needs no URL
            // encoding, so only the free-text values are encoded.
            var url = $"/{CONTROLLER_NAME}/GetSecurityQuestion?userPasswordRecoveryGuid={userPasswordRecoveryGuid}";

            var responseWithObject = await restClient.GetAsync(url);
            return responseWithObject.ConvertFromObject<SecurityQuestionRetrievalResponse>();
        }

        public async Task<CommonResponse<SecurityQuestionValidationResult>> ValidateAnswerAsync(Guid userPasswordRecoveryGuid, string answer)
        {
            // Encoding keeps, for example, an answer of "a&b c" as the single value "a%26b+c"
            // instead of letting the ampersand split it into a second query parameter.
            answer = HttpUtility.UrlEncode(answer);
            var url = $"/{CONTROLLER_NAME}/ValidateAnswer?userPasswordRecoveryGuid={userPasswordRecoveryGuid}&answer={answer}";

            var responseWithObject = await restClient.GetAsync(url);
            return responseWithObject.ConvertFromObject<SecurityQuestionValidationResult>();
        }

        public async Task<CommonResponse<UpdateForgottenPasswordResult>> UpdatePasswordAsync(Guid userPasswordRecoveryGuid, string newPassword)
        {
            newPassword = HttpUtility.UrlEncode(newPassword);
            var url = $"/{CONTROLLER_NAME}/UpdatePassword?userPasswordRecoveryGuid={userPasswordRecoveryGuid}&newPassword={newPassword}";

            var responseWithObject = await restClient.GetAsync(url);
            return responseWithObject.ConvertFromObject<UpdateForgottenPasswordResult>();
        }
    }
}
