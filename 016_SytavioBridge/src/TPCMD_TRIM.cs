namespace Sytavio.Bridge
{
    /// <summary>
    /// Class to generate the Flash Runner TPCMD TRIM (Trimming of ICS clock) command.
    /// </summary>
    public class TPCMD_TRIM : Command
    {
        private FR_Command _command = FR_Command.TPCMD;
        private FR_ProgrammingCommand _progCommand = FR_ProgrammingCommand.TRIM;
        private string _frequency;
        private string _address;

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
        /// Flash Runner target frequency.
        /// </summary>
        public string Frequency
        {
            get { return _frequency; }
            set { _frequency = value; }
        }

        /// <summary>
        /// Flash Runner target address.
        /// </summary>
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        /// <summary>
        /// The values are set only when both the frequency and the address are given. If either is
        /// null, both fields stay null.
        /// </summary>
        public TPCMD_TRIM(uint? Frequency, uint? Address)
        {
            if (Frequency != null && Address != null)
            {
                // The frequency is kept as a decimal string.
                _frequency = Frequency.Value.ToString();
                // The address is formatted like the blank-check address: a dollar sign, then at
                // least four upper-case hex digits. For example, 0xFFAF becomes "$FFAF".
                _address = string.Format("${0}", Address.Value.ToString("X4"));
            }
        }
    }
}
