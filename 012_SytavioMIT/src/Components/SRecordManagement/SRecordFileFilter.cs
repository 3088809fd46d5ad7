/*
 * Filters a set of contents by memory type while keeping their original order. Select keeps
 * entries whose type appears in the given list, and Exclude keeps the others. Both pass through
 * SelectSrec with a membership predicate. An empty type list makes Select return nothing and
 * Exclude return every entry.
 */
using System;
using System.Collections;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components.SRecordManagement
{
    internal class SRecordFileFilter : ISRecordFileFilter
    {
        #region SRecord Filters methods
        public ContentAndType[] Exclude(ContentAndType[] srec_set, params MemoryType[] types_to_exclude)
        {
            return this.SelectSrec(this.NotMemberOf, srec_set, types_to_exclude);
        }

        public ContentAndType[] Select(ContentAndType[] srec_set, params MemoryType[] types_to_select)
        {
            return this.SelectSrec(this.MemberOf, srec_set, types_to_select);
        }
        #endregion

        #region Utility methods
        private ContentAndType[] SelectSrec(Predicate predicate, ContentAndType[] srec_set, params MemoryType[] types)
        {
            ArrayList result = new ArrayList();
            foreach (ContentAndType srec in srec_set)
            {
                if (predicate(srec.MemType, types))
                    result.Add(srec);
            }
            return (ContentAndType[])result.ToArray(typeof(ContentAndType));
        }

        /// <summary>
        /// Uses a linear scan, so repeated types in the list change nothing.
        /// </summary>
        private bool MemberOf(MemoryType member, MemoryType[] types)
        {
            foreach (MemoryType type in types)
                if (type == member)
                    return true;
            return false;
        }

        private bool NotMemberOf(MemoryType member, MemoryType[] types)
        {
            return !this.MemberOf(member, types);
        }
        #endregion

        #region Predicates
        /// <summary>
        /// A private delegate, declared so that MemberOf and NotMemberOf can be passed to
        /// SelectSrec interchangeably.
        /// </summary>
        delegate bool Predicate(MemoryType member, MemoryType[] types);
        #endregion
    }
}
