/*
 * Derives the MKE02_32K defaults from MKE02Settings, keeping its plugins and entry point. It then
 * overrides boot activation, board id 0x32, operating baud rate 38400, 16 (0x10) force-boot and
 * no-answer attempts, and turns off reconnecting after programming.
 */
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Algorithms.FabricCare.MKE02;

namespace Sytavio.MIT.Algorithms.FabricCare.MKE02_32K
{
    [Platform("MKE02_32K")]
    [DefaultSettings]
    public class MKE02_32KSettings : MKE02Settings
    {
        public MKE02_32KSettings()
        {
            General_Information.Comments = @"This platform has been inherited from the board called MKE02 with 32KB of internal flash.";

            // These assignments run after the MKE02Settings constructor, so they replace the
            // inherited values rather than being replaced by them.
            BootActivation_SuppressBusEcho = true;
            BootActivation_ForceBootCode = 0xF4;

            General_DefaultBoardId = new byte[] { 0x32 };
            General_OperatingBaudRate = 38400;

            BootActivation_ForceBootAttempts = 0x10;
            BootActivation_NoAnswerAttempts = 0x10;

            General_ReconnectAfterProgramming = false;
        }
    }
}
