using System;
using System.Collections.Generic;

namespace Soldenix.Wg.Lpd.Daas
{
    ///<summary>
    /// A strongly typed collection of RemoteControlItems
    ///</summary>
    public class RciCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// Name of collection
        /// </summary>
        private  string _id = string.Empty;
        /// <summary>
        /// Default creator
        /// </summary>
        public RciCollection()
            : base()
        {

        }
        /// <summary>
        /// Create new instance of RciCollection and assign Id
        /// </summary>
        public RciCollection(string name)
            : base()
        {
            // The name becomes Id. TimeManager copies that Id onto the read and write collections
            // it fills.
            Id = name;
        }
        /// <summary>
        /// Get or set name of RciCollection.
        /// </summary>
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// Overriden ToString() to result in the name of this collection
        /// </summary>
        /// <returns> Name of the collection</returns>
        public override string ToString()
        {
            return Id;
        }
        /// <summary>
        /// Typed indexer. Returns the RemoteControlItem at the specified index.
        /// </summary>
        /// <param name="index">The requested item.</param>
        /// <returns>RemoteControlItem, or null if the index is past the end of the collection.</returns>
        public  RemoteControlItem this[int index]
        {
            get 
            {
                // Past the end this returns null instead of throwing, and TimeManager uses that to
                // detect the end of a write sequence. A negative index still throws.
                if (index >= List.Count)
                {
                    return null;
                }
                return (RemoteControlItem)List[index];
            }
            // The setter has no end guard, so an index past the end throws.
            set { List[index] = value; }
        }
        /// <summary>
        /// Typed indexer. Returns the RemoteControlItem with the specified Id.
        /// </summary>
        /// <param name="name">The Id of the requested RemoteControlItem</param>
        /// <returns>The requested RemoteControlItem, or null if the item is not found.</returns>
        public RemoteControlItem this[string name]
        {
            get 
            {
                RemoteControlItem rci = null;
                // Linear search with case-sensitive string equality. The first item with a
                // matching Id wins.
                for (int i = 0; i < List.Count; i++)
                {
                    rci = (RemoteControlItem)List[i];
                    if (rci.Id == name)
                    {
                        return (RemoteControlItem)List[i];
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Adds an object to the rear of the RciCollection.  
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int Add(RemoteControlItem value)
        {

            // Returns the index the new item was given.
            return (List.Add(value));

        }
        /// <summary>
        /// Determines the index of a specific RemoteControlItem in the RciCollection.
        /// </summary>
        /// <param name="value">The RemoteControlItem value to locate in the RciCollection. Can be null.</param>
        /// <returns>The index of value if found in the RciCollection; otherwise, -1. </returns>
        public int IndexOf(RemoteControlItem value)
        {
            return (List.IndexOf(value));
        }
        /// <summary>
        /// Inserts a RemoteControlItem to the RciCollection at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index where value should be inserted. Can be null.</param>
        /// <param name="value">The object to insert. value can be null.</param>
        public void Insert(int index, RemoteControlItem value)
        {
            List.Insert(index, value);
        }
        /// <summary>
        /// Removes the first occurrence of a specific object from the RciCollection.
        /// </summary>
        /// <param name="value">The object to remove from the RciCollection. Can be null.</param>
        public void Remove(RemoteControlItem value)
        {
            List.Remove(value);
        }
        /// <summary>
        /// Determines whether a RemoteControlItem is in the RciCollection.
        /// </summary>
        /// <param name="value">The RemoteControlItem value to locate in the RciCollection. Can be null.</param>
        /// <returns>true if RciCollection contains the specified value; otherwise, false. To determine whether RemoteControlItem is in the RciCollection, use the IndexOf method.</returns>
        public bool Contains(RemoteControlItem value)
        {
            return (List.Contains(value));
        }

        /// <summary>
        /// when you insert a RemoteControlItem, this is the only type of object that is allowed
        /// </summary>
        /// <param name="index"> index of the element that is set</param>
        /// <param name="value"> object to set in the list</param>
        /// <exception cref="ArgumentException"> if the value is not a RemoteControlItem</exception>
        protected override void OnInsert(int index, Object value)
        {
            // The check compares exact types, so a subclass of RemoteControlItem is rejected as
            // well.
            if (value.GetType() != typeof(RemoteControlItem))
            {
                throw new ArgumentException("value must be of type RemoteControlItem", "value");
            }
        }
        /// <summary>
        /// when you remove a RemoteControlItem, this is the only type of object that is supported
        /// </summary>
        /// <param name="index"> index of the element that is set</param>
        /// <param name="value"> object to remove from list</param>
        /// <exception cref="ArgumentException"> if the value is not a RemoteControlItem</exception>
        protected override void OnRemove(int index, Object value)
        {
            // Removal uses the same exact-type rule as insertion.
            if (value.GetType() != typeof(RemoteControlItem))
            {
                throw new ArgumentException("value must be of type RemoteControlItem", "value");
            }
        }
        /// <summary>
        /// Changes the value of the element at the specified position of the current RciCollection object to the specified RemoteControlItem. 
        /// </summary>
        /// <param name="index">index of the element that is set</param>
        /// <param name="oldValue">old object that is set to be changed</param>
        /// <param name="newValue">new value to set the object to</param>
        /// <exception cref="ArgumentException"> if the newValue is not a RemoteControlItem</exception>
        protected override void OnSet(int index, Object oldValue, Object newValue)
        {
            // Only newValue is checked. The old value is replaced as it stands.
            if (newValue.GetType() != typeof(RemoteControlItem))
            {
                throw new ArgumentException
                        ("newValue must be of type RemoteControlItem.", "newValue");
            }
        }
        /// <summary>
        /// Performs additional custom processes before setting a value in the RciCollection object. 
        /// </summary>
        /// <param name="value">value you wish to check for proper type</param>
        /// <exception cref="ArgumentException"> if the value is not a RemoteControlItem</exception>
        protected override void OnValidate(Object value)
        {
            // CollectionBase calls this before each insert, set and remove, so every entry is an
            // exact RemoteControlItem.
            if (value.GetType() != typeof(RemoteControlItem))
            {
                throw new ArgumentException("value must be of type RemoteControlItem.");
            }
        }
    }
}
