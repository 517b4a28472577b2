/*
 * Reports the Android platform assembly as the assembly that defines this class.
 */
using System.Reflection;
using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;

namespace Lorvavan.Mobile.Ess.Android.PlatformServices
{
    public class AndroidAppAssemblyRetriever : IAssemblyRetriever
    {
        public Assembly GetPlatformAssembly() => GetType().Assembly;
    }
}
