/*
 * Four outcomes of setting a forgotten password; UserPasswordRecoveryNotFound is 0.
 */
namespace Lorvavan.Common.Mobile.Models.Api
{
    public enum UpdateForgottenPasswordResult
    {
        UserPasswordRecoveryNotFound,
        UserPasswordRecoveryLinkExpired,
        UserNotFound,
        Success
    }
}
