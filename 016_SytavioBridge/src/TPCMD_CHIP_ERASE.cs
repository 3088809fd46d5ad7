namespace Sytavio.Bridge
{
    /// <summary>
    /// Class to generate the Flash Runner TPCMD CHIP_ERASE (Chip erase) command.
    /// </summary>
    public class TPCMD_CHIP_ERASE : Command
    {
        private FR_Command _command = FR_Command.TPCMD;
        private FR_ProgrammingCommand _progCommand = FR_ProgrammingCommand.CHIP_ERASE;

        /// <summary>
        /// Flash Runner command.
        /// </summary>
        public FR_Command Command
        {
            get { return _command; }
            set { _command = value; }
        }

        /// <summary>
        /// Flash Runner programming command.
        /// </summary>
        public FR_ProgrammingCommand ProgCommand
        {
            get { return _progCommand; }
            set { _progCommand = value; }
        }

        /// <summary>
        /// Everything the command needs is fixed by the field initializers, so the constructor
        /// takes no arguments.
        /// </summary>
        public TPCMD_CHIP_ERASE()
        {
        }
    }
}
