/*
 * Holds the default settings for the P10WD platform. The constructor fills in MCU addresses, sizes
 * and the memory maps, then loads the plugin images embedded in this assembly. One
 * burst-programming image fills four plugin slots, and each of the other three slots gets its own
 * image. STM8LSettings derives from this class and relies on this constructor running first.
 */
using Sytavio.MIT.Components;
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Algorithms.Utilities;
using System.Reflection;

namespace Sytavio.MIT.Algorithms.FabricCare.P10WD
{
    [DefaultSettings]
    [Platform(platformName: "P10WD")]
    public class P10WDSettings : Settings
    {
        public P10WDSettings()
        {
            General_Information = new SettingsInfo
            {
                McuVendor = "ST",
                McuFamily = "STM8S207SBT6C",
                ProductLines = new[] { ProductLine.FabricCare },
                BoardExamples = new string[] { "EWD10931SA", "EWX11831", "EWX13611" }
            };

            BootActivation_ForceBootCode = 0x42;
            BurstProgramming_DefaultPacketAndPaddingSize = 0x84;
            General_OperatingBaudRate = 0X38400;
            Mcu_BootWriteMaxSize = 0x80;
            Mcu_PluginPointer = 0x0010;
            Mcu_InertPluginEntryPoint = 0x808e;
            Mcu_BoardIdAddress = 0x8080;
            Mcu_PluginStackBaseAddress = 0x800;
            Mcu_HardwareIdAddress = 0x8081;
            Mcu_CommunicationBufferSize = 0x84;
            Mcu_MemoryBytesPerRow = 0x80;
            Mcu_PncAddress = 0x8480;
            Reading_BlankCheckCharacter = 0X00;
            // Three firmware areas are mapped. The middle area, 0x4000–0x47ff, is listed again
            // below as excluded from verification.
            Firmware_MemoryMaps = new MemoryArea[] { new MemoryArea(0x8400, 0x847f), new MemoryArea(0x4000, 0x47ff), new MemoryArea(0x8480, 0x27fff) };            
            // Marked as FlashInternal, unlike the entries of the memory map above.
            Firmware_NoVerificationAreas = new[] { new MemoryArea(0x4000, 0x47ff, MemoryType.FlashInternal) };

            // Runs after all the values above are set, so the plugin slots are always the last
            // thing this constructor fills.
            SetupDefaultPlugin();
        }

        /// <summary>
        /// Because this method is private, a subclass method with the same name does not replace
        /// it, and this constructor always loads the P10WD images.
        /// </summary>
        private void SetupDefaultPlugin()
        {
            // GetExecutingAssembly resolves to the assembly holding this code, so the full
            // resource names below must be embedded there.
            EmbeddedPluginExtractor ext = new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());   
            var burstProgramming = ext.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.P10WD.Plugins.PBCB1404.hex", (ushort)0x146);
            // The same plugin object is assigned to burst programming, move stack, erase and read.
            Plugin_BurstProgramming = burstProgramming;
            Plugin_MoveStack = burstProgramming;
            Plugin_Erase = burstProgramming;
            Plugin_Read = burstProgramming;
            Plugin_ChangeBaudRate = ext.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.P10WD.Plugins.PBCB0104.hex", (ushort)0x13C);
            Plugin_NormalProgramming = ext.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.P10WD.Plugins.PBCB0304.hex", (ushort)0x13C);
            Plugin_Gateway = ext.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.P10WD.Plugins.PBCB0504.hex", (ushort)0x13C);
        }
    }
}
