// Stand-in for Microsoft.AppCenter: starting App Center enables the services named; nothing leaves the machine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        static readonly HashSet<Type> started = new HashSet<Type>();

        public static void Start(string appSecret, params Type[] services)
        {
            lock (started) foreach (var service in services) started.Add(service);
            Console.WriteLine($"[appcenter] started {string.Join(", ", services.Select(s => s.Name))}");
        }

        /// <summary>For the service stand-ins: whether Start named the service.</summary>
        public static bool IsStarted(Type service)
        {
            lock (started) return started.Contains(service);
        }
    }
}
