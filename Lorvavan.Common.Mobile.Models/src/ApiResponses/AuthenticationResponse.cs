/*
 * Pairs an AuthenticationStatus with the AuthenticatedUser; the extension decides success from the
 * status alone and does not check whether the user is set.
 */
namespace Lorvavan.Common.Mobile.Models.ApiResponses
{
    public class AuthenticationResponse
    {
        public AuthenticationStatus AuthenticationStatus { get; set; }
        public AuthenticatedUser AuthenticatedUser { get; set; }
    }

    public static class AuthenticationResponseExtensions
    {
        public static bool IsAuthenticationSuccessful(this AuthenticationResponse authenticationResponse)
        {
            // A null response throws NullReferenceException here; ExpiredPwdWarning counts as
            // success, ExpiredPwd does not, the same pair that IsSuccessful accepts.
            var status = authenticationResponse.AuthenticationStatus;
            return status == AuthenticationStatus.Success ||
                status == AuthenticationStatus.ExpiredPwdWarning;
        }
    }
}
