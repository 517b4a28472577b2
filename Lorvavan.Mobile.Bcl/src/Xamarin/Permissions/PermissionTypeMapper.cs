/*
 * Converts between the library's PermissionType values and Xamarin.Essentials permission objects,
 * in both directions and for single values or sequences. The sequence overloads are lazy
 * iterators, so an unsupported entry throws only when enumeration reaches it. PermissionsService
 * calls ToArray on the result, which maps every entry before any request is made.
 */
using System;
using System.Collections.Generic;
using static Xamarin.Essentials.Permissions;

namespace Lorvavan.Mobile.Bcl.Xamarin.Permissions
{
	public static class PermissionTypeMapper
	{
		public static PermissionType Map(BasePermission permission)
		{
			if (permission == null) throw new ArgumentNullException(nameof(permission));

			// Matching uses the runtime type's short name, not the type itself: a subclass with
			// another name throws NotSupportedException, while any class sharing a listed name
			// maps.
			string typeName = permission.GetType().Name;

			switch (typeName)
			{
				// Each case pairs an Essentials class name with the enum member of the same name,
				// so adding a permission needs a case here and another in the reverse switch
				// below.
				case nameof(Battery): return PermissionType.Battery;
				case nameof(CalendarRead): return PermissionType.CalendarRead;
				case nameof(CalendarWrite): return PermissionType.CalendarWrite;
				case nameof(Camera): return PermissionType.Camera;
				case nameof(ContactsRead): return PermissionType.ContactsRead;
				case nameof(ContactsWrite): return PermissionType.ContactsWrite;
				case nameof(Microphone): return PermissionType.Microphone;
				case nameof(Flashlight): return PermissionType.Flashlight;
				case nameof(LaunchApp): return PermissionType.LaunchApp;
				case nameof(LocationAlways): return PermissionType.LocationAlways;
				case nameof(LocationWhenInUse): return PermissionType.LocationWhenInUse;
				case nameof(Maps): return PermissionType.Maps;
				case nameof(Media): return PermissionType.Media;
				case nameof(NetworkState): return PermissionType.NetworkState;
				case nameof(Phone): return PermissionType.Phone;
				case nameof(Photos): return PermissionType.Photos;
				case nameof(Reminders): return PermissionType.Reminders;
				case nameof(Sensors): return PermissionType.Sensors;
				case nameof(Sms): return PermissionType.Sms;
				case nameof(Speech): return PermissionType.Speech;
				case nameof(StorageRead): return PermissionType.StorageRead;
				case nameof(StorageWrite): return PermissionType.StorageWrite;
				case nameof(Vibrate): return PermissionType.Vibrate;
				// Unlisted type names throw rather than mapping to PermissionType.Unknown.
				default: throw new NotSupportedException($"Unhandled permission type: {typeName}");
			}
		}

		public static IEnumerable<PermissionType> Map(IEnumerable<BasePermission> permissions)
		{
			// Runs only as the result is enumerated, so a null sequence or an unsupported entry
			// throws at that point, not when Map is called.
			foreach (BasePermission permission in permissions)
			{
				yield return Map(permission);
			}
		}

		public static BasePermission Map(PermissionType permissionType)
		{
			// Each call creates a new permission object.
			switch (permissionType)
			{
				case PermissionType.Battery: return new Battery();
				case PermissionType.CalendarRead: return new CalendarRead();
				case PermissionType.CalendarWrite: return new CalendarWrite();
				case PermissionType.Camera: return new Camera();
				case PermissionType.ContactsRead: return new ContactsRead();
				case PermissionType.ContactsWrite: return new ContactsWrite();
				case PermissionType.Microphone: return new Microphone();
				case PermissionType.Flashlight: return new Flashlight();
				case PermissionType.LaunchApp: return new LaunchApp();
				case PermissionType.LocationAlways: return new LocationAlways();
				case PermissionType.LocationWhenInUse: return new LocationWhenInUse();
				case PermissionType.Maps: return new Maps();
				case PermissionType.Media: return new Media();
				case PermissionType.NetworkState: return new NetworkState();
				case PermissionType.Phone: return new Phone();
				case PermissionType.Photos: return new Photos();
				case PermissionType.Reminders: return new Reminders();
				case PermissionType.Sensors: return new global::Xamarin.Essentials.Permissions.Sensors();
				case PermissionType.Sms: return new Sms();
				case PermissionType.Speech: return new Speech();
				case PermissionType.StorageRead: return new StorageRead();
				case PermissionType.StorageWrite: return new StorageWrite();
				case PermissionType.Vibrate: return new Vibrate();
				// Unknown falls through to the same exception as undefined enum values, so it
				// never maps to a permission.
				case PermissionType.Unknown:
				default: throw new NotSupportedException($"Unhandled {nameof(PermissionType)}: {permissionType}");
			}
		}

		public static IEnumerable<BasePermission> Map(IEnumerable<PermissionType> permissionTypes)
		{
			// Yields a fresh object per entry, so duplicates in the input produce separate
			// objects.
			foreach (PermissionType permissionType in permissionTypes)
			{
				yield return Map(permissionType);
			}
		}
	}
}
