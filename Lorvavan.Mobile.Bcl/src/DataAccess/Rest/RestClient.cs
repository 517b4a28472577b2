using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

using Lorvavan.Mobile.Bcl.Extensions;
using Lorvavan.Mobile.Bcl.Ioc;
using Lorvavan.Mobile.Bcl.Logging;

namespace Lorvavan.Mobile.Bcl.DataAccess.Rest
{
	/// <summary>
	/// <para><b>Rest client.</b></para>
	/// 
	/// <para>
	/// This class wraps the <see cref="HttpClient"/> as well as adds sync versions
	/// (blocking) of the get post put and delete http commands.
	/// </para>
	/// </summary>
	public class RestClient : IRestClient, IDisposable
	{
		/// <summary>
		/// <para><b>Base url.</b></para>
		/// </summary>
		public string BaseUrl { get; protected set; }

		/// <summary>
		/// <para><b>Logger.</b></para>
		/// </summary>
		protected readonly ILogger logger;

		/// <summary>
		/// <para><b>Password obfuscator.</b></para>
		/// </summary>
		protected readonly IPasswordObfuscator passwordObfuscator;

		/// <summary>
		/// <para><b>Http client.</b></para>
		/// </summary>
		protected readonly HttpClient httpClient;

		/// <summary>
		/// <para><b>Client handler.</b></para>
		/// </summary>
		protected readonly HttpClientHandler clientHandler;

		/// <summary>
		/// <para><b>Constructor.</b></para>
		/// </summary>
		public RestClient()
			: this(GetDefaultHttpClientHandler())
		{
		}

		/// <summary>
		/// <para><b>Constructor.</b></para>
		/// 
		/// <para>
		/// Accepts an HttpClientHandler for greater flexibility in cookie management.
		/// </para>
		/// </summary>
		/// <param name="clientHandler">HttpClientHandler</param>
		public RestClient(HttpClientHandler clientHandler)
			: this(clientHandler, true)
		{
		}

		/// <summary>
		/// <para><b>Constructor.</b></para>
		/// 
		/// <para>
		/// Accepts an HttpClientHandler for greater flexibility in cookie management
		/// </para>
		/// 
		/// <para>
		/// Optionally control whether or not to dispose of HttpClientHandler when this object is disposed
		/// </para>
		/// </summary>
		/// <param name="clientHandler">HttpClientHandler</param>
		/// <param name="disposeHandler">HttpClientHandler dispose flag</param>
		public RestClient(HttpClientHandler clientHandler, bool disposeHandler)
		{
			// The handler is kept so cookie helpers can reach its CookieContainer; disposeHandler
			// decides whether disposing the HttpClient also disposes this handler.
			this.clientHandler = clientHandler;

			httpClient = new HttpClient(clientHandler, disposeHandler);

			passwordObfuscator = IocAdapter.SafeGet<IPasswordObfuscator>();

			// With no registered logger, an EmptyLogger stands in so logging calls never need a
			// null check.
			logger = IocAdapter.SafeGet<ILogger>() ?? new EmptyLogger();
		}

		/// <summary>
		/// <para><b>Get default http client handler.</b></para>
		/// </summary>
		/// <returns>Http client handler.</returns>
		static HttpClientHandler GetDefaultHttpClientHandler()
		{
			// A fresh CookieContainer per client, so cookies set by responses are kept and resent
			// only by this instance.
			return new HttpClientHandler
			{				
				CookieContainer = new System.Net.CookieContainer()
			};
		}

		/// <summary>
		/// <para><b>Initialize client.</b></para>
		/// </summary>
		/// <param name="restConfiguration">Rest configuration.</param>
		public void InitializeClient(RestConfiguration restConfiguration)
		{
			logger.LogTrace($"Hostname: {restConfiguration.Hostname}");
			
			BaseUrl = restConfiguration.Hostname;

			// Set default headers applied to all Http requests
			foreach (var configHeader in restConfiguration.DefaultRequestHeaders)
				SetDefaultRequestHeaders(configHeader.Key, configHeader.Value);

			// Both dictionaries are created empty by RestConfiguration, so either loop may run
			// zero times. DefaultRequestHeaders.Add appends, so a name present in both
			// dictionaries, or a second call to InitializeClient, adds values to the same header.
			foreach (var configHeader in restConfiguration.DefaultRequestHeadersCollection)
				SetDefaultRequestHeaders(configHeader.Key, configHeader.Value);
		}

