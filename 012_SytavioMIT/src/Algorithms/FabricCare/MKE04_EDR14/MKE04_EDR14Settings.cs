/*
 * Default settings for the MKE04@EDR14 platform. They keep everything MKE04Settings sets up and
 * add a gateway plugin. The constructor overwrites the descriptive information, then loads the
 * gateway image from this assembly's embedded resources into Plugin_Gateway.
 */
using System.Reflection;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Algorithms.FabricCare.MKE04;

namespace Sytavio.MIT.Algorithms.FabricCare.MKE04_EDR14
{
    [DefaultSettings]
    [Platform ("MKE04@EDR14")]
    public class MKE04_EDR14Settings : MKE04Settings
    {
        public MKE04_EDR14Settings ()
        {
            General_Information.Comments =
                "This platform has been inherited from MKE04 one and it also provides the gateway plugin.";
            General_Information.BoardExamples = new string[] { "EDR14_MKE04" };

            // Runs after the base constructor, so the descriptor assigned here replaces any
            // Plugin_Gateway value that MKE04Settings left.
            SetupDefaultPlugin ();
        }

        private void SetupDefaultPlugin ()
        {
            EmbeddedPluginExtractor extractor = new EmbeddedPluginExtractor (Assembly.GetExecutingAssembly ());

            PluginDescriptor plugin_gateway = extractor.GetPlugin ("Sytavio.MIT.Algorithms.FabricCare.MKE04_EDR14.Plugins.PAA.G009~BAA.H013.srec", 0x1FFFF0D5);
            Plugin_Gateway = plugin_gateway;
        }
    }
}
