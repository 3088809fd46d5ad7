using System;
using Sytavio.Bridge.Utilities;

using Sytavio.MIT.Utilities;

namespace Sytavio.Bridge.Protocols
{
	/// <summary>
	/// Abstract base class common to all communication protocol implementations.
	/// </summary>
	/// <remarks>
	/// <para>It defines the common interface to the communications protocol framework.</para>
	/// <para>An abstract protocol encapsulates a unidirectional communications channel, as illustrated below:</para>
	/// <code>
	/// +--------------------------------------------------+          +-------------+
	/// |                +-----------------+               |          |             |
	/// | PC software    | Protocol        | +-----------+ |          |    Target   |
	/// | **SENDER**     | encapsulation   | | Transport | |          |  electronic |
	/// | environment    |   +--------+    | |           | |          |    board    |
	/// |    +--------+  |   | Frame  |    | |           | |          | environment |
	/// |    |        |  |   | +----+ |    | |           | |          |             |
	/// |    |        |  | > | |    | | >  | |           | | - - - >  |      +------+
	/// |    |        |  |   | |    | |    | |           | |          |      |      |
	/// |    |        |  |   | +----+ |    | |           | |          |      |      |
	/// |    |   App  >  >>  |        |    | |           | |          |      | App  |
	/// |    |  code  |  |   | +----+ |    | |           | |          |      | code |
	/// |    |        |  < << |        | << | |           | | < - - -  |      |      |
	/// |    |        |  |   | | or | |    | |           | |          |      |      |
	/// |    |        |  |   | | Ack| |    | |           | |          |      +------+
	/// |    |        |  | < | |    | | <  | |           | |          |             |
	/// |    |        |  |   | +----+ |    | |           | |          +-------------+
	/// |    +--------+  |   +--------+    | |           |              HW            
	/// |                |  Protocol       | |           |
	/// |                |  implementation | |           |
	/// |                +-----------------+ +-----------+
	/// +--------------------------------------------------+
	/// |                                                  |
	/// |           PC software environment                |
	/// |                                                  |
	/// +--------------------------------------------------+
	/// </code>
	/// <para>Sending a Frame means:</para>
	/// <list type="number">
	///		<item>
	///			<term>data encapsulation</term>
	///			<description>
	///			A Frame is built starting from a Command and from the application data.
	///			</description>
	///		</item>
	///		<item>
	///			<term>physical transfer</term>
	///			<description>a Frame is sent through a communication channel.</description>
	///		</item>
	///		<item>
	///			<term>receipt notification</term>
	///			<description>After sending a frame, the sender will receive a Ack frame.</description>
	///		</item>
	/// </list>
	/// <para>A Frame is sent from the PC software sending application to the target electronic board. Hence, an echellon is a 
	/// data communicatin switch, that is, a device that transforms commands application code into protocol Frames sent
	/// on a communication (data transfer) channel. The echellon can be either in sender or receiver state (transmit or receive Frames).
	/// The actual Frame send and receive operations are executed at the transport level.</para> 
	/// <para>For example, in surface programming, the behaviours are the following:</para>
	/// <list type="number">
	///		<item>
	///			<term>Sender</term>
	///			<description>host side: the PC sending the update data</description>
	///		</item>
	///		<item>
	///			<term>Receiver</term>
	///			<description>target electronic board</description>
	///		</item>
	///		<item>
	///			<term>Commands</term>
	///			<description>
	///			<para>Commands sent to the target by the PC application. For example:</para>
	///			<list>
	///				<item>AtmelAT89S53.CMD_READ_SIGN_BYTE</item>
	///				<item>AtmelAT89S53.CMD_READ_SECURITY_BYTE</item>
	///				<item>AtmelAT89S53.CMD_CHIP_ERASE</item>
	///				<item>AtmelAT89S53.CMD_PROGRAM_CODE_MEMORY</item>
	///			</list>
	///			</description>
	///		</item>
	///		<item>
	///			<term>Acknowledge</term>
	///			<description>The frame transmitted back by the echellon to the sender.</description>
	///		</item>
	/// </list>
	/// <para>A class inheriting from AbstractProtocol class must override the abstract methods in order to define the actual 
	/// behaviour of the selected protocol.</para>
	/// </remarks>
	public abstract class AbstractProtocol
	{
		// progress report
		private const int PROGR_DISPLAY_GRANULARITY = 5;	// display progress info approx. every 5% done

		/// <summary>
		/// Retry count available to derived protocols.
		/// </summary>
		protected const int ATTEMPTS = 4;

		// display progressbar variables
		private string m_ProgressDescription;
		/// <summary>
		/// Last percentage step reported, always a multiple of PROGR_DISPLAY_GRANULARITY, or 0
		/// after a reset.
		/// </summary>
		private int m_PercentShown;

