/*
 * Stores struct and union member lists by name and records collisions. Update names an unnamed
 * entry "__#" followed by a running counter, the same prefix Variable.IsAnonymous tests for. It
 * then moves the variable's members into the table by detaching them from the variable, and a key
 * already present is logged as a DuplicateItem with both the variable and its detached members.
 * GetNextAnonymousName draws on the same counter, so names issued by either method do not repeat
 * within one table.
 */
using System.Collections.Generic;

namespace Sytavio.Libraries.Symbol.Common
{
    public class DuplicateItem
    {
        private string _message;
        public string Message { get { return this._message; } set { this._message = value; } }
        private object _main;
        public object Main { get { return _main; } set { this._main = value; } }
        private object _auxiliary;
        public object Auxiliary { get { return _auxiliary; } set { this._auxiliary = value; } }
        public override string ToString()
        {
            // Falls back to the type name when no message is set.
            return string.IsNullOrEmpty(this._message) ? base.ToString() : this._message;
        }
    }

    /// <summary>
    /// <structname, members>
    /// </summary>
    public class StructUnionLookUpTable
    {
        private string _anonymousPref;
        private int _anonymousCount;

        private List<DuplicateItem> _errors = new List<DuplicateItem >();
        private Dictionary<string, List<Variable>> _lookUpTable = new Dictionary<string, List<Variable>>();

        public StructUnionLookUpTable()
        {
            this._anonymousPref = "__#";
            this._anonymousCount = 0; 
            // avoids collitions in the table, ultimately returns a variable
        }

        public Dictionary<string, List<Variable>> GetTable() { return this._lookUpTable; }
        public List<DuplicateItem> GetErrors() { return this._errors; }

        public string GetNextAnonymousName(string name) {
            // Only null or empty names are replaced, and the counter advances only then, so
            // "__#0", "__#1" and so on are issued in call order.
            if (string.IsNullOrEmpty(name)) { name = (this._anonymousPref + this._anonymousCount); this._anonymousCount++; }
            return name;
        }

        public bool Find(string name) {
            if (string.IsNullOrEmpty(name)) return false;
            if (!this._lookUpTable.ContainsKey(name)) { return false; }
            return true;
        }
        public string Update(string key, Variable var) {
            if (string.IsNullOrEmpty(key)) {  key= this._anonymousPref + this._anonymousCount;    this._anonymousCount++; }
            if (!this._lookUpTable.ContainsKey(key)) {
                // ExtractNestedMembers clears the variable's own list, so after this call the
                // table holds the members and the variable prints without them; a variable with no
                // members is stored with a null list.
                this._lookUpTable.Add(key, var.ExtractNestedMembers());
            }else{
                // duplicate
                _errors.Add(new DuplicateItem(){ Message="Duplicate struct/union identifier: "+key, 
                                                Main = var, Auxiliary = var.ExtractNestedMembers()});
            }
            return key;
        }
        public List<Variable> FindStructUnionID(string id, bool ignoreCase){
            foreach(string key in this._lookUpTable.Keys){
                // Returns the first matching key in dictionary enumeration order; with ignoreCase
                // set, keys that differ only in case both match, and whichever is enumerated first
                // wins.
                if ( string.Compare(id, key, ignoreCase) == 0) return _lookUpTable[key];
            }
            // Null means no key matched.
            return null;
        }

    }
}
