/*
 * Sends analytics events to App Center. Every overload ends in the dictionary-taking
 * LogEventAsync. That method builds an event name from the caller's file, member and optional
 * event label, and writes a trace line through the injected ILogger. It then tracks the event only
 * if App Center Analytics reports itself enabled.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.AppCenter.Analytics;
using Lorvavan.Mobile.Bcl.Extensions;
using Lorvavan.Mobile.Bcl.IO;
using Lorvavan.Mobile.Bcl.Logging;

namespace Lorvavan.Mobile.Bcl.Reporting {
    public class AppCenterAnalyticsLogger : IAppCenterAnalyticsLogger {

        //  Managed dependencies
        private readonly ILogger logger;

        public AppCenterAnalyticsLogger(ILogger l) {
            logger = l;
        }

        /// <summary>
        /// Example: a file part of LoginPage, method OnAppearing and name Tapped give "LoginPage
        /// OnAppearing - Tapped". A null or empty name drops the " - " suffix.
        /// </summary>
        private string BuildEventString(string eventName, string sourceFilePath, string sourceMethod) {
            var filename = PathParser.GetFilenameWithoutExtension( sourceFilePath );
            return filename + " " + sourceMethod + ( !string.IsNullOrEmpty( eventName ) ? " - " + eventName : string.Empty );
        }

        // Empty parameters
        public void LogEmptyEventAsync(
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "") {

            this.LogEventAsync( string.Empty, (IDictionary<string, string>)null, sourceFilePath, sourceMethod );
        }
        public void LogEventAsync(
            string name,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "") {

            // A null properties dictionary is passed on. The final overload decides through
            // IsNullOrEmpty whether properties are sent.
            this.LogEventAsync( name, (IDictionary<string, string>)null, sourceFilePath, sourceMethod );
        }
        public void LogEventAsync(
            string name,
            string propertyKey,
            string propertyValue,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "") {

            // A null propertyKey makes this Dictionary initializer throw ArgumentNullException
            // before anything is logged.
            var properties = new Dictionary<string, string>{
                { propertyKey, propertyValue }
            };

            this.LogEventAsync( name, (IDictionary<string, string>)properties, sourceFilePath, sourceMethod );
        }
        /// <summary>
        /// Declared async void, so callers cannot await it. The App Center calls run only after
        /// Analytics.IsEnabledAsync completes, possibly after the caller has moved on.
        /// </summary>
        public async void LogEventAsync(
            string name,
            IDictionary<string, string> properties,
            [CallerFilePath] string sourceFilePath = "",
            [CallerMemberName] string sourceMethod = "") {

            var eventString = BuildEventString( name, sourceFilePath, sourceMethod );
            var stringifiedProperties = properties.Stringify();

            // The trace line is written before the enabled check, so it appears even when
            // analytics is disabled.
            logger.LogTrace( "Event: " + eventString + " | Properties: " + stringifiedProperties );

            var isAppCenterEnabled = await Analytics.IsEnabledAsync();

            if ( !isAppCenterEnabled ) {
                logger.LogInfo( "AppCenter Analytics is not enabled" );
                return;
            }

            // Properties that IsNullOrEmpty treats as empty are left out, and the single-argument
            // TrackEvent is used.
            if ( properties.IsNullOrEmpty() ) {
                Analytics.TrackEvent( eventString );
                return;
            }

            Analytics.TrackEvent( eventString, properties );
        }
    }
}
