/*
 * Describes the SH32 fabric-care platform. The constructor fills in the MCU identity, fixed MCU
 * addresses, the burst and operating baud rates and two firmware memory ranges. It then attaches
 * plugins read from resources embedded in this assembly. Its attributes mark it as the default
 * settings for its platform.
 */
using Sytavio.MIT.Components;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Algorithms.Utilities;
using System.Reflection;
using Sytavio.MIT.Components.Plugins;

namespace Sytavio.MIT.Algorithms.FabricCare.SH32 {
	[DefaultSettings]
	[Platform("SH32")]
	public class SH32Settings : Settings {

		public SH32Settings() {
			General_Information = new SettingsInfo () {
				McuVendor = "Freescale",
				McuFamily = "SH32",
				ProductLines = new ProductLine[] { ProductLine.FabricCare},
				BoardExamples = new string[] { "EAX10500" }
			};
			General_DefaultBoardId = new byte[] { 36 };

			Mcu_HardwareIdAddress = 0xFE01;
			Mcu_BoardIdAddress = 0xFE02;
			Mcu_FirmwareIdAddress = null;
			Mcu_PluginPointer = 0x88;
			Mcu_PluginStackBaseAddress = 0x480;
			Mcu_BootWriteMaxSize = 0x0040;
			Mcu_MemoryBytesPerRow = 0x0040;

			BurstProgramming_BaudRate = 230400;

			General_OperatingBaudRate = 230400;

			// The two ranges are listed higher one first. Together they cover 0x8000 to 0xFDFF
			// without a gap.
			Firmware_MemoryMaps = new MemoryArea[] {
				new MemoryArea(0xFC00, 0xFDFF),
				new MemoryArea(0x8000, 0xFBFF)
			};

			SetupDefaultPlugin ();
		}

		void SetupDefaultPlugin() {
			var extractor = new EmbeddedPluginExtractor (Assembly.GetExecutingAssembly ());

			var plugin_0104 = extractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.SH32.Plugins.PGCG0104.hex", 0x00EC);
			Plugin_ChangeBaudRate = plugin_0104;

			var plugin_0204 = extractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.SH32.Plugins.PGCG0204.hex", 0x00EC);
			Plugin_MoveStack = plugin_0204;

			var plugin_0304 = extractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.SH32.Plugins.PGCG0304.hex", 0x00EC);
			// One plugin image serves both normal programming and reading. Every plugin here is
			// loaded with the same second argument, 0x00EC.
			Plugin_NormalProgramming = plugin_0304;
			Plugin_Read = plugin_0304;

			var plugin_1604 = extractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.SH32.Plugins.PGCG1604.hex", 0x00EC);
			Plugin_Erase = plugin_1604;
		}
	}
}
