using System;
using Unity;

namespace Lorvavan.Mobile.Bcl.Ioc
{
    /// <summary>
    /// Static wrapper around one process-wide Unity container. Every registration and resolution
    /// goes through this single field.
    /// </summary>
    public static class IocAdapter
    {
        /// <summary>
        /// Replaced by ResetIocContainer. Instances resolved before a reset stay with the old,
        /// disposed container.
        /// </summary>
        static IUnityContainer unityContainer;

        static IocAdapter()
        {
            unityContainer = new UnityContainer();
        }

        /// <summary>
        /// Unity can build an unregistered concrete class. Resolving an interface that was never
        /// registered throws.
        /// </summary>
        public static T Get<T>() where T : class
        {
            return unityContainer.Resolve<T>();
        }

        /// <summary>
        /// Resolves the registration with this name. A name never registered for T fails in Unity.
        /// </summary>
        public static T Get<T>(string key) where T : class
        {
            return unityContainer.Resolve<T>(key);
        }

        /// <summary>
        /// Non-generic form, for when the type is only known at run time.
        /// </summary>
        public static object Get(Type instanceType)
        {
            return unityContainer.Resolve(instanceType);
        }

        public static object Get(Type instanceType, string key)
        {
            return unityContainer.Resolve(instanceType, key);
        }

        /// <summary>
        /// Get an instance of a class using the interface type as the type constraint
        /// </summary>
        /// <typeparam name="TInterface">The interface of the interface/implementation pair</typeparam>
        /// <typeparam name="TClass">The class of the interface/implementation pair</typeparam>
        public static TClass Get<TInterface, TClass>()
            where TInterface : class
            where TClass : class, TInterface
        {
            // Resolves by the interface, then casts to the class. If the registered implementation
            // is not TClass, this throws InvalidCastException rather than returning null.
            var instance = Get(typeof(TInterface)) as TClass;
            if (instance == null)
                throw new InvalidCastException("Unable to cast " + typeof(TInterface).Name + " to " +
                                               typeof(TClass).Name);
            return instance;
        }

        /// <summary>
        /// Get an instance of a class using the interface type as the type constraint
        /// </summary>
        /// <typeparam name="TInterface">The interface of the interface/implementation pair</typeparam>
        /// <typeparam name="TClass">The class of the interface/implementation pair</typeparam>
        public static TClass Get<TInterface, TClass>(string key)
            where TInterface : class
            where TClass : class, TInterface
        {
            // Keyed form of the same interface-then-cast lookup. A wrong implementation type still
            // throws InvalidCastException.
            var instance = Get(typeof(TInterface), key) as TClass;
            if (instance == null)
                throw new InvalidCastException("Unable to cast " + typeof(TInterface).Name + " to " +
                                               typeof(TClass).Name);
            return instance;
        }

        /// <summary>
        /// Reports only explicit registrations. A concrete class that Get could still build returns
        /// false here.
        /// </summary>
        public static bool IsRegistered<T>() where T : class
        {
            return unityContainer.IsRegistered<T>();
        }

        public static bool IsRegistered<T>(string key) where T : class
        {
            return unityContainer.IsRegistered<T>(key);
        }

        /// <summary>
        /// Value types cannot satisfy the class constraint used elsewhere, so structs are looked up
        /// through StructWrapper of T.
        /// </summary>
        public static bool IsRegisteredStruct<T>() where T : struct
        {
            return unityContainer.IsRegistered<StructWrapper<T>>();
        }

        public static bool IsRegisteredStruct<T>(string key) where T : struct
        {
            return unityContainer.IsRegistered<StructWrapper<T>>(key);
        }

        /// <summary>
        /// Register a class. The instance will be resolved based off the same class type.
        /// </summary>
        /// <typeparam name="T">The class type</typeparam>
        /// <param name="registrationScope">The scope for the registration: Scoped, Singleton, Transient, or Default</param>
        public static void Register<T>(RegistrationScope registrationScope = RegistrationScope.Default) where T : class
        {
            // Each scope maps to a Unity type lifetime. Default behaves the same as Scoped.
            var unityLifetimeManager = new UnityLifetimeManagerMapper(registrationScope).GetLifetimeManagerForType();
            unityContainer.RegisterType<T>(unityLifetimeManager);
        }

