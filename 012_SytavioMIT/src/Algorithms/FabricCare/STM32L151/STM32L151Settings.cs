/*
 * Holds the default settings for the STM32L151 platform, built on the STM32F1xx settings. The base
 * constructor runs first, and this constructor then replaces the descriptive information, the
 * firmware memory map, the default board id, the force boot code and the inert plugin entry point
 * before installing plugins.
 */
using Sytavio.MIT.Algorithms.FabricCare.STM32F1xx;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using System.Reflection;

namespace Sytavio.MIT.Algorithms.FabricCare.STM32L151
{
    [Platform("STM32L151")]
    [DefaultSettings]
    public class STM32L151Settings : STM32F1xxSettings
    {
        public STM32L151Settings()
        {
            //General information
            General_Information = new SettingsInfo
            {
                McuVendor = "ST",
                McuFamily = "STM32L151xx",
                ProductLines = new[] { ProductLine.FabricCare },
                BoardExamples = new[] { "EUI12800" }
            };

            // This single area replaces whatever maps the base class set.
            Firmware_MemoryMaps = new[]{
                new MemoryArea(0x08001000, 0x0801FFFF)
            };

            General_DefaultBoardId = new byte[] { 255 };
            BootActivation_ForceBootCode = 0x42;
            Mcu_InertPluginEntryPoint = (uint)0x0800002B;

            SetupDefaultPlugin();
        }

        /// <summary>
        /// SetDefaultPlugin runs first, so the five assignments after it override its null
        /// descriptor in those slots; slots not assigned here, such as Plugin_Seal, keep what
        /// SetDefaultPlugin or the base constructor left.
        /// </summary>
        private void SetupDefaultPlugin()
        {

            DefaultPluginUtility.SetDefaultPlugin(new NullPluginDescriptor(), this);
            var extractor = new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());
            // The name must match a resource embedded in this assembly, and the one plugin object
            // it returns serves all five commands.
            var PLCL0304 = extractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.STM32L151.Plugins.PLCL0304.hex", 0x20000535);
            Plugin_ChangeBaudRate = PLCL0304;
            Plugin_MoveStack = PLCL0304;
            Plugin_Erase = PLCL0304;
            Plugin_NormalProgramming = PLCL0304;
            Plugin_Read = PLCL0304;
        }
    }
}
