/*
 * Holds one firmware symbol as built by Symbols: its name, physical address, address in mapped
 * memory, C and .NET types, byte size, array shape and per-variable flags. It only stores values.
 * Symbols fills them when parsing native or external symbols, and reads VirtualAddress and Size
 * for its address lookups. The debugger display shows the name, size and physical address.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Sytavio.RENBETIX.Symbol.Interop;
namespace Sytavio.RENBETIX.Symbol
{
    [DebuggerDisplay("Variable: {variableName} ({size} bytes) - Physical address: {physicalAddress}")]
    public class Variable
    {
        private string variableName;
        private UInt32 physicalAddress;
        private Int32 memoryBank;
        /// <summary>
        /// Zero when Symbols creates the variable; the virtual-address lookups in Symbols only find
        /// the variable after this is set.
        /// </summary>
        private IntPtr virtualAddressPtr;
        private string typeName;
        private Type type;
        private Int32 elementsNumber;
        /// <summary>
        /// For a scalar, the byte size of one element from SymbolTypes; for a struct variable
        /// loaded natively, the parsed structure's Size. It bounds the range that
        /// GetVariableName(IntPtr) matches, so 0 makes the variable unreachable by pointer.
        /// </summary>
        private Int32 size;
        private Int32 arrayDimensions;
        /// <summary>
        /// One entry per dimension; native loading always stores at least one.
        /// </summary>
        private Int32[] arraySizes;
        /// <summary>
        /// Set from the external XML row; native variables keep 0.
        /// </summary>
        private Int16 initialRead = 0;
        private Int16 finalWrite = 0;
        private Boolean skip = false;
        /// <summary>
        /// True for variables loaded from the external XML file, which replace native ones of the
        /// same name.
        /// </summary>
        private Boolean external = false;
        public string VariableName
        {
            get { return variableName; }
            set { variableName = value; }
        }
        public UInt32 PhysicalAddress
        {
            get { return physicalAddress; }
            set { physicalAddress = value; }
        }
        public Int32 MemoryBank
        {
            get { return memoryBank; }
            set { memoryBank = value; }
        }
        public IntPtr VirtualAddressPtr
        {
            get { return virtualAddressPtr; }
            set { virtualAddressPtr = value; }
        }
        public UInt32 VirtualAddress
        {
            // Keeps the low 32 bits of the pointer, so on a 64-bit process a pointer above the 32-bit
            // range loses its upper bits.
            get { return unchecked((UInt32)virtualAddressPtr.ToInt64()); }
        }
        public string TypeName
        {
            get { return typeName; }
            set { typeName = value; }
        }
        public Type Type
        {
            get { return type; }
            set { type = value; }
        }
        public Int32 ElementsNumber
        {
            get { return elementsNumber; }
            set { elementsNumber = value; }
        }
        public Int32 Size
        {
            get { return size; }
            set { size = value; }
        }
        public Int32 ArrayDimensions
        {
            get { return arrayDimensions; }
            set { arrayDimensions = value; }
        }
        public Int32[] ArraySizes
        {
            get { return arraySizes; }
            set { arraySizes = value; }
        }
        public Int16 InitialRead
        {
            get { return initialRead; }
            set { initialRead = value; }
        }
        public Int16 FinalWrite
        {
            get { return finalWrite; }
            set { finalWrite = value; }
        }
        public Boolean Skip
        {
            get { return skip; }
            set { skip = value; }
        }
        public Boolean External
        {
            get { return external; }
            set { external = value; }
        }
    }
}
