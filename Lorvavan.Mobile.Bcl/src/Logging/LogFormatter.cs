/*
 * Turns a LogMessage into one pipe-separated line: app name, upper-cased level, local timestamp,
 * calling file name, calling method and message. When an exception is attached, the text produced
 * by the Flatten and ListToString extensions follows the message after a newline.
 */
using System;
using Lorvavan.Mobile.Bcl.Extensions;
using Lorvavan.Mobile.Bcl.IO;

namespace Lorvavan.Mobile.Bcl.Logging
{
    public class LogFormatter : ILogFormatter
    {
        /// <summary>
        /// Year-month-day with 24-hour time and hundredths of a second.
        /// </summary>
        const string TIMESTAMP_FORMAT = "yyyy-MM-dd HH:mm:ss.ff";

        public string FormatMessage(LogMessage logMessage)
        {
            // Stamps the local time of formatting, not the time of the original log call.
            string dateTimeNowString = DateTime.Now.ToString(TIMESTAMP_FORMAT);
            // Pads to seven characters so the columns line up: Info becomes "INFO   ", while
            // Warning already fills "WARNING".
            string logLevelString = logMessage.LogLevel.ToString().ToUpper().PadRight(7);
            string messageWithException = logMessage.Exception == null
                ? logMessage.Message
                : FormatTextWithException(logMessage.Message, logMessage.Exception);
            // CallingClass must be non-empty, or PathParser throws ArgumentException.
            string callingClassWithoutExtension = PathParser.GetFilenameWithoutExtension(logMessage.CallingClass);
            string formattedMessage =
                $"{logMessage.AppName}|{logLevelString}|{dateTimeNowString}|{callingClassWithoutExtension}|{logMessage.CallingMethod}|{messageWithException}";
            return formattedMessage;
        }

        string FormatTextWithException(string message, Exception exception)
        {
            var flattenedExceptions = exception.Flatten();
            var exceptionText = flattenedExceptions.ListToString();
            string messageWithException = $"{message}\n{exceptionText}";
            return messageWithException;
        }
    }
}
