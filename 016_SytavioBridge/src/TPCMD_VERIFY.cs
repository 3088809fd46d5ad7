using System;

namespace Sytavio.Bridge
{
    /// <summary>
    /// Class to generate the Flash Runner TPCMD VERIFY (Verify) command.
    /// </summary>
    public class TPCMD_VERIFY : Command
    {
        private FR_Command _command = FR_Command.TPCMD;
        private FR_ProgrammingCommand _progCommand = FR_ProgrammingCommand.VERIFY;
        private MemType _memoryType;
        private ReadType _readType;
        private string _src_offset;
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
        /// Flashrunner programming command.
        /// </summary>
        public FR_ProgrammingCommand ProgCommand
        {
            get { return _progCommand; }
            set { _progCommand = value; }
        }

        /// <summary>
        /// Flash Runner memory type.
        /// </summary>
        public MemType MType
        {
            get { return _memoryType; }
            set { _memoryType = value; }
        }

        /// <summary>
        /// Flash Runner read type.
        /// </summary>
        public ReadType RType
        {
            get { return _readType; }
            set { _readType = value; }
        }

        /// <summary>
        /// Flash Runner source offset.
        /// </summary>
        public string Src_offset
        {
            get { return _src_offset; }
            set { _src_offset = value; }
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
        /// Unlike blank check and trim, this command takes its offset, address and length as
        /// ready-made strings. The caller must supply them in the format the command expects,
        /// because none of them is reformatted here.
        /// </summary>
        public TPCMD_VERIFY(MemType memType, ReadType read_Type, String srcOffset, String tgtStartAddress, String Len)
        {
            _memoryType = memType;
            _readType = read_Type;
            _src_offset = srcOffset;
            _tgt_startAddress = tgtStartAddress;
            _len = Len;
        }
    }
}
