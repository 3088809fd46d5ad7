namespace Sytavio.Bridge
{
    /// <summary>
    /// Class to generate the Flash Runner TPCMD READ (Read device register) command.
    /// </summary>
    public class TPCMD_READ : Command
    {

        private FR_Command _command = FR_Command.TPCMD;
        private FR_ProgrammingCommand _progCommand = FR_ProgrammingCommand.READ;
        private Registry _registry;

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
        /// Flash Runner register.
        /// </summary>
        public Registry Reg
        {
            get { return _registry; }
            set { _registry = value; }
        }

        /// <summary>
        /// The register is stored without any check.
        /// </summary>
        public TPCMD_READ(Registry reg)
        {
            _registry = reg;
        }
    }
}
