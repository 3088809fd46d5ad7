/*
 * Default settings for the Pinot platform, derived from PrometeoSettings and moved to the
 * food-preservation product line. The constructor replaces the firmware memory layout, the MCU
 * addresses for plugins and identifiers, and the plugin set. Two embedded images are loaded: one
 * for baud-rate change and one reused for programming, burst programming, stack move, erase and
 * read. The gateway and external-flash operations get NullPluginDescriptor.
 */
using System.Reflection;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Algorithms.FabricCare.Prometeo;

namespace Sytavio.MIT.Algorithms.FoodPreservation.Pinot
{
    [DefaultSettings]
    [Platform ("Pinot")]
    class PinotSettings : PrometeoSettings
    {
        public PinotSettings ()
        {
            General_Information.ProductLines = new ProductLine[] {ProductLine.FoodPreservation};
            General_Information.BoardExamples = new string[] {"ERF1600", "ERF2003", "ERF2500++ISO"};
            General_Information.Comments = "This is the first implementation of the boot for the Food Preservation boards.";
            
            // The two firmware ranges leave 0x1800–0x185F out of the map.
            Firmware_MemoryMaps = new MemoryArea[] { 
                                    new MemoryArea(0x870, 0x17FF),
                                    new MemoryArea(0x1860, 0xFBFF) };
            Firmware_NoVerificationAreas = new MemoryArea[] { new MemoryArea(0x1E00, 0x1FFF) };

            Mcu_InertPluginEntryPoint = 0xFC80;
            Mcu_PluginPointer = 0x80;
            // MoveStack sends this value as the target address of the stack-move command.
            Mcu_PluginStackBaseAddress = 0x0865;
            // The board id (1 byte at 0xFC00) and the hardware id (2 bytes from 0xFC01) sit just
            // past the firmware map's upper end, 0xFBFF.
            Mcu_HardwareIdAddress = 0xFC01;
            Mcu_HardwareIdSize = 2;
            Mcu_BoardIdAddress = 0xFC00;
            Mcu_BoardIdSize = 1;
            Mcu_FirmwareIdAddress = null;

            SetupDefaultPlugin ();
        }

        private void SetupDefaultPlugin ()
        {
            EmbeddedPluginExtractor extractor = new EmbeddedPluginExtractor (Assembly.GetExecutingAssembly ());
            PluginDescriptor plugin_chg_br;
            plugin_chg_br = extractor.GetPlugin ("Sytavio.MIT.Algorithms.FoodPreservation.Pinot.Plugins.PAA.A011~BAE.A020.srec", 0x191);
            Plugin_ChangeBaudRate = plugin_chg_br;
            
            PluginDescriptor plugin_prg;
            plugin_prg = extractor.GetPlugin ("Sytavio.MIT.Algorithms.FoodPreservation.Pinot.Plugins.PAA.C011~BAE.A020.srec", 0x191);
            Plugin_NormalProgramming = plugin_prg;
            Plugin_BurstProgramming = plugin_prg;
            Plugin_MoveStack = plugin_prg;
            Plugin_Erase = plugin_prg;
            Plugin_Read = plugin_prg;
                
            // Assigned explicitly rather than left to whatever PrometeoSettings sets.
            Plugin_Gateway = new NullPluginDescriptor ();
            Plugin_FlashExternalErase = new NullPluginDescriptor ();
            Plugin_FlashExternalProgramming = new NullPluginDescriptor ();
            Plugin_FlashExternalRead = new NullPluginDescriptor ();
        }
    }
}
