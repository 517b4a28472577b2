/*
 * Replace-style helpers for request headers: Set drops any existing values for a name before
 * adding the new ones.
 */
using System.Collections.Generic;
using System.Net.Http.Headers;

namespace Lorvavan.Mobile.Bcl.DataAccess.Rest
{
    public static class HttpRequestHeadersExtensions
    {
        public static bool RemoveIfExists(this HttpRequestHeaders headers, string name)
        {
            // An absent header counts as removed, so the result is false only when Remove itself
            // fails.
            if(!headers.Contains(name)) return true;
            return headers.Remove(name);
        }

        public static void Set(this HttpRequestHeaders headers, string name, string value)
        {
            RemoveIfExists(headers, name);
            headers.Add(name, value);
        }

        public static void Set(this HttpRequestHeaders headers, string name, IEnumerable<string> values)
        {
            RemoveIfExists(headers, name);
            headers.Add(name, values);
        }
    }
}
