/*
 * Turns a LogMessage into a string.
 */
namespace Lorvavan.Mobile.Bcl.Logging
{
    public interface ILogFormatter
    {
        string FormatMessage(LogMessage logMessage);
    }
}
