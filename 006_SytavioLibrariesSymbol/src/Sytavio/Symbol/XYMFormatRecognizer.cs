using System;
using System.Collections.Generic;
using Sytavio.Libraries.Symbol.Common;
using Sytavio.Libraries.Symbol.XYM;

namespace Sytavio.Symbol
{
    /// <summary>
    /// recognize and return the suitable procecssing classes.
    /// </summary>
    public class XYMFormatRecognizer : FormatRecognizer
    {
        /// <summary>
        /// Values other than XYM are silently ignored, so the format stays at its previous value.
        /// </summary>
        public override SymbolFileType WorkingFormat
        {
            get { return base.WorkingFormat; }
            set

            {
                
                if (value.Equals(SymbolFileType.XYM))
                {
                    type = value;
                }
            }
        }

        /// <summary>
        /// return all the supported file type.
        /// </summary>
        /// <returns>the file type supported.</returns>
        public override IList<SymbolFileType> SupportedFormats()
        {
            List<SymbolFileType> list = new List<SymbolFileType>();
            list.Add(SymbolFileType.XYM);
            return list;
        }

        /// <summary>
        /// create a specific Parser based on the file type.
        /// </summary>
        /// <param name="type">file type to create the parser for.</param>
        /// <returns>
        /// parser specific for dealing with the given file type.
        /// </returns>
        public override IParser GetParser(SymbolFileType type)
        {
            // Always returns an XYM parser whatever the type, while GetWalker returns null for any
            // format that is not supported.
            return new XYMParser();
        }

        /// <summary>
        /// create a specific walker based on the file type.
        /// </summary>
        /// <param name="type">file type to create the walker for.</param>
        /// <returns>
        /// walker specific for dealing with the given file type.
        /// </returns>
        public override IWalker GetWalker(SymbolFileType type)
        {
            if (SupportedFormats().Contains(type))
            {
                XYMWalker walker = new XYMWalker();
                walker.WorkingFormat = type;
                return walker;
            }
            return null;
        }

        /// <summary>
        /// retreive a line from a text given an offset.
        /// </summary>
        /// <param name="startIndex">the starting offset of the line to retreive</param>
        /// <param name="nextLine">the starting offset of the line following the one retreived or -1 if the retreived line is the last one.</param>
        /// <returns>a string holding the retreived line.</returns>
        private string GetLineFrom(int startIndex, out int nextLine)
        {
            // With no '\n' after the start, an empty string comes back, so a single-line file
            // without a trailing newline never passes the declaration check.
            int eolIndex = fileText.IndexOf('\n', startIndex);
            if (eolIndex == -1)
            {
                nextLine = -1;
                return string.Empty;
            }
            nextLine = eolIndex + 1;
            // A '\r' before the '\n' is dropped, so both CRLF and LF line endings give the same
            // line text.
            if (eolIndex > 0 && fileText[eolIndex - 1] == '\r')
            {
                eolIndex--;
            }
            return fileText.Substring(startIndex, eolIndex - startIndex);
        }

        /// <summary>
        /// Decide the most probable variant based on the structure of the loaded input file.
        /// </summary>
        /// <returns>the variant if recognised, Unknown otherwise.</returns>
        protected override SymbolFileType GetFileType()
        {
            // 0: <XYMDocument MDLFormatVersion="6" Endianness="LittleEndian">
            // 0 :
            // 1: <FundamentalTypeSizeCollection>
            // 2: </FundamentalTypeSizeCollection>
            // 3: <SourceFileCollection>
            // 4: </SourceFileCollection>
            // 5: <UserTypeCollection>
            // 6: </UserTypeCollection>
            // 7: <InstanceGroupCollection>
            // 8: </InstanceGroupCollection>
            // 9: <Metadata Version="1">
            //10:   <XmlMetadata>
            //11:       <XmlMetadataItemCollection>
            //12:       </XmlMetadataItemCollection>
            //13:   </XmlMetadata>
            // N:   
            //-4: </Metadata>
            //-3:
            //-2: </XYMDocument>
            //-1:
            //minimum 461

            if (fileText.Length < 461)
            {
                return SymbolFileType.Unknown;
            }

            int startIndex = 0;
            int endIndex = fileText.Length - 1;
            int nextLine = -1;

            // detect the xml declaration
            int index1 = fileText.IndexOf( "<?xml" );
            if (index1 == -1)
            {
                return SymbolFileType.Unknown;
            }
            string xmlLine1 = GetLineFrom(index1, out nextLine);
            if (string.IsNullOrEmpty(xmlLine1))
            {
                return SymbolFileType.Unknown;
            }
            if (!xmlLine1.EndsWith("?>"))
            {
                return SymbolFileType.Unknown;
            }
            // The document element must start after the declaration line, so the text has to go on
            // past it.
            if (nextLine == -1 || nextLine >= endIndex)
            {
                return SymbolFileType.Unknown;
            }
            startIndex = nextLine;

            index1 = fileText.IndexOf("<XYMDocument", startIndex);
            if (index1 == -1)
            {
                return SymbolFileType.Unknown;
            }
            startIndex = index1 + "<XYMDocument".Length;
            index1 = fileText.IndexOf("</XYMDocument>", startIndex);
            if (index1 == -1)
            {
                return SymbolFileType.Unknown;
            }
            endIndex = index1;

            // These searches all start just after "<XYMDocument". They check only that each tag is
            // present, not its order or that it lies before the closing tag; the endIndex values
            // are stored but never used to limit the search.
            index1 = fileText.IndexOf("<FundamentalTypeSizeCollection", startIndex);
            if (index1 == -1)
            {
                return SymbolFileType.Unknown;
            }
            index1 = fileText.IndexOf("<SourceFileCollection", startIndex);
            if (index1 == -1)
            {
                return SymbolFileType.Unknown;
            }
            index1 = fileText.IndexOf("<UserTypeCollection", startIndex);
            if (index1 == -1)
            {
                return SymbolFileType.Unknown;
            }
            index1 = fileText.IndexOf("<InstanceGroupCollection", startIndex);
            if (index1 == -1)
            {
                return SymbolFileType.Unknown;
            }

            index1 = fileText.IndexOf("<Metadata", startIndex);
            if (index1 == -1)
            {
                return SymbolFileType.Unknown;
            }
            startIndex = index1 + "<Metadata".Length;
            index1 = fileText.IndexOf("</Metadata>", startIndex);
            if (index1 == -1)
            {
                return SymbolFileType.Unknown;
            }
            endIndex = index1;
            index1 = fileText.IndexOf("<XmlMetadata", startIndex);
            if (index1 == -1)
            {
                return SymbolFileType.Unknown;
            }
            startIndex = index1 + "<XmlMetadata".Length;
            index1 = fileText.IndexOf("</XmlMetadata>", startIndex);
            if (index1 == -1)
            {
                return SymbolFileType.Unknown;
            }
            endIndex = index1;
            index1 = fileText.IndexOf("<XmlMetadataItemCollection", startIndex);
            if (index1 == -1)
            {
                return SymbolFileType.Unknown;
            }
            return SymbolFileType.XYM;
        }
    }
}
