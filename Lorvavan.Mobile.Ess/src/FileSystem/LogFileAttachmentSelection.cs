/*
 * Which log files to attach; NotSet is the zero value, so it is the default.
 */
namespace Lorvavan.Mobile.Ess.FileSystem
{
    public enum LogFileAttachmentSelection
    {
        NotSet,
        AllLogs,
        MostRecentLog,
    }
}
