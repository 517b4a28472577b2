/*
 * Lists eleven login outcomes, numbered 0 to 10 in the same order as the first eleven members of
 * AuthenticationStatus.
 */
namespace Lorvavan.Common.Mobile.Models.Api
{
    public enum LogOnMessage
    {
        Success,
        InvalidUserName,
        InvalidPassword,
        AccountLockedOut,
        AccountTimedOut,
        UserLoginDisabled,
        RequireResetPwd,
        ExpiredPwd,
        ExpiredPwdWarning,
        TokenExpired,
        UnknownError
    }
}
