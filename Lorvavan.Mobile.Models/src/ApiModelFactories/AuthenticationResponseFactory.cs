/*
 * Pairs a sample authenticated user with a status picked by cycling through the
 * AuthenticationStatus values by seed, so a run of consecutive seeds steps through each status in
 * turn. AuthenticationResponses lazily yields seeds 1 through count.
 */
using System.Collections.Generic;
using Lorvavan.Common.Mobile.Models.ApiResponses;
using Lorvavan.Mobile.Bcl.Extensions;

namespace Lorvavan.Mobile.Models.ApiModelFactories
{
    public static class AuthenticationResponseFactory
    {
        static AuthenticationStatus GetAuthenticationStatus(int index)
        {
            // Picks the list entry at seed modulo the list size, so seeds wrap around the list.
            // Seed 1 picks position 1, not 0, and a negative seed gives a negative remainder and
            // so a negative index.
            var enumTypes = EnumExtensions.ToList<AuthenticationStatus>();
            AuthenticationStatus authenticationStatus = enumTypes[index % enumTypes.Count];
            return authenticationStatus;
        }

        public static AuthenticationResponse GetAuthenticationResponse(int seed)
        {
            var authenticationResponse = new AuthenticationResponse
                                         {
                                             AuthenticatedUser = AuthenticatedUserFactory.GetAuthenticatedUser(seed),
                                             AuthenticationStatus = GetAuthenticationStatus(seed)
                                         };
            return authenticationResponse;
        }

        public static IEnumerable<AuthenticationResponse> AuthenticationResponses(int count)
        {
            for (var i = 0; i < count; i++)
                yield return GetAuthenticationResponse(i + 1);
        }
    }
}
