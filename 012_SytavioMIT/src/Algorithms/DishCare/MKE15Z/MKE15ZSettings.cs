/*
 * Default settings for the MKE15Z128 dish-care platform. They start from the MKE02 settings and
 * override the descriptive information, the firmware memory map and the plugin set. The
 * constructor ends with SetupDefaultPlugin, which loads one embedded S-record plugin from this
 * assembly. That plugin is used for baud-rate change, normal programming, erase and read, while
 * seal, gateway, burst programming and stack move get a null descriptor.
 */
using System.Reflection;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Algorithms.FabricCare.MKE02;

namespace Sytavio.MIT.Algorithms.DishCare.MKE15Z
{
    [DefaultSettings]
    [Platform("MKE15Z128 - EDW1953 4G")]
    public class MKE15ZSettings : MKE02Settings
    {
        public MKE15ZSettings()
        {
            General_Information.Comments = "This platform is valid for dish care UI EDW1953 4G. It is based on MKE15Z128 mcu.";
			General_Information.BoardExamples = new string[] { "EDW1953 4G" };
            General_Information.McuVendor = "NXP";
            General_Information.ProductLines = new ProductLine[] { ProductLine.DishCare };
            General_Information.McuFamily = "MKE15Z";
            General_EraseMapsBeforeProgramming = true;
            Firmware_MemoryMaps = new MemoryArea[] { new MemoryArea(0x1000, 0x1FFFF) };
            Firmware_NoVerificationAreas = new MemoryArea[] { new MemoryArea(0, 0) };
            SetupDefaultPlugin();
        }

        private void SetupDefaultPlugin()
        {
            EmbeddedPluginExtractor extractor = new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());
            IPluginDescriptor plugin = extractor.GetPlugin("Sytavio.MIT.Algorithms.DishCare.MKE15Z.Plugins.PAA.E002.srec", 0x1FFFF18C);
            Plugin_ChangeBaudRate = plugin;
            Plugin_NormalProgramming = plugin;
            Plugin_Erase = plugin;
            Plugin_Read = plugin;

			// PluginUploader.Upload throws on a NullPluginDescriptor, so asking for seal, gateway,
			// burst programming or stack move on this platform fails instead of uploading
			// anything.
			NullPluginDescriptor np = new NullPluginDescriptor();
			Plugin_Seal = np;
			Plugin_Gateway = Plugin_BurstProgramming = Plugin_MoveStack = np;
        }
    }
}
