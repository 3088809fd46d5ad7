/*
 * Default settings for the InductionHobControl platform. The constructor sets a one-byte default
 * board id, 9600 baud and low-byte-first ordering. It also sets the id locations, erase timing,
 * boot activation values, one flash area to program and one area excluded from verification. Per
 * the info comments, programming runs inside the functional firmware, so every plugin slot gets a
 * placeholder descriptor instead of an uploaded plugin.
 */
using Sytavio.MIT.Algorithms.FoodPreparation.InductionHobControl;
using Sytavio.MIT.Components;
using Sytavio.MIT.Components.Plugins;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;

namespace Sytavio.MIT.Algorithms.FoodPreparation.InductionHobControl
{
    [Platform("InductionHobControl")]
    [DefaultSettings()]
    public class InductionHobControlSettings : Settings
    {
        public InductionHobControlSettings()
        {
            //+ Here add all new settings and configure plugins if any.
            General_Information = new SettingsInfo
            {
                McuVendor = "Renesas",
                McuFamily = "R5F2x",
                ProductLines = new[]{ ProductLine.FoodPreparation
                                    },
                Comments = "Control mcu+Power mcu programmed without firmware plugins; the programming logic was implemented in the functional firmware",
                EraseWarning = "Erase functionality will COMPLETELY erase the mcu memory. RAM loader won't be available and, therefore, you will have to reprogram the mcu with a specific programmer."
            };

            General_DefaultBoardId = new byte[] { 0x24 };
            General_OperatingBaudRate = 9600;
            // Erase forwards this flag unchanged to every EraseRange call.
            Mcu_HighByteFirst = false;
            Mcu_MemoryBytesPerRow = 128;
            // The 3-byte hardware id at 0x040A directly follows the 1-byte board id at 0x0409, so
            // together they occupy 0x0409–0x040C.
            Mcu_HardwareIdAddress = 0x040A;
            Mcu_HardwareIdSize = 3;
            Mcu_BoardIdAddress = 0x0409;
            Mcu_BoardIdSize = 1;
            // Erase passes this value as the timeout of each EraseRange call.
            Erasing_RangeEraseTimeout = 10000;
            BootActivation_SuppressBusEcho = true;
            BootActivation_ForceBootCode = 0xF4;
            BootActivation_ForceBootAttempts = 250;
            General_SleepTimeBeforeReconnecting = 5000;

            //The data area doesnt need to be erased 
            //because it is empty after a mass erase.
            Firmware_MemoryMaps = new[]
               {
                    new MemoryArea( 0x8000, 0xFFFF ) 
               };

            // 0x2400–0x2BFF lies wholly outside the 0x8000–0xFFFF programmed map.
            Firmware_NoVerificationAreas = new[]
            {
                new MemoryArea( 0x2400, 0x2BFF )
            };

            SetupDefaultPlugin();
        }

        private void SetupDefaultPlugin()
        {
            // Two placeholder kinds are used. NotNeededPluginDescriptor covers normal programming,
            // erase, seal, read and baud change. NullPluginDescriptor covers burst, move stack and
            // the three external-flash operations. Erase.EraseMemoryMaps therefore hands the
            // uploader a NotNeeded descriptor on this platform.
            Plugin_NormalProgramming = new NotNeededPluginDescriptor();
            Plugin_Erase = new NotNeededPluginDescriptor();
            Plugin_Seal = new NotNeededPluginDescriptor();
            Plugin_Read = new NotNeededPluginDescriptor();
            Plugin_ChangeBaudRate = new NotNeededPluginDescriptor();
            Plugin_BurstProgramming = new NullPluginDescriptor();
            Plugin_MoveStack = new NullPluginDescriptor();
            Plugin_FlashExternalProgramming = new NullPluginDescriptor();
            Plugin_FlashExternalRead = new NullPluginDescriptor();
            Plugin_FlashExternalErase = new NullPluginDescriptor();
        }
    }
}
