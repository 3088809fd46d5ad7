/*
 * Sets up the MINOTIAGen2_MACS platform as a variant of the STM32F20x settings. The base
 * constructor runs first and fills in the memory map, board id, baud rate and its own plugins.
 * This constructor then replaces the description, sets the plugin pointer and the boot activation
 * values, and swaps in a different embedded plugin. Anything not assigned here keeps the STM32F20x
 * value.
 */
using System;
using System.Reflection;

using Sytavio.MIT.Algorithms.AllProductLines.STM32F20x;
using Sytavio.MIT.Algorithms.FabricCare.STM32F1xx;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.AllProductLines.MINOTIAGen2_MACS
{
    /// <summary>
    /// Driver for production of MINOTIAGen2_MACS.
    /// </summary>
    [Platform("MINOTIAGen2_MACS")]
    [DefaultSettings]
    public class MINOTIAGen2_MACSSettings : STM32F20xSettings
    {
        public MINOTIAGen2_MACSSettings()
        {
            General_Information = new SettingsInfo()
            {
                McuVendor = "ST",
                McuFamily = "STM32F20x",
                ProductLines = new[]
                               {
                                   ProductLine.FabricCare, 
                                   ProductLine.DishCare, 
                                   ProductLine.FoodPreparation,
                                   ProductLine.FoodPreservation
                               },
                BoardExamples = new[] { "MINOTIA GEN2 WiFi" },
                Comments = "This platform has been created for MINOTIA WiFi; the default settings for this platform are for programming/reading/erasing MINOTIA through a MACS connection (see the MIT.Reference manual for details about switching between MACS and DAAS connections). " + $"{Environment.NewLine}" +
                            "NOTE: MINOTIA (Network Interface Unit) is an Sytavio device developed by GTC that is used to provide connectivity features to home appliances. " +
                            "MINOTIA can be linked to the appliance through a MACS/DAAS interface. " +
                            "MINOTIA WiFi is a specific type of MINOTIA that can communicate with a Home Area Network using WiFi technology.",
            };

            Mcu_PluginPointer = 0x20000408;
            // Both boot values are set here as well, so this platform keeps them even if the
            // STM32F20x constructor's values change.
            BootActivation_ForceBootCode = 0xf4;
            BootActivation_SuppressBusEcho = true;

            SetupDefaultPlugin();
        }

        private void SetupDefaultPlugin()
        {
            // This runs before the five assignments below, so those slots end up holding the
            // extracted plugin whatever this call put there.
            DefaultPluginUtility.SetDefaultPlugin(new NullPluginDescriptor(), this);

            var extractor = new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());

            // The resource must be embedded in this assembly under exactly this name; the second
            // argument differs from the 0x20000539 used by the STM32F20x plugin.
            var plug = extractor.GetPlugin(@"Sytavio.MIT.Algorithms.AllProductLines.MINOTIAGen2_MACS.Plugins.PNEN0306_.hex",  0x20000671); 

            // One descriptor object is shared by all five operations.
            Plugin_ChangeBaudRate = plug;
            Plugin_Erase = plug;
            Plugin_MoveStack = plug;
            Plugin_NormalProgramming = plug;
            Plugin_Read = plug;
        }
    }
}
