namespace Sytavio.Bridge
{
    /// <summary>
    /// Class to generate the Flash Runner TPCMD BLANKCHECK command.
    /// </summary>
    public class TPCMD_BLANKCHECK : Command
    {
        private FR_Command _command = FR_Command.TPCMD;
        private FR_ProgrammingCommand _progCommand = FR_ProgrammingCommand.BLANKCHECK;
        private MemType _memoryType;
        private string _tgt_startAddress;
        private string _len;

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
        /// Flash Runner memory type.
        /// </summary>
        public MemType MemoryType
        {
            get { return _memoryType; }
            set { _memoryType = value; }
        }

        /// <summary>
        /// Flash Runner target start address.
        /// </summary>
        public string Tgt_startAddress
        {
            get { return _tgt_startAddress; }
            set { _tgt_startAddress = value; }
        }

        /// <summary>
        /// Flash Runner program length.
        /// </summary>
        public string Len
        {
            get { return _len; }
            set { _len = value; }
        }

        /// <summary>
        /// Both values must be present or the command is left with no memory type, start address or
        /// length. A null for either one leaves all three fields at their defaults.
        /// </summary>
        public TPCMD_BLANKCHECK(MemType memType, uint? tgtStartAddress, uint? Len)
        {
            if (tgtStartAddress!=null && Len!=null)
            {
                _memoryType = memType;
                // The address is written as upper-case hex with a leading dollar sign and at least
                // four digits. For example, 0x1080 becomes "$1080" and 0x80 becomes "$0080".
                _tgt_startAddress = string.Format("${0}", tgtStartAddress.Value.ToString("X4"));
                // The length stays in decimal, unlike the address.
                _len = Len.Value.ToString();
            }
        }
    }
}
