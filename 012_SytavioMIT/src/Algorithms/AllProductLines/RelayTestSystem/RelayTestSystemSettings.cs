/*
 * Configures the RelayTestSystem platform on top of the STM32F1xx settings. After the base
 * constructor runs, it replaces the description, fixes the operating baud rate at 115200, turns
 * off reconnecting after programming and sets the inert plugin entry point. It then loads three
 * embedded hex plugins: one serves stack moving, programming, reading and erasing, while baud-rate
 * change and gateway each get their own.
 */
using System;
using System.Reflection;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Algorithms.Utilities;


namespace Sytavio.MIT.Algorithms.AllProductLines.RelayTestSystem
{
    /// <summary>
    /// Driver for production of RelayTestSystem.
    /// </summary>
    [Platform("RelayTestSystem")]
    [DefaultSettings]
    public class RelayTestSystemSettings : FabricCare.STM32F1xx.STM32F1xxSettings
    {
        public RelayTestSystemSettings()
        {
            General_Information = new SettingsInfo()
            {
                McuVendor = "ST",
                McuFamily = "STM32F1xx",
                ProductLines = new[]
                               {
                                   ProductLine.FabricCare, 
                                   ProductLine.DishCare, 
                                   ProductLine.FoodPreparation,
                                   ProductLine.FoodPreservation
                               },
                BoardExamples = new[] { "RelayTestSystem" },
                Comments = "This platform has been created for updating the firmware of the Relay Test System (RTS). "+
                            "RTS is a solution composed by a PC and an external device (featuring a STM32F103 mcu) connected " +
                            $"through a USB cable. The external device is used to drive and test relays characteristics. The RTS is used by several Sytavio R&D sites. {Environment.NewLine}" +
                            $"NOTE: the RelayTestSystem platform is very similar to STM32F1xx. " + 
                            $"The differences are in the firmware plugins (which are allocated in a different area) and in the " +
                            $"boot (which has a different Mcu_InertPluginEntryPoint and features other additional functionality).",
            };

            General_OperatingBaudRate = 115200;
            General_ReconnectAfterProgramming = false;
            Mcu_InertPluginEntryPoint = 0x0800006F;
            SetupDefaultPlugin();
        }

        private void SetupDefaultPlugin()
        {
            // Plugin slots not assigned below keep whatever the base constructor left in them;
            // unlike the STM32F20x and MINOTIAGen2_MACS settings, no default plugin is applied
            // first.
            var plug_extractor = new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());

            // This descriptor is shared by four operations; the three resources differ in name and
            // in the address passed with each (0x2000053D, 0x20000529, 0x20000535).
            var plug = plug_extractor.GetPlugin("Sytavio.MIT.Algorithms.AllProductLines.RelayTestSystem.Plugins.PHKH0304.hex",  0x2000053D); 
            Plugin_MoveStack = plug;             
            Plugin_NormalProgramming = plug;     
            Plugin_Read = plug;                  
            Plugin_Erase = plug;               
            // Baud-rate change and gateway are the only slots that do not share the descriptor
            // above.
            Plugin_ChangeBaudRate = plug_extractor.GetPlugin("Sytavio.MIT.Algorithms.AllProductLines.RelayTestSystem.Plugins.PHKH0104.hex",  0x20000529);
            Plugin_Gateway = plug_extractor.GetPlugin("Sytavio.MIT.Algorithms.AllProductLines.RelayTestSystem.Plugins.PHKH0504.hex",  0x20000535);
        }
    }
}
