// Stand-in for Equin BindingListView's AggregateBindingListView<T> (the library is not served by any
// registry), written from 010's callers: one bindable view over the items of several source lists,
// filtered by a predicate and sorted by item properties. Each item is handed out wrapped in an
// ObjectView<T>; the sources themselves are never changed through the view.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Equin.ApplicationFramework
{
    public class AggregateBindingListView<T> : IBindingListView, ITypedList
    {
        private readonly BindingList<IList> sourceLists = new BindingList<IList>();
        private readonly List<IBindingList> hooked = new List<IBindingList>();
        private readonly Dictionary<object, ObjectView<T>> wrappers = new Dictionary<object, ObjectView<T>>(new IdentityComparer());
        private List<ObjectView<T>> items = new List<ObjectView<T>>();
        private Predicate<T> filter;
        private ListSortDescriptionCollection sortDescriptions;

        public AggregateBindingListView()
        {
            sourceLists.ListChanged += delegate { HookSources(); Refresh(); };
        }

        /// <summary>The lists whose items the view shows; adding or removing one refreshes the view.</summary>
        public BindingList<IList> SourceLists
        {
            get { return sourceLists; }
        }

        public ObjectView<T> this[int index]
        {
            get { return items[index]; }
        }

        public int Count
        {
            get { return items.Count; }
        }

        public event ListChangedEventHandler ListChanged;

        /// <summary>Shows only the source items for which the predicate holds.</summary>
        public void ApplyFilter(Predicate<T> includeItem)
        {
            if (includeItem == null)
            {
                throw new ArgumentNullException("includeItem");
            }
            filter = includeItem;
            Refresh();
        }

        public void RemoveFilter()
        {
            filter = null;
            Refresh();
        }

        /// <summary>Rebuilds the view from the source lists and tells the bound controls.</summary>
        public void Refresh()
        {
            List<ObjectView<T>> rebuilt = new List<ObjectView<T>>();
            HashSet<object> seen = new HashSet<object>(new IdentityComparer());
            foreach (IList source in sourceLists)
            {
                foreach (object item in source)
                {
                    if (item is T && Includes((T)item))
                    {
                        seen.Add(item);
                        rebuilt.Add(Wrap((T)item));
                    }
                }
            }
            // Wrappers of items that have left every source are dropped.
            List<object> gone = new List<object>();
            foreach (object key in wrappers.Keys)
            {
                if (!seen.Contains(key))
                {
                    gone.Add(key);
                }
            }
            foreach (object key in gone)
            {
                wrappers.Remove(key);
            }
            items = Sorted(rebuilt);
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        private bool Includes(T item)
        {
            return filter == null || filter(item);
        }

        private ObjectView<T> Wrap(T item)
        {
            ObjectView<T> view;
            if (!wrappers.TryGetValue(item, out view))
            {
                view = new ObjectView<T>(item);
                wrappers.Add(item, view);
            }
            return view;
        }

        private List<ObjectView<T>> Sorted(List<ObjectView<T>> list)
        {
            if (sortDescriptions == null || sortDescriptions.Count == 0)
            {
                return list;
            }
            // Sorted on the item properties in turn; equal items keep their source order.
            List<KeyValuePair<int, ObjectView<T>>> indexed = new List<KeyValuePair<int, ObjectView<T>>>();
            for (int i = 0; i < list.Count; i++)
            {
                indexed.Add(new KeyValuePair<int, ObjectView<T>>(i, list[i]));
            }
            indexed.Sort(delegate(KeyValuePair<int, ObjectView<T>> a, KeyValuePair<int, ObjectView<T>> b)
            {
                foreach (ListSortDescription sort in sortDescriptions)
                {
                    int result = Comparer.Default.Compare(sort.PropertyDescriptor.GetValue(a.Value.Object), sort.PropertyDescriptor.GetValue(b.Value.Object));
                    if (result != 0)
                    {
                        return sort.SortDirection == ListSortDirection.Ascending ? result : -result;
                    }
                }
                return a.Key.CompareTo(b.Key);
            });
            List<ObjectView<T>> sorted = new List<ObjectView<T>>();
            foreach (KeyValuePair<int, ObjectView<T>> pair in indexed)
            {
                sorted.Add(pair.Value);
            }
            return sorted;
        }

        private void HookSources()
        {
            foreach (IBindingList list in hooked)
            {
                list.ListChanged -= Source_ListChanged;
            }
            hooked.Clear();
            foreach (IList source in sourceLists)
            {
                IBindingList list = source as IBindingList;
                if (list != null && list.SupportsChangeNotification && !hooked.Contains(list))
                {
                    list.ListChanged += Source_ListChanged;
                    hooked.Add(list);
                }
            }
        }

        private void Source_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged && !IsSorted)
            {
                // A changed item that stays in (or out of) the view only needs its row redrawn.
                IList source = (IList)sender;
                object item = e.NewIndex >= 0 && e.NewIndex < source.Count ? source[e.NewIndex] : null;
                if (item is T)
                {
                    ObjectView<T> view;
                    int index = wrappers.TryGetValue(item, out view) ? items.IndexOf(view) : -1;
                    if ((index >= 0) == Includes((T)item))
                    {
                        if (index >= 0)
                        {
                            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
                        }
                        return;
                    }
                }
            }
            Refresh();
        }

        protected virtual void OnListChanged(ListChangedEventArgs e)
        {
            ListChangedEventHandler handler = ListChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #region Sorting and searching

        public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            ApplySort(new ListSortDescriptionCollection(new ListSortDescription[] { new ListSortDescription(property, direction) }));
        }

        public void ApplySort(ListSortDescriptionCollection sorts)
        {
            sortDescriptions = sorts;
            Refresh();
        }

        public void RemoveSort()
        {
            sortDescriptions = null;
            Refresh();
        }

        public bool IsSorted
        {
            get { return sortDescriptions != null && sortDescriptions.Count > 0; }
        }

        public PropertyDescriptor SortProperty
        {
            get { return IsSorted ? sortDescriptions[0].PropertyDescriptor : null; }
        }

        public ListSortDirection SortDirection
        {
            get { return IsSorted ? sortDescriptions[0].SortDirection : ListSortDirection.Ascending; }
        }

        public ListSortDescriptionCollection SortDescriptions
        {
            get { return sortDescriptions; }
        }

        public int Find(PropertyDescriptor property, object key)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (Equals(property.GetValue(items[i].Object), key))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Filters are predicates given to ApplyFilter; a filter expression string is not understood.
        /// Setting no expression leaves the predicate in place.
        /// </summary>
        public string Filter
        {
            get { return null; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    throw new NotSupportedException("Filter expressions are not supported; use ApplyFilter.");
                }
            }
        }

        public bool SupportsAdvancedSorting { get { return true; } }
        public bool SupportsFiltering { get { return true; } }
        public bool SupportsSorting { get { return true; } }
        public bool SupportsSearching { get { return true; } }
        public bool SupportsChangeNotification { get { return true; } }

        void IBindingList.AddIndex(PropertyDescriptor property) { }
        void IBindingList.RemoveIndex(PropertyDescriptor property) { }

        #endregion

        #region Read-only list

        public bool AllowNew { get { return false; } }
        public bool AllowEdit { get { return true; } }
        public bool AllowRemove { get { return false; } }
        public bool IsReadOnly { get { return true; } }
        public bool IsFixedSize { get { return true; } }
        public bool IsSynchronized { get { return false; } }
        public object SyncRoot { get { return this; } }

        object IList.this[int index]
        {
            get { return items[index]; }
            set { throw new NotSupportedException(); }
        }

        public bool Contains(object value)
        {
            return IndexOf(value) >= 0;
        }

        /// <summary>The position of an ObjectView, or of the view of a source item.</summary>
        public int IndexOf(object value)
        {
            ObjectView<T> view = value as ObjectView<T>;
            if (view == null && value != null)
            {
                wrappers.TryGetValue(value, out view);
            }
            return view == null ? -1 : items.IndexOf(view);
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)items).CopyTo(array, index);
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        object IBindingList.AddNew() { throw new NotSupportedException(); }
        int IList.Add(object value) { throw new NotSupportedException(); }
        void IList.Clear() { throw new NotSupportedException(); }
        void IList.Insert(int index, object value) { throw new NotSupportedException(); }
        void IList.Remove(object value) { throw new NotSupportedException(); }
        void IList.RemoveAt(int index) { throw new NotSupportedException(); }

        #endregion

        #region ITypedList

        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            return ObjectView<T>.GetItemProperties(null);
        }

        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            return typeof(T).Name;
        }

        #endregion

        /// <summary>Matches items by reference, so that equal items keep separate views.</summary>
        private class IdentityComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y) { return ReferenceEquals(x, y); }
            public int GetHashCode(object obj) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj); }
        }
    }
}
