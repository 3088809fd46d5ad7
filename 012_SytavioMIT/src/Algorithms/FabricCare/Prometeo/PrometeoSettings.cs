/*
 * Default settings for the Prometeo platform. They set a fixed operating baud rate, descriptive
 * MCU and board information, row completing turned off, and three firmware memory areas: EEPROM,
 * RAM and FLASH. The programming plugins are hex resources embedded in this assembly and are
 * loaded while the constructor runs. One burst plugin serves four roles, and separate plugins
 * handle baud rate changes and normal programming.
 */
using Sytavio.MIT.Components;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Algorithms.Utilities;
using System.Reflection;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Components.DynamicLoading;

namespace Sytavio.MIT.Algorithms.FabricCare.Prometeo
{
	[Platform("Prometeo")]
	[DefaultSettings]
	public class PrometeoSettings : Components.Settings
	{
		public PrometeoSettings()
		{
			//--- Generic information:
			General_OperatingBaudRate = 230400;
			
			General_Information = new SettingsInfo
			{
				McuVendor = "Freescale",
				McuFamily = "AC60",
				BoardExamples = new [] { "EWM09311CA" },
				ProductLines = new [] {ProductLine.FabricCare},
				Comments = "This was the first available platform of the MIT system"
			};
			
			//--- Mcu access:
			Mcu_EnableRowCompleting = false;
			
			//--- Firmware:
			Firmware_MemoryMaps = new []
			{
				new MemoryArea(0xFC00, 0xFDFF), //EEPROM
				new MemoryArea(0x870, 0x17FF), //RAM
				new MemoryArea(0x1860, 0xFBFF) //FLASH
			};
			
			//---
			SetupDefaultPlugin();
		}

		/// <summary>
		/// Each plugin is looked up by its full resource name in the executing assembly, so
		/// renaming or moving a hex file breaks the lookup. Every lookup passes the same second
		/// argument, 404.
		/// </summary>
		void SetupDefaultPlugin()
		{
			EmbeddedPluginExtractor extractor = new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());
			
			const string plugin_burst_resource = "Sytavio.MIT.Algorithms.FabricCare.Prometeo.Plugins.PABA0404.hex";
			var plugin = extractor.GetPlugin(plugin_burst_resource, 404);
			
			// One plugin object is shared by burst programming, move stack, erase and read, so
			// replacing it changes all four roles at once.
			Plugin_BurstProgramming 	= plugin;
			Plugin_MoveStack 		 	= plugin; //NOTE: The Move_Stack procedure is embedded in the burst procedure
			Plugin_Erase 				= plugin;
			Plugin_Read					= plugin;
			
			const string plugin_change_baud = "Sytavio.MIT.Algorithms.FabricCare.Prometeo.Plugins.PABA0104.hex";
			var plugin_change = extractor.GetPlugin(plugin_change_baud, 404);
			Plugin_ChangeBaudRate = plugin_change;
			
			const string plugin_slow_prog = "Sytavio.MIT.Algorithms.FabricCare.Prometeo.Plugins.PABA0304.hex";
			var plugin_slow = extractor.GetPlugin (plugin_slow_prog, 404);
			// Normal programming uses its own plugin rather than the burst one.
			Plugin_NormalProgramming    = plugin_slow;
		}
	}
}
