using System.Collections.Generic;
using Sytavio.Bridge.Interfaces;
using Sytavio.Bridge.ServiceData;
using Sytavio.Bridge.Algorithms.FoodPreparation.Utilities;
using Sytavio.Bridge.Utilities;

namespace Sytavio.Bridge.Algorithms.FoodPreparation.Utilities
{
    /// <summary>
    /// List all the initial board revision details for the new platform
    /// </summary>
    public struct FoodPreparation_Boards
    {
        /// <summary>
        /// Maps each board revision to the chips it carries. It is filled once, in the static
        /// constructor, and each device should have an entry in RenesasDeviceSettings.MemoryMaps.
        /// The list is replaced as a whole, so readers never see a partly built dictionary.
        /// </summary>
        public static Dictionary<HardwareId, List<Device>> HardwareIdToDevices;

        /// <summary>
        /// Add throws on a duplicate key, so a revision listed twice makes this type fail to
        /// initialise. Each later access then throws TypeInitializationException.
        /// </summary>
        static FoodPreparation_Boards()
        {
            // Initialise static members
            Dictionary<HardwareId, List<Device>> boardSettings = new Dictionary<HardwareId, List<Device>>();

            // Entries append below here
            // Hardware Id, uC family choice, assume mass flashing for this data

            // HT models
            boardSettings.Add(HardwareId.O31, new List<Device>() { Device.R5F21256 });
            // O31, O32 and O34 all carry the same single chip.
            boardSettings.Add(HardwareId.O32, new List<Device>() { Device.R5F21256 });
            boardSettings.Add(HardwareId.O34, new List<Device>() { Device.R5F21256 });

            // OM models
            boardSettings.Add(HardwareId.OM1, new List<Device>() { Device.R5F212B8, Device.R5F212BA }); // NA300 R has 8 rom, H,J,L have A
            // This revision carries a second flash chip next to the microcontroller, so both
            // memory maps apply.
            boardSettings.Add(HardwareId.VU1, new List<Device>() { Device.R5F212B8, Device.R5F212BA, Device.M25P80 }); // VJL has the 25p80 as per schematic. NA300 has a different sdf

            // HU models
            boardSettings.Add(HardwareId.HU1, new List<Device>() { Device.R5F21256, Device.R5F21257 });

            // CC models
            boardSettings.Add(HardwareId.CC1, new List<Device>() { Device.R5F21257 });

            // CY models
            boardSettings.Add(HardwareId.CY1, new List<Device>() { Device.R5F21357 });
            // CY3 differs from CY1 and CY2 only in its chip, the 58 part with the larger second
            // region.
            boardSettings.Add(HardwareId.CY2, new List<Device>() { Device.R5F21357 });
            boardSettings.Add(HardwareId.CY3, new List<Device>() { Device.R5F21358 });

            // KF(P) models
            boardSettings.Add(HardwareId.KF1, new List<Device>() { Device.R5F21257 });

            // KK(R) models
            boardSettings.Add(HardwareId.KK1, new List<Device>() { Device.R5F21357 });
            // These entries mirror the CY entries: revisions 1 and 2 use the 57 part, and 3 uses
            // the 58.
            boardSettings.Add(HardwareId.KK2, new List<Device>() { Device.R5F21357 });
            boardSettings.Add(HardwareId.KK3, new List<Device>() { Device.R5F21358 });

            // KI(N) models
            boardSettings.Add(HardwareId.KI2, new List<Device>() { Device.R5F21336 });

            // FA models
            boardSettings.Add(HardwareId.FA2, new List<Device>() { Device.R5F21257 });

            // FS models
            boardSettings.Add(HardwareId.FS1, new List<Device>() { Device.R5F21257 });

            // RM models
            boardSettings.Add(HardwareId.RM1, new List<Device>() { Device.R5F21357 });
            // Both RM revisions use the same chip as CY1.
            boardSettings.Add(HardwareId.RM2, new List<Device>() { Device.R5F21357 });

            // TI models
            boardSettings.Add(HardwareId.TI1, new List<Device>() { Device.R5F21276 });
            // TI revisions use the 276 part, whose map matches the 256 part.
            boardSettings.Add(HardwareId.TI2, new List<Device>() { Device.R5F21276 });

            // TP models
            boardSettings.Add(HardwareId.TP1, new List<Device>() { Device.R5F21256 });
            boardSettings.Add(HardwareId.TP2, new List<Device>() { Device.R5F21256 });
            // TP3 has no entry, so looking it up finds nothing.
            boardSettings.Add(HardwareId.TP4, new List<Device>() { Device.R5F21256 });

            // Update structure
            HardwareIdToDevices = boardSettings;
        }
    }
}
