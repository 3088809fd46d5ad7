/*
 * Declares P/Invoke bindings to the native wn_comm.dll for talking to a device over a serial port.
 * A port is opened into a handle, that handle is passed to the frame, command and file-transfer
 * calls, and it is released with WN_CloseCommPortW. Every import binds the Unicode entry point
 * with stdcall and passes its result straight back, so failures surface as return values; the text
 * of the last error is fetched separately with WN_GetLastErrorMessageW.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Sytavio.Bridge.Devices.WriteNow
{
	/// <summary>
	/// A holder of constants and static extern methods only; there is no instance state.
	/// </summary>
	public sealed class wn_commDotNet
	{
        public const int	WN_ANSWER_ACK					= 0x3E;			//acknowledge
        public const int	WN_ANSWER_NACK					= 0x21;			//not acknowledge
        public const int	WN_ANSWER_TOUT					= 0x00;			//any answer

        /// <summary>
        /// The native side writes into the StringBuilder as a buffer, so its capacity should be at
        /// least string_len characters; the same holds for maxlen on the frame and command calls.
        /// </summary>
        [DllImport("wn_comm.dll", EntryPoint = "WN_GetLastErrorMessageW", ExactSpelling = false,
            CharSet = CharSet.Unicode, PreserveSig = true, CallingConvention = CallingConvention.StdCall, SetLastError = false)]
        public static extern void WN_GetLastErrorMessageW(StringBuilder error_msg, UInt32 string_len);

        /// <summary>
        /// Returns the IntPtr handle that the other port calls take; SetLastError is false, so
        /// Marshal.GetLastWin32Error tells nothing about why opening failed.
        /// </summary>
        [DllImport("wn_comm.dll", EntryPoint = "WN_OpenCommPortW", ExactSpelling = false,
            CharSet = CharSet.Unicode, PreserveSig = true, CallingConvention = CallingConvention.StdCall, SetLastError = false)]
        public static extern IntPtr WN_OpenCommPortW(String com_port, String com_settings);

		[DllImport("wn_comm.dll", EntryPoint = "WN_CloseCommPortW", ExactSpelling = false,
			CharSet = CharSet.Unicode, PreserveSig = true, CallingConvention = CallingConvention.StdCall, SetLastError = false)]
		public static extern UInt32 WN_CloseCommPortW(IntPtr handle);

		[DllImport("wn_comm.dll", EntryPoint = "WN_SendFrameW", ExactSpelling = false,
			CharSet = CharSet.Unicode, PreserveSig = true, CallingConvention = CallingConvention.StdCall, SetLastError = false)]
		public static extern UInt32 WN_SendFrameW(IntPtr handle, String command);

		[DllImport("wn_comm.dll", EntryPoint = "WN_GetFrameW", ExactSpelling = false,
			CharSet = CharSet.Unicode, PreserveSig = true, CallingConvention = CallingConvention.StdCall, SetLastError = false)]
		public static extern UInt32 WN_GetFrameW(IntPtr handle, StringBuilder command, UInt32 maxlen, UInt32 timeout_ms);
		
		[DllImport("wn_comm.dll", EntryPoint = "WN_ExeCommandW", ExactSpelling = false,
			CharSet = CharSet.Unicode, PreserveSig = true, CallingConvention = CallingConvention.StdCall, SetLastError = false)]
        public static extern UInt32 WN_ExeCommandW(IntPtr handle, String command, StringBuilder answer, UInt32 maxlen, UInt32 timeout_ms, ref Int32 type);

		/// <summary>
		/// The progress delegate is marshalled as a native function pointer, so the delegate
		/// instance must stay reachable for as long as the native code may call it.
		/// </summary>
		[DllImport("wn_comm.dll", EntryPoint = "WN_ExeCommand_CBW", ExactSpelling = false,
			CharSet = CharSet.Unicode, PreserveSig = true, CallingConvention = CallingConvention.StdCall, SetLastError = false)]
		public static extern UInt32 WN_ExeCommand_CBW(IntPtr handle, String command, StringBuilder answer, UInt32 maxlen, UInt32 timeout_ms, ref Int32 answer_type, WN_ExeCommandProgressProc progress);

		[DllImport("wn_comm.dll", EntryPoint = "WN_SendFileW", ExactSpelling = false,
			CharSet = CharSet.Unicode, PreserveSig = true, CallingConvention = CallingConvention.StdCall, SetLastError = false)]
		public static extern UInt32 WN_SendFileW(IntPtr handle, String protocol, String src_filename, String dst_path, Boolean force_transfer, WN_FileTransferProgressProc progress);

		[DllImport("wn_comm.dll", EntryPoint = "WN_ReceiveFileW", ExactSpelling = false,
			CharSet = CharSet.Unicode, PreserveSig = true, CallingConvention = CallingConvention.StdCall, SetLastError = false)]
		public static extern UInt32 WN_ReceiveFileW(IntPtr handle, String protocol, String src_filename, String dst_path, Boolean force_transfer, WN_FileTransferProgressProc progress);

	}
}
