/*
 * Widens the STM32 base settings to the whole STM32F1xx family. The STM32Settings constructor runs
 * first and fills the addresses and plugins; this constructor then replaces the info record, the
 * inert entry point and the firmware map. Its own SetupDefaultPlugin then overwrites the plugins,
 * and derived platforms such as EDR14N20 run after it and can overwrite these values again.
 */
namespace Sytavio.MIT.Algorithms.FabricCare.STM32F1xx
{
    using System.Reflection;
    using Sytavio.MIT.Algorithms.Utilities;
    using Sytavio.MIT.Components.Plugins;
    using Sytavio.MIT.Interfaces.Utilities;
    using Sytavio.MIT.Utilities;

    /// <summary>
    /// Revised platform to specify exactly STM32F1xx family, evolution of the previous STM32 platform
    /// </summary>
    [Platform("STM32F1xx")]
    [DefaultSettings]
    public class STM32F1xxSettings : STM32.STM32Settings
    {
        public STM32F1xxSettings()
        {
            // A new SettingsInfo replaces the base one wholesale, so no field of the STM32 info
            // carries over; this record adds DishCare to the product lines.
            General_Information = new SettingsInfo
            {
                McuVendor = "ST",
                McuFamily = "STM32F1xx",
                ProductLines = new[] { ProductLine.FabricCare, ProductLine.DishCare },
                Comments = "This platform support the entire range of STM32F1xx MCU family. It is an evolution of platform STM32 (which was specific for STM32F103).",
            };

            Mcu_InertPluginEntryPoint = 0x080000AF;
            // Same start as STM32Settings, but the map ends at 0x0802FFFF instead of 0x0801FFFF;
            // the inherited no-verification area stays inside it.
            Firmware_MemoryMaps = new[]
            {
                new MemoryArea(0x08001000, 0x0802FFFF),
            };

            SetupDefaultPlugin();
        }

        private void SetupDefaultPlugin()
        {
            var pluginExtractor = new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());

            var plugin1 = pluginExtractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.STM32F1xx.Plugins.PHGH0304.hex", 0x2000053D);
            Plugin_MoveStack = plugin1;
            Plugin_NormalProgramming = plugin1;
            Plugin_Read = plugin1;
            Plugin_Erase = plugin1;

            var plugin2 = pluginExtractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.STM32F1xx.Plugins.PHGH0104.hex", 0x20000529);
            Plugin_ChangeBaudRate = plugin2;

            // Unlike STM32Settings, a gateway plugin is set here from a third resource.
            var plugin3 = pluginExtractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.STM32F1xx.Plugins.PHEH0504.hex", 0x20000535);
            Plugin_Gateway = plugin3;
        }
    }
}
