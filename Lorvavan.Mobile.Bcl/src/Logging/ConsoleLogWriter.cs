/*
 * Formats messages with the injected ILogFormatter and writes them to the console: info and
 * warning go to standard output, error and fatal go to standard error.
 */
using System;
using Lorvavan.Mobile.Bcl.Logging;

namespace Lorvavan.Mobile.Bcl.Logging
{
    public class ConsoleLogWriter : ILogWriter
    {
        /// <summary>
        /// Supplied by the constructor. A null formatter causes a NullReferenceException on the
        /// first log call.
        /// </summary>
        readonly ILogFormatter logFormatter;

        public ConsoleLogWriter(ILogFormatter lf)
        {
            logFormatter = lf;
        }

        public void LogTrace(LogMessage logMessage)
        {
            string formattedMessage = logFormatter.FormatMessage(logMessage);
        }

        public void LogDebug(LogMessage logMessage)
        {
            string formattedMessage = logFormatter.FormatMessage(logMessage);
        }

        public void LogInfo(LogMessage logMessage)
        {
            string formattedMessage = logFormatter.FormatMessage(logMessage);
            Console.WriteLine(formattedMessage);
        }

        public void LogWarning(LogMessage logMessage)
        {
            string formattedMessage = logFormatter.FormatMessage(logMessage);
            Console.WriteLine(formattedMessage);
        }

        /// <summary>
        /// Writing to standard error lets error and fatal lines be separated from informational
        /// ones when the streams are redirected.
        /// </summary>
        public void LogError(LogMessage logMessage)
        {
            string formattedMessage = logFormatter.FormatMessage(logMessage);
            Console.Error.WriteLine(formattedMessage);
        }

        public void LogFatal(LogMessage logMessage)
        {
            string formattedMessage = logFormatter.FormatMessage(logMessage);
            Console.Error.WriteLine(formattedMessage);
        }
    }
}