		/// <summary>
		/// The physical port number on which the communications channel is opened. 
		/// </summary>
		protected Int16 m_i16PortNr;									
		/// <summary>
		///  Actual communication speed. 
		/// </summary>
		protected UInt32 m_ui32BaudRate;
		/// <summary>
		/// Communicaton transaction timeout. 
		/// </summary>
		protected UInt32 m_ui32Timeout;

		/// <summary>
		/// The textual description of the memory area being programmed.
		/// </summary>
		public virtual string ProgressDescription
		{
		    // Read when each progress event is built, so setting it before a pass labels all
		    // events of that pass.
		    get { return m_ProgressDescription; }
		    set { m_ProgressDescription = value; }
		}

		/// <summary>Gets the physical port number on which the communications channel is opened.</summary>
		/// <returns>The physical port number on which the communications channel is opened.</returns>
		public virtual Int16 Port
		{
			// Read-only here. Only derived protocols set m_i16PortNr.
			get { return m_i16PortNr; }
		}

		/// <summary>
		/// Same unit as m_ui32Timeout. The getter and setter only store the value, so any effect on
		/// a port that is already open depends on the derived protocol.
		/// </summary>
		public virtual uint TimeoutMs
		{
			get { return m_ui32Timeout; }
			set { m_ui32Timeout = value; }
		}

		/// <summary>
		/// Subscribes without ever unsubscribing, so the translator keeps a reference to this
		/// protocol. Registering the same translator twice raises each event twice.
		/// </summary>
		public virtual void RegisterEventTranslator(IProgrammingEventTranslator translator)
		{
			translator.ProtocolStatusEvent += translator_ProtocolStatusEvent;
		}

		/// <summary>
		/// Protocol ProtocolStatus event. Raised with progress, communication speed, start and stop address.
		/// </summary>
		public virtual event ProtocolStatusEventHandler ProtocolStatus;

		/// <summary>
		/// Gets the actual clock time.
		/// </summary>
		/// <returns>Number of milliseconds elapsed from January 1st.</returns>
		public static int GetMillisecondCount()
		{
			// Ticks are 100 ns units, so dividing by 10000 gives milliseconds since 1 January of
			// year 1, not of the current year. The cast to int wraps around, so only differences
			// between two nearby calls are meaningful, and even those break when the value wraps.
			return (int)(DateTime.Now.Ticks/10000);
		}

		/// <summary>
		/// Test the communication port.
		/// </summary>
		/// <returns>
		/// Returns an error code.
		/// </returns>
		public abstract ProtocolResult TestPort();
		/// <summary>
		/// Opens the communications with the echellon.
		/// </summary>
		/// <remarks>The given port is initialized for communication with the target board. The default operation
		/// is to force the echellon to the <c>Transmitted frame state</c>. </remarks>
		/// <returns>Operation result.</returns>
		public abstract ProtocolResult Open();
		/// <summary>
		/// Closes communication with the echellon.
		/// </summary>
		/// <remarks>The given port is released by the specific protocol implementation. The echellon should have already been reset to its initial state.</remarks>
		/// <returns>Operation result.</returns>
		public abstract ProtocolResult Close();
		
		/// <summary>
		/// Gets the address endiannes as used by all this board's operations taking an address as parameter. 
		/// </summary>
		/// <returns>Endiannes value or <c>null</c> if address is not an operation input parameter.</returns>
		public abstract Endiannes? GetAddressEndiannes();

		/// <summary>
		/// Converts a protocol result code into a textual description.
		/// </summary>
		/// <param name="Code">The error code.</param>
		/// <returns>A textual description of the given error result.</returns>
		public static string GetErrorString(ProtocolResult Code)
		{
			// Each listed ProtocolResult needs its own case here. A member added to the enum
			// without a case falls into the default message.
			switch (Code)
			{
                case ProtocolResult.OK:
					return "Operation successfully executed.";
                case ProtocolResult.COM_NOT_AVAILABLE:
					return "Communications port not available.";
                case ProtocolResult.OPEN_ERROR:
					return "Cannot open the communications port.";
                case ProtocolResult.CLOSE_ERROR:
					return "Cannot close the communications port.";
                case ProtocolResult.BAD_PARAM_ERROR:
					return "Internal error: bad parameter value.";
				case ProtocolResult.READ_ERROR:
					return "Error reading memory from the electronic board.";
				case ProtocolResult.WRITE_ERROR:
					return "Error programming the electronic board.";
				case ProtocolResult.COMMAND_ERROR:
					return "Command error.";
				case ProtocolResult.COMMAND_NOT_SUPPORTED_ERROR:
					return "Command not supported error.";
				case ProtocolResult.COMMAND_NOT_PERFORMED_ERROR:
					return "Command not performed error.";
				case ProtocolResult.REM_CTRL_ERROR:
					return "Error setting the electronic board in remote control.";
				case ProtocolResult.START_PROGR_ERROR:
					return "Error starting the electronic board in page programming mode.";
				case ProtocolResult.SET_SPEED_ERROR:
					return "Error changing the communication speed.";
				case ProtocolResult.RESET_ERROR:
					return "Cannot reset the electronic board.";
				case ProtocolResult.MASS_ERASE_ERROR:
					return "Cannot mass erase the electronic board.";
				case ProtocolResult.PAGE_ERASE_ERROR:
					return "Page erase error.";
				case ProtocolResult.NO_CONNECT_ERROR:
					return "Cannot connect to the electronic board.";
				case ProtocolResult.VERIFY_ERROR:
					return "Error verifying the result of the board programming procedure.";
                case ProtocolResult.CHECKSUM_ERROR:
					return "Checksum error detected in the programmed board.";
				case ProtocolResult.REMOTE_ROUTINE_EXECUTION_ERROR:
					return "Error executing a routine in the firmware of the electronic board.";
				case ProtocolResult.INVALID_OPERATION:
					return "Internal error: invalid operation.";
				case ProtocolResult.COMMUNICATION_NOT_INITIALIZED:
					return "Communication with programming device not initialized.";
				case ProtocolResult.PROGRAMMER_NOT_INITIALIZED:
					return "Programming device not initialized.";
				default:
					// Unknown codes show their numeric value, cast to Int16, so the message can
					// still be traced to an enum member.
					return "Unknown communication protocol error: "+((Int16)Code).ToString()+".";
			}
		}

