using System.Runtime.InteropServices;
using System.Text;

namespace Soldenix.Wg.Lpd.Daas.Bridge
{
	/// <summary>ADAMAPI.DLL wrapper.</summary>
	public class IOManager
	{
		/// <summary>The number of available serial ports on the PC (valid only for ADAMAPI.DLL version 1).</summary>
		private const short MAX_PORT_NR  =  80;
		/// <summary>The first available serial port on the PC (valid only for ADAMAPI.DLL version 1).</summary>
		private const short MIN_PORT_NR  =   1;
		/// <summary>The dimension of the buffer used to query the available COM ports of PC.</summary>
		private const short PORT_BUFF_SIZE = 80;

		/// <summary>The number of available serial ports on the PC (valid only for ADAMAPI.DLL version 1).</summary>
		private const short ADAM_PORTS        = 80;
		/// <summary>Maximum baud rate for communication.</summary>
		private const ushort MAX_BAUD_RATE = 38600;
		/// <summary>Minimum baud rate for communication.</summary>
		private const ushort MIN_BAUD_RATE =  9600;

		/// <summary>Maximum string length for ADAM module MSG commands.</summary>
		private const short ADAM_MAX_MESS_SIZE = 64;
		/// <summary>Name of the ADAM module that the application supports.</summary>
		private const string _expectedModuleName = "4055";

		/// <summary>Number of channels for the supported ADAM module.</summary>
		private const short _IOChannels = 8;

		/// <summary>True while the communication with the ADAM module is running.</summary>
		private bool _bCommStarted;
		/// <summary>The nr of the RS-485 COM port.</summary>
		private int _iPort;
		
		/// <summary>
		/// Get the library version.
		/// </summary>
		/// <param name="majorVersion">On exit, will have the major number of the DLL version.</param>
		/// <param name="minorVersion">On exit, will have the minor number of the DLL version.</param>
		//  void (*GetADAMLibraryVersion())(ushort &majorVersion, ushort &minorVersion);
		[DllImport("ADAMAPI.dll")]
		private static extern void GetADAMLibraryVersion(
			ref ushort			majorVersion,
			ref ushort			minorVersion);

		/// <summary>
		/// Gets the available serial ports on the PC (valid only for library version >= 2).
		/// </summary>
		/// <param name="pi32AvailablePorts">On exit it has the values of the available ports (MAX_PORT_NR).</param>
		/// <returns>The number of available serial ports (up to MAX_PORT_NR).</returns>
		//  int (*GetAvailableADAMCOMPorts())(int *pi32AvailablePorts);
		[DllImport("ADAMAPI.dll")]
		private static extern int			GetAvailableADAMCOMPorts(ref int pi32AvailablePorts);

		/// <summary>
		/// This test will check if in particular port is available before calling setup function. 
		/// It will open the port , check for any access violation and then close the port for adam setup.
		/// </summary>
		/// <param name="portNr">COM port nr.</param>
		/// <returns>The result of the operation.</returns>
		//  int (*SetupADAMTest())(short portNr );
		[DllImport("ADAMAPI.dll")]
		private static extern AdamResult	SetupADAMTest(short portNr );

		/// <summary>
		/// Sets the diagnostic mode of the specified port.
		/// </summary>
		/// <param name="portNr">Communication port number.</param>
		/// <param name="bDiagnMode">If true the diagnostic recorder will be activated for that communication port.</param>
		/// <param name="bShowConfigPopup">If true the configuration control window is displayed (only valid 
		/// if bDiagnMode is true.</param>
		/// <returns>The result of the operation.</returns>
		//  int (*SetADAMDiagnMode())(short portNr, byte bDiagnMode, byte bShowConfigPopup);
		[DllImport("ADAMAPI.dll")]
		private static extern AdamResult	SetADAMDiagnMode(
			short			portNr,
			byte			bDiagnMode,
			byte			bShowConfigPopup);
		
		/// <summary>
		/// This function setups the GA com port properly. It configures the 
		/// required speed as well as the communication timeout value.
		/// </summary>
		/// <param name="portNr">COM port nr.</param>
		/// <param name="baudRate">Baud rate for port nr.</param>
		/// <param name="commTimeout">Comm. activity timeout.</param>
		/// <returns>The result of the operation.</returns>
		//  int (*SetupADAMCom())(short portNr, ushort baudRate, ushort commTimeout);
		[DllImport("ADAMAPI.dll")]
		private static extern AdamResult	SetupADAMCom(
			short			portNr,
			ushort			baudRate,
			ushort			commTimeout);
		
