/*
 * Holds a hardware id, board id and firmware id; only the constructor assigns them, since every
 * setter is private.
 */
namespace Sytavio.MIT.Interfaces.Utilities
{
    //Some setup info retrieved from boot/appl before writing/verifying v4.28.0
    public class SetupInfo
    {
        public SetupInfo(string hardwareId, byte boardId, string firmwareId)
        {
            HardwareId = hardwareId;
            BoardId = boardId;
            FirmwareId = firmwareId;
        }

        public string HardwareId { get; private set; }
        public byte BoardId { get; private set; }
        public string FirmwareId { get; private set; }
    }
}
