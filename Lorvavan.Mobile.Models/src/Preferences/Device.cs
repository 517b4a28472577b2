/*
 * A device preference model: a device Guid plus a notification token, compared by value on both.
 */
using System;

namespace Lorvavan.Mobile.Models.Preferences
{
	public class Device : ILorvavanPreferenceModel
	{
		public Guid DeviceGlobalId { get; set; }
		public string NotificationToken { get; set; }

		public override bool Equals(object obj)
		{
			return obj is Device device &&
				   DeviceGlobalId.Equals(device.DeviceGlobalId) &&
				   NotificationToken == device.NotificationToken;
		}

		/// <summary>
		/// Uses the same two fields as Equals, so equal devices share a hash code. A null token
		/// hashes without throwing.
		/// </summary>
		public override int GetHashCode()
		{
			int hashCode = -15922672;
			hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<Guid>.Default.GetHashCode(DeviceGlobalId);
			hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(NotificationToken);
			return hashCode;
		}
	}
}
