using System;
using System.Collections.Generic;

namespace Lorvavan.Mobile.Bcl.DataAccess.Rest
{
	/// <summary>
	/// <para><b>Rest configuration used to configure a RestClient.</b></para>
	/// </summary>
	public class RestConfiguration
	{
		/// <summary>
		/// <para><b>Hostname.</b></para>
		/// <para>Base URL including http(s), domain and any optional port number.</para>
		/// </summary>
		public string Hostname { get; set; }

		/// <summary>
		/// <para><b>Default request headers.</b></para>
		/// <para>Single-value headers applicable to all endpoints.</para>
		/// </summary>
		public Dictionary<string, string> DefaultRequestHeaders { get; set; }

		/// <summary>
		/// <para><b>Default request headers collection.</b></para>
		/// <para>Multi-value headers applicable to all endpoints.</para>
		/// </summary>
		public Dictionary<string, IList<string>> DefaultRequestHeadersCollection { get; set; }

		/// <summary>
		/// <para><b>Constructor.</b></para>
		/// </summary>
		public RestConfiguration()
		{
			// Both start empty, never null, so InitializeClient can loop over them without checks.
			DefaultRequestHeaders = new Dictionary<string, string>();
			DefaultRequestHeadersCollection = new Dictionary<string, IList<string>>();
		}
	}
}
