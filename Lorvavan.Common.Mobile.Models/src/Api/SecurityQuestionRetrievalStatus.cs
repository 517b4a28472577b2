/*
 * Four outcomes of fetching security questions; InvalidRequest is 0, the default.
 */
namespace Lorvavan.Common.Mobile.Models.Api
{
    public enum SecurityQuestionRetrievalStatus
    {
        InvalidRequest,
        LinkExpired,
        UserDoesNotExist,
        Success
    }
}
