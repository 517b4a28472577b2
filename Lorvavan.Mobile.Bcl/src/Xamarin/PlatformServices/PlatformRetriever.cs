using System;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.PlatformServices
{
	/// <summary>
	/// Provide access to the platform of the application.
	/// </summary>
	public class PlatformRetriever : IPlatformRetriever
	{
		#region IPlatformRetriever implementation

		/// <summary>
		/// Retrieves the form factor of the device.
		/// </summary>
		/// <returns>The platform form factor of the device.</returns>
		/// <exception cref="System.NotSupportedException">The form factor is not supported by the platform retriever.</exception>
		public FormFactor GetFormFactor()
		{
			// Only phone and tablet are mapped; desktop, TV, watch or an unknown idiom throws
			// rather than falling back to a default.
			TargetIdiom idiom = Device.Idiom;

			switch (idiom)
			{
				case TargetIdiom.Phone:
					return FormFactor.Phone;
				case TargetIdiom.Tablet:
					return FormFactor.Tablet;
				default:
					throw new NotSupportedException($"Unhandled form factor: {idiom}");
			}
		}

		/// <summary>
		/// Retrieves the platform of the device.
		/// </summary>
		/// <returns>The platform of the device.</returns>
		/// <exception cref="System.NotSupportedException">The platform is not supported by the platform retriever.</exception>
		public Platform GetPlatform()
		{
			string platform = Device.RuntimePlatform;

			// Only Android and iOS are recognised; any other runtime platform throws, so callers
			// on other platforms must catch or avoid this call.
			switch (platform)
			{
				case Device.Android:
					return Platform.Android;
				case Device.iOS:
					return Platform.iOS;
				default:
					throw new NotSupportedException("Unhandled platform: " + platform);
			}
		}

		#endregion
	}
}
