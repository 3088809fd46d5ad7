/*
 * A plain data holder with no logic: four settable properties carry a hardware id, a device, a
 * memory map and flash data together.
 */
using Sytavio.RENBETIX.SRec;
using Sytavio.Bridge.ServiceData;
using Sytavio.Bridge.Utilities;
using Sytavio.Bridge.Algorithms.FoodPreparation.Utilities;

namespace Sytavio.Bridge.Algorithms.BoardRecovery
{
    public class FoodPreparationBoardReport
    {
        public HardwareId HardwareId { get; set; }
        public Device Mcu { get; set; }
        public SDFManager.PIFMemMap Map { get; set; }
        public ISRecord FlashData { get; set; }
    }
}
