/*
 * Keeps one table from type to instance, guarded by a lock on the table itself, which both
 * GetInstance overloads and the Register and Unregister methods take. A lookup checks the table
 * first, so a registered instance wins over creating one, whatever the arguments or the singleton
 * flag. Only on a miss is the type built through Activator and, for a singleton, stored under the
 * requested key. Registering an instance before the first GetInstance call decides what every
 * later call for that key returns.
 */
using System;
using System.Collections.Generic;

namespace Zentevik.GALNENIA.SpeechExec.Core
{
    /// <summary>
    /// The process-wide registry of shared instances. A registered instance is handed out for its
    /// type; otherwise the type is created with the given arguments and, when
    /// <c>isSingleton</c> is set, kept for later calls.
    /// </summary>
    public static class ObjectFactory
    {
        private static readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        /// <summary>
        /// Passes no arguments, so when nothing is registered the type needs a public parameterless
        /// constructor.
        /// </summary>
        public static T GetInstance<T>() => GetInstance<T>(true);

        public static T GetInstance<T>(bool isSingleton, params object[] args)
        {
            lock (_instances)
            {
                if (_instances.TryGetValue(typeof(T), out object instance))
                {
                    // The cast throws InvalidCastException when RegisterInstance(Type, object)
                    // stored an object of another type under this key.
                    return (T)instance;
                }
                // An empty argument list becomes null so Activator picks the parameterless
                // constructor; otherwise it picks the constructor matching the arguments. Creation
                // runs inside the lock, so other threads wait for it. A non-singleton call gives a
                // new object each time until one is registered.
                T created = (T)Activator.CreateInstance(typeof(T), args == null || args.Length == 0 ? null : args);
                if (isSingleton)
                {
                    _instances[typeof(T)] = created;
                }
                return created;
            }
        }

        /// <summary>
        /// The instance registered for <typeparamref name="TInterface"/>, else a new
        /// <typeparamref name="TImplementation"/> created with the given arguments.
        /// </summary>
        public static TInterface GetInstance<TInterface, TImplementation>(bool isSingleton = true, params object[] args)
            where TImplementation : TInterface
        {
            lock (_instances)
            {
                // Keyed by the interface, so an instance registered for TInterface is returned
                // even when it is not a TImplementation.
                if (_instances.TryGetValue(typeof(TInterface), out object instance))
                {
                    return (TInterface)instance;
                }
                TInterface created = (TImplementation)Activator.CreateInstance(typeof(TImplementation), args == null || args.Length == 0 ? null : args);
                if (isSingleton)
                {
                    _instances[typeof(TInterface)] = created;
                }
                return created;
            }
        }

        public static bool ContainsInstance<T>()
        {
            lock (_instances)
            {
                return _instances.ContainsKey(typeof(T));
            }
        }

        public static void RegisterInstance(Type type, object instance)
        {
            lock (_instances)
            {
                _instances[type] = instance;
            }
        }

        public static void RegisterInstance<T>(T instance) => RegisterInstance(typeof(T), instance);

        public static void UnregisterInstance(Type type)
        {
            lock (_instances)
            {
                _instances.Remove(type);
            }
        }

        public static void UnregisterInstance<T>(T instance)
        {
            lock (_instances)
            {
                // T is the compile-time type of the argument, so an entry registered under an
                // interface is only removed when the call uses the interface type. Nothing is
                // removed when another instance now holds the key.
                if (_instances.TryGetValue(typeof(T), out object registered) && ReferenceEquals(registered, instance))
                {
                    _instances.Remove(typeof(T));
                }
            }
        }
    }
}