        /// <summary>
        /// Register a class while associating it with an interface. The instance is resolved based off the interface.
        /// </summary>
        /// <typeparam name="TInterface">The interface type</typeparam>
        /// <typeparam name="TClass">The class that will be associated with the interface</typeparam>
        /// <param name="registrationScope">The scope for the registration: Scoped, Singleton, Transient, or Default</param>
        public static void Register<TInterface, TClass>(RegistrationScope registrationScope = RegistrationScope.Default)
            where TInterface : class
            where TClass : class, TInterface
        {
            // Later registrations of the same interface replace the earlier mapping in Unity. Use
            // SafeRegister to keep the first one.
            var unityLifetimeManager = new UnityLifetimeManagerMapper(registrationScope).GetLifetimeManagerForType();
            unityContainer.RegisterType<TInterface, TClass>(unityLifetimeManager);
        }

        /// <summary>
        /// Register a factory method. The instance is resolved based off the function's return type
        /// </summary>
        /// <typeparam name="T">The factory's function return type.</typeparam>
        /// <param name="factory">The factory method will have no input parameters and return type T.</param>
        /// <param name="registrationScope">The scope for the registration: Scoped, Singleton, Transient, or Default</param>
        public static void Register<T>(Func<T> factory, RegistrationScope registrationScope = RegistrationScope.Default)
            where T : class
        {
            // The factory is called with no container argument. How often it runs depends on the
            // lifetime chosen for the scope.
            var unityLifetimeManager = new UnityLifetimeManagerMapper(registrationScope).GetLifetimeManagerForFactory();
            unityContainer.RegisterFactory<T>(container => (T) factory(), unityLifetimeManager);
        }

        /// <summary>
        /// Register a factory method with a key. The instance is resolved based off the function's return type with an associated key.
        /// </summary>
        /// <typeparam name="T">The factory's function return type.</typeparam>
        /// <param name="factory">The factory method will have no input parameters and return type T.</param>
        /// <param name="key">The key used to resolve the factory method.</param>
        /// <param name="registrationScope">The scope for the registration: Scoped, Singleton, Transient, or Default</param>
        public static void Register<T>(Func<T> factory, string key,
            RegistrationScope registrationScope = RegistrationScope.Default) where T : class
        {
            var unityLifetimeManager = new UnityLifetimeManagerMapper(registrationScope).GetLifetimeManagerForFactory();
            // Keyed factories are resolved only through the matching key overloads of Get.
            unityContainer.RegisterFactory<T>(key, container => (T) factory(), unityLifetimeManager);
        }

        /// <summary>
        /// Register a concrete instance. The instance will be resolved based off the same class type.
        /// </summary>
        /// <typeparam name="T">The class type of the instance</typeparam>
        /// <param name="instance">The instance</param>
        /// <param name="registrationScope">The scope for the registration: Scoped, Singleton, Transient, or Default</param>
        public static void Register<T>(T instance, RegistrationScope registrationScope = RegistrationScope.Default)
            where T : class
        {
            // An instance is always the same object. Scope only picks PerContainer or Singleton
            // ownership.
            var unityLifetimeManager =
                new UnityLifetimeManagerMapper(registrationScope).GetLifetimeManagerForInstance();
            unityContainer.RegisterInstance<T>(instance, unityLifetimeManager);
        }

        /// <summary>
        /// Register a concrete instance with a key. The instance will be resolved based off the same class type with the associated key.
        /// </summary>
        /// <typeparam name="T">The class type of the instance</typeparam>
        /// <param name="instance">The instance</param>
        /// <param name="key">The key used to resolve the instance</param>
        /// <param name="registrationScope">The scope for the registration: Scoped, Singleton, Transient, or Default</param>
        public static void Register<T>(T instance, string key, RegistrationScope registrationScope = RegistrationScope.Default)
            where T : class
        {
            var unityLifetimeManager =
                new UnityLifetimeManagerMapper(registrationScope).GetLifetimeManagerForInstance();
            unityContainer.RegisterInstance<T>(key, instance, unityLifetimeManager);
        }

        /// <summary>
        /// Disposes the current container, including instances it owns, then starts an empty one.
        /// All registrations are lost.
        /// </summary>
        public static void ResetIocContainer()
        {
            unityContainer.Dispose();
            unityContainer = new UnityContainer();
        }

        /// <summary>
        /// Returns null instead of throwing, both when T is unregistered and when resolution fails.
        /// Every exception from Get is swallowed.
        /// </summary>
        public static T SafeGet<T>() where T : class
        {
            try
            {
                // Checks registration first, so a concrete class that Get could build unregistered
                // still returns null here.
                if (!IsRegistered<T>())
                    return null;

                return Get<T>();
            }
            catch
            {
                return null;
            }
        }

