/*
 * Supplies the default settings for the MKE02_ERF300 platform by starting from the MKE02 settings
 * and overwriting selected values in the constructor. The constructor first sets the general
 * information, boot activation and memory layout values. SetupDefaultPlugin then loads plugin
 * images embedded in this assembly and assigns them to the plugin slots.
 */
using System.Reflection;
using Sytavio.MIT.Algorithms.FabricCare.MKE02;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Components.Plugins;

namespace Sytavio.MIT.Algorithms.FoodPreservation.Erf300
{
    [DefaultSettings]
    [Platform("MKE02_ERF300")]
    public class Erf300Settings : MKE02Settings
    {
        public Erf300Settings()
        {
            this.General_Information.ProductLines = new ProductLine[] { ProductLine.FoodPreservation };
            this.General_Information.Comments = @"Specific implementation for Food Preservation" +
                                                "This platform has been inherited from MKE02 platform name ";
            this.General_Information.BoardExamples = new string[] { "ERF300" };

            this.BootActivation_SuppressBusEcho = false;
            this.General_DefaultBoardId = new byte[] { 0x1F };
            this.BootActivation_ForceBootCode = 2;
            // 4096 equals 0x1000, the start of the flash map set two lines below, so this area
            // begins where the firmware area begins.
            this.General_FirstEraseLastWriteMemoryArea = new MemoryArea(4096, 4607);

            this.Firmware_MemoryMaps = new MemoryArea[] { new MemoryArea(0x1000, 0xFFFF, MemoryType.FlashInternal) };
            this.General_DisableStackMoveOperation = true;
            this.Mcu_HighByteFirst = false;

            this.SetupDefaultPlugin();

        }

        private void SetupDefaultPlugin()
        {
            // The extractor reads plugins from the resources embedded in the assembly that
            // contains this class, looking each one up by its full resource name.
            EmbeddedPluginExtractor extractor = new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());

            PluginDescriptor BaudRatePlugin = extractor.GetPlugin("Sytavio.MIT.Algorithms.FoodPreservation.Erf300.Plugins.PAZ.F001.srec", 0x1FFFFDA0);
            this.Plugin_ChangeBaudRate = BaudRatePlugin;

            // Both plugin images are loaded at 0x1FFFFDA0. This one descriptor object then fills
            // the normal programming, erase and read slots, while the baud-rate change slot keeps
            // its own image.
            PluginDescriptor genericPlugin = extractor.GetPlugin("Sytavio.MIT.Algorithms.FoodPreservation.Erf300.Plugins.PAZ.E009.srec", 0x1FFFFDA0);
            this.Plugin_NormalProgramming = genericPlugin;
            this.Plugin_Erase = genericPlugin;
            this.Plugin_Read = genericPlugin;
        }
    }

}
