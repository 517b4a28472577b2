/*
 * Declares an HTTP client over a base URL with GET, POST, PUT and DELETE calls, each in an
 * awaitable form and a blocking form. Settings come in through InitializeClient as a
 * RestConfiguration, and ClearCookies clears cookies. Request bodies pass as JSON strings. Most
 * calls return a TimedHttpResponseMessage, while GET also has string, byte array and stream
 * variants. The client is IDisposable, so whoever owns it should dispose of it.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Lorvavan.Mobile.Bcl.DataAccess.Rest
{
    public interface IRestClient : IDisposable
    {
        string BaseUrl { get; }

        void InitializeClient(RestConfiguration restConfiguration);

        void ClearCookies();

        Task<string> GetStringAsync(string path);

        Task<byte[]> GetByteArrayAsync(string path);

        Task<Stream> GetStreamAsync(string path);

        Task<TimedHttpResponseMessage> GetAsync(string path);

        string GetString(string path);

        byte[] GetByteArray(string path);

        Stream GetStream(string path);

        TimedHttpResponseMessage Get(string path);

        /// <summary>
        /// The path-only overload sends a POST with no JSON body argument.
        /// </summary>
        Task<TimedHttpResponseMessage> PostAsync(string path);

        Task<TimedHttpResponseMessage> PostAsync(string path, string contentJson);

        Task<TimedHttpResponseMessage> PostAsync(string path, string contentJson, ContentHeaderCollection headers);

        TimedHttpResponseMessage Post(string path);

        TimedHttpResponseMessage Post(string path, string contentJson);

        TimedHttpResponseMessage Post(string path, string contentJson, ContentHeaderCollection headers);

        Task<TimedHttpResponseMessage> PutAsync(string path, string contentJson);

        Task<TimedHttpResponseMessage> PutAsync(string path, string contentJson, ContentHeaderCollection headers);

        TimedHttpResponseMessage Put(string path, string contentJson);

        TimedHttpResponseMessage Put(string path, string contentJson, ContentHeaderCollection headers);

        Task<TimedHttpResponseMessage> DeleteAsync(string path);

        TimedHttpResponseMessage Delete(string path);
    }
}
