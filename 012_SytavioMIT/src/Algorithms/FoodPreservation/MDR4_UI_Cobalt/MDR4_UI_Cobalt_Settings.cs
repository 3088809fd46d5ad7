/*
 * Default settings for the MDR4 UI Cobalt platform that take the FalconEd6 defaults and then
 * override them. They set the product line and board examples, board id 1, forced boot code 2, bus
 * echo suppression off, low byte first, stack moves disabled, and a single internal flash map from
 * 0x1000 to 0x1FFFF. The first-erase-last-write area 0x1000–0x10FF covers the first 0x100 (256)
 * bytes of that map. Plugins come from embedded resources: one for changing the baud rate, and a
 * second one shared by normal programming, erase and read.
 */
using Sytavio.MIT.Algorithms.FoodPreparation.FalconEd6;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Algorithms.FoodPreservation.MDR4_UI_Cobalt
{
    [Platform("MDR4 UI Cobalt")]
    [DefaultSettings]
    public class MDR4_UI_Cobalt_Settings : FalconEd6Settings
    {
        public MDR4_UI_Cobalt_Settings()
        {
            General_Information.ProductLines = new ProductLine[] {ProductLine.FoodPreservation};
            General_Information.Comments = "Boot System SAMC20 for MDR4 UI Cobalt \nThis platform has been inherited from FalconEd6 platform name ";
            General_Information.BoardExamples = new string[] {"UI_Cobalt", "UI_Turquoise", "UI_Jade"};
            BootActivation_SuppressBusEcho = false;
            General_DefaultBoardId = new byte[] { 1 };
            BootActivation_ForceBootCode = 2;

            Firmware_MemoryMaps = new MemoryArea[]
            {
                new MemoryArea(0x00001000, 0x0001FFFF, MemoryType.FlashInternal)
            };

            Mcu_HighByteFirst = false;
            General_DisableStackMoveOperation = true;

            General_FirstEraseLastWriteMemoryArea = new MemoryArea(0x1000, 0x10FF);

            SetupDefaultPlugin();
        }

        private void SetupDefaultPlugin()
        {
            //Load plugins
            var extractor = new EmbeddedPluginExtractor(System.Reflection.Assembly.GetExecutingAssembly());

            // Both plugins use the same load address, 0x200001A0.
            var baudchange = extractor.GetPlugin("Sytavio.MIT.Algorithms.FoodPreservation.MDR4_UI_Cobalt.Plugins.PCB.F001.srec", 0x200001A0);

            Plugin_ChangeBaudRate = baudchange;

            var normalPlugin = extractor.GetPlugin("Sytavio.MIT.Algorithms.FoodPreservation.MDR4_UI_Cobalt.Plugins.PCB.E004.srec", 0x200001A0);

            Plugin_NormalProgramming = normalPlugin;
            // The same descriptor object is assigned to the programming, erase and read plugin
            // slots.
            Plugin_Erase = normalPlugin;
            Plugin_Read = normalPlugin;
        }
    }
}
