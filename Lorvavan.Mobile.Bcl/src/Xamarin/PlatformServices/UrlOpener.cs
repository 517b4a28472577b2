using System;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.PlatformServices
{
	/// <summary>
	/// Url opening service implementation.
	/// </summary>
	public class UrlOpener : IUrlOpener
	{
		#region IUrlOpener implementation

		/// <summary>
		/// Open the specified URL.
		/// </summary>
		/// <param name="urlPath">URL to open.</param>
		public void OpenUrl(string urlPath)
		{
			// A string that is null or not an absolute URI throws from the Uri constructor before
			// anything is opened.
			this.OpenUrl(new Uri(urlPath));
		}

		/// <summary>
		/// Open the specified URL.
		/// </summary>
		/// <param name="url">URL to open.</param>
		public void OpenUrl(Uri url)
		{
			Device.OpenUri(url);
		}

		#endregion
	}
}
