namespace Sytavio.Bridge.Protocols
{
    /// <summary>
    /// Result of a protocol operation. OK is 0 and marks success; every other value is an error.
    /// The remaining members take implicit sequential values, so inserting a member in the middle
    /// shifts all the numbers after it. Add new members only at the end if these values are ever
    /// stored or compared as integers.
    /// </summary>
    public enum ProtocolResult
    {
        /// <summary>
        /// Operation successfull
        /// </summary>
        OK = 0,

        /// <summary>
        /// General Not Available Error
        /// </summary>
        COM_NOT_AVAILABLE,

        /// <summary>
        /// General open error
        /// </summary>
        OPEN_ERROR,

        /// <summary>
        /// General close error
        /// </summary>
        CLOSE_ERROR,

        /// <summary>
        /// Bad Parameter Error
        /// </summary>
        BAD_PARAM_ERROR,

        /// <summary>
        /// General read error
        /// </summary>
        READ_ERROR,

        /// <summary>
        /// General write error
        /// </summary>
        WRITE_ERROR,

        /// <summary>
        /// The programmer reported and error.
        /// </summary>
        COMMAND_ERROR,

        /// <summary>
        /// The programmer could not parse another command.
        /// This should not occur, unless you are using a bugged .SCF/.590 file.
        /// </summary>
        COMMAND_NOT_SUPPORTED_ERROR,

        /// <summary>
        /// This error is not used by BeeProt!
        /// </summary>
        COMMAND_NOT_PERFORMED_ERROR,

        /// <summary>
        /// An error occured while enabling or disbling the remote control
        /// of the programmer.
        /// </summary>
        REM_CTRL_ERROR,

        /// <summary>
        /// Entering programming mode failed.
        /// </summary>
        START_PROGR_ERROR,

        /// <summary>
        /// Setting the BSL speed failed.
        /// </summary>
        SET_SPEED_ERROR,

        /// <summary>
        /// A microcontroller reset failed.
        /// </summary>
        RESET_ERROR,

        /// <summary>
        /// The mass erase command failed.
        /// </summary>
        MASS_ERASE_ERROR,

        /// <summary>
        /// The page erase command failed.
        /// </summary>
        PAGE_ERASE_ERROR,

        /// <summary>
        /// The target microcontroller didn't respond.
        /// </summary>
        NO_CONNECT_ERROR,

        /// <summary>
        /// The data verification failed.
        /// </summary>
        VERIFY_ERROR,

        /// <summary>
        /// An invalid response has been sent by the BSL bootloader, e.g. responses
        /// to read data commands.
        /// </summary>
        CHECKSUM_ERROR,

        /// <summary>
        /// An error occured while executing a command on the MCU.
        /// </summary>
        REMOTE_ROUTINE_EXECUTION_ERROR,

        /// <summary>
        /// Invalid operation
        /// </summary>
        INVALID_OPERATION,

        /// <summary>
        /// Communication has not been initialized.
        /// </summary>
        COMMUNICATION_NOT_INITIALIZED,

        /// <summary>
        /// Programmer not initialized
        /// </summary>
        PROGRAMMER_NOT_INITIALIZED
    }
}
