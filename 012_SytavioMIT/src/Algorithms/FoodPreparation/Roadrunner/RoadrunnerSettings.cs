/*
 * Default settings for the "Roadrunner" platform, built on PelicanSettings, whose constructor runs
 * first. This class sets its own hardware ID address, a single firmware map, a 9600 operating baud
 * rate, a board ID, device info and embedded plugins. General_ReconnectAfterProgramming is set to
 * false, and that value is passed to the ProgrammerEraser in the burst algorithm. All other values
 * keep what PelicanSettings sets.
 */
using System.Reflection;

using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Interfaces.Utilities;

using Sytavio.MIT.Algorithms.FoodPreparation.Pelican;
using Sytavio.MIT.Algorithms.Utilities;

namespace Sytavio.MIT.Algorithms.FoodPreparation.Roadrunner
{
    [DefaultSettings]
    [Platform("Roadrunner")]
    internal class RoadrunnerSettings : PelicanSettings
    {
        public RoadrunnerSettings()
        {
            Mcu_HardwareIdAddress                   = 0x000007D0;

            // One internal-flash area from 0x800 through 0x1FFFF.
            Firmware_MemoryMaps                     = new MemoryArea[] { new MemoryArea(0x800, 0x1FFFF, MemoryType.FlashInternal) };

            General_OperatingBaudRate               = 9600;

            General_DefaultBoardId                  = new byte[] { 0x2C };

            General_ReconnectAfterProgramming       = false;

            // Device Info
            General_Information.McuFamily           = "SAM C20";
            General_Information.BoardExamples       = new string[] { "RoadRunner" };
            General_Information.Comments            = "This platform has been introduced for Roadrunner, user interfaces for hobs.";

            SetupDefaultPlugin();
        }

        /// <summary>
        /// Loads a baud-change plugin and one shared plugin for normal programming, erase, move
        /// stack and read. Plugin_Seal is not assigned here, so it keeps whatever the base settings
        /// set.
        /// </summary>
        private void SetupDefaultPlugin()
        {
            EmbeddedPluginExtractor extractor = new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());

            Plugin_ChangeBaudRate = extractor.GetPlugin("Sytavio.MIT.Algorithms.FoodPreparation.Roadrunner.Plugins.PAA.D004~BBA.B008.srec", 0x200000E5);

            PluginDescriptor pluginDesc = extractor.GetPlugin("Sytavio.MIT.Algorithms.FoodPreparation.Roadrunner.Plugins.PAA.B004~BBA.B008.srec", 0x200000D5);
            Plugin_NormalProgramming = pluginDesc;
            Plugin_Erase = pluginDesc;
            Plugin_MoveStack = pluginDesc;
            Plugin_Read = pluginDesc;
            Plugin_Gateway = new NullPluginDescriptor();
        }

    }
}