        public static T SafeGet<T>(string key) where T : class
        {
            try
            {
                if (!IsRegistered<T>(key))
                    return null;

                return Get<T>(key);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Get an instance of a class using the interface type as the type constraint
        /// </summary>
        /// <typeparam name="TInterface">The interface of the interface/implementation pair</typeparam>
        /// <typeparam name="TClass">The class of the interface/implementation pair</typeparam>
        public static TClass SafeGet<TInterface, TClass>()
            where TInterface : class
            where TClass : class, TInterface
        {
            // Also returns null when the registered implementation is not TClass, because the
            // InvalidCastException is caught.
            try
            {
                if (!IsRegistered<TInterface>())
                    return null;

                return Get<TInterface, TClass>();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Get an instance of a class using the interface type as the type constraint
        /// </summary>
        /// <typeparam name="TInterface">The interface of the interface/implementation pair</typeparam>
        /// <typeparam name="TClass">The class of the interface/implementation pair</typeparam>
        public static TClass SafeGet<TInterface, TClass>(string key)
            where TInterface : class
            where TClass : class, TInterface
        {
            try
            {
                if (!IsRegistered<TInterface>(key))
                    return null;

                return Get<TInterface, TClass>(key);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Register a class. The instance will be resolved based off the same class type.
        /// </summary>
        /// <typeparam name="T">The class type</typeparam>
        /// <param name="registrationScope">The scope for the registration: Scoped, Singleton, Transient, or Default</param>
        public static void SafeRegister<T>(RegistrationScope registrationScope = RegistrationScope.Default)
            where T : class
        {
            // The first registration wins. Later calls never replace it, even with a different
            // scope.
            if (IsRegistered<T>())
                return;

            Register<T>(registrationScope);
        }

        /// <summary>
        /// Register a class while associating it with an interface. The instance is resolved based off the interface.
        /// </summary>
        /// <typeparam name="TInterface">The interface type</typeparam>
        /// <typeparam name="TClass">The class that will be associated with the interface</typeparam>
        /// <param name="registrationScope">The scope for the registration: Scoped, Singleton, Transient, or Default</param>
        public static void
            SafeRegister<TInterface, TClass>(RegistrationScope registrationScope = RegistrationScope.Default)
            where TInterface : class
            where TClass : class, TInterface
        {
            // Checks only the interface. An existing mapping to another class is kept.
            if (IsRegistered<TInterface>())
                return;

            Register<TInterface, TClass>(registrationScope);
        }

        /// <summary>
        /// Register a factory method. The instance is resolved based off the function's return type
        /// </summary>
        /// <typeparam name="T">The factory's function return type.</typeparam>
        /// <param name="factory">The factory method will have no input parameters and return type T.</param>
        /// <param name="registrationScope">The scope for the registration: Scoped, Singleton, Transient, or Default</param>
        public static void SafeRegister<T>(Func<T> factory,
            RegistrationScope registrationScope = RegistrationScope.Default)
            where T : class
        {
            // Skips when T already has an unnamed registration of any kind, whether type, instance
            // or factory.
            if (IsRegistered<T>())
                return;

            Register<T>(factory, registrationScope);
        }

        /// <summary>
        /// Register a factory method with a key. The instance is resolved based off the function's return type with an associated key.
        /// </summary>
        /// <typeparam name="T">The factory's function return type.</typeparam>
        /// <param name="factory">The factory method will have no input parameters and return type T.</param>
        /// <param name="key">The key used to resolve the factory method.</param>
        /// <param name="registrationScope">The scope for the registration: Scoped, Singleton, Transient, or Default</param>
        public static void SafeRegister<T>(Func<T> factory, string key,
            RegistrationScope registrationScope = RegistrationScope.Default) where T : class
        {
            // Checks only this key. An unnamed registration of T does not block it.
            if (IsRegistered<T>(key))
                return;

            Register<T>(factory, key, registrationScope);
        }

        /// <summary>
        /// Register a concrete instance. The instance will be resolved based off the same class type.
        /// </summary>
        /// <typeparam name="T">The class type of the instance</typeparam>
        /// <param name="instance">The instance</param>
        /// <param name="registrationScope">The scope for the registration: Scoped, Singleton, Transient, or Default</param>
        public static void SafeRegister<T>(T instance, RegistrationScope registrationScope = RegistrationScope.Default)
            where T : class
        {
            if (IsRegistered<T>())
                return;

            Register<T>(instance, registrationScope);
        }
    }
}