		/// <summary>
		/// This will close all the handles for com port and reset the port and related setup parameters.
		/// </summary>
		/// <param name="portNr">COM port number.</param>
		/// <returns>The result of the operation.</returns>
		//  int (*ResetADAMCom())(short portNr );
		[DllImport("ADAMAPI.dll")]
		private static extern AdamResult	ResetADAMCom(short portNr );

		/// <summary>
		/// This is used to read the board IN and OUT channels.
		/// The DIN bits will contain the current state of the input lines.
		/// The DOUT bits will contain the current state of the output lines.
		/// </summary>
		/// <param name="portNr">COM port number.</param>
		/// <param name="address">RS-485 board address (0x01..0x0F or 0xFF for broadcast).</param>
		/// <param name="digIn">Digital input lines (8-bit each value).</param>
		/// <param name="digOut">Digital output lines (8-bit each value).</param>
		/// <returns>The result of the operation.</returns>
		//  int (*ADAMGetDigitalChannels())(short portNr, byte address, byte &digIn, byte &digOut);
		[DllImport("ADAMAPI.dll")]
		private static extern AdamResult	ADAMGetDigitalChannels(
			short			portNr,
			byte			address,
			ref byte		digIn,
			ref byte		digOut);
		
		/// <summary>
		/// This is used to set board digital IO channels using a 
		/// broadcast transmission to the specified address.
		/// </summary>
		/// <param name="portNr">COM port number.</param>
		/// <param name="address">RS-485 board address (0x01..0x0F or 0xFF for broadcast).</param>
		/// <param name="channelNumber">Channel to set; 8 writes all the channels at once.</param>
		/// <param name="channelValue">Value to set must be 0 or 1.</param>
		/// <returns>The result of the operation.</returns>
		//  int (*ADAMDigitalDataOut())(short portNr, byte address, byte channelNumber, byte channelValue);
		[DllImport("ADAMAPI.dll")]
		private static extern AdamResult	ADAMDigitalDataOut(
			short			portNr,
			byte			address,
			byte			channelNumber,
			byte			channelValue);
		
		/// <summary>
		/// This is used to check the presence of the module having a specific address
		/// on a specific literal port. The number of the port can range from 1 to 99.
		/// This function may only be used if the SetSerialCommunication function has
		/// been called first for the specified port to avoid an exception.
		/// To change the behaviour of the RS-485 module it is necessary to use
		/// the LeakDirector utility.
		/// </summary>
		/// <param name="portNr">COM port number.</param>
		/// <param name="address">RS-485 board address (0x01..0x0F).</param>
		/// <returns>The result of the operation.
		/// ADAM_OK means success.
		/// ADAM_FAILURE means communication problems (timeout or framing error).
		/// ADAM_NOT_SETUP COM port not started in the right way.
		/// </returns>
		//  int (*ADAMDevicePresent())(short portNr, byte address);
		[DllImport("ADAMAPI.dll")]
		private static extern AdamResult	ADAMDevicePresent(
			short			portNr,
			byte			address);
		
		/// <summary>
		/// Retrieves the firmware version of the explicitly addressed board.
		/// </summary>
		/// <param name="portNr">COM port number.</param>
		/// <param name="address">RS-485 board address (0x01..0x0F).</param>
		/// <param name="firmwareVersion">On exit has the firmware version string of the ADAM module.</param>
		/// <returns>The result of the operation.</returns>
		//  int (*ADAMFirmwareVersion())(short portNr, byte address, char firmwareVersion[64]); 
		[DllImport("ADAMAPI.dll")]
		private static extern AdamResult	ADAMFirmwareVersion(
			short			portNr,
			byte			address,
			ref byte		firmwareVersion);
		
		/// <summary>
		/// This returns the module name of the device which is connected to the 
		/// appropriate  port and address combination.
		/// </summary>
		/// <param name="portNr">COM port number.</param>
		/// <param name="address">RS-485 board address (0x01..0x0F).</param>
		/// <param name="moduleName">On exit has the module name as a string.</param>
		/// <returns>The result of the operation.</returns>
		//  int (*ADAMModuleName())(short portNr, byte address, char moduleName[64]);
		[DllImport("ADAMAPI.dll")]
		private static extern AdamResult	ADAMModuleName(
			short			portNr,
			byte			address,
			ref byte		moduleName);
		
