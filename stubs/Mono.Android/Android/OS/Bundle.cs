// Stand-in for Android.OS.Bundle (Mono.Android): a map of string keys to values (saved state, intent extras).
using System.Collections.Generic;

namespace Android.OS
{
    /// <summary>
    /// Put takes any object here, unlike Android's Bundle, which has only typed put methods.
    /// </summary>
    public sealed class Bundle
    {
        readonly Dictionary<string, object> map = new Dictionary<string, object>();

        public void PutString(string key, string value) => map[key] = value;
        public void Put(string key, object value) => map[key] = value;
        public string GetString(string key) => map.TryGetValue(key, out object v) ? v as string : null;
        public object Get(string key) => map.TryGetValue(key, out object v) ? v : null;
        public bool ContainsKey(string key) => map.ContainsKey(key);
        public ICollection<string> KeySet() => map.Keys;
        public int Size() => map.Count;
        public bool IsEmpty => map.Count == 0;
    }
}
