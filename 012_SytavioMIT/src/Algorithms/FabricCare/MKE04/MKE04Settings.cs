/*
 * Configures the MKE04 platform on top of EDR14N20Settings. The constructors run base first:
 * Settings, then STM32, STM32F1xx and EDR14N20. After that, this constructor edits the shared
 * General_Information object in place and replaces the plugin pointer, the inert entry point and
 * the firmware map. Its own SetupDefaultPlugin runs last, so its plugin choices overwrite those
 * made by every base constructor.
 */
namespace Sytavio.MIT.Algorithms.FabricCare.MKE04
{
    using System.Reflection;
    using Sytavio.MIT.Algorithms.Utilities;
    using Sytavio.MIT.Components.Plugins;
    using Sytavio.MIT.Interfaces.SystemProgramming;
    using Sytavio.MIT.Interfaces.Utilities;
    using Sytavio.MIT.Utilities;

    [Platform("MKE04")]
    [DefaultSettings]
    public class MKE04Settings : EDR14N20.EDR14N20Settings
    {
        public MKE04Settings()
        {
            // General_Information was created by the EDR14N20 constructor, so the vendor and
            // product lines set there are kept and only these fields change.
            General_Information.McuFamily = "MKE04";
            General_Information.Comments = "This platform has been inherited from the board called EDR14N20 (a.k.a. EDR14 North America) featuring a MKE02Z64 (a Cortex M0+ mcu with 128KB of internal flash).\n"
                + "It's valid for MKE04Z128 MCU and provides only (direct, no gateway) programming support.";
            General_Information.BoardExamples = new[] { "EUI16N40", "EDR14_MKE04" };

            Mcu_PluginPointer = 0x1ffff010;
            Mcu_InertPluginEntryPoint = 0x19;

            // Extends the firmware map's end from 0xFFFF to 0x1FFFF. Firmware_NoVerificationAreas
            // is not reassigned, so the EDR14N20 range 0xF800 to 0xFFFF still applies.
            Firmware_MemoryMaps = new[] {
                new MemoryArea(0x00000800, 0x0001FFFF, MemoryType.FlashInternal),
            };

            SetupDefaultPlugin();
        }

        private void SetupDefaultPlugin()
        {
            var pluginExtractor = new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());

            // This platform uses PHGH boot code inherited version, dedicated 2-byte plugins
            // are obtained by a custom hack on firmware requested by System Programming application
            var plugin1 = pluginExtractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.MKE04.Plugins.PAA.D009~BAA.H013.srec", 0x1ffff0e5);
            Plugin_ChangeBaudRate = plugin1;

            var plugin2 = pluginExtractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.MKE04.Plugins.PAA.B009~BAA.H013.srec", 0x1ffff0d5);
            Plugin_NormalProgramming = plugin2;
            Plugin_Erase = plugin2;
            Plugin_MoveStack = plugin2;
            Plugin_Read = plugin2;
            Plugin_Seal = plugin2;

            // STM32F1xxSettings had given Gateway a plugin; here both slots end up holding one
            // shared NullPluginDescriptor instance.
            Plugin_Gateway = Plugin_BurstProgramming = new NullPluginDescriptor();
        }
    }
}
