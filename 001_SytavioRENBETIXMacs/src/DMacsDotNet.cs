namespace Sytavio.RENBETIX.Macs
	{
	#region Type definitions

	/// <summary>
	/// Enumeration of diag library general result
	/// </summary>
	public enum GeneralResult : ushort
	{
		/// <summary>
		/// program can proceed as planned
		/// </summary>
		DMACS_OK,

		/// <summary>
		/// operation could not be completed.  to find out what went wrong call GetLastDiagError()
		/// </summary>
		DMACS_FAILURE,

		/// <summary>
		/// operation was not performed
		/// </summary>
		DMACS_NOT_PERFORMED,

		/// <summary>
		/// there are not enough resources to accommodate the request
		/// </summary>
		DMACS_INSUFFICIENT_RESOURCES,

		/// <summary>
		/// tried to open channel that is already open
		/// </summary>
		DMACS_CHANNEL_ALREADY_OPEN,

		/// <summary>
		/// tried to close channel that is already closed
		/// </summary>
		DMACS_CHANNEL_ALREADY_CLOSE,

		/// <summary>
		/// specified channel is closed
		/// </summary>
		DMACS_CHANNEL_CLOSE,

		/// <summary>
		/// specified channel could not be opened
		/// </summary>
		DMACS_CHANNEL_ERROR,

		/// <summary>
		/// the selected channel ( com port ) can not be used at this moment
		/// </summary>
		DMACS_CHANNEL_NOT_AVAILABLE,

		/// <summary>
		/// call parameters where not valid
		/// </summary>
		DMACS_INVALID_PARAMETERS,

		/// <summary>
		/// collision sensor indicated carrier on Rx line
		/// </summary>
		DMACS_SEND_CARRIER_ON,

		/// <summary>
		/// collision
		/// </summary>
		DMACS_SEND_COLLISION,

		/// <summary>
		/// ACK error
		/// </summary>
		DMACS_SEND_ACK_ERROR,

		/// <summary>
		/// time out was expired when sending. The collision timer
		/// expired while sending the message ( and the device probably
		/// did not receive the message )
		/// </summary>
		DMACS_SEND_TIMEOUT_EXPIRED_CHECK_COLLISION,

		/// <summary>
		/// the collision timer has not expired, but the acknowledge timer
		/// has expired so the device probably did not receive the message
		/// </summary>
		DMACS_SEND_TIMEOUT_EXPIRED_CHECK_ACK,

		/// <summary>
		/// calling Receive() in a receiving state
		/// </summary>
		DMACS_MESSAGE_RECEIVING,

		/// <summary>
		/// no message received
		/// </summary>
		DMACS_NO_MESSAGE_RECEIVED,

		/// <summary>
		/// The device didn't start sending data in time
		/// </summary>
		DMACS_MESSAGE_TIMEOUT,

		/// <summary>
		/// the received message is unrealistically long
		/// </summary>
		DMACS_MESSAGE_BAD_LENGTH,

		/// <summary>
		/// received message has invalid checksum
		/// </summary>
		DMACS_MESSAGE_BAD_CHECKSUM,

		/// <summary>
		/// the call to GetDiagMessage() failed
		/// </summary>
		DMACS_GET_MESSAGE_ERROR,

		/// <summary>
		/// a message has been received
		/// </summary>
		DMACS_MESSAGE_RECEIVED,

		/// <summary>
		/// no connection to PC card (usb adapter card)
		/// </summary>
		DMACS_NO_CONNECTION,

		/// <summary>
		/// connection to PC card lost
		/// </summary>
		DMACS_CONNECTION_ERROR,

		/// <summary>
		/// A connection is up at the moment
		/// </summary>
		DMACS_CONNECTION_OK,

		/// <summary>
		/// the channel was opened during setup
		/// </summary>
		DMACS_SETUP_CHANNEL_OPEN,

		/// <summary>
		/// the channel was closed during setup
		/// </summary>
		DMACS_SETUP_CHANNEL_CLOSE,

		/// <summary>
		/// SetupDiagLib() hasn't been completed
		/// </summary>
		DMACS_NOT_SETUP,

		/// <summary>
		/// couldn't load ftd2xx dll file
		/// </summary>
		DMACS_FTD2XX_DLL_NOT_FOUND,

		/// <summary>
		/// couldn't find driver
		/// </summary>
		DMACS_DRIVER_NOT_FOUND,


		// the dlls queue system results.
		// queue refers to the plug in and pull out rx message queue
		//-----------------------------------------------------------

		/// <summary>
		/// request was answered
		/// </summary>
		DMACS_QUEUE_RECEIVED,

		/// <summary>
		/// request was answered, but the queue is empty
		/// </summary>
		DMACS_QUEUE_EMPTY,

		/// <summary>
		/// request was answered, but the queue is full and a message has been lost
		/// </summary>
		DMACS_QUEUE_OVERRUN,

		/// <summary>
		/// internal software error in buffering system
		/// </summary>
		DMACS_QUEUE_ERROR,

		/// <summary>
		/// set baud rate is not supported
		/// </summary>
		DMACS_INVALID_BAUD_RATE
	}

	/// <summary>
	/// Enumeration of rx messages in the plug in and pull out queue
	/// </summary>
	public enum RxParallelQueueItemState : int
	{
		/// <summary>
		/// plug in slot is not used
		/// </summary>
		RC_UNUSED_ELEMENT = 0,

		/// <summary>
		/// recieved a correct message
		/// </summary>
		RC_RX_MSG_REC = 1,

		/// <summary>
		/// recieved a correct message
		/// </summary>
		RC_RX_MSG_RIGHT,

		/// <summary>
		/// recieved a message with a bad char
		/// </summary>
		RC_RX_BAD_CHAR,

		/// <summary>
		/// recieved a bad len message
		/// </summary>
		RC_RX_BAD_LENGTH,

		/// <summary>
		/// recieved a bad checksum message
		/// </summary>
		RC_RX_BAD_CHECKSUM,

		/// <summary>
		/// timed out waiting for a message
		/// </summary>
		RC_RX_MSG_TIMEOUT
	}
	#endregion
	}
