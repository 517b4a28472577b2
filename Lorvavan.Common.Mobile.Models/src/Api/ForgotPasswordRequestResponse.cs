/*
 * Three outcomes of a forgot-password request; EmailNotFound is 0, the default.
 */
namespace Lorvavan.Common.Mobile.Models.Api
{
    public enum
        ForgotPasswordRequestResponse
    {
        EmailNotFound,
        EmailSent,
        EmailFailed
    }
}
