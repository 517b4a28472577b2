/*
 * Builds LogMessage records from caller-supplied text, exceptions or dictionaries and hands them
 * to the injected ILogWriter, after dropping anything below the configured minimum level. Each
 * public method checks the threshold first, so no message object is built for a filtered call. The
 * compiler fills sourceFilePath and sourceMethod through the caller attributes. All private
 * GetLogMessage overloads funnel into the five-argument one, which reduces the path to a bare file
 * name and stamps the application name.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Text;
using Lorvavan.Mobile.Bcl.IO;

namespace Lorvavan.Mobile.Bcl.Logging
{
    public class Logger : ILogger
    {
        /// <summary>
        /// Copied into every LogMessage as AppName and set once in the constructor.
        /// </summary>
        readonly string APP_NAME;
        readonly ILogWriter logWriter;
        /// <summary>
        /// Messages whose level compares below this value are discarded before any message is
        /// built.
        /// </summary>
        readonly LorvavanLogLevel minimumLogLevel;

        public Logger(string appName, ILogWriter lw, LorvavanLogLevel mll)
        {
            APP_NAME = appName;
            logWriter = lw;
            minimumLogLevel = mll;
        }

        LogMessage GetLogMessage(LorvavanLogLevel logLevel, string message, string sourceFilePath, string sourceMethod)
        {
            // A typed null local is needed because a bare null literal would match both the
            // IDictionary and Exception five-argument overloads and fail to compile.
            Exception exception = null;
            return GetLogMessage(logLevel, message, exception, sourceFilePath, sourceMethod);
        }

        LogMessage GetLogMessage(LorvavanLogLevel logLevel, Exception exception, string sourceFilePath,
            string sourceMethod)
        {
            // Message is left null so only the exception carries content, and LogFormatter then
            // starts the text with a newline before the exception text.
            return GetLogMessage(logLevel, null, exception, sourceFilePath, sourceMethod);
        }

        LogMessage GetLogMessage(LorvavanLogLevel logLevel, string message, IDictionary data, string sourceFilePath,
            string sourceMethod)
        {
            // Builds one "key: value" line per entry. A null data dictionary throws
            // NullReferenceException when its Keys are read.
            var dataContentsBuilder = new StringBuilder();
            foreach (var key in data.Keys)
            {
                var value = data[key];
                dataContentsBuilder.AppendLine($"{key}: {value}");
            }

            // Example: message "Saved" with data {id: 7} gives "Saved\nid: 7" plus the platform
            // newline from AppendLine, which then goes through the overload without an exception.
            message += "\n" + dataContentsBuilder.ToString();
            return GetLogMessage(logLevel, message, sourceFilePath, sourceMethod);
        }

        LogMessage GetLogMessage(LorvavanLogLevel logLevel, string message, Exception exception, string sourceFilePath,
            string sourceMethod)
        {
            // A path like "src/Views/Home.cs" becomes "Home". An explicitly passed empty path
            // makes PathParser throw ArgumentException.
            string callingClassWithoutExtension =
                PathParser.GetFilenameWithoutExtension(sourceFilePath);

            LogMessage logMessage = new LogMessage()
            {
                AppName = APP_NAME,
                CallingClass = callingClassWithoutExtension,
                CallingMethod = sourceMethod,
                Exception = exception,
                LogLevel = logLevel,
                Message = message
            };

            return logMessage;
        }

        public void LogEmptyTrace([CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "")
        {
            // Forwards the caller's own file path and member name; otherwise LogTrace's caller
            // attributes would record Logger.cs and LogEmptyTrace as the source.
            LogTrace(string.Empty, sourceFilePath, sourceMethod);
        }

        public void LogTrace(string message, [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "")
        {
            // Filtering relies on LorvavanLogLevel running from Trace up to Fatal in that order.
            // Reordering the enum would change which messages pass.
            if (minimumLogLevel > LorvavanLogLevel.Trace)
                return;

            LogMessage logMessage = GetLogMessage(LorvavanLogLevel.Trace, message, sourceFilePath, sourceMethod);
            // Only messages that passed the threshold reach the writer's trace method.
            logWriter.LogTrace(logMessage);
        }

        public void LogDebug(string message, [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "")
        {
            // With minimumLogLevel set to Info, this returns early, so a Debug call costs only one
            // comparison.
            if (minimumLogLevel > LorvavanLogLevel.Debug)
                return;

            LogMessage logMessage = GetLogMessage(LorvavanLogLevel.Debug, message, sourceFilePath, sourceMethod);
            logWriter.LogDebug(logMessage);
        }

        public void LogDebug(string message, IDictionary data, [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "")
        {
            if (minimumLogLevel > LorvavanLogLevel.Debug)
                return;

            // The data entries are folded into the message text, so the writer receives an
            // ordinary LogMessage.
            LogMessage logMessage = GetLogMessage(LorvavanLogLevel.Debug, message, data, sourceFilePath, sourceMethod);
            logWriter.LogDebug(logMessage);
        }

        public void LogInfo(string message, [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "")
        {
            if (minimumLogLevel > LorvavanLogLevel.Info)
                return;

            LogMessage logMessage = GetLogMessage(LorvavanLogLevel.Info, message, sourceFilePath, sourceMethod);
            logWriter.LogInfo(logMessage);
        }

        public void LogWarning(string message, [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "")
        {
            if (minimumLogLevel > LorvavanLogLevel.Warning)
                return;

            LogMessage logMessage = GetLogMessage(LorvavanLogLevel.Warning, message, sourceFilePath, sourceMethod);
            logWriter.LogWarning(logMessage);
        }

        public void LogError(string message, [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "")
        {
            if (minimumLogLevel > LorvavanLogLevel.Error)
                return;

            LogMessage logMessage = GetLogMessage(LorvavanLogLevel.Error, message, sourceFilePath, sourceMethod);
            logWriter.LogError(logMessage);
        }

        public void LogError(Exception exception, [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "")
        {
            if (minimumLogLevel > LorvavanLogLevel.Error)
                return;

            // This overload has no text, so the LogMessage carries a null Message and only the
            // exception.
            LogMessage logMessage = GetLogMessage(LorvavanLogLevel.Error, exception, sourceFilePath, sourceMethod);
            logWriter.LogError(logMessage);
        }

        public void LogError(string message, Exception exception, [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "")
        {
            if (minimumLogLevel > LorvavanLogLevel.Error)
                return;

            // Both text and exception are kept, and the formatter prints the text first and the
            // exception on the following line.
            LogMessage logMessage =
                GetLogMessage(LorvavanLogLevel.Error, message, exception, sourceFilePath, sourceMethod);
            logWriter.LogError(logMessage);
        }

        public void LogFatal(string message, [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "")
        {
            // Fatal messages are dropped only when minimumLogLevel compares above Fatal.
            if (minimumLogLevel > LorvavanLogLevel.Fatal)
                return;

            LogMessage logMessage = GetLogMessage(LorvavanLogLevel.Fatal, message, sourceFilePath, sourceMethod);
            logWriter.LogFatal(logMessage);
        }

        public void LogFatal(Exception exception, [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "")
        {
            if (minimumLogLevel > LorvavanLogLevel.Fatal)
                return;

            LogMessage logMessage = GetLogMessage(LorvavanLogLevel.Fatal, exception, sourceFilePath, sourceMethod);
            logWriter.LogFatal(logMessage);
        }

        public void LogFatal(string message, Exception exception, [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "")
        {
            if (minimumLogLevel > LorvavanLogLevel.Fatal)
                return;

            LogMessage logMessage =
                GetLogMessage(LorvavanLogLevel.Fatal, message, exception, sourceFilePath, sourceMethod);
            // Fatal entries go to the writer's LogFatal, which ConsoleLogWriter sends to standard
            // error and FileLogWriter maps to NLog's Fatal.
            logWriter.LogFatal(logMessage);
        }
    }
}
