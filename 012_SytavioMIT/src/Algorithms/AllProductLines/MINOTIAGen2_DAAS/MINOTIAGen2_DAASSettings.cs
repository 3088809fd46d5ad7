/*
 * Supplies the default settings for the MINOTIAGen2_DAAS platform on top of the STM32F20x
 * settings. The constructor replaces the general information, sets the plugin pointer and boot
 * activation values, and then installs plugins. SetupDefaultPlugin first resets the plugins
 * through DefaultPluginUtility with a NullPluginDescriptor. It then loads one embedded hex plugin
 * and assigns that same instance to five plugin roles.
 */
using System;
using Sytavio.MIT.Algorithms.AllProductLines.STM32F20x;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.AllProductLines.MINOTIAGen2_DAAS
{
    [DefaultSettings]
    [Platform("MINOTIAGen2_DAAS")]
    public class MINOTIAGen2_DAASSettings : STM32F20xSettings
    {
        public MINOTIAGen2_DAASSettings()
        {
            // Builds a new information object instead of editing the one inherited from the base
            // class, so EraseWarning is left null and MustBeCloned false here.
            General_Information = new SettingsInfo()
            {
                McuVendor = "ST",
                McuFamily = "STM32F20x",
                ProductLines = new ProductLine[4] { ProductLine.FabricCare, ProductLine.DishCare, default(ProductLine), ProductLine.FoodPreservation },
                BoardExamples = new[] { "MINOTIA GEN2 WiFi" },
                Comments = "This platform has been created for MINOTIA WiFi; the default settings for this platform are for " +
                           "programming/reading/erasing MINOTIA through a DAAS connection (see the MIT.Reference manual for" +
                           " details about switching between MACS and DAAS connections). " + Environment.NewLine +
                           "NOTE: MINOTIA (Network Interface Unit) is an Sytavio device developed by ALDENOR " +
                           "that is used to provide connectivity features to home appliances. MINOTIA can be linked to the " +
                           "appliance through a MACS/DAAS interface. MINOTIA WiFi is a specific type of MINOTIA that can " +
                           "communicate with a Home Area Network using WiFi technology."
            };
            Mcu_PluginPointer = 0x20000408;
            BootActivation_ForceBootCode = 0x42;
            BootActivation_SuppressBusEcho = false;
            // Called last, after every other value above has been assigned.
            SetupDefaultPlugin();
        }
        private void SetupDefaultPlugin()
        {
            // The reset runs first so the five assignments below overwrite it; any plugin role not
            // assigned below keeps what this call set.
            DefaultPluginUtility.SetDefaultPlugin(new NullPluginDescriptor(), this);
            
            EmbeddedPluginExtractor extractor = new EmbeddedPluginExtractor(System.Reflection.Assembly.GetExecutingAssembly());
            // Looks the plugin up by its resource name in the executing assembly, so renaming or
            // moving the hex file changes the name needed here.
            var defaultPlugin = extractor.GetPlugin("Sytavio.MIT.Algorithms.AllProductLines.MINOTIAGen2_DAAS.Plugins.PNEN0306_.hex", 0x20000671);
            // One plugin object serves all five roles, so they share whatever state it holds.
            Plugin_ChangeBaudRate = defaultPlugin;
            Plugin_Erase = defaultPlugin;
            Plugin_MoveStack = defaultPlugin;
            Plugin_NormalProgramming = defaultPlugin;
            Plugin_Read = defaultPlugin;
        }
    }
}
