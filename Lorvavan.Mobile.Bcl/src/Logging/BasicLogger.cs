/*
 * Writes log entries to the console. Each public method, directly or through LogTrace, picks a
 * level and passes the caller's file path and member name, which the compiler captures, into a
 * GetLogMessage overload. It then formats the resulting LogMessage with the shared formatter and
 * prints it. The private overloads all funnel into the five-argument message-and-exception
 * version, which fills in the app name and caller details. Messages with a data dictionary first
 * get one "key: value" line per entry appended to the text. Both fields are set once in the
 * constructor and not changed afterwards, so call order does not matter.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using Lorvavan.Mobile.Bcl.IO;


namespace Lorvavan.Mobile.Bcl.Logging {

    /// <summary>
    /// A simple logger to use for extremely lightweight applications
    /// and to keep the time of development on the logging system itself low.
    /// </summary>
    public class BasicLogger : ILogger {

        /// <summary>
        /// Name stamped into the AppName of every LogMessage this instance builds.
        /// </summary>
        private readonly string APP_NAME;
        /// <summary>
        /// One LogFormatter is created per logger and reused for every entry it writes.
        /// </summary>
        private readonly ILogFormatter logFormatter;

        public BasicLogger(string appName) {
            APP_NAME = appName;
            logFormatter = new LogFormatter();
        }


        private LogMessage GetLogMessage(LorvavanLogLevel logLevel, string message, string sourceFilePath, string sourceMethod) {
            // A typed null local is needed here. A bare null literal would be ambiguous between
            // the IDictionary and Exception five-argument overloads and would not compile.
            Exception exception = null;

            return GetLogMessage(logLevel, message, exception, sourceFilePath, sourceMethod);
        }
        /// <summary>
        /// Message is passed as null, so only the exception is carried in the entry.
        /// </summary>
        private LogMessage GetLogMessage(LorvavanLogLevel logLevel, Exception exception, string sourceFilePath, string sourceMethod) {
            return GetLogMessage(logLevel, null, exception, sourceFilePath, sourceMethod);
        }

        /// <summary>
        /// The data dictionary must not be null, because its Keys are enumerated directly. Example:
        /// message "Saved" with one entry id = 5 becomes "Saved", a newline, then "id: 5" ending in
        /// the platform newline. An empty dictionary leaves "Saved" followed by "\n". A null
        /// message produces text that starts with the newline.
        /// </summary>
        private LogMessage GetLogMessage(LorvavanLogLevel logLevel, string message, System.Collections.IDictionary data, string sourceFilePath, string sourceMethod) {
            var msgBuilder = new StringBuilder();

            foreach (var key in data.Keys) {
                var val = data[key];
                msgBuilder.AppendLine( $"{ key }: { val }" );
            }

            message = $"{ message }\n{ msgBuilder.ToString() }";

            return GetLogMessage(logLevel, message, sourceFilePath, sourceMethod);
        }

        private LogMessage GetLogMessage(LorvavanLogLevel logLevel, string message, Exception exception, string sourceFilePath, string sourceMethod) {
            // CallingClass comes from the caller's source file path, so it names the file rather
            // than any type declared in it.
            var filename = PathParser.GetFilenameWithoutExtension( sourceFilePath );

            var logMessage = new LogMessage
            {
                AppName = APP_NAME,
                CallingClass = filename,
                CallingMethod = sourceMethod,
                Exception = exception,
                LogLevel = logLevel,
                Message = message
            };

            return logMessage;
        }

        ///
        /// Trace
        /// 
        public void LogEmptyTrace([CallerFilePath] string sourceFilePath = "", [CallerMemberName] string sourceMethod = "") {
            // The caller information received here is passed on explicitly. Otherwise LogTrace's
            // own attributes would record LogEmptyTrace as the calling method.
            LogTrace( string.Empty, sourceFilePath, sourceMethod );
        }
        public void LogTrace(string message, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string sourceMethod = "") {
            LogMessage logMessage = GetLogMessage( LorvavanLogLevel.Trace, message, sourceFilePath, sourceMethod );
            string formattedLogMessage = logFormatter.FormatMessage( logMessage );

            // The added "\n" makes WriteLine leave a blank line after each entry, which separates
            // multi-line entries from one another.
            Console.WriteLine( $"{formattedLogMessage}\n" );
        }

        ///
        /// Debug
        ///
        public void LogDebug(string message, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string sourceMethod = "") {
            LogMessage logMessage = GetLogMessage( LorvavanLogLevel.Debug, message, sourceFilePath, sourceMethod );
            string formattedLogMessage = logFormatter.FormatMessage( logMessage );

            Console.WriteLine( $"{formattedLogMessage}\n" );
        }
        public void LogDebug(string message, System.Collections.IDictionary data, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string sourceMethod = "") {
            // Goes through the dictionary overload, so the data ends up flattened into the message
            // text rather than kept as separate fields.
            LogMessage logMessage = GetLogMessage( LorvavanLogLevel.Debug, message, data, sourceFilePath, sourceMethod );
            string formattedLogMessage = logFormatter.FormatMessage( logMessage );

            Console.WriteLine( $"{formattedLogMessage}\n" );
        }

        ///
        /// Info
        ///
        public void LogInfo(string message, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string sourceMethod = "") {
            LogMessage logMessage = GetLogMessage( LorvavanLogLevel.Info, message, sourceFilePath, sourceMethod );
            string formattedLogMessage = logFormatter.FormatMessage( logMessage );

            Console.WriteLine( $"{formattedLogMessage}\n" );
        }

        ///
        /// Warning
        ///
        public void LogWarning(string message, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string sourceMethod = "") {
            LogMessage logMessage = GetLogMessage( LorvavanLogLevel.Warning, message, sourceFilePath, sourceMethod );
            string formattedLogMessage = logFormatter.FormatMessage( logMessage );

            Console.WriteLine( $"{formattedLogMessage}\n" );
        }

        ///
        /// Error
        ///
        public void LogError(string message, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string sourceMethod = "") {
            LogMessage logMessage = GetLogMessage( LorvavanLogLevel.Error, message, sourceFilePath, sourceMethod );
            string formattedLogMessage = logFormatter.FormatMessage( logMessage );

            Console.WriteLine( $"{formattedLogMessage}\n" );
        }
        public void LogError(Exception exception, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string sourceMethod = "") {
            // Only the exception is recorded. Message stays null, and how that case is shown is
            // left to the formatter.
            LogMessage logMessage = GetLogMessage( LorvavanLogLevel.Error, exception, sourceFilePath, sourceMethod );
            string formattedLogMessage = logFormatter.FormatMessage( logMessage );

            Console.WriteLine( $"{formattedLogMessage}\n" );
        }
        public void LogError(string message, Exception exception, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string sourceMethod = "") {
            LogMessage logMessage = GetLogMessage( LorvavanLogLevel.Error, message, exception, sourceFilePath, sourceMethod );
            string formattedLogMessage = logFormatter.FormatMessage( logMessage );

            Console.WriteLine( $"{formattedLogMessage}\n" );
        }
        
        ///
        /// Fatal
        ///
        public void LogFatal(string message, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string sourceMethod = "") {
            LogMessage logMessage = GetLogMessage( LorvavanLogLevel.Fatal, message, sourceFilePath, sourceMethod );
            string formattedLogMessage = logFormatter.FormatMessage( logMessage );

            Console.WriteLine( $"{formattedLogMessage}\n" );
        }
        public void LogFatal(Exception exception, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string sourceMethod = "") {
            LogMessage logMessage = GetLogMessage( LorvavanLogLevel.Fatal, exception, sourceFilePath, sourceMethod );
            string formattedLogMessage = logFormatter.FormatMessage( logMessage );

            Console.WriteLine( $"{formattedLogMessage}\n" );
        }
        public void LogFatal(string message, Exception exception, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string sourceMethod = "") {
            LogMessage logMessage = GetLogMessage( LorvavanLogLevel.Fatal, message, exception, sourceFilePath, sourceMethod );
            string formattedLogMessage = logFormatter.FormatMessage( logMessage );

            Console.WriteLine( $"{formattedLogMessage}\n" );
        }
    }
}
