/*
 * Declares the logging calls, grouped by level from trace to fatal, taking a message, an exception
 * or both; the debug level also takes extra data. Every method ends with CallerFilePath and
 * CallerMemberName parameters. When these are left out, the compiler fills them with the caller's
 * source file path and member name, so callers normally omit them.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Lorvavan.Mobile.Bcl.Logging
{
    public interface ILogger
    {
        /// <summary>
        /// Takes no message, so only the caller's file path and member name are available to the
        /// implementation.
        /// </summary>
        void LogEmptyTrace(
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "");

        void LogTrace(
            string message,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "");

        void LogDebug(
            string message,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "");

        /// <summary>
        /// The data is a non-generic IDictionary, so its keys and values are typed as object.
        /// </summary>
        void LogDebug(
            string message,
            IDictionary data,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "");

        void LogInfo(
            string message,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "");

        void LogWarning(
            string message,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "");

        void LogError(
            string message,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "");

        /// <summary>
        /// The exception-only and message-plus-exception overloads let error and fatal entries
        /// carry an exception with or without text.
        /// </summary>
        void LogError(
            Exception exception,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "");

        void LogError(
            string message,
            Exception exception,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "");

        void LogFatal(
            string message,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "");

        void LogFatal(
            Exception exception,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "");

        void LogFatal(
            string message,
            Exception exception,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "");
    }
}
