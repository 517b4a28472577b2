/*
 * Key names the notification mapper looks up in a push payload dictionary; the sender must use the
 * same names in its data.
 */
namespace Lorvavan.Mobile.Ess.Notifications
{
    public class NotificationPayloadComponents
    {
        public const string TITLE_KEY = "title";
        public const string BODY_KEY = "body";
        public const string MODEL_TYPE_KEY = "NotificationModelType";
        public const string MODEL_GUID_KEY = "NotificationModelGuid";
        public const string MESSAGE_COUNT_KEY = "MessageCount";
    }
}
