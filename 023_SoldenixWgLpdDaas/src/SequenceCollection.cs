using System;
using System.Collections.Generic;

namespace Soldenix.Wg.Lpd.Daas
{
    /// <summary>
    /// A strongly typed collection of RciCollections.
    /// </summary>
    public class SequenceCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// Getter and Setter of RciCollections of the SequenceCollection values
        /// </summary>
        public RciCollection this[int index]
        {
            // The cast holds because the validators admit only RciCollection.
            get { return (RciCollection)List[index]; }
            set { List[index] = value; }
        }
        /// <summary>
        /// Adds an object to the rear of the SequenceCollection.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int Add(RciCollection value)
        {
            // Returns the index the new collection was given.
            return (List.Add(value));
        }
        /// <summary>
        /// Determines the index of a specific RciCollection in the SequenceCollection.
        /// </summary>
        /// <param name="value">The RciCollection value to locate in the SequenceCollection. Can be null.</param>
        /// <returns>The index of value if found in the SequenceCollection; otherwise, -1.</returns>
        public int IndexOf(RciCollection value)
        {
            return (List.IndexOf(value));
        }
        /// <summary>
        /// Inserts an RciCollection to the SequenceCollection at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index where value should be inserted. Can be null.</param>
        /// <param name="value">The object to insert. value can be null.</param>
        public void Insert(int index, RciCollection value)
        {
            List.Insert(index, value);
        }
        /// <summary>
        /// Removes the first occurrence of a specific object from the SequenceCollection.
        /// </summary>
        /// <param name="value">The object to remove from the SequenceCollection. Can be null.</param>
        public void Remove(RciCollection value)
        {
            List.Remove(value);
        }
        /// <summary>
        /// Determines whether a RciCollection is in the SequenceCollection.
        /// </summary>
        /// <param name="value">The RciCollection value to locate in the SequenceCollection. Can be null.</param>
        /// <returns>true if SequenceCollection contains the specified value; otherwise, false. To determine whether RciCollection is in the SequenceCollection, use the IndexOf method.</returns>
        public bool Contains(RciCollection value)
        {
            return (List.Contains(value));
        }
        /// <summary>
        /// when you insert a RciCollection, this is the only type of object that is allowed
        /// </summary>
        /// <param name="index"> index of the element that is set</param>
        /// <param name="value"> object to set in the list</param>
        /// <exception cref="ArgumentException"> if the value is not a RciCollection</exception>
        protected override void OnInsert(int index, Object value)
        {
            // The check compares exact types, so a subclass of RciCollection is rejected as well.
            if (value.GetType() != typeof(RciCollection))
            {
                throw new ArgumentException("value must be of type RciCollection", "value");
            }
        }
        /// <summary>
        /// when you remove a RciCollection, this is the only type of object that is supported
        /// </summary>
        /// <param name="index"> index of the element that is set</param>
        /// <param name="value"> object to remove from list</param>
        /// <exception cref="ArgumentException"> if the value is not a RciCollection</exception>
        protected override void OnRemove(int index, Object value)
        {
            // Removal uses the same exact-type rule as insertion.
            if (value.GetType() != typeof(RciCollection))
            {
                throw new ArgumentException("value must be of type RciCollection", "value");
            }
        }
        /// <summary>
        /// Changes the value of the element at the specified position of the current SequenceCollection object to the specified RciCollection. 
        /// </summary>
        /// <param name="index">index of the element that is set</param>
        /// <param name="oldValue">old object that is set to be changed</param>
        /// <param name="newValue">new value to set the object to</param>
        /// <exception cref="ArgumentException"> if the newValue is not a RciCollection</exception>
        protected override void OnSet(int index, Object oldValue, Object newValue)
        {
            // Only newValue is checked. The old value is replaced as it stands.
            if (newValue.GetType() != typeof(RciCollection))
            {
                throw new ArgumentException
                        ("newValue must be of type RciCollection.", "newValue");
            }
        }
        /// <summary>
        /// Performs additional custom processes before setting a value in the SequenceCollection object. 
        /// </summary>
        /// <param name="value">value you wish to check for proper type</param>
        /// <exception cref="ArgumentException"> if the value is not an RciCollection</exception>
        protected override void OnValidate(Object value)
        {
            // CollectionBase calls this before each insert, set and remove, so the type is checked
            // here first and again in the matching hook.
            if (value.GetType() != typeof(RciCollection))
            {
                throw new ArgumentException("value must be of type RciCollection.");
            }
        }
    }
}
