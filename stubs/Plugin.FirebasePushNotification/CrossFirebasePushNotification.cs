// Stand-in for Plugin.FirebasePushNotification (shared part): the push service is not to be had here.
// The phone (or a test) plays the push service: it sets Token and raises the events through the
// Raise... methods, as the service would when a token is issued or a push arrives / is tapped.
using System;
using System.Collections.Generic;

namespace Plugin.FirebasePushNotification
{
    public delegate void FirebasePushNotificationTokenEventHandler(object source, FirebasePushNotificationTokenEventArgs e);
    public delegate void FirebasePushNotificationDataEventHandler(object source, FirebasePushNotificationDataEventArgs e);
    public delegate void FirebasePushNotificationResponseEventHandler(object source, FirebasePushNotificationResponseEventArgs e);
    public delegate void FirebasePushNotificationErrorEventHandler(object source, FirebasePushNotificationErrorEventArgs e);

    public enum FirebasePushNotificationErrorType { Unknown, PermissionDenied, RegistrationFailed, UnregistrationFailed }

    public enum NotificationCategoryType { Default, Custom, Dismiss }

    public class FirebasePushNotificationTokenEventArgs : EventArgs
    {
        public string Token { get; }
        public FirebasePushNotificationTokenEventArgs(string token) { Token = token; }
    }

    public class FirebasePushNotificationDataEventArgs : EventArgs
    {
        public IDictionary<string, object> Data { get; }
        public FirebasePushNotificationDataEventArgs(IDictionary<string, object> data) { Data = data; }
    }

    public class FirebasePushNotificationResponseEventArgs : EventArgs
    {
        public string Identifier { get; }
        public IDictionary<string, object> Data { get; }
        public NotificationCategoryType Type { get; }

        public FirebasePushNotificationResponseEventArgs(IDictionary<string, object> data, string identifier = "",
            NotificationCategoryType type = NotificationCategoryType.Default)
        {
            Identifier = identifier;
            Data = data;
            Type = type;
        }
    }

    public class FirebasePushNotificationErrorEventArgs : EventArgs
    {
        public FirebasePushNotificationErrorType Type;
        public string Message { get; }

        public FirebasePushNotificationErrorEventArgs(FirebasePushNotificationErrorType type, string message)
        {
            Type = type;
            Message = message;
        }
    }

    /// <summary>
    /// The real plugin's interface also has members such as Subscribe, Unsubscribe and
    /// RegisterForPushNotifications; this stub has only the token and the five events.
    /// </summary>
    public interface IFirebasePushNotification
    {
        string Token { get; }
        event FirebasePushNotificationTokenEventHandler OnTokenRefresh;
        event FirebasePushNotificationDataEventHandler OnNotificationReceived;
        event FirebasePushNotificationResponseEventHandler OnNotificationOpened;
        event FirebasePushNotificationDataEventHandler OnNotificationDeleted;
        event FirebasePushNotificationErrorEventHandler OnNotificationError;
    }

    /// <summary>The push service of the stand-in phone.</summary>
    public class PhonePushService : IFirebasePushNotification
    {
        public string Token { get; private set; }

        public event FirebasePushNotificationTokenEventHandler OnTokenRefresh;
        public event FirebasePushNotificationDataEventHandler OnNotificationReceived;
        private FirebasePushNotificationResponseEventHandler onNotificationOpened;
        public event FirebasePushNotificationResponseEventHandler OnNotificationOpened
        {
            add { onNotificationOpened += value; FirebasePushNotificationManager.DeliverDelayedResponse(); }
            remove { onNotificationOpened -= value; }
        }
        internal bool HasOpenedHandlers => onNotificationOpened != null;
        public event FirebasePushNotificationDataEventHandler OnNotificationDeleted;
        public event FirebasePushNotificationErrorEventHandler OnNotificationError;

        /// <summary>A new app process starts: no handler is attached yet.</summary>
        internal void Clear()
        {
            OnTokenRefresh = null; OnNotificationReceived = null; onNotificationOpened = null; OnNotificationDeleted = null; OnNotificationError = null;
        }

        /// <summary>A new token is issued: stored, then announced.</summary>
        public void RaiseTokenRefresh(string token)
        {
            // The real plugin gets its token from Firebase Cloud Messaging; here Token holds
            // whatever string the caller passes in.
            Token = token;
            OnTokenRefresh?.Invoke(this, new FirebasePushNotificationTokenEventArgs(token));
        }

        /// <summary>A push arrives while the app is in the foreground.</summary>
        public void RaiseNotificationReceived(IDictionary<string, object> data) =>
            OnNotificationReceived?.Invoke(this, new FirebasePushNotificationDataEventArgs(data));

        /// <summary>The user taps a push in the notification tray.</summary>
        public void RaiseNotificationOpened(IDictionary<string, object> data, string identifier = "",
            NotificationCategoryType type = NotificationCategoryType.Default) =>
            onNotificationOpened?.Invoke(this, new FirebasePushNotificationResponseEventArgs(data, identifier, type));

        public void RaiseNotificationDeleted(IDictionary<string, object> data) =>
            OnNotificationDeleted?.Invoke(this, new FirebasePushNotificationDataEventArgs(data));

        public void RaiseNotificationError(FirebasePushNotificationErrorType type, string message) =>
            OnNotificationError?.Invoke(this, new FirebasePushNotificationErrorEventArgs(type, message));
    }

    public static class CrossFirebasePushNotification
    {
        private static readonly PhonePushService current = new PhonePushService();

        public static IFirebasePushNotification Current => current;

        /// <summary>The same object as Current, with the Raise... methods the phone uses.</summary>
        public static PhonePushService Manager => current;
    }
}
