using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Components.Factories
{
    internal class PluginDescriptorFactory : IPluginDescriptorFactory
    {
        /// <summary>
        /// Instantiate a plugin descriptor using the S-Record file located at the
        /// specified path, i.e. the Executable is an SRecord built with the content
        /// of that file.
        /// </summary>
        /// <param name="path"> Path where the S-Record file is located </param>
        /// <param name="entrypoint"> The plugins entry point </param>
        /// <returns></returns>
        public IPluginDescriptor Instantiate(string path, uint entrypoint)
        {
            // Name holds the full path as given, not only the file name, which the S-record keeps
            // separately in OriginalFileName.
            IPluginDescriptor ret_val = new PluginDescriptor();

            ret_val.EntryPoint = entrypoint;
            // Always uses the older SimpleSRecord loader, and throws ObjectFactoryException if the
            // file is missing or unparsable.
            ret_val.Executable = new SRecordFromFileFactory().Instantiate(path);
            ret_val.Name = path;

            return ret_val;
        }
    }
}