		/// <summary>
		/// Reads the value of the watchdog timer.
		/// </summary>
		/// <param name="portNr">COM port number.</param>
		/// <param name="address">RS-485 board address (0x01..0x0F).</param>
		/// <param name="safetyPeriod">On exit has the safety period of the ADAM module in ms.</param>
		/// <param name="safetyValue">On exit has the safety value of the ADAM module: each bit corresponds to 
		/// one of the 8 digital output channels of the ADAM module.</param>
		/// <returns>The result of the operation.</returns>
		//  int (*ADAMReadSafetyValue())(short portNr, byte address, short &safetyPeriod, byte &safetyValue);
		[DllImport("ADAMAPI.dll")]
		private static extern AdamResult	ADAMReadSafetyValue(
			short			portNr,
			byte			address,
			ref short		safetyPeriod,
			ref byte		safetyValue);
		
		/// <summary>
		/// Sets the value of the watchdog timer.
		/// If safeTimer and every bit of safeValue equals to zero, then the watch
		/// dog function becomes inactive.
		/// </summary>
		/// <param name="portNr">COM port number.</param>
		/// <param name="address">RS-485 board address (0x01..0x0F).</param>
		/// <param name="safetyPeriod">The value of the watchdog timer in ms (0..999).</param>
		/// <param name="safetyValue">0 disables the watchdog function; any other value sets the safety state.</param>
		/// <returns>The result of the operation.</returns>
		//  int (*ADAMWriteSafeValue())(short portNr, byte address, short safetyPeriod, byte safetyValue);
		[DllImport("ADAMAPI.dll")]
		private static extern AdamResult	ADAMWriteSafetyValue(
			short			portNr,
			byte			address,
			short			safetyPeriod,
			byte			safetyValue);
		
		
		/// <summary>
		/// True If the safety mode is activated.
		/// </summary>
		/// <param name="portNr">COM port number.</param>
		/// <param name="address">RS-485 board address (0x01..0x0F).</param>
		/// <param name="safetyFlag">On exit it has a true value if the safety mode is entered.</param>
		/// <returns>The result of the operation.</returns>
		//  int (*ADAMReadSafetyFlag())(short portNr, byte address, byte &safetyFlag);
		[DllImport("ADAMAPI.dll")]
		private static extern AdamResult	ADAMReadSafetyFlag(
			short			portNr,
			byte			address,
			ref byte		safetyFlag);

		/// <summary>
		/// This test will check if in particular port is available before 
		/// calling setup function. It will open the port, check for any access 
		/// violation, and then close the port for adam setup.
		/// </summary>
		/// <param name="portNr">The nr of the RS-485 COM port.</param>
		/// <returns>The result of the operation.</returns>
        private static AdamResult SetupADAMTest(int portNr)
        {
            // Narrows the port to short for the native signature. Ports are limited to 1..80 by
            // the constructor.
            return SetupADAMTest((short)portNr);
        }

		/// <summary>
		/// Queries the available serial ports on the PC
		/// </summary>
		/// <param name="availablePorts">On success it contains the list of every available port or not available if the returned value is negative.</param>
		/// <returns>On success it returns the number of available serial ports (up to MAX_PORT_NR).
		/// On failure it returns a negative value specifying the error code (only available on DLL version 2).</returns>
		private static int GetAvailableADAMCOMPorts(out AdamResult[] availablePorts)
		{
			// The native call writes into the array through a pointer to its first element, so the
			// buffer must already hold PORT_BUFF_SIZE entries.
			int[] ports = new int[PORT_BUFF_SIZE];
			availablePorts = new AdamResult[PORT_BUFF_SIZE];

			int retVal = GetAvailableADAMCOMPorts(ref ports[0]);
			for(int i = 0; i < availablePorts.Length; ++i)
			{
				// Each returned int is kept as an AdamResult code per port slot.
				availablePorts[i] = (AdamResult)ports[i];
			}

			return retVal;
		}

		/// <summary>
		/// Sets/resets the diagnostic mode of the RS-485 COM port.
		/// </summary>
		/// <param name="portNr">The nr of the RS-485 COM port.</param>
		/// <param name="bDiagnMode">If true diagnostic mode will be activated, otherwise will be deactivated.</param>
		/// <param name="bShowConfigPopup">If true the configuration window will be displayed after
		/// the diagnostic recorder was successfully activated.</param>
		/// <returns>The result of the operation.</returns>
		private static AdamResult SetADAMDiagnMode(int portNr, bool bDiagnMode, bool bShowConfigPopup)
		{
			// The native side takes byte flags, so booleans become 1 or 0.
			byte bDiagn = bDiagnMode ? (byte)1 : (byte)0;

			byte showConfigPopup = bShowConfigPopup ? (byte)1 : (byte)0;

			return SetADAMDiagnMode((short)portNr, bDiagn, showConfigPopup);
		}

