/*
 * Wraps the static DaasAPI calls for one serial link, binding each call to the COM port held in
 * CurrentComPort. Most methods log a Verbose description built by GetMetodCallInfo, forward their
 * arguments to DaasAPI and return the library's result code. Where the library wants byte flags,
 * bool flags are converted to 1 or 0. Where the library reports extra values through out or ref
 * parameters, those values are packed into result objects. The only state shared between calls is
 * the port number, which callers may change at any time, and the baud rate, which is updated after
 * a successful ChangeComSpeed.
 */
using System;
using System.Linq;
using System.Text;
using System.Reflection;

using Sytavio.RENBETIX.Daas;

using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Components
{
    /// <summary>
    /// Holds no open connection itself; every call passes the port number to DaasAPI, which does
    /// the actual communication.
    /// </summary>
    class DaasLibAdapter : IDaasLibAdapter
    {
        /// <summary>
        /// Starts at the constructor value and changes only when ChangeComSpeed succeeds; it is
        /// only reported by CurrentBaudRate and is never passed to a DaasAPI call here.
        /// </summary>
        private uint baud_rate;

        private readonly ILogger logger;

        /// <summary>
        /// Stores the settings without calling DaasAPI, so nothing is sent on the link until a
        /// method is called.
        /// </summary>
        public DaasLibAdapter(short com_port_id, uint baud_rate, ILogger logger)
        {
            this.CurrentComPort = com_port_id;
            this.baud_rate = baud_rate;
            this.logger = logger;
        }

        #region IDaasLibAdapter Members

        /// <summary>
        /// Read on every call, so changing it redirects all following calls to the new port; the
        /// baud rate is not reset when the port changes.
        /// </summary>
        public short CurrentComPort
        {
            get; 
            set;
        }

        /// <summary>
        /// Reports the last confirmed speed, e.g. it stays at the constructor value if a
        /// ChangeComSpeed call returns anything other than DAAS_OK.
        /// </summary>
        public uint CurrentBaudRate
        {
            get 
            { 
                return this.baud_rate; 
            }
        }

        /// <summary>
        /// The start address and length of the user data come back through the out parameters
        /// exactly as DaasAPI fills them.
        /// </summary>
        public GeneralResult GetUserData(bool highByteFirst, out uint initialAddress, out ushort len)
        {
            logger.Log(LogLevel.Verbose, this.GetMetodCallInfo("GetUserData", highByteFirst));

            return DaasAPI.GetUserData(CurrentComPort, highByteFirst, out initialAddress, out len);
        }

        /// <summary>
        /// Forwards to the Ex variant of the library call, which also takes the frame protocol used
        /// for the activation frames.
        /// </summary>
        public BootActivationResult BootActivation(ushort requestPeriod, byte noAnswerAttempts, ushort timeout, bool suppressBusEcho, byte forceBootCode, ushort forceBootAnswerTimeout, byte forceBootAttempts, BootActivationFrameProtocol bootActivationFrameType)
        {
            this.logger.Log(LogLevel.Verbose, this.GetMetodCallInfo("BootActivation", requestPeriod, noAnswerAttempts, timeout, suppressBusEcho, forceBootCode, forceBootAnswerTimeout, forceBootAttempts, bootActivationFrameType));

            return DaasAPI.BootActivationEx(this.CurrentComPort, requestPeriod, noAnswerAttempts, timeout, suppressBusEcho, forceBootCode, forceBootAnswerTimeout, forceBootAttempts, bootActivationFrameType);
        }    
        
        /// <summary>
        /// The library reports the board's buffer size through a ref parameter, so it is copied
        /// into the result next to the return code.
        /// </summary>
        public SelectBoardResult SelectBoard(byte boardId, bool highByteFirst)
        {
            SelectBoardResult result = new SelectBoardResult();

            logger.Log(LogLevel.Verbose, this.GetMetodCallInfo("SelectBoard", boardId, highByteFirst));

            ushort bufferSize = 0;
            // highByteFirst is passed as 1 or 0 because this library call takes the byte order as
            // a byte.
            result.Code = DaasAPI.SelectBoard(this.CurrentComPort, boardId, ref bufferSize, highByteFirst ? (byte)1 : (byte)0);
            result.BufferSize = bufferSize;

            return (result);
        }

        public GeneralResult SelectSectorAddress(ushort sectorAddress, bool highByteFirst)
        {
            this.logger.Log(LogLevel.Verbose, this.GetMetodCallInfo("SelectSectorAddress", sectorAddress, highByteFirst));

            return DaasAPI.SelectSectorAddress(this.CurrentComPort, sectorAddress, highByteFirst ? (byte)1 : (byte)0);
        }

        public GeneralResult SendWrite(uint memAddress, ushort size, byte[] buffer, bool highByteFirst)
        {
            this.logger.Log(LogLevel.Verbose, this.GetMetodCallInfo("SendWrite", memAddress, size, buffer, highByteFirst));

            return DaasAPI.SendWrite(CurrentComPort, memAddress, size, buffer, highByteFirst);
        }

        /// <summary>
        /// bankAndFlags is a CommandCode value that travels with the write and is passed through
        /// unchanged.
        /// </summary>
        public GeneralResult SendExternalWrite(uint memAddress, ushort size, byte[] buffer, bool highByteFirst, CommandCode bankAndFlags)
        {
            this.logger.Log(LogLevel.Verbose, this.GetMetodCallInfo("SendExternalWrite", memAddress, size, buffer, highByteFirst, bankAndFlags));

            return DaasAPI.SendExternalWrite(this.CurrentComPort, memAddress, size, buffer, highByteFirst, bankAndFlags);
        }

        /// <summary>
        /// Allocates a buffer of the requested size and lets DaasAPI fill it; for ui16Size 0 the
        /// buffer is empty.
        /// </summary>
        public SendReadResult SendRead(uint ui32MemAddress, ushort ui16Size, bool highByteFirst)
        {
            byte[] inOutRead = new byte[ui16Size];
            int i;
			for (i = 0; i < inOutRead.Length; i++)
			{
				inOutRead[i] = 0;
			}
			
			ushort receivedSize = 0;
			this.logger.Log(LogLevel.Verbose, this.GetMetodCallInfo("SendRead", ui32MemAddress, ui16Size, highByteFirst));
			// receivedSize is filled by the call but is not handed back, so the result's data
			// array keeps the requested length.
			GeneralResult result = DaasAPI.SendRead(this.CurrentComPort, ui32MemAddress, ui16Size, ref inOutRead, highByteFirst, ref receivedSize);
			
			SendReadResult sendReadResult = new SendReadResult(result, inOutRead);
            return sendReadResult;
        }

        /// <summary>
        /// Same flow as SendRead, with the bank and flags value also passed to the library.
        /// </summary>
        public SendReadResult SendExternalRead(uint ui32MemAddress, ushort ui16Size, bool highByteFirst, CommandCode BankAndFlags)
        {
			byte[] inOutRead = new byte[ui16Size];
			
            int i;
            for(i = 0; i < inOutRead.Length; i++)
			{
				inOutRead[i] = 0;
			}
			
			ushort receivedSize = 0;

            this.logger.Log(LogLevel.Verbose, this.GetMetodCallInfo("SendExternalRead", ui32MemAddress, ui16Size, highByteFirst, BankAndFlags));
			
			GeneralResult result = DaasAPI.SendExternalRead(this.CurrentComPort, ui32MemAddress, ui16Size, ref inOutRead, highByteFirst, BankAndFlags, ref receivedSize);

            SendReadResult sendReadResult = new SendReadResult(result, inOutRead);
			return sendReadResult;
        }

        /// <summary>
        /// Sends a command with no extra data, which takes the plain DaasAPI.SendCommand path
        /// below.
        /// </summary>
        public GeneralResult SendCommand(CommandCode command)
        {
            return this.SendCommand(command, null);
        }

        /// <summary>
        /// With extraData null only the command is sent; otherwise the data goes out through
        /// SendCommandAndGetAnswer, and any answer bytes are dropped so that only the code is
        /// returned.
        /// </summary>
        public GeneralResult SendCommand(CommandCode command, byte[] extraData)
        {
            // Extra bytes are logged as decimals joined by commas, e.g. new byte[] {1, 20} logs as
            // "SendCommand X [1,20]"; null logs as empty brackets.
            logger.Log(LogLevel.Verbose, "SendCommand {0} [{1}]", command, extraData == null ? "" : string.Join(",", extraData.Select(b => b.ToString()).ToArray()));
            
            GeneralResult result = (GeneralResult)0;

            if (extraData == null)
            {
                result = DaasAPI.SendCommand(CurrentComPort, command);
            }
            else
            {
                // The length is later cast to ushort, so an array of 65536 bytes would otherwise
                // wrap to a length of 0.
                if (extraData.Length > ushort.MaxValue)
                {
                    throw new Interfaces.Utilities.MITException("Impossible to send a command with extra data longer than {0}", ushort.MaxValue);
                }

                SendCommandResult cmd_result = this.SendCommandAndGetAnswer(command, extraData);
                result = cmd_result.Result;
            }

            return (result);
        }

        /// <summary>
        /// Returns both the result code and the answer bytes; extraData must not be null and must
        /// fit in DaasAPI.MAX_EXTRA_DATA_SIZE bytes, or Array.Copy throws.
        /// </summary>
        public SendCommandResult SendCommandAndGetAnswer(CommandCode command, byte[] extraData)
        {
            ushort frame_len = (ushort)extraData.Length;

            // The library gets a fixed-size buffer that holds the outgoing data and also receives
            // the answer, so it is sized to the library maximum rather than to extraData.
            byte[] frame_buffer = new byte[DaasAPI.MAX_EXTRA_DATA_SIZE];
            for (int i = 0; i < frame_buffer.Length; i++) frame_buffer[i] = 0;

            Array.Copy(extraData, frame_buffer, frame_len);

            ushort length = 0;
            // frame_len tells the library how many of the buffer's bytes to send; length comes
            // back as the number of answer bytes placed in the buffer.
            GeneralResult result = DaasAPI.SendCommand(CurrentComPort, command, frame_len, ref frame_buffer, false, ref length);
            // Trims the buffer to the answer length, e.g. a 3-byte answer leaves a 3-byte array
            // and a length of 0 leaves an empty array.
            Array.Resize(ref frame_buffer, length);

            return new SendCommandResult() { Result = result, AdditionalData = frame_buffer };
        }

        public GeneralResult StartBurstProg(byte provideVerify, byte verify, byte provideBaudRateDiv, ushort baudRateDiv, byte highByteFirst)
        {
            this.logger.Log(LogLevel.Verbose, this.GetMetodCallInfo("StartBurstProg", provideVerify, verify, provideBaudRateDiv, baudRateDiv, highByteFirst));

            return DaasAPI.StartBurstProg(this.CurrentComPort, provideVerify, verify, provideBaudRateDiv, baudRateDiv, highByteFirst);
        }

        public GeneralResult ChangeComSpeed(uint baudRate)
        {
            this.logger.Log(LogLevel.Verbose, this.GetMetodCallInfo("ChangeComSpeed", baudRate));

            GeneralResult result = DaasAPI.ChangeComSpeed(this.CurrentComPort, baudRate);

            // The stored rate changes only on success, so CurrentBaudRate never reports a speed
            // the link did not accept.
            if (result == GeneralResult.DAAS_OK)
            {
                this.baud_rate = baudRate;
            }

            return (result);
        }

        /// <summary>
        /// Copies every output the library reports for the stream into the returned
        /// SendStreamResult.
        /// </summary>
        public SendStreamResult SendStream(byte[] streamBuffer, uint streamSize)
        {
            this.logger.Log(LogLevel.Verbose, this.GetMetodCallInfo("SendStream", streamBuffer, streamSize));

            SendStreamResult sendStreamResult = new SendStreamResult();
            ushort outDataLen = 0;
            byte dllOutGet2BytesTime = 0;
            // The error code starts at PROCESS_REC_IN_PROGRESS, so that is the value returned if
            // the call never sets it.
            ProcessResult errorCode = ProcessResult.PROCESS_REC_IN_PROGRESS;
            ushort outPointerLocationWithFlashError = 0;
            ushort outPointerLastSuccesfullLocation = 0;
             
            // The written byte count, the maximum byte time, the process error code and two
            // pointer locations (the one with a flash error and the last successful one) come back
            // through ref parameters.
            sendStreamResult.Result = DaasAPI.SendStream(this.CurrentComPort, streamBuffer, streamSize,
                ref outDataLen, ref dllOutGet2BytesTime, ref errorCode, ref outPointerLocationWithFlashError,
                ref outPointerLastSuccesfullLocation);

            sendStreamResult.WrittenBytesCount = outDataLen;
            sendStreamResult.StreamProgrammingMaxByteTime = dllOutGet2BytesTime;
            sendStreamResult.ErrorCode = errorCode;
            sendStreamResult.PointerLocationWithFlashError = outPointerLocationWithFlashError;
            sendStreamResult.PointerLastSuccesfullLocation = outPointerLastSuccesfullLocation;

            return sendStreamResult;
        }

        public GeneralResult StackMove(bool provideStackBase, ushort stackBaseAddress, bool provideOldStackBase, ushort oldStackBaseAddress, bool highByteFirst)
        {
            this.logger.Log(LogLevel.Verbose, this.GetMetodCallInfo("StackMove", provideStackBase, stackBaseAddress, provideOldStackBase, oldStackBaseAddress, highByteFirst));

            // The two provide flags and the byte order are converted to 1 or 0 bytes for the
            // library call.
            return DaasAPI.StackMove(this.CurrentComPort, provideStackBase ? (byte)1 : (byte)0, stackBaseAddress, provideOldStackBase ? (byte)1 : (byte)0, oldStackBaseAddress, highByteFirst ? (byte)1 : (byte)0);
        }

        /// <summary>
        /// The identification string comes back through an out parameter and is returned next to
        /// the result code.
        /// </summary>
        public MachineConnectionResult MachineConnection()
        {
            string idString = "";
            this.logger.Log(LogLevel.Verbose, this.GetMetodCallInfo("MachineConnection"));            

            return new MachineConnectionResult() { Result = DaasAPI.MachineConnection(this.CurrentComPort, out idString), IdString = idString };
        }

        /// <summary>
        /// Same as MachineConnection, but the library is told which identification string to return
        /// by idIndex.
        /// </summary>
        public MachineConnectionResult MachineConnectionIdx(byte idIndex)
        {
            string idString = "";
            this.logger.Log(LogLevel.Verbose, this.GetMetodCallInfo("MachineConnectionIdx", idIndex));

            return new MachineConnectionResult() { Result = DaasAPI.MachineConnectionIdx(this.CurrentComPort, out idString, idIndex), IdString = idString };
        }

        /// <summary>
        /// Sends the fixed restart command straight to DaasAPI instead of going through SendCommand
        /// above.
        /// </summary>
        public GeneralResult Restart()
        {
            this.logger.Log(LogLevel.Verbose, this.GetMetodCallInfo("Restart"));

            return DaasAPI.SendCommand(this.CurrentComPort, CommandCode.DAAS_CMD_RESTART);
        }

        /// <summary>
        /// pageBank, the start and stop addresses, the timeout and both flags are passed through
        /// unchanged; the library interprets the range.
        /// </summary>
        public GeneralResult EraseRange(byte pageBank, ushort addressStart, ushort addressStop, uint eraseTimeout, bool enquire, bool highByteFirst)
        {

            this.logger.Log(LogLevel.Verbose, this.GetMetodCallInfo("EraseRange", pageBank, addressStart, addressStop, eraseTimeout, enquire, highByteFirst));

            return DaasAPI.EraseRange(this.CurrentComPort, pageBank, addressStart, addressStop, eraseTimeout, enquire, highByteFirst);
        }

        public GeneralResult ChangeCommBreakState(BreakStateCode mode, uint duration)
        {
            this.logger.Log(LogLevel.Verbose, this.GetMetodCallInfo("ChangeCommBreakState", mode, duration));

            return DaasAPI.ChangeCommBreakState(this.CurrentComPort, mode, duration);
        }

        public GeneralResult StartPAGEProgramming(uint address, ushort pages, uint pageSize, ushort rowsInPage, CommandCode bankAndFlags)
        {
            this.logger.Log(LogLevel.Verbose, this.GetMetodCallInfo("StartPAGEProgramming", address, pages, pageSize, rowsInPage, bankAndFlags));

            return DaasAPI.StartPAGEProgramming(this.CurrentComPort, address, pages, pageSize, rowsInPage, bankAndFlags);
        }

        public GeneralResult EndPAGEProgramming()
        {
            this.logger.Log(LogLevel.Verbose, this.GetMetodCallInfo("EndPAGEProgramming"));

            return DaasAPI.EndPAGEProgramming(this.CurrentComPort);
        }

        public GeneralResult SetSectorSelectionMode(SectorSelectionMode sectorMode, ushort delayTime)
        {
            this.logger.Log(LogLevel.Verbose, this.GetMetodCallInfo("SetSectorSelectionMode", sectorMode, delayTime));

            return DaasAPI.SetSectorSelectionMode(this.CurrentComPort, sectorMode, delayTime);
        }

        public BootActivationSelectBoard BootActivationAndSelectBoard(ushort requestPeriod, byte noAnswerAttempts, ushort timeout, bool suppressBusEcho, byte forceBootCode, ushort forceBootAnswerTimeout, byte forceBootAttempts, byte boardId, bool highByteFirst, BootActivationFrameProtocol bootActivationFrameType)
        {
            BootActivationSelectBoard result = new BootActivationSelectBoard();
            this.logger.Log(LogLevel.Verbose, GetMetodCallInfo("BootActivationAndSelectBoard", requestPeriod, noAnswerAttempts, timeout, suppressBusEcho, forceBootCode, forceBootAnswerTimeout, forceBootAttempts, boardId, highByteFirst, bootActivationFrameType));

            ushort bufferSize = 0;
            result.Code = DaasAPI.BootActivationAndSelectBoardEx(CurrentComPort, requestPeriod, noAnswerAttempts, timeout, suppressBusEcho, forceBootCode, forceBootAnswerTimeout, forceBootAttempts, boardId, ref bufferSize, highByteFirst ? (byte)1 : (byte)0, bootActivationFrameType);
            result.BufferSize = bufferSize;

            return (result);
        }

        /// <summary>
        /// Logs only the method name here instead of going through GetMetodCallInfo.
        /// </summary>
        public GeneralResult SealBoot()
        {
            this.logger.Log(LogLevel.Verbose, "SealBoot");

            return DaasAPI.SealBoot(CurrentComPort);
        }

        /// <summary>
        /// The entry point bytes are logged as comma-joined decimals, and a null array is logged as
        /// empty brackets.
        /// </summary>
        public GeneralResult EnablePlugin(byte[] pluginEntryPoint)
        {
            this.logger.Log(LogLevel.Verbose, "EnablePlugin [{0}]", pluginEntryPoint == null ? "" : string.Join(",", pluginEntryPoint.Select(b => b.ToString()).ToArray()));            

            byte[] redirectHandlerAddress;
            // The redirect handler address is received from the library but not returned; only the
            // result code leaves this method.
            return DaasAPI.EnablePlugin(CurrentComPort, pluginEntryPoint, out redirectHandlerAddress);
        }

        public GeneralResult DisablePlugin()
        {
            this.logger.Log(LogLevel.Verbose, "DisablePlugin");

            return DaasAPI.DisablePlugin(CurrentComPort);
        }

        #endregion

        /// <summary>
        /// Builds a log text that names each parameter of the named public method next to the value
        /// passed in, matched by position, so the arguments must follow the signature order.
        /// </summary>
        private string GetMetodCallInfo(string method_name, params object[] arguments)
        {
            StringBuilder info = new StringBuilder();

            // GetMethod with only a name searches public methods, so a private method name falls
            // into the "not part of the class" warning.
            MethodInfo method = this.GetType().GetMethod(method_name);

            if (method != null)
            {
                ParameterInfo[] parameters = method.GetParameters();

                // With a different argument count nothing is listed, e.g. passing three values for
                // a two-parameter method gives only the warning text.
                if (parameters.Length == arguments.Length)
                {
                    info.AppendFormat("Calling {0}.{1}", this.GetType(), method_name);

                    for (var i = 0; i < arguments.Length; i++)
                    {
                        // Types must match exactly, so an int value logged for a uint parameter
                        // produces a warning line instead of the value.
                        if (parameters[i].ParameterType == arguments[i].GetType())
                        {
                            // Each value goes on its own indented line, e.g. "Calling
                            // Sytavio.MIT.Components.DaasLibAdapter.ChangeComSpeed" followed by "
                            // baudRate = 9600".
                            info.AppendFormat("{0}    {1} = {2}", Environment.NewLine, parameters[i].Name, this.ConvertToString(arguments[i]));
                        }
                        else
                        {
                            info.AppendFormat("{0}WARNING: type mismatch between logged parameter {1} and the provided value", Environment.NewLine, parameters[i].Name);
                        }
                    }
                }
                else
                {
                    info.AppendFormat("WARNING: the method {0} has been logged with set of parameter values that is different than what's defined in its signature", method_name);
                }
            }
            else
            {
                info.AppendFormat("WARNING: the method {0} has been logged but its not part of the class {1}", method_name, this.GetType());
            }

            return (info.ToString());
        }

        /// <summary>
        /// Byte arrays are shown as hex, with long arrays shortened; all other values use their own
        /// ToString.
        /// </summary>
        private string ConvertToString(object parameter)
        {
            if (parameter is byte[])
            {
                byte[] buffer = parameter as byte[];
                StringBuilder result = new StringBuilder();

                result.Append("[");
                
                // An empty array gives "[]", and one byte gives "[ 0x05 ]".
                if (buffer.Length > 0)
                {
                    result.Append(" " + this.ToHexString(buffer[0]));

                    if (buffer.Length > 1)
                    {
                        result.Append(", " + this.ToHexString(buffer[1]));

                        // Arrays of up to 5 bytes are printed in full, e.g. {1, 2, 3} gives "[
                        // 0x01, 0x02, 0x03 ]".
                        switch (buffer.Length)
                        {                            
                            case 2:
                                break;
                            case 3:
                                result.Append(", " + this.ToHexString(buffer[2]));
                                break;
                            case 4:
                                result.Append(", " + this.ToHexString(buffer[2]));
                                result.Append(", " + this.ToHexString(buffer[3]));
                                break;
                            case 5:
                                result.Append(", " + this.ToHexString(buffer[2]));
                                result.Append(", " + this.ToHexString(buffer[3]));
                                result.Append(", " + this.ToHexString(buffer[4]));
                                break;
                            // Longer arrays keep the first two and last two bytes, e.g. 8 bytes 0
                            // to 7 give "[ 0x00, 0x01, .., 0x06, 0x07 ]".
                            default:
                                result.Append(", ..");
                                result.Append(", " + this.ToHexString(buffer[buffer.Length - 2]));
                                result.Append(", " + this.ToHexString(buffer[buffer.Length - 1]));
                                break;
                        }
                    }

                    result.Append(" ");
                }

                result.Append("]");

                return (result.ToString());
            }
            else
            {
                return (parameter.ToString());
            }
        }
        
        /// <summary>
        /// Always gives two uppercase hex digits after the prefix, e.g. 10 becomes "0x0A" and 255
        /// becomes "0xFF".
        /// </summary>
        private string ToHexString(byte val)
        {
            return "0x" + string.Format("{0:X2}", val).ToUpper();
        }
    }
}