        /// <summary>
        /// Throttles progress events to steps of PROGR_DISPLAY_GRANULARITY percent. m_PercentShown
        /// keeps the last reported step, so ResetDisplayProgress must be called before a new pass,
        /// or the low percentages of the next area are swallowed.
        /// </summary>
        protected void DisplayProgress(UInt32 iLocationsCounter, UInt32 iTotalLocations, UInt32 iStartAddr, UInt32 iEndAddr, UInt32 iCurrAddr)
        {
		    // A zero iTotalLocations gives a float division by zero. The result then becomes NaN
		    // or infinity before the cast to int, so the percentage is not meaningful in that
		    // case.
		    int iPercentDone = (int) (100.0*((float) iLocationsCounter/(float) iTotalLocations));

            // if done, always call event
		    if (iPercentDone!=0 && iPercentDone!=100)
			    if (iPercentDone-m_PercentShown<PROGR_DISPLAY_GRANULARITY) return;
			
		    // event should be send to each granularity
		    m_PercentShown=iPercentDone-iPercentDone%PROGR_DISPLAY_GRANULARITY;
		
		    // The reported percentage is the rounded-down step, not the exact value. Example: at
		    // 37% with 30 last shown, 37-30=7 >= 5, so 35 is stored and sent. Addresses and baud
		    // rate are cast to int, so values above Int32.MaxValue come out negative.
		    OnProtocolStatus(new ProtocolEventArgs(ProgressDescription, m_PercentShown, (int)iStartAddr, (int)iEndAddr, (int)iCurrAddr, (int)m_ui32BaudRate));
        }

        /// <summary>
        /// Same throttling as DisplayProgress, for callers that already know the percentage. Both
        /// methods share m_PercentShown, so mixing them within one pass affects each other's steps.
        /// </summary>
        protected void DisplayProgressPercentage(int iPercentDone, UInt32 iStartAddr, UInt32 iEndAddr, UInt32 iCurrAddr)
        {
            // if done, always call event
            if (iPercentDone!=0 && iPercentDone!=100)
                if (iPercentDone-m_PercentShown<PROGR_DISPLAY_GRANULARITY) return;
			
            // event should be send to each granularity
            m_PercentShown=iPercentDone-iPercentDone%PROGR_DISPLAY_GRANULARITY;
		
            OnProtocolStatus(new ProtocolEventArgs(ProgressDescription, m_PercentShown, (int)iStartAddr, (int)iEndAddr, (int)iCurrAddr, (int)m_ui32BaudRate));
        }

        /// <summary>
        /// Call before starting a new memory area. Otherwise a smaller percentage than the previous
        /// pass gives a negative difference and is never reported, except at exactly 0 and 100.
        /// </summary>
        protected void ResetDisplayProgress()
        {
            m_PercentShown=0;
        }

        protected virtual void OnProtocolStatus(ProtocolEventArgs e)
        {
            // The null check lets the event be raised safely when no handler is subscribed.
            if (ProtocolStatus != null)
                ProtocolStatus(this, e);
        }
        /// <summary>
        /// Class constructor.
        /// </summary>
		protected AbstractProtocol()
		{
		}

        /// <summary>
        /// Forwards translator events through OnProtocolStatus, so derived overrides and
        /// ProtocolStatus subscribers see them exactly like locally generated progress. No
        /// throttling is applied to these.
        /// </summary>
        void translator_ProtocolStatusEvent(object sender, ProtocolEventArgs e)
        {
            OnProtocolStatus(e);
        }

		public delegate void ProtocolStatusEventHandler(object sender, ProtocolEventArgs e);
	}
}
