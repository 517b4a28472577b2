/*
 * Hands out Unity lifetime managers, one for each registration kind: instance, factory and type.
 */
using Unity.Lifetime;

namespace Lorvavan.Mobile.Bcl.Ioc
{
    public interface IUnityLifetimeManagerMapper
    {
        IInstanceLifetimeManager GetLifetimeManagerForInstance();

        IFactoryLifetimeManager GetLifetimeManagerForFactory();

        ITypeLifetimeManager GetLifetimeManagerForType();
    }
}
