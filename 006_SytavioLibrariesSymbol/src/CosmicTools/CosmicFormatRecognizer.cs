/*
 * Identifies Cosmic listing variants by searching the text in fileText, supplied by the
 * FormatRecognizer base, and returns the Cosmic parser and walker. The walker is returned only for
 * formats listed in SupportedFormats.
 */
using System;
using System.Collections.Generic;
using Sytavio.Libraries.Symbol.Common;
using System.Collections;
using Sytavio.Libraries.Symbol.IARTools;

namespace Sytavio.Libraries.Symbol.CosmicTools
{
    public class CosmicFormatRecognizer : FormatRecognizer
    {
        #region IFormatRecognizer Members

        public override SymbolFileType WorkingFormat
        {
            get { return this.type; }
            set
            {
                // Any value other than the four Cosmic formats is ignored, and the previous format
                // stays.
                if (value.Equals(SymbolFileType.CosmicOld) ||
                   value.Equals(SymbolFileType.CosmicNew) ||
                   value.Equals(SymbolFileType.CosmicThai) ||
                   value.Equals(SymbolFileType.CosmicNewExtended))
                    this.type = value;
            }
        }

        /// <summary>
        /// CosmicThai is not listed, so GetWalker returns null for it even though GetFileType can
        /// report it.
        /// </summary>
        public override IList<SymbolFileType> SupportedFormats()
        {
            List<SymbolFileType> availableFormats = new List<SymbolFileType>();
            availableFormats.Add(SymbolFileType.CosmicOld);
            availableFormats.Add(SymbolFileType.CosmicNew);
            availableFormats.Add(SymbolFileType.CosmicNewExtended);
            return availableFormats;
        }

        public override IParser GetParser(SymbolFileType type)
        {
            // The type argument is not consulted; every call returns a new CosmicSharpParser.
            return new CosmicSharpParser();
        }

        public override IWalker GetWalker(SymbolFileType type)
        {
            if (SupportedFormats().Contains(type))
            {
                CosmicSharpWalker walker = new CosmicSharpWalker();
                walker.WorkingFormat = type;
                return walker;
            }
            else
                return null;
        }

        #endregion

        /// <summary>
        /// Returns true if some occurrence of data is at offset 0 or follows a '\n'. For "x\nC
        /// source file", the first hit is at 2 and fileText[1] is '\n', so the result is true. A
        /// missing string leaves index at -1, which gives false.
        /// </summary>
        private bool LineStartsWithIndexOf(string data)
        {
            int index = fileText.IndexOf(data);
            while (index > 0)
            {
                if (fileText[index - 1].Equals('\n'))
                    return true;

                index = fileText.IndexOf(data, index + data.Length);
            }

            return (index == 0);
        }

        protected override SymbolFileType GetFileType()
        {

            // If any line starts with "C source file", the "source file" branch is never tried, so
            // such a file containing braces gives Unknown.
            if (LineStartsWithIndexOf("C source file"))
            {
                if ((fileText.IndexOf('{') == -1) && (fileText.IndexOf('}') == -1))
                    return SymbolFileType.CosmicOld;
            }
            else if (LineStartsWithIndexOf("source file"))
            {
                if ((fileText.IndexOf('{') == -1) && (fileText.IndexOf('}') == -1))
                    return SymbolFileType.CosmicNew;
                // Matches when "() lines" appears, an indented auto or tab-indented argument is
                // present, and neither "]@0x" nor "[]" appears.
                if ((fileText.IndexOf("() lines") != -1) &&
                   ((fileText.IndexOf("    auto ") != -1) ||
                   (fileText.IndexOf("\targument ") != -1) ||
                   (fileText.IndexOf("\tauto ") != -1)) &&
                   (fileText.IndexOf("]@0x") == -1) &&
                   (fileText.IndexOf("[]") == -1))
                    return SymbolFileType.CosmicNewExtended;
                // "() line" also matches "() lines"; the "]@0x" and "[]" tests keep this case
                // apart from the previous one.
                if ((fileText.IndexOf("() line") != -1) &&
                    (fileText.IndexOf("]@0x") != -1) &&
                    (fileText.IndexOf("[]") != -1) &&
                    (fileText.IndexOf("auto ") == -1))
                    return SymbolFileType.CosmicThai;
            }

            return SymbolFileType.Unknown;
        }


    }
}
