/*
 * Defines the SD-card file commands. Each one is serialized by Command.ToString as its command
 * word followed by a backslash-rooted path built from an SDCardDirectory value.
 */
using System;

namespace Sytavio.Bridge
{
    public class FSRF : Command
    {
        private FR_Command _command = FR_Command.FSRF;
        public FR_Command Command
        {
            get { return _command; }
            set { _command = value; }
        }

        private String _path;
        public String Path
        {
            get { return _path; }
            set { _path = value; }
        }

        public FSRF(SDCardDirectory dir, string fileName)
        {
            // For example, SDCardDirectory.BINARIES and "x.frb" give the path \BINARIES\x.frb.
            _path = @"\" + dir.ToString() + @"\"+ fileName;
        }
    }

    public class FSLS : Command
    {
        private FR_Command _command = FR_Command.FSLS;
        public FR_Command Command
        {
            get { return _command; }
            set { _command = value; }
        }

        /// <summary>
        /// Has no path property, so it serializes to the command word alone.
        /// </summary>
        public FSLS() { }
    }

    public class FSCD : Command
    {
        private FR_Command _command = FR_Command.FSCD;
        public FR_Command Command
        {
            get { return _command; }
            set { _command = value; }
        }

        private String _path;
        public String Path
        {
            get { return _path; }
            set { _path = value; }
        }

        public FSCD(SDCardDirectory dir)
        {
            // An enum value of zero maps to the card root "\". Any other value becomes "\"
            // followed by the enum name.
            if (dir == 0)
                _path = @"\";
            else
                _path = @"\" + dir.ToString();
        }
    }
}
