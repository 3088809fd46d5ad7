/*
 * Settings for the MKE04@EUI_128K platform, built on the MKE04 platform settings. They override
 * only the descriptive text, the plugin pointer, the firmware memory map and the set of plugins,
 * which are loaded from resources embedded in this assembly.
 */
namespace Sytavio.MIT.Algorithms.FabricCare.MKE04_EUI_128K
{
    using System.Reflection;
    using Utilities;
    using Interfaces.Utilities;
    using MKE04;

    [Platform("MKE04@EUI_128K")]
    [DefaultSettings]
    public class MKE04_EUI_128KSettings : MKE04Settings
    {
        public MKE04_EUI_128KSettings()
        {
            General_Information.Comments = "This platform has been inherited from the platform called MKE04 and it identifies user interfaces with 128K of flash memory with boot BAA.Q021. It also provides the gateway plugin.";

            General_Information.BoardExamples = new string[] { "EUI16P80", "EUI17P30" };

            // Define the properties which are different to the MKE04 platform.
            Mcu_PluginPointer = 0x1FFFF040; // 536 866 880

            // Firmware occupies internal flash from 0x800 to 0x1FFFF, which is 0x1F800 bytes. The
            // first 2 KB below 0x800 stay outside the programmable map.
            Firmware_MemoryMaps = new MemoryArea[]
            {
                new MemoryArea(0x00000800, 0x0001FFFF, MemoryType.FlashInternal)
            };

            SetupDefaultPlugin();
        }

        private void SetupDefaultPlugin()
        {
            // Each plugin is read from an .srec resource embedded in the executing assembly. The
            // second GetPlugin argument is given separately for each image.
            EmbeddedPluginExtractor extractor = new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());
            Plugin_ChangeBaudRate = extractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.MKE04_EUI_128K.Plugins.PAA.D015~BAA.Q021.srec", 536867093);
            Plugin_NormalProgramming = extractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.MKE04_EUI_128K.Plugins.PAA.B015~BAA.Q021.srec", 536867077);
            // Erase, stack move, read and seal all reuse the same normal-programming plugin
            // object, so only three images are extracted.
            Plugin_Erase = Plugin_NormalProgramming;
            Plugin_MoveStack = Plugin_NormalProgramming;
            Plugin_Read = Plugin_NormalProgramming;
            Plugin_Seal = Plugin_NormalProgramming;
            Plugin_Gateway = extractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.MKE04_EUI_128K.Plugins.PAA.G015~BAA.Q021.srec", 536867029);
        }
    }
}
