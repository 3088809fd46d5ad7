/*
 * Setup takes IArguments and MapSettings takes an untyped settings object, while the remaining
 * methods return typed values: contents, SDF and log paths, log level, platform, action, tasks,
 * output path, memory types to exclude, read-write and Daas command parameters and plugins, plus
 * help text and an argument error string.
 */
using Sytavio.MIT.Components.Arguments;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Interfaces
{

	public interface IArgumentsMapper
	{

        void Setup (IArguments arguments);

        void MapSettings (object settings);

	    ContentAndType[] SRecord ();

	    string Sdf ();

        string SdfPlatform();

	    string LogPath ();

        LogLevel LogLevel();

	    string Platform ();

	    string Action ();

	    string[] Task ();

        string OutputPath ();

        MemoryType[] MemoryMapsExclude ();

        string Help (string[] platforms);

        string FindArgumentError ();

        ReadWriteCommand GetReadWriteParameters();

        DaasCommand GetDaasCommandParameters ();

        IPluginDescriptor[] Plugins ();
        
	}
}
