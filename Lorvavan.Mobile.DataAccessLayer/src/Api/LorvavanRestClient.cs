/*
 * Sends GET, POST, PUT and DELETE requests through the base RestClient, in blocking and awaitable
 * forms, and hands each response body to objectDeserializer to produce a CommonResponse<object>.
 * Every call that returns a CommonResponse follows one path: print cookies, send, read the body,
 * write a timed debug line through BuildLogOutput, print cookies again, deserialize. Any exception
 * on that path goes to BuildExceptionResponse, which logs it, reports it to App Center with
 * request and response details, and returns a failed response. The byte-array calls skip
 * deserialization and error wrapping. PortalHost and BaseUrl are shared client state that affect
 * every later request and log line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Mobile.Bcl.Extensions;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Models.Mappers;
using Lorvavan.Mobile.Bcl.DataAccess.Rest;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
	/// <summary>
	/// Wraps the base REST calls so that each one logs its URL, timing, status and body, and so
	/// that any exception becomes an error CommonResponse instead of being thrown.
	/// </summary>
	public class LorvavanRestClient : RestClient, ILorvavanRestClient
	{
		/// <summary>
		/// Turns a raw response body into the CommonResponse&lt;object&gt; that the wrappers
		/// return; the byte-array calls are the only ones that do not use it.
		/// </summary>
		private readonly ICommonResponseDeserializer<object> objectDeserializer;
		/// <summary>
		/// Receives the exception together with the property dictionary built in
		/// BuildExceptionResponse.
		/// </summary>
		private readonly IAppCenterErrorLogger appCenterErrorLogger;

		/// <summary>
		/// Only SetPortalHost assigns this, so it always matches the value last passed to the
		/// default header.
		/// </summary>
		public string PortalHost { get; private set; }

		/// <summary>
		/// The certificate callback is attached to the handler here, so it is in place before the
		/// first request this client sends.
		/// </summary>
		public LorvavanRestClient(ICommonResponseDeserializer<object> od, IAppCenterErrorLogger acel)
		{
			objectDeserializer = od;
			appCenterErrorLogger = acel;

			// Accepts a server certificate only when the platform's own validation reported no SSL
			// policy errors.
			clientHandler.ServerCertificateCustomValidationCallback += (message, certificate, chain, errors) => errors == SslPolicyErrors.None;
		}

		/// <summary>
		/// A null or empty host is passed through as given; nothing here checks it.
		/// </summary>
		public void SetPortalHost(string portalHost)
		{
			PortalHost = portalHost;
			// Sent as a default header, so every later request from this client carries the
			// current portal host until it is set again.
			httpClient.DefaultRequestHeaders.Set("PortalHost", PortalHost);
		}

		/// <summary>
		/// BaseUrl is read again when each log line and report URL is built, so changing it affects
		/// later output as well as later requests.
		/// </summary>
		public void SetBaseUrl(string hostname)
		{
			BaseUrl = hostname;
		}

		/// <summary>
		/// Calls the base implementation directly and adds nothing.
		/// </summary>
		public void ClearCookies()
		{
			base.ClearCookies();
		}

		/// <summary>
		/// The response is null when the request itself threw, so headers stay null and the status
		/// code falls back to Unused for the report.
		/// </summary>
		private CommonResponse<object> BuildExceptionResponse(Exception ex, string fullPath, string responseContent, TimedHttpResponseMessage response)
		{
			// For example, if the send throws on a failed connection, response is still null: the
			// headers stay null and the report shows "NOT SET", and the status becomes Unused,
			// shown as "Unused (306)".
			var responseHeaders = response?.Headers;
			var responseStatusCode = response?.StatusCode ?? HttpStatusCode.Unused;

			return BuildExceptionResponse(ex, fullPath, responseContent, responseStatusCode, responseHeaders);
		}

		/// <summary>
		/// Both overloads end here; the first one only pulls the status and headers out of a
		/// response that may be null.
		/// </summary>
		private CommonResponse<object> BuildExceptionResponse(Exception ex, string fullPath, string responseContent, HttpStatusCode responseStatusCode, System.Net.Http.Headers.HttpResponseHeaders responseHeaders)
		{
			// Logs the original path before the empty-value placeholders below replace it.
			logger.LogError(fullPath, ex);

			// Blank values become "NOT SET" so the App Center report shows an explicit marker
			// rather than an empty property.
			if (string.IsNullOrEmpty(fullPath)) fullPath = "NOT SET";
			// The content is still the empty string when the exception came from the send itself,
			// before any body was read.
			if (string.IsNullOrEmpty(responseContent)) responseContent = "NOT SET";

			// Only the client's default headers are reported; content headers passed to the Post
			// and Put overloads do not appear here.
			var requestHeaders = httpClient.DefaultRequestHeaders?.Stringify() ?? "NOT SET";
			var responseHeadersString = responseHeaders?.Stringify() ?? "NOT SET";

			// The status code shows as both name and number, for example "NotFound (404)", so the
			// report can be searched by either.
			var extraProperties = new Dictionary<string, string>
			{
				{ "url", fullPath },
				{ "default request headers", requestHeaders },
				{ "response content", responseContent },
				{ "response status code", $"{responseStatusCode} ({(int)responseStatusCode})" },
				{ "response headers", responseHeadersString }
			};

			// The report is sent before the failed response is built, so it is sent whether or not
			// the caller looks at the result.
			appCenterErrorLogger.LogError(ex, extraProperties);

			// Callers always get a generic message here; the details go only to the logs and the
			// report.
			var response = new CommonResponse<object>
			{
				Exception = ex,
				Messages = new List<string> { "Unexpected response from server" },
				Payload = null,
				Status = ResponseStatus.Failed
			};

			// Status Failed is what tells callers the call failed, because no exception leaves
			// these wrappers.
			return response;
		}

		private string BuildLogOutput(string relativeUrl, HttpStatusCode responseStatusCode, string responseContentString, long timeTakenMs)
		{
			var logOutput = $"URL: \"{BaseUrl}{relativeUrl}\"|Time Taken: {timeTakenMs:N0} ms|Status Code: {responseStatusCode} ({(int)responseStatusCode})|Response: {responseContentString}";

			return passwordObfuscator.ObfuscatePassword(logOutput);
		}

		/// <summary>
		/// Every request wrapper follows the same order: print cookies, send, read the body, log,
		/// print cookies again, deserialize. Cookies are printed on both sides so that changes made
		/// by the response show up in the log.
		/// </summary>
		public CommonResponse<object> Get(string queryString)
		{
			// Starts empty rather than null, so a failure before the body is read still reaches
			// the report as "NOT SET".
			var responseContentString = string.Empty;
			// Stays null if the base call throws, which is how BuildExceptionResponse tells a
			// failed send from a failed read or deserialize.
			TimedHttpResponseMessage response = null;

			try
			{
				PrintCookies(BaseUrl);

				// The status is not checked here; a non-success response has its body read and
				// deserialized like any other.
				response = base.Get(queryString);

				// Blocks on the async read; this overload runs synchronously.
				responseContentString = response.Content.ReadAsStringAsync().Result;

				// queryString is the relative part; BuildLogOutput adds BaseUrl in front of it for
				// the log.
				var logOutput = BuildLogOutput(queryString, response.StatusCode, responseContentString, response.ResponseTimeInMilliseconds);

				logger.LogDebug(logOutput);

				PrintCookies(BaseUrl);

				// A deserialization failure is caught below, and the raw body it failed on is
				// attached to the report.
				return objectDeserializer.Deserialize(responseContentString);
			}
			catch (Exception ex)
			{
				// Uses BaseUrl as it is when the exception is caught, which matches the request
				// unless BaseUrl was changed in between.
				var fullPath = BaseUrl + queryString;

				return BuildExceptionResponse(ex, fullPath, responseContentString, response);
			}
		}

		public async Task<CommonResponse<object>> GetAsync(string queryString)
		{
			var responseContentString = string.Empty;
			TimedHttpResponseMessage response = null;

			try
			{
				PrintCookies(BaseUrl);

				// Because the await is inside the try, a faulted send is caught below just as the
				// blocking version's exceptions are.
				response = await base.GetAsync(queryString);

				// Here the read is awaited, so a failed read reaches the catch as its own
				// exception, whereas Task.Result in the blocking overloads wraps it in an
				// AggregateException.
				responseContentString = await response.Content.ReadAsStringAsync();

				var logOutput = BuildLogOutput(queryString, response.StatusCode, responseContentString, response.ResponseTimeInMilliseconds);

				logger.LogDebug(logOutput);

				PrintCookies(BaseUrl);

				return objectDeserializer.Deserialize(responseContentString);
			}
			catch (Exception ex)
			{
				var fullPath = BaseUrl + queryString;

				return BuildExceptionResponse(ex, fullPath, responseContentString, response);
			}
		}

		/// <summary>
		/// Unlike the other wrappers, the byte-array calls have no try/catch, so exceptions reach
		/// the caller.
		/// </summary>
		public async Task<byte[]> GetByteArrayAsync(string queryString)
		{
			PrintCookies(BaseUrl);

			// If this throws, the second PrintCookies and the log line are skipped.
			var data = await base.GetByteArrayAsync(queryString);

			PrintCookies(BaseUrl);

			// A null or empty result logs a warning and is still returned unchanged.
			if (data?.Any() == true)
				logger.LogDebug("URL: \"" + queryString + "\"|Data retrieved: " + data.Length.ToString("N2") + " bytes");
			else
				logger.LogWarning("URL: \"" + queryString + "\"|No data returned");

			return data;
		}

		public byte[] GetByteArray(string queryString)
		{
			PrintCookies(BaseUrl);

			// The blocking byte-array form shares the same rule: no try/catch, so any exception
			// reaches the caller.
			var data = base.GetByteArray(queryString);

			PrintCookies(BaseUrl);

			// data?.Any() gives null for a null array and false for an empty one; neither equals
			// true, so both take the warning branch.
			if (data?.Any() == true)
				logger.LogDebug("URL: \"" + queryString + "\"|Data retrieved: " + data.Length.ToString("N2") + " bytes");
			else
				logger.LogWarning("URL: \"" + queryString + "\"|No data returned");

			return data;
		}

		public CommonResponse<object> Post(string queryString)
		{
			var responseContentString = string.Empty;
			TimedHttpResponseMessage response = null;

			try
			{
				PrintCookies(BaseUrl);

				// This overload sends a POST to queryString with no body argument.
				response = base.Post(queryString);

				// A failure inside ReadAsStringAsync reaches the catch wrapped in an
				// AggregateException, and that wrapper is what gets reported.
				responseContentString = response.Content.ReadAsStringAsync().Result;

				var logOutput = BuildLogOutput(queryString, response.StatusCode, responseContentString, response.ResponseTimeInMilliseconds);

				logger.LogDebug(logOutput);

				PrintCookies(BaseUrl);

				return objectDeserializer.Deserialize(responseContentString);
			}
			catch (Exception ex)
			{
				var fullPath = BaseUrl + queryString;

				return BuildExceptionResponse(ex, fullPath, responseContentString, response);
			}
		}

		public CommonResponse<object> Post(string queryString, string contentJson)
		{
			var responseContentString = string.Empty;
			TimedHttpResponseMessage response = null;

			try
			{
				PrintCookies(BaseUrl);

				// contentJson is passed unchanged to the base Post; it is not logged here, so
				// request bodies do not appear in the debug line or the report.
				response = base.Post(queryString, contentJson);

				responseContentString = response.Content.ReadAsStringAsync().Result;

				var logOutput = BuildLogOutput(queryString, response.StatusCode, responseContentString, response.ResponseTimeInMilliseconds);

				logger.LogDebug(logOutput);

				PrintCookies(BaseUrl);

				return objectDeserializer.Deserialize(responseContentString);
			}
			catch (Exception ex)
			{
				var fullPath = BaseUrl + queryString;

				return BuildExceptionResponse(ex, fullPath, responseContentString, response);
			}
		}

		public CommonResponse<object> Post(string queryString, string contentJson, ContentHeaderCollection headers)
		{
			var responseContentString = string.Empty;
			TimedHttpResponseMessage response = null;

			try
			{
				PrintCookies(BaseUrl);

				// The extra content headers go only to the base call; the report still lists only
				// the default request headers.
				response = base.Post(queryString, contentJson, headers);

				responseContentString = response.Content.ReadAsStringAsync().Result;

				var logOutput = BuildLogOutput(queryString, response.StatusCode, responseContentString, response.ResponseTimeInMilliseconds);

				logger.LogDebug(logOutput);

				PrintCookies(BaseUrl);

				return objectDeserializer.Deserialize(responseContentString);
			}
			catch (Exception ex)
			{
				var fullPath = BaseUrl + queryString;

				return BuildExceptionResponse(ex, fullPath, responseContentString, response);
			}
		}

		public async Task<CommonResponse<object>> PostAsync(string queryString)
		{
			var responseContentString = string.Empty;
			TimedHttpResponseMessage response = null;

			try
			{
				PrintCookies(BaseUrl);

				// Same order as the blocking Post, with each step awaited.
				response = await base.PostAsync(queryString);

				responseContentString = await response.Content.ReadAsStringAsync();

				var logOutput = BuildLogOutput(queryString, response.StatusCode, responseContentString, response.ResponseTimeInMilliseconds);

				logger.LogDebug(logOutput);

				PrintCookies(BaseUrl);

				return objectDeserializer.Deserialize(responseContentString);
			}
			catch (Exception ex)
			{
				var fullPath = BaseUrl + queryString;

				return BuildExceptionResponse(ex, fullPath, responseContentString, response);
			}
		}

		public async Task<CommonResponse<object>> PostAsync(string queryString, string contentJson)
		{
			var responseContentString = string.Empty;
			TimedHttpResponseMessage response = null;

			try
			{
				PrintCookies(BaseUrl);

				// A JSON body is sent as in the blocking overload; only the response side is
				// logged.
				response = await base.PostAsync(queryString, contentJson);

				responseContentString = await response.Content.ReadAsStringAsync();

				var logOutput = BuildLogOutput(queryString, response.StatusCode, responseContentString, response.ResponseTimeInMilliseconds);

				logger.LogDebug(logOutput);

				PrintCookies(BaseUrl);

				return objectDeserializer.Deserialize(responseContentString);
			}
			catch (Exception ex)
			{
				var fullPath = BaseUrl + queryString;

				return BuildExceptionResponse(ex, fullPath, responseContentString, response);
			}
		}

		public async Task<CommonResponse<object>> PostAsync(string queryString, string contentJson, ContentHeaderCollection headers)
		{
			var responseContentString = string.Empty;
			TimedHttpResponseMessage response = null;

			try
			{
				PrintCookies(BaseUrl);

				// The content headers apply to this request only, unlike the PortalHost default
				// header.
				response = await base.PostAsync(queryString, contentJson, headers);

				responseContentString = await response.Content.ReadAsStringAsync();

				var logOutput = BuildLogOutput(queryString, response.StatusCode, responseContentString, response.ResponseTimeInMilliseconds);

				logger.LogDebug(logOutput);

				PrintCookies(BaseUrl);

				return objectDeserializer.Deserialize(responseContentString);
			}
			catch (Exception ex)
			{
				var fullPath = BaseUrl + queryString;

				return BuildExceptionResponse(ex, fullPath, responseContentString, response);
			}
		}

		public CommonResponse<object> Put(string queryString, string contentJson)
		{
			var responseContentString = string.Empty;
			TimedHttpResponseMessage response = null;

			try
			{
				PrintCookies(BaseUrl);

				// PUT follows the same steps as POST; a failure at any step gives the same generic
				// failed response.
				response = base.Put(queryString, contentJson);

				responseContentString = response.Content.ReadAsStringAsync().Result;

				var logOutput = BuildLogOutput(queryString, response.StatusCode, responseContentString, response.ResponseTimeInMilliseconds);

				logger.LogDebug(logOutput);

				PrintCookies(BaseUrl);

				return objectDeserializer.Deserialize(responseContentString);
			}
			catch (Exception ex)
			{
				var fullPath = BaseUrl + queryString;

				return BuildExceptionResponse(ex, fullPath, responseContentString, response);
			}
		}

		public CommonResponse<object> Put(string queryString, string contentJson, ContentHeaderCollection headers)
		{
			var responseContentString = string.Empty;
			TimedHttpResponseMessage response = null;

			try
			{
				PrintCookies(BaseUrl);

				// The headers here are the same ContentHeaderCollection type used by Post and are
				// used only for this request.
				response = base.Put(queryString, contentJson, headers);

				responseContentString = response.Content.ReadAsStringAsync().Result;

				var logOutput = BuildLogOutput(queryString, response.StatusCode, responseContentString, response.ResponseTimeInMilliseconds);

				logger.LogDebug(logOutput);

				PrintCookies(BaseUrl);

				return objectDeserializer.Deserialize(responseContentString);
			}
			catch (Exception ex)
			{
				var fullPath = BaseUrl + queryString;

				return BuildExceptionResponse(ex, fullPath, responseContentString, response);
			}
		}

		public async Task<CommonResponse<object>> PutAsync(string queryString, string contentJson)
		{
			var responseContentString = string.Empty;
			TimedHttpResponseMessage response = null;

			try
			{
				PrintCookies(BaseUrl);

				// Awaited PUT with a body; an exception from the send leaves response null for the
				// report.
				response = await base.PutAsync(queryString, contentJson);

				responseContentString = await response.Content.ReadAsStringAsync();

				var logOutput = BuildLogOutput(queryString, response.StatusCode, responseContentString, response.ResponseTimeInMilliseconds);

				logger.LogDebug(logOutput);

				PrintCookies(BaseUrl);

				return objectDeserializer.Deserialize(responseContentString);
			}
			catch (Exception ex)
			{
				var fullPath = BaseUrl + queryString;

				return BuildExceptionResponse(ex, fullPath, responseContentString, response);
			}
		}

		public async Task<CommonResponse<object>> PutAsync(string queryString, string contentJson, ContentHeaderCollection headers)
		{
			var responseContentString = string.Empty;
			TimedHttpResponseMessage response = null;

			try
			{
				PrintCookies(BaseUrl);

				// The last PUT overload; it differs from the one above only in passing the content
				// headers.
				response = await base.PutAsync(queryString, contentJson, headers);

				responseContentString = await response.Content.ReadAsStringAsync();

				var logOutput = BuildLogOutput(queryString, response.StatusCode, responseContentString, response.ResponseTimeInMilliseconds);

				logger.LogDebug(logOutput);

				PrintCookies(BaseUrl);

				return objectDeserializer.Deserialize(responseContentString);
			}
			catch (Exception ex)
			{
				var fullPath = BaseUrl + queryString;

				return BuildExceptionResponse(ex, fullPath, responseContentString, response);
			}
		}

		public CommonResponse<object> Delete(string queryString)
		{
			var responseContentString = string.Empty;
			TimedHttpResponseMessage response = null;

			try
			{
				PrintCookies(BaseUrl);

				// DELETE takes no body; an empty response body is still passed to the
				// deserializer, and if that throws, the report shows "NOT SET" as the content.
				response = base.Delete(queryString);

				responseContentString = response.Content.ReadAsStringAsync().Result;

				var logOutput = BuildLogOutput(queryString, response.StatusCode, responseContentString, response.ResponseTimeInMilliseconds);

				logger.LogDebug(logOutput);

				PrintCookies(BaseUrl);

				return objectDeserializer.Deserialize(responseContentString);
			}
			catch (Exception ex)
			{
				var fullPath = BaseUrl + queryString;

				return BuildExceptionResponse(ex, fullPath, responseContentString, response);
			}
		}

		public async Task<CommonResponse<object>> DeleteAsync(string queryString)
		{
			var responseContentString = string.Empty;
			TimedHttpResponseMessage response = null;

			try
			{
				PrintCookies(BaseUrl);

				// Same handling as the blocking Delete, with each step awaited.
				response = await base.DeleteAsync(queryString);

				responseContentString = await response.Content.ReadAsStringAsync();

				var logOutput = BuildLogOutput(queryString, response.StatusCode, responseContentString, response.ResponseTimeInMilliseconds);

				logger.LogDebug(logOutput);

				PrintCookies(BaseUrl);

				return objectDeserializer.Deserialize(responseContentString);
			}
			catch (Exception ex)
			{
				var fullPath = BaseUrl + queryString;

				return BuildExceptionResponse(ex, fullPath, responseContentString, response);
			}
		}
	}
}
