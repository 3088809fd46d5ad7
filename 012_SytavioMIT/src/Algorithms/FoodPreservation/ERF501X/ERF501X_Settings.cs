/*
 * Default settings for the ERF501X platform, built on FalconEd6Settings and tagged with the
 * food-preservation product line. The constructor overrides the boot behaviour flags, the default
 * board id and the flash layout. It then loads two embedded plugin images: one for changing the
 * baud rate and one shared by programming, erase and read.
 */
using System;
using System.Reflection;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Algorithms.FoodPreparation.FalconEd6;

namespace Sytavio.MIT.Algorithms.FoodPreservation.ERF501X
{
    [DefaultSettings]                     // Specifies that this class contains the default settings.
    [Platform("ERF501X")]  // Provides the platform name in an indirect way.
    public class ERF501X_Settings : FalconEd6Settings
    {
        public ERF501X_Settings ()
        {
            General_Information.ProductLines = new ProductLine[] {ProductLine.FoodPreservation};
            General_Information.Comments = 
                "Boot System SAMC20 for erf501x all-in-one FPS board.\n" 
                + "Specific implementation for Food PreservationThis platform has been inherited from FalconEd6 platform name ";
            General_Information.BoardExamples = new string[] {}; 
            
			General_DefaultBoardId = new Byte[]{0x1f};
    		BootActivation_ForceBootCode = 2;
			General_DisableStackMoveOperation = true;
			// Low byte first; MoveStack and SelectSectorWithoutPlugin pass this flag straight to
			// their Daas calls.
			Mcu_HighByteFirst = false;
            BootActivation_SuppressBusEcho= false;
      
		   	// Covers the first 0x100 bytes of the firmware map declared next.
		   	General_FirstEraseLastWriteMemoryArea = new MemoryArea(0x1000, 0x10FF);
		   	Firmware_MemoryMaps = new MemoryArea[] { 
				new MemoryArea(0x1000, 0x1FFFF, MemoryType.FlashInternal) };
    		// The unverified range 0x1FA00–0x1FFFF is the last 0x600 (1536) bytes of the flash map
    		// above.
    		Firmware_NoVerificationAreas = new MemoryArea[] { 
        	   	new MemoryArea(0x1FA00,0x1FFFF)            			
			};	
            SetupDefaultPlugin ();
        }

        private void SetupDefaultPlugin ()
        {	
			EmbeddedPluginExtractor extractor = new EmbeddedPluginExtractor (Assembly.GetExecutingAssembly ());
			
			PluginDescriptor plugin_chg_br;
	        plugin_chg_br = extractor.GetPlugin ("Sytavio.MIT.Algorithms.FoodPreservation.ERF501X.Plugins.PCD.F001.srec", 0x200001A0);
	        Plugin_ChangeBaudRate = plugin_chg_br;
	        
	        PluginDescriptor plugin_prg;
	        // The same descriptor object is assigned to three operations, so they share one
	        // uploaded image.
	        plugin_prg = extractor.GetPlugin ("Sytavio.MIT.Algorithms.FoodPreservation.ERF501X.Plugins.PCD.E005.srec", 0x200001A0);
	        Plugin_NormalProgramming = plugin_prg;
	        Plugin_Erase = plugin_prg;
	        Plugin_Read = plugin_prg;        
        }
    }        
}
