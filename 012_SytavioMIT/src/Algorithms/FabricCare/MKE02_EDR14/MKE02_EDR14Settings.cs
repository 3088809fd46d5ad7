/*
 * Default settings for the MKE02@EDR14 platform; they build on the MKE02 defaults from the base
 * constructor and additionally set the information text, a board example and the gateway plugin,
 * which is read from an embedded resource with the given address.
 */
using Sytavio.MIT.Algorithms.FabricCare.MKE02;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Algorithms.FabricCare.MKE02_EDR14
{

    [Platform("MKE02@EDR14")]
    [DefaultSettings]
    public class MKE02_EDR14Settings : MKE02Settings
    {
        public MKE02_EDR14Settings()
        {
            General_Information.Comments = "This platform has been inherited from MKE02 one.\nIt provides also the gateway plugin, compatible with boot version 13.";
            General_Information.BoardExamples = new string[] {"EDR14_MKE02"};
            SetupDefaultPlugin();
        }
        
        private void SetupDefaultPlugin()
        {
            //Load plugins
            var extractor = new EmbeddedPluginExtractor(System.Reflection.Assembly.GetExecutingAssembly());
            PluginDescriptor gateway = extractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.MKE02_EDR14.Plugins.PAA.G008~BAA.C013.srec", 0x1FFFFCD5);
            Plugin_Gateway = gateway;
        }
    }
}
