/*
 * Creates sample tokens with a new GUID and an expiry that many local-time days after the current
 * moment. GetAuthenticationTokens yields expiries 1 through count days ahead, lazily, so the clock
 * is read as each item is enumerated.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.Models.ApiModelFactories
{
    public static class AuthenticationTokenFactory
    {
        public static AuthenticationToken GetAuthenticationToken(int seed)
        {
            var authenticationToken = new AuthenticationToken
                                      {
                                          AuthenticationTokenGlobalId = Guid.NewGuid(),
                                          ExpirationDate = DateTime.Now.AddDays(seed)
                                      };
            return authenticationToken;
        }

        public static IEnumerable<AuthenticationToken> GetAuthenticationTokens(int count)
        {
            for (var i = 0; i < count; i++)
                yield return GetAuthenticationToken(i + 1);
        }
    }
}
