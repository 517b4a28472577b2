/*
 * Contract with one method returning a reflection Assembly for the platform.
 */
using System.Reflection;

namespace Lorvavan.Mobile.Bcl.Xamarin.PlatformServices
{
    public interface IAssemblyRetriever
    {
        Assembly GetPlatformAssembly();
    }
}