		/// <summary>
		/// <para><b>Set default request headers.</b></para>
		/// </summary>
		/// <param name="name">The header name.</param>
		/// <param name="value">The header value.</param>
		void SetDefaultRequestHeaders(string name, string value)
		{
			// Header values are logged as given, without password masking.
			logger.LogTrace($"Name: {name}, Value: {value}");

			httpClient.DefaultRequestHeaders.Add(name, value);
		}

		/// <summary>
		/// <para><b>Set default request headers.</b></para>
		/// </summary>
		/// <param name="name">The header name.</param>
		/// <param name="values">The header values.</param>
		void SetDefaultRequestHeaders(string name, IEnumerable<string> values)
		{
			logger.LogTrace($"Name: {name}, Values: {string.Join(", ", values)}");

			httpClient.DefaultRequestHeaders.Add(name, values);
		}

		/// <summary>
		/// <para><b>Prints the cookies.</b></para>
		/// </summary>
		/// <param name="path">Path.</param>
		protected void PrintCookies(string path)
		{
			var uri = new Uri(path);
			PrintCookies(uri);
		}

		/// <summary>
		/// <para><b>Prints the cookies.</b></para>
		/// </summary>
		/// <param name="uri">Uri.</param>
		protected void PrintCookies(Uri uri)
		{
			// GetCookies returns only cookies whose domain and path match the uri; the container
			// count logged below covers every domain.
			var cookieCollection = clientHandler.CookieContainer.GetCookies(uri);
			
			var sb = new StringBuilder();
			foreach (System.Net.Cookie cookie in cookieCollection)
			{
				sb.AppendLine($"\tCookie: { cookie.Name } = { cookie.Value }, Expires: { cookie.Expires.ToString("yyyy-MM-dd HH:mm:ss.ffff") }");
			}
			
			logger.LogDebug($"Cookie container has {clientHandler.CookieContainer.Count} cookies");
			logger.LogDebug($"{cookieCollection.Count} cookies matching \"{uri.ToString()}\":\n{sb.ToString()}");
		}

		/// <summary>
		/// <para><b>Clears the cookies.</b></para>
		/// <para>Invalidates all cookies</para>
		/// </summary>
		public void ClearCookies()
		{
			// Only cookies matching BaseUrl are expired; cookies for other hosts stay in the
			// container. BaseUrl must be set by InitializeClient first, or new Uri throws.
			var uri = new Uri(BaseUrl);
			var cookieCollection = clientHandler.CookieContainer.GetCookies(uri);
			
			foreach (System.Net.Cookie cookie in cookieCollection)
			{
				// Setting Expired marks each cookie so the container stops returning and sending
				// it.
				cookie.Expired = true;
			}
		}

		/// <summary>
		/// <para><b>Sends the http request (async).</b></para>
		/// </summary>
		/// <returns>Http response message.</returns>
		/// <param name="httpMethod">Http method.</param>
		/// <param name="path">Path.</param>
		Task<TimedHttpResponseMessage> SendAsync(HttpMethod httpMethod, string path)
		{
			// The string path must be absolute here, since HttpClient.BaseAddress is never set;
			// callers pass BaseUrl + path.
			var request = new HttpRequestMessage(httpMethod, path);
			return SendAsync(request);
		}

		/// <summary>
		/// <para><b>Sends the http request (async).</b></para>
		/// </summary>
		/// <returns>Http response message.</returns>
		/// <param name="httpMethod">Http method.</param>
		/// <param name="path">Path.</param>
		/// <param name="content">Content.</param>
		Task<TimedHttpResponseMessage> SendAsync(HttpMethod httpMethod, string path, StringContent content)
		{
			// Built with an absolute Uri because the HttpClient has no BaseAddress; a relative
			// path throws UriFormatException here.
			var request = new HttpRequestMessage
			{
				Content    = content,
				Method     = httpMethod,
				RequestUri = new Uri(path)
			};

			return SendAsync(request);
		}
		
