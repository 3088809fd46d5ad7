/*
 * Derives the MKE04_Z128 food preservation settings from the MKE04_FPS ones. It overrides the
 * product lines, board examples, board id, boot activation values, byte order, stack move flag and
 * memory map. It then assigns one embedded srec plugin to four plugin roles.
 */
using Sytavio.MIT.Algorithms.FoodPreservation.MKE04;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Algorithms.Utilities;

namespace Sytavio.MIT.Algorithms.FoodPreservation.MKE04Z128
{
    /// <summary>
    /// Settings for MKE04Z128 platform.
    /// </summary>
    [Platform("MKE04_Z128")]
    [DefaultSettings]
    public class MKE04Z128_Settings : MKE04_FPSSettings
    {
        /// <summary>
        /// Creates a new instance filling all settings with their default values
        /// </summary>
        public MKE04Z128_Settings()
        {   
            General_Information.ProductLines = new[] { ProductLine.FoodPreservation };
            this.General_Information.Comments = "Specific implementation for Food Preservation" +
                "This platform has been inherited from MKE04@FPS platform name ";
            General_Information.BoardExamples = new[]{"ERF2004", "ERF2507"};
            BootActivation_SuppressBusEcho = false;
            General_DefaultBoardId = new byte[] {0x1F};
            
            //The settings that need to be changed if they are different from the MKE04@FPS
            this.BootActivation_ForceBootCode = 0x02;
            this.Mcu_HighByteFirst = false;
            // Stack moving is disabled, and Plugin_MoveStack is not assigned below, so it keeps
            // whatever the base class set.
            this.General_DisableStackMoveOperation = true;
            // Replaces the inherited map with a single internal flash area from 0x1000 to 0x1FFFF.
            this.Firmware_MemoryMaps = new[] 
            { 
                new MemoryArea(0x1000, 0x1FFFF, MemoryType.FlashInternal)  
            };
            SetupDefaultPlugin();
        }
        /// <summary>
        /// Unlike the other settings classes in this document, this method does not reset plugins
        /// first, so roles it leaves unassigned keep their base values.
        /// </summary>
        private void SetupDefaultPlugin()
        {
            var extractor = new EmbeddedPluginExtractor(System.Reflection.Assembly.GetExecutingAssembly());
            var plugin =
                extractor.GetPlugin(
                    "Sytavio.MIT.Algorithms.FoodPreservation.MKE04Z128.Plugins." + "PAP.E009.srec", 0x1FFFF1A0);
            Plugin_Read = plugin;
            Plugin_ChangeBaudRate = plugin;
            Plugin_Erase = plugin;
            Plugin_NormalProgramming = plugin;
        }
    }
}
