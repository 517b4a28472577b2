/*
 * Requests a new authentication token for a user from the MobileAuthenticationToken controller and
 * converts the reply into a CommonResponse of AuthenticationToken.
 */
using System;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    public class MobileAuthenticationTokenApiService : IMobileAuthenticationTokenApiService
    {
        private const string CONTROLLER_NAME = "MobileAuthenticationToken";

        private readonly ILorvavanRestClient restClient;

        public MobileAuthenticationTokenApiService(ILorvavanRestClient rc)
        {
            restClient = rc;
        }

        public async Task<CommonResponse<AuthenticationToken>> CreateUserTokenAsync(Guid userGuid)
        {
            var url = $"/{CONTROLLER_NAME}/CreateUserToken?userGuid={userGuid}";

            // The POST carries no body; the user GUID travels only in the query string, in its
            // default hyphenated form.
            var responseWithObject = await restClient.PostAsync(url);
            return responseWithObject.ConvertFromObject<AuthenticationToken>();
        }
    }
}
