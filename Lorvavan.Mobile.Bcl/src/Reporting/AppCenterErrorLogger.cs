/*
 * Reports handled exceptions to App Center Crashes. The overloads funnel into the dictionary
 * version, which writes a trace line with the properties and the flattened exception through the
 * injected ILogger. If Crashes is enabled, it then calls TrackError, passing properties only when
 * there are some.
 */
using System;
using Microsoft.AppCenter.Crashes;
using Lorvavan.Mobile.Bcl.Extensions;
using Lorvavan.Mobile.Bcl.Logging;
using System.Collections.Generic;

namespace Lorvavan.Mobile.Bcl.Reporting {

    public class AppCenterErrorLogger : IAppCenterErrorLogger {

        //  Managed Dependencies
        private readonly ILogger logger;

        public AppCenterErrorLogger(ILogger l) {
            logger = l;
        }

        // Overloads
        public void LogError(Exception exception) {
            LogError(exception, null);
        }
        public void LogError(Exception exception, string propertyKey, string propertyValue) {
            // A null propertyKey makes this initializer throw ArgumentNullException.
            var properties = new Dictionary<string, string>{
                { propertyKey, propertyValue }
            };

            LogError(exception, properties);
        }
        public async void LogError(Exception exception, IDictionary<string, string> properties) {
            var stringifiedProperties = properties.Stringify();

            logger.LogTrace( "Properties: " + stringifiedProperties + " | Exception: " + exception.Flatten().ListToString() );

            // A null exception returns here, after the trace line and before App Center is
            // queried.
            if ( exception == null ) {
                return;
            }

            var isAppCenterEnabled = await Crashes.IsEnabledAsync();

            if ( !isAppCenterEnabled ) {
                // A disabled state is logged at Trace level, whereas the analytics logger reports
                // it at Info.
                logger.LogTrace( "AppCenter is not enabled" );
                return;
            }

            if ( properties.IsNullOrEmpty() ) {
                Crashes.TrackError( exception );
                return;
            }

            Crashes.TrackError( exception, properties );
        }
    }
}
