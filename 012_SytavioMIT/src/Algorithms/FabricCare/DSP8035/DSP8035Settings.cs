/*
 * Derives the DSP8035 defaults from DSP8025. The whole DSP8025 constructor, plugin setup included,
 * runs first. This constructor then replaces the info block, board id, plugin stack base, entry
 * point, id addresses and memory map, and rebinds every plugin property to images embedded for
 * DSP8035. Anything not touched here keeps its DSP8025 value, such as the 9600 baud rate, no map
 * erase before programming and the boot-activation values.
 */
using Sytavio.MIT.Components;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using System.Reflection;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Algorithms.Utilities;

namespace Sytavio.MIT.Algorithms.FabricCare.DSP8035
{
    [DefaultSettings]
    [Platform("DSP8035")]
    public class DSP8035Settings : DSP8025.DSP8025Settings
    {
        public DSP8035Settings()
        {
            // This is a new SettingsInfo, so the BoardExamples set by DSP8025 are not carried
            // over.
            General_Information = new SettingsInfo()
            {
                McuVendor = "Freescale",
                McuFamily = "DSP8035",
                ProductLines = new[] { ProductLine.FabricCare },
                Comments = "Built for a motor control board that is VERY similar to that of platform DSP8025",
                EraseWarning = "Erase functionality is not available on this platform; executing this action will result in a failure."
            };
            General_DefaultBoardId = new byte[] { 0x25 };
            Mcu_PluginStackBaseAddress = 0x870;
            Mcu_InertPluginEntryPoint = 0x5500;
            // The hardware and firmware id addresses inherited from DSP8025 are cleared to null,
            // like the PNC address.
            Mcu_HardwareIdAddress = null;
            Mcu_FirmwareIdAddress = null;
            Mcu_PncAddress = null;
            Firmware_MemoryMaps = new[]
                                  {
                                  new MemoryArea(0x0u, 0xFFFFu, MemoryType.FlashInternal),
                                  };
            
            // Calls this class's own private SetupDefaultPlugin, which overwrites the DSP8025
            // plugin descriptors that the base constructor assigned just before.
            SetupDefaultPlugin();
        }

        /// <summary>
        /// Defines the plugins; has been written so that we can avoid changing MIT binaries whenever
        /// a plugin is updated.
        /// </summary>
        private void SetupDefaultPlugin()
        {
            var plugReader = new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());

            PluginDescriptor Plugin_NP_MS_Read_BG = plugReader.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.DSP8035.Plugins.PEDE0304.hex", 0x88);
            this.Plugin_NormalProgramming = Plugin_NP_MS_Read_BG;
            this.Plugin_MoveStack = Plugin_NP_MS_Read_BG;
            this.Plugin_Read = Plugin_NP_MS_Read_BG;

            PluginDescriptor Plugin_CBR_GenericUAP = plugReader.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.DSP8035.Plugins.PEDE0104.hex", 0x88);
            this.Plugin_ChangeBaudRate = Plugin_CBR_GenericUAP;

            this.Plugin_Erase = new NullPluginDescriptor("Erase command has not been added to the plugin "
                + "because this chip does not need to erase the flash page before writing; moreover, the plugin has been "
                + "developed originally for a solution in which mcu was erased by means of "
                + "a Freescale programmer.");
        }
    }
}
