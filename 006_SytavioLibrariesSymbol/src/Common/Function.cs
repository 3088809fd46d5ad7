/*
 * Holds one function's symbol record: a return-type Variable whose ID becomes the function's ID, a
 * hex address range, a decimal line range, and two ItemsTable collections that split added
 * Variables into arguments and locals by their second storage specifier. SetDT has to run before
 * Line, CharPos or ReturnDataType are read, because all three read through the return variable.
 * ToString prints the return type, name, ranges and then each argument and local on its own line.
 * Equals compares name, address range, return variable and arguments, but not lines or locals.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Sytavio.Libraries.Symbol.Common
{
    public class Function : iItem
    {
        private string _id;
        private Variable _returns;
        private int _lineStart;
        private int _lineEnd;
        private int _addrStart;
        private int _addrEnd;

        public override bool Equals(object obj)
        {
           // The argument is cast directly to Function, and arguments are then compared pairwise
           // in the order Items yields them.
           Function rhs = (Function) obj;

           if (!this._id.Equals(rhs._id)) return false;
           if (this._addrStart != rhs._addrStart) return false;
           if (this._addrEnd != rhs._addrEnd) return false;
           if (!this._returns.Equals(rhs._returns)) return false;
           
           IList<Variable> larg = this._args.Items;
           IList<Variable> rarg = rhs._args.Items;

           if (larg.Count != rarg.Count) return false;
           if (larg.Count > 0)
           {
               for (int i = 0; i < this._args.Items.Count; i++){
                   if (!larg[i].Equals(rarg[i])) return false;
               }
           }
           return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public string ID { get { return _id; } set {_id = value;} }
        /// <summary>
        /// Position comes from the return variable, which falls back to its function-pointer
        /// identifier when its own line is unset.
        /// </summary>
        public int Line { get { return this._returns.Line; } }
        public int CharPos { get { return _returns.CharPos;} }

        private SourceFile _srcfile;
        private int _fileIDPosInLine;
        private int _fileIDLine;

        private ItemsTable<Variable> _locals = new ItemsTable<Variable>();
        private ItemsTable<Variable> _args = new ItemsTable<Variable>();
        /// <summary>
        /// Each Function builds its own table, so anonymous struct and union names in it start
        /// again at "__#0".
        /// </summary>
        public StructUnionLookUpTable LocalStructUnionLookUpTable = new StructUnionLookUpTable();


        /// <summary>
        /// int.MinValue marks every numeric field as not yet set, the same sentinel Variable uses
        /// for its positions.
        /// </summary>
        public Function()
        {
            _id = null;
            _returns = null;
            _lineStart = int.MinValue;
            _lineEnd = int.MinValue;
            _addrStart = int.MinValue;
            _addrEnd = int.MinValue;
            _srcfile = null;
            _fileIDPosInLine = int.MinValue;
            _fileIDLine = int.MinValue;
        }

        public int AddrStart { get { return this._addrStart; } set {this._addrStart = value;} }
        public int AddrEnd { get { return this._addrEnd; } set {this._addrEnd = value;} }
        public ItemsTable<Variable> Locals { get {return this._locals;} }
        public ItemsTable<Variable> Args { get { return this._args; } }

        public void SetLineCharPos(int line, int pos)
        {
            this._fileIDLine = line;
            this._fileIDPosInLine = pos;
        }
        public void SetSourceFile(SourceFile srcfile) { this._srcfile = srcfile; }
        public void AddMember(Variable var) {
            if (var == null) return;
            // Variables flagged as Argument go to Args and all others to Locals; either table
            // keeps the first entry for a repeated ID and logs the later one as a duplicate.
            if (var.GetSpecifier2() == SCSpecifier.Argument)
            {
                this._args.Add(var);
            }else{
                _locals.Add(var);
            }
        }
        public void SetDT(Variable variable) { this._returns = variable; this._id = variable.ID; }
        public string ReturnDataType{get{return this._returns.DataType;} }

        public void SetLines(string linestart, string lineend) {
            this._lineStart = Convert.ToInt32(linestart);
            this._lineEnd = Convert.ToInt32(lineend);
        }
        public int LineStart { get{ return this._lineStart; } set{ this._lineStart = value; } }
        public int LineEnd { get { return this._lineEnd; } set { this._lineEnd = value; } }

        public void SetAddrs(string addrstart, string addrend) {
            // Addresses are parsed as base-16 text, so "1A2F" becomes 6703, while SetLines parses
            // decimal text.
            this._addrStart = Convert.ToInt32(addrstart, 16);
            this._addrEnd = Convert.ToInt32(addrend, 16);
        }

        public override string ToString() {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append(this._returns);
            stringBuilder.Append(" ");
            stringBuilder.Append(this._id + "()");
            stringBuilder.Append(" lines " + this._lineStart + " to " + this._lineEnd);
            stringBuilder.Append(" at 0x" + this._addrStart.ToString("X") + "-0x" + this._addrEnd.ToString("X"));

            // Each non-empty section starts with a newline that separates it from the header, and
            // each entry ends with its own newline.
            if (this._args.Items.Count > 0){
                stringBuilder.Append("\n");
                foreach (Variable var in this._args.Items) stringBuilder.Append(var + "\n");
            } 
            if (this._locals.Items.Count > 0){
                stringBuilder.Append("\n");
                foreach (Variable var in this._locals.Items) stringBuilder.Append(var + "\n");
            }
            return stringBuilder.ToString();
        }
    }
}
