/*
 * Constant folder names for log files and for saved pay stubs.
 */
namespace Lorvavan.Mobile.Ess.Constants
{
    public static class Folders
    {
        public const string LOGS_FOLDER = "Logs";
        public const string PAYSTUBS_FOLDER = "PayStubs";
    }
}
