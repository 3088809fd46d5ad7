/*
 * Keeps an ordered list of address ranges as DataRegion items in a CollectionBase, with typed add,
 * remove, search and index members.
 */
using System;
using System.Collections;

namespace Sytavio.Bridge.Utilities
{
    public class DataRegion
    {
        public DataRegion()
        {
        }

        public uint ui32StartAddress = new uint();
        /// <summary>
        /// The stop address is inclusive: MatchMemoryMaps sets it to the last address of a run of
        /// non-zero data, so a run over 0x100 to 0x10F stores 0x10F.
        /// </summary>
        public uint ui32StopAddress = new uint();
    }


    public class DataRegions : CollectionBase
    {
        public void Add(DataRegion item)
        {
            // Call List.Add to actually add item to the CollectionBase.
            List.Add(item);
        }

        /// <summary>
        /// An index below zero, or at or past Count, is ignored rather than thrown.
        /// </summary>
        public void Remove(int index)
        {
            // make sure index is within the bounds
            if ((index > -1) && (index < Count))
                List.RemoveAt(index);
        }

        public bool Contains(DataRegion item)
        {
            return List.Contains(item);
        }

        public int IndexOf(DataRegion item)
        {
            return List.IndexOf(item);
        }

        public void CopyTo(DataRegion[] array, int index)
        {
            ((ICollection)this.List).CopyTo(array, index);
        }

        public DataRegion this[int index]
        {
            get { return (DataRegion)List[index]; }
            set { List[index] = value; }
        }
    }
}
