/*
 * Renders request or response headers as a JSON-like string for logging: an array holding one
 * single-key object per header. For example, Accept with values a and b gives [{"Accept": ["a",
 * "b"]}].
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;

namespace Lorvavan.Mobile.Bcl.Extensions
{
    public static class HttpHeadersExtensions
    {
        private static string StringifyKvp(KeyValuePair<string, IEnumerable<string>> kvp)
        {
            return "{\"" + kvp.Key + "\": [\"" + string.Join("\", \"", kvp.Value) + "\"]}";
        }

        private static string StringifyHeaders(this Dictionary<string, IEnumerable<string>> headersDictionary)
        {
            var stringifiedValues = string.Join(", ", headersDictionary.Select(StringifyKvp));
            return "[" + stringifiedValues + "]";
        }

        public static string Stringify(this HttpRequestHeaders httpRequestHeaders)
        {
            // Null headers give an empty string, while an empty collection gives "[]".
            if (httpRequestHeaders == null) return string.Empty;
            // Enumerating the headers yields each name once, so ToDictionary meets no duplicate
            // keys here.
            var requestHeadersDictionary = httpRequestHeaders.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
            return StringifyHeaders(requestHeadersDictionary);
        }

        public static string Stringify(this HttpResponseHeaders httpResponseHeaders)
        {
            if (httpResponseHeaders == null) return string.Empty;
            var responseHeadersDictionary = httpResponseHeaders.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
            return StringifyHeaders(responseHeadersDictionary);
        }
    }
}