		/// <summary>
		/// <para><b>Sends the http request (async).</b></para>
		/// </summary>
		/// <returns>Http response message.</returns>
		/// <param name="request">Request.</param>
		Task<TimedHttpResponseMessage> SendAsync(HttpRequestMessage request)
		{
			// The stopwatch covers the full send until headers arrive, including connection setup,
			// as measured from this call.
			var stopwatch = System.Diagnostics.Stopwatch.StartNew();
			var task = httpClient.SendAsync(request)
				.ContinueWith(response => 
				{
					// ContinueWith runs on faulted or cancelled sends too; GetAwaiter().GetResult()
					// then rethrows the original exception, so awaiting callers see it unwrapped.
					stopwatch.Stop();
					return new TimedHttpResponseMessage(response.GetAwaiter().GetResult(), stopwatch.ElapsedMilliseconds);
				});

			return task;
		}

		#region Gets
		/// <summary>
		/// <para><b>Gets the string (async).</b></para>
		/// </summary>
		/// <returns>The string from the rest endpoint.</returns>
		/// <param name="path">Path.</param>
		public Task<string> GetStringAsync(string path)
		{
			var url = BaseUrl + path;
			// Only the relative path is masked and logged, not BaseUrl; the request uses the full
			// url.
			var logText = passwordObfuscator.ObfuscatePassword(path);

			logger.LogTrace(logText);

			return httpClient.GetStringAsync(url);
		}

		/// <summary>
		/// <para><b>Gets the byte array (async).</b></para>
		/// </summary>
		/// <returns>The byte array from the rest endpoint.</returns>
		/// <param name="path">Path.</param>
		public Task<byte[]> GetByteArrayAsync(string path)
		{
			string url = BaseUrl + path;
			var logText    = passwordObfuscator.ObfuscatePassword(path);
			
			logger.LogTrace(logText);

			return httpClient.GetByteArrayAsync(url);
		}

		/// <summary>
		/// <para><b>Gets the Stream (async).</b></para>
		/// </summary>
		/// <returns>The stream from the rest endpoint.</returns>
		/// <param name="path">Path.</param>
		public Task<Stream> GetStreamAsync(string path)
		{
			string url = BaseUrl + path;
			var logText = passwordObfuscator.ObfuscatePassword(path);

			logger.LogTrace(logText);

			return httpClient.GetStreamAsync(url);
		}

		/// <summary>
		/// <para><b>Gets the http response message (async).</b></para>
		/// </summary>
		/// <returns>The http response message.</returns>
		/// <param name="path">Path.</param>
		public Task<TimedHttpResponseMessage> GetAsync(string path)
		{
			string url = BaseUrl + path;
			var logText = passwordObfuscator.ObfuscatePassword(path);

			logger.LogTrace(logText);

			return SendAsync(HttpMethod.Get, url);
		}

		/// <summary>
		/// <para><b>Gets the string (sync).</b></para>
		/// </summary>
		/// <returns>The string from the rest endpoint.</returns>
		/// <param name="path">Path.</param>
		public string GetString(string path)
		{
			string url = BaseUrl + path;
			var logText = passwordObfuscator.ObfuscatePassword(path);

			logger.LogTrace(logText);

			// .Result blocks the calling thread until the response arrives, and failures surface
			// as AggregateException.
			string content = httpClient.GetStringAsync(url).Result;
			return content;
		}

		/// <summary>
		/// <para><b>Gets the byte array (sync).</b></para>
		/// </summary>
		/// <returns>The byte array from the rest endpoint.</returns>
		/// <param name="path">Path.</param>
		public byte[] GetByteArray(string path)
		{
			string url = BaseUrl + path;
			var logText = passwordObfuscator.ObfuscatePassword(path);

			logger.LogTrace(logText);

			byte[] content = httpClient.GetByteArrayAsync(url).Result;
			return content;
		}

		/// <summary>
		/// <para><b>Gets the stream (sync).</b></para>
		/// </summary>
		/// <returns>The stream from the rest endpoint.</returns>
		/// <param name="path">Path.</param>
		public Stream GetStream(string path)
		{
			string url = BaseUrl + path;
			var logText = passwordObfuscator.ObfuscatePassword(path);

			logger.LogTrace(logText);

			Stream content = httpClient.GetStreamAsync(url).Result;
			return content;
		}

