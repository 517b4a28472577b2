/*
 * Password reset outcomes; UnknownError is 0, so an unset value reads as it.
 */
namespace Lorvavan.Common.Mobile.Models.ApiResponses
{
    public enum ResetPasswordStatus
    {
        UnknownError,
        Success,
        OldPasswordIncorrect,
        NewPasswordDoesNotMeetRequirements
    }
}
