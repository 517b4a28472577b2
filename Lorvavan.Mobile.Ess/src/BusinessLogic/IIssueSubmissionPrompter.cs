/*
 * Contract for showing, asynchronously, the issue submission prompt for a given trigger.
 */
using System.Threading.Tasks;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
    public interface IIssueSubmissionPrompter
    {
        Task DisplayIssueSubmissionPromptAsync(IssueSubmissionTrigger issueSubmissionTrigger);
    }
}