		/// <summary>
		/// <para><b>Gets the http response message (sync).</b></para>
		/// </summary>
		/// <returns>The get.</returns>
		/// <param name="path">Path.</param>
		public TimedHttpResponseMessage Get(string path)
		{
			string url = BaseUrl + path;
			var logText = passwordObfuscator.ObfuscatePassword(path);

			logger.LogTrace(logText);
			
			// Blocks on the timed send; the returned message must be disposed by the caller to
			// release the response.
			TimedHttpResponseMessage responseMessage = SendAsync(HttpMethod.Get, url).Result;
			return responseMessage;
		}
		#endregion

		#region Posts
		/// <summary>
		/// <para><b>Post the http response message (async).</b></para>
		/// </summary>
		/// <param name="path">Path.</param>
		/// <returns>Http response message.</returns>
		public Task<TimedHttpResponseMessage> PostAsync(string path)
		{
			return PostAsync(path, string.Empty);
		}

		/// <summary>
		/// <para><b>Post the http response message (async).</b></para>
		/// </summary>
		/// <param name="path">Path.</param>
		/// <param name="contentJson">Content.</param>
		/// <returns>Http response message.</returns>
		public Task<TimedHttpResponseMessage> PostAsync(string path, string contentJson)
		{
			return PostAsync(path, contentJson, null);
		}

		/// <summary>
		/// <para><b>Posts the http response message (async).</b></para>
		/// </summary>
		/// <returns>Http response message.</returns>
		/// <param name="path">Path.</param>
		/// <param name="contentJson">Content.</param>
		/// <param name="headers">Headers.</param>
		public Task<TimedHttpResponseMessage> PostAsync(string path, string contentJson, ContentHeaderCollection headers)
		{
			string url = BaseUrl + path;

			// Null headers are shown as "NULL" in the trace line rather than omitted.
			string headersString = headers?.ToString() ?? "NULL";
			var logText = passwordObfuscator.ObfuscatePassword($"Path: \"{url}\", Content: \"{contentJson}\", Headers: {headersString}");
			logger.LogTrace(logText);

			// Post sends UTF-8 with a Content-Type of application/json; Put below does the same.
			var content = new StringContent(contentJson, Encoding.UTF8, "application/json");
			content.AddContentHeaders(headers);

			return SendAsync(HttpMethod.Post, url, content);
		}

		/// <summary>
		/// <para><b>Posts the http response message (sync).</b></para>
		/// </summary>
		/// <param name="path">Path.</param>
		/// <returns>Http response message.</returns>
		public TimedHttpResponseMessage Post(string path)
		{
			return Post(path, string.Empty);
		}

		/// <summary>
		/// <para><b>Posts the http response message (sync).</b></para>
		/// </summary>
		/// <param name="path">Path.</param>
		/// <param name="contentJson">Content.</param>
		/// <returns>Http response message.</returns>
		public TimedHttpResponseMessage Post(string path, string contentJson)
		{
			return Post(path, contentJson, null);
		}

		/// <summary>
		/// <para><b>Posts the http response message (sync).</b></para>
		/// </summary>
		/// <returns>Http response message.</returns>
		/// <param name="path">Path.</param>
		/// <param name="contentJson">Content.</param>
		/// <param name="headers">Headers.</param>
		public TimedHttpResponseMessage Post(string path, string contentJson, ContentHeaderCollection headers)
		{
			string url = BaseUrl + path;

			string headersString = headers?.ToString() ?? "NULL";
			var logText = passwordObfuscator.ObfuscatePassword($"Path: \"{url}\", Content: \"{contentJson}\", Headers: {headersString}");
			logger.LogTrace(logText);

			var content = new StringContent(contentJson, Encoding.UTF8, "application/json");
			content.AddContentHeaders(headers);

			TimedHttpResponseMessage responseMessage = SendAsync(HttpMethod.Post, url, content).Result;
			return responseMessage;
		}
		#endregion

		#region Puts
		/// <summary>
		/// <para><b>Puts the http response message (async).</b></para>
		/// </summary>
		/// <returns>Http response message.</returns>
		/// <param name="path">Path.</param>
		/// <param name="contentJson">Content.</param>
		public Task<TimedHttpResponseMessage> PutAsync(string path, string contentJson)
		{
			return PutAsync(path, contentJson, null);
		}

