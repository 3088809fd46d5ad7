using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Collections.Specialized;
using System.IO;
using System.Text.RegularExpressions;

using Sytavio.Libraries.Symbol.Common;
using Sytavio.Libraries.Symbol.CosmicTools;
using Sytavio.Libraries.Symbol.IARTools;
using Sytavio.XYMLibrary.Runtime;

namespace Sytavio.RENBETIX.Symbol.Interop
{
    /// <summary>
    /// API for interacting with the symbol library
    /// </summary>
    public sealed class SymbolAPI
    {
        /// <summary>
        /// The maximum number of symbol files that can be loaded in memory.
        /// </summary>
        public const int MAX_SYMBOL_FILES = 5;
        /// <summary>
        /// Address and property flags that no symbol has: the value of an address or flags not looked up yet.
        /// </summary>
        public const int SYM_INVALID_ADDRESS = -1;
        public const int SYM_INVALID_FLAGS = -1;
        /// <summary>
        /// The maximum number of possible dimensions of an array type
        /// </summary>
        public const int MAX_SYMBOL_ARRAY_DIM = 10;
        /// <summary>
        /// The maximum list length which is to be considered valid.
        /// </summary>
        public const int MAX_SYMBOL_LIST_LEN = 2000;
        /// <summary>
        /// The maximum fuield list length which is to be considered valid.
        /// </summary>
        public const int MAX_FIELD_LIST_LEN = 100;
        /// <summary>
        /// The maximum parameter list length which is to be considered valid.
        /// </summary>
        public const int MAX_FUNCTION_PARAMETERS = 10;
        /// <summary>
        /// The maximum symbol id length.
        /// </summary>
        public const int MAX_SYMBOL_ID_LEN = 80;
        /// <summary>
        /// The maximum symbol type length.
        /// </summary>
        public const int MAX_SYMBOL_TYPE_LEN = 100;
        /// <summary>
        /// The maximum symbol file index number.
        /// </summary>
        public const int MAX_SYMBOL_FILE_IDX = 4;
        /// <summary>
        /// A collection of the walker reports of the loaded ABS files.
        /// </summary>
        private static WalkerReport[] report = new WalkerReport[MAX_SYMBOL_FILES];
        /// <summary>
        /// Regex for valid global and function symbol name.
        /// </summary>
        private static Regex validSymbolName;
        /// <summary>
        /// Regex for valid IAR global and function symbol name.
        /// </summary>
        private static Regex validIARSymbolName;
        /// <summary>
        /// Regex for valid any symbol name including types.
        /// </summary>
        private static Regex validSymbolOrTypeName;
        /// <summary>
        /// Static constructor
        /// </summary>
        static SymbolAPI()
        {
            // Symbol name must not start with space or contain space.
            // Symbol name must start with "?" or "_" or alphabety
            // Symbol name can start with "?" or "_" or contain any of "?" or "_" or alphabety characters
            // Symbol name must end with "()" if it a function
            validSymbolName = new Regex(@"^[\?_a-z]\w+\(?\)?$", RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);

            // SymbolName can have all the requiremnts of validSymbolName 
            // SymbolName can also end with strings starting with ":" for IAR .udata subtype symbols
            // For example, variableName:DATA
            validIARSymbolName = new Regex(@"^[\?#_a-z][\w\s\?:]*$", RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);

            // SymbolName can have all the requiremnts of validSymbolName 
            // SymbolName can also contain white spacess and star
            // Either it can be like variableName or unsigned short int or unsigned* or unsigned short int*
            // DataType can also end with strings starting with ":" for IAR .udata subtype symbols
            // For example, variableName:DATA
            validSymbolOrTypeName = new Regex(@"^[\?_a-z][\w\s\*]+$", RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
        }

   
        /// <summary>
        /// Truncates a string to a desired length.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="limit">The limit.</param>
        /// <returns>The truncated string.</returns>
        private static string TruncateTo(string id, int limit)
        {
            // Only strings longer than the limit are shortened. Shorter or equal strings are
            // returned as they are.
            if (id.Length > limit)
            {
                return id.Substring(0, limit - 1);
            }
            else
            {
                return id;
            }
        }

        /// <summary>
        /// Determines whether a string is a valid symbol name.
        /// </summary>
        /// <param name="symbol">The symbol.</param>
        /// <returns>
        /// 	<c>true</c> if the specified symbol is valid; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsValidSymbolName(string symbol)
        {
            // Null or empty names never reach the regex and always fail.
            if (String.IsNullOrEmpty(symbol))
            {
                return false;
            }
            return validSymbolName.IsMatch(symbol);
        }
        /// <summary>
        /// Determines whether a string is a valid IAR symbol name.
        /// </summary>
        /// <param name="symbol">The symbol.</param>
        /// <returns>
        /// 	<c>true</c> if the specified string is valid IAR symbol name; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsValidIARSymbolName(string symbol)
        {
            if (String.IsNullOrEmpty(symbol))
            {
                return false;
            }
            return validIARSymbolName.IsMatch(symbol);
        }

        /// <summary>
        /// Converts the result value to SymbolResult enumeration.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        private static SymbolResult ResultConverter(SymbolFileType result)
        {
            switch (result)
            {
                // Old and new Cosmic formats report the same result. Only the extended Cosmic
                // format is reported separately.
                case SymbolFileType.XYM:
                    return SymbolResult.XYMFormat;
                case SymbolFileType.CosmicOld:
                case SymbolFileType.CosmicNew:
                    return SymbolResult.CosmicFormat;
                case SymbolFileType.CosmicNewExtended:
                    return SymbolResult.ExtendedCosmicFormat;
                case SymbolFileType.IAR:
                    return SymbolResult.IarFormat;
                case SymbolFileType.Unknown:
                default:
                    return SymbolResult.UnknownFormat;
            }
        }

        /// <summary>
        /// Checksum Fletcher 16
        /// </summary>
        /// <param name="dataword">The array of bytes to check sum</param>
        /// <returns></returns>
        private static ushort Fletcher16(byte[] dataword)
        {
            // Fletcher-16 over the significant bytes of a symbol file. Both running sums are kept
            // modulo 255, so they stay in 0..254.
            int c0, c1;     // Checksum words for sum1 and sum2
            int x, y;       // Computed checkum values

            c0 = 0;
            c1 = 0;

            byte[] bytes = new byte[dataword.Length + 2];
            dataword.CopyTo(bytes, 0);
            // A trailing pair of bytes is built into this copy, but the sums below read only the
            // caller's array.
            bytes[bytes.Length - 2] = 0x8A;
            bytes[bytes.Length - 1] = 0xB1;

            // Get significant bytes
            for (int i = 0; i < dataword.Length; i++)
            {
                // Carriage-return bytes (0x0D) are skipped, so a file that differs only by CR in
                // its line endings gets the same checksum.
                if (dataword[i] != 0x0D)
                {
                    c0 = (c0 + dataword[i]) % 255;
                    c1 = (c0 + c1) % 255;
                }
            }
            // Now subtract seach sum from 255
            x = (~((c0 + c1) % 255)) & 0xFF;
            y = (~((c0 + x) % 255)) & 0xFF;
            // The high byte holds y and the low byte holds x.
            return (ushort)((y << 8) | x);
        }
        /// <summary>
        /// Pareses and stores symbol data from array of bytes and stores the information in the input symbol file index
        /// </summary>
        /// <param name="symbolBuffer">The array of bytes.</param>
        /// <param name="ignoreCase">Value 1 to ignore cases while symbol search; 0 otherwise.</param>
        /// <param name="checksum">The checksum of data in array of byte.</param>
        /// <param name="needCheckSum">Determines whether to calculate the checksum of the array of bytes.</param>
        /// <param name="symbolFileIndex">The index of input symbol file.</param>
        /// <returns>The SymbolResult enumeration. </returns>
        private static SymbolResult LoadSymbolBuffer(ref byte[] symbolBuffer, int ignoreCase, ref ushort checksum, bool needCheckSum, int symbolFileIndex)
        {
            // Callers must pass a non-empty buffer, ignoreCase exactly 0 or 1, and a slot index
            // from 0 to MAX_SYMBOL_FILES - 1. Any other input fails before parsing starts.
            if (symbolBuffer == null || symbolBuffer.Length == 0)
            {
                return SymbolResult.Failure;
            }
            if (ignoreCase != 1 && ignoreCase != 0)
            {
                return SymbolResult.Failure;
            }
            if (symbolFileIndex < 0 || symbolFileIndex >= MAX_SYMBOL_FILES)
            {
                return SymbolResult.Failure;
            }

            // The format is detected from the buffer contents using the Cosmic, IAR and XYM
            // recognizers registered here.
            FileTypeRecognizer ftr = new FileTypeRecognizer();
            ftr.AddRecognizer(new CosmicFormatRecognizer());
            ftr.AddRecognizer(new IARFormatRecognizer());
            ftr.AddRecognizer(new Sytavio.Symbol.XYMFormatRecognizer());

            IFormatRecognizer im = ftr.CheckForFileType(symbolBuffer);
            // Only a recognized format the recognizer set supports is parsed. Otherwise the result
            // is UnknownFormat, not Failure.
            if (!im.WorkingFormat.Equals(SymbolFileType.Unknown) && ftr.IsSupported(im.WorkingFormat))
            {
                IParser p = im.GetParser();
                IWalker w = im.GetWalker();

                ParserReport pr = p.Go(symbolBuffer);

                if (pr.IsParsingOK)
                {
                    WalkerReport wr = w.Walk(pr);
                    // The slot is replaced and the checksum written only after both parse and walk
                    // succeed. On any failure the earlier contents of the slot and the caller's
                    // checksum stay as they were.
                    if (wr.IsWalkOK)
                    {
                        if (needCheckSum)
                        {
                            checksum = Fletcher16(symbolBuffer);
                        }
                        // The case rule is stored with the report, so every later lookup on this
                        // slot uses the choice made at load time.
                        wr.IgnoreCase = (ignoreCase == 1 ? true : false);
                        report[symbolFileIndex] = wr;
                        return ResultConverter(wr.FileType);
                    }
                }
            }
            // A parse or walk failure is reported as UnknownFormat, the same as an unrecognized
            // file.
            return ResultConverter(SymbolFileType.Unknown);
        }
        /// <summary>
        /// Pareses and stores symbol data from array of bytes and stores the information in the input symbol file index
        /// </summary>
        /// <param name="symbolBuffer">The array of bytes.</param>
        /// <param name="ignoreCase">Value 1 to ignore cases while symbol search; 0 otherwise.</param>
        /// <param name="checksum">The checksum of data in array of byte.</param>
        /// <param name="symbolFileIndex">The index of input symbol file.</param>
        /// <returns>The SymbolResult enumeration. </returns>
        public static SymbolResult LoadSymbolBuffer(ref byte[] symbolBuffer, int ignoreCase, ref ushort checksum, int symbolFileIndex)
        {
            return LoadSymbolBuffer(ref symbolBuffer, ignoreCase, ref checksum, true, symbolFileIndex);
        }
        /// <summary>
        /// Pareses and stores symbol data from array of bytes and stores the information in the input symbol file index
        /// </summary>
        /// <param name="symbolBuffer">The array of bytes.</param>
        /// <param name="ignoreCase">Value 1 to ignore cases while symbol search; 0 otherwise.</param>
        /// <param name="symbolFileIndex">The index of input symbol file.</param>
        /// <returns>The SymbolResult enumeration. </returns>
        public static SymbolResult LoadSymbolBuffer(ref byte[] symbolBuffer, int ignoreCase, int symbolFileIndex)
        {
            // Placeholder for the internal call; the checksum is not computed on this path.
            ushort checksum = 0;
            return LoadSymbolBuffer(ref symbolBuffer, ignoreCase, ref checksum, false, symbolFileIndex);
        }
        /// <summary>
        /// Pareses and stores symbol data from array of bytes and stores the information in the file index 0.
        /// </summary>
        /// <param name="symbolBuffer">The array of bytes.</param>
        /// <param name="ignoreCase">Value 1 to ignore cases while symbol search; 0 otherwise.</param>
        /// <param name="checksum">The checksum of data in array of byte.</param>
        /// <returns>The SymbolResult enumeration. </returns>
        public static SymbolResult LoadSymbolBuffer(ref byte[] symbolBuffer, int ignoreCase, ref ushort checksum)
        {
            return LoadSymbolBuffer(ref symbolBuffer, ignoreCase, ref checksum, true, 0);
        }
        /// <summary>
        /// Pareses and stores symbol data from array of bytes and stores the information in the file index 0
        /// </summary>
        /// <param name="symbolBuffer">The array of bytes.</param>
        /// <param name="ignoreCase">Value 1 to ignore cases while symbol search; 0 otherwise.</param>
        /// <returns>The SymbolResult enumeration. </returns>
        public static SymbolResult LoadSymbolBuffer(ref byte[] symbolBuffer, int ignoreCase)
        {
            ushort checksum = 0;
            return LoadSymbolBuffer(ref symbolBuffer, ignoreCase, ref checksum, false, 0);
        }

        /// <summary>
        /// Checks the input file, parses the file and stores the symbol data into the input symbol file index
        /// </summary>
        /// <param name="symbolFileName">The file name.</param>
        /// <param name="ignoreCase">Value 1 to ignore cases while symbol search; 0 otherwise.</param>
        /// <param name="checksum">The checksum of data in input symbol file.</param>
        /// <param name="needCheckSum">Determines whether to calculate the checksum of the symbol file.</param>
        /// <param name="symbolFileIndex">The index of input symbol file.</param>
        /// <returns>The SymbolResult enumeration. </returns>
        private static SymbolResult LoadSymbolFile(string symbolFileName, int ignoreCase, ref ushort checksum, bool needCheckSum, int symbolFileIndex)
        {
            if (string.IsNullOrEmpty(symbolFileName))
            {
                return SymbolResult.Failure;
            }
            // A missing file, an empty file, or any I/O error while reading all return Failure
            // without touching the slot.
            if (!File.Exists(symbolFileName))
            {
                return SymbolResult.Failure;
            }
            FileInfo fi;
            try
            {
                fi = new FileInfo(symbolFileName);
                if (fi.Length == 0)
                {
                    return SymbolResult.Failure;                    
                }
            }
            catch (Exception)
            {
                return SymbolResult.Failure;
            }

            byte[] symbolBuffer = null;
            try
            {
                symbolBuffer = File.ReadAllBytes(symbolFileName);
            }
            catch (Exception)
            {
                return SymbolResult.Failure;
            }

            return LoadSymbolBuffer(ref symbolBuffer, ignoreCase, ref checksum, needCheckSum, symbolFileIndex);
        }
        /// <summary>
        /// Checks the input file, parses the file and stores the symbol data into the input symbol file index
        /// </summary>
        /// <param name="symbolFileName">The file name.</param>
        /// <param name="ignoreCase">Value 1 to ignore cases while symbol search; 0 otherwise.</param>
        /// <param name="checksum">The checksum of data in input symbol file.</param>
        /// <param name="symbolFileIndex">The index of input symbol file.</param>
        /// <returns>The SymbolResult enumeration. </returns>
        public static SymbolResult LoadSymbolFile(string symbolFileName, int ignoreCase, ref ushort checksum, int symbolFileIndex)
        {
            return LoadSymbolFile(symbolFileName, ignoreCase, ref checksum, true, symbolFileIndex);
        }
        /// <summary>
        /// Checks the input file, parses the file and stores the symbol data into the symbol file index 0
        /// </summary>
        /// <param name="symbolFileName">The file name.</param>
        /// <param name="ignoreCase">Value 1 to ignore cases while symbol search; 0 otherwise.</param>
        /// <param name="checksum">The checksum of data in input symbol file.</param>
        /// <returns>The SymbolResult enumeration. </returns>
        public static SymbolResult LoadSymbolFile(string symbolFileName, int ignoreCase, ref ushort checksum)
        {
            return LoadSymbolFile(symbolFileName, ignoreCase, ref checksum, true, 0);
        }
        /// <summary>
        /// Checks the input file, parses the file and stores the symbol data into the symbol file index 0
        /// </summary>
        /// <param name="symbolFileName">The file name.</param>
        /// <param name="ignoreCase">Value 1 to ignore cases while symbol search; 0 otherwise.</param>
        /// <returns>The SymbolResult enumeration. </returns>
        public static SymbolResult LoadSymbolFile(string symbolFileName, int ignoreCase)
        {
            ushort checksum = 0;
            return LoadSymbolFile(symbolFileName, ignoreCase, ref checksum, false, 0);
        }

        /// <summary>
        /// Discards the symbol data for the input symbol file index
        /// </summary>
        /// <param name="symbolFileIndex">The index of input symbol file.</param>
        /// <returns>The SymbolResult enumeration. </returns>
        public static SymbolResult DiscardSymbolFile(int symbolFileIndex)
        {
            if (symbolFileIndex < 0 || symbolFileIndex >= MAX_SYMBOL_FILES)
            {
                return SymbolResult.Failure;
            }
            // Discarding an empty slot counts as Failure, so callers can tell whether anything was
            // loaded there.
            if (report[symbolFileIndex] == null)
            {
                return SymbolResult.Failure;
            }
            report[symbolFileIndex] = null;
            return SymbolResult.Success;
        }

        /// <summary>
        /// Discards the symbol data from file index 0
        /// </summary>
        /// <returns>The SymbolResult enumeration. </returns>
        public static SymbolResult DiscardSymbolFile()
        {
            return DiscardSymbolFile(0);
        }

        /// <summary>
        /// Discards the symbol data
        /// </summary>
        /// <returns>The SymbolResult enumeration. </returns>
        public static SymbolResult DiscardAllSymbolFiles()
        {
            // Returns Success if at least one slot held data and was cleared, and Failure if every
            // slot was already empty.
            SymbolResult result = SymbolResult.Failure;
            for (int i = 0; i < MAX_SYMBOL_FILES; ++i)
            {
                if (DiscardSymbolFile(i).Equals(SymbolResult.Success))
                {
                    result = SymbolResult.Success;
                }
            }
            return result;
        }

        /// <summary>
        /// Orders line numbers while keeping entries that share a line.
        /// </summary>
        private sealed class DuplicateLineComparer : IComparer<int>
        {
            public int Compare(int x, int y)
            {
                return (x < y ? -1 : 1);
            }
        }

        /// <summary>
        /// Extracts the static variables for a given function data and adds them on the collection of symbols.
        /// </summary>
        /// <param name="startAddress">Then new start address.</param>
        /// <param name="endAddress">The new end address.</param>
        /// <param name="function">The function data from which the symbols are to be extracted.</param>
        /// <param name="list">The collection of extracted symbols.</param>
        private static void FuncExtractGlobals(int startAddress, int endAddress, Function function, SortedList<int,string> list)
        {
            // Only fixed-address locals and arguments inside the inclusive [startAddress,
            // endAddress] range are added. Entries are keyed by source line.
            IList<Variable> varList = function.Locals.Items;
            foreach (Variable v in varList)
            {
                if (v.IsFixedAddr && (v.Addr >= startAddress) && (v.Addr <= endAddress))
                {
                    // The list's comparer keeps two symbols reported on the same line, so both
                    // are collected.
                    list.Add(v.Line, TruncateTo(v.ID, MAX_SYMBOL_ID_LEN));
                }
            }
            IList<Variable> argList = function.Args.Items;
            foreach (Variable a in argList)
            {
                if (a.IsFixedAddr && (a.Addr >= startAddress) && (a.Addr <= endAddress))
                {
                    list.Add(a.Line, TruncateTo(a.ID, MAX_SYMBOL_ID_LEN));
                }
            }
        }

        /// <summary>
        /// Extracts a collection of symbols whose addresses are between the input minAddress and macAddress from data for input file index.
        /// </summary>
        /// <param name="minAddress">The minimum end address.</param>
        /// <param name="maxAddress">The maximum end address.</param>
        /// <param name="maxSymbols">The maximum length of symbol list.</param>
        /// <param name="loadedSymbols">The length of the result symbol list.</param>
        /// <param name="symbols">The string collection of symbols.</param>
        /// <param name="totalSymbols">The length of total symbol list.</param>
        /// <param name="symbolFileIndex">The file index for the symbol file.</param>
        /// <param name="isExtended">Determines whether to use extendsion of symbol parsing</param>
        /// <returns>The SymbolResult enumeration.</returns>
        private static SymbolResult GetSymbolsInRange(int minAddress, int maxAddress, int maxSymbols, ref int loadedSymbols, StringCollection symbols, ref int totalSymbols, int symbolFileIndex, bool isExtended)
        {
            // Negative bounds are clamped to 0. For example, (-5, -1) becomes (0, 0), which only
            // matches address 0.
            int minAddr = (minAddress < 0 ? 0 : minAddress);
            int maxAddr = (maxAddress < 0 ? 0 : maxAddress);

            // An inverted range or maxSymbols == 0 is an empty success: both counts are set to 0
            // and the collection is left untouched.
            if (minAddr > maxAddr)
            {
                loadedSymbols = 0;
                totalSymbols = 0;
                return SymbolResult.Success;
            }
            if (maxSymbols < 0)
            {
                return SymbolResult.Failure;
            }
            if (maxSymbols == 0)
            {
                loadedSymbols = 0;
                totalSymbols = 0;
                return SymbolResult.Success;
            }
            // The 2000-entry cap and the IAR refusal apply only to the legacy entry points.
            // Extended calls accept any positive limit and IAR files.
            if (maxSymbols > MAX_SYMBOL_LIST_LEN && !isExtended)
            {
                return SymbolResult.Failure;
            }
            if (symbolFileIndex < 0 || symbolFileIndex >= MAX_SYMBOL_FILES)
            {
                return SymbolResult.Failure;
            }
            if (symbols == null)
            {
                return SymbolResult.Failure;
            }
            if (report[symbolFileIndex] == null)
            {
                return SymbolResult.Failure;
            }
            if (report[symbolFileIndex].FileType.Equals(SymbolFileType.IAR) && !isExtended)
            {
                return SymbolResult.Failure;
            }
         
            WalkerReport wr = report[symbolFileIndex];
            IList<Variable> globalVariableList = wr.GlobalVariables.Items;
            IList<Function> functionList = wr.Functions.Items;

            // Keying by line number returns symbols in source order, whatever order the lists are
            // stored in.
            SortedList<int, string> collectSymbols = new SortedList<int, string>(new DuplicateLineComparer());

            // check GlobalVariables
            foreach (Variable v in globalVariableList)
            {
                if (v.IsFixedAddr && (v.Addr >= minAddr) && (v.Addr <= maxAddr))
                {
                    collectSymbols.Add(v.Line, TruncateTo(v.ID, MAX_SYMBOL_ID_LEN));                        
                }
            }

            // check function
            foreach (Function f in functionList)
            {
                FuncExtractGlobals(minAddr, maxAddr, f, collectSymbols);
            }

            // check error funcitions
            IList<DuplicateItem> errors = wr.Functions.GetErrors();
            foreach (DuplicateItem di in errors)
            {
                FuncExtractGlobals(minAddr, maxAddr, di.Main as Function, collectSymbols);
            }

            // Names are de-duplicated by text. Entries already in the caller's collection are
            // kept, and matching names are not added again.
            foreach (string name in collectSymbols.Values)
            {
                if (!symbols.Contains(name))
                {
                    symbols.Add(name);
                }
            }

            // totalSymbols counts the whole collection, including any entries the caller passed
            // in, not just the matches from this call.
            totalSymbols = symbols.Count;
            if (totalSymbols > maxSymbols)
            {
                loadedSymbols = maxSymbols;
                // Trimming removes entries from the end. With 7 entries and maxSymbols = 5, the
                // last two are dropped and loadedSymbols is 5.
                while (symbols.Count != loadedSymbols)
                {
                    symbols.RemoveAt(symbols.Count - 1);
                }
            }
            else
            {
                loadedSymbols = totalSymbols;
            }
            
            return SymbolResult.Success;

        }

        /// <summary>
        /// Extracts a collection of symbols whose addresses are between the input minAddress and macAddress with input file index 0
        /// </summary>
        /// <param name="minAddress">The minimum end address.</param>
        /// <param name="maxAddress">The maximum end address.</param>
        /// <param name="maxSymbols">The maximum length of symbol list.</param>
        /// <param name="loadedSymbols">The length of the result symbol list.</param>
        /// <param name="symbols">The string collection of symbols.</param>
        /// <param name="totalSymbols">The length of total symbol list.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        [Obsolete("This function is obsolete; use GetSymbolsInRangeEx() instead.")]
        public static SymbolResult GetSymbolsInRange(int minAddress, int maxAddress, int maxSymbols, ref int loadedSymbols, StringCollection symbols, ref int totalSymbols, int symbolFileIndex)
        {
            return GetSymbolsInRange(minAddress, maxAddress, maxSymbols, ref loadedSymbols, symbols, ref totalSymbols, symbolFileIndex, false);
        }
        /// <summary>
        /// Extracts a collection of symbols whose addresses are between the input minAddress and macAddress with input file index 0
        /// </summary>
        /// <param name="minAddress">The minimum end address.</param>
        /// <param name="maxAddress">The maximum end address.</param>
        /// <param name="maxSymbols">The maximum length of symbol list.</param>
        /// <param name="loadedSymbols">The length of the result symbol list.</param>
        /// <param name="symbols">The string collection of symbols.</param>
        /// <param name="totalSymbols">The length of total symbol list.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        [Obsolete("This function is obsolete; use GetSymbolsInRangeEx() instead.")]
        public static SymbolResult GetSymbolsInRange(int minAddress, int maxAddress, int maxSymbols, ref int loadedSymbols, StringCollection symbols, ref int totalSymbols)
        {
            return GetSymbolsInRange(minAddress, maxAddress, maxSymbols, ref loadedSymbols, symbols, ref totalSymbols, 0, false);
        }

        /// <summary>
        /// Extracts a collection of symbols whose addresses are between the input minAddress and macAddress from data for input file index.
        /// </summary>
        /// <param name="minAddress">The minimum end address.</param>
        /// <param name="maxAddress">The maximum end address.</param>
        /// <param name="maxSymbols">The maximum length of symbol list.</param>
        /// <param name="loadedSymbols">The length of the result symbol list.</param>
        /// <param name="symbols">The string collection of symbols.</param>
        /// <param name="totalSymbols">The length of total symbol list.</param>
        /// <param name="symbolFileIndex">The file index for the symbol file.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        public static SymbolResult GetSymbolsInRangeEx(int minAddress, int maxAddress, int maxSymbols, ref int loadedSymbols, StringCollection symbols, ref int totalSymbols, int symbolFileIndex)
        {
            return GetSymbolsInRange(minAddress, maxAddress, maxSymbols, ref loadedSymbols, symbols, ref totalSymbols, symbolFileIndex, true);
        }
        /// <summary>
        /// Extracts a collection of symbols whose addresses are between the input minAddress and macAddress from data for input file index
        /// </summary>
        /// <param name="minAddress">The minimum end address.</param>
        /// <param name="maxAddress">The maximum end address.</param>
        /// <param name="maxSymbols">The maximum length of symbol list.</param>
        /// <param name="loadedSymbols">The length of the result symbol list.</param>
        /// <param name="symbols">The string collection of symbols.</param>
        /// <param name="totalSymbols">The length of total symbol list.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        public static SymbolResult GetSymbolsInRangeEx(int minAddress, int maxAddress, int maxSymbols, ref int loadedSymbols, StringCollection symbols, ref int totalSymbols)
        {
            return GetSymbolsInRange(minAddress, maxAddress, maxSymbols, ref loadedSymbols, symbols, ref totalSymbols, 0, true);
        }

        /// <summary>
        /// Extracts a collection of symbols whose addresses are between the input minAddress and macAddress from data for input file index.
        /// </summary>
        /// <param name="minAddress">The minimum end address.</param>
        /// <param name="maxAddress">The maximum end address.</param>
        /// <param name="maxFunctions">The maximum length of symbol list.</param>
        /// <param name="loadedFunctions">The length of the result symbol list.</param>
        /// <param name="functions">The string collection of symbols.</param>
        /// <param name="totalFunctions">The length of total symbol list.</param>
        /// <param name="symbolFileIndex">The file index for the symbol file.</param>
        /// <param name="isExtended">Determines whether to use extendsion of function parsing</param>
        /// <returns>The SymbolResult enumeration.</returns>
        private static SymbolResult GetFunctionsInRange(int minAddress, int maxAddress, int maxFunctions, ref int loadedFunctions, StringCollection functions, ref int totalFunctions, int symbolFileIndex, bool isExtended)
        {
            int minAddr = (minAddress < 0 ? 0 : minAddress);
            int maxAddr = (maxAddress < 0 ? 0 : maxAddress);
            if (minAddr > maxAddr)
            {
                loadedFunctions = 0;
                totalFunctions = 0;
                return SymbolResult.Success;
            }
            if (maxFunctions < 0)
            {
                return SymbolResult.Failure;
            }
            if (maxFunctions == 0)
            {
                loadedFunctions = 0;
                totalFunctions = 0;
                return SymbolResult.Success;
            }
            if (maxFunctions > MAX_SYMBOL_LIST_LEN && !isExtended)
            {
                return SymbolResult.Failure;
            }
            if (symbolFileIndex < 0 || symbolFileIndex >= MAX_SYMBOL_FILES)
            {
                return SymbolResult.Failure;
            }
            if (functions == null)
            {
                return SymbolResult.Failure;
            }
            if (report[symbolFileIndex] == null)
            {
                return SymbolResult.Failure;
            }
            // Function ranges refuse IAR files for both legacy and extended calls, unlike variable
            // ranges.
            if (report[symbolFileIndex].FileType.Equals(SymbolFileType.IAR))
            {
                return SymbolResult.Failure;
            }
         

            WalkerReport wr = report[symbolFileIndex];
            IList<Function> functionList = wr.Functions.Items;

            SortedList<int, string> collectFunctions = new SortedList<int, string>();

            // check functions
            foreach (Function f in functionList)
            {
                // Only the function's start address is tested, so a function that begins below
                // minAddr but extends into the range is not listed.
                if (f.AddrStart >= minAddr && f.AddrStart <= maxAddr)
                {
                    collectFunctions.Add(f.Line, TruncateTo(f.ID, MAX_SYMBOL_ID_LEN));
                }
            }

            foreach (int line in collectFunctions.Keys)
            {
                if (!functions.Contains(collectFunctions[line]))
                {
                    functions.Add(collectFunctions[line]);
                }
            }

            totalFunctions = functions.Count;
            // The caller's existing entries count toward totalFunctions and can be trimmed from
            // the end, just as in GetSymbolsInRange.
            if (totalFunctions > maxFunctions)
            {
                loadedFunctions = maxFunctions;
                while (functions.Count != loadedFunctions)
                {
                    functions.RemoveAt(functions.Count - 1);
                }
            }
            else
            {
                loadedFunctions = totalFunctions;
            }
            return SymbolResult.Success;
        }

        /// <summary>
        /// Extracts a collection of symbols whose addresses are between the input minAddress and macAddress from data for input file index.
        /// </summary>
        /// <param name="minAddress">The minimum end address.</param>
        /// <param name="maxAddress">The maximum end address.</param>
        /// <param name="maxFunctions">The maximum length of symbol list.</param>
        /// <param name="loadedFunctions">The length of the result symbol list.</param>
        /// <param name="functions">The string collection of symbols.</param>
        /// <param name="totalFunctions">The length of total symbol list.</param>
        /// <param name="symbolFileIndex">The file index for the symbol file.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        [Obsolete("This function is obsolete; use GetFunctionsInRangeEx() instead.")]
        public static SymbolResult GetFunctionsInRange(int minAddress, int maxAddress, int maxFunctions, ref int loadedFunctions, StringCollection functions, ref int totalFunctions, int symbolFileIndex)
        {
            return GetFunctionsInRange(minAddress, maxAddress, maxFunctions, ref loadedFunctions, functions, ref totalFunctions, symbolFileIndex, false);
        }
        /// <summary>
        /// Extracts a collection of symbols whose addresses are between the input minAddress and macAddress from data for input file index 0.
        /// </summary>
        /// <param name="minAddress">The minimum end address.</param>
        /// <param name="maxAddress">The maximum end address.</param>
        /// <param name="maxFunctions">The maximum length of symbol list.</param>
        /// <param name="loadedFunctions">The length of the result symbol list.</param>
        /// <param name="functions">The string collection of symbols.</param>
        /// <param name="totalFunctions">The length of total symbol list.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        [Obsolete("This function is obsolete; use GetFunctionsInRangeEx() instead.")]
        public static SymbolResult GetFunctionsInRange(int minAddress, int maxAddress, int maxFunctions, ref int loadedFunctions, StringCollection functions, ref int totalFunctions)
        {
            return GetFunctionsInRange(minAddress, maxAddress, maxFunctions, ref loadedFunctions, functions, ref totalFunctions, 0, false);
        }

        /// <summary>
        /// Extracts a collection of symbols whose addresses are between the address range from data for input file index
        /// </summary>
        /// <param name="minAddress">The minimum end address.</param>
        /// <param name="maxAddress">The maximum end address.</param>
        /// <param name="maxFunctions">The maximum length of symbol list.</param>
        /// <param name="loadedFunctions">The length of the result symbol list.</param>
        /// <param name="functions">The string collection of symbols.</param>
        /// <param name="totalFunctions">The length of total symbol list.</param>
        /// <param name="symbolFileIndex">The file index for the symbol file.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        public static SymbolResult GetFunctionsInRangeEx(int minAddress, int maxAddress, int maxFunctions, ref int loadedFunctions, StringCollection functions, ref int totalFunctions, int symbolFileIndex)
         {
            return GetFunctionsInRange(minAddress, maxAddress, maxFunctions, ref loadedFunctions, functions, ref totalFunctions, symbolFileIndex, true);
        }


        /// <summary>
        /// Extracts a collection of symbols whose addresses are between the address range from data for input file index 0
        /// </summary>
        /// <param name="minAddress">The minimum end address.</param>
        /// <param name="maxAddress">The maximum end address.</param>
        /// <param name="maxFunctions">The maximum length of symbol list.</param>
        /// <param name="loadedFunctions">The length of the result symbol list.</param>
        /// <param name="functions">The string collection of symbols.</param>
        /// <param name="totalFunctions">The length of total symbol list.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        public static SymbolResult GetFunctionsInRangeEx(int minAddress, int maxAddress, int maxFunctions, ref int loadedFunctions, StringCollection functions, ref int totalFunctions)
        {
            return GetFunctionsInRange(minAddress, maxAddress, maxFunctions, ref loadedFunctions, functions, ref totalFunctions, 0, true);
        }

        /// <summary>
        /// Search and find the vaiable of id from the list of variables
        /// </summary>
        /// <param name="list">The collection of variables.</param>
        /// <param name="id">The variable string ID.</param>
        /// <param name="ignoreCase">Determines whether to ignore case while search.</param>
        /// <returns>The output variable if found; <c>null</c> otherwise</returns>
        private static Variable FindVariable(IEnumerable<Variable> list, string id, bool ignoreCase)
        {
            if (list == null)
            {
                return null;
            }
            foreach (Variable v in list)
            {
                // Only fixed-address variables can match. The first match in list order wins, and
                // ignoreCase selects an ordinal or case-insensitive compare.
                if (v.IsFixedAddr && String.Compare(v.ID, id, ignoreCase) == 0)
                {
                    return v;
                }
            }
            return null;
        }

        /// <summary>
        /// Extracts a symbol type information from data of input symbol file index associated with input string symbol.
        /// </summary>
        /// <param name="symbol">The symbol as string.</param>
        /// <param name="address">The address of the input symbol.</param>
        /// <param name="items">The length of the symbol.</param>
        /// <param name="dataType">The type info of the symbol.</param>
        /// <param name="arrayDim">The dimesion of the array.</param>
        /// <param name="arraySizes">The length of each dimension of array.</param>
        /// <param name="symbolFileIndex">The file index.</param>
        /// <param name="isExtended">Determines whether to parse for extensions.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        private static SymbolResult GetSymbolInfo(string symbol, ref int address, ref int items, ref string dataType, ref int arrayDim, int[] arraySizes, int symbolFileIndex, bool isExtended)
        {
            if (symbolFileIndex < 0 || symbolFileIndex >= MAX_SYMBOL_FILES)
            {
                return SymbolResult.Failure;
            }
            if (report[symbolFileIndex] == null)
            {
                return SymbolResult.Failure;
            }
            // Legacy callers must supply room for MAX_SYMBOL_ARRAY_DIM sizes. Together with the
            // dimension check below, this keeps the whole-list copy within bounds.
            if (arraySizes != null && !isExtended && arraySizes.Length < MAX_SYMBOL_ARRAY_DIM)
            {
                return SymbolResult.Failure;
            }
            // IAR files use the looser name pattern, which also admits '#', whitespace and ':'
            // suffixes. All other formats use the strict pattern.
            if (report[symbolFileIndex].FileType.Equals(SymbolFileType.IAR))
            {
                if (!IsValidIARSymbolName(symbol))
                {
                    return SymbolResult.Failure;
                }
            }
            else
            {
                if (!IsValidSymbolName(symbol))
                {
                    return SymbolResult.Failure;
                }
            }

            WalkerReport wr = report[symbolFileIndex];
            IList<Variable> globalVariableList = wr.GlobalVariables.Items;
            IList<Function> functionList = wr.Functions.Items;

            Variable ResultVariable = null;
            Function ResultFunction = null;
            bool isFunction = false;
            // A trailing "()" marks a function query. Such names skip every variable search and
            // can match only a function.
            if (symbol.EndsWith("()"))
            {
                isFunction = true;
            }
            if (!isFunction)
            {
                // Search order is globals first, then, for each function in turn, its name, its
                // locals, then its arguments. The first hit ends the search.
                ResultVariable = FindVariable(globalVariableList, symbol, wr.IgnoreCase);
            }
            if (ResultVariable == null)
            {
                // check functions
                foreach (Function f in functionList)
                {
                    // Function IDs are stored without parentheses, so "()" is appended before
                    // comparing. A bare name therefore never matches a function here.
                    if (String.Compare((f.ID + "()"), symbol, wr.IgnoreCase) == 0)
                    {
                        ResultFunction = f;
                        break;
                    }
                    if (!isFunction)
                    {
                        ResultVariable = FindVariable(f.Locals.Items, symbol, wr.IgnoreCase);
                    }
                    if (ResultVariable != null)
                    {
                        break;
                    }
                    if (!isFunction)
                    {
                        ResultVariable = FindVariable(f.Args.Items, symbol, wr.IgnoreCase);
                    }
                    if (ResultVariable != null)
                    {
                        break;
                    }
                }
            }

            if (ResultVariable != null)
            {
                address = ResultVariable.Addr;
                dataType = ResultVariable.DataType;
                List<Int32> dim = ResultVariable.GetArrayData;
                if (dim.Count > 0)
                {
                    if (!isExtended && dim.Count > MAX_SYMBOL_ARRAY_DIM)
                    {
                        return SymbolResult.Failure;
                    }

                    arrayDim = dim.Count;
                    if (arraySizes != null )
                    {
                        if (isExtended)
                        {
                            // Extended callers may pass a shorter array. Only min(dimensions,
                            // array length) sizes are copied, while arrayDim still reports the
                            // full count.
                            int minLen = Math.Min(dim.Count, arraySizes.Length);
                            dim.CopyTo(0, arraySizes, 0, minLen);
                        }
                        else
                        {
                            dim.CopyTo(arraySizes);
                        }
                    }
                  
                    // items is the product of all dimensions. For example, int a[3][4] gives
                    // arrayDim = 2 and items = 12.
                    items = 1;
                    foreach (Int32 i in dim)
                    {
                        items *= i;
                    }
                }
                else
                {
                    // For a scalar, legacy Cosmic reports 0 dimensions and 1 item. IAR, other
                    // formats and all extended calls report -1 for both.
                    if (!isExtended)
                    {
                        SymbolFileType sourceType = report[symbolFileIndex].FileType;
                        switch (sourceType)
                        {
                            case SymbolFileType.CosmicOld:
                            case SymbolFileType.CosmicNew:
                            case SymbolFileType.CosmicNewExtended:
                                arrayDim = 0;
                                items = 1;
                                break;
                            case SymbolFileType.IAR:
                                arrayDim = -1;
                                items = -1;
                                break;
                            default:
                                arrayDim = -1;
                                items = -1;
                                break;
                        }
                    }
                    else
                    {
                        arrayDim = -1;
                        items = -1;
                    }
                }
                // StructSuccess tells the caller the variable is a structure or union whose fields
                // can be queried with GetStructureFields.
                if (ResultVariable.IsStructUnion)
                {
                    return (SymbolResult.StructSuccess);
                }
                else
                {
                    return (SymbolResult.Success);
                }
            }

            if (ResultFunction != null)
            {
                // Functions have no array shape, so both counts are -1, and dataType carries the
                // return type.
                arrayDim = -1;
                items = -1;
                address = ResultFunction.AddrStart;
                dataType = ResultFunction.ReturnDataType;
                return (SymbolResult.Success);
            }
            return SymbolResult.Failure;
        }

        /// <summary>
        /// Extracts a symbol type information from data of input symbol file index 0 associated with input string symbol.
        /// </summary>
        /// <param name="symbol">The symbol as string.</param>
        /// <param name="address">The address of the input symbol.</param>
        /// <param name="items">The length of the symbol.</param>
        /// <param name="dataType">The type info of the symbol.</param>
        /// <param name="arrayDim">The dimesion of the array.</param>
        /// <param name="arraySizes">The length of each dimension of array.</param>
        /// <param name="symbolFileIndex">The file index.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        [Obsolete("This function is obsolete; use GetSymbolInfoEx() instead.")]
        public static SymbolResult GetSymbolInfo(string symbol, ref int address, ref int items, ref string dataType, ref int arrayDim, int[] arraySizes, int symbolFileIndex)
        {
            return GetSymbolInfo(symbol, ref address, ref items, ref dataType, ref arrayDim, arraySizes, symbolFileIndex, false);
        }
        /// <summary>
        /// Extracts a symbol type information from data of input symbol file index 0 associated with input string symbol.
        /// </summary>
        /// <param name="symbol">The symbol as string.</param>
        /// <param name="address">The address of the input symbol.</param>
        /// <param name="items">The length of the symbol.</param>
        /// <param name="dataType">The type info of the symbol.</param>
        /// <param name="arrayDim">The dimesion of the array.</param>
        /// <param name="arraySizes">The length of each dimension of array.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        [Obsolete("This function is obsolete; use GetSymbolInfoEx() instead.")]
        public static SymbolResult GetSymbolInfo(string symbol, ref int address, ref int items, ref string dataType, ref int arrayDim, int[] arraySizes)
        {
            return GetSymbolInfo(symbol, ref address, ref items, ref dataType, ref arrayDim, arraySizes, 0, false);
        }
        /// <summary>
        /// Extracts a symbol type information from data of input symbol file index associated with input string symbol.
        /// </summary>
        /// <param name="symbol">The symbol as string.</param>
        /// <param name="address">The address of the input symbol.</param>
        /// <param name="items">The length of the symbol.</param>
        /// <param name="dataType">The type info of the symbol.</param>
        /// <param name="arrayDim">The dimesion of the array.</param>
        /// <param name="arraySizes">The length of each dimension of array.</param>
        /// <param name="symbolFileIndex">The file index.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        public static SymbolResult GetSymbolInfoEx(string symbol, ref int address, ref int items, ref string dataType, ref int arrayDim, int[] arraySizes, int symbolFileIndex)
        {
            return GetSymbolInfo(symbol, ref address, ref items, ref dataType, ref arrayDim, arraySizes, symbolFileIndex, true);
        }
        /// <summary>
        /// Extracts a symbol type information from data of input symbol file index 0 associated with input string symbol.
        /// </summary>
        /// <param name="symbol">The symbol as string.</param>
        /// <param name="address">The address of the input symbol.</param>
        /// <param name="items">The length of the symbol.</param>
        /// <param name="dataType">The type info of the symbol.</param>
        /// <param name="arrayDim">The dimesion of the array.</param>
        /// <param name="arraySizes">The length of each dimension of array.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        public static SymbolResult GetSymbolInfoEx(string symbol, ref int address, ref int items, ref string dataType, ref int arrayDim, int[] arraySizes)
        {
            return GetSymbolInfo(symbol, ref address, ref items, ref dataType, ref arrayDim, arraySizes, 0, true);
        }

        private static SymbolResult GetFunctionInfo(string function, ref int address, ref int parameters, ref string returnType, StringCollection parameterTypes, StringCollection parameterNames, int symbolFileIndex, bool isExtended)
        {
            if (symbolFileIndex < 0 || symbolFileIndex >= MAX_SYMBOL_FILES)
            {
                return SymbolResult.Failure;
            }
            if (report[symbolFileIndex] == null)
            {
                return SymbolResult.Failure;
            }
            if (!isExtended)
            {
                // Legacy function queries need the extended Cosmic or XYM formats. Extended
                // queries accept every format except IAR.
                if (report[symbolFileIndex].FileType.Equals(SymbolFileType.IAR)
                    || report[symbolFileIndex].FileType.Equals(SymbolFileType.CosmicOld)
                    || report[symbolFileIndex].FileType.Equals(SymbolFileType.CosmicNew))
                {
                    return SymbolResult.Failure;
                }
            }
            else
            {
                if(report[symbolFileIndex].FileType.Equals(SymbolFileType.IAR))
                {
                    return SymbolResult.Failure;
                }
            }
            if (!IsValidSymbolName(function))
            {
                return SymbolResult.Failure;
            }
            if (parameterTypes == null)
            {
                return SymbolResult.Failure;
            }
            if (parameterNames == null)
            {
                return SymbolResult.Failure;
            }
            // Naming differs by entry point: legacy names must end in "()", and extended names
            // must not. This matches the suffix that is appended before the compare.
            if (isExtended)
            {
                if (function.EndsWith("()"))
                {
                    return SymbolResult.Failure;
                }
            }
            else
            {
                if (!function.EndsWith("()"))
                {
                    return SymbolResult.Failure;
                }
            }

            WalkerReport wr = report[symbolFileIndex];
            IList<Function> functionList = wr.Functions.Items;

            Function ResultFunction = null;

            // check functions
            foreach (Function f in functionList)
            {
                if (String.Compare(f.ID + (isExtended ? "" : "()"), function, wr.IgnoreCase) == 0)
                {
                    ResultFunction = f;
                    break;
                }
            }
            if (ResultFunction != null)
            {
                address = ResultFunction.AddrStart;
                returnType = ResultFunction.ReturnDataType;

                IList<Variable> tempList = ResultFunction.Args.Items;
                // Legacy results are capped at 10 parameters. Names and types are appended in
                // declaration order to the caller's collections, which are not cleared.
                parameters = (tempList.Count > MAX_FUNCTION_PARAMETERS && !isExtended ? MAX_FUNCTION_PARAMETERS : tempList.Count);
                for (int i = 0; i < parameters; ++i)
                {
                    parameterNames.Add(tempList[i].ID);
                    parameterTypes.Add(tempList[i].DataType);
                }
                return SymbolResult.Success;
            }

            return SymbolResult.Failure;
        }

        /// <summary>
        /// Gets the function info for symbol input file index
        /// </summary>
        /// <param name="function">The name of the function.</param>
        /// <param name="address">The address of the function.</param>
        /// <param name="parameters">The number of parameters.</param>
        /// <param name="returnType">The return type of the function.</param>
        /// <param name="parameterTypes">The string collection of parameter types.</param>
        /// <param name="parameterNames">The string collection of parameter names.</param>
        /// <param name="symbolFileIndex">The index of the file.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        [Obsolete("This function is obsolete; use GetFunctionInfoEx() instead.")]
        public static SymbolResult GetFunctionInfo(string function, ref int address, ref int parameters, ref string returnType, StringCollection parameterTypes, StringCollection parameterNames, int symbolFileIndex)
        {
            return GetFunctionInfo(function, ref address, ref parameters, ref returnType, parameterTypes, parameterNames, symbolFileIndex, false);
        }
        /// <summary>
        /// Gets the function info for symbol input file index 0
        /// </summary>
        /// <param name="function">The name of the function.</param>
        /// <param name="address">The address of the function.</param>
        /// <param name="parameters">The number of parameters.</param>
        /// <param name="returnType">The return type of the function.</param>
        /// <param name="parameterTypes">The string collection of parameter types.</param>
        /// <param name="parameterNames">The string collection of parameter names.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        [Obsolete("This function is obsolete; use GetFunctionInfoEx() instead.")]
        public static SymbolResult GetFunctionInfo(string function, ref int address, ref int parameters, ref string returnType, StringCollection parameterTypes, StringCollection parameterNames)
        {
            return GetFunctionInfo(function, ref address, ref parameters, ref returnType, parameterTypes, parameterNames, 0, false);
        }
        /// <summary>
        /// Gets the function info from file index
        /// </summary>
        /// <param name="function">The name of the function.</param>
        /// <param name="address">The address of the function.</param>
        /// <param name="parameters">The number of parameters.</param>
        /// <param name="returnType">The return type of the function.</param>
        /// <param name="parameterTypes">The string collection of parameter types.</param>
        /// <param name="parameterNames">The string collection of parameter names.</param>
        /// <param name="symbolFileIndex">The index of the file.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        public static SymbolResult GetFunctionInfoEx(string function, ref int address, ref int parameters, ref string returnType, StringCollection parameterTypes, StringCollection parameterNames, int symbolFileIndex)
        {
            return GetFunctionInfo(function, ref address, ref parameters, ref returnType, parameterTypes, parameterNames, symbolFileIndex, true);
        }
        /// <summary>
        /// Gets the function info for symbol input file index 0
        /// </summary>
        /// <param name="function">The name of the function.</param>
        /// <param name="address">The address of the function.</param>
        /// <param name="parameters">The number of parameters.</param>
        /// <param name="returnType">The return type of the function.</param>
        /// <param name="parameterTypes">The string collection of parameter types.</param>
        /// <param name="parameterNames">The string collection of parameter names.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        public static SymbolResult GetFunctionInfoEx(string function, ref int address, ref int parameters, ref string returnType, StringCollection parameterTypes, StringCollection parameterNames)
        {
            return GetFunctionInfo(function, ref address, ref parameters, ref returnType, parameterTypes, parameterNames, 0, true);
        }

        /// <summary>
        /// Determines whether a string is a valid symbol name.
        /// </summary>
        /// <param name="symbol">The symbol.</param>
        /// <returns>
        /// 	<c>true</c> if the specified symbol is valid; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsValidSymbolOrTypeName(string symbol)
        {
            if (string.IsNullOrEmpty(symbol))
            {
                return false;
            }
            return validSymbolOrTypeName.IsMatch(symbol);
        }

        /// <summary>
        /// Removes the input substrings from the input string
        /// </summary>
        /// <param name="input">The input string.</param>
        /// <param name="list">The input string list.</param>
        /// <returns>The output string.</returns>
        private static string StripOff(string input, string[] list)
        {
            string output = input;
            foreach(string s in list)
            {
                output = output.Replace(s, "");
            }
            return output;
        }

        /// <summary>
        /// Builds the structure/union variable as tree where each node is node of the tree.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        private class MemberNode<T>
        {
            /// <summary>
            /// Tree node that records the chain of structure/union types reached from the queried
            /// type.
            /// </summary>
            private T _item;
            private MemberNode<T> _parent;
            public T Item { get { return _item; } }
            private List<MemberNode<T>> _members = new List<MemberNode<T>>();
            /// <summary>
            /// Creates the node
            /// </summary>
            /// <param name="item">The item</param>
            public MemberNode(T item)
            {
                _item = item;
            }
            /// <summary>
            /// Sets or gets the parent of the node.
            /// </summary>
            public MemberNode<T> Parent { get { return _parent; } set { _parent = value; } }
            /// <summary>
            /// Add a member node to current node
            /// </summary>
            /// <param name="member">The node to be added.</param>
            /// <returns>The added node.</returns>
            public MemberNode<T> AddMember(MemberNode<T> member)
            {
                member.Parent = this;
                _members.Add(member);
                return (member);
            }
            /// <summary>
            /// Finds whether the node has the given member up to the tree.
            /// </summary>
            /// <param name="item">The item to be looked up.</param>
            /// <returns></returns>
            public bool HasMemberUpTree(T item)
            {
                // Checks this node and each ancestor up to the root. The item is compared with
                // Equals, so string items match only when the case is the same.
                if (_item.Equals(item))
                {
                    return (true);
                }
                else if (_parent == null)
                {
                    return (false);
                }

                MemberNode<T> node = _parent;
                do 
		        {
			        if (node.Item.Equals(item))
			        {
				        return true;
			        }
			        node = node.Parent;
		        } while (node != null);

                return false;
	        }
       }

        /// <summary>
        /// Adds the information of the members to the collections.
        /// </summary>
        /// <param name="globalLookUpTable">The collection of global structure union table.</param>
        /// <param name="localLookUpTable">The collection of local structure union table.</param>
        /// <param name="variable">The structure/union variable</param>
        /// <param name="ignoreCase">Determines whether to ignore case in string comparisin.</param>
        /// <param name="prefix">The prefix symbols.</param>
        /// <param name="offset">The offset address.</param>
        /// <param name="counter">The length of the collections</param>
        /// <param name="crossReference">The structure/union variable as tree.</param>
        /// <param name="isExtended">Determines whether to extract extended symbols.</param>
        /// <param name="_fieldTypes">The type info collection.</param>
        /// <param name="_fieldNames">The variable names collection</param>
        /// <param name="_fieldOffsets">The offset addresses collection</param>
        /// <param name="_fieldArrayDimensions">The array dimensions collection</param>
        /// <param name="_fieldArraySizes">The array sizes collection</param>
        /// <param name="_fieldArrayItems">The array element values collections</param>
        private static void BuildMemberList(StructUnionLookUpTable globalLookUpTable, StructUnionLookUpTable localLookUpTable, Variable variable, bool ignoreCase, string prefix, int offset, ref int counter, MemberNode<string> crossReference, bool isExtended, StringCollection _fieldTypes, StringCollection _fieldNames, List<int> _fieldOffsets, List<int> _fieldArrayDimensions, List<List<int>> _fieldArraySizes, List<int> _fieldArrayItems)
        {
            // Adds one field to all six parallel lists at the same index, so the lists must always
            // grow together.
            _fieldTypes.Add(variable.DataType);
            // Nested names are dotted, e.g. prefix "inner" and ID "x" give "inner.x". An empty
            // prefix leaves the bare ID.
            _fieldNames.Add(string.IsNullOrEmpty(prefix) ? variable.ID : prefix + "." + variable.ID);
            // The offset is the caller's base offset plus the member's own Addr.
            _fieldOffsets.Add(offset + variable.Addr);

            List<int> dim = variable.GetArrayData;
            if (dim.Count > 0)
            {
                _fieldArrayDimensions.Add(dim.Count);
                // The list is stored by reference, not copied.
                _fieldArraySizes.Add(dim);

                // Element count is the product of the dimensions, e.g. {2, 5} gives 10.
                int len = 1;
                foreach (int d in dim)
                {
                    len *= d;
                }
                _fieldArrayItems.Add(len);
            }
            else
            {

                // For a scalar field, extended calls report -1 for both counts and legacy calls
                // report 0 dimensions and 1 item. Every field gets an empty sizes list.
                if (isExtended)
                {
                    _fieldArrayDimensions.Add(-1);
                    _fieldArrayItems.Add(-1);
                }
                else
                {
                    _fieldArrayDimensions.Add(0);
                    _fieldArrayItems.Add(1);
                }
                _fieldArraySizes.Add(new List<int>(0));
            }

            counter++;
        }

        /// <summary>
        /// Gets the array of structure/union variable fields information from the data of input symbol file index
        /// </summary>
        /// <param name="symbolDataType">The data type of the input symbol.</param>
        /// <param name="fields">The number of the fields.</param>
        /// <param name="fieldTypes">The string collection of the field types.</param>
        /// <param name="fieldNames">The string collection of the field names.</param>
        /// <param name="fieldOffsets">The offset addresses.</param>
        /// <param name="fieldArrayDimensions">The array of array dimensions.</param>
        /// <param name="fieldArraySizes">The array of the array sizes.</param>
        /// <param name="fieldArrayItems">The array of the number of elements in array.</param>
        /// <param name="symbolFileIndex">The file index.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        private static SymbolResult GetStructureFieldsLegacy(string symbolDataType, ref int fields, StringCollection fieldTypes, StringCollection fieldNames, int[] fieldOffsets, int[] fieldArrayDimensions, int[] fieldArraySizes, int[] fieldArrayItems, int symbolFileIndex)
        {
            // The legacy form needs at least MAX_FIELD_LIST_LEN entries in its flat sizes array.
            if (fieldArraySizes == null || fieldArraySizes.Length < MAX_FIELD_LIST_LEN)
            {
                return SymbolResult.Failure;
            }
            // A fixed 100 x 10 grid catches the sizes. Only the first dimension of each field,
            // temp[i, 0], goes back to the caller.
            int[,] temp = new int[MAX_FIELD_LIST_LEN, MAX_SYMBOL_ARRAY_DIM];
            SymbolResult tr = GetStructureFields(symbolDataType, ref fields, fieldTypes, fieldNames, fieldOffsets, fieldArrayDimensions, temp, fieldArrayItems, symbolFileIndex, false);
            // StructSuccess and Success both pass through. Only Failure returns early, leaving the
            // caller's sizes array unwritten.
            if (tr.Equals(SymbolResult.Failure))
            {
                return tr;
            }
            for (int i = 0; i < fieldArraySizes.Length && i < MAX_FIELD_LIST_LEN; ++i)
            {
                fieldArraySizes[i] = temp[i, 0];
            }
            return tr;
        }

        /// <summary>
        /// Gets the array of structure/union variable fields information from the data of input symbol file index
        /// </summary>
        /// <param name="symbolDataType">The data type of the input symbol.</param>
        /// <param name="fields">The number of the fields.</param>
        /// <param name="fieldTypes">The string collection of the field types.</param>
        /// <param name="fieldNames">The string collection of the field names.</param>
        /// <param name="fieldOffsets">The offset addresses.</param>
        /// <param name="fieldArrayDimensions">The array of array dimensions.</param>
        /// <param name="fieldArraySizes">The 2D array of the array sizes.</param>
        /// <param name="fieldArrayItems">The array of the number of elements in array.</param>
        /// <param name="symbolFileIndex">The file index.</param>
        /// <param name="isExtended">Determines whether to extract extended field information.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        private static SymbolResult GetStructureFields(string symbolDataType, ref int fields, StringCollection fieldTypes, StringCollection fieldNames, int[] fieldOffsets, int[] fieldArrayDimensions, int[,] fieldArraySizes, int[] fieldArrayItems, int symbolFileIndex, bool isExtended)
        {
            if (symbolFileIndex < 0 || symbolFileIndex >= MAX_SYMBOL_FILES)
            {
                return SymbolResult.Failure;
            }
            if (report[symbolFileIndex] == null)
            {
                return SymbolResult.Failure;
            }
            if (!IsValidSymbolOrTypeName(symbolDataType))
            {
                return SymbolResult.Failure;
            }
            // Field layout is available only for extended Cosmic and XYM files.
            if (!report[symbolFileIndex].FileType.Equals(SymbolFileType.CosmicNewExtended) && !report[symbolFileIndex].FileType.Equals(SymbolFileType.XYM))
            {
                return(SymbolResult.Failure);
            }
            if (fieldOffsets == null || fieldArrayDimensions == null || fieldArraySizes == null || fieldArrayItems == null)
            {
                return SymbolResult.Failure;
            }
            if (!isExtended)
            {
                // Legacy callers must size each flat array for MAX_FIELD_LIST_LEN fields. Extended
                // calls accept any size, and anything beyond the array is not written.
                if (fieldOffsets.Length < MAX_FIELD_LIST_LEN || fieldArrayDimensions.Length < MAX_FIELD_LIST_LEN || fieldArrayItems.Length < MAX_FIELD_LIST_LEN)
                {
                    return SymbolResult.Failure;
                }
            }
            if (fieldTypes == null)
            {
                return SymbolResult.Failure;
            }
            if (fieldNames == null)
            {
                return SymbolResult.Failure;
            }

            WalkerReport wr = report[symbolFileIndex];
            IList<Variable> globalVariableList = wr.GlobalVariables.Items;
            IList<Function> functionList = wr.Functions.Items;

            Variable ResultVariable = null;
            StructUnionLookUpTable tempStructUnionLookupTable = null;
            
            // check these Global variables
            string tempSymbolDataType = StripOff(symbolDataType, new string[] { "static ", "absolute ", "struct ", "union ", "*", " ", "(", ")", "[]" });
            // The stripped text is tried first as a variable name. If a structure/union variable
            // is found, its type tag replaces the text below.
            ResultVariable = FindVariable(globalVariableList, tempSymbolDataType, wr.IgnoreCase);
            if (ResultVariable == null)
            {
                // check local variables of all functions
                foreach (Function f in functionList)
                {
                    // A type tag declared locally in a function is taken from that function's
                    // table. This check runs before that function's locals and arguments are
                    // searched.
                    if (f.LocalStructUnionLookUpTable.FindStructUnionID(tempSymbolDataType, wr.IgnoreCase) != null)
                    {
                        tempStructUnionLookupTable = f.LocalStructUnionLookUpTable;
                        break;
                    }
                    ResultVariable = FindVariable(f.Locals.Items, tempSymbolDataType, wr.IgnoreCase);
                    if (ResultVariable != null)
                    {
                        tempStructUnionLookupTable = f.LocalStructUnionLookUpTable;
                        break;
                    }
                    ResultVariable = FindVariable(f.Args.Items, tempSymbolDataType, wr.IgnoreCase);
                    if (ResultVariable != null)
                    {
                        tempStructUnionLookupTable = f.LocalStructUnionLookUpTable;
                        break;
                    }
                }
            }
            if ((ResultVariable != null) && ResultVariable.IsStructUnion)
            {
                tempSymbolDataType = ResultVariable.GetStructUnionID;
            }

            if (!string.IsNullOrEmpty(tempSymbolDataType))
            {
                int counter = 0;
                
                StringCollection _pFieldTypes = new StringCollection();
                StringCollection _pFieldNames = new StringCollection();
                List<Int32> _pFieldOffsets = new List<Int32>();
                List<Int32> _pFieldArrayDimensions = new List<Int32>();
                List<List<Int32>> _pFieldArraySizes = new List<List<Int32>>();
                List<Int32> _pFieldArrayItems = new List<Int32>();

                MemberNode<string> memberNode = new MemberNode<string>(tempSymbolDataType);

                List<Variable> items = null;
                if (tempStructUnionLookupTable != null)
                {
                    // The local table found above wins. Otherwise, or if it lacks the tag, the
                    // global table is used. A tag in neither table is a Failure.
                    items = tempStructUnionLookupTable.FindStructUnionID(tempSymbolDataType, wr.IgnoreCase);
                }
                if (items == null)
                {
                    items = wr.GlobalStructUnionLookUpTable.FindStructUnionID(tempSymbolDataType, wr.IgnoreCase);
                }
                if (items == null)
                {
                    return (SymbolResult.Failure);
                }
                if (items.Count > 0)
                {
                    for (int i = 0; i < items.Count; ++i)
                    {
                        BuildMemberList(wr.GlobalStructUnionLookUpTable, tempStructUnionLookupTable, items[i], wr.IgnoreCase, String.Empty, 0, ref counter, memberNode, isExtended, _pFieldTypes, _pFieldNames, _pFieldOffsets, _pFieldArrayDimensions, _pFieldArraySizes, _pFieldArrayItems);
                    }
                }

                // A known type with no members returns Success with fields left unchanged and
                // nothing written.
                if (counter > 0)
                {
                    // fields reports every member found, even when legacy output stops at
                    // MAX_FIELD_LIST_LEN entries.
                    fields = counter;
                    int limit = (isExtended ? counter : Math.Min(counter, MAX_FIELD_LIST_LEN));
                    // Only rows inside the caller's 2D array are written. Each row is filled
                    // across its full width, with 0 past the field's real dimensions.
                    int maxDim = fieldArraySizes.GetUpperBound(0);
                    for (int i = 0; i < limit; ++i )
                    {
                        // Legacy output truncates types and names by TruncateTo with the type and
                        // ID limits. Extended output passes them through whole.
                        fieldTypes.Add((isExtended ? _pFieldTypes[i] : TruncateTo(_pFieldTypes[i], MAX_SYMBOL_TYPE_LEN)));
                        fieldNames.Add((isExtended ? _pFieldNames[i] : TruncateTo(_pFieldNames[i], MAX_SYMBOL_ID_LEN)));
                        if (fieldOffsets.Length > i)
                        {
                            fieldOffsets[i] = _pFieldOffsets[i];
                        }
                        if (fieldArrayDimensions.Length > i)
                        {
                            fieldArrayDimensions[i] = _pFieldArrayDimensions[i];
                        }
                        if (fieldArrayItems.Length > i)
                        {
                            fieldArrayItems[i] = _pFieldArrayItems[i];
                        }
                        if (maxDim >= i)
                        {
                            for (int j = 0, t = fieldArraySizes.GetUpperBound(1); j <= t; ++j)
                            {
                                // For a field with sizes {3, 4} and a width of 10, the row becomes
                                // 3, 4, then eight zeros.
                                fieldArraySizes[i, j] = (_pFieldArraySizes[i].Count> j) ? _pFieldArraySizes[i][j] : 0;
                            }
                        }
                    }
                }
    
                return SymbolResult.Success;
            }
            
            return SymbolResult.Failure;
        }
        /// <summary>
        /// Gets the array of structure/union variable fields information from the data of input symbol file index 0
        /// </summary>
        /// <param name="symbolDataType">The data type of the input symbol.</param>
        /// <param name="fields">The number of the fields.</param>
        /// <param name="fieldTypes">The string collection of the field types.</param>
        /// <param name="fieldNames">The string collection of the field names.</param>
        /// <param name="fieldOffsets">The offset addresses.</param>
        /// <param name="fieldArrayDimensions">The array of array dimensions.</param>
        /// <param name="fieldArraySizes">The array of the array sizes.</param>
        /// <param name="fieldArrayItems">The array of the number of elements in array.</param>
        /// <param name="symbolFileIndex">The file index.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        [Obsolete("This function is obsolete; use GetStructureFieldsEx() instead.")]
        public static SymbolResult GetStructureFields(string symbolDataType, ref int fields, StringCollection fieldTypes, StringCollection fieldNames, int[] fieldOffsets, int[] fieldArrayDimensions, int[] fieldArraySizes, int[] fieldArrayItems, int symbolFileIndex)
        {
            return GetStructureFieldsLegacy(symbolDataType, ref fields, fieldTypes, fieldNames, fieldOffsets, fieldArrayDimensions, fieldArraySizes, fieldArrayItems, symbolFileIndex);
        }
        /// <summary>
        /// Gets the array of structure/union variable fields information from the data of input symbol file index 0
        /// </summary>
        /// <param name="symbolDataType">The data type of the input symbol.</param>
        /// <param name="fields">The number of the fields.</param>
        /// <param name="fieldTypes">The string collection of the field types.</param>
        /// <param name="fieldNames">The string collection of the field names.</param>
        /// <param name="fieldOffsets">The offset addresses.</param>
        /// <param name="fieldArrayDimensions">The array of array dimensions.</param>
        /// <param name="fieldArraySizes">The array of the array sizes.</param>
        /// <param name="fieldArrayItems">The array of the number of elements in array.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        [Obsolete("This function is obsolete; use GetStructureFieldsEx() instead.")]
        public static SymbolResult GetStructureFields(string symbolDataType, ref int fields, StringCollection fieldTypes, StringCollection fieldNames, int[] fieldOffsets, int[] fieldArrayDimensions, int[] fieldArraySizes, int[] fieldArrayItems)
        {
            return GetStructureFieldsLegacy(symbolDataType, ref fields, fieldTypes, fieldNames, fieldOffsets, fieldArrayDimensions, fieldArraySizes, fieldArrayItems, 0);
        }
        /// <summary>
        /// Gets the array of structure/union variable fields information from the data of input symbol file index
        /// </summary>
        /// <param name="symbolDataType">The data type of the input symbol.</param>
        /// <param name="fields">The number of the fields.</param>
        /// <param name="fieldTypes">The string collection of the field types.</param>
        /// <param name="fieldNames">The string collection of the field names.</param>
        /// <param name="fieldOffsets">The offset addresses.</param>
        /// <param name="fieldArrayDimensions">The array of array dimensions.</param>
        /// <param name="fieldArraySizes">The 2D array of the array sizes.</param>
        /// <param name="fieldArrayItems">The array of the number of elements in array.</param>
        /// <param name="symbolFileIndex">The file index.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        public static SymbolResult GetStructureFieldsEx(string symbolDataType, ref int fields, StringCollection fieldTypes, StringCollection fieldNames, int[] fieldOffsets, int[] fieldArrayDimensions, int[,] fieldArraySizes, int[] fieldArrayItems, int symbolFileIndex)
        {
            return GetStructureFields(symbolDataType, ref fields, fieldTypes, fieldNames, fieldOffsets, fieldArrayDimensions, fieldArraySizes, fieldArrayItems, symbolFileIndex, true);
        }
        /// <summary>
        /// Gets the array of structure/union variable fields information from the data of input symbol file index 0
        /// </summary>
        /// <param name="symbolDataType">The data type of the input symbol.</param>
        /// <param name="fields">The number of the fields.</param>
        /// <param name="fieldTypes">The string collection of the field types.</param>
        /// <param name="fieldNames">The string collection of the field names.</param>
        /// <param name="fieldOffsets">The offset addresses.</param>
        /// <param name="fieldArrayDimensions">The array of array dimensions.</param>
        /// <param name="fieldArraySizes">The array of the array sizes.</param>
        /// <param name="fieldArrayItems">The array of the number of elements in array.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        public static SymbolResult GetStructureFieldsEx(string symbolDataType, ref int fields, StringCollection fieldTypes, StringCollection fieldNames, int[] fieldOffsets, int[] fieldArrayDimensions, int[,] fieldArraySizes, int[] fieldArrayItems)
        {
            return GetStructureFields(symbolDataType, ref fields, fieldTypes, fieldNames, fieldOffsets, fieldArrayDimensions, fieldArraySizes, fieldArrayItems, 0, true);
        }

        /// <summary>
        /// Gets the metadata item names.
        /// </summary>
        /// <param name="names">The metadata item names.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        public static SymbolResult GetMetadataItemNames(StringCollection names)
        {
            return GetMetadataItemNames(names, 0);
        }
        /// <summary>
        /// Gets the metadata item names from symbol file index.
        /// </summary>
        /// <param name="names">The metadata item names.</param>
        /// <param name="symbolFileIndex">The symbol file index.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        public static SymbolResult GetMetadataItemNames(StringCollection names, int symbolFileIndex)
        {
            if (symbolFileIndex < 0 || symbolFileIndex >= MAX_SYMBOL_FILES)
            {
                return SymbolResult.Failure;
            }
            if (names == null)
            {
                return SymbolResult.Failure;
            }
            if (report[symbolFileIndex] == null)
            {
                return SymbolResult.Failure;
            }
            if (!report[symbolFileIndex].FileType.Equals(SymbolFileType.XYM))
            {
                return SymbolResult.Failure;
            }

            // Names are copied in the dictionary's key order and appended to the caller's
            // collection.
            string[] _names = new string[report[symbolFileIndex].MetadataCollection.Keys.Count];
            report[symbolFileIndex].MetadataCollection.Keys.CopyTo(_names, 0);
            names.AddRange(_names);

            return SymbolResult.Success;
        }

        /// <summary>
        /// Gets the value of a metadata item from symbol file index 0
        /// </summary>
        /// <param name="name">The name of the metadata item.</param>
        /// <param name="value">The value of the metadata item.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        public static SymbolResult GetMetadataValue(string name, ref string value)
        {
            return GetMetadataValue(name, ref value, 0);
        }
        /// <summary>
        /// Gets the value of a metadata item from symbol file index.
        /// </summary>
        /// <param name="name">The name of the metadata item.</param>
        /// <param name="value">The value of the metadata item.</param>
        /// <param name="symbolFileIndex">The symbol file index.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        public static SymbolResult GetMetadataValue(string name, ref string value, int symbolFileIndex)
        {
            if (symbolFileIndex < 0 || symbolFileIndex >= MAX_SYMBOL_FILES)
            {
                return SymbolResult.Failure;
            }
            if (String.IsNullOrEmpty(name))
            {
                return SymbolResult.Failure;
            }

            if (report[symbolFileIndex] == null)
            {
                return SymbolResult.Failure;
            }
            if (!report[symbolFileIndex].FileType.Equals(SymbolFileType.XYM))
            {
                return SymbolResult.Failure;
            }

            // An unknown name is Failure, and value is left unchanged.
            if (!report[symbolFileIndex].MetadataCollection.ContainsKey(name))
            {
                return SymbolResult.Failure;
            }

            value = report[symbolFileIndex].MetadataCollection[name];

            return SymbolResult.Success;
        }

        /// <summary>
        /// Gets the endianness of the input symbol file index 0
        /// </summary>
        /// <param name="value">The endianness enumeration</param>
        /// <returns>The SymbolResult enumeration.</returns>
        public SymbolResult GetEndianness(ref Endianness value)
        {
            return GetEndianness(0, ref value);
        }
        /// <summary>
        /// Gets the endianness of the input symbol file index
        /// </summary>
        /// <param name="symbolFileIndex">The symbol file index for symbol file.</param>
        /// <param name="value">The endianness enumeration</param>
        /// <returns>The SymbolResult enumeration.</returns>
        public SymbolResult GetEndianness(int symbolFileIndex, ref Endianness value)
        {
            if (symbolFileIndex < 0 || symbolFileIndex >= MAX_SYMBOL_FILES)
            {
                return SymbolResult.Failure;
            }
            if (report[symbolFileIndex] == null)
            {
                return SymbolResult.Failure;
            }
            if (!report[symbolFileIndex].FileType.Equals(SymbolFileType.XYM))
            {
                return SymbolResult.Failure;
            }

            // Enum.IsDefined on a string needs an exact, case-sensitive name match, so the
            // ignoreCase flag on Parse below never changes the outcome.
            if (!Enum.IsDefined(typeof(Endianness), report[symbolFileIndex].Endiannes))
            {
                return SymbolResult.Failure;
            }

            value = (Endianness)Enum.Parse(typeof(Endianness), report[symbolFileIndex].Endiannes, true);
            return SymbolResult.Success;
        }

        /// <summary>
        /// Gets the runtime instances from the symbol file index 0
        /// </summary>
        /// <param name="runtimeInstanceList">The collection of runtime instances.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        public static SymbolResult GetRuntimeInstances(out Sytavio.XYMLibrary.Runtime.BaseRuntimeInstance[] runtimeInstanceList)
        {
            return GetRuntimeInstances(out runtimeInstanceList, 0);
        }
        /// <summary>
        /// Gets the runtime instances from the input symbol file index
        /// </summary>
        /// <param name="runtimeInstanceList">The collection of runtime instances.</param>
        /// <param name="symbolFileIndex">The index for the input symbol file.</param>
        /// <returns>The SymbolResult enumeration.</returns>
        public static SymbolResult GetRuntimeInstances(out Sytavio.XYMLibrary.Runtime.BaseRuntimeInstance[] runtimeInstanceList, int symbolFileIndex)
        {
            // Set first so every failure path returns a null list.
            runtimeInstanceList = null;
            if (symbolFileIndex < 0 || symbolFileIndex >= MAX_SYMBOL_FILES)
            {
                return SymbolResult.Failure;
            }
            if (report[symbolFileIndex] == null)
            {
                return SymbolResult.Failure;
            }
            if (!report[symbolFileIndex].FileType.Equals(SymbolFileType.XYM))
            {
                return SymbolResult.Failure;
            }

            // ToArray returns a new array, so the caller cannot resize the stored list through it.
            runtimeInstanceList = report[symbolFileIndex].RuntimeInstances.ToArray();
            return SymbolResult.Success;
        }
    }
}
