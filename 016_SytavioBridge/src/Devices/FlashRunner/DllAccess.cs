/*
 * Delegate signatures for entry points of a native FlashRunner library, so its functions can be
 * called through delegates. The open delegate returns a handle, and every other delegate except
 * the error-message one takes it: close, send command, get answer, file send and get, and firmware
 * upgrade. Transfer delegates report progress through FR_FileTransferProgressProc.
 */
using System;
using System.Runtime.InteropServices;

namespace Sytavio.Bridge.Devices.FlashRunner
{
    internal delegate uint FR_CloseCommunicationDelegate(IntPtr handle);

    /// <summary>
    /// Progress callback given the total file size and the current position; unlike the other
    /// delegates it is public.
    /// </summary>
    public delegate uint FR_FileTransferProgressProc(uint file_size, uint file_pos);

    internal delegate uint FR_FirmwareUpgrade(IntPtr handle, string filename, FR_FileTransferProgressProc progress);

    /// <summary>
    /// The answer text comes back through the out parameter, and timeout_ms bounds how long the
    /// call may wait.
    /// </summary>
    internal delegate uint FR_GetAnswer(IntPtr handle, out string answer, uint timeout_ms);

    internal delegate uint FR_GetFile(IntPtr handle, string protocol, string src_filename, string dst_path,
                                      FR_FileTransferProgressProc progress);

    /// <summary>
    /// Only this delegate states its calling convention and ANSI string marshalling explicitly; the
    /// error text returns through the out parameter.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
    internal delegate void FR_GetLastErrorMessageDelegate(out string error_msg);

    internal delegate IntPtr FR_OpenCommunicationDelegate(string com_port, string com_settings);

    internal delegate uint FR_SendCommandDelegate(IntPtr handle, string command);

    internal delegate uint FR_SendFile(IntPtr handle, string protocol, string src_filename, string dst_path,
                                       FR_FileTransferProgressProc progress);

    /// <summary>
    /// Same shape as FR_SendFile, plus an in-memory buffer and its size.
    /// </summary>
    internal delegate uint FR_SendFileHex(IntPtr handle, string protocol, string src_filename, string dst_path,
                                          byte[] src_buf, uint src_size, FR_FileTransferProgressProc progress);
}
