/*
 * Defines the target-control commands for the FlashRunner: device selection, parameter setting,
 * programming start and end, and mass erase. Each class holds its command word and arguments as
 * properties, which Command.ToString joins with spaces. Arguments left at NOT_DEFINED are omitted,
 * and a null argument writes NULL and ends the line.
 */
using System;

namespace Sytavio.Bridge
{
    /// <summary>
    /// Serializes the command word followed by the manufacturer, device and algorithm values.
    /// </summary>
    public class TCSETDEV : Command
    {
        private FR_Command _command = FR_Command.TCSETDEV;
        public FR_Command Command
        {
            get { return _command; }
            set { _command = value; }
        }

        private Manufacturer _manufacturer;
        public Manufacturer Manufacturer
        {
            get { return _manufacturer; }
            set { _manufacturer = value; }
        }

        private Utilities.Device _device;
        public Utilities.Device Device
        {
            get { return _device; }
            set { _device = value; }
        }

        private FR_Algorithm _algorithm;
        public FR_Algorithm Algorithm
        {
            get { return _algorithm; }
            set { _algorithm = value; }
        }

        public TCSETDEV(Manufacturer manufacturer, Utilities.Device device, FR_Algorithm algorithm)
        {
            _manufacturer = manufacturer;
            _device = device;
            _algorithm = algorithm;
        }
    }

    public class TCSETPAR : Command
    {
        private FR_Command _command = FR_Command.TCSETPAR;
        public FR_Command Command
        {
            get { return _command; }
            set { _command = value; }
        }

        /// <summary>
        /// The NOT_DEFINED defaults are skipped by ToString, so a TCSETPAR built without a keyword
        /// writes only the name and value.
        /// </summary>
        private FR_ParName _parName = FR_ParName.NOT_DEFINED;
        public FR_ParName ParName
        {
            get { return _parName; }
            set { _parName = value; }
        }

        private FR_KeyWord _keyWord = FR_KeyWord.NOT_DEFINED;
        public FR_KeyWord KeyWord
        {
            get { return _keyWord; }
            set { _keyWord = value; }
        }

        private string _parValue;
        public string ParValue
        {
            get { return _parValue; }
            set { _parValue = value; }
        }

        public TCSETPAR(FR_ParName parName, object parValue)
        {
            _parName = parName;

			switch(parName)
			{
				// The value text must parse as an FR_CMode name, or Enum.Parse throws. NOT_DEFINED
				// gives a null value, which serializes as NULL.
				case FR_ParName.CMODE:
					FR_CMode cmode = (FR_CMode)Enum.Parse(typeof(FR_CMode), parValue.ToString());
					_parValue = cmode != FR_CMode.NOT_DEFINED ? parValue.ToString() : null;
					break;
				case FR_ParName.BDM_ENTRY_MODE:
					// Works the same way as CMODE but checks against BDMMode.
					var mode = (BDMMode)Enum.Parse(typeof(BDMMode), parValue.ToString());
					_parValue = mode != BDMMode.NOT_DEFINED ? parValue.ToString() : null;
					break;
				default:
					// A null value stays null and serializes as NULL.
					_parValue = parValue != null ? parValue.ToString() : null;
					break;
			}
			
        }

        public TCSETPAR(FR_ParName parName, FR_KeyWord keyWord, object parValue)
        {
            _parName = parName;
            _keyWord = keyWord;

            switch (keyWord)
            {
                case FR_KeyWord.CONST:
                    // For example, "A1B2" becomes " $A1 $B2".
                    _parValue = parValue != null ? IDCodeFormatting(parValue.ToString()) : null;
                    break;

                case FR_KeyWord.SRC:
                    // The value is written as "$" plus eight hex digits. For example, 4096 gives
                    // "$00001000".
                    _parValue = parValue != null ? string.Format(@"${0}",Convert.ToInt32(parValue).ToString("X8")) : null;
                    break;

                // FILE and any other keyword leave the value null, so ToString writes NULL after
                // the keyword.
                case FR_KeyWord.FILE:
                default:
                    break;
            }
        }
    }

    public class TPSTART : Command
    {
        private FR_Command _command = FR_Command.TPSTART;
        public FR_Command Command
        {
            get { return _command; }
            set { _command = value; }
        }

        public TPSTART() { }
    }

    /// <summary>
    /// SendCommandToFlashRunner skips this type when recording LastCommandSent.
    /// </summary>
    public class TPEND : Command
    {
        private FR_Command _command = FR_Command.TPEND;
        public FR_Command Command
        {
            get { return _command; }
            set { _command = value; }
        }

        public TPEND() { }
    }

    /// <summary>
    /// Serializes as the TPCMD word, then MASSERASE, then the memory type.
    /// </summary>
    public class TPCMD_MASSERASE : Command
    {        
        private FR_Command _command = FR_Command.TPCMD;
        public FR_Command Command
        {
            get { return _command; }
            set { _command = value; }
        }

        private FR_ProgrammingCommand _progCommand = FR_ProgrammingCommand.MASSERASE;
        public FR_ProgrammingCommand ProgCommand
        {
            get { return _progCommand; }
            set { _progCommand = value; }
        }
        
        private MemType _memoryType;
        public MemType MemoryType
        {
            get { return _memoryType; }
            set { _memoryType = value; }
        }

        public TPCMD_MASSERASE(MemType memType)
        {
            _memoryType = memType;
        }
    }
}
