/*
 * Names the registration lifetimes. Default is 0, so an unset value of this type means Default.
 */
namespace Lorvavan.Mobile.Bcl.Ioc
{
    public enum RegistrationScope
    {
        Default,

        Singleton,

        Scoped,

        Transient
    }
}
