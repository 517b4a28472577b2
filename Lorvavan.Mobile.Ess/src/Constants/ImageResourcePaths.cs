/*
 * Constant file names for the app's image resources, so code refers to each image by a named
 * constant rather than a literal string. Several screens come as a pair, a plain image and a
 * _NAV_BAR variant, kept as separate constants so that either file can be replaced on its own.
 */
namespace Lorvavan.Mobile.Ess.Constants
{
    public static class ImageResourcePaths
    {
        public const string ADD = "add.png";
        public const string ADMIN_SHIFT_OFFERS = "admin_shift_offers.png";
        public const string ADMIN_SHIFT_OFFERS_NAV_BAR = "admin_shift_offers_nav_bar.png";
        public const string ALARM = "alarm.png";
        public const string EMPTY = "empty.png";
        /// <summary>
        /// DISABLED_, START_ and END_ each have a break, meal and shift image, giving one image per
        /// state for each of those three actions.
        /// </summary>
        public const string DISABLED_BREAK = "disabled_break.png";
        public const string DISABLED_MEAL = "disabled_meal.png";
        public const string DISABLED_SHIFT = "disabled_shift.png";
        public const string END_BREAK = "end_break.png";
        public const string END_MEAL = "end_meal.png";
        public const string END_SHIFT = "end_shift.png";
        public const string HOME = "home.png";
        public const string INFO = "info.png";
        public const string LOCATION = "location.png";
        public const string LOGOUT = "logout.png";
        public const string MAP = "map.png";
        public const string MY_PAY_STATEMENTS = "my_pay_statements.png";
        public const string MY_PAY_STATEMENTS_NAV_BAR = "my_pay_statements_nav_bar.png";
        /// <summary>
        /// These two constant names are plural while their file names are singular (my_schedule),
        /// so search by the constant rather than by the file name.
        /// </summary>
        public const string MY_SCHEDULES = "my_schedule.png";
        public const string MY_SCHEDULES_NAV_BAR = "my_schedule_nav_bar.png";
        public const string MY_SHIFT_OFFERS = "my_shift_offers.png";
        public const string MY_SHIFT_OFFERS_NAV_BAR = "my_shift_offers_nav_bar.png";
        public const string MY_TIME_ENTRIES = "my_time_entries.png";
        public const string MY_TIME_ENTRIES_NAV_BAR = "my_time_entries_nav_bar.png";
        public const string NOTIFICATIONS = "notifications.png";
        public const string NOTIFICATION_ICON = "notification_icon.png";
        public const string NOTIFICATIONS_NAV_BAR = "notifications_nav_bar.png";
        public const string PROFILE = "profile.png";
        /// <summary>
        /// READ and UNREAD form a pair, one image for each state of an item.
        /// </summary>
        public const string READ = "read.png";
        public const string SELECT = "select.png";
        /// <summary>
        /// Two sizes of the same shift offer message image, each with its own file.
        /// </summary>
        public const string SHIFT_OFFER_MESSAGE_SMALL = "shift_offer_message_small.png";
        public const string SHIFT_OFFER_MESSAGE_LARGE = "shift_offer_message_large.png";
        public const string START_BREAK = "start_break.png";
        public const string START_MEAL = "start_meal.png";
        public const string START_SHIFT = "start_shift.png";
        public const string SWIPE = "swipe.png";
        public const string UNREAD = "unread.png";
        public const string LORVAVAN_MOBILE = "lorvavan_mobile.png";
        public const string WARNING = "warning.png";
        /// <summary>
        /// Small variant kept beside WARNING as its own file, so callers pick the size through the
        /// constant.
        /// </summary>
        public const string WARNING_SMALL = "warning_small.png";
        public const string X = "x.png";
    }
}
