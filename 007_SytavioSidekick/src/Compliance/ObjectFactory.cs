/*
 * Builds a Unity container of compliance services, where each mapped interface resolves to one
 * instance per registration. Setup or RegisterTypes must run before GetInstance, which otherwise
 * throws CoreException. RegisterTypes also accepts a container from outside, so another factory
 * can fill its own container with these mappings and add more afterwards. Some entries are not
 * type mappings but ready-made objects. They come from the MIT factory singleton after that
 * factory is set up with a simple logger.
 */
using System.Reflection;
using Unity;
using Unity.Lifetime;
using Sytavio.MIT.Components.DynamicLoading;

namespace Sytavio.Sidekick.Compliance
{
    public class ObjectFactory : IObjectFactory
    {
        private UnityContainer Container { get; set; }

        public void Setup()
        {
            RegisterTypes(new UnityContainer());
        }

        /// <summary>
        /// Container is only set inside RegisterTypes, so a null value means neither Setup nor
        /// RegisterTypes has run. The message names this method through reflection.
        /// </summary>
        public T GetInstance<T>()
        {
            if (Container != null)
            {
                return Container.Resolve<T>();
            }
            else
            {
                string msg = string.Format("Method Setup must be called before calling {0}!", MethodBase.GetCurrentMethod().Name);
                throw new CoreException(msg);
            }
        }



        /// <summary>
        /// The container is stored first because every RegisterSingleton helper below writes into
        /// Container.
        /// </summary>
        public void RegisterTypes(UnityContainer container)
        {
            Container = container;
            // Register the types
            RegisterSingleton<IChecker, Checker>();
            RegisterSingleton<ITestSettings, TestSettings>();
            RegisterSingleton<ITestSuiteCatalog, TestSuiteCatalog>();
            RegisterSingleton<IMacsLibrary, MacsLibrary>();
            RegisterSingleton<IDaasLibrary, DaasLibrary>();
            RegisterSingleton<IPlatformRetriever, PlatformRetriever>();
            RegisterSingleton<IReportPublisher, ReportPublisher>();
            RegisterSingleton<IStateMachine, StateMachine>();
            RegisterSingleton<ICategorizer, Categorizer>();
            RegisterSingleton<ITestSelector, TestSelector>();
            RegisterSingleton<IAlgorithmFactory, AlgorithmFactory>();
            RegisterSingleton<ILogger, ConsoleLogger>();
            // ConsoleLogger serves both logger interfaces, and each of the two registrations gets
            // its own lifetime manager.
            RegisterSingleton<MIT.Interfaces.ILogger, ConsoleLogger>();
            RegisterSingleton<ISettingsParser, SettingsParser>();
            RegisterSingleton<ITestStepsParser, TestStepsParser>();
            RegisterSingleton<IMacsMessageSender, MacsMessageSender>();
            RegisterSingleton<Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface.IMacsAddressInterpreter, Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface.MacsAddressInterpreter>();
            RegisterSingleton<IMacsAnswerExtractor, MacsAnswerExtractor>();
            RegisterSingleton<IByteTranslator, ByteTranslator>();
            RegisterSingleton<ITypeCollector, TypeCollector>();
            RegisterSingleton<ITypeGrouper, TypeGrouper>();
            RegisterSingleton<ITypeMatcher, TypeMatcher>();
            RegisterSingleton<IAssemblyCollector, AssemblyCollector>();
            RegisterSingleton<ITypeInstantiator, TypeInstantiator>();
            RegisterSingleton<IMethodCaller, MethodCaller>();

            // The MIT factory must be set up with a logger before its Instantiate calls below
            // produce the objects registered as instances.
            MIT.Interfaces.IObjectFactory objectFactory = MIT.ObjectFactory.Instance();
            objectFactory.Setup(
                objectFactory.InstantiateSimpleLogger()
                );

            RegisterSingleton<MIT.Interfaces.IPluginDescriptorFactory>(objectFactory.Instantiate<MIT.Interfaces.IPluginDescriptorFactory>());

            RegisterSingleton<MIT.Interfaces.ISRecordFromFileFactory>(objectFactory.Instantiate<MIT.Interfaces.ISRecordFromFileFactory>());
            RegisterSingleton<MIT.Interfaces.IMemoryAreaFactory>(objectFactory.Instantiate<MIT.Interfaces.IMemoryAreaFactory>());


            RegisterSingleton<MIT.Interfaces.IArgumentsFactory>(objectFactory.Instantiate<MIT.Interfaces.IArgumentsFactory>());
            RegisterSingleton<MIT.Interfaces.IArgumentsFileReader>(objectFactory.Instantiate<MIT.Interfaces.IArgumentsFileReader>());
            RegisterSingleton<MIT.Interfaces.IArgumentsParser>(objectFactory.Instantiate<MIT.Interfaces.IArgumentsParser>());
        }

        /// <summary>
        /// Creates a fresh lifetime manager for every registration. Container-controlled means the
        /// container keeps one instance per registration and reuses it on each resolve.
        /// </summary>
        private static ContainerControlledLifetimeManager AsSingleton()
        {
            return new ContainerControlledLifetimeManager();
        }

        private void RegisterSingleton<S,T>() where T:S
        {
            Container.RegisterType<S,T>(AsSingleton());
        }

        /// <summary>
        /// Registers an already built object, so resolving T returns that object rather than
        /// creating one.
        /// </summary>
        private void RegisterSingleton<T>(T instance)
        {
            Container.RegisterInstance<T>(instance);
        }
    }
}
