/*
 * Verification outcomes; NotSet is 0, so it is the unassigned default.
 */
namespace Lorvavan.Common.Mobile.Models.ApiResponses
{
    public enum UserRegistrationVerificationStatus
    {
        NotSet,
        Success,
        UserAlreadyRegistered,
        UserNotFound,
        UnknownError
    }
}
