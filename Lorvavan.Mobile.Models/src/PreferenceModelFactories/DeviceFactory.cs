/*
 * Builds sample Device objects. The token embeds the seed, but DeviceGlobalId is a new Guid on
 * each call, so two devices from one seed are not Equal.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Mobile.Models.Preferences;

namespace Lorvavan.Mobile.Models.PreferenceModelFactories
{
	public static class DeviceFactory
	{
		public static Device GetDevice(int seed)
		{
			return new Device
			{
				DeviceGlobalId = Guid.NewGuid(),
				NotificationToken = $"NotificationToken{seed}"
			};
		}

		/// <summary>
		/// Yields seeds 1 through count.
		/// </summary>
		public static IEnumerable<Device> GetDevices(int count)
		{
			for (int i = 0; i < count; i++)
				yield return GetDevice(i + 1);
		}
	}
}
