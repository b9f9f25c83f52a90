/*
 * Keeps a process-wide map from a type to a lazily created service object and acts as a simple
 * locator. Each Register overload replaces any earlier entry for that type. A factory or new()
 * call runs only on the first resolve, and every later resolve returns that same instance. Resolve
 * throws when the type is absent, while TryResolve reports false instead. ResolveOrRegister adds
 * its factory only when no entry exists yet.
 */
using System;
using System.Collections.Generic;

namespace WelneRel.Core
{
    public static class ServiceContainer
    {
        /// <summary>
        /// Keyed by the exact type given at registration, so registering a concrete class does not
        /// make it resolvable by an interface it implements.
        /// </summary>
        private static readonly Dictionary<Type, Lazy<Object>> services = new Dictionary<Type, Lazy<object>>();

        public static void Register<T>(T service)
        {
            services[typeof(T)] = new Lazy<object>(() => service);
        }

        public static void Register<T>()
            where T : new()
        {
            services[typeof(T)] = new Lazy<object>(() => new T());
        }

        public static void Register<T>(Func<T> function)
        {
            // The lambda defers the call: the function runs once, on the first resolve, and its
            // result is reused afterwards.
            services[typeof(T)] = new Lazy<object>(() => function());
        }

        public static void Register(Type type, object service)
        {
            services[type] = new Lazy<object>(() => service);
        }

        public static void Register(Type type, Func<Object> function)
        {
            services[type] = new Lazy<object>(function);
        }

        public static T Resolve<T>()
        {
            return (T) Resolve(typeof (T));
        }

        public static object Resolve(Type type)
        {
            Lazy<object> lazyService;
            // Reading Value creates the service the first time, so a failing factory surfaces here
            // rather than at registration.
            if (services.TryGetValue(type, out lazyService))
            {
                return lazyService.Value;
            }
            throw new KeyNotFoundException(String.Format("Service not found for type '{0}'", type));
        }

        public static bool TryResolve<T>(out T service)
        {
            object obj;
            bool res = TryResolve(typeof (T), out obj);
            service = (T)obj;
            return res;
        }

        public static bool TryResolve(Type type, out object service)
        {
            Lazy<object> lazyService;
            if (services.TryGetValue(type, out lazyService))
            {
                service = lazyService.Value;
                return true;
            }
            service = null;
            return false;
        }

        public static void Clear()
        {
            services.Clear();
        }

        /// <summary>
        /// An existing registration wins and the given function is never called. Otherwise the new
        /// entry is stored and then created at once by reading Value.
        /// </summary>
        public static T ResolveOrRegister<T>(Func<T> function)
        {
            var type = typeof (T);
            Lazy<object> lazyService;

            if (!services.TryGetValue(type, out lazyService))
            {
                lazyService = new Lazy<object>(() => function());
                services[type] = lazyService;
            }

            return (T)lazyService.Value;
        }
    }
}
