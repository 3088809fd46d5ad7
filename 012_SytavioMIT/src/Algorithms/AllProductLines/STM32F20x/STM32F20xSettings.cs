/*
 * Describes the STM32F20x platform as a specialisation of the STM32F1xx settings. After the base
 * constructor runs, it replaces the description and restricts firmware to one flash area. It also
 * sets a one-byte default board id, the boot activation values, a 115200 baud rate and no
 * reconnect. Finally it installs one embedded plugin for five operations. MINOTIAGen2_MACSSettings
 * derives from this class and overrides several of these values in its own constructor.
 */
using System;
using System.Reflection;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Algorithms.Utilities;
using Sytavio.MIT.Algorithms.FabricCare.STM32F1xx;

namespace Sytavio.MIT.Algorithms.AllProductLines.STM32F20x
{
    /// <summary>
    /// Driver for production of STM32F20x.
    /// </summary>
    [Platform("STM32F20x")]
    [DefaultSettings]
    public class STM32F20xSettings : STM32F1xxSettings
    {
        public STM32F20xSettings()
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
                BoardExamples = new[] { "MINOTIA WiFi" },
                Comments = "This platform has been created for MINOTIA WiFi; the default settings for this platform are for programming/reading/erasing MINOTIA through a MACS connection (see the MIT.Reference manual for details about switching between MACS and DAAS connections). "+ $"{Environment.NewLine}" +
                            "NOTE: MINOTIA (Network Interface Unit) is an Sytavio device developed by GTC that is used to provide connectivity features to home appliances. " +
                            "MINOTIA can be linked to the appliance through a MACS/DAAS interface. " +
                            "MINOTIA WiFi is a specific type of MINOTIA that can communicate with a Home Area Network using WiFi technology.",
            };

            // Both bounds are inclusive, as RetrieveContents reads up to LastAddress, so the area
            // spans 0x080FFFFF - 0x08004000 + 1 = 0xFC000 bytes (1,032,192); addresses below
            // 0x08004000 fall outside the map.
            Firmware_MemoryMaps = new[]{new MemoryArea(0x08004000, 0x080FFFFF)};
            General_DefaultBoardId = new byte[] { 255 };
            // The force boot code and bus echo suppression match the MINOTIAGen2_MACS values (244
            // equals 0xf4).
            BootActivation_SuppressBusEcho = true;
            BootActivation_ForceBootCode = 244;
            General_OperatingBaudRate = 115200;
            General_ReconnectAfterProgramming = false;
            SetupDefaultPlugin();
        }

        private void SetupDefaultPlugin()
        {
            // This runs before the five assignments below, so those slots end up with the
            // extracted plugin. A derived constructor body runs after this whole method and can
            // replace them again, as MINOTIAGen2_MACSSettings does.
            DefaultPluginUtility.SetDefaultPlugin(new NullPluginDescriptor(), this);

            var extractor = new EmbeddedPluginExtractor(Assembly.GetExecutingAssembly());

            var plug = extractor.GetPlugin(@"Sytavio.MIT.Algorithms.AllProductLines.STM32F20x.Plugins.PNEN0304.hex",  0x20000539); 

            Plugin_ChangeBaudRate = plug;
            Plugin_Erase = plug;
            Plugin_MoveStack = plug;
            Plugin_NormalProgramming = plug;
            Plugin_Read = plug;
        }
    }
}
