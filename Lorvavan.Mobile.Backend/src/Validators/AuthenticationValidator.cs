/*
 * Asks the authentication API whether the user is logged in and returns that flag, logging the
 * result.
 */
using System;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.Bcl.Logging;

namespace Lorvavan.Mobile.Backend.Validators
{
    public class AuthenticationValidator : IAuthenticationValidator
    {
        private readonly IAuthenticationApiService authenticationApiService;
        private readonly ILogger logger;

        public AuthenticationValidator(IAuthenticationApiService aas, ILogger l)
        {
            authenticationApiService = aas;
            logger = l;

            return;
        }

        public async Task<Boolean> CheckIsAuthenticatedAsync()
        {
            logger.LogEmptyTrace();

            CommonResponse <Boolean> isAuthenticatedResponse = await authenticationApiService.IsLoggedInAsync();
            // A failed response returns false without reading Payload or logging. Callers
            // therefore cannot tell an API failure from a logged-out user.
            if(!isAuthenticatedResponse.IsSuccess())
                return false;

            Boolean isAuthenticated = isAuthenticatedResponse.Payload;

            logger.LogDebug($"Is authenticated: {isAuthenticated}");

            return isAuthenticated;
        }
    }
}
