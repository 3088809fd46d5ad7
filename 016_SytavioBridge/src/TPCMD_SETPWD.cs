using System;

namespace Sytavio.Bridge
{
    /// <summary>
    /// Class to generate the Flash Runner TPCMD SETPWD (Set Device Security) command.
    /// </summary>
    public class TPCMD_SETPWD : Command
    {
        private FR_Command _command = FR_Command.TPCMD;
        private FR_ProgrammingCommand _progCommand;
        private FR_KeyWord _keyWord;
        private string _securityByte;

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
        /// Flash runner unsecure keyword.
        /// </summary>
        public FR_KeyWord KeyWord
        {
            get { return _keyWord; }
            set { _keyWord = value; }
        }

        /// <summary>
        /// Flash Runner security bytes.
        /// </summary>
        public string SecurityByte
        {
            get { return _securityByte; }
            set { _securityByte = value; }
        }

        /// <summary>
        /// The program command field has no default and the constructor never sets it, so it keeps
        /// the enum's zero value unless the caller assigns it.
        /// </summary>
        public TPCMD_SETPWD(FR_KeyWord keyWord, String securityByte)
        {
            _keyWord = keyWord;
            // The security bytes are stored after passing through IDCodeFormatting, not as the
            // caller gave them.
            _securityByte = IDCodeFormatting(securityByte);
        }
    }
}
