using System;
using System.Net.Http;
using System.Net;
using System.Net.Http.Headers;

namespace Lorvavan.Mobile.Bcl.DataAccess.Rest
{
	/// <summary>
	/// <para><b>Timed http response message.</b></para>
	/// <para>Wraps the HttpResponseMessage and adds a ResponseTime property.</para>
	/// </summary>
	public class TimedHttpResponseMessage : IDisposable
	{			
		/// <summary>
		/// All members except ResponseTimeInMilliseconds pass straight through to this wrapped
		/// message, so setters change the underlying response.
		/// </summary>
		readonly HttpResponseMessage _httpResponseMessage;

		/// <summary>
		/// <para><b>Content.</b></para>
		/// </summary>
		public HttpContent Content
		{
			get => _httpResponseMessage.Content;
			set => _httpResponseMessage.Content = value;
		}

		/// <summary>
		/// <para><b>Headers.</b></para>
		/// </summary>
		public HttpResponseHeaders Headers => _httpResponseMessage.Headers;

		/// <summary>
		/// <para><b>Is success status code.</b></para>
		/// </summary>
		public bool IsSucessStatusCode => _httpResponseMessage.IsSuccessStatusCode;

		/// <summary>
		/// <para><b>Reason phrase.</b></para>
		/// </summary>
		public string ReasonPhrase => _httpResponseMessage.ReasonPhrase;

		/// <summary>
		/// <para><b>Request message.</b></para>
		/// </summary>
		public HttpRequestMessage RequestMessage
		{
			get => _httpResponseMessage.RequestMessage;
			set => _httpResponseMessage.RequestMessage = value;
		}

		/// <summary>
		/// <para><b>Response time (in milliseconds).</b></para>
		/// <para>Time elapsed between function call and response.</para>
		/// </summary>
		public long ResponseTimeInMilliseconds { get; set; }

		/// <summary>
		/// <para><b>Status code.</b></para>
		/// </summary>
		public HttpStatusCode StatusCode
		{
			get => _httpResponseMessage.StatusCode;
			set => _httpResponseMessage.StatusCode = value;
		}

		/// <summary>
		/// <para><b>Trailing headers.</b></para>
		/// </summary>
		public HttpResponseHeaders TrailingHeaders => _httpResponseMessage.TrailingHeaders;

		/// <summary>
		/// <para><b>Version.</b></para>
		/// </summary>
		public Version Version
		{
			get => _httpResponseMessage.Version;
			set => _httpResponseMessage.Version = value;
		}

		/// <summary>
		/// <para><b>Constructor.</b></para>
		/// </summary>
		/// <param name="httpResponseMessage">Http response message.</param>
		/// <param name="responseTimeInMilliseconds">Response time in milliseconds.</param>
		public TimedHttpResponseMessage(HttpResponseMessage httpResponseMessage, long responseTimeInMilliseconds)
		{
			_httpResponseMessage = httpResponseMessage;
			// Milliseconds from the start of the send until the response, measured by RestClient;
			// it is settable and not checked.
			ResponseTimeInMilliseconds = responseTimeInMilliseconds;	
		}

		/// <summary>
		/// <para><b>Dispose this instance and underlying HttpResponseMessage resources.</b></para>
		/// </summary>
		public void Dispose()
		{
			// Disposes the wrapped response and its content stream; read Content before this.
			_httpResponseMessage.Dispose();
		}

		/// <summary>
		/// <para><b>Ensures the status code.</b></para>
		/// </summary>
		/// <returns>HttpResponseMessage.</returns>
		public HttpResponseMessage EnsureSuccessStatusCode()
		{
			// Throws HttpRequestException on a non-2xx status; on success returns the inner
			// message, not this wrapper.
			return _httpResponseMessage.EnsureSuccessStatusCode();
		}

		/// <summary>
		/// <para><b>To string (no description).</b></para>
		/// </summary>
		/// <returns>The string.</returns>
		public override string ToString()
		{
			// Delegates to the inner message, so the response time is not part of the text.
			return _httpResponseMessage.ToString();
		}
	}
}
