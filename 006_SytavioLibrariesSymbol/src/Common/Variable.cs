/*
 * Models one declared symbol, whether a local, argument, struct or union member, function return
 * value or function pointer, and renders it as text. Setter methods fill in the storage
 * specifiers, a data type group with its payload in _data, pointer depth, array dimensions,
 * address or register, and source position. Function pointers are kept as a chain of Variables
 * linked through _funcPtrVar, and the innermost link supplies the ID and position that the outer
 * Variable reports. BuildDataType gives the type string without names or sizes, while ToString
 * gives the full declaration with names, sizes, location and indented nested members.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Antlr.Runtime.Tree;

namespace Sytavio.Libraries.Symbol.Common
{
    /// <summary>
    /// Class represent a local variable,  member of function, member of struct/union/class, a func ptr
    /// </summary>
    public class Variable:iItem
    {
        /// <summary>
        /// Nested members of a struct or union; null until AddMember adds one, and handed to
        /// StructUnionLookUpTable through ExtractNestedMembers.
        /// </summary>
        private List<Variable> _members;

        /// <summary>
        /// Moves the declarator parts (pointer depth, array sizes, extra array sizes and name) onto
        /// a new inner Variable that becomes the head of the function-pointer chain, with any
        /// previous chain hung below it; this Variable keeps only its base type and specifiers. For
        /// PtrNesting 1, ArraySizes [4] and ID "f", this ends with depth 0, no arrays and no own
        /// name, and the new link holds 1, [4] and "f". The _isFuncPtr flag is not changed here.
        /// </summary>
        public void TransferToInnerFunctionPointer(){
            Variable nv = new Variable();
            nv._ptrNesting = this._ptrNesting; this._ptrNesting = 0;
            if (this._arraySizes != null){
                nv._arraySizes = new List<int>(this._arraySizes.Count);
                nv._arraySizes.AddRange(this._arraySizes);
                this._arraySizes = null;
            }
            if (this._arrayExtSizes != null){
                nv._arrayExtSizes = new List<int>(this._arrayExtSizes.Count);
                nv._arrayExtSizes.AddRange(this._arrayExtSizes);
                this._arrayExtSizes = null;
            }
            nv._id = this._id; this._id = null;
            nv._funcPtrVar = this._funcPtrVar; this._funcPtrVar = nv;
        }


        public override bool Equals(object obj)
        {
            Variable rhs = (Variable) obj;

            // Compared fields are the name, address, register, function-pointer flag, pointer
            // depth, sign, group, ArraySizes element by element, _data, and the group-specific
            // type name or bit layout. Members, storage specifiers, extra array sizes and
            // positions are not compared.
            if (!this._id.Equals(rhs._id)) return false;
            if (this._addr != rhs._addr) return false;
            if (this._register != rhs._register) return false;
            
            if (this._isFuncPtr != rhs._isFuncPtr) return false;
            if (this._ptrNesting != rhs._ptrNesting) return false;
            if (this._signVariant != rhs._signVariant) return false;
            if (this._dtGroup != rhs._dtGroup) return false;

            // Two null array lists count as equal; one null and one non-null never do.
            if ( (this._arraySizes != null) || (rhs._arraySizes != null)){
                if (this._arraySizes == null || rhs._arraySizes == null) return false;
                if (this._arraySizes.Count != rhs._arraySizes.Count) return false;
                for (int i = 0; i < this._arraySizes.Count; i++) if (this._arraySizes[i] != rhs._arraySizes[i]) return false;
            }

            if (!this._data.Equals(rhs._data)) return false;

            // Struct, union and enum must also agree on the type name, and bit fields on width and
            // offset.
            switch (this._dtGroup){
                case DataTypeGroup.Structunion:
                case DataTypeGroup.Enum:
                    if (!this._dataTypeID.Equals(rhs._dataTypeID)) return false;
                    break;

                case DataTypeGroup.Bitfield:
                    if (this._bitlen != rhs._bitlen) return false;
                    if (this._shortoffset != rhs._shortoffset) return false;
                    break;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #region Property accessors
        // Variable address is either fixexd or offset to ...
        private bool _isFixedAddr;
        public bool IsFixedAddr { get { return this._isFixedAddr; } set {this._isFixedAddr = value;} }
        private int _addr;
        public int Addr { get { return this._addr; } set {this._addr = value;} }
        private string _id;
        public string ID { 
            // An empty own name falls through to the innermost function-pointer link's name.
            get { return (string.IsNullOrEmpty(this._id) ?  this._funcPtrID : this._id); } 
            set{this._id = value;} 
        }
        public string DataType { 
            get {return this.BuildDataType();} 
        }
        public string GetStructUnionID { get{
            // Null unless the group is Structunion and this Variable is not a function pointer.
            return (this.IsStructUnion ? this._dataTypeID : null);}}
        public bool IsStructUnion { get{
            return ((this._dtGroup == DataTypeGroup.Structunion) && !this._isFuncPtr);}}
        public bool IsArgument { get {return (this._stSpecifier2 == SCSpecifier.Argument);}}
        public bool IsIDReal { get { return !string.IsNullOrEmpty(this._id); } }

        private int  _fileIDPosInLine;
        private int _fileIDLine;
        // If IDReal get it from id, if Func use _funcPT id line
        public int Line { get { return (this._fileIDLine !=int.MinValue ? 
                                       this._fileIDLine : this._funcPtrIDLine);  } }
        /// <summary>
        /// Same fallback as Line: int.MinValue means no position of its own was recorded.
        /// </summary>
        public int CharPos { get {return (this._fileIDPosInLine != int.MinValue ?
                                        this._fileIDPosInLine : this._funcPtrIDCharPos);}}
    
        #endregion

        public Variable()
        {
            _members = null;

            _id = null;
            _isFixedAddr = false;
            // int.MinValue marks an unset address, position, bit width and offset; Line and
            // CharPos test for it to decide whether to fall back to the function-pointer chain.
            _addr = int.MinValue;
            _register = Register.None;
            _srcfile = null;
            _fileIDPosInLine = int.MinValue;
            _fileIDLine = int.MinValue;
            _isFuncPtr = false;
            _ptrNesting = 0;

            _arraySizes = null;
            _arrayExtSizes = null;
            _funcPtrVar = null;

            _signVariant = Variant.Compilerdefault;
            _stSpecifier1 = SCSpecifier.None;
            _stSpecifier2 = SCSpecifier.None;
            _dtGroup = DataTypeGroup.Undefined;
            _data = null;
            _dataTypeID = null;
            _bitlen = int.MinValue;
            _shortoffset = int.MinValue;

            _nestingLevel = 0;
            _isFuncReturnType = false;
        }

        #region funcptr

        /// <summary>
        /// Count of '*' tokens; BuildPtrPrefix turns 3 into "***".
        /// </summary>
        private int _ptrNesting;
        public int PtrNesting { get { return _ptrNesting; } set { _ptrNesting = value; } }

        private List<int> _arraySizes;
        public List<int> ArraySizes { 
            get { return _arraySizes; } 
            set { this._arraySizes = value; } 
        }

        private List<int> _arrayExtSizes;
        /// <summary>
        /// Dimensions that BuildFuncPtrString prints after the ")()" of a chain link.
        /// </summary>
        public List<int> ArrayExtSizes { get { return this._arrayExtSizes; } }

        private bool _isFuncPtr;

        // These are levels inside func - char  (*(baz)(int *)(())) []a
        // _arraySizes [0] applies to innermost level everything else applies to "after function"
        private bool _isFuncReturnType;
        private Variable _funcPtrVar;

        /// <summary>
        /// Only used once SetFuncPtr has run; otherwise these give null or int.MinValue, so ID,
        /// Line and CharPos get nothing from the chain.
        /// </summary>
        private string _funcPtrID { get { return (this._isFuncPtr ? GetInnerMost(this._funcPtrVar).ID : null); } }
    
        private int _funcPtrIDLine { get{return (this._isFuncPtr ? GetInnerMost(this._funcPtrVar).Line : int.MinValue);} }
        private int _funcPtrIDCharPos { get{return (this._isFuncPtr ? GetInnerMost(this._funcPtrVar).CharPos : int.MinValue);} }
        public Variable FuncPtrVar { get { return this._funcPtrVar; } }

        Variable backtrack = null;
        /// <summary>
        /// Follows FuncPtrVar links and returns the last non-null one; each visited link is stored
        /// in the backtrack field, which keeps its value between calls.
        /// </summary>
        private Variable GetInnerMost(Variable var){
            if (var != null)
            {
                backtrack = var;
                return GetInnerMost(var.FuncPtrVar);
            }
            return backtrack;
        }

        public void SetExtArray(List<CommonTree> array){
            if (array != null)
            {
                _arrayExtSizes = new List<int>(array.Count);
                // Each token's text is parsed as a decimal integer.
                foreach (CommonTree tree in array) _arrayExtSizes.Add(Convert.ToInt32(tree.Text));
            }
        }
        public void SetInnerFuncPtr(Variable var){_funcPtrVar = var;}
        public void SetFuncPtr(){ _isFuncPtr = true;}

        #endregion

        public void SetLineCharPos(int line, int pos)
        {
            _fileIDLine = line;
            _fileIDPosInLine = pos;
        }
        public int FileIdPosInLine { get { return _fileIDPosInLine; } set{_fileIDPosInLine = value;} }
        public int FileIdLine { get { return _fileIDLine; } set {_fileIDLine = value;} }

        private SourceFile _srcfile;
        public void SetSourceFile(SourceFile srcfile){ _srcfile = srcfile;}

        public SCSpecifier GetSpecifier2() { return this._stSpecifier2; }

        public void SetFuncReturnTypeFlag() { this._isFuncReturnType = true; }

        /// <summary>
        /// Returns the members and detaches them from this variable
        /// </summary>
        public List<Variable> ExtractNestedMembers()
        {
            // Afterwards GetMemberCount returns 0 and ToString prints no member lines.
            List<Variable> members = this._members;
            this._members = null;
            return members;
        }

        /// <summary>
        /// return format as defined in specification
        /// S1 {S2 {POINTER | FUNCTION} | . | [ ] } {. | [ ]}  34
        /// </summary>
        /// <returns></returns>

        private string BuildDataType(){

            StringBuilder stringBuilder = new StringBuilder();
            //  S1
            if (this._stSpecifier1 == SCSpecifier.Static){
                stringBuilder.Append(Tools.GetEnumDescription(this._stSpecifier1));
            }
            // S2 {S3}
            if (this._stSpecifier2 == SCSpecifier.Absolute)
                    stringBuilder.Append( this.NeedSpace(stringBuilder) + Tools.GetEnumDescription(this._stSpecifier2));
            
            switch (_dtGroup)
            {
                case DataTypeGroup.Structunion:
                    stringBuilder.Append(this.NeedSpace(stringBuilder) +
                        Tools.GetEnumDescription((StructUnionDT)this._data));
                    if (this._dataTypeID != null)
                    {
                        // Generated names starting with "__#" are left out, so an anonymous struct
                        // prints just its kind.
                        if (!this.IsAnonymous(this._dataTypeID)) stringBuilder.Append(" " + this._dataTypeID);
                    }
                    break;
                case DataTypeGroup.Enum:
                    if (this._data == null)
                    {
                        stringBuilder.Append(this.NeedSpace(stringBuilder) + Tools.GetEnumDescription(DataTypeGroup.Enum));
                    }
                    else
                    {
                        stringBuilder.Append(this.NeedSpace(stringBuilder) + "(" +
                            Tools.GetEnumDescription((PrimitiveDT)this._data) + ") " +
                            Tools.GetEnumDescription(DataTypeGroup.Enum));
                    }
                    if (this._dataTypeID != null) { stringBuilder.Append(" " + this._dataTypeID); }
                    break;
                case DataTypeGroup.Bitfield:
                    // The primitive is appended with no leading separator and is omitted for
                    // Compilerdefault; the bit-field word and the width with a b suffix follow, so
                    // width 3 ends in "3b".
                    PrimitiveDT pDt = (PrimitiveDT)this._data;
                    if (pDt != PrimitiveDT.Compilerdefault)
                        stringBuilder.Append(Tools.GetEnumDescription(pDt));
                    stringBuilder.Append(this.NeedSpace(stringBuilder) + Tools.GetEnumDescription(DataTypeGroup.Bitfield) + " " +
                        this._bitlen + "b");
                    break;
                case DataTypeGroup.Primitive:
                    if (this._signVariant != Variant.Compilerdefault)
                        stringBuilder.Append(this.NeedSpace(stringBuilder) + Tools.GetEnumDescription(this._signVariant));
                    stringBuilder.Append(this.NeedSpace(stringBuilder) +
                        Tools.GetEnumDescription(((PrimitiveDT)this._data)));
                    break;
            }

            // The stars are always preceded by a space, even when the builder is still empty.
            if (this._ptrNesting > 0)
                stringBuilder.Append(" " + this.BuildPtrPrefix(this._ptrNesting));
            if (this._isFuncPtr){
                // if dont need space just put it
                if (!stringBuilder[stringBuilder.Length - 1].Equals('*')) stringBuilder.Append(" ");
                // Passing false drops names and sizes, so the result describes the type only.
                stringBuilder.Append(this.BuildFuncPtrString(this._funcPtrVar, false));
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Includes bit field struct member line number column number 
        /// it ccan have empty 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Indents two spaces per nesting level, so a level 2 member starts with four spaces.
            if (this._nestingLevel > 0) sb.Append("".PadLeft(this._nestingLevel * 2, ' '));
            switch (_dtGroup)
            {
                case DataTypeGroup.Structunion:
                    sb.Append(Tools.GetEnumDescription((StructUnionDT)this._data));
                    if (this._dataTypeID != null) sb.Append(" " + this._dataTypeID);
                    break;
                case DataTypeGroup.Enum:
                    if (this._data != null) sb.Append("(" + Tools.GetEnumDescription((PrimitiveDT)this._data) + ") ");
                    sb.Append(Tools.GetEnumDescription(DataTypeGroup.Enum));
                    if (this._dataTypeID != null) sb.Append(" " + this._dataTypeID);
                    break;
                case DataTypeGroup.Bitfield:
                    PrimitiveDT pDt = (PrimitiveDT)this._data;
                    if (pDt != PrimitiveDT.Compilerdefault) 
                        sb.Append(Tools.GetEnumDescription(pDt) + " ");
                    sb.Append(Tools.GetEnumDescription(DataTypeGroup.Bitfield));
                    break;
                case DataTypeGroup.Primitive:
                    if (this._signVariant != Variant.Compilerdefault) 
                        sb.Append(Tools.GetEnumDescription(this._signVariant) + " ");
                    sb.Append(Tools.GetEnumDescription(((PrimitiveDT)this._data)));
                    break;
            }

            if (this._ptrNesting > 0)
                sb.Append(" " + this.BuildPtrPrefix(this._ptrNesting));

            // if not a func type or a returntype but a func ptr
            if (!this._isFuncReturnType || (this._isFuncReturnType && this._isFuncPtr))
            {
                if (this._id != null) sb.Append(" " + this._id);

                if (_dtGroup == DataTypeGroup.Bitfield)
                {
                    // A 3-bit field at offset 5 with ID "f" adds " f:3 (5)".
                    sb.Append(":" + this._bitlen + " ");
                    sb.Append("(" + this._shortoffset + ")");
                }

                if (this._arraySizes != null && this._arraySizes.Count > 0)
                    sb.Append(this.BuildArraySuff(this._arraySizes, true)); 

                if (this._isFuncPtr)
                    sb.Append( this.BuildFuncPtrString(this._funcPtrVar, true));
                // A register takes precedence over the address; otherwise a fixed address prints
                // as uppercase hex and an offset as decimal, so 255 prints as " at 0xFF" or "
                // offset 255".
                if (this._register == Register.None){
                    if (this._isFixedAddr){
                        sb.Append(" at 0x" + this._addr.ToString("X"));
                    }else{
                        sb.Append(" offset "+this._addr);
                    }
                }
                else
                {
                    sb.Append(" register " + Tools.GetEnumDescription(this._register));
                }
            }

            if (this._members != null){
                // Each member prints on its own line, indented by its own nesting level, and the
                // recursion covers members of members.
                foreach (Variable var in this._members) sb.Append("\n" + var);
            }
            return sb.ToString();
        }

        /// <summary>
        /// build an inner part only without closing brackets, pass null to start
        /// </summary>
        /// <param name="var"></param>
        /// <param name="appendID"></param>
        /// <returns></returns>
        private string BuildFuncPtrString(Variable var, bool appendID)
        {
            // With a null var only "(" is produced. Otherwise it writes the link's stars, then its
            // name or, when it has none, the next link's string recursively, then its arrays,
            // ")()" and its extra arrays. A link with PtrNesting 1, ID "fp" and no arrays gives
            // "(*fp)()" with appendID true and "(*)()" with false.
            StringBuilder sb = new StringBuilder();
            sb.Append("(");
            if (var != null){
                if (var.PtrNesting > 0) sb.Append( BuildPtrPrefix(var.PtrNesting));
                if (var.IsIDReal) { if(appendID) sb.Append(var.ID); }
                else{
                    sb.Append(BuildFuncPtrString(var.FuncPtrVar, appendID));
                }
                if (var.ArraySizes != null && var.ArraySizes.Count > 0) sb.Append(BuildArraySuff(var.ArraySizes, appendID));
                sb.Append(")()");
                if (var.ArrayExtSizes != null && var.ArrayExtSizes.Count > 0) sb.Append(BuildArraySuff(var.ArrayExtSizes, appendID));
            }
            return sb.ToString();
        }
        private string BuildArraySuff(IList<int> array, bool addDigits){
            StringBuilder sb = new StringBuilder();
            int i = 0;
            do{
                // Callers pass only non-empty lists, since the do-while always reads array[0]; [2,
                // 3] gives "[2][3]" with digits and "[][]" without.
                if(addDigits) 
                    sb.Append("[" + (array[i])+"]");
                else
                    sb.Append("[]");
                i++;
            }while (i < array.Count);
            return sb.ToString();
        }

        private string BuildPtrPrefix(int nesting){
            StringBuilder sb= new StringBuilder();
            int counter = nesting;
            // Runs at least once, so callers pass only positive depths; 2 gives "**".
            do{
                sb.Append("*");
                counter--;
            } while (counter > 0);
            return sb.ToString();
        }
        private string NeedSpace(StringBuilder sb) {
            // Separates a new word from earlier text but adds nothing at the start of the string.
            if (sb.Length > 0) return " "; else return "";
        }

        /// <summary>
        /// Only logic allowed by symbol file is "__#"
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool IsAnonymous(string name) {
            if (name == null) throw new Exception("Parameter 'name' cannot be null in bool IsAnonymous(string name)" );
            // Matches the prefix StructUnionLookUpTable uses for the names it generates.
            return (name.StartsWith("__#"));
        }

        /// <summary>
        /// Storage space declarations
        /// </summary>
        private SCSpecifier _stSpecifier1;
        private SCSpecifier _stSpecifier2;

        /// <summary>
        /// Data type basic groups  void, _Bool, variants char,  integers, float, enums
        /// structs, unions, bit fields, pointers, arrays, functions:  hashs are listed 
        /// with X's where the type is defined. {Note that void is not listed as specifically
        /// hashed even thought it can be hashed (as for a void pointer).}  While the basic
        /// data types are integrated into a hash, struct, union and enumerated data types
        /// are not. A special, hashed index is used to identify struct, union and
        /// enumerated
        /// </summary>
        private DataTypeGroup _dtGroup;
        /// <summary>
        /// Holds a boxed StructUnionDT for struct or union and a boxed PrimitiveDT for primitive,
        /// bit field and enum; BuildDataType and ToString cast it according to the group.
        /// </summary>
        private object _data;
        /// <summary>
        /// Name of the struct, union or enum type, possibly a generated "__#" name.
        /// </summary>
        private string _dataTypeID;
        private int _bitlen;
        /// <summary>
        /// Bit-field offset set by SetBitFieldDT and printed in parentheses after the width.
        /// </summary>
        private int _shortoffset;

        private int _nestingLevel;
        private Variant _signVariant;

        public int GetMemberCount()
        {
            if (this._members != null) return _members.Count;
            return 0;
        }
        public void SetAddr(bool isFixedAddr, string addr)
        {
            // A fixed address is parsed as hex and an offset as decimal, and IsFixedAddr is set to
            // match so ToString prints the value back in the same base.
            if (isFixedAddr)
            {
                this._isFixedAddr = true;
                _addr = Convert.ToInt32(addr, 16);
            }
            else
            {
                this._isFixedAddr = false;
                _addr = Convert.ToInt32(addr);
            }
        }
        public static PrimitiveDT ParsePrimitiveDT(string value)
        {
            if (string.IsNullOrEmpty(value)) return global::Sytavio.Libraries.Symbol.Common.PrimitiveDT.Compilerdefault;
            string modValue = value.ToLower();
            
            // Values are tried in the order Enum.GetValues returns them. The first value whose
            // lowercase description occurs anywhere in the lowercase text wins, so when one
            // description contains another, that order decides the result; no match gives
            // Compilerdefault.
            PrimitiveDT[] list = (PrimitiveDT[])Enum.GetValues(typeof(global::Sytavio.Libraries.Symbol.Common.PrimitiveDT));
            int compareValue = -1;
            for (int i = 0; i < list.Length; i++)
            {
                compareValue = modValue.IndexOf(global::Sytavio.Libraries.Symbol.Common.Tools.GetEnumDescription(list[i]).ToLower());
                if (compareValue != -1)
                {
                    return list[i];
                }
            }
            return global::Sytavio.Libraries.Symbol.Common.PrimitiveDT.Compilerdefault;
        }
        public void SetPrimitiveDTModifier(string value)
        {
            if (string.IsNullOrEmpty(value)) return;
            PrimitiveDT primDT = ParsePrimitiveDT(value);
            // When no primitive type is found, the sign is not examined either.
            if (primDT != PrimitiveDT.Compilerdefault) { SetPrimitiveDT(primDT); } else return;

            // if signed or unsighned
            Variant[] list = (Variant[])Enum.GetValues(typeof(Variant));
            int compareValue = -1;
            for (int i = 0; i < list.Length; i++)
            {
                // The sign match is case-sensitive and must start at position 0, unlike the type
                // match above, which ignores case and may occur anywhere; the first matching
                // Variant is applied.
                compareValue = value.IndexOf(global::Sytavio.Libraries.Symbol.Common.Tools.GetEnumDescription(list[i]));
                if (compareValue == 0) { SetModifier(list[i]); return; }
            }
        }
        public void SetPrimitiveDT(PrimitiveDT dt)
        {
            this._dtGroup = DataTypeGroup.Primitive;
            this._data = dt;
        }

        public void SetStructUnionDT(StructUnionDT dt, string id){
            this._dtGroup = global::Sytavio.Libraries.Symbol.Common.DataTypeGroup.Structunion;
            this._dataTypeID = id;
            this._data = dt;
        }
        public void SetEnumDT(PrimitiveDT dt, string id)
        {
            this._dtGroup = DataTypeGroup.Enum;
            this._dataTypeID = id;
            this._data = dt;
        }
        /// <summary>
        /// Leaves _data unchanged; with _data null the type prints as a plain enum.
        /// </summary>
        public void xymSetEnumDT(string id)
        {
            this._dtGroup = DataTypeGroup.Enum;
            this._dataTypeID = id;
        }
        public void SetBitFieldDT(string bitlen, PrimitiveDT dt, string shortoffset){
            this._dtGroup = global::Sytavio.Libraries.Symbol.Common.DataTypeGroup.Bitfield;
            this._data = dt;
            // Width and offset are parsed as decimal text.
            this._bitlen = Convert.ToInt32(bitlen);
            this._shortoffset = Convert.ToInt32(shortoffset);
        }

        public void SetSpecifiers(SCSpecifier sp1, SCSpecifier sp2)
        {
            this._stSpecifier1 = sp1;
            this._stSpecifier2 = sp2;
        }
        public void SetAsArgument() { _stSpecifier2 = SCSpecifier.Argument; }
        /// <summary>
        /// Setting false writes None, which also clears any other first specifier.
        /// </summary>
        public bool IsStatic { get { return (this._stSpecifier1 == SCSpecifier.Static);} set { this._stSpecifier1 = (value ? SCSpecifier.Static : SCSpecifier.None);}}
        public void SetModifier(Variant sign)
        {
            // Also forces the group to Primitive, replacing any struct, union, enum or bit-field
            // group set earlier.
            this._dtGroup = DataTypeGroup.Primitive;
            this._signVariant = sign;
        }

        /// <summary>
        /// Only the count of pointer tokens is kept.
        /// </summary>
        public void SetPtr(List<CommonTree> ptr) { if (ptr != null) this._ptrNesting = ptr.Count; }
        public void SetArray(List<CommonTree> array)
        { 
            if (array !=null){
                _arraySizes = new List<int>(array.Count);
                foreach (CommonTree tree in array) _arraySizes.Add(Convert.ToInt32(tree.Text));
            }
        }
        public void AddArrayDimension(int value){
            // Creates the list on first use, so dimensions build up across calls, whereas SetArray
            // replaces the whole list.
            if (_arraySizes == null ) _arraySizes = new List<int>();
            _arraySizes.Add(value);
        }

        public void AddMember(Variable member)
        {
            if (member != null)
            {
                if (_members == null) _members = new List<Variable>();
                _members.Add(member);
            }
        }

        public void ClearMembers(){  this._members = null; }

        /// <summary>
        /// Set nesting level for toString method only
        /// </summary>
        /// <param name="level"></param>
        public void SetNesting(int level) { this._nestingLevel = level; }

        private Register _register;
        public void SetRegister(Register reg) { this._register = reg; }
        
        private List<int> BuildArrayData(Variable var){
            // The link's own ArraySizes come before its ArrayExtSizes; when the link has no real
            // name, the inner chain's data is placed in front, so outer [2] with inner [3] yields
            // [3, 2].
            List<int> list = new List<int>();
            if (var.ArraySizes != null && var.ArraySizes.Count > 0)
                list.AddRange(var.ArraySizes);
            if (var.ArrayExtSizes != null && var.ArrayExtSizes.Count > 0)
                list.AddRange(var.ArrayExtSizes);
            if ( !var.IsIDReal && var.FuncPtrVar != null )
            {
                List<int> retList = BuildArrayData(var.FuncPtrVar);
                retList.AddRange(list);
                list = retList;
            }
            return list;
        }

        /// <summary>
        /// Returns array int
        /// </summary>
        public List<int> GetArrayData
        {
            // A new list is built on every read.
            get { return BuildArrayData(this); }
        }

    }

}
