/*
 * Translates push error codes between the Firebase plugin's enum and the app's own enum with two
 * switch-based overloads, so code past the plugin event sees only app types.
 */
using System;
using Plugin.FirebasePushNotification;

namespace Lorvavan.Mobile.Ess.Notifications
{
    /// <summary>
    /// Converts between plugin and app error enums in both directions; each of the four known
    /// values maps to its namesake.
    /// </summary>
    public class PushNotificationErrorMapper : IPushNotificationErrorMapper
    {
        #region Public Functions

        /// <summary>
        /// Overload picked by argument type: a plugin value in gives an app value out, which is how
        /// the registrar's error event handler calls it.
        /// </summary>
        public PushNotificationError Map(FirebasePushNotificationErrorType pushNotificationErrorType)
        {
            // An unlisted value throws NotSupportedException, which propagates out of the plugin
            // error event when this is called from there.
            switch (pushNotificationErrorType)
            {
                // Each case pairs members by name, not by numeric value, so the two enums may
                // order or number their members differently without changing the result.
                case FirebasePushNotificationErrorType.Unknown:
                    return PushNotificationError.Unknown;
                case FirebasePushNotificationErrorType.PermissionDenied:
                    return PushNotificationError.PermissionDenied;
                case FirebasePushNotificationErrorType.RegistrationFailed:
                    return PushNotificationError.RegistrationFailed;
                case FirebasePushNotificationErrorType.UnregistrationFailed:
                    return PushNotificationError.UnregistrationFailed;
                default:
                    throw new NotSupportedException($"Unhandled error: {pushNotificationErrorType}");
            }
        }
        
        /// <summary>
        /// Inverse overload; for each of the four listed values, Map(Map(x)) returns x, so a round
        /// trip through both methods is lossless.
        /// </summary>
        public FirebasePushNotificationErrorType Map(PushNotificationError pushNotificationError)
        {
            switch (pushNotificationError)
            {
                case PushNotificationError.Unknown:
                    return FirebasePushNotificationErrorType.Unknown;
                case PushNotificationError.PermissionDenied:
                    return FirebasePushNotificationErrorType.PermissionDenied;
                case PushNotificationError.RegistrationFailed:
                    return FirebasePushNotificationErrorType.RegistrationFailed;
                case PushNotificationError.UnregistrationFailed:
                    return FirebasePushNotificationErrorType.UnregistrationFailed;
                // A value outside the four names, such as an integer cast to the enum, reaches
                // this throw instead of falling back to Unknown.
                default:
                    throw new NotSupportedException($"Unhandled error: {pushNotificationError}");
            }
        }
        #endregion
    }
}
