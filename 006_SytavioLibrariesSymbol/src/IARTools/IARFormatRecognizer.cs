/*
 * Recognizes IAR symbol files by their text layout and supplies the parser and walker for them.
 * The protected check reads the inherited fileText field. FileTypeRecognizer stores the detected
 * type into WorkingFormat before returning this recognizer.
 */
using System.Collections.Generic;
using Sytavio.Libraries.Symbol.Common;

namespace Sytavio.Libraries.Symbol.IARTools
{
    /// <summary>
    /// Format recognizer for IAR format
    /// </summary>
    public class IARFormatRecognizer : FormatRecognizer
    {
        public override SymbolFileType WorkingFormat
        {
            get
            {
                return type;
            }
            set
            {
                // Values other than IAR are ignored, leaving the stored type unchanged.
                if (SymbolFileType.IAR.Equals(value))
                {
                    type = value;
                }
            }
        }

        public override IList<SymbolFileType> SupportedFormats()
        {
            List<SymbolFileType> list = new List<SymbolFileType>();
            list.Add(SymbolFileType.IAR);
            return list;
        }

        public override IParser GetParser(SymbolFileType type)
        {
            // The type argument is not checked.
            return new IARSharpParser();
        }

        public override IWalker GetWalker(SymbolFileType type)
        {
            if (SupportedFormats().Contains(type))
            {
                IARSharpWalker w = new IARSharpWalker();
                w.WorkingFormat = type;
                return w;
            }
            else
            {
                // Unsupported types yield null, not an exception.
                return null;
            }
        }

        protected override SymbolFileType GetFileType()
        {
            // Text shorter than 10 characters cannot hold both a BEGIN line and an END line.
            if (fileText.Length < 10)
            {
                return SymbolFileType.Unknown;
            }
            if (!fileText.Substring(0, 5).Equals("BEGIN") )
            {
                return SymbolFileType.Unknown;
            }
            if (!( fileText[5] == '\n' || ( fileText[5] == '\r' && fileText[6] == '\n' ) ) )
            {
                return SymbolFileType.Unknown;
            }
            // The search starts at Length-6. Example: "BEGIN\nA\nEND\n" has length 12, so the
            // search starts at 6 and finds END at 8.
            int lastEndIndex = fileText.IndexOf("END", fileText.Length - 1 - 5);
            if (lastEndIndex == -1)
            {
                return SymbolFileType.Unknown;
            }
            if (!fileText.Substring(lastEndIndex, "END".Length).Equals("END"))
            {
                return SymbolFileType.Unknown;
            }

            // END must be followed by one line break: in the example 8+3 = 11 = Length-1, so that
            // character must be '\n'; one position earlier it must be "\r\n".
            if (lastEndIndex + "END".Length -1 +1 == fileText.Length-1)
            {
                if (fileText[lastEndIndex + "END".Length -1 +1] != '\n')
                {
                    return SymbolFileType.Unknown;
                }
            }
            else if (lastEndIndex + "END".Length - 1 + 2 == fileText.Length - 1)
            {
                if (!(fileText[lastEndIndex + "END".Length - 1 + 1] == '\r' && fileText[lastEndIndex + "END".Length - 1 + 2] == '\n'))
                {
                    return SymbolFileType.Unknown;
                }
            }
            else
            {
                return SymbolFileType.Unknown;
            }
            // END must start its own line (index 7 in the example).
            if (fileText[lastEndIndex-1] != '\n' )
            {
                return SymbolFileType.Unknown;
            }
            return SymbolFileType.IAR;
        }
    }
}
