/*
 * Merges a dish care firmware record with its configuration record by delegating to the firmware
 * record's Sum.
 */
using Sytavio.Bridge.Interfaces.DishCare;
using Sytavio.RENBETIX.SRec;

namespace Sytavio.Bridge.Services.DishCare
{
    internal class DishCareFileMerger : IDishCareFileMerger
    {
        public ISRecord Merge(ISRecord firmware, ISRecord configuration)
        {
            return firmware.Sum(configuration);
        }
    }
}
