/*
 * Merges several content/type entries. With Immediate, records of the same memory type are summed
 * into one S-record per type. With DelegateMergingToProgrammingAlgorithm, the first entry is
 * cloned and every later entry goes into its AdditionalContents. Input of zero or one entry is
 * returned as the same array, unchanged. GroupByType is used only by the Immediate path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Components.SRecordManagement
{
    internal class SRecordFileMerger : ISRecordFileMerger
    {
        /// <summary>
        /// Pairs all records of one memory type with that type, as built by GroupByType.
        /// </summary>
        public struct SRecordsByType
        {
            public ISRecord[] contents;
            public MemoryType type;

            public SRecordsByType(ISRecord[] contents, MemoryType type)
            {
                this.contents = contents;
                this.type = type;
            }
        }

        public ContentAndType[] Merge(ContentAndType[] contentToMerge, SRecordMergingStrategy strategy = SRecordMergingStrategy.Immediate)
        {
            ContentAndType[] mergedContents = contentToMerge;

            // A null array throws here when Length is read.
            if (contentToMerge.Length > 1)
            {
                switch (strategy)
                {
                    // merge immediately with no others checks 
                    case SRecordMergingStrategy.Immediate:
                        SRecordsByType[] contentsByTypes = GroupByType(contentToMerge);

                        List<ContentAndType> tmpList = new List<ContentAndType>();

                        foreach (SRecordsByType typesContents in contentsByTypes)
                        {
                            // Each group holds at least one record, because GroupByType creates a
                            // list only when adding a record to it.
                            System.Diagnostics.Trace.Assert(typesContents.contents.Length > 0);

                            ISRecord tmp = typesContents.contents[0];

                            for (uint i = 1; i < typesContents.contents.Length; ++i)
                            {
                                // Sum returns null on overlap, which aborts the whole merge. For
                                // example, internal-flash files A, B and C become (A+B)+C and give
                                // one FlashInternal entry.
                                tmp = tmp.Sum(typesContents.contents[i]);

                                if (tmp == null)
                                    throw new MITException("Failed to merge s-record files for memory type {0} because they overlap.", typesContents.type);
                            }

                            tmpList.Add(new ContentAndType(tmp, typesContents.type));
                        }

                        mergedContents = tmpList.ToArray();

                        break;

                    // delegate merging to algorithm
                    case SRecordMergingStrategy.DelegateMergingToProgrammingAlgorithm:
                        // The first entry is cloned, and its existing AdditionalContents stay
                        // ahead of the remaining entries. For example, [X with [Y], Z, W] gives
                        // one entry X' with [Y, Z, W]. Memory types are not grouped on this path.
                        ContentAndType tmpMemMap = contentToMerge.First().Clone();

                        List<ContentAndType> tmp2 = new List<ContentAndType>();

                        if (tmpMemMap.AdditionalContents != null)
                        {
                            tmp2.AddRange(tmpMemMap.AdditionalContents);
                        }

                        tmp2.AddRange(contentToMerge.Skip(1));

                        tmpMemMap.AdditionalContents = tmp2.ToArray();
                        mergedContents = new ContentAndType[] { tmpMemMap };
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("strategy");
                }
            }

            return mergedContents;
        }

        /// <summary>
        /// Groups records in a Hashtable keyed by MemType. Input order is kept within a group, but
        /// the order of the groups follows the Hashtable's key enumeration rather than the input
        /// order.
        /// </summary>
        private SRecordsByType[] GroupByType(ContentAndType[] content_to_group)
        {
            Hashtable contentsByTypesHash = new Hashtable();

            foreach (ContentAndType memCont in content_to_group)
            {
                // if not exist the key (memory type) then add it
                if (!contentsByTypesHash.ContainsKey(memCont.MemType))
                    contentsByTypesHash[memCont.MemType] = new ArrayList();

                ArrayList list = contentsByTypesHash[memCont.MemType] as ArrayList;

                // add the srecord
                list.Add(memCont.Contents);
            }

            // ------------ grouping contents by type --------------
            ArrayList muxed = new ArrayList();

            foreach (object key in contentsByTypesHash.Keys)
            {
                MemoryType type = (MemoryType)key;

                ArrayList tmp = contentsByTypesHash[key] as ArrayList;
                // ToArray with typeof(ISRecord) builds a typed array, so the cast with as
                // succeeds.
                SRecordsByType contsByType = new SRecordFileMerger.SRecordsByType(tmp.ToArray(typeof(ISRecord)) as ISRecord[], (MemoryType)key);

                muxed.Add(contsByType);
            }

            return muxed.ToArray(typeof(SRecordsByType)) as SRecordsByType[];
        }
    }
}
