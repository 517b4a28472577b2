using Xamarin.Essentials;

namespace Lorvavan.Mobile.Bcl.Xamarin.PlatformServices
{
	/// <summary>
	/// Get mobile device information.
	/// </summary>
	public class MobileDeviceInfoRetriever : IMobileDeviceInfoRetriever
	{
		#region Public methods

		/// <summary>
		///	Gets the manufacturer of the mobile device.
		/// </summary>
		/// <returns>Manufacturer of the mobile device.</returns>
		public string GetManufacturer()
		{
			// Values come straight from the device library on each call and are never cached.
			return DeviceInfo.Manufacturer;
		}

		/// <summary>
		///	Gets the model of the mobile device.
		/// </summary>
		/// <returns>Model of the mobile device.</returns>
		public string GetModel()
		{
			return DeviceInfo.Model;
		}

		/// <summary>
		///	Gets the operating system version of the mobile device.
		/// </summary>
		/// <returns>Operating system version of the mobile device.</returns>
		public string GetOperatingSystemVersion()
		{
			return DeviceInfo.VersionString;
		}

		/// <summary>
		///	Gets the platform of the mobile device.
		/// </summary>
		/// <returns>Platform of the mobile device.</returns>
		public string GetPlatform()
		{
			// The platform is returned as the library's own platform name text, not as a typed
			// value, so callers compare strings.
			string platform = DeviceInfo.Platform.ToString();

			return platform;
		}

		#endregion
	}
}
