/*
 * Copies a ContentHeaderCollection onto an HttpContent's headers. ContentType goes to the typed
 * Content-Type header, and each dictionary entry is added under its own name.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using Lorvavan.Mobile.Bcl.DataAccess.Rest;

namespace Lorvavan.Mobile.Bcl.Extensions
{
    public static class HttpContentExtensions
    {
        public static void AddContentHeaders(
            this HttpContent content, ContentHeaderCollection headers)
        {
            // A null collection leaves the content unchanged.
            if(headers == null) return;

            if(!string.IsNullOrEmpty(headers.ContentType))
                content.Headers.ContentType = new MediaTypeHeaderValue(headers.ContentType);

            foreach (var kvp in headers)
            {
                // Entries with a single value use the string overload of Add; all others use the
                // list overload.
                if(kvp.Value.Count() == 1)
                    content.Headers.Add(kvp.Key, kvp.Value.First());
                else
                    content.Headers.Add(kvp.Key, kvp.Value);
            }
        }
    }
}
