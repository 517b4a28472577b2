/*
 * Sends analytics events with no properties, with one key and value, or with a dictionary of
 * string properties. The caller's file path and member name are filled in by the compiler when
 * omitted.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Lorvavan.Mobile.Bcl.Logging;

namespace Lorvavan.Mobile.Bcl.Reporting
{
    public interface IAppCenterAnalyticsLogger
    {
        /// <summary>
        /// Although named Async, these methods return void, so callers get no task to await and
        /// cannot observe completion or failure.
        /// </summary>
        void LogEmptyEventAsync(
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "");

        void LogEventAsync(
            string name,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "");

        void LogEventAsync(
            string name,
            string propertyKey,
            string propertyValue,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "");

        void LogEventAsync(
            string name,
            IDictionary<string, string> properties,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "");
    }
}
