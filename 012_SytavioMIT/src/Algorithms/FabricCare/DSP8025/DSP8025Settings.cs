/*
 * Supplies the default settings for the DSP8025 platform. The constructor runs after the Settings
 * base constructor, overwrites the general, boot-activation, MCU and firmware values, and then
 * binds the command plugins. One embedded hex image serves normal programming, move stack and
 * read, a second serves baud-rate change, and erase gets a NullPluginDescriptor. Derived platform
 * classes run this whole constructor first and then overwrite only what differs, so every value
 * set here is their fallback.
 */
using Sytavio.MIT.Components;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using System.Reflection;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Algorithms.Utilities;

namespace Sytavio.MIT.Algorithms.FabricCare.DSP8025
{
    [DefaultSettings]
    [Platform("DSP8025")]
    public class DSP8025Settings : Settings
    {
        public DSP8025Settings()
        {
            // The object is replaced, not edited, so a subclass that builds its own SettingsInfo
            // loses BoardExamples and EraseWarning unless it sets them again.
            General_Information = new SettingsInfo()
            {
                McuVendor = "Freescale",
                McuFamily = "DSP8025",
                BoardExamples = new[] { "Sahara" },
                ProductLines = new[] { ProductLine.FabricCare },
                Comments = "Built for a motor control board",
                EraseWarning = "Erase functionality is not available on this platform; executing this action will result in a failure."
            };
            General_OperatingBaudRate = 9600U;
            General_DefaultBoardId = new byte[] { 0x30 };
            General_EraseMapsBeforeProgramming = false;
            BootActivation_SuppressBusEcho = true;
            BootActivation_ForceBootCode = 0XF4;
            Mcu_PluginPointer = 0x0;
            Mcu_InertPluginEntryPoint = 0x5440;
            Mcu_BoardIdAddress = null;
            Mcu_HardwareIdAddress = 0x8FF4;
            Mcu_FirmwareIdAddress = 0x8FF7;
            Mcu_PncAddress = null;
            Mcu_EnableRowCompleting = false;
            Firmware_MemoryMaps = new[]
                                  {
                                  new MemoryArea(0x8000, 0xFFFF, MemoryType.FlashInternal),
                                  };
            Firmware_NoVerificationAreas = new MemoryArea[0];
            

            // The method is private and not virtual, so subclasses cannot replace it. Each
            // subclass calls its own method after this one and overwrites the plugin properties.
            SetupDefaultPlugin();
        }

        /// <summary>
        /// Defines the plugins; has been written so that we can avoid changing MIT binaries whenever
        /// a plugin is updated.
        /// </summary>
        private void SetupDefaultPlugin()
        {
            var plugReader = new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());

            PluginDescriptor Plugin_NP_MS_Read_BG = plugReader.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.DSP8025.Plugins.PFCF0304.hex", 0x84);
            this.Plugin_NormalProgramming = Plugin_NP_MS_Read_BG;
            this.Plugin_MoveStack = Plugin_NP_MS_Read_BG;
            this.Plugin_Read = Plugin_NP_MS_Read_BG;

            PluginDescriptor Plugin_CBR_GenericUAP = plugReader.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.DSP8025.Plugins.PFCF0104.hex", 0x84);
            this.Plugin_ChangeBaudRate = Plugin_CBR_GenericUAP;

            // Erase is bound to a NullPluginDescriptor that carries the reason text, which matches
            // the EraseWarning above saying the erase action fails here.
            this.Plugin_Erase = new NullPluginDescriptor("Erase command has not been added to the plugin "
                + "because this chip does not need to erase the flash page before writing; moreover, the plugin has been "
                + "developed originally for a solution in which mcu was erased by means of "
                + "a Freescale programmer.");
        }
    }
}
