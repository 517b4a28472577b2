/*
 * Declares asynchronous authentication calls: signing in by credentials or by a token guid for a
 * given client and division, querying a client's SSO status and the login state, and resetting a
 * password, each wrapped in a CommonResponse.
 */
using System;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.ApiResponses;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
	public interface IAuthenticationApiService
	{
		Task<CommonResponse<AuthenticationResponse>> AuthenticateCredentialsAsync(string username, string password, Guid clientGuid, Guid divisionGuid);

		Task<CommonResponse<AuthenticationResponse>> AuthenticateUserTokenAsync(Guid tokenGuid, Guid clientGuid, Guid divisionGuid);

		Task<CommonResponse<bool>> GetClientSsoStatusAsync(Guid clientGuid);

		Task<CommonResponse<bool>> IsLoggedInAsync();

		Task<CommonResponse<ResetPasswordStatus>> ResetUserPasswordAsync(string loginName, string oldPassword, string newPassword, string confirmNewPassword);
	}
}
