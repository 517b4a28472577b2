/*
 * Lists login outcomes with implicit values 0 to 11, in declaration order.
 */
using System;

namespace Lorvavan.Common.Mobile.Models.ApiResponses
{
    public enum AuthenticationStatus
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
        /// <summary>
        /// Kept in place so the numbering holds: removing it would move UnknownError from 10 to 9
        /// and SsoIdpFailure from 11 to 10.
        /// </summary>
        [Obsolete("Tokens no longer expire as of 2020.09.00. This enum can't be removed because it would cause the int values to change.")]
        TokenExpired,
        UnknownError,
        SsoIdpFailure
    }
}
