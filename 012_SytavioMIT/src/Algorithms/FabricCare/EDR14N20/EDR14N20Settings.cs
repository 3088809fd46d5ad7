namespace Sytavio.MIT.Algorithms.FabricCare.EDR14N20
{
    using System.Reflection;
    using Sytavio.MIT.Components.Plugins;
    using Sytavio.MIT.Interfaces.Utilities;
    using Sytavio.MIT.Utilities;
    using Sytavio.MIT.Algorithms.Utilities;

    /// <summary>
    /// For MKE02 implementation. The ability to use this platform is still granted to those appliances
    /// that embed the previous version of bootloader, which can't be updated to the current version.
    /// In fact, there is no visibility of HardwareId in the area 0x0000-0x07FF.
    /// </summary>
    [Platform("EDR14N20")]  //Name is a sort of loop (EDR14N20 is the board that first used the MKE02 processor)
    [DefaultSettings]
    public class EDR14N20Settings : STM32F1xx.STM32F1xxSettings
    {
        /// <summary>
        /// Builds on STM32F1xx values already set, then replaces the MCU addresses and maps for
        /// MKE02.
        /// </summary>
        public EDR14N20Settings()
        {
            General_Information = new SettingsInfo
            {
                McuVendor = "Freescale",
                McuFamily = "MKE02",
                ProductLines = new[] { ProductLine.FabricCare },
                BoardExamples = new[] {"EDR14N20"},
                Comments = "This platform has been introduced for a board called EDR14N20 (a.k.a. EDR14 North America) featuring a MKE02Z64 (a Cortex M0+ mcu with 64KB of internal flash).\n"
                          +"Actual platform is maintaned only for compatibility reasons: boots with versions 10 and 11 are supported.",
            };

            // Same as the inherited 230400; restated here.
            General_OperatingBaudRate = 230400;
            General_EraseMapsBeforeProgramming = true;

            // This Mcu can't erase the first four bytes, that will be erased on first writing (only HardwareID can
            // be written on these four bytes). Actually only HardwareId is written because the read-only memory area
            // covers the other fields in vector table.
            // Writing directly on this area penalizes performance, because an erase preceds every attempt.
            Mcu_MemoryFirstAddress = 0x00000000;
            Mcu_PluginPointer = 0x1ffffc10;
            Mcu_InertPluginEntryPoint = 0x00000411;
            Mcu_HardwareIdAddress = 0x000007d0;

            //Technical bottleneck
            Mcu_ReadingBufferSize = 128;

            //Too late to change the area where Board Id is stored (done in PHGX version of boot code)
            Mcu_BoardIdAddress = 0x000007c0;

            // This tecnique leads to several errors in writing, but this is how it is because it can't be changed
            Erasing_RangeEraseTimeout = 4000;

            // Flash from 0x800 to 0xFFFF; the area below 0x800 holds the hardware and board ids
            // set above.
            Firmware_MemoryMaps = new[] {
                new MemoryArea(0x00000800, 0x0000FFFF),
            };
            Firmware_NoVerificationAreas = new[] {
                new MemoryArea(0x0000F800, 0x0000FFFF),
            };

            // Runs after the STM32 and STM32F1xx plugin setups, so the slots set there and not set
            // here keep their values.
            SetupDefaultPlugin();
        }

        private void SetupDefaultPlugin()
        {
            // It's too late to update BOOST code, so the older HW pointer to plugin has been inherited
            // (here the 1st implementation specific for EDR14 is referenced, the inherited implementation comes from PHGH)
            var pluginExtractor = new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());

            var plugin1 = pluginExtractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.EDR14N20.Plugins.PAC.1002.srec", 0x2000031f);
            Plugin_ChangeBaudRate = plugin1;

            var plugin2 = pluginExtractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.EDR14N20.Plugins.PAC.3002.srec", 0x2000031f);
            Plugin_NormalProgramming = plugin2;
            Plugin_MoveStack = plugin2;
            Plugin_Erase = plugin2;
            Plugin_Read = plugin2;

            // Clears the gateway plugin inherited from STM32F1xx and disables burst programming.
            Plugin_BurstProgramming = new NullPluginDescriptor();
            Plugin_Gateway = new NullPluginDescriptor();
        }
    }
}
