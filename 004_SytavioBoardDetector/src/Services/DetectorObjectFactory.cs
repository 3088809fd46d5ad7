/*
 * Lazily builds one process-wide Unity container the first time Instance is read. It registers
 * every type in the executing assembly that implements exactly one interface from the factory's
 * interface namespace, and it registers the diagnostics and compliance object factories as
 * instances. Instantiate and Register both act on that shared static container.
 */
namespace Sytavio.BoardDetector.Services
{
  using System;
  using System.Linq;
  using System.Net.NetworkInformation;
  using System.Reflection;

  using Sytavio.BoardDetector.Interfaces;
  using Sytavio.Sidekick.Compliance;
  using Sytavio.Sidekick.Diagnostics.Services;
  using Sytavio.Sidekick.Diagnostics.Utilities;

  using Unity;
  using Unity.Lifetime;

  /// <summary>
  /// Generic factory class able to instantiate different service providers
  /// through a dependency injection container.
  /// </summary>
  public class DetectorObjectFactory : IDetectorObjectFactory
  {
    /// <summary>
    /// Private, so SetupSingletonIfNeeded is the only place that creates an instance.
    /// </summary>
    private DetectorObjectFactory()
    {
    }

    // ReSharper disable UnusedAutoPropertyAccessor.Local
    private static IUnityContainer Container { get; set; }

    private static IDetectorObjectFactory Singleton { get; set; }

    public static IDetectorObjectFactory Instance
    {
      get
      {
        SetupSingletonIfNeeded();
        return DetectorObjectFactory.Singleton;
      }
    }

    // ReSharper restore UnusedAutoPropertyAccessor.Local

    public T Instantiate<T>()
    {
      return Container.Resolve<T>();
    }

    public void Register<T>(T instance)
    {
      Container.RegisterInstance(typeof(T), instance);
    }

    private static void SetupSingletonIfNeeded()
    {
      // Later calls return here, so the container is built only once.
      if (Singleton != null)
      {
        return;
      }

      // Singleton is set before RegisterServices because that loop reads Instance for this class
      // and must get this object instead of re-entering setup.
      Singleton = new DetectorObjectFactory();
      Container = new UnityContainer();
      RegisterServices();

      // These factories are registered after the scan; this still works because Unity fills
      // [Dependency] properties when a type is resolved, not when it is registered.
      var diagnosticsFactory = new Sytavio.Sidekick.Diagnostics.Services.ObjectFactory();
      diagnosticsFactory.Setup();
      Singleton.Register<Sytavio.Sidekick.Diagnostics.Interfaces.IObjectFactory>(diagnosticsFactory);

      var complianceFactory = new Sytavio.Sidekick.Compliance.ObjectFactory();
      complianceFactory.Setup();
      Singleton.Register<Sytavio.Sidekick.Compliance.IObjectFactory>(complianceFactory);
    }

    private static void RegisterServices()
    {
      var assembly = Assembly.GetExecutingAssembly();
      var assemblyTypes = assembly.GetTypes();
      var factoryInterfaceNamespace = typeof(IDetectorObjectFactory).Namespace;
      // For example, BootActivationTester implements IBootActivationTester and ILongOperation, but
      // only the first is in this namespace, so it is mapped to IBootActivationTester. Interfaces
      // such as IInspector match nothing and are skipped.
      foreach (var concreteType in assemblyTypes)
      {
        var interfaceType = ServiceImplemented(factoryInterfaceNamespace, concreteType);
        if (interfaceType == null)
        {
          continue;
        }

        if (concreteType == typeof(DetectorObjectFactory))
        {
          // Registered as an instance so that resolving IDetectorObjectFactory yields the same
          // singleton.
          Container.RegisterInstance(interfaceType, Instance);
        }
        else
        {
          // A new ContainerControlledLifetimeManager per registration makes each service one
          // shared instance within the container.
          Container.RegisterType(interfaceType, concreteType, AsSingleton());
        }
      }
    }

    private static Type ServiceImplemented(string factoryInterfaceNs, Type type)
    {
      Type ret = null;

      // The namespace match is by prefix, so sub-namespaces also count.
      var interfaceTypes = type.GetInterfaces().Where(i => i.IsInterface && i.Namespace != null && 
        i.Namespace.StartsWith(factoryInterfaceNs)).ToArray();

      switch (interfaceTypes.Length)
      {
        case 1:
          ret = interfaceTypes[0];
          break;

        // Reached for two or more matching interfaces, and the exception propagates out of the
        // Instance getter.
        default:
          throw new ApplicationException(
            string.Format(
              "Type {0} implements multiple interfaces ({1}). " +
                "Currently, only types implementing a single interface are supported.",
              type,
              string.Join(", ", interfaceTypes.Select(i => i.Name).ToArray())));

        case 0:
          break;
      }

      return ret;
    }

    private static ContainerControlledLifetimeManager AsSingleton()
    {
      return new ContainerControlledLifetimeManager();
    }
  }
}
