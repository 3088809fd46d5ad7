/*
 * Configures default settings for MKE02 boards by starting from the EDR14N20Settings values and
 * overriding descriptive text, board examples, the inert-plugin entry point and the plugin set.
 * The base constructor runs first, so any value not set here keeps the value EDR14N20Settings gave
 * it. Subclasses such as MKE02_32KSettings inherit this whole configuration and override further.
 */
using System.Reflection;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Algorithms.FabricCare.EDR14N20;
using Sytavio.MIT.Components.Plugins;

namespace Sytavio.MIT.Algorithms.FabricCare.MKE02
{
    [Platform("MKE02")]
    [DefaultSettings]
    public class MKE02Settings : EDR14N20Settings
    {
        public MKE02Settings()
        {
            General_Information.Comments = "This platform has been inherited from the board called EDR14N20 (a.k.a. EDR14 North America) featuring a MKE02Z64 (a Cortex M0+ mcu with 64KB of internal flash).\n" +
                "It's valid for any MKE02 MCU and provides only (direct, no gateway) programming support.\n\n" +
                "* UPDATE (9th Oct 2015): programming plugin update, new implementation supports also EEPROM erasing command.";
            General_Information.BoardExamples = new string[] 
            { "EUI16N30", "EUI16N20", "EUI16N80", "EUI16N70", "EDR14_MKE02" };

            // Overrides the inherited Mcu_InertPluginEntryPoint with the fixed value 0x19.
            Mcu_InertPluginEntryPoint = 0x19;

            SetupDefaultPlugin();
        }

        private void SetupDefaultPlugin()
        {
            // Reads the plugin images from S-record resources embedded in this assembly. Each
            // GetPlugin call pairs a resource name with the number given as its second argument.
            EmbeddedPluginExtractor extractor = new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());
            var change_baud_rate_plugin = extractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.MKE02.Plugins.PAA.D008~BAA.C013.srec",
                0x1FFFFCE5);
            Plugin_ChangeBaudRate = change_baud_rate_plugin;

            var eui_plugin = extractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.MKE02.Plugins.PAA.B010~BAA.B013.srec",
                0x1FFFFCD5);
            // A single plugin descriptor serves normal programming, erase, stack moving, reading
            // and sealing, so replacing it changes all five operations at once.
            Plugin_NormalProgramming = eui_plugin;
            Plugin_Erase = eui_plugin;
            Plugin_MoveStack = eui_plugin;
            Plugin_Read = eui_plugin;
            Plugin_Seal = eui_plugin;

            // The chained assignment gives gateway and burst programming the same
            // NullPluginDescriptor instance. This matches the stated scope of direct programming
            // only.
            Plugin_Gateway = Plugin_BurstProgramming = new NullPluginDescriptor();
        }
    }
}