		/// <summary>
		/// Configure the RS-485 COM port.
		/// </summary>
		/// <param name="portNr">The port number of the RS-485 COM port (1..).</param>
		/// <param name="baudRate">The baud rate of the RS-485 COM port [9600..38600].</param>
		/// <param name="commTimeout">The timeout for serial communication in ms.</param>
		/// <returns>The result of the operation.</returns>
		private static AdamResult SetupADAMCom(int portNr, int baudRate, short commTimeout)
		{
			// Values are narrowed to the native types. A baud rate above the ushort range would
			// wrap.
			return SetupADAMCom((short)portNr, (ushort)baudRate, (ushort)commTimeout);
		}

		/// <summary>
		/// Shuts down the RS-485 COM port.
		/// </summary>
		/// <param name="portNr">The nr of the RS-485 COM port.</param>
		/// <returns>The result of the operation.</returns>
		private static AdamResult ResetADAMCom(int portNr)
		{
			return ResetADAMCom((short)portNr);
		}

		/// <summary>
		/// Reads the state of the DIN and DOUT to the right array.
		/// </summary>
		/// <param name="portNr">The nr of the RS-485 COM port.</param>
		/// <param name="address">RS-485 board address (0x01..0x0F or 0xFF for broadcast).</param>
		/// <param name="digIn">The DIN buffer.</param>
		/// <param name="digOut">The DOUT buffer.</param>
		/// <returns>The result of the operation.</returns>
		private static AdamResult ADAMGetDigitalChannels(int portNr, byte address, ref bool[] digIn, ref bool[] digOut)
		{
			// Both arrays need at least 8 entries. Shorter arrays return ADAM_FAILURE without
			// calling the DLL.
			if(digIn.Length >= 8 && digOut.Length >= 8)
			{
				byte i_digIn = 0;
				byte i_digOut = 0;

				AdamResult retVal = ADAMGetDigitalChannels((short)portNr, address, ref i_digIn, ref i_digOut);
				if(AdamResult.ADAM_OK == retVal)
				{
					// Bit i maps to channel i. For example, 0x05 sets channels 0 and 2 to true.
					byte select = 0x01;
					for(int i = 0; i < 8; ++i)
					{
						digIn[i] = (i_digIn & select) != 0;
						digOut[i] = (i_digOut & select) != 0;
						select <<= 1;
					}
				}

				// On a failed read the arrays are left unchanged.
				return retVal;
			}
			else
			{
				return AdamResult.ADAM_FAILURE;
			}
		}

		/// <summary>
		/// Writes the array to the DOUT of the ADAM module.
		/// </summary>
		/// <param name="portNr">The nr of the RS-485 COM port.</param>
		/// <param name="address">RS-485 board address (0x01..0x0F or 0xFF for broadcast).</param>
		/// <param name="digOut">The DOUT buffer.</param>
		/// <returns>The result of the operation.</returns>
		private static AdamResult ADAMDigitalDataOut(int portNr, byte address, bool[] digOut)
		{
			// Arrays shorter than 8 entries are rejected without any bus traffic.
			if(digOut.Length >= 8)
			{
				byte nrOut = 0;
				for(int i = 0; i < 8; ++i)
				{
					if(digOut[i])
					{
						// Channel i goes into bit i, and only the first 8 entries are used. For
						// example, channels 1 and 3 set give 0x0A.
						nrOut |= (byte)(1 << i);
					}
				}

				// Channel number 8 writes all eight outputs in one transfer.
				return ADAMDigitalDataOut((short)portNr, address, (byte)8, nrOut);
			}
			else
			{
				return AdamResult.ADAM_FAILURE;
			}
		}

