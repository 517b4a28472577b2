/*
 * Accepts an already built LogMessage at one of six levels, with one method for each
 * LorvavanLogLevel from Trace to Fatal.
 */
using System.Runtime.CompilerServices;

namespace Lorvavan.Mobile.Bcl.Logging
{
    public interface ILogWriter
    {
        void LogTrace(LogMessage logMessage);

        void LogDebug(LogMessage logMessage);

        void LogInfo(LogMessage logMessage);

        void LogWarning(LogMessage logMessage);

        void LogError(LogMessage logMessage);

        void LogFatal(LogMessage logMessage);
    }
}
