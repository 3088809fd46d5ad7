/*
 * Stores blocks of bytes keyed by their starting index and finds which block covers a given index.
 * ByteArrayFrameList keeps frames sorted by FirstIndex in a SortedList and remembers the position
 * of the last frame it found. A lookup for a nearby index therefore starts from that frame and
 * moves one frame at a time. Because the key sets the order, inserting or removing by position is
 * not supported.
 */
using System;
using System.Collections.Generic;

namespace Sytavio.SRecord
{
    /// <summary>
    /// A frame covers FirstIndex through FirstIndex + Items.Length - 1, inclusive.
    /// </summary>
    public class ByteArrayFrame
    {
        public uint FirstIndex { get; private set; }
        public byte[] Items { get; private set; }

        internal ByteArrayFrame(uint firstIndex, byte[] items)
        {
            FirstIndex = firstIndex;
            Items = items;
        }
    }

    internal class ByteArrayFrameAndPosition
    {
        public ByteArrayFrame Frame { get; set; }
        public uint Position { get; set; }
    }

    internal class ByteArrayFrameList : IList<ByteArrayFrame>
    {
        /// <summary>
        /// Keyed by FirstIndex, so adding two frames with the same start throws an
        /// ArgumentException from SortedList.
        /// </summary>
        private readonly SortedList<uint, ByteArrayFrame> _innerCollection;
        /// <summary>
        /// The lookup starts from this position, which stays within the collection's index range,
        /// or 0 when the list is empty.
        /// </summary>
        private int _lastAccessedIndex;

        public ByteArrayFrameList()
        {
            _innerCollection = new SortedList<uint, ByteArrayFrame>();
            _lastAccessedIndex = 0;
        }

        public void Add(ByteArrayFrame item)
        {
            _innerCollection.Add(item.FirstIndex, item);
            // Points the cache at the frame with the highest start, which need not be the frame
            // just added.
            _lastAccessedIndex = _innerCollection.Count - 1;
        }

        public ByteArrayFrame FindFrameCoveringPosition(uint i)
        {
            ByteArrayFrame FoundFrame = null;
            bool? movedUp = null;
            bool directionChanged = false;
            // An empty list skips this loop and returns null.
            for (int index = _lastAccessedIndex; index < _innerCollection.Count && index >= 0 && FoundFrame == null; )
            {
                var frame = _innerCollection.Values[index];

                if (i >= frame.FirstIndex)
                {
                    // A uint plus an int is evaluated as a long, so an empty frame at 0 gets an
                    // end of -1 and matches nothing instead of wrapping around.
                    if (i <= frame.FirstIndex + frame.Items.Length - 1)
                    {
                        FoundFrame = frame;
                        _lastAccessedIndex = index;
                    }
                    else
                    {
                        ++index;
                        //stop when the search turns back
                        directionChanged = movedUp == false;
                        movedUp = true;
                    }
                }
                else
                {
                    --index;
                    directionChanged = movedUp == true;
                    movedUp = false;
                }

                // A reversal means i lies in the gap between two adjacent frames. With frames at 0
                // and 32, each 16 bytes long, a cached index of 0 and i = 20, the first frame ends
                // at 15, so the walk moves up. The second frame starts at 32, so the walk moves
                // back down and stops with null.
                if (directionChanged)
                {
                    break;
                }

            }

            return FoundFrame;
        }

        public IEnumerator<ByteArrayFrame> GetEnumerator()
        {
            for (int i = 0; i < _innerCollection.Count; i++)
            {
                yield return _innerCollection.Values[i];
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int IndexOf(ByteArrayFrame item)
        {
            return _innerCollection.Values.IndexOf(item);
        }

        public void Insert(int index, ByteArrayFrame item)
        {
            throw new NotSupportedException();
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        public ByteArrayFrame this[int index]
        {
            get { return _innerCollection.Values[index]; }
            set
            {
                // The replacement is re-keyed by its own FirstIndex, so it can end up at a
                // different position than index.
                _innerCollection.RemoveAt(index);
                _innerCollection.Add(value.FirstIndex, value);
            }
        }

        public void Clear()
        {
            _innerCollection.Clear();
            _lastAccessedIndex = 0;
        }

        public bool Contains(ByteArrayFrame item)
        {
            // Matches by FirstIndex only, so any frame with the same start counts as contained.
            return _innerCollection.ContainsKey(item.FirstIndex);
        }

        public void CopyTo(ByteArrayFrame[] array, int arrayIndex)
        {
            _innerCollection.Values.CopyTo(array, arrayIndex);
        }

        public int Count { get { return _innerCollection.Count; } }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(ByteArrayFrame item)
        {
            bool removed = _innerCollection.Remove(item.FirstIndex);
            if (_lastAccessedIndex >= _innerCollection.Count)
            {
                // Pulls the cached position back inside the smaller collection.
                _lastAccessedIndex = Math.Max(0, _innerCollection.Count - 1);
            }
            return removed;
        }

        internal void ResetAndInitializeFromList(List<ByteArrayFrame> list)
        {
            if (list == null)
            {
                throw new SRecordException("Invalid list instance for the initialization of actual byte array frame list.");
            }

            // A duplicate start in list makes Add throw after the old contents have already been
            // cleared.
            Clear();
            foreach (var item in list)
            {
                Add(item);
            }
        }

    }
}