		/// <summary>
		/// This is used to check the presence of the module having a specific address
		/// on a specific literal port. The number of the port can range from 1 to 99.
		/// This function may only be used if the SetSerialCommunication function has
		/// been called first for the specified port to avoid an exception.
		/// To change the behaviour of the RS-485 module it is necessary to use
		/// the LeakDirector utility.
		/// </summary>
		/// <param name="portNr">The port number of the RS-485 COM port.</param>
		/// <param name="address">RS-485 board address (0x01..0x0F).</param>
		/// <returns>The result of the operation.</returns>
		private static AdamResult ADAMDevicePresent(int portNr, byte address)
		{
			return ADAMDevicePresent((short)portNr, address);
		}

		/// <summary>
		/// Gets the firmware version of the explicitly addressed board.
		/// </summary>
		/// <param name="portNr">The port number of the RS-485 COM port.</param>
		/// <param name="address">RS-485 board address (0x01..0x0F).</param>
		/// <param name="firmwareVersion">The buffer for the firmware version string.</param>
		/// <returns>The result of the operation.</returns>
		private static AdamResult ADAMFirmwareVersion(int portNr, byte address, out string firmwareVersion)
		{
			// 64 bytes matches the native char[64] buffer.
			byte[] version = new byte[64];
			AdamResult retVal = ADAMFirmwareVersion((short)portNr, address, ref version[0]);
			if(AdamResult.ADAM_OK == retVal)
			{
				int len = 0;
				// The text ends at the first zero byte. With no zero byte, all 64 bytes are
				// decoded.
				for( ; len < version.Length; ++len)
				{
					if(version[len] == 0x00)
						break;
				}

				char[] chars = new char[Encoding.ASCII.GetCharCount(version, 0, len)];
				Encoding.ASCII.GetChars(version, 0, len, chars, 0);
				firmwareVersion = new string(chars);
			}
			else
			{
				// The string is null on failure. Start stores this straight into its field, but
				// only before throwing.
				firmwareVersion = null;
			}

			return retVal;
		}

		/// <summary>
		/// Queries for the module name on the RS-485 COM port.
		/// </summary>
		/// <param name="portNr">The port number of the RS-485 COM port.</param>
		/// <param name="address">RS-485 board address (0x01..0x0F).</param>
		/// <param name="moduleName">The buffer for the module name.</param>
		/// <returns>The result of the operation.</returns>
		private static AdamResult ADAMModuleName(int portNr, byte address, out string moduleName)
		{
			// Same 64-byte buffer and zero-terminated decoding as the firmware version.
			byte[] nameBuff = new byte[64];
			AdamResult retVal = ADAMModuleName((short)portNr, address, ref nameBuff[0]);
			if(AdamResult.ADAM_OK == retVal)
			{
				int len = 0;
				for( ; len < nameBuff.Length; ++len)
				{
					if(nameBuff[len] == 0x00)
						break;
				}

				char[] chars = new char[Encoding.ASCII.GetCharCount(nameBuff, 0, len)];
				Encoding.ASCII.GetChars(nameBuff, 0, len, chars, 0);
				moduleName = new string(chars);
			}
			else
			{
				moduleName = null;
			}

			return retVal;
		}

		/// <summary>
		/// Gets the watchdog value and timeout.
		/// </summary>
		/// <param name="portNr">The port number of the RS-485 COM port.</param>
		/// <param name="address">RS-485 board address (0x01..0x0F).</param>
		/// <param name="safetyPeriod">On exit it has the safety period of the ADAM module in ms.</param>
		/// <param name="safetyValue">On exit it has the safety state array (DOUTs).</param>
		/// <returns>The result of the operation.</returns>
		private static AdamResult ADAMReadSafetyValue(int portNr, byte address, ref short safetyPeriod, ref bool[] safetyValue)
		{
			// Needs at least 8 entries; otherwise it returns ADAM_FAILURE without calling the DLL.
			if(safetyValue.Length >= 8)
			{
				byte safetyOut = 0;

				AdamResult retVal = ADAMReadSafetyValue((short)portNr, address, ref safetyPeriod, ref safetyOut);
				if(AdamResult.ADAM_OK == retVal)
				{
					byte select = 0x01;
					for(int i = 0; i < 8; ++i)
					{
						// Bit i of the safety byte maps to output channel i.
						safetyValue[i] = (safetyOut & select) != 0;
						select <<= 1;
					}
				}

				return retVal;
			}
			else
			{
				return AdamResult.ADAM_FAILURE;
			}
		}

