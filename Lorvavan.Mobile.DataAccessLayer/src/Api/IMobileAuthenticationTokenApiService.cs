/*
 * Declares one asynchronous call that creates an AuthenticationToken for a user guid, wrapped in a
 * CommonResponse.
 */
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    public interface IMobileAuthenticationTokenApiService
    {
        Task<CommonResponse<AuthenticationToken>> CreateUserTokenAsync(System.Guid userGuid);
    }
}
