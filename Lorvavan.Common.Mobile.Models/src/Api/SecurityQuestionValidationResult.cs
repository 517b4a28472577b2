/*
 * Six outcomes of checking a security answer; IncorrectAnswer is 0, the default.
 */
namespace Lorvavan.Common.Mobile.Models.Api
{
    public enum SecurityQuestionValidationResult
    {
        IncorrectAnswer,
        LinkExpired,
        LinkNoLongerExists,
        Success,
        UserAccountDisabled,
        UserNotFound
    }
}
