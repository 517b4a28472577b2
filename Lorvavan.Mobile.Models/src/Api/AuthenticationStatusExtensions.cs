/*
 * Classifies an authentication status. Only ExpiredPwd and RequireResetPwd count as needing a
 * password reset, and every other status returns false.
 */
using Lorvavan.Common.Mobile.Models.ApiResponses;

namespace Lorvavan.Mobile.Models.Api
{
    public static class AuthenticationStatusExtensions
    {
        public static bool IsPasswordResetRequired(this AuthenticationStatus authenticationStatus)
        {
            return authenticationStatus == AuthenticationStatus.ExpiredPwd
                || authenticationStatus == AuthenticationStatus.RequireResetPwd;
        }
    }
}
