/*
 * Permission kinds, with Unknown first, so it is zero and the default. The rest follow
 * alphabetically, and values are positional, so inserting a member shifts the numbers of every
 * member after it.
 */
namespace Lorvavan.Mobile.Bcl.Xamarin.Permissions
{
    public enum PermissionType
    {
        Unknown,
        Battery,
        CalendarRead,
        CalendarWrite,
        Camera,
        ContactsRead,
        ContactsWrite,
        Flashlight,
        LaunchApp,
        LocationAlways,
        LocationWhenInUse,
        Maps,
        Media,
        Microphone,
        NetworkState,
        Phone,
        Photos,
        Reminders,
        Sensors,
        Sms,
        Speech,
        StorageRead,
        StorageWrite,
        Vibrate
    }
}
