/*
 * Contract that submits the chosen log files and reports success as a bool.
 */
using System.Threading.Tasks;

namespace Lorvavan.Mobile.Ess.FileSystem
{
    public interface ILogFileEmailer
    {
        Task<bool> SubmitLogsAsync(LogFileAttachmentSelection logFileAttachmentSelection);
    }
}
