/*
 * Reuses the DSP82736 settings and edits its info object in place, so product lines and board
 * examples carry over. Flash is widened to 0x1000–0xFFFF, and no plugin setup runs here, so the
 * DSP82736 plugins stay.
 */
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Utilities;
using Sytavio.MIT.Components;

namespace Sytavio.MIT.Algorithms.FabricCare.DSP82746
{
    [DefaultSettings]
    [Platform("DSP82746")]
    public class DSP82746Settings : DSP82736.DSP82736Settings
    {
        public DSP82746Settings()
        {
            General_Information.McuFamily = "DSP82746";
            General_Information.Comments = "Inherited from DSP82736 MCU algorithm settings, it's equipped with 64KB of flash memory";
            Firmware_MemoryMaps = new[]
                                  {
                                  new MemoryArea(0x1000, 0xFFFF, MemoryType.FlashInternal),
                                  };
        }
    }
}
