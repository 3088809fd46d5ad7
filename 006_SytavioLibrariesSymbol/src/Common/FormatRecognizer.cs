namespace Sytavio.Libraries.Symbol.Common
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    using System.IO;

    /// <summary>
    /// Base recognizer that loads the input text from a file name, a stream or a byte array.
    /// Derived classes supply the format check, the supported formats, the parser and the walker;
    /// here each of these returns Unknown, an empty list or null.
    /// </summary>
    public class FormatRecognizer : IFormatRecognizer
    {
        protected System.IO.Stream fileStream = null;
        protected byte[] fileArray = null;
        protected string fileName = string.Empty;
        protected string fileText = string.Empty;
        protected SymbolFileType type;

        #region IFormatRecognizer Members

        public virtual SymbolFileType WorkingFormat { get { return this.type; } set { this.type = value; } }

        /// <summary>
        /// create a specific Parser based on the file type.
        /// </summary>
        /// <param name="type">file type to create the parser for.</param>
        /// <returns>
        /// parser specific for dealing with the given file type.
        /// </returns>
        public virtual IParser GetParser(SymbolFileType type)
        {
            return null;
        }

        /// <summary>
        /// create a specific Parser based on the file type.
        /// </summary>
        /// <returns>
        /// parser specific for dealing with the given file type.
        /// </returns>
        public IParser GetParser()
        {
            return GetParser(this.type);
        }

        /// <summary>
        /// create a specific walker based on the file type.
        /// </summary>
        /// <param name="type">file type to create the walker for.</param>
        /// <returns>
        /// walker specific for dealing with the given file type.
        /// </returns>
        public virtual IWalker GetWalker(SymbolFileType type)
        {
            return null;
        }

        /// <summary>
        /// create a specific walker based on the file type.
        /// </summary>
        /// <returns>
        /// walker specific for dealing with the given file type.
        /// </returns>
        public IWalker GetWalker()
        {
            return GetWalker(this.type);
        }

        /// <summary>
        /// return all the supported file type.
        /// </summary>
        /// <returns>the file type supported.</returns>
        public virtual System.Collections.Generic.IList<SymbolFileType> SupportedFormats()
        {
            // The argument is only the starting capacity; the list has no items.
            return new List<SymbolFileType>(1);
        }

        /// <summary>
        /// return the type of file given its name.
        /// </summary>
        /// <param name="fileName">the name of the file to check its type.</param>
        /// <returns>the type of the file.</returns>
        public SymbolFileType GetFileType(string fileName)
        {
            // Each overload resets the other two sources so that only the given input is read. A
            // name that is empty or does not exist on disk yields Unknown.
            this.fileName = fileName;
            this.fileStream = null;
            this.fileArray = null;
            if (!GetFileText())
            {
                return SymbolFileType.Unknown;
            }
            return GetFileType();
        }

        /// <summary>
        /// return the type of file given its byte array.
        /// </summary>
        /// <param name="fileArray">the byte array of the file to check its type.</param>
        /// <returns>the type of the file.</returns>
        public SymbolFileType GetFileType(byte[] fileArray)
        {
            this.fileName = string.Empty;
            this.fileStream = null;
            this.fileArray = fileArray;

            if (!GetFileText())
            {
                return SymbolFileType.Unknown;
            }

            return GetFileType();
        }

        /// <summary>
        /// return the type of file given its Stream.
        /// </summary>
        /// <param name="fileStream">the stream of the file to check its type.</param>
        /// <returns>the type of the file.</returns>
        public SymbolFileType GetFileType(System.IO.Stream fileStream)
        {
            this.fileName = string.Empty;
            this.fileStream = fileStream;
            this.fileArray = null;
            if (!GetFileText())
            {
                return SymbolFileType.Unknown;
            }
            return GetFileType();
        }

        /// <summary>
        /// return the type of the file.
        /// </summary>
        /// <returns>the file type.</returns>
        protected virtual SymbolFileType GetFileType()
        {
            return SymbolFileType.Unknown;
        }

        /// <summary>
        /// converts and retreives the text from the input file.
        /// </summary>
        /// <returns>true if text retreived, false otherwise.</returns>
        protected bool GetFileText()
        {
            fileText = string.Empty;
            // Checked in order: an existing file name, then the stream, then the byte array. A
            // file is read with File.ReadAllText's own encoding detection, while the stream and
            // the array go through ASCIIEncoding, which maps bytes above 0x7F to '?'.
            if (!string.IsNullOrEmpty(this.fileName) && File.Exists(this.fileName))
            {
                fileText = File.ReadAllText(this.fileName);
            }
            else if (this.fileStream != null)
            {
                fileText = new String(
                                       (new ASCIIEncoding()).GetString(
                                                                                                             Tools.GetStreamBytes(this.fileStream)
                                                                                                                
                                                                                                            
                                                                                                      ).ToCharArray()
                                                                              );
            }
            else if (this.fileArray != null)
            {
                fileText = new String(
                                       (new ASCIIEncoding()).GetString(
                                                                                                             this.fileArray, 0,
                                                                                                             this.fileArray.Length
                                                                                                      ).ToCharArray()
                                       );
            }
            // Empty content counts as a failure, so an empty input is always reported as Unknown.
            if (string.IsNullOrEmpty(fileText))
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
