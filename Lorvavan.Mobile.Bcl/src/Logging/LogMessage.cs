/*
 * Carries one log entry from Logger to an ILogWriter: level, app name, text, optional exception,
 * and the calling file and method.
 */
using System;

namespace Lorvavan.Mobile.Bcl.Logging
{
    public class LogMessage
    {
        public LorvavanLogLevel LogLevel { get; set; }
        public string AppName { get; set; }
        public string Message { get; set; }
        public Exception Exception { get; set; }
        public string CallingClass { get; set; }
        public string CallingMethod { get; set; }
    }
}
