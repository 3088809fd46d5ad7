namespace Sytavio.MIT.Algorithms.FabricCare.STM32
{
    using System.Reflection;
    using Sytavio.MIT.Components;
    using Sytavio.MIT.Components.Plugins;
    using Sytavio.MIT.Interfaces.Utilities;
    using Sytavio.MIT.Utilities;
    using Sytavio.MIT.Algorithms.Utilities;

    /// <summary>
    /// First implementation of Settings for the STM32 platform
    /// </summary>
    [Platform("STM32")]
    [DefaultSettings]
    public class STM32Settings : Settings
    {
        /// <summary>
        /// Runs after the base constructor; values not set here keep the base defaults.
        /// </summary>
        public STM32Settings()
        {
            General_Information = new SettingsInfo
            {
                McuVendor = "ST",
                McuFamily = "STM32F103",
                ProductLines = new[] {ProductLine.FabricCare},
                Comments = "This was the first implementation for STM32 MCU and it is specific for STM32F103. Please, use platform STM32F1xx which supports the entire STM32F1 family",
            };

            //Note: lack of this line implies that other platform can't set different default board ids
            General_DefaultBoardId = new byte[] { 0xFF };

            // These values differs from those provided by Settings class without the misunderstanding derived
            // from having a buffer that supports 3 write commands on EEPROM
            Mcu_HardwareIdAddress = 0x08000FF5;
            Mcu_BoardIdAddress = 0x08000010;
            // Explicit null, so the firmware id address no longer follows the hardware id address.
            Mcu_FirmwareIdAddress = null;
            Mcu_PluginPointerSize = 4;
            Mcu_InertPluginEntryPoint = 0x0800003B;   //There's a loop in this address that can be reached through a bx instruction
            Mcu_HighByteFirst = false;
            Mcu_MemoryFirstAddress = 0x08000000;  //In Appliance the firmware starts immediately after the bootloader
            Mcu_PluginPointer = 0x20000400;
            // 0x1800 is 6144 bytes, which fits a ushort.
            Mcu_PluginStackBaseAddress = 0x1800;  //Expressed as an address relative to RAM area (specified through firmware memory maps)
            Mcu_BootWriteMaxSize = 0x80;    //It allows a write on flash faster than 256 bytes, but still low enough to not interfere with board's timeouts (experimentally measured)
            Mcu_MemoryBytesPerRow = 0x80;
            BurstProgramming_BaudRate = 230400;
            General_OperatingBaudRate = 230400;
            Mcu_StartupSector = 0x2000;     // This Settings class refers to a board with a bootloader some hundreds bytes long
            // One flash area of 0x1F000 bytes, from 0x08001000 to 0x0801FFFF.
            Firmware_MemoryMaps = new[]
            {
                new MemoryArea(0x08001000, 0x0801FFFF),
            };
            // The last 0x800 bytes of that map are written but not verified.
            Firmware_NoVerificationAreas = new[]
            {
                new MemoryArea(0x0801F800, 0x0801FFFF),
            };

            // This private method is not virtual, so subclasses calling their own method of the
            // same name do not replace this call; both run.
            SetupDefaultPlugin();
        }

        private void SetupDefaultPlugin()
        {
            var pluginExtractor = new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());

            // The second argument is passed to the extractor with each embedded resource; resource
            // names must match the embedded files exactly or extraction fails.
            var plugin1 = pluginExtractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.STM32.Plugins.PHCH0304.hex", 0x20000539);
            // One plugin serves stack move, normal programming, read and erase.
            Plugin_MoveStack = plugin1;
            Plugin_NormalProgramming = plugin1;
            Plugin_Read = plugin1;
            Plugin_Erase = plugin1;

            var plugin2 = pluginExtractor.GetPlugin("Sytavio.MIT.Algorithms.FabricCare.STM32.Plugins.PHCH0104.hex", 0x20000529);
            Plugin_ChangeBaudRate = plugin2;
        }
    }
}
