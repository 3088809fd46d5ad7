/*
 * Declares the contracts of a three-step pipeline. A recognizer picks a SymbolFileType from a file
 * name, stream or byte array and hands out a parser and a walker. The parser's Go turns the input
 * into a ParserReport, which the walker's Walk turns into a WalkerReport.
 */
using System.Collections.Generic;

using Sytavio.Libraries.Symbol.Common;
using System.IO;
using Sytavio.Libraries.Symbol.CosmicTools;
using Sytavio.Libraries.Symbol.IARTools;

#region Using Directives

using System.IO;

#endregion

namespace Sytavio.Libraries.Symbol.Common
{
    public interface IFormatRecognizer
    {
        SymbolFileType GetFileType(string fileName);
        SymbolFileType GetFileType(Stream fileStream);
        SymbolFileType GetFileType(byte[] fileStream);
		
		/// <summary>
		/// The formats listed here need not cover every value GetFileType can return.
		/// </summary>
		IList<SymbolFileType> SupportedFormats();
		
		IParser GetParser(SymbolFileType type);
		IParser GetParser();
		IWalker GetWalker(SymbolFileType type);
		IWalker GetWalker();

		SymbolFileType WorkingFormat { get; set; }
    }

	public interface IParser
	{
		#region Methods

		ParserReport Go(string filename);

		ParserReport Go(byte[] fileArray);

		ParserReport Go(Stream fileStream);

		#endregion
	}

	public interface IWalker
	{
		#region Methods

		WalkerReport Walk(ParserReport report);

		#endregion

		#region Properties

		SymbolFileType WorkingFormat { get; }

		#endregion
	}
}
