/*
 * Builds an in-memory table of firmware variables, functions and structure layouts from a symbol
 * file or byte buffer read through the native SymbolAPI. Each CreateSymbols overload first has
 * SymbolAPI load the input and then queries it: LoadSymbolVariables lists every symbol and turns
 * each into a Variable, parsing struct types into Structure entries, and LoadSymbolFunctions does
 * the same for functions. The overload that takes an external XML file then overlays its entries,
 * replacing native ones of the same name. Parsing shares the structures dictionary and the
 * knownStructures list, which together keep nested or mutually referring types from being parsed
 * twice or without end. The public lookups scan the dictionaries linearly to turn addresses into
 * names, and virtual addresses into physical ones.
 */
using System;
using System.Data;
using System.IO;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Text;
using System.Resources;
using System.Diagnostics.CodeAnalysis;
using Sytavio.RENBETIX.Symbol.Interop;
namespace Sytavio.RENBETIX.Symbol
{
    public class Symbols
    {
        private Dictionary<string, Variable> variables = new Dictionary<string, Variable>();
        private Dictionary<string, Function> functions = new Dictionary<string, Function>();
        private Dictionary<string, Structure> structures = new Dictionary<string, Structure>();
        /// <summary>
        /// Names of struct and union types whose parsing has begun. A name that is here but not yet
        /// in structures is still being parsed and will not be entered again.
        /// </summary>
        private List<string> knownStructures = new List<string>();
        /// <summary>
        /// Filled from the XML file only in the external overload; its Variable and Function rows
        /// feed LoadExternalVariables and LoadExternalFunctions.
        /// </summary>
        private ExternalSymbols externalSymbols = new ExternalSymbols();
        private static readonly ResourceManager resourceManager = new ResourceManager("Sytavio.CTI.Symbol.Properties.Resources", typeof(Symbols).Assembly);
        /// <summary>
        /// The setters replace the whole dictionary; setting one to null makes the lookups below
        /// throw InvalidOperationException.
        /// </summary>
        public Dictionary<string, Variable> Variables
        {
            get { return variables; }
            set { variables = value; }
        }
        public Dictionary<string, Function> Functions
        {
            get { return functions; }
            set { functions = value; }
        }
        public Dictionary<string, Structure> Structures
        {
            get { return structures; }
            set { structures = value; }
        }
        /// <summary>
        /// The file must exist before SymbolAPI is asked to load it. The later SymbolAPI queries
        /// take no handle, so the load has to come first. The load result is passed on because an
        /// IAR result suppresses the function step.
        /// </summary>
        public static Symbols CreateSymbols(string symbolFileName)
        {
            Symbols symbols = new Symbols();
            if (!File.Exists(symbolFileName))
            {
                throw new FileNotFoundException(Symbols.resourceManager.GetString("FileNotFoundException.SymbolFileName.NotFound"), symbolFileName);
            }
            SymbolResult symbolResult = SymbolAPI.LoadSymbolFile(symbolFileName, Convert.ToInt32(false));
            if (symbolResult == SymbolResult.Failure)
            {
                throw new SymbolsException(Symbols.resourceManager.GetString("SymbolsException.LoadSymbolFile.Failure"));
            }
            symbols.LoadSymbolVariables();
            symbols.LoadSymbolFunctions(symbolResult);
            return symbols;
        }
        /// <summary>
        /// Follows the same sequence as the file overload but reads an in-memory image, so no
        /// existence check is made.
        /// </summary>
        public static Symbols CreateSymbols(ref Byte[] symbolBuffer)
        {
            Symbols symbols = new Symbols();
            SymbolResult symbolResult = SymbolAPI.LoadSymbolBuffer(ref symbolBuffer, Convert.ToInt32(false));
            if (symbolResult == SymbolResult.Failure)
            {
                throw new SymbolsException(Symbols.resourceManager.GetString("SymbolsException.LoadSymbolBuffer.Failure"));
            }
            symbols.LoadSymbolVariables();
            symbols.LoadSymbolFunctions(symbolResult);
            return symbols;
        }
        /// <summary>
        /// Loads variables and structures only. Functions stays empty, so GetFunctionName returns
        /// an empty string for every address.
        /// </summary>
        public static Symbols CreateSymbols_WithoutSymbolFunction(ref Byte[] symbolBuffer)
        {
            Symbols symbols = new Symbols();
            SymbolResult symbolResult = SymbolAPI.LoadSymbolBuffer(ref symbolBuffer, Convert.ToInt32(false));
            if (symbolResult == SymbolResult.Failure)
            {
                throw new SymbolsException(Symbols.resourceManager.GetString("SymbolsException.LoadSymbolBuffer.Failure"));
            }
            symbols.LoadSymbolVariables();
            return symbols;
        }
        /// <summary>
        /// Both files are checked before anything is loaded. The XML is read after the native
        /// symbols so that its variables and functions replace native entries with the same name.
        /// </summary>
        public static Symbols CreateSymbols(string symbolFileName, string externalSymbolFileName)
        {
            Symbols symbols = new Symbols();
            if (!File.Exists(symbolFileName))
            {
                throw new FileNotFoundException(Symbols.resourceManager.GetString("FileNotFoundException.SymbolFileName.NotFound"), symbolFileName);
            }
            if (!File.Exists(externalSymbolFileName))
            {
                throw new FileNotFoundException(Symbols.resourceManager.GetString("FileNotFoundException.ExternalSymbolFile.NotFound"), externalSymbolFileName);
            }
            SymbolResult symbolResult = SymbolAPI.LoadSymbolFile(symbolFileName, Convert.ToInt32(false));
            if (symbolResult == SymbolResult.Failure)
            {
                throw new SymbolsException(Symbols.resourceManager.GetString("SymbolsException.LoadSymbolFile.Failure"));
            }
            symbols.LoadSymbolVariables();
            symbols.LoadSymbolFunctions(symbolResult);
            symbols.externalSymbols.ReadXml(externalSymbolFileName);
            symbols.LoadExternalVariables();
            symbols.LoadExternalFunctions();
            return symbols;
        }
        /// <summary>
        /// Scans linearly and returns the first function, in dictionary order, whose
        /// PhysicalAddress equals the argument exactly; an address inside a function body does not
        /// match. Returns an empty string when nothing matches.
        /// </summary>
        public string GetFunctionName(UInt32 physicalAddress)
        {
            string functionName = "";
            if (functions == null)
            {
                throw new InvalidOperationException(Symbols.resourceManager.GetString("InvalidOperationException.Symbols.IsNull"));
            }
            foreach (string name in functions.Keys)
            {
                Function function = functions[name];
                if (function.PhysicalAddress == physicalAddress)
                {
                    functionName = function.FunctionName;
                    break;
                }
            }
            return functionName;
        }
        /// <summary>
        /// Looks for an exact match on PhysicalAddress and returns the first hit in dictionary
        /// order, or an empty string when there is none. Unlike the IntPtr overload, it considers
        /// no size range.
        /// </summary>
        public string GetVariableName(UInt32 physicalAddress)
        {
            string variableName = "";
            if (variables == null)
            {
                throw new InvalidOperationException(Symbols.resourceManager.GetString("InvalidOperationException.Symbols.IsNull"));
            }
            foreach (string name in variables.Keys)
            {
                Variable variable = variables[name];
                if (variable.PhysicalAddress == physicalAddress)
                {
                    variableName = variable.VariableName;
                    break;
                }
            }
            return variableName;
        }
        /// <summary>
        /// Finds the variable whose virtual range holds the pointer, the range running from
        /// VirtualAddress up to but not including VirtualAddress plus Size. Example: VirtualAddress
        /// 0x1000 with Size 4 matches 0x1000 to 0x1003. A variable with Size 0 never matches, and
        /// only the low 32 bits of the pointer are compared.
        /// </summary>
        public string GetVariableName(IntPtr addressPtr)
        {
            string variableName = "";
            if (variables == null)
            {
                throw new InvalidOperationException(Symbols.resourceManager.GetString("InvalidOperationException.Symbols.IsNull"));
            }
            foreach (string name in variables.Keys)
            {
                Variable variable = variables[name];
                // The sum is a uint plus an int, which C# evaluates as long, so it does not wrap
                // at the top of the 32-bit range.
                if (variable.VirtualAddress <= unchecked((UInt32)addressPtr.ToInt64()) &&
                    variable.VirtualAddress + variable.Size > unchecked((UInt32)addressPtr.ToInt64()))
                {
                    variableName = variable.VariableName;
                    break;
                }
            }
            return variableName;
        }
        /// <summary>
        /// When no variable has that physical address, GetVariableName returns an empty string and
        /// the indexer throws KeyNotFoundException, unless some variable is keyed by the empty
        /// string.
        /// </summary>
        public IntPtr GetVariableVirtualAddressPtr(UInt32 physicalAddress)
        {
            if (variables == null)
            {
                throw new InvalidOperationException(Symbols.resourceManager.GetString("InvalidOperationException.Symbols.IsNull"));
            }

            string variableName = GetVariableName(physicalAddress);
            Variable variable = variables[variableName];
            return variable.VirtualAddressPtr;
        }
        /// <summary>
        /// Translates a pointer into a variable's mapped memory back to its firmware address by
        /// keeping the offset within the variable. Example: PhysicalAddress 0x2000, VirtualAddress
        /// 0x1000 and pointer 0x1004 give 0x2000 + 0x1004 - 0x1000 = 0x2004. A pointer outside
        /// every variable fails at the indexer, as in GetVariableVirtualAddressPtr.
        /// </summary>
        public UInt32 GetVariablePhysicalAddress(IntPtr virtualAddressPtr)
        {
            if (variables == null)
            {
                throw new InvalidOperationException(Symbols.resourceManager.GetString("InvalidOperationException.Symbols.IsNull"));
            }
            string variableName = GetVariableName(virtualAddressPtr);
            Variable variable = variables[variableName];
            UInt32 offset = unchecked((UInt32)virtualAddressPtr.ToInt64());
            UInt32 physicalAddress = Convert.ToUInt32(variable.PhysicalAddress + offset - variable.VirtualAddress);
            return physicalAddress;
        }
        /// <summary>
        /// Native symbols that ParseVariable cannot resolve are dropped. A struct-typed variable
        /// has its TypeName reduced to the bare struct name and its Size replaced by the parsed
        /// structure's Size. A type spelled as just "struct" keeps its full name and Size 0.
        /// </summary>
        private void LoadSymbolVariables()
        {
            Int32 count = 0;
            Int32 maxNameLength = 0;
            SymbolResult symbolResult = SymbolResult.Success;
            // Getting symbols 
            StringCollection symbolNames = new StringCollection();
            Variable variable = null;
            Structure structure = null;
            // The full Int32 range requests every symbol; MAX_SYMBOL_LIST_LEN is passed to the native
            // call as a limit.
            symbolResult = SymbolAPI.GetSymbolsInRangeEx(int.MinValue, int.MaxValue, SymbolAPI.MAX_SYMBOL_LIST_LEN, ref count, symbolNames, ref maxNameLength);
            if (symbolResult == SymbolResult.Failure)
            {
                throw new ApplicationException(Symbols.resourceManager.GetString("Symbols.LoadVariables.GetSymbolsInRange.SymbolResult.Failure"));
            }
            string symbolName = null;
            try
            {
                foreach (string name in symbolNames)
                {
                    symbolName = name;
                    // Converting 'Symbol' class object to 'Variable' class object
                    variable = ParseVariable(name);
                    // Verifying type structs and loading fields accordingly
                    if (variable != null)
                    {
                        if (variable.TypeName.StartsWith("struct") ||
                            variable.TypeName.StartsWith("static struct"))
                        {
                            string structName = SymbolTypes.GetTypeName(variable.TypeName);
                            if (!string.IsNullOrEmpty(structName))
                            {
                                variable.TypeName = structName;
                                // A struct already parsed is not parsed again; later variables of
                                // that type take the Size of the stored structure.
                                if (!structures.ContainsKey(structName))
                                {
                                    structure = null;
                                    // The name is recorded before parsing so that a field of this
                                    // same type met during the recursive parse is not parsed
                                    // again. If parsing fails, the name stays here without a
                                    // structures entry, and a later variable of that type tries
                                    // again.
                                    knownStructures.Add(structName);
                                    structure = ParseStructure(variable.TypeName);
                                    if (structure != null)
                                    {
                                        // Keyed by StructureName, which ParseStructure sets from
                                        // GetTypeName on the bare name, so it matches structName
                                        // here.
                                        structures.Add(structure.StructureName, structure);
                                        // Updating structure object size
                                        variable.Size = structure.Size;
                                    }
                                }
                                else
                                {
                                    variable.Size = structures[structName].Size;
                                }
                            }
                        }
                        // Add throws on a duplicate name; that exception, like any other thrown in
                        // the loop, is rewrapped below.
                        variables.Add(name, variable);
                    }
                }
            }
            catch (Exception exception)
            {
                // The rethrown Exception carries only the original message plus the last symbol
                // name. The original exception's type and stack are not kept as an inner
                // exception.
                string message = "An error occurred while processing firmware symbols.\n";
                if (!string.IsNullOrEmpty(symbolName))
                {
                    message += "Last processed symbol: " + symbolName + "\n";
                }
                throw new Exception(message + "\n" + exception.Message);
            }
        }
        private void LoadSymbolFunctions(SymbolResult symbolResult)
        {
            // An IAR listing carries no debug frame: SymbolAPI lists no functions for it.
            if (symbolResult != SymbolResult.IarFormat)
            {
                Int32 count = 0;
                Int32 maxNameLength = 0;
                SymbolResult infoResult = SymbolResult.Success;
                // Getting functions
                StringCollection functionNames = new StringCollection();
                Function function = null;
                // Only functions that the native call reports between 0 and 0x1FFFF are listed. A
                // duplicate name makes functions.Add throw, and nothing here catches it.
                infoResult = SymbolAPI.GetFunctionsInRangeEx(0, 0x1FFFF, SymbolAPI.MAX_SYMBOL_LIST_LEN, ref count, functionNames, ref maxNameLength);
                if (infoResult == SymbolResult.Failure)
                {
                    throw new ApplicationException(Symbols.resourceManager.GetString("Symbols.LoadFunctions.GetFunctionsInRange.SymbolResult.Failure"));
                }
                foreach (string name in functionNames)
                {
                    function = ParseFunction(name);
                    if (function != null)
                    {
                        functions.Add(name, function);
                    }
                }
            }
        }
        /// <summary>
        /// Overlays the XML variables on those already loaded: each row replaces any variable of
        /// the same name and is marked External. Rows whose type name is exactly "struct" or
        /// "static struct" are skipped. Size comes from GetTypeSize alone, so a struct-typed
        /// external variable keeps Size 0 even when its structure is parsed below.
        /// </summary>
        private void LoadExternalVariables()
        {
            Variable variable = null;
            foreach (ExternalSymbols.VariableRow variableRow in externalSymbols.Variable)
            {
                if (!(variableRow.TypeName == "struct" ||
                    variableRow.TypeName == "static struct"))
                {
                    variable = new Variable();
                    variable.VariableName = variableRow.VariableName;
                    variable.PhysicalAddress = variableRow.PhysicalAddress;
                    variable.VirtualAddressPtr = IntPtr.Zero;
                    variable.TypeName = variableRow.TypeName;
                    variable.Type = SymbolTypes.MapDotNetType(variableRow.TypeName);
                    variable.ElementsNumber = variableRow.ElementsNumber;
                    variable.Size = SymbolTypes.GetTypeSize(variableRow.TypeName);
                    variable.ArrayDimensions = variableRow.ArrayDimensions;
                    variable.InitialRead = variableRow.InitialRead;
                    variable.FinalWrite = variableRow.FinalWrite;
                    variable.External = true;
                    ExternalSymbols.ArrayRow[] arrayRows = variableRow.GetArrayRows();
                    // ArraySizes is sized by the row's ArrayDimensions, so a variable with more
                    // array child rows than dimensions throws IndexOutOfRangeException in the
                    // loop.
                    variable.ArraySizes = new Int32[variable.ArrayDimensions];
                    for (Int32 a = 0; a < arrayRows.Length; a++)
                    {
                        ExternalSymbols.ArrayRow arrayRow = arrayRows[a];
                        variable.ArraySizes[a] = (Int32)arrayRow["ArraySize"];
                    }
                    if (variable != null)
                    {
                        if (variables.ContainsKey(variable.VariableName))
                        {
                            variables.Remove(variable.VariableName);
                        }
                        variables.Add(variable.VariableName, variable);
                    }
                    // This check runs after the variable is stored, but the dictionary holds the
                    // same object, so the TypeName rewrite below is seen through it. This
                    // top-level parse does not add the name to knownStructures.
                    if (variable.TypeName.StartsWith("struct") ||
                        variable.TypeName.StartsWith("static struct"))
                    {
                        string structName = SymbolTypes.GetTypeName(variable.TypeName);
                        variable.TypeName = structName;
                        if (!structures.ContainsKey(structName))
                        {
                            Structure structure = null;
                            structure = ParseStructure(variable.TypeName);
                            if (structure != null)
                            {
                                if (structures.ContainsKey(structure.StructureName))
                                {
                                    structures.Remove(structure.StructureName);
                                }
                                structures.Add(structure.StructureName, structure);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Overlays the XML functions, each replacing any function of the same name and marked
        /// External. ReturnTypeName is kept as written, whereas ParseFunction strips struct and
        /// union keywords.
        /// </summary>
        private void LoadExternalFunctions()
        {
            Function function = null;
            foreach (ExternalSymbols.FunctionRow functionRow in externalSymbols.Function)
            {
                function = new Function();
                function.FunctionName = functionRow.FunctionName;
                function.PhysicalAddress = functionRow.PhysicalAddress;
                function.VirtualAddressPtr = IntPtr.Zero;
                function.ReturnTypeName = functionRow.ReturnTypeName;
                function.ReturnType = SymbolTypes.MapDotNetType(functionRow.ReturnTypeName);
                function.ParametersNumber = functionRow.ParametersNumber;
                function.External = true;
                ExternalSymbols.ParameterRow[] parameterRows = functionRow.GetParameterRows();
                function.ParameterTypeNames = new StringCollection();
                // The three parameter collections are pre-filled with ParametersNumber nulls so
                // that they can be written by index. A function with more parameter rows than
                // ParametersNumber fails with an out-of-range index.
                function.ParameterTypeNames.AddRange(new string[function.ParametersNumber]);
                function.ParameterTypes = new Type[function.ParametersNumber];
                function.ParameterNames = new StringCollection();
                function.ParameterNames.AddRange(new string[function.ParametersNumber]);
                function.ParameterSpecifiers = new StringCollection();
                function.ParameterSpecifiers.AddRange(new string[function.ParametersNumber]);
                for (Int32 a = 0; a < parameterRows.Length; a++)
                {
                    ExternalSymbols.ParameterRow parameterRow = parameterRows[a];
                    function.ParameterTypeNames[a] = parameterRow["ParameterTypeName"].ToString();
                    function.ParameterNames[a] = parameterRow["ParameterName"].ToString();
                    // A leading asterisk on the name marks a pointer parameter: the asterisk moves
                    // to the type name and the parameter becomes ref. Example: name "*buf" with
                    // type "unsigned char" becomes name "buf", type "unsigned char *", .NET type
                    // byte and specifier "ref". Parameters without it keep a null specifier.
                    if (function.ParameterNames[a].StartsWith("*"))
                    {
                        function.ParameterNames[a] = function.ParameterNames[a].Substring(1, function.ParameterNames[a].Length - 1);
                        function.ParameterTypeNames[a] = function.ParameterTypeNames[a] + " *";
                        function.ParameterSpecifiers[a] = "ref";
                    }
                    function.ParameterTypes[a] = SymbolTypes.MapDotNetType(function.ParameterTypeNames[a]);
                }
                if (function != null)
                {
                    if (functions.ContainsKey(function.FunctionName))
                    {
                        functions.Remove(function.FunctionName);
                    }
                    functions.Add(function.FunctionName, function);
                }
            }
        }
        /// <summary>
        /// Fetches one symbol's address, element count, type name and array shape from SymbolAPI,
        /// and returns null when the call fails. Size is the size of one element of the type, not
        /// multiplied by ElementsNumber. VirtualAddressPtr starts at zero until something assigns
        /// it.
        /// </summary>
        private Variable ParseVariable(string variableName)
        {
            Int32 physicalAddress = 0;
            Int32 elementsNumber = 0;
            string typeName = "";
            Int32 arraySize = 0;
            // Native output buffer; only its first arraySize entries are copied out.
            Int32[] arraySizes = new Int32[SymbolAPI.MAX_SYMBOL_ARRAY_DIM];
            Variable variable = null;
            SymbolResult result = SymbolAPI.GetSymbolInfoEx(variableName, ref physicalAddress, ref elementsNumber, ref typeName, ref arraySize, arraySizes);
            if (result != SymbolResult.Failure)
            {
                variable = new Variable();
                variable.VariableName = variableName;
                variable.PhysicalAddress = (UInt32)physicalAddress;
                variable.VirtualAddressPtr = IntPtr.Zero;
                variable.TypeName = typeName;
                variable.Type = SymbolTypes.MapDotNetType(typeName);
                variable.ElementsNumber = elementsNumber;
                variable.Size = SymbolTypes.GetTypeSize(typeName);
                if (arraySize > 0)
                {
                    variable.ArrayDimensions = arraySize;
                    variable.ArraySizes = new Int32[arraySize];
                    Array.Copy(arraySizes, variable.ArraySizes, arraySize);
                }
                else
                {
                    // A symbol with no reported dimensions is stored as one dimension. It takes
                    // whatever the native call left in the first slot of the buffer, which is 0 if
                    // the call wrote nothing there.
                    arraySize = 1;
                    variable.ArrayDimensions = 1;
                    variable.ArraySizes = new Int32[arraySize];
                    Array.Copy(arraySizes, variable.ArraySizes, arraySize);
                }
            }
            return variable;
        }
        /// <summary>
        /// Returns null when GetFunctionInfoEx fails. ReturnTypeName has the struct or union
        /// keyword stripped, but ReturnType is mapped from the unstripped name, so a struct return
        /// type gives System.Object.
        /// </summary>
        private Function ParseFunction(string functionName)
        {
            Int32 physicalAddress = 0;
            Int32 parametersNumber = 0;
            string returnTypeName = "";
            StringCollection parameterTypeNames = new StringCollection();
            StringCollection parameterNames = new StringCollection();
            Function function = null;
            SymbolResult result = SymbolAPI.GetFunctionInfoEx(functionName, ref physicalAddress, ref parametersNumber, ref returnTypeName, parameterTypeNames, parameterNames);
            if (result != SymbolResult.Failure)
            {
                function = new Function();
                function.FunctionName = functionName;
                function.PhysicalAddress = (UInt32)physicalAddress;
                function.VirtualAddressPtr = IntPtr.Zero;
                function.ReturnTypeName = SymbolTypes.GetTypeName(returnTypeName);
                function.ReturnType = SymbolTypes.MapDotNetType(returnTypeName);
                function.ParametersNumber = parametersNumber;
                function.ParameterTypeNames = parameterTypeNames;
                function.ParameterNames = parameterNames;
                function.ParameterTypes = new Type[parametersNumber];
                function.ParameterSpecifiers = new StringCollection();
                // Pre-filled with nulls so that specifiers can be set by index. The loop below
                // assumes the native call returned no more type names than parametersNumber.
                function.ParameterSpecifiers.AddRange(new string[parametersNumber]);
                // Converting parameter type names to .NET types
                for (Int32 a = 0; a < parameterTypeNames.Count; a++)
                {
                    function.ParameterTypeNames[a] = SymbolTypes.GetTypeName(function.ParameterTypeNames[a]);
                    function.ParameterTypes[a] = SymbolTypes.MapDotNetType(function.ParameterTypeNames[a]);
                    // Parameter types are mapped from the stripped names. A struct parameter is
                    // therefore looked up through Type.GetType by its bare name and is null unless
                    // such a .NET type is loaded. A pointer-marked parameter becomes ref only when
                    // its type resolved.
                    if (function.ParameterNames[a].StartsWith("*"))
                    {
                        function.ParameterNames[a] = function.ParameterNames[a].Substring(1, function.ParameterNames[a].Length - 1);
                        if (function.ParameterTypes[a] != null)
                        {
                            function.ParameterSpecifiers[a] = "ref";
                        }
                    }
                }
            }
            return function;
        }
        /// <summary>
        /// Reads a struct or union layout from SymbolAPI and builds a Structure, recursing into
        /// nested struct and union fields. Any exception from the native call is swallowed and,
        /// like a failure result, yields null. Size is the sum, over the kept fields, of items
        /// times element size; field offsets are stored but play no part in it.
        /// </summary>
        private Structure ParseStructure(string typeName)
        {
            Int32 fieldsNumber = 0;
            StringCollection fieldNames = new StringCollection();
            StringCollection fieldTypeNames = new StringCollection();
            // Fixed output buffers: the layout is read into room for 500 fields, of which only
            // fieldsNumber entries are copied.
            Int32 arraySize = 500;
            Int32[] fieldOffsets = new Int32[arraySize];
            Int32[] fieldArrayDimensions = new Int32[arraySize];
            Int32[,] fieldArraySizes = new Int32[arraySize, SymbolAPI.MAX_SYMBOL_ARRAY_DIM];
            Int32[] fieldArrayItems = new Int32[arraySize];
            Structure subStructure = null;
            Structure structure = null;
            SymbolResult result = SymbolResult.Failure;
            try
            {
                result = SymbolAPI.GetStructureFieldsEx(typeName, ref fieldsNumber, fieldTypeNames, fieldNames, fieldOffsets, fieldArrayDimensions, fieldArraySizes, fieldArrayItems);
            }
            catch
            {
            }
            // fieldsNumber must not exceed the 500-entry buffers, or the Array.Copy calls below
            // throw.
            if (result != SymbolResult.Failure)
            {
                structure = new Structure();
                structure.StructureName = SymbolTypes.GetTypeName(typeName);
                structure.FieldsNumber = fieldsNumber;
                // FieldNames and FieldTypeNames are the very collections the native call filled,
                // not copies, so later edits through fieldNames or structure.FieldTypeNames change
                // both views.
                structure.FieldNames = fieldNames;
                structure.FieldTypeNames = fieldTypeNames;
                structure.FieldTypes = new Type[fieldsNumber];
                structure.FieldSkip = new Boolean[fieldsNumber];
                structure.FieldOffsets = new Int32[fieldsNumber];
                Array.Copy(fieldOffsets, structure.FieldOffsets, fieldsNumber);
                structure.FieldArrayDimensions = new Int32[fieldsNumber];
                Array.Copy(fieldArrayDimensions, structure.FieldArrayDimensions, fieldsNumber);
                structure.FieldArraySizes = new Int32[fieldsNumber];
                // Only the first dimension of each field's array sizes is kept.
                for (Int32 a = 0; a < fieldsNumber; a++)
                {
                    structure.FieldArraySizes[a] = fieldArraySizes[a, 0];
                }
                structure.FieldArrayItems = new Int32[fieldsNumber];
                Array.Copy(fieldArrayItems, structure.FieldArrayItems, fieldsNumber);
                // Converting type names to .NET types
                for (Int32 i = 0; i < fieldTypeNames.Count; i++)
                {
                    subStructure = null;
                    if (fieldTypeNames[i].StartsWith("struct") ||
                        fieldTypeNames[i].StartsWith("static struct"))
                    {
                        // The guard admits a sub-struct that is already parsed, to reuse it, or
                        // one never seen, to parse it. A name that is known but not yet in
                        // structures is still being parsed higher up, so that field is left
                        // unresolved. Example: parsing A reaches a field of type B, B's parse
                        // reaches a field of type A, and that field is skipped.
                        string subStructName = SymbolTypes.GetTypeName(fieldTypeNames[i]);
                        // This is needed to prevent recursive loops
                        if (subStructName != string.Empty && (structures.ContainsKey(subStructName) || !knownStructures.Contains(subStructName)))
                        {
                            // Because structure.FieldTypeNames is fieldTypeNames, this rewrite
                            // also makes the union test and MapDotNetType below see the bare name.
                            structure.FieldTypeNames[i] = subStructName;
                            if (!structures.ContainsKey(subStructName))
                            {
                                subStructure = null;
                                knownStructures.Add(subStructName);
                                subStructure = ParseStructure(subStructName);
                                if (subStructure != null)
                                {
                                    structures.Add(subStructName, subStructure);
                                }
                            }
                            else
                            {
                                subStructure = structures[subStructName];
                            }
                            if (subStructure != null)
                            {
                                structure.FieldArraySizes[i] = subStructure.Size;
                            }
                            // A struct field counts as one item of one dimension unless its name
                            // carries a [N] suffix, handled below.
                            structure.FieldArrayItems[i] = 1;
                            structure.FieldArrayDimensions[i] = 1;
                        }
                    }
                    if (fieldTypeNames[i].StartsWith("union") ||
                        fieldTypeNames[i].StartsWith("static union"))
                    {
                        string subStructName = SymbolTypes.GetTypeName(fieldTypeNames[i]);
                        // Unions are tracked in knownStructures, so a union containing itself
                        // is not parsed again.
                        if (!string.IsNullOrEmpty(subStructName) && (structures.ContainsKey(subStructName) || !knownStructures.Contains(subStructName)))
                        {
                            structure.FieldTypeNames[i] = subStructName;
                            if (!structures.ContainsKey(subStructName))
                            {
                                subStructure = null;
                                knownStructures.Add(subStructName);
                                // Parsed through ParseUnion, which runs ParseStructure, so a
                                // union's Size is the sum of its members rather than the size of
                                // the largest one.
                                subStructure = ParseUnion(subStructName);
                                if (subStructure != null)
                                {
                                    structures.Add(subStructName, subStructure);
                                }
                            }
                            else
                            {
                                subStructure = structures[subStructName];
                            }
                            if (subStructure != null)
                            {
                                structure.FieldArraySizes[i] = subStructure.Size;
                            }
                            structure.FieldArrayItems[i] = 1;
                            structure.FieldArrayDimensions[i] = 1;
                        }
                    }
                    // These entries will be ignored for setting/getting values
                    if (fieldNames[i].StartsWith("(*"))
                    {
                        structure.FieldSkip[i] = true;
                    }
                    // These entries can't be set by the algorithm...since we don't know the size and alignment
                    // we can't guess and pre-allocate memory for the nested (sub)structure
                    else if (fieldNames[i].Contains("."))
                    {
                        structure.FieldSkip[i] = true;
                        if (SymbolTypes.MapDotNetType(fieldTypeNames[i]) != typeof(void))
                        {
                            structure.FieldTypes[i] = SymbolTypes.MapDotNetType(fieldTypeNames[i]);
                        }
                    }
                    else
                    {
                        // A name like "buf[8]" is cut to "buf", and its count 8 becomes
                        // FieldArrayItems. A non-numeric count such as "[]" makes Convert.ToInt32
                        // throw. Only the first bracket pair is read, so the field is treated as
                        // one-dimensional.
                        if (fieldNames[i].Contains("["))
                        {
                            string tmp = fieldNames[i];
                            fieldNames[i] = fieldNames[i].Substring(0, fieldNames[i].IndexOf("["));
                            structure.FieldArrayItems[i] = Convert.ToInt32(tmp.Substring(tmp.IndexOf("[") + 1, tmp.IndexOf("]") - tmp.IndexOf("[") - 1));
                            structure.FieldArrayDimensions[i] = 1;
                            if (structure.FieldArraySizes[i] > 0)
                            {
                                // A size that is already known, such as a sub-struct's, is scaled
                                // by the count: a 6-byte struct field "s[3]" gets 18.
                                structure.FieldArraySizes[i] = structure.FieldArraySizes[i] * structure.FieldArrayItems[i];
                            }
                        }
                        // Non-array fields get one item, so the size sums below count them once.
                        if (structure.FieldArrayDimensions[i] <= 0)
                        {
                            structure.FieldArrayItems[i] = 1;
                        }
                        // Example: "buf[8]" of type "unsigned char" with no native size gets 1 * 8
                        // = 8 here, and then adds 8 * 1 = 8 to Size.
                        if (structure.FieldArraySizes[i] == 0)
                        {
                            structure.FieldArraySizes[i] = SymbolTypes.GetTypeSize(structure.FieldTypeNames[i]) * structure.FieldArrayItems[i];
                        }
                        structure.FieldTypes[i] = SymbolTypes.MapDotNetType(fieldTypeNames[i]);
                        // subStructure is set only for struct or union fields resolved in this
                        // iteration. Other fields, including unresolved struct fields, add their
                        // GetTypeSize result, which is 0 for struct and pointer types.
                        if (subStructure != null)
                        {
                            structure.Size += structure.FieldArrayItems[i] * subStructure.Size;
                        }
                        else
                        {
                            structure.Size += structure.FieldArrayItems[i] * SymbolTypes.GetTypeSize(structure.FieldTypeNames[i]);
                        }
                    }
                }
            }
            return structure;
        }
        private Structure ParseUnion(string typeName)
        {
            // We're just reusing the struct internally...
            return ParseStructure(typeName);
        }
        /// <summary>
        /// Raised by the CreateSymbols overloads when SymbolAPI reports a failure loading a file or
        /// buffer.
        /// </summary>
        public class SymbolsException : Exception
        {
            public SymbolsException()
            {
            }
            public SymbolsException(string message) : base(message)
            {
            }
            public SymbolsException(string message, Exception innerException) : base(message, innerException)
            {
            }
        }
    }
}
