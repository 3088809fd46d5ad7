/*
 * Keeps items unique by their ID string. Add stores the first item seen for an ID; a later item
 * with the same ID is recorded as a DuplicateItem carrying its line, position and ID, and the
 * earlier stored item is returned instead. Items hands out a fresh list copy of the stored values
 * on each call.
 */
using System.Collections.Generic;

namespace Sytavio.Libraries.Symbol.Common
{
    public class ItemsTable<T> where T : iItem {
        public List<DuplicateItem> GetErrors(){ return _errors;}

        private List<DuplicateItem> _errors = new List<DuplicateItem>();
        private Dictionary<string, T> _dictionary = new Dictionary<string, T>();

        public IList<T> Items { get { return new List<T>(this._dictionary.Values)  ; } }

        public T Add(T item) {
            string index = item.ID;
            if (!this._dictionary.ContainsKey(index))
            {
                this._dictionary.Add(index, item);
                return item;
            }
            else { _errors.Add(new DuplicateItem() { Message = "Duplicate found at " + 
                                                                item.Line + ":" + item.CharPos + " " + index, Main = item }); }

            return this._dictionary[index];
       }


    }
}
