/*
 * Holds the STM8L platform settings as a variant of P10WD. The base constructor runs first,
 * setting every P10WD value and loading the P10WD plugins. This constructor then replaces only the
 * general information, the memory maps and all seven plugin slots. Every other value stays as
 * P10WD set it, including addresses, sizes, the baud rate and the areas excluded from
 * verification.
 */
using Sytavio.MIT.Algorithms.FabricCare.P10WD;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Algorithms.Utilities;
using System.Reflection;

namespace Sytavio.MIT.Algorithms.FabricCare.STM8L
{
    [Platform(platformName: "STM8L")]
    [DefaultSettings]
    public class STM8LSettings : P10WDSettings
    {
        public STM8LSettings()
        {
            General_Information = new SettingsInfo
            {
                McuVendor = "ST",
                McuFamily = "STM8L",
                ProductLines = new[] { ProductLine.FabricCare },
                BoardExamples = new string[] { "BlueFire", "Sapphire" }
            };

            // Replaces the three-area P10WD map with two areas.
            Firmware_MemoryMaps = new MemoryArea[] { new MemoryArea(0x1000, 0x17ff), new MemoryArea(0x8400, 0xffff) };

            // Calls this class's own private method, not the base one, so its images overwrite
            // every plugin slot the base constructor filled.
            SetupDefaultPlugin();
        }

        private void SetupDefaultPlugin()
        {
            EmbeddedPluginExtractor ext = new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());

            // As in the base class, one image serves burst programming, move stack, erase and
            // read.
            var burstProgramming = ext.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.STM8L.Plugins.PICI2404.hex", (ushort)0x146);
            Plugin_BurstProgramming = burstProgramming;
            Plugin_MoveStack = burstProgramming;
            Plugin_Erase = burstProgramming;
            Plugin_Read = burstProgramming;

            Plugin_ChangeBaudRate = ext.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.STM8L.Plugins.PICI0104.hex", (ushort)0x13C);
            Plugin_NormalProgramming = ext.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.STM8L.Plugins.PICI0304.hex", (ushort)0x13C);
            Plugin_Gateway = ext.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.STM8L.Plugins.PICI0504.hex", (ushort)0x13C);
        }
    }
}
