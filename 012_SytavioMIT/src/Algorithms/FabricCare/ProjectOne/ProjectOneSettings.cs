/*
 * Default settings for the "P-One" platform, built on STM32F1xxSettings. The base constructor runs
 * first, so each value assigned here replaces the inherited one. The changed values are the plugin
 * pointer, the inert entry point, the hardware ID address, the firmware map, the reading buffer
 * size and the board ID. SetupDefaultPlugin then loads the plugins from resources embedded in this
 * assembly.
 */
using System.Linq;
using System.Reflection;

using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Algorithms.FabricCare.STM32F1xx;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Algorithms.Base;

namespace Sytavio.MIT.Algorithms.FabricCare.ProjectOne
{
    [Platform( "P-One" )]
    [DefaultSettings]
    public class ProjectOneSettings : STM32F1xxSettings
    {
        public ProjectOneSettings()
        {
            General_Information.ProductLines    = new ProductLine[] { ProductLine.FabricCare };
            General_Information.BoardExamples   = new string[] { "UI S9" };
            General_Information.Comments        = "This platform support has been inherited from STM32F1xx and is specific for UI S9 board..";

            Mcu_PluginPointer                   = 0x20000040;
            Mcu_InertPluginEntryPoint           = 0x08000019;
            Mcu_HardwareIdAddress               = 0x08003F10;

            // A single internal-flash area from 0x08004000 through 0x081FFFFF.
            Firmware_MemoryMaps                 = new MemoryArea[] { new MemoryArea( 0x08004000, 0x081FFFFF, MemoryType.FlashInternal ) };

            Mcu_ReadingBufferSize               = 128;

            General_DefaultBoardId              = new byte[] { 0x2a };

            SetupDefaultPlugin();
        }

        /// <summary>
        /// Two embedded plugins are loaded. One serves baud-rate change, and the other is shared by
        /// normal programming, erase, move stack, read and seal. Gateway gets a
        /// NullPluginDescriptor.
        /// </summary>
        private void SetupDefaultPlugin()
        {
            EmbeddedPluginExtractor extractor = new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());

            Plugin_ChangeBaudRate = extractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.ProjectOne.Plugins.PAA.D008~BAJ.E010.srec", 0x20000105);

            PluginDescriptor pluginDesc = extractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.ProjectOne.Plugins.PAA.B008~BAJ.E010.srec", 0x200000FD);
            Plugin_NormalProgramming = pluginDesc;
            Plugin_Erase = pluginDesc;
            Plugin_MoveStack = pluginDesc;
            Plugin_Read = pluginDesc;
            Plugin_Seal = pluginDesc;
            Plugin_Gateway = new NullPluginDescriptor();
        }
    }
}
