/*
 * Implements ILogger with empty method bodies, so every logging call returns immediately with no
 * side effect, whatever the level, message, data or exception. It can stand in wherever an ILogger
 * is required but no output is wanted.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Lorvavan.Mobile.Bcl.Logging
{
    public class EmptyLogger : ILogger
    {
        /// <summary>
        /// The caller-info defaults match the ILogger signatures. The compiler still fills them at
        /// each call site, but nothing reads them.
        /// </summary>
        public void LogEmptyTrace([CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "")
        {
        }

        public void LogTrace(string message, [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "")
        {
        }

        public void LogDebug(string message, [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "")
        {
        }

        /// <summary>
        /// The data dictionary is never enumerated, so a null one is accepted here, unlike in
        /// Logger.
        /// </summary>
        public void LogDebug(string message, IDictionary data, [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "")
        {
        }

        public void LogInfo(string message, [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "")
        {
        }

        public void LogWarning(string message, [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "")
        {
        }

        public void LogError(string message, [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "")
        {
        }

        /// <summary>
        /// Exceptions passed in are ignored and not rethrown.
        /// </summary>
        public void LogError(Exception exception, [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "")
        {
        }

        public void LogError(string message, Exception exception, [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "")
        {
        }

        public void LogFatal(string message, [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "")
        {
        }

        public void LogFatal(Exception exception, [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "")
        {
        }

        public void LogFatal(string message, Exception exception, [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "")
        {
        }
    }
}
