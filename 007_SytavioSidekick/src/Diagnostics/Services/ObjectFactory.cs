/*
 * Builds the diagnostics Unity container in stages. It first receives every compliance
 * registration, then each class of this assembly that implements an interface from the diagnostics
 * or sidekick interface namespaces, then fixed utility and cross-assembly mappings. Service
 * classes are found by reflection and registered as container singletons. The factory registers
 * itself for its own interface, so resolving that interface returns this object. GetInstance
 * throws DiagnosticsException until Setup has run.
 */
using System;
using System.Linq;
using System.Reflection;

using Unity;
using Unity.Lifetime;

using Sytavio.Sidekick.Diagnostics.Interfaces;
using Sytavio.Sidekick.Compliance;
using Sytavio.Sidekick.Diagnostics.Utilities;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.MIT.Components.SRecordManagement;
using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.Sidekick.Diagnostics.Services
{
    public class ObjectFactory : IObjectFactory
    {
        private UnityContainer Container { get; set; }

        public void Setup()
        {
            Container = new UnityContainer();

            // Compliance registrations go in first, so any later registration for the same
            // interface in this container replaces them.
            Compliance.ObjectFactory factory = new Compliance.ObjectFactory();
            factory.RegisterTypes(Container);

            RegisterServices();
            RegisterUtilities();
            RegisterClassesFromOtherAssemblies();
        }

        public T GetInstance<T>()
        {
            if (Container != null)
            {
                return Container.Resolve<T>();
            }
            else
            {
                string msg = string.Format("Method Setup must be called before calling {0}!", MethodBase.GetCurrentMethod().Name);
                throw new DiagnosticsException(msg);
            }
        }

        private void RegisterUtilities()
        {
            // Register utilities
            Container.RegisterType<IStopWatch, StopWatch>();
            // No lifetime manager is given here, so Unity builds a new instance on every resolve.
            Container.RegisterType<IMemoryInspector, MemoryInspector>();
            // Open generic mappings: resolving IMessageInspector<X> yields MessageInspector<X>.
            Container.RegisterType(typeof(IMessageInspector<>), typeof(MessageInspector<>));
            Container.RegisterType(typeof(IReplyProcessor<>), typeof(ReplyProcessor<>));
        }

        private void RegisterClassesFromOtherAssemblies()
        {
            // Instantiation for messages
            RegisterSingleton<IInstantiator, Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation.Instantiator>();
            // The same Instantiator class backs two interfaces, each through its own singleton
            // registration.
            RegisterSingleton<IFoodPreparationInstantiator, Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation.Instantiator>();

            // Instantiation for services
            RegisterSingleton<ISRecordChunkMerger, SRecordChunkMerger>();
            RegisterSingleton<ISRecordFactory, SRecordFactory>();
        }

        private static ContainerControlledLifetimeManager AsSingleton()
        {
            return new ContainerControlledLifetimeManager();
        }

        private void RegisterSingleton<S,T>() where T : S
        {
            Container.RegisterType<S, T>(AsSingleton());
        }

        private void RegisterServices()
        {
            // Register services
            Assembly assembly = Assembly.GetExecutingAssembly();
            // GetTypes lists every type of this assembly, including interfaces and abstract
            // classes, and each one is passed through ServiceImplemented.
            Type[] services = assembly.GetTypes();
            Type diagnosticsInterfaces = typeof(IObjectFactory);
            string diagnosticsNamespace = diagnosticsInterfaces.Namespace;
            string sidekickNamespace = typeof(IMessageNotifier).Namespace;

            foreach (Type type in services)
            {
                Type service = ServiceImplemented(type, diagnosticsNamespace, sidekickNamespace);
                if (service != null)
                {
                    if (service == diagnosticsInterfaces)
                    {
                        // Registers this object itself instead of a type, so the container hands
                        // out the factory that built it.
                        Container.RegisterInstance(service, this);
                    }
                    else
                    {
                        Container.RegisterType(service, type, AsSingleton());
                    }
                }
            }
        }

        /// <summary>
        /// Accepts interfaces whose namespace starts with any given prefix, so sub-namespaces match
        /// too. No match returns null and the type is skipped, and one match is used as is. Two or
        /// more matches must reduce to a single derived interface, or an ApplicationException stops
        /// Setup.
        /// </summary>
        private static Type ServiceImplemented(Type type, params string[] interfaceNs)
        {
            Type service = null;

            Type[] interfaces = type
                .GetInterfaces()
                .Where(
                    i => i.IsInterface 
                            && i.Namespace != null 
                            && interfaceNs.Any( (n) => i.Namespace.StartsWith(n))
                )
                .ToArray();

            switch (interfaces.Length)
            {
                case 1: service = interfaces[0];
                    break;
                default: service = FilterMostDerivedInterface(interfaces);
                    if (service == null)
                    {
                        throw new ApplicationException(string.Format("Type {0} implements multiple interfaces ({1}). Currently, only types implementing a single interface are supported.", type, string.Join(", ", interfaces.Select(i => i.Name).ToArray())));
                    }
                    break;
                case 0: break;
            }

            return service;
        }

        /// <summary>
        /// Only a pair is resolved: if the first interface that one member inherits is the other,
        /// the inheriting one is chosen, so IA : IB gives IA. Three or more interfaces, or two
        /// unrelated ones, give null.
        /// </summary>
        private static Type FilterMostDerivedInterface(Type[] interfaces)
        {
            Type derivedType = null;
            // support only for first level derived types
            if (interfaces.Length == 2)
            {
                if (interfaces[0].GetInterfaces().FirstOrDefault() == interfaces[1])
                {
                    derivedType = interfaces[0];
                }
                else if (interfaces[1].GetInterfaces().FirstOrDefault() == interfaces[0])
                {
                    derivedType = interfaces[1];
                }
            }
            return derivedType;
        }
    }
}
