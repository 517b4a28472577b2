/*
 * String keys for navigation entries: a forgot-password security question, and a pending
 * navigation request kept separately for the authenticated and unauthenticated states. Each value
 * is the PascalCase form of its constant name, with any _KEY suffix dropped.
 */
namespace Lorvavan.Mobile.Ess.Constants
{
    public static class NavigationRequestKeys
    {
        public const string FORGOT_PASSWORD_SECURITY_QUESTION = "ForgotPasswordSecurityQuestion";
        public const string PENDING_AUTHENTICATED_NAVIGATION_REQUEST_KEY = "PendingAuthenticatedNavigationRequest";
        public const string PENDING_UNAUTHENTICATED_NAVIGATION_REQUEST_KEY = "PendingUnauthenticatedNavigationRequest";
    }
}
