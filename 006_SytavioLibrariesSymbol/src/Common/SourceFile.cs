/*
 * Records a source file name together with the line and character position where its identifier
 * appeared, and exposes the name as the ID so files can be keyed in an ItemsTable.
 */
namespace Sytavio.Libraries.Symbol.Common
{
    /// <summary>
    /// Class object for DIE node source file information
    /// They are die nodes referenced /n file(1) srcfilename
    /// </summary>
    public  class SourceFile : iItem
    {
        private string _filename;
        public string ID { 
            get { return _filename; } 
            set{_filename = value;} 
        }

        private int _fileIDPosInLine;
        private int _fileIDLine;
        public int Line { get { return _fileIDLine;} set {_fileIDLine = value;} }
        public int CharPos { get { return _fileIDPosInLine; } set{_fileIDPosInLine = value;} }

        public SourceFile()
        {
            _filename = string.Empty;
            // Here -1 marks an unknown position, unlike the int.MinValue sentinel that Function
            // and Variable use.
            _fileIDPosInLine = -1;
            _fileIDLine = -1;
        }

        public SourceFile(string filename, int fileIdLine, int fileIdPosInLine)
        {
            this._filename = filename;
            this._fileIDPosInLine = fileIdPosInLine;
            this._fileIDLine = fileIdLine;
        }

        public override string ToString()
        {
            // Falls back to the type name when no file name is set.
            return string.IsNullOrEmpty(this ._filename) ? base.ToString() : this ._filename;
        }

    }
}
