/*
 * Defines the six fixed navigation menu entries. Each one pairs a numeric identifier, an image
 * file name, a localized title and the view model type to navigate to.
 */
using Lorvavan.Mobile.Localization;
using Lorvavan.Mobile.Models.Mobile;
using Lorvavan.Mobile.Ess.ViewModels;

namespace Lorvavan.Mobile.Ess.Constants
{
    public static class NavigationMenuItems
    {
        /// <summary>
        /// As static readonly fields, the titles are read from StringResources once, when this
        /// class is first initialized, so a later change of culture does not update them.
        /// </summary>
        public static readonly NavigationMenuItem MY_NOTIFICATIONS = new NavigationMenuItem(
            1,
            "notifications.png",
            StringResources.HomeView_MyNotificationsMenuItemTitle,
            typeof(MyNotificationsIndexViewModel));

        public static readonly NavigationMenuItem PAY_STATEMENTS = new NavigationMenuItem(
            2,
            "my_pay_statements.png",
            StringResources.PayStatementsIndexView_Title,
            typeof(MyPayStatementsIndexViewModel));

        public static readonly NavigationMenuItem MY_SCHEDULES = new NavigationMenuItem(
            3,
            "my_schedule.png",
           StringResources.MySchedulesIndexView_Title,
            typeof(MySchedulesIndexViewModel));

        public static readonly NavigationMenuItem MY_TIME_ENTRIES = new NavigationMenuItem(
            4,
            "my_time_entries.png",
           StringResources.MyTimeEntriesIndexView_Title,
            typeof(MyTimeEntriesIndexViewModel));

        public static readonly NavigationMenuItem MY_SHIFT_OFFERS = new NavigationMenuItem(
            5,
            "my_shift_offers.png",
           StringResources.MyShiftOffersIndexView_Title,
            typeof(MyShiftOffersIndexViewModel));

        /// <summary>
        /// Only this entry passes the extra true argument; its meaning is set by
        /// NavigationMenuItem's constructor. The identifiers run 1 to 6 in declaration order.
        /// </summary>
        public static readonly NavigationMenuItem ADMIN_SHIFT_OFFERS = new NavigationMenuItem(
            6,
            "admin_shift_offers.png",
           StringResources.AdminShiftOffersIndexView_Title,
            typeof(AdminShiftOffersIndexViewModel),
           true);
    }
}
