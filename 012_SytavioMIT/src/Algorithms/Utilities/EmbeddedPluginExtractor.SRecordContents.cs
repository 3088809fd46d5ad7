/*
 * Loads a plugin stored as an embedded resource of the given assembly: the whole resource is read
 * as text into PluginDescriptor.SRecordContents, together with the load address the caller passes
 * in.
 */
using System.IO;
using System.Reflection;
using Sytavio.MIT.Components.Plugins;

namespace Sytavio.MIT.Algorithms.Utilities
{
    /// <summary>
    /// Looks for embedded plugins within Algorithms namespace
    /// </summary>
    public class EmbeddedPluginExtractor
    {
        Assembly _resourceAssembly;
        
        public EmbeddedPluginExtractor(Assembly assemblyContainingPlugins)
        {
            _resourceAssembly = assemblyContainingPlugins;
        }
        
        public PluginDescriptor GetPlugin(string pluginName, uint loadAddress)
        {
            var retVal = new PluginDescriptor();
            
            // Disposing the StreamReader at the end of the using block also disposes the
            // underlying resource stream.
            using (StreamReader streamReader = new StreamReader(_resourceAssembly.GetManifestResourceStream(pluginName)))
            {
                retVal.SRecordContents = streamReader.ReadToEnd();
                retVal.LoadAddress = loadAddress;
            }
            return retVal;
        }
    }
}
