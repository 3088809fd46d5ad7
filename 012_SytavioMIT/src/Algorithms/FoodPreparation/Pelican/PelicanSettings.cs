/*
 * Default settings for the Pelican platform, layered on the STM32F1xx settings. The constructor
 * overwrites the communication, MCU address, erase-timeout, boot-activation and memory-map values,
 * then replaces General_Information with a new SettingsInfo. The firmware map is one area,
 * 0x000800 to 0x01FFFF, and the range 0x01FE00 to 0x1FFFF at its top is listed as not verified.
 * SetupDefaultPlugin runs last and loads two embedded S-record plugins from the executing assembly
 * with the same entry point: one for changing baud rate, and one shared by normal programming,
 * stack move, erase and read. FalconEd6Settings derives from this class and overrides part of it
 * afterwards.
 */
using System;
using Sytavio.MIT.Components;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using AlgFc = Sytavio.MIT.Algorithms.FabricCare;
using AlgFp = Sytavio.MIT.Algorithms.FoodPreparation;
using Sytavio.MIT.Algorithms.Utilities;
using System.Reflection;
using Sytavio.MIT.Components.Plugins;

namespace Sytavio.MIT.Algorithms.FoodPreparation.Pelican
{
    [Platform("Pelican")]
    [DefaultSettings()]
    public class PelicanSettings : AlgFc.STM32F1xx.STM32F1xxSettings
    {
        public PelicanSettings()
        {
            this.General_OperatingBaudRate = 57600;
            // Convert.ToUInt32 with base 16 parses the hex text, so "20000010" gives 0x20000010
            // and "0019" gives 0x19.
            this.Mcu_MemoryFirstAddress = Convert.ToUInt32("0000", 16);
            this.Mcu_PluginPointer = Convert.ToUInt32("20000010", 16);
            this.Mcu_InertPluginEntryPoint = Convert.ToUInt32("0019", 16);
            this.Mcu_HardwareIdAddress = 0x7C4;
            this.Erasing_RangeEraseTimeout = 4000;
            this.Mcu_ReadingBufferSize = 0x80;
            this.BootActivation_SuppressBusEcho = true;
            this.General_DefaultBoardId = new byte[] { 0x2C };
            this.BootActivation_ForceBootCode = 0xF4;
            // The MemoryArea here is built without a memory type, unlike FalconEd6, which passes
            // MemoryType.FlashInternal.
            this.Firmware_MemoryMaps = new MemoryArea[] 
            {
                 new MemoryArea(0x000800, 0x01FFFF),
            };

            this.Firmware_NoVerificationAreas = new MemoryArea[]
            {
                new MemoryArea(0x01FE00,0x1FFFF)
            };
            General_SleepTimeBeforeReconnecting = 2000;
           

            // Replaces any information object set by the base constructor; FalconEd6Settings later
            // edits fields of this same object instead of creating its own.
            this.General_Information = new SettingsInfo()
            {
                McuVendor = "Atmel",
                McuFamily = "SAM D20",
                ProductLines = new[] 
                {
                    ProductLine.FoodPreparation, 
                },
                BoardExamples = new[] 
                {
                    "Pelican"
                },

                Comments = "This platform has been introduced for UI Pelican, a user interface for hobs. " +
                           "In its initial implementation, that board featured an MCU Atmel SAM D20 G17 (128K of internal flash). " +
                           "This platform, anyway has been tested also with a SAM D20 G18 (256K of internal flash)."
            };
            // Plugins are loaded after every other value is set. A derived class that runs its own
            // SetupDefaultPlugin afterwards, as FalconEd6Settings does, overwrites these
            // assignments.
            SetupDefaultPlugin();
        }

        private void SetupDefaultPlugin()
        {
            EmbeddedPluginExtractor extractor = new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());
            const uint ENTRYPOINT = 0x200000E1;
            const string ROOTRESOURCENAMESPACE = "Sytavio.MIT.Algorithms.FoodPreparation.Pelican.Plugins.";
            this.Plugin_ChangeBaudRate = extractor.GetPlugin(
                ROOTRESOURCENAMESPACE + "P01.XXX_BBA.0005.srec",
                ENTRYPOINT);
            PluginDescriptor defaultDesc = extractor.GetPlugin(
                ROOTRESOURCENAMESPACE + "P03.XXX_BBA.0005.srec",
                ENTRYPOINT);
            this.Plugin_NormalProgramming = defaultDesc;
            this.Plugin_MoveStack = defaultDesc;
            this.Plugin_Erase = defaultDesc;
            this.Plugin_Read = defaultDesc;
            this.Plugin_Gateway = new NullPluginDescriptor();
        }
    }
}
