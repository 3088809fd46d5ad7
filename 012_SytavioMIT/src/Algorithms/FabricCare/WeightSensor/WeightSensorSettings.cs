/*
 * Default settings for the WeightSensor platform in the fabric care product line. They fix the MCU
 * and serial link parameters, the two firmware memory areas and an empty no-verification list.
 * They also load the plugins from hex resources embedded in this assembly. All values are assigned
 * in the constructor body, which runs after the base Settings constructor, so they take precedence
 * over anything the base assigns to the same properties.
 */
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Components;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.FabricCare.WeightSensor
{
    [Platform("WeightSensor")]
    [DefaultSettings]
    public class WeightSensorSettings : Settings
    {
        public WeightSensorSettings()
        {

            General_Information = new SettingsInfo()
            {
                McuVendor = "Freescale",
                McuFamily = "SH8",
                ProductLines = new[] { ProductLine.FabricCare },
            };
            General_DefaultBoardId = new byte[] { 0x2B };
            General_SleepTimeBeforeReconnecting = 1000;
            General_ReconnectAfterProgramming = false;
            General_OperatingBaudRate = 19200;
            Mcu_MemoryBytesPerRow = 0x40;
            Mcu_PluginPointer = 0x88;
            Mcu_PluginStackBaseAddress = 0x0280;
            Erasing_RangeEraseTimeout = 1000;
            Mcu_BootWriteMaxSize = 0x40;
            BootActivation_SuppressBusEcho = true;
            BootActivation_ForceBootCode = 0xF4;
            // The two areas meet at 0xFC00, so together they span 0xE000 to 0xFDFF, with the upper
            // area listed first.
            Firmware_MemoryMaps = new[]
                                             {
                                                 new MemoryArea(0xFC00, 0xFDFF),
                                                 new MemoryArea(0xE000, 0xFBFF)
                                             };
            // An empty array rather than null, so code reading this list can iterate it directly.
            Firmware_NoVerificationAreas = new MemoryArea[0];
            // Plugins are set last, after all MCU and memory values are in place.
            SetupDefaultPlugin();
        }

        private void SetupDefaultPlugin()
        {
            // Resources are looked up in the executing assembly, so the hex files must be embedded
            // in the same assembly as this class.
            var pluginExtractor = new EmbeddedPluginExtractor(System.Reflection.Assembly.GetExecutingAssembly());
            // Every plugin is requested with the same expected written byte count, 0xEC (236).
            const uint pluginExpectedWrittenBytes = 0xEC;
            Plugin_NormalProgramming = pluginExtractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.WeightSensor.Plugins.PDCD0304.hex", pluginExpectedWrittenBytes);
            Plugin_MoveStack = pluginExtractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.WeightSensor.Plugins.PDCD0204.hex", pluginExpectedWrittenBytes);
            Plugin_Erase = pluginExtractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.WeightSensor.Plugins.PDCD1604.hex", pluginExpectedWrittenBytes);
            // The chained assignment makes the baud-rate and read plugins one shared object from a
            // single GetPlugin call.
            Plugin_ChangeBaudRate = Plugin_Read = pluginExtractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.WeightSensor.Plugins.PDCD0104.hex", pluginExpectedWrittenBytes);
        }
    }
}
