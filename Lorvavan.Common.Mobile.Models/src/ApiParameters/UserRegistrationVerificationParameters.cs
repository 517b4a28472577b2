/*
 * Carries the single email address sent for registration verification.
 */
namespace Lorvavan.Common.Mobile.Models.ApiParameters
{
    public class UserRegistrationVerificationParameters
    {
        public string EmailAddress { get; set; }
    }
}
