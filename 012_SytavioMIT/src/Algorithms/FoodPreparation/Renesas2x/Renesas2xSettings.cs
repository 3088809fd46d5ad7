/*
 * Default settings for the Renesas2x platform, derived directly from the base Settings class. The
 * constructor first fills in descriptive information, including an erase warning. It then sets
 * communication values and the MCU layout: little-endian order, 128-byte rows, and the addresses
 * and sizes of the plugin pointer, board id, hardware id and firmware id. Timeouts,
 * boot-activation values and two firmware areas follow. SetupDefaultPlugin then extracts two
 * embedded hex plugins, both at entry point 0x04A8: one covers internal flash, including
 * programming, stack move, erase, read and baud-rate change, and the other covers external flash
 * programming, read and erase.
 */
using System.Reflection;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Components;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.FoodPreparation.Renesas2x
{
    [Platform("Renesas2x")]
    [DefaultSettings()]
    public class Renesas2xSettings : Settings
    {
        public Renesas2xSettings()
        {
            General_Information = new SettingsInfo()
            {
                McuVendor = "Renesas",
                McuFamily = "R5F2x",
                ProductLines = new[]
                                    {
                                        ProductLine.FoodPreparation,
                                    },
                EraseWarning =
                    "Erase functionality will COMPLETELY erase the mcu memory. RAM loader won't be available and, therefore, you will have to reprogram the mcu with a specific programmer.",
            };

            General_DefaultBoardId = new byte[] {0x25};
            General_OperatingBaudRate = 38400;

            // False selects little-endian order; PluginActivator uses this flag to pick the byte
            // order of the plugin pointer it sends or writes.
            Mcu_HighByteFirst = false;
            Mcu_MemoryBytesPerRow = 128;
            Mcu_PluginPointer = 0x0400;

            // The ids lie back to back: board id is 1 byte at 0x409, hardware id is 3 bytes at
            // 0x40A to 0x40C, and firmware id is 12 bytes at 0x40D to 0x418.
            Mcu_BoardIdAddress = 0x409;
            Mcu_BoardIdSize = 1;

            Mcu_HardwareIdAddress = 0x40A;
            Mcu_HardwareIdSize = 3;

            Mcu_FirmwareIdAddress = 0x040D;
            Mcu_FirmwareIdSize = 12;

            // PluginActivator writes this entry point, zero, to the plugin pointer when
            // deactivation falls back to a RAM write.
            Mcu_InertPluginEntryPoint = 0x0000;

            Erasing_RangeEraseTimeout = 10000;
            BootActivation_SuppressBusEcho = true;
            BootActivation_ForceBootCode = 0xF4;
            BootActivation_ForceBootAttempts = 250;
            General_SleepTimeBeforeReconnecting = 5000; // 5 seconds.

            Firmware_MemoryMaps = new MemoryArea[] 
            {
                 new MemoryArea(0x2400, 0x2BFF),
                 new MemoryArea(0x8000, 0xFFFF),
            };

            // The first firmware area appears in both the memory map and this list, so of the two
            // areas only 0x8000 to 0xFFFF is outside the no-verification list.
            Firmware_NoVerificationAreas = new MemoryArea[] 
            {
                 new MemoryArea(0x2400, 0x2BFF),
            };

            SetupDefaultPlugin();
        }

        private void SetupDefaultPlugin()
        {
            const string ROOTRESOURCENAMESPACE = "Sytavio.MIT.Algorithms.FoodPreparation.Renesas2x.Plugins.";

            EmbeddedPluginExtractor extractor = new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());

            PluginDescriptor internalFlashPluginDescriptor = extractor.GetPlugin(
                ROOTRESOURCENAMESPACE + "PRLC3A21.hex",
                0x04A8);

            this.Plugin_NormalProgramming = internalFlashPluginDescriptor;
            this.Plugin_MoveStack = internalFlashPluginDescriptor;

            this.Plugin_Erase = internalFlashPluginDescriptor;
            this.Plugin_Read = internalFlashPluginDescriptor;
            // Baud-rate change reuses the internal-flash plugin, whereas Pelican and FalconEd6
            // load a separate plugin for it.
            this.Plugin_ChangeBaudRate = internalFlashPluginDescriptor;

            PluginDescriptor externalFlashPluginDescriptor = extractor.GetPlugin(
                ROOTRESOURCENAMESPACE + "PRLC7A21.hex",
                0x04A8);

            this.Plugin_FlashExternalProgramming = externalFlashPluginDescriptor;
            this.Plugin_FlashExternalRead = externalFlashPluginDescriptor;
            this.Plugin_FlashExternalErase = externalFlashPluginDescriptor;
        }
    }
}
