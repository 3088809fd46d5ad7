// Stand-in for the TinyIoC container (not served by any registry). It holds only what
// Sytavio.Bridge's BridgeFactory calls: Current, Register(type, type).AsSingleton(),
// Register(type, instance), Resolve<T>() and BuildUp(object).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TinyIoC
{
    public sealed class TinyIoCContainer
    {
        private static readonly TinyIoCContainer current = new TinyIoCContainer();
        private readonly Dictionary<Type, RegisterOptions> registrations = new Dictionary<Type, RegisterOptions>();
        private readonly object sync = new object();

        public static TinyIoCContainer Current { get { return current; } }

        /// <summary>Maps registerType to implementationType; a new instance per resolution unless AsSingleton is called.</summary>
        public RegisterOptions Register(Type registerType, Type registerImplementation)
        {
            // Without AsSingleton, each resolution constructs a new instance in this stub, while
            // TinyIoC makes an interface-to-implementation registration a singleton by default.
            var options = new RegisterOptions(registerImplementation, null);
            lock (sync) registrations[registerType] = options;
            return options;
        }

        /// <summary>Maps registerType to one existing instance.</summary>
        public RegisterOptions Register(Type registerType, object instance)
        {
            var options = new RegisterOptions(instance.GetType(), instance);
            lock (sync) registrations[registerType] = options;
            return options;
        }

        public T Resolve<T>() where T : class
        {
            return (T)Resolve(typeof(T), new Stack<Type>());
        }

        /// <summary>Sets each public writable property whose type the container can resolve and that is still null.</summary>
        public void BuildUp(object input)
        {
            if (input == null) return;
            foreach (var property in input.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite || property.GetIndexParameters().Length > 0 || property.GetSetMethod() == null) continue;
                if (!CanResolve(property.PropertyType)) continue;
                if (property.CanRead && property.GetGetMethod() != null && property.GetValue(input, null) != null) continue;
                property.SetValue(input, Resolve(property.PropertyType, new Stack<Type>()), null);
            }
        }

        private bool CanResolve(Type type)
        {
            lock (sync)
                if (registrations.ContainsKey(type)) return true;
            return type.IsClass && !type.IsAbstract && type != typeof(string) && !type.IsArray && type.GetConstructors().Any();
        }

        private object Resolve(Type type, Stack<Type> resolving)
        {
            RegisterOptions options;
            lock (sync) registrations.TryGetValue(type, out options);
            if (options == null)
            {
                if (!CanResolve(type))
                    throw new TinyIoCResolutionException(type);
                return Construct(type, resolving);
            }
            if (options.Instance != null) return options.Instance;
            if (!options.Singleton) return Construct(options.ImplementationType, resolving);
            lock (options)
            {
                if (options.Instance == null) options.Instance = Construct(options.ImplementationType, resolving);
                return options.Instance;
            }
        }

        // Uses the public constructor with the most parameters that can all be resolved.
        private object Construct(Type type, Stack<Type> resolving)
        {
            if (resolving.Contains(type))
                throw new TinyIoCResolutionException(type);
            resolving.Push(type);
            try
            {
                foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
                {
                    var parameters = ctor.GetParameters();
                    if (!parameters.All(p => CanResolve(p.ParameterType))) continue;
                    return ctor.Invoke(parameters.Select(p => Resolve(p.ParameterType, resolving)).ToArray());
                }
                throw new TinyIoCResolutionException(type);
            }
            finally
            {
                resolving.Pop();
            }
        }

        public sealed class RegisterOptions
        {
            internal RegisterOptions(Type implementationType, object instance)
            {
                ImplementationType = implementationType;
                Instance = instance;
            }

            internal Type ImplementationType { get; private set; }
            internal object Instance { get; set; }
            internal bool Singleton { get; private set; }

            public RegisterOptions AsSingleton()
            {
                Singleton = true;
                return this;
            }
        }
    }

    public class TinyIoCResolutionException : Exception
    {
        public TinyIoCResolutionException(Type type)
            : base("Unable to resolve type: " + type.FullName)
        {
        }
    }
}
