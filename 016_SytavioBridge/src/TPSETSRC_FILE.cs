namespace Sytavio.Bridge
{
    /// <summary>
    /// Class to generate the Flash Runner TPSETSRC FILE (Set Data to Program) command.
    /// </summary>
    public class TPSETSRC_FILE : Command
    {
        private FR_Command _command = FR_Command.TPSETSRC;
        private FR_KeyWord _const = FR_KeyWord.FILE;
        private string _fileName;

        /// <summary>
        /// Flash Runner command.
        /// </summary>
        public FR_Command Command
        {
            get { return _command; }
            set { _command = value; }
        }

        /// <summary>
        /// Flash Runner FILE keyword.
        /// </summary>
        public FR_KeyWord Const
        {
            get { return _const; }
            set { _const = value; }
        }

        /// <summary>
        /// Flash Runner file name.
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        /// <summary>
        /// The file name is stored as passed, with no check for null or empty.
        /// </summary>
        public TPSETSRC_FILE(string filename)
        {
            _fileName = filename;
        }
    }
}
