// Stand-in for Android.Runtime members (Mono.Android): JNI handle ownership, [GeneratedEnum] and ResourceIdManager.
using System;
using System.Linq;
using System.Reflection;

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    /// <summary>
    /// Copies the application's resource ids into the resource classes of referenced libraries, once:
    /// it calls the static UpdateIdValues() of the app's Resource class when that class has one.
    /// </summary>
    public static class ResourceIdManager
    {
        static bool done;

        public static void UpdateIdValues()
        {
            if (done) return;
            done = true;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                Type resource = a.GetType(a.GetName().Name + ".Resource");
                resource?.GetMethod("UpdateIdValues", BindingFlags.Public | BindingFlags.Static, Type.EmptyTypes)?.Invoke(null, null);
            }
        }
    }
}
