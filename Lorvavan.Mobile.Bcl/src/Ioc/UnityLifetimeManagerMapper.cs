/*
 * Translates the RegistrationScope chosen at construction into the Unity lifetime manager each
 * registration kind needs: plain type, factory or prebuilt instance. IocAdapter creates one mapper
 * per Register call and asks it for the matching manager. Default behaves the same as Scoped in
 * every switch.
 */
using System;
using Unity;
using Unity.Lifetime;

namespace Lorvavan.Mobile.Bcl.Ioc
{
    public class UnityLifetimeManagerMapper : IUnityLifetimeManagerMapper
    {
        readonly RegistrationScope registrationScope;

        public UnityLifetimeManagerMapper(RegistrationScope registrationScope)
        {
            this.registrationScope = registrationScope;
        }

        /// <summary>
        /// Returns a new manager on every call and does not read registrationScope.
        /// </summary>
        public TransientLifetimeManager GetTransientLifetimeManager()
        {
            return new TransientLifetimeManager();
        }

        /// <summary>
        /// For instances, Default, Scoped and Transient all give PerContainer, and only Singleton
        /// differs.
        /// </summary>
        public IInstanceLifetimeManager GetLifetimeManagerForInstance()
        {
            switch (registrationScope)
            {
                case RegistrationScope.Default:
                    return InstanceLifetime.PerContainer;
                case RegistrationScope.Scoped:
                    return InstanceLifetime.PerContainer;
                case RegistrationScope.Singleton:
                    return InstanceLifetime.Singleton;
                case RegistrationScope.Transient:
                    return InstanceLifetime.PerContainer;
                // Reached only by values outside the four named ones, such as an integer cast to
                // RegistrationScope.
                default:
                    throw new NotSupportedException("Unhandled RegistrationScope case.");
            }
        }

        /// <summary>
        /// For factories and types, Transient maps to a transient manager, unlike the instance
        /// mapping.
        /// </summary>
        public IFactoryLifetimeManager GetLifetimeManagerForFactory()
        {
            switch (registrationScope)
            {
                case RegistrationScope.Default:
                    return FactoryLifetime.Scoped;
                case RegistrationScope.Scoped:
                    return FactoryLifetime.Scoped;
                case RegistrationScope.Singleton:
                    return FactoryLifetime.Singleton;
                case RegistrationScope.Transient:
                    return FactoryLifetime.Transient;
                default:
                    throw new NotSupportedException("Unhandled RegistrationScope case.");
            }
        }

        public ITypeLifetimeManager GetLifetimeManagerForType()
        {
            switch (registrationScope)
            {
                case RegistrationScope.Default:
                    return TypeLifetime.Scoped;
                case RegistrationScope.Scoped:
                    return TypeLifetime.Scoped;
                case RegistrationScope.Singleton:
                    return TypeLifetime.Singleton;
                case RegistrationScope.Transient:
                    return TypeLifetime.Transient;
                default:
                    throw new NotSupportedException("Unhandled RegistrationScope case.");
            }
        }
    }
}
