/*
 * Declares the asynchronous calls used during activation: activating a user by username and
 * password, listing clients, divisions and domains, and setting a selected client, each returning
 * its payload in a CommonResponse.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.ApiResponses;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    public interface IActivationApiService
    {
        Task<CommonResponse<AuthenticationResponse>> ActivateUserAsync(string username, string password);
        Task<CommonResponse<List<Domain>>> GetDomainsAsync(Guid userGuid, Guid clientGuid);
        /// <summary>
        /// Same request as the two-argument overload, plus an isProdEnvironment flag chosen by the
        /// caller.
        /// </summary>
        Task<CommonResponse<List<Domain>>> GetDomainsAsync(Guid userGuid, Guid clientGuid, bool isProdEnvironment);
        Task<CommonResponse<List<Client>>> GetClientsAsync();
        Task<CommonResponse<List<Division>>> GetDivisionsAsync();
        Task<CommonResponse<bool>> SetSelectedClientAsync(Guid clientGuid);
    }
}
