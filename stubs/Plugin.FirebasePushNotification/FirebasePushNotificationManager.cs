// Stand-in for Plugin.FirebasePushNotification's Android part, FirebasePushNotificationManager (not served):
// set up on the phone by the app's Application, and given the intent of an activity started by a tap on a
// notification. ProcessIntent hands the tapped notification's data (the intent's extras) to OnNotificationOpened;
// when the app is not listening yet (cold start) it keeps the response until a handler is attached.
// Initialize (once per app process) registers with the push service: the install's token (kept in the app's files, new on resetToken) is issued.
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;

namespace Plugin.FirebasePushNotification
{
    public static class FirebasePushNotificationManager
    {
        /// <summary>Extra that carries the identifier of the action the user chose on the notification.</summary>
        public const string ActionIdentifierKey = "action_identifier";

        static FirebasePushNotificationResponseEventArgs delayedResponse;

        public static string DefaultNotificationChannelId { get; set; } = "FirebasePushNotificationChannel";

        public static string DefaultNotificationChannelName { get; set; } = "General";

        /// <summary>The channels the app created (id, name).</summary>
        public static IDictionary<string, string> NotificationChannels { get; } = new Dictionary<string, string>();

        /// <summary>The activity type a notification tap opens (the last one that processed an intent).</summary>
        public static Type NotificationActivityType { get; private set; }

        public static bool IsInitialized { get; private set; }

        public static void Initialize(Context context, bool resetToken, bool createDefaultNotificationChannel = true, bool autoRegistration = true)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));
            if (createDefaultNotificationChannel && Build.VERSION.SdkInt >= BuildVersionCodes.O)
                NotificationChannels[DefaultNotificationChannelId] = DefaultNotificationChannelName;
            if (autoRegistration && (resetToken || CrossFirebasePushNotification.Current.Token == null))
                CrossFirebasePushNotification.Manager.RaiseTokenRefresh(Guid.NewGuid().ToString("N")); // registered: the service issues a token
            IsInitialized = true;
            CrossFirebasePushNotification.Manager.Clear(); // Initialize runs once per app process (Application.OnCreate)
            delayedResponse = null;
            string tokenFile = Path.Combine(context.FilesDir.AbsolutePath, "firebase_token");
            if (resetToken || !File.Exists(tokenFile))
                File.WriteAllText(tokenFile, "fcm-" + Guid.NewGuid().ToString("N"));
            if (autoRegistration)
                CrossFirebasePushNotification.Manager.RaiseTokenRefresh(File.ReadAllText(tokenFile));
        }

        public static void ProcessIntent(Activity activity, Intent intent, bool enableDelayedResponse = true)
        {
            NotificationActivityType = activity.GetType();
            Bundle extras = intent?.Extras;
            if (extras == null || extras.IsEmpty)
                return;

            var data = new Dictionary<string, object>();
            foreach (string key in extras.KeySet())
                if (extras.Get(key) != null)
                    data[key] = $"{extras.Get(key)}";
            var response = new FirebasePushNotificationResponseEventArgs(data, extras.GetString(ActionIdentifierKey) ?? string.Empty);

            if (!CrossFirebasePushNotification.Manager.HasOpenedHandlers && enableDelayedResponse)
                delayedResponse = response;
            else
                CrossFirebasePushNotification.Manager.RaiseNotificationOpened(response.Data, response.Identifier, response.Type);
        }

        /// <summary>Hands a kept response to the first handler attached to OnNotificationOpened.</summary>
        internal static void DeliverDelayedResponse()
        {
            FirebasePushNotificationResponseEventArgs response = delayedResponse;
            if (response == null)
                return;
            delayedResponse = null;
            CrossFirebasePushNotification.Manager.RaiseNotificationOpened(response.Data, response.Identifier, response.Type);
        }
    }
}