		/// <summary>
		/// Writes the safety value and period to the ADAM module.
		/// </summary>
		/// <param name="portNr">The port number of the RS-485 COM port.</param>
		/// <param name="address">RS-485 board address (0x01..0x0F).</param>
		/// <param name="safetyPeriod">The value of the timeout of the watchdog timer in ms (1..999).</param>
		/// <param name="safetyValue">The bitfield of the safety value.</param>
		/// <returns>The result of the operation.</returns>
		private static AdamResult ADAMWriteSafetyValue(int portNr, byte address, short safetyPeriod, bool[] safetyValue)
		{
			// Reads the first 8 entries. The SafetyState setter guarantees the stored array has
			// exactly 8.
			byte safetyOut = 0;
			for(int i = 0; i < 8; ++i)
			{
				if(safetyValue[i])
				{
					safetyOut |= (byte)(1 << i);
				}
			}

			// Per the native declaration, an all-false state with a zero period turns the watchdog
			// off.
			return ADAMWriteSafetyValue((short)portNr, address, safetyPeriod, safetyOut);
		}

		/// <summary>
		/// Gets the safety flag from the ADAM module: if it is false the save mode was entered.
		/// </summary>
		/// <param name="portNr">The port number of the RS-485 COM port.</param>
		/// <param name="address">RS-485 board address (0x01..0x0F).</param>
		/// <param name="safetyFlag">On exit it has the safety flag.</param>
		/// <returns>The result of the operation.</returns>
		private static AdamResult ADAMReadSafetyFlag(int portNr, byte address, ref bool safetyFlag)
		{
			byte safetyOut = 0;
			safetyFlag = false;

			AdamResult retVal = ADAMReadSafetyFlag((short)portNr, address, ref safetyOut);
			if(AdamResult.ADAM_OK == retVal)
			{
				// Any non-zero byte from the module counts as true.
				safetyFlag =  (safetyOut != 0);
			}

			return retVal;
		}

		/// <summary>True while the communication with the ADAM module is running.</summary>
		public bool CommStarted
		{
			get
			{
				return _bCommStarted;
			}
		}

		/// <summary>The nr of the RS-485 COM port; it can be changed only while the communication is not running.</summary>
		public int Port
		{
			get
			{
				return _iPort;
			}
			set
			{
				// Every native call uses this port, so changing it mid-session would address a
				// port that was never set up.
				if(_bCommStarted)
				{
					throw new IOManagerException("Port property: cannot change it when the communication is running.");
				}
				_iPort = value;
			}
		}

		/// <summary>The name of the connected ADAM module (empty while the communication is not running).</summary>
		public string ModuleName
		{
			get
			{
				// The name is only captured by Start, so it is reported only while running.
				if(_bCommStarted)
				{
					return _moduleName;
				}
				return "";
			}
		}

		/// <summary>RS-485 board address; it can be changed only while the communication is not running.</summary>
		public byte ModuleAddress
		{
			get
			{
				return _moduleAddress;
			}
			set
			{
				// The address is fixed while running because Start validated the module at this
				// address.
				if(_bCommStarted)
				{
					throw new IOManagerException("ModuleAddress property: cannot change it when the communication is running.");
				}
				_moduleAddress = value;
			}
		}

		/// <summary>The timeout for serial communication in ms; it can be changed only while the communication is not running.</summary>
		public short CommTimeout
		{
			get
			{
				return _commTimeout;
			}
			set
			{
				// The timeout is only applied when Start opens the port.
				if(_bCommStarted)
				{
					throw new IOManagerException("CommTimeout property: cannot change it when the communication is running.");
				}
				_commTimeout = value;
			}
		}

		/// <summary>The firmware version of the connected ADAM module (empty while the communication is not running).</summary>
		public string FirmwareVersion
		{
			get
			{
				if(_bCommStarted)
				{
					return _firmwareVersion;
				}
				return "";
			}
		}

		/// <summary>The current state of the digital inputs, read from the ADAM module.</summary>
		public bool[] DigInChannelState
		{
			get
			{
				if(_bCommStarted)
				{
					// Each read refreshes both cached arrays from the module. The returned array
					// is the cached one, not a copy.
					AdamResult retVal = ADAMGetDigitalChannels(_iPort, _moduleAddress, ref _digINChannelState, ref _digOUTChannelState);
					if(retVal != AdamResult.ADAM_OK)
					{
						throw new IOManagerException("DigInChannelState property: cannot read from the ADAM module.");
					}
					return _digINChannelState;
				}
				throw new IOManagerException("DigInChannelState property: cannot read it when the communication is not running.");
			}
		}

