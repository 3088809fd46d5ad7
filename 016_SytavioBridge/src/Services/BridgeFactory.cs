/*
 * Serves as a single service locator over TinyIoC's shared container. On first use it scans this
 * assembly for classes that implement one interface from the bridge interface namespace and
 * registers each of them as a singleton. It also registers the instances that the MIT
 * ObjectFactory provides. GetService resolves a type and then runs property injection on the
 * result. Reset builds a new factory and registers everything again on the same container.
 */
using Sytavio.Bridge.Interfaces;
using Sytavio.MIT;
using Sytavio.MIT.Components;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TinyIoC;

namespace Sytavio.Bridge.Services
{
    public class BridgeFactory: IBridgeFactory
	{
		/// <summary>
		/// Created lazily by Instance or replaced by Reset. Callers hold the IBridgeFactory
		/// interface, not this type.
		/// </summary>
		private static BridgeFactory _singleton;

		public ILogger logger;

        private BridgeFactory() { }

	    private TinyIoCContainer Container
		{
			get;
			set;
		}

	    public static IBridgeFactory Instance 
	    {
		    get { if (_singleton == null) Reset(out _singleton); return _singleton; }
	    }

	    #region IObjectFactory 
		
	    public ILogger InstantiateSimpleLogger()
	    {
		    return ObjectFactory.Instance().InstantiateSimpleLogger();
		}

		public T GetService<T>() where T : class
		{
			var service = Container.Resolve<T>();
			// BuildUp fills settable properties of the resolved object from the container after
			// constructor injection.
			Container.BuildUp(service);

			return service;
		}

		public IEnumerable<Type> GetServices()
		{
			// Runs the assembly scan again and returns the interface types only.
			return CollectServiceMappings().Select(kv => kv.Key);
		}

		public void InjectService<T>(T service)
		{
			RegisterInstance(typeof(T), service);
		}

		public void Reset()
		{
			Reset(out _singleton);
		}
		#endregion

		#region Initialization 

		private static void Reset(out BridgeFactory factory)
		{
			factory = new BridgeFactory();
			factory.RegisterServices();
		}

		private IEnumerable<KeyValuePair<Type, Type>> CollectServiceMappings()
		{
			var kvList = new List<KeyValuePair<Type, Type>>();
			var types = Assembly.GetExecutingAssembly().GetTypes();
			var ifcTypes = typeof(IBridgeFactory).Namespace;

			foreach (var type in types)
			{
				var implementedInterface = ServiceImplemented(ifcTypes, type);

				if (implementedInterface!=null) kvList.Add(new KeyValuePair<Type, Type>(implementedInterface, type));
			}

			return kvList;
		}

		private void RegisterServices()
		{
			// TinyIoCContainer.Current is shared across the process, so a Reset registers into the
			// same container as before.
			Container = TinyIoCContainer.Current;

			RegisterBridgeServices();
			RegisterMitServices();
		}

		private void RegisterBridgeServices()
		{
			var kvList = CollectServiceMappings();

			foreach (var kv in kvList)
			{
				// The factory registers itself as IBridgeFactory because its constructor is
				// private and the container could not build it.
				if (kv.Key==typeof(IBridgeFactory))
					RegisterInstance(kv.Key, this);
				else
					Container.Register(kv.Key, kv.Value).AsSingleton();
			}
		}

		private void RegisterMitServices()
		{
			var factory = ObjectFactory.Instance();
			// Also stores the new logger in the public logger field before the MIT factory is set
			// up with it.
			factory.Setup(logger = InstantiateSimpleLogger());

			var serviceTypes = factory.GetServices();

			foreach (var serviceType in serviceTypes)
			{
				Container.Register(serviceType, factory.Instantiate(serviceType));
			}
		}

		private void RegisterInstance(Type registerType, object instance)
		{
			Container.Register(registerType, instance);
		}

		/// <summary>
		/// Interfaces in sub-namespaces also match through StartsWith, for example
		/// Sytavio.Bridge.Interfaces.FoodPreservation. Zero matches returns null, one match returns
		/// that interface, and more than one throws.
		/// </summary>
		private static Type ServiceImplemented(string factoryInterfaceNs, Type type)
		{
			Type result = null;
			var implementedInterfaces = type.GetInterfaces().Where(i => i.IsInterface && i.Namespace!=null && i.Namespace.StartsWith(factoryInterfaceNs)).ToArray();

			switch (implementedInterfaces.Length)
			{
				case 0:
					break;
				case 1:
					result = implementedInterfaces[0];
					break;
				default:
					throw new ApplicationException(string.Format("Type {0} implements multiple interfaces ({1}). Currently, only types implementing a single interface are supported.", type, string.Join(", ", implementedInterfaces.Select(i => i.Name).ToArray())));
			}

			return result;
		}

		#endregion
	}
}
