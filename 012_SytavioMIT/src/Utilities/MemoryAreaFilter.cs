/*
 * Filters memory areas by their memory type, either keeping only the listed types or dropping
 * them. Both operations share one loop that applies a membership predicate to each area. The input
 * order and any duplicate areas are preserved.
 */
using System.Collections;

using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Utilities
{
    internal class MemoryAreaFilter : IMemoryAreaFilter
    {
        #region IMemoryAreaFilter Members

        /// <summary>
        /// Test applied to each area's type against the list of types passed by the caller.
        /// </summary>
        delegate bool Predicate(MemoryType member, MemoryType[] types);
        
        /// <summary>
        /// With no types given nothing is excluded, so the whole set comes back in a new array.
        /// </summary>
        public MemoryArea[] Exclude(MemoryArea[] area_set, params MemoryType[] types_to_exclude)
        {
            return (SelectAreas(new Predicate(NotMemberOf), area_set, types_to_exclude));
        }

        /// <summary>
        /// With no types given no area matches, so the result is empty.
        /// </summary>
        public MemoryArea[] Select(MemoryArea[] area_set, params MemoryType[] types_to_include)
        {
            return (SelectAreas(new Predicate(MemberOf), area_set, types_to_include));
        }

        private MemoryArea[] SelectAreas(Predicate predicate, MemoryArea[] area_set, params MemoryType[] types)
        {
            ArrayList selection = new ArrayList();

            foreach (MemoryArea area in area_set)
            {
                // Only the area's Type is tested; areas are copied in their original order.
                if (predicate(area.Type, types))
                {
                    selection.Add(area);
                }
            }

            return selection.ToArray(typeof(MemoryArea)) as MemoryArea[];
        }

        /// <summary>
        /// Linear search that returns on the first match, so duplicate types in the list do not
        /// change the result.
        /// </summary>
        private bool MemberOf(MemoryType member, MemoryType[] types)
        {
            foreach (MemoryType type in types)
            {
                if (type == member)
                { 
                    return (true); 
                }
            }

            return (false);
        }

        private bool NotMemberOf(MemoryType member, MemoryType[] types)
        {
            return( !MemberOf(member, types));
        }

        #endregion
    }
}
