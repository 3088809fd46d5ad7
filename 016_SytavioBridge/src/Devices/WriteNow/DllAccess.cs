/*
 * Progress callback signatures for WriteNow command execution and file transfers.
 */
namespace Sytavio.Bridge.Devices.WriteNow
{
    public delegate uint WN_ExeCommandProgressProc(uint progress);

    public delegate uint WN_FileTransferProgressProc(uint file_size, uint file_pos);
}
