namespace Sytavio.MIT.Algorithms.FoodPreservation.MKE04
{
    using Sytavio.MIT.Algorithms.FabricCare.MKE04;
    using Sytavio.MIT.Algorithms.Utilities;
    using Sytavio.MIT.Components.Plugins;
    using Sytavio.MIT.Interfaces.Utilities;
    using Sytavio.MIT.Utilities;

    [Platform("MKE04@FPS")]
    [DefaultSettings]
    public class MKE04_FPSSettings : MKE04Settings
    {
        /// <summary>
        /// Keeps all MKE04 plugins and MCU values; only the ones below change.
        /// </summary>
        public MKE04_FPSSettings()
        {
            General_Information.ProductLines = new[] { ProductLine.FoodPreservation };
            General_Information.Comments = "Specific implementation for Food PreservationThis platform has been inherited from MKE04 platform name ";
            General_Information.BoardExamples = new[]{"ERF2004","ERF2006"};//"ERF2004" represent a panel type, "ERF2006" represent a magneto type.

            // Narrows the hardware id to 2 bytes from the base 3, at the inherited address 0x7D0.
            Mcu_HardwareIdSize = 2;

            // Moves the no-verification area to the last 0xA00 bytes of the 128KB map.
            Firmware_NoVerificationAreas = new[] {
                new MemoryArea(0x0001F600, 0x0001FFFF, MemoryType.FlashInternal),
            };

            //At this moment, no plugins have been produced for FPS
        }

    }
}
