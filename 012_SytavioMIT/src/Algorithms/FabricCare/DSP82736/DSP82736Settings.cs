/*
 * Derives the DSP82736 defaults from DSP8035, after both base constructors have run. It rebuilds
 * the info block, raises the operating baud rate to 57600, turns on erasing maps before
 * programming, moves the inert plugin entry point and narrows flash to 0x1000–0xBFFF. Its plugin
 * setup then replaces the DSP8035 descriptors and binds erase to the same image as programming,
 * move stack and read.
 */
using Sytavio.MIT.Components;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using System.Reflection;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Algorithms.Utilities;

namespace Sytavio.MIT.Algorithms.FabricCare.DSP82736
{
    [DefaultSettings]
    [Platform("DSP82736")]
    public class DSP82736Settings : DSP8035.DSP8035Settings
    {
        public DSP82736Settings()
        {
            // Unlike DSP8035, this new SettingsInfo sets no EraseWarning, so the inherited warning
            // that erase fails is dropped.
            General_Information = new SettingsInfo()
            {
                McuVendor = "Freescale",
                McuFamily = "DSP82736",
                ProductLines = new[] { ProductLine.FabricCare },
                BoardExamples = new[] { "EMC14EV0", "EMC14XV0" },
                Comments = "Built for a motor control board that is VERY similar to that of platform DSP8035; "
                        + "the first boards to feature this DSP are EMC14EV0 (a Motor Control for EU/AP) and "
                        + "EMC14XV0 (a Motor Control for NA)"
            };
            General_OperatingBaudRate = 57600;
            General_EraseMapsBeforeProgramming = true;
            Mcu_InertPluginEntryPoint = 0x5B02;
            
            Firmware_MemoryMaps = new[]
                                  {
                                  new MemoryArea(0x1000, 0xBFFF, MemoryType.FlashInternal),
                                  };

            SetupDefaultPlugin();
        }

        /// <summary>
        /// Defines the plugins; has been written so that we can avoid changing MIT binaries whenever
        /// a plugin is updated.
        /// </summary>
        private void SetupDefaultPlugin()
        {
            var plugReader = new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());

            PluginDescriptor Plugin_NP_MS_Read_BG = plugReader.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.DSP82736.Plugins.POHE0304.hex", 0xF8);
            this.Plugin_NormalProgramming = Plugin_NP_MS_Read_BG;
            this.Plugin_MoveStack = Plugin_NP_MS_Read_BG;
            this.Plugin_Read = Plugin_NP_MS_Read_BG;
            // Replaces the NullPluginDescriptor that the base classes assigned to erase, which
            // fits EraseMapsBeforeProgramming being set to true above.
            this.Plugin_Erase = Plugin_NP_MS_Read_BG;

            PluginDescriptor Plugin_CBR_GenericUAP = plugReader.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.DSP82736.Plugins.POHE0104.hex", 0xF8);
            this.Plugin_ChangeBaudRate = Plugin_CBR_GenericUAP;
        }
    }
}
