/*
 * Opens a COM port to the FlashRunner at 115200 baud and keeps the native handle in a public
 * field. It sends Command objects as text and reads back each answer with a timeout. A '!' in an
 * answer turns the call into COMMAND_ERROR, and the text before the '!' is stored in
 * FR_COMMDotNet.LastCommandErrorString. TestPort and Open must run before commands are sent,
 * because every call passes the current handle.
 */
namespace Sytavio.Bridge.Protocols
{
    using System;
    using Sytavio.Bridge.Devices.FlashRunner;

    public class FR_COMM_Wrapper
    {
		const int FR_DEF_BAUD_RATE			= 115200;
		/// <summary>
		/// Zero means no port is open. Close resets it to zero, and TestPort and Open overwrite it.
		/// </summary>
		public IntPtr CommunicationHandle	= IntPtr.Zero;
				
		public FR_COMM_Wrapper()
		{			 			
		}
        #region Connect Functions

        /// <summary>
        /// On success the port is left open. A handle that opens but answers anything other than
        /// "PONG&gt;" within 2000 ms yields COMMAND_ERROR, and that handle also stays assigned.
        /// </summary>
        public ProtocolResult TestPort(int portNumber)
		{
			ProtocolResult result = ProtocolResult.COM_NOT_AVAILABLE;

            CommunicationHandle = FR_COMMDotNet.FR_OpenCommunication("COM" + portNumber.ToString(), FR_DEF_BAUD_RATE.ToString());

            if (CommunicationHandle != (IntPtr)0)
            {
                if (this.Sping() != "PONG>")
                    return ProtocolResult.COMMAND_ERROR;

                result = ProtocolResult.OK;
            }

            return result;
		}
		
		string Sping()
		{
			string answer = string.Empty;
			SendCommandToFlashRunner(new SPING(), out answer, 2000);

			return answer;
		}

		public ProtocolResult Open(int portNumber)
		{
			// Any previous handle is closed first, even when it is zero, before a new one replaces
			// it.
			FR_COMMDotNet.FR_CloseCommunication(CommunicationHandle);

			CommunicationHandle = FR_COMMDotNet.FR_OpenCommunication("COM" + portNumber.ToString(), FR_DEF_BAUD_RATE.ToString());

            return CommunicationHandle != (IntPtr)0 ? ProtocolResult.OK : ProtocolResult.OPEN_ERROR;			
		}

		public ProtocolResult Close()
		{
			ProtocolResult result = ProtocolResult.OK;

			if (CommunicationHandle != (IntPtr)0)
			{
				// The handle is cleared even when the native close reports a failure, so a second
				// Close returns OK.
				uint ret = FR_COMMDotNet.FR_CloseCommunication(CommunicationHandle);
				CommunicationHandle = IntPtr.Zero;

				if (ret != 0)
					result = ProtocolResult.CLOSE_ERROR;
			}

			return result;
		}

		public string GetLastError()
		{
			String lasterror = null;
			FR_COMMDotNet.FR_GetLastErrorMessage(out lasterror);

			return lasterror;
		}
        #endregion

        #region Flash Runner Commands
        public ProtocolResult SendCommandToFlashRunner(Bridge.Command flashRunnerCommand, out string flashRunnerAnswer)
        {
            // Uses a 40000 ms answer timeout.
            return SendCommandToFlashRunner(flashRunnerCommand, out flashRunnerAnswer, 40000);
        }

        public ProtocolResult SendCommandToFlashRunner(Bridge.Command flashRunnerCommand, out string flashRunnerAnswer, uint timeout)
        {
            ProtocolResult result = ProtocolResult.COMMAND_ERROR;
            flashRunnerAnswer = null;

            // TPEND commands are not recorded as the last command sent, so LastCommandSent keeps
            // the command before them.
            if (flashRunnerCommand.GetType() != typeof(TPEND))
                FR_COMMDotNet.LastCommandSent = flashRunnerCommand.ToString();

            uint ret = FR_COMMDotNet.FR_SendCommand(CommunicationHandle, flashRunnerCommand.ToString());

            if (ret == (uint)FR_Error.RESULT_SUCCESS)
                result = GetAnswerFromFlashRunner(out flashRunnerAnswer, timeout);

            return result;
        }

        private ProtocolResult GetAnswerFromFlashRunner(out string flashRunnerAnswer, uint timeout)
        {
            flashRunnerAnswer = null;
            
            uint ret = FR_COMMDotNet.FR_GetAnswer(CommunicationHandle, out flashRunnerAnswer, timeout);

            if (ret == (uint)FR_Error.RESULT_SUCCESS)
            {
                // For example, the answer "abc!def" stores "abc" as the error string and returns
                // COMMAND_ERROR.
                int index = flashRunnerAnswer.IndexOf('!');

                if (index < 0)
                    return ProtocolResult.OK;
                else
                    FR_COMMDotNet.LastCommandErrorString = flashRunnerAnswer.Substring(0, index);
            }

            return ProtocolResult.COMMAND_ERROR;
        }

        public ProtocolResult SendFRBFile(FRBHeader FRB)
        {
            // Sends the buffer by YMODEM into the \BINARIES directory on the card under the FRB
            // source file name. Any non-zero native result is reported as COMMAND_ERROR.
            uint ret = FR_COMMDotNet.FR_SendFileHex(CommunicationHandle, "YMODEM", FRB.FRB_SRC_FILE_NAME, string.Format(@"\{0}",SDCardDirectory.BINARIES.ToString()) , FRB.Buffer, (uint)FRB.Buffer.Length, null);

            if (ret != 0)
                return ProtocolResult.COMMAND_ERROR;

            return ProtocolResult.OK;
        }
        #endregion
	}
}
