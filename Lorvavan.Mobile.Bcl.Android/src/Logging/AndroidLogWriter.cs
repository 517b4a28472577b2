/*
 * Sends each log level to the matching android.util.Log call, mapping Trace to Verbose and Fatal
 * to Wtf and the others by name. The injected formatter turns every LogMessage into the logged
 * text, and Tag picks the logcat tag for each message.
 */
using Android.Util;
using Lorvavan.Mobile.Bcl.Logging;

namespace Lorvavan.Mobile.Bcl.Android.Logging
{
    /// <summary>
    /// Writes every level to the device log (logcat), tagged with the app name.
    /// </summary>
    public class AndroidLogWriter : ILogWriter
    {
        private const string DefaultTag = "Lorvavan-ESS";
        private readonly ILogFormatter logFormatter;

        public AndroidLogWriter(ILogFormatter logFormatter)
        {
            this.logFormatter = logFormatter;
        }

        public void LogTrace(LogMessage logMessage) => Log.Verbose(Tag(logMessage), logFormatter.FormatMessage(logMessage));

        public void LogDebug(LogMessage logMessage) => Log.Debug(Tag(logMessage), logFormatter.FormatMessage(logMessage));

        public void LogInfo(LogMessage logMessage) => Log.Info(Tag(logMessage), logFormatter.FormatMessage(logMessage));

        public void LogWarning(LogMessage logMessage) => Log.Warn(Tag(logMessage), logFormatter.FormatMessage(logMessage));

        public void LogError(LogMessage logMessage) => Log.Error(Tag(logMessage), logFormatter.FormatMessage(logMessage));

        public void LogFatal(LogMessage logMessage) => Log.Wtf(Tag(logMessage), logFormatter.FormatMessage(logMessage));

        /// <summary>
        /// An AppName of "Shop" tags the line "Shop"; a null or empty AppName falls back to
        /// DefaultTag.
        /// </summary>
        private static string Tag(LogMessage logMessage) =>
            string.IsNullOrEmpty(logMessage.AppName) ? DefaultTag : logMessage.AppName;
    }
}
