/*
 * Service locator built around a single process-wide instance that keeps singletons in a
 * dictionary keyed by service type. Setup fills the dictionary and Resolve reads from it.
 * Singletons is null until Setup runs, so GetServices, the non-generic Instantiate, Inject and
 * InstantiateSettings need Setup to have run first; the generic Instantiate runs Setup itself.
 * Settings and algorithms are found by platform name and programming mode through the assembly
 * collector and are created by the type instantiator. Algorithms get their collaborators set up
 * before they are returned.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Components;
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Components.DynamicLoading;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Components.Arguments;
using Sytavio.MIT.Components.SRecordManagement;
using Sytavio.MIT.Components.Factories;
using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT
{
	public class ObjectFactory : IObjectFactory
	{
		/// <summary>
		/// Internal, so code outside this assembly reaches the factory through Instance.
		/// </summary>
		internal ObjectFactory (){}
		
		private Dictionary<Type, object> Singletons { get; set; }
		private ConsoleLogger 			 LoggerInstance { get; set; }
		/// <summary>
		/// Created on the first call to Instance and returned on every later call.
		/// </summary>
		private static ObjectFactory 	 FactoryInstance { get; set; }
		
		/// <summary>
		/// The settings type is looked up with ProgrammingMode.Default. The result is null when no
		/// match is found or the created object is not ISettings.
		/// </summary>
		public ISettings InstantiateSettings(string platform)
		{
			ISettings sett = null;
			
			var pair = Resolve<IAssemblyCollector>().GetAlgorithmAndSettings (platform, ProgrammingMode.Default);
			
			if (pair != null)
			{
				sett = Resolve<ITypeInstantiator>().Instantiate(pair.sett_type) as ISettings;
				
				if (sett != null)
				{
					var serial = Resolve<ISerialPortController>();

					// The COM port and startup baud rate are copied into the settings only when
					// the serial controller has both a chosen port and a chosen baud rate.
					// Otherwise the settings keep their own defaults.
					if (serial != null)
					{
						var port = serial.ChosenPort;

						if (port != null)
						{
							var baud = serial.ChosenBaudRate;

							if (baud != null)
							{
								sett.General_DefaultComPort  	= serial.ChosenPort.Value;
								sett.General_StartupBaudRate 	= serial.ChosenBaudRate.Value;
							}
						}
					}
				}
			}
			
			return sett;
		}

		public IProgrammingAlgorithm InstantiateAlgorithm (ISettings settings, ProgrammingMode mode = ProgrammingMode.Default)
		{
			// Uses the logger registered in Setup, which is a NullLogger when none was supplied.
			return InstantiateAlgorithm (settings, Resolve<ILogger>(), mode);
		}
		
		public void Setup(ILogger logger = null)
		{
			// RegisterTypes replaces the whole dictionary, so calling Setup again discards any
			// stubs added through Inject.
			RegisterTypes(logger);
			//---
			var loader = Resolve<IAssemblyCollector>();
			//Locates and verifies the Sytavio API and each Sytavio Add-on installed on the PC.
			loader.FetchMitComponents(Assembly.GetExecutingAssembly());
		}
		
		public T Instantiate<T>() where T:class
		{
			// The lazy Setup passes no logger, so the registered ILogger becomes a NullLogger.
			if (!SetupExecuted())
			{
				Setup();
			}
			
			// An unregistered T throws KeyNotFoundException from the dictionary indexer; null
			// comes back only when the stored object is not a T.
			return Resolve<T>();
		}
		
		public IEnumerable<Type> GetServices()
		{
			return Singletons.Keys;
		}
		
		public object Instantiate(Type serviceType)
		{
			// Does not trigger Setup, and throws KeyNotFoundException for a type that has not been
			// registered.
			return Singletons[serviceType];
		}
		
		public ILogger InstantiateSimpleLogger()
		{
			// Created once as a verbose console logger, separate from the ILogger registered in
			// Singletons.
			return LoggerInstance ?? (LoggerInstance = new ConsoleLogger(true, LogLevel.Verbose));
		}
		
		private bool SetupExecuted()
		{
			return Singletons != null;
		}
		
		public static IObjectFactory Instance()
		{
			return FactoryInstance ?? (FactoryInstance = new ObjectFactory());
		}
		
		internal void Inject<T>(T stub)
		{
			// Adds or overwrites the entry for T, replacing whatever Resolve would otherwise
			// return.
			Singletons[typeof(T)] = stub;
		}
		
		private void RegisterTypes(ILogger logger)
		{
			// Registration order matters: an entry can only resolve services added above it, for
			// example AssemblyCollector after its three collaborators.
			Singletons = new Dictionary<Type, object>();
			
			#region Core
			
			//System Services:
			Singletons[typeof(IObjectFactory)]				    	= this;
				
			// Falling back to NullLogger means services built below always receive a non-null
			// logger.
			Singletons[typeof(ILogger)]								= logger ?? new NullLogger();
			
			//Dynamic Loading Services:
			Singletons[typeof(ITypeInstantiator)] 					= new TypeInstantiator();
			Singletons[typeof(ITypeCollector)]						= new TypeCollector();
			Singletons[typeof(ITypeGrouper)] 						= new TypeGrouper();
			Singletons[typeof(ITypeMatcher)] 						= new TypeMatcher();
			Singletons[typeof(IAssemblyCollector)]					= new AssemblyCollector(Resolve<ITypeCollector>(), Resolve<ITypeGrouper>(), Resolve<ITypeMatcher>());
			
			//Common Services:
			Singletons[typeof(ISerialPortController)]				= new SerialPortController(Resolve<ILogger>());
			Singletons[typeof(IPlatformInfoRetriever)]				= new PlatformInfoRetriever(Resolve<ILogger>(), Resolve<IAssemblyCollector>());
			
			Singletons[typeof(IArgumentsParser)]					= new ArgumentsParser();
			Singletons[typeof(IMemoryAreaFactory)]					= new MemoryAreaFactory();
			Singletons[typeof(ISRecordFromFileFactory)]				= new SRecordFromFileFactory();
			Singletons[typeof(IPluginDescriptorFactory)]			= new PluginDescriptorFactory();
			Singletons[typeof(IMethodCaller)]						= new MethodCaller();
			Singletons[typeof(IArgumentsFileReader)]				= new ArgumentsFileReader();
			Singletons[typeof(IArgumentsFactory)]					= new ArgumentsFactory();
			Singletons[typeof(IInputFileInterpreter)]				= new InputFileInterpreter(Resolve<ILogger>(), Resolve<IObjectFactory>(), Resolve<IArgumentsFactory>());
			// Assigning a key that already exists overwrites the earlier instance.
			Singletons[typeof(IArgumentsParser)]					= new ArgumentsParser();
			Singletons[typeof(IArgumentsFileReader)]				= new ArgumentsFileReader();
			Singletons[typeof(IArgumentsMerger)]					= new ArgumentsMerger(Resolve<IArgumentsFileReader>(), Resolve<IArgumentsFactory>());
			Singletons[typeof(IArgumentsParser)]					= new ArgumentsParser();
			Singletons[typeof(ICustomSettingsFactory)]				= new CustomSettingsFactory(Resolve<ILogger>());
			Singletons[typeof(IMemoryAreaFilter)]					= new MemoryAreaFilter();

			Singletons[typeof(ISRecordFileFilter)]					= new SRecordFileFilter();
			Singletons[typeof(ISRecordFileMerger)]					= new SRecordFileMerger();
			Singletons[typeof(IArgumentsMapper)]					= new ArgumentsMapper(Resolve<IArgumentsParser>(), Resolve<IMemoryAreaFactory>(), Resolve<ISRecordFromFileFactory>(), Resolve<IPluginDescriptorFactory>(), Resolve<ICustomSettingsFactory>(), Resolve<IMethodCaller>());
			Singletons[typeof(ISRecordInspector)]					= new SRecordInspector(Resolve<ILogger>());
			Singletons[typeof(ISRecordSerializer)]					= new SRecordSerializer();
			
			Singletons[typeof(IPluginDescriptorComparer)]			= new PluginDescriptorComparer(Resolve<ISRecordInspector>());
			
			//Common Services:
			Singletons[typeof(ISRecordHeaderInspector)]				= new SRecordHeaderInspector();
			
			Singletons[typeof(ISRecordFactory)]						= new SRecordFactory();
			Singletons[typeof(ISRecordShifter)]						= new SRecordShifter(Resolve<ISRecordFactory>());
			#endregion
		}
		
		private T Resolve<T>() where T:class
		{
			return Instantiate(typeof(T)) as T;
		}
		
		private IProgrammingAlgorithm InstantiateAlgorithm (ISettings settings, ILogger logger, ProgrammingMode mode)
		{
			var platform = RetrievePlatform(settings);
			
			// cls holds both the algorithm type and the settings type found for this platform and
			// mode.
			var cls = Resolve<IAssemblyCollector>().GetAlgorithmAndSettings(platform, mode);
			
			if (cls == null)
			{
				// Thrown when no algorithm is registered for this platform and mode combination.
				throw new MITException("Impossible to find an algorithm for platform {0} with mode {1}", platform, mode);
			}
			
			// The settings and logger are passed as constructor arguments, in the same order as
			// the algorithm constructors take them.
			var alg = Resolve<ITypeInstantiator>().Instantiate(cls.algo_type, settings, logger) as IProgrammingAlgorithm;
			
			//--
			if (alg == null)
			{
				throw new MITException("Impossible to instantiate algorithm for platform {0} with settings of type {1}", platform, settings.GetType());
			}
			
			// This order is required because the algorithm's SetupCollaborators is what creates
			// AlgorithmAdvanced; calling the second line first would hit a null reference.
			alg.SetupCollaborators();
			alg.AlgorithmAdvanced.SetupCollaborators();
			
			return alg;
		}

		private string RetrievePlatform(ISettings settings)
		{
			// The platform name comes from the settings object, and that name then selects the
			// algorithm.
			var retriever = Resolve<IPlatformInfoRetriever>();
			var info = retriever.RetrieveInfo(settings);
			
			return info.Name;
		}
	}
}
