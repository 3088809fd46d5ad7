/*
 * Default settings for the P10 platform. The constructor fills the inherited Settings properties
 * with fixed MCU addresses, baud rates, a reconnect delay, the flash areas to program and one area
 * excluded from verification. It then loads the firmware plugins from hex files embedded as
 * resources in this assembly.
 */
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Components;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using System.Reflection;

namespace Sytavio.MIT.Algorithms.FabricCare.P10
{
    [Platform("P10")]
    [DefaultSettings]
    public class P10Settings : Settings
    {
        public P10Settings()
        {
            //+ Here add all new settings and configure plugins if any.
            General_Information = new SettingsInfo
            {
                McuVendor = "Freescale",
                McuFamily = "AC96/AC128",
                ProductLines = new[]
                {
                    ProductLine.FabricCare
                },
                BoardExamples = new[]
                {
                    "EWM10931SA"
                }
            };

            Mcu_PluginPointer = 136;
            Mcu_InertPluginEntryPoint = 64526;
            Mcu_BoardIdAddress = 64512;
            // Evaluates to 6144.
            Mcu_PluginStackBaseAddress = 2048 * 3;
            Mcu_HardwareIdAddress = 64513;
            BurstProgramming_BaudRate = 230400;
            General_OperatingBaudRate = 230400;
            General_SleepTimeBeforeReconnecting = 1500;
            // The three areas are not listed in ascending address order: 64000–64511, 8432–63999
            // and 65536–131071. The last one lies entirely above the 16-bit address range.
            Firmware_MemoryMaps = new[]
            {
                    new MemoryArea(64000, 64511),
                    new MemoryArea(8432, 63999),
                    new MemoryArea(65536, 131071)
            };
            // The range 63488–64361, in bank 0, overlaps the end of the 8432–63999 map and the
            // start of the 64000–64511 map.
            Firmware_NoVerificationAreas = new[]
            {
                new MemoryArea(63488, 64361,0u)//Bank Field Exists only in verific. area
            };

            SetupDefaultPlugin();
        }

        private void SetupDefaultPlugin()
        {
            // Plugins are looked up as manifest resources of the assembly that contains this
            // class, so each hex file must be embedded there under the exact name passed below.
            EmbeddedPluginExtractor extractor= new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());
            // The burst programming, move stack, erase and read slots all share this one
            // descriptor object. Every GetPlugin call here passes the same 420.
            PluginDescriptor descriptor = extractor.GetPlugin(@"Sytavio.MIT.Algorithms.FabricCare.P10.Plugins.PCBC2404.hex", 420);
             Plugin_BurstProgramming=  descriptor;

            Plugin_MoveStack = descriptor;

            Plugin_Erase = descriptor;

            Plugin_Read = descriptor;

            PluginDescriptor changebaudrate = extractor.GetPlugin(@"Sytavio.MIT.Algorithms.FabricCare.P10.Plugins.PCBC0104.hex", 420);
            Plugin_ChangeBaudRate = changebaudrate;

            PluginDescriptor normal_p10 = extractor.GetPlugin(@"Sytavio.MIT.Algorithms.FabricCare.P10.Plugins.PCBC0304.hex", 420);
            Plugin_NormalProgramming = normal_p10;


            PluginDescriptor gateway = extractor.GetPlugin(@"Sytavio.MIT.Algorithms.FabricCare.P10.Plugins.PCBC0504.hex", 420);
            Plugin_Gateway = gateway;

        }
    }
}
