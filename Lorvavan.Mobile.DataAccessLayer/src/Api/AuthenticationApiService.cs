/*
 * Client for the server's Authentication controller, covering credential and token sign-in, SSO
 * status, the session check and password reset. Sign-in and reset build a parameter object, turn
 * it into JSON with the matching injected mapper, and POST it. The status checks are GETs that put
 * any argument in the query string. Every call goes through the shared rest client and converts
 * CommonResponse<object> into the typed result with ConvertFromObject.
 */
using System;
using System.Threading.Tasks;

using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.ApiParameters;
using Lorvavan.Common.Mobile.Models.ApiResponses;
using Lorvavan.Mobile.Models.Mappers;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
	public class AuthenticationApiService : IAuthenticationApiService
	{
		private const string CONTROLLER_NAME = "Authentication";
		private readonly IJsonMapper<CredentialsLoginParameters> credentialsLoginParametersMapper;
		private readonly IJsonMapper<ResetPasswordParameters> resetPasswordParametersMapper;
		private readonly IJsonMapper<TokenLoginParameters> tokenLoginParametersMapper;
		private readonly ILorvavanRestClient restClient;

		public AuthenticationApiService(IJsonMapper<CredentialsLoginParameters> clpm, IJsonMapper<ResetPasswordParameters> rppm, IJsonMapper<TokenLoginParameters> tlpm, ILorvavanRestClient rc)
		{
			credentialsLoginParametersMapper = clpm;
			resetPasswordParametersMapper = rppm;
			tokenLoginParametersMapper = tlpm;
			restClient = rc;
		}

		/// <summary>
		/// Signs in with a username and password scoped to a client and a division, and all four
		/// values go in the JSON body.
		/// </summary>
		public async Task<CommonResponse<AuthenticationResponse>> AuthenticateCredentialsAsync(string username, string password, Guid clientGuid, Guid divisionGuid)
		{
			CredentialsLoginParameters clp = new CredentialsLoginParameters
			{
				ClientGuid = clientGuid,
				DivisionGuid = divisionGuid,
				Password = password,
				Username = username
			};
			string clpJson = credentialsLoginParametersMapper.Serialize(clp);
			string url = $"/Authentication/AuthenticateCredentials";
			CommonResponse<object> responseWithObject = await restClient.PostAsync(url, clpJson);
			CommonResponse<AuthenticationResponse> response = responseWithObject.ConvertFromObject<AuthenticationResponse>();
			return response;
		}

		/// <summary>
		/// Token sign-in sets Username and Password to null explicitly, so the body carries only
		/// the token guid with the client and division.
		/// </summary>
		public async Task<CommonResponse<AuthenticationResponse>> AuthenticateUserTokenAsync(Guid tokenGuid, Guid clientGuid, Guid divisionGuid)
		{
			TokenLoginParameters tlp = new TokenLoginParameters
			{
				ClientGuid = clientGuid,
				DivisionGuid = divisionGuid,
				Password = null,
				TokenGuid = tokenGuid,
				Username = null
			};
			string tlpJson = tokenLoginParametersMapper.Serialize(tlp);
			string url = $"/Authentication/AuthenticateUserToken";
			CommonResponse<object> responseWithObject = await restClient.PostAsync(url, tlpJson);
			CommonResponse<AuthenticationResponse> response = responseWithObject.ConvertFromObject<AuthenticationResponse>();
			return response;
		}

		public async Task<CommonResponse<bool>> GetClientSsoStatusAsync(Guid clientGuid)
		{
			// Only this path is built from CONTROLLER_NAME; the other methods write
			// "/Authentication" out in full.
			string url = $"/{CONTROLLER_NAME}/GetClientSsoStatus?clientGuid={clientGuid}";
			CommonResponse<object> responseWithObject = await restClient.GetAsync(url);
			CommonResponse<bool> response = responseWithObject.ConvertFromObject<bool>();
			return response;
		}

		/// <summary>
		/// Sends no argument of its own and returns the server's bool answer.
		/// </summary>
		public async Task<CommonResponse<bool>> IsLoggedInAsync()
		{
			string url = $"/Authentication/IsLoggedIn";
			CommonResponse<object> responseWithObject = await restClient.GetAsync(url);
			CommonResponse<bool> response = responseWithObject.ConvertFromObject<bool>();
			return response;
		}

		/// <summary>
		/// Nothing here checks that newPassword equals confirmNewPassword. The login name and all
		/// three passwords go to the server, and the outcome comes back as a ResetPasswordStatus.
		/// </summary>
		public async Task<CommonResponse<ResetPasswordStatus>> ResetUserPasswordAsync(string loginName, string oldPassword, string newPassword, string confirmNewPassword)
		{
			ResetPasswordParameters rpp = new ResetPasswordParameters
			{
				LoginName = loginName,
				ConfirmNewPassword = confirmNewPassword,
				NewPassword = newPassword,
				OldPassword = oldPassword
			};
			string rppJson = resetPasswordParametersMapper.Serialize(rpp);
			string url = $"/Authentication/ResetUserPassword";
			CommonResponse<object> responseWithObject = await restClient.PostAsync(url, rppJson);
			CommonResponse<ResetPasswordStatus> response = responseWithObject.ConvertFromObject<ResetPasswordStatus>();
			return response;
		}
	}
}