		/// <summary>The current state of the digital outputs of the ADAM module.</summary>
		public bool[] DigOutChannelState
		{
			get
			{
				if(_bCommStarted)
				{
					// Reads inputs and outputs together, same as DigInChannelState.
					AdamResult retVal = ADAMGetDigitalChannels(_iPort, _moduleAddress, ref _digINChannelState, ref _digOUTChannelState);
					if(retVal != AdamResult.ADAM_OK)
					{
						throw new IOManagerException("DigOutChannelState property: cannot read from the ADAM module.");
					}
					return _digOUTChannelState;
				}
				throw new IOManagerException("DigOutChannelState property: cannot read it when the communication is not running.");
			}
			set
			{
				if(_bCommStarted)
				{
					// Exactly 8 entries are required, one per channel.
					if(value.Length != _IOChannels)
					{
						throw new IOManagerException("DigOutChannelState property: the digital outputs array does not have " + _IOChannels.ToString() + " items.");
					}
					// The new array is cached before the write. If the write fails, the cache
					// holds values the module did not receive.
					_digOUTChannelState = value;
					AdamResult retVal = ADAMDigitalDataOut(_iPort, _moduleAddress, _digOUTChannelState);
					if(retVal != AdamResult.ADAM_OK)
					{
						throw new IOManagerException("DigOutChannelState property: cannot write to the ADAM module.");
					}
				}
				else
				{
					throw new IOManagerException("DigOutChannelState property: cannot change it when the communication is not running.");
				}
			}
		}

		/// <summary>The state of the digital outputs when the watchdog expires; it can be changed only while the communication is not running.</summary>
		public bool[] SafetyState
		{
			get
			{
				return _safetyState;
			}
			set
			{
				// The safety state is sent only in Start and End, so changing it while running
				// would have no effect on the module.
				if(_bCommStarted)
				{
					throw new IOManagerException("SafetyState property: cannot change it when the communication is running.");
				}
				// Exactly 8 entries are required, one per output channel.
				if(value.Length != _IOChannels)
				{
					throw new IOManagerException("SafetyState property: the safety state array does not have " + _IOChannels.ToString() + " items.");
				}
				_safetyState = value;
			}
		}

		/// <summary>The watchdog period in ms (0..999); it can be changed only while the communication is not running.</summary>
		public short SafetyPeriod
		{
			get
			{
				return _safetyPeriod;
			}
			set
			{
				if(_bCommStarted)
				{
					throw new IOManagerException("SafetyPeriod property: cannot change it when the communication is running.");
				}
				// The module watchdog accepts 0..999 ms.
				if(value < 0 || value > 999)
				{
					throw new IOManagerException("SafetyPeriod property: invalid safety period.");
				}
				_safetyPeriod = value;
			}
		}

		/// <summary>The safety flag read from the ADAM module.</summary>
		public bool SafetyFlag
		{
			get
			{
				if(_bCommStarted)
				{
					// Reads the flag live from the module on every access.
					bool safetyFlag = false;
					AdamResult retVal = ADAMReadSafetyFlag(_iPort, _moduleAddress, ref safetyFlag);
					if(retVal != AdamResult.ADAM_OK)
					{
						throw new IOManagerException("SafetyFlag property: cannot read from the ADAM module.");
					}
					return safetyFlag;
				}
				throw new IOManagerException("SafetyFlag property: cannot read it when the communication is not running.");
			}
		}

		private string _moduleName = "";
		/// <summary>
		/// Defaults: address 1, 80 ms timeout, and a 60 ms watchdog period. The safety state starts
		/// as all outputs off.
		/// </summary>
		private byte _moduleAddress = 1;
		private short _commTimeout = 80;
		private string _firmwareVersion = "";
		private bool[] _digINChannelState = new bool[_IOChannels];
		private bool[] _digOUTChannelState = new bool[_IOChannels];
		private bool[] _safetyState = new bool[_IOChannels];
		private short _safetyPeriod = 60;

		/// <summary>
		/// Creates the manager for the ADAM module on the given RS-485 COM port.
		/// </summary>
		/// <param name="connectionPort">The nr of the RS-485 COM port.</param>
		public IOManager(int connectionPort)
		{
			_iPort = connectionPort;

			ushort majorVersion = 0;
			ushort minorVersion = 0;
			// The version is queried first so an unusable DLL is rejected before any port is
			// touched.
			GetADAMLibraryVersion(ref majorVersion, ref minorVersion);
			if(majorVersion < 1)
			{
				throw new IOManagerException("IOManager.IOManager: bad version of the ADAMAPI.DLL library.");
			}

			// Only ports 1..80 are accepted.
			if(_iPort < MIN_PORT_NR || _iPort > MAX_PORT_NR)
			{
				throw new IOManagerException("IOManager.IOManager: invalid port number supplied.");
			}
		}

