/*
 * Treats Success and ExpiredPwdWarning as a successful login and every other status, ExpiredPwd
 * included, as a failure.
 */
namespace Lorvavan.Common.Mobile.Models.ApiResponses
{
    public static class AuthenticationStatusExtensions
    {
        public static bool IsSuccessful(this AuthenticationStatus authenticationStatus)
        {
            return authenticationStatus == AuthenticationStatus.Success ||
                   authenticationStatus == AuthenticationStatus.ExpiredPwdWarning;
        }
    }
}
