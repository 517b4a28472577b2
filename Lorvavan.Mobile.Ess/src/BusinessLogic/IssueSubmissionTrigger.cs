/*
 * Lists what started an issue submission; Unknown comes first, so it is the enum's default value.
 */
namespace Lorvavan.Mobile.Ess.BusinessLogic
{
    public enum IssueSubmissionTrigger
    {
        Unknown,
        Shake,
        Button,
        TapGesture,
    }
}