		/// <summary>
		/// Opens the COM port, checks the ADAM module and stores the safety parameters.
		/// </summary>
		public void Start()
		{
			// Calling Start again while running does nothing.
			if(!_bCommStarted)
			{
				// The port is always opened at the minimum baud rate of 9600.
				AdamResult retVal = SetupADAMCom(_iPort, MIN_BAUD_RATE, _commTimeout);
				if(retVal != AdamResult.ADAM_OK)
				{
					throw new IOManagerException("Start: cannot open COM" + _iPort.ToString() + ".");
				}

				retVal = ADAMDevicePresent(_iPort, _moduleAddress);
				if(retVal != AdamResult.ADAM_OK)
				{
					// After the port is open, every failing step resets it, so a failed Start
					// never leaves the port held.
					ResetADAMCom(_iPort);
					throw new IOManagerException("Start: cannot detect any ADAM module at RS-485 address " + _moduleAddress.ToString() + ".");
				}

				retVal = ADAMModuleName(_iPort, _moduleAddress, out _moduleName);
				if(retVal != AdamResult.ADAM_OK)
				{
					ResetADAMCom(_iPort);
					throw new IOManagerException("Start: cannot read the name of the ADAM module.");
				}

				// Only an ADAM-4055 is accepted; any other module aborts the start.
				if(_moduleName != _expectedModuleName)
				{
					ResetADAMCom(_iPort);
					throw new IOManagerException("Start: wrong ADAM-" + _moduleName + " module detected (expected ADAM-4055).");
				}

				retVal = ADAMFirmwareVersion(_iPort, _moduleAddress, out _firmwareVersion);
				if(retVal != AdamResult.ADAM_OK)
				{
					ResetADAMCom(_iPort);
					throw new IOManagerException("Start: cannot read the firmware version in the ADAM module.");
				}

				// Outputs are driven to the safety state before the watchdog is armed. The module
				// therefore starts from the same state it falls back to.
				retVal = ADAMDigitalDataOut(_iPort, _moduleAddress, _safetyState);
				if(retVal != AdamResult.ADAM_OK)
				{
					ResetADAMCom(_iPort);
					throw new IOManagerException("Start: cannot set the digital output channels to the safety state.");
				}

				retVal = ADAMWriteSafetyValue(_iPort, _moduleAddress, _safetyPeriod, _safetyState);
				if(retVal != AdamResult.ADAM_OK)
				{
					ResetADAMCom(_iPort);
					throw new IOManagerException("Start: cannot store the safety parameters to the ADAM module.");
				}

				bool safetyFlag = false;
				// The safety flag must be readable for Start to succeed.
				retVal = ADAMReadSafetyFlag(_iPort, _moduleAddress, ref safetyFlag);
				if(retVal != AdamResult.ADAM_OK)
				{
					ResetADAMCom(_iPort);
					throw new IOManagerException("Start: cannot read the safety flag from the ADAM module.");
				}

				// The flag is set only after every step has succeeded.
				_bCommStarted = true;
			}
		}

		/// <summary>
		/// Sets the digital outputs to the safety state and closes the COM port.
		/// </summary>
		public void End()
		{
			if(_bCommStarted)
			{
				// The port is reset and the flag cleared even if the write fails, so the instance
				// can be started again. The exception is raised afterwards.
				AdamResult retVal = ADAMDigitalDataOut(_iPort, _moduleAddress, _safetyState);
				ResetADAMCom(_iPort);
				_bCommStarted = false;

				if(retVal != AdamResult.ADAM_OK)
				{
					throw new IOManagerException("End: cannot set the digital output channels to the safety state.");
				}
			}
		}

		/// <summary>Result codes of the ADAMAPI.DLL functions.</summary>
		private enum AdamResult : short
		{
			ADAM_OK = 0,
			ADAM_FAILURE = 1,
			ADAM_NO_CONNECTION = 2,
			ADAM_ERROR_ANSWER = 3,
			ADAM_PORT_NOT_AVAILABLE = 30,
			ADAM_SETUP = 31,
			ADAM_NOT_SETUP = 32,
		}
	}
}
