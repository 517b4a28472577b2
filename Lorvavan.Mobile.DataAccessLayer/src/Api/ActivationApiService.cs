/*
 * Wraps the server's Activation endpoints used for first-time sign-in and setup. Each method
 * builds a relative path, sends it through the shared ILorvavanRestClient as a GET or a POST, and
 * turns the untyped CommonResponse<object> into the typed response with ConvertFromObject. Only
 * ActivateUserAsync sends a body, which is a JSON string made by the injected mapper. The other
 * methods carry their arguments in the query string. The paths start with a slash and hold no
 * host, so the rest client's base URL completes them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Common.Mobile.Models.ApiParameters;
using Lorvavan.Common.Mobile.Models.ApiResponses;
using Lorvavan.Mobile.Models.Mappers;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
	public class ActivationApiService : IActivationApiService
	{
		/// <summary>
		/// Only GetDomainsAsync and SetSelectedClientAsync use this constant. The other methods
		/// spell out "/Activation" themselves, so renaming the constant leaves their paths
		/// unchanged.
		/// </summary>
		private const string CONTROLLER_NAME = "Activation";
		private readonly IJsonMapper<ActivationLoginParameters> activationLoginParametersMapper;
		private readonly ILorvavanRestClient restClient;

		public ActivationApiService(IJsonMapper<ActivationLoginParameters> alpm, ILorvavanRestClient rc)
		{
			activationLoginParametersMapper = alpm;
			restClient = rc;
		}

		public async Task<CommonResponse<AuthenticationResponse>> ActivateUserAsync(string username, string password)
		{
			ActivationLoginParameters alp = new ActivationLoginParameters
			{
				Password = password,
				Username = username
			};
			string alpJson = activationLoginParametersMapper.Serialize(alp);
			string url = $"/Activation/ActivateUser";
			CommonResponse<object> responseWithObject = await restClient.PostAsync(url, alpJson);
			CommonResponse<AuthenticationResponse> response = responseWithObject.ConvertFromObject<AuthenticationResponse>();
			return response;
		}

		public async Task<CommonResponse<List<Client>>> GetClientsAsync()
		{
			string url = $"/Activation/GetClients";
			CommonResponse<object> responseWithObject = await restClient.GetAsync(url);
			CommonResponse<List<Client>> response = responseWithObject.ConvertFromObject<List<Client>>();
			return response;
		}

		/// <summary>
		/// This overload always asks for the production environment by passing true to the
		/// three-argument overload.
		/// </summary>
		public Task<CommonResponse<List<Domain>>> GetDomainsAsync(Guid userGuid, Guid clientGuid)
		{
			const bool isProdEnvironment = true;
			return GetDomainsAsync(userGuid, clientGuid, isProdEnvironment);
		}

		public async Task<CommonResponse<List<Domain>>> GetDomainsAsync(Guid userGuid, Guid clientGuid, bool isProdEnvironment)
		{
			// Guids interpolate in their default hyphenated form and the bool as "True" or
			// "False", so a call with false sends isProdEnvironment=False.
			string url = $"/{CONTROLLER_NAME}/GetDomains?userGuid={userGuid}&clientGuid={clientGuid}&isProdEnvironment={isProdEnvironment}";
			CommonResponse<object> responseWithObject = await restClient.GetAsync(url);
			CommonResponse<List<Domain>> response = responseWithObject.ConvertFromObject<List<Domain>>();
			return response;
		}

		public async Task<CommonResponse<List<Division>>> GetDivisionsAsync()
		{
			string url = $"/Activation/GetDivisions";
			CommonResponse<object> responseWithObject = await restClient.GetAsync(url);
			CommonResponse<List<Division>> response = responseWithObject.ConvertFromObject<List<Division>>();
			return response;
		}

		public async Task<CommonResponse<bool>> SetSelectedClientAsync(Guid clientGuid)
		{
			string url = $"/{CONTROLLER_NAME}/SetSelectedClient?clientGuid={clientGuid}";
			// The POST has no body, so the client guid in the query string is all the server
			// receives.
			CommonResponse<object> responseWithObject = await restClient.PostAsync(url);
			CommonResponse<bool> response = responseWithObject.ConvertFromObject<bool>();
			return response;
		}
	}
}
