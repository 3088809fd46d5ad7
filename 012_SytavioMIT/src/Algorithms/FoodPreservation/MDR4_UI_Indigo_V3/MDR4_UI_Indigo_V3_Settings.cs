/*
 * Configures the "MDR4 UI Indigo V3" platform by starting from the FalconEd6 settings and
 * overriding the product line, descriptive text, boot activation, memory map, byte order and
 * plugins. The constructor assigns plain values first and then calls SetupDefaultPlugin, which
 * loads two embedded s-record plugins from this assembly and puts them in the plugin slots.
 */
using System.Reflection;
using Sytavio.MIT.Algorithms.FoodPreparation.FalconEd6;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Algorithms.FoodPreservation.MDR4_UI_Indigo_V3
{
    /// <summary>
    /// Settings for MDR4_UI Indigo V3 platform
    /// </summary>
    [DefaultSettings]
    [Sytavio.MIT.Interfaces.Utilities.Platform("MDR4 UI Indigo V3")]
    public class MDR4_UI_Indigo_V3_Settings : FalconEd6Settings
    {
        public MDR4_UI_Indigo_V3_Settings()
        {
			General_Information.ProductLines = new[] { ProductLine.FoodPreservation };
            General_Information.Comments = "Boot System SAMC20 for MDR4 UI Indigo version 3.\n" +
                 "This platform has been inherited from FalconEd6 platform name ";

            General_Information.BoardExamples = new[] { "UI_Indigo", "UI_IOLite", "UI_Topaz" };

            BootActivation_SuppressBusEcho = false;
            General_DefaultBoardId = new byte[] { 2 };
            BootActivation_ForceBootCode = 2;
			// A single internal flash area from 0x1000 to 0xFFFF; this array declares no external
			// flash area.
			Firmware_MemoryMaps = new MemoryArea[]
			{
				new MemoryArea(0x1000, 0xffff, MemoryType.FlashInternal),
			};
			Mcu_HighByteFirst = false;
            General_DisableStackMoveOperation = true;

			// This area starts where the memory map starts and covers its first 0x100 bytes,
			// 0x1000 through 0x10FF.
			General_FirstEraseLastWriteMemoryArea = new MemoryArea(0x1000, 0x10ff);

            SetupDefaultPlugin();
        }

        private void SetupDefaultPlugin()
        {
            EmbeddedPluginExtractor resourcesExtractor = new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());

            PluginDescriptor changeBaudRate = resourcesExtractor.GetPlugin("Sytavio.MIT.Algorithms.FoodPreservation.MDR4_UI_Indigo_V3.Plugins.PCC.F001.srec", 0x200001a0);
            Plugin_ChangeBaudRate = changeBaudRate;

            // One plugin instance serves programming, erase and read, so changing it changes all
            // three operations.
            PluginDescriptor downloadPlugin = resourcesExtractor.GetPlugin("Sytavio.MIT.Algorithms.FoodPreservation.MDR4_UI_Indigo_V3.Plugins.PCC.E004.srec", 0x200001a0);
            Plugin_NormalProgramming = downloadPlugin;
            Plugin_Erase = downloadPlugin;
            Plugin_Read = downloadPlugin;
        }
    }
}
