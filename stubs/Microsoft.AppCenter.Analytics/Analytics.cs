// Stand-in for Microsoft.AppCenter.Analytics: records the events that would be sent to App Center.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        /// <summary>Events tracked since start: name and properties.</summary>
        public static List<KeyValuePair<string, IDictionary<string, string>>> TrackedEvents { get; } = new List<KeyValuePair<string, IDictionary<string, string>>>();

        public static Task<bool> IsEnabledAsync() => Task.FromResult(AppCenter.IsStarted(typeof(Analytics)));

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            if (!AppCenter.IsStarted(typeof(Analytics))) return;
            lock (TrackedEvents) TrackedEvents.Add(new KeyValuePair<string, IDictionary<string, string>>(name, properties));
            System.Console.WriteLine($"[appcenter] event: {name}");
        }
    }
}