		/// <summary>
		/// <para><b>Puts the http response message (async).</b></para>
		/// </summary>
		/// <returns>Http response message.</returns>
		/// <param name="path">Path.</param>
		/// <param name="contentJson">Content.</param>
		/// <param name="headers">Headers.</param>
		public Task<TimedHttpResponseMessage> PutAsync(string path, string contentJson, ContentHeaderCollection headers)
		{
			string url = BaseUrl + path;
			var logText = passwordObfuscator.ObfuscatePassword("Path: \"" + url + "\", Content: \"" + contentJson + "\", Headers: " + (headers?.ToString() ?? "NULL"));

			logger.LogTrace(logText);

			// The body goes out as UTF-8 application/json, as in Post.
			var content = new StringContent(contentJson, Encoding.UTF8, "application/json");
			content.AddContentHeaders(headers);

			return SendAsync(HttpMethod.Put, url, content);
		}

		/// <summary>
		/// <para><b>Puts the http response message (sync).</b></para>
		/// </summary>
		/// <returns>Http response message.</returns>
		/// <param name="path">Path.</param>
		/// <param name="contentJson">Content.</param>
		public TimedHttpResponseMessage Put(string path, string contentJson)
		{
			return Put(path, contentJson, null);
		}

		/// <summary>
		/// <para><b>Puts the http response message (sync).</b></para>
		/// </summary>
		/// <returns>Http response message.</returns>
		/// <param name="path">Path.</param>
		/// <param name="contentJson">Content.</param>
		/// <param name="headers">Headers.</param>
		public TimedHttpResponseMessage Put(string path, string contentJson, ContentHeaderCollection headers)
		{
			string url = BaseUrl + path;
			var logText = passwordObfuscator.ObfuscatePassword("Path: \"" + url + "\", Content: \"" + contentJson + "\", Headers: " + (headers?.ToString() ?? "NULL"));

			logger.LogTrace(logText);

			var content = new StringContent(contentJson, Encoding.UTF8, "application/json");
			content.AddContentHeaders(headers);

			TimedHttpResponseMessage responseMessage = SendAsync(HttpMethod.Put, url, content).Result;
			return responseMessage;
		}
		#endregion

		#region Deletes
		/// <summary>
		/// <para><b>Deletes the http response message (async).</b></para>
		/// </summary>
		/// <returns>Http response message.</returns>
		/// <param name="path">Path.</param>
		public Task<TimedHttpResponseMessage> DeleteAsync(string path)
		{
			string url = BaseUrl + path;
			// Delete masks and logs the full URL including BaseUrl, where the Get methods log only
			// the relative path.
			var        logText = passwordObfuscator.ObfuscatePassword(url);
			logger.LogTrace(logText);

			return SendAsync(HttpMethod.Delete, url);
		}

		/// <summary>
		/// <para><b>Deletes the http response message (sync).</b></para>
		/// </summary>
		/// <returns>Http response message.</returns>
		/// <param name="path">Path.</param>
		public TimedHttpResponseMessage Delete(string path)
		{
			string url = BaseUrl + path;
			var        logText = passwordObfuscator.ObfuscatePassword(url);
			logger.LogTrace(logText);

			TimedHttpResponseMessage response = SendAsync(HttpMethod.Delete, url).Result;
			return response;
		}
		#endregion

		#region Dispose Pattern

		/// <summary>
		/// <para><b>Destructor.</b></para>
		/// </summary>
		~RestClient()
		{
			// Called from the finalizer with false, so managed objects, which may already be
			// finalized, are not touched.
			Dispose(false);
		}

		/// <summary>
		/// <para><b>Dispose this instance and all resources.</b></para>
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// <para><b>Dispose the specified disposing.</b></para>
		/// </summary>
		/// <param name="disposing">Dispose flag</param>
		void Dispose(bool disposing)
		{
			// Only the HttpClient is disposed; it disposes clientHandler as well when
			// disposeHandler was true at construction.
			if (!disposing) return;
			
			httpClient.Dispose();
		}

		#endregion
	}
}
