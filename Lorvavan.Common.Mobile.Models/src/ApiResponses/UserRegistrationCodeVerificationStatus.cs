/*
 * Code check outcomes; ServerError is 0, the value of an unset field.
 */
namespace Lorvavan.Common.Mobile.Models.ApiResponses
{
    public enum UserRegistrationCodeVerificationStatus
    {
        ServerError,
        Success,
        ExpiredCode,
        InvalidCode
    }
}
