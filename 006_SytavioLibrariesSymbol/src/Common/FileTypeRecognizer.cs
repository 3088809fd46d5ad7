using System.Collections.Generic;
using Sytavio.Libraries.Symbol.Common;
using System;
using System.IO;

namespace Sytavio.Libraries.Symbol.Common
{
    /// <summary>
    /// Helper class that chain up a bunch of form recognizer
    /// </summary>
    public class FileTypeRecognizer
    {
        /// <summary>
        /// Recognizers are tried in the order they were added, and the first one that reports a
        /// known type wins, so when formats overlap, registration order decides which one is
        /// chosen.
        /// </summary>
        List<IFormatRecognizer> recognizers = new List<IFormatRecognizer>();
        List<SymbolFileType> supports = new List<SymbolFileType>();

        /// <summary>
        /// Adds the Recognizer to our known Recongnizer
        /// </summary>
        /// <param name="recognizer"></param>
        public void AddRecognizer( IFormatRecognizer recognizer )
        {
            recognizers.Add(recognizer);
            // Supported types are appended without removing duplicates; a type added twice only
            // affects IsSupported through Contains, which still returns true.
            supports.AddRange(recognizer.SupportedFormats());
        }

        /// <summary>
        /// Tells if the type being passed is a known SymbolFileType
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool IsSupported(SymbolFileType type)
        {
            return supports.Contains(type);
        }

        /// <summary>
        /// Gets a file in string form and tells me what recognizer it needs
        /// </summary>
        /// <param name="fileData"></param>
        /// <returns></returns>
        public IFormatRecognizer CheckForFileType(string fileData)
        {
            foreach (IFormatRecognizer r in recognizers)
            {
                SymbolFileType fileType = r.GetFileType(fileData);
                if (!fileType.Equals(SymbolFileType.Unknown))
                {
                    // The chosen recognizer is a shared instance, and setting its working format
                    // here changes its state for every caller that holds it.
                    r.WorkingFormat = fileType;
                    return r;
                }
            }
            // no recognizers for this file, return 
            FormatRecognizer unknown = new FormatRecognizer();
            unknown.WorkingFormat = SymbolFileType.Unknown;
            return unknown;
        }

        /// <summary>
        /// Gets a filestream and figures what recognizer it needs
        /// </summary>
        /// <param name="fileStream"></param>
        /// <returns></returns>
        public IFormatRecognizer CheckForFileType(Stream fileStream)
        {
            // Every recognizer reads the same stream, so whether each one sees the data from the
            // start depends on how GetFileType handles the stream position.
            foreach (IFormatRecognizer r in recognizers)
            {
                SymbolFileType fileType = r.GetFileType(fileStream);
                if (!fileType.Equals(SymbolFileType.Unknown))
                {
                    r.WorkingFormat = fileType;
                    return r;
                }
            }
            // no recognizers for this file, return 
            FormatRecognizer unknown = new FormatRecognizer();
            unknown.WorkingFormat = SymbolFileType.Unknown;
            return unknown;
        }

        /// <summary>
        /// Gets a file in bytearray form and figures what recognizer it needs
        /// </summary>
        /// <param name="fileArray"></param>
        /// <returns></returns>
        public IFormatRecognizer CheckForFileType(byte[] fileArray)
        {
            foreach (IFormatRecognizer r in recognizers)
            {
                SymbolFileType fileType = r.GetFileType(fileArray);
                if (!fileType.Equals(SymbolFileType.Unknown))
                {
                    r.WorkingFormat = fileType;
                    return r;
                }
            }
            // no recognizers for this file, return 
            FormatRecognizer unknown = new FormatRecognizer();
            unknown.WorkingFormat = SymbolFileType.Unknown;
            return unknown;
        }
    }

    /// <summary>
    /// Report on how the parser went trough and what it contains
    /// </summary>
    public class ParserReport
    {
        /// <summary>
        /// Abstract Syntax Tree
        /// </summary>
        public Antlr.Runtime.Tree.CommonTree Ast
        {
            get;
            set;
        }

        /// <summary>
        /// Token stream for this ast
        /// </summary>
        public Antlr.Runtime.CommonTokenStream TokenStream
        {
            get;
            set;
        }

        /// <summary>
        /// All the recognitions exceptions
        /// </summary>
        public List<Antlr.Runtime.RecognitionException> Errors
        {
            get;
            set;
        }

        /// <summary>
        /// All the unrecoverable exception encountered by the parser.
        /// </summary>
        public Exception UnexpectedException
        {
            get;
            set;
        }

        /// <summary>
        /// Something has to be pacthed?
        /// </summary>
        public object Tag
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true only if this parsing ran trough smoothly
        /// </summary>
        public bool IsParsingOK
        {
            get
            {
                // Only an unexpected exception counts as failure here; recognition errors stored
                // in Errors still leave this true, even though they may have produced error nodes
                // in the Ast.
                return UnexpectedException == null;
            }
        }
    }

}
