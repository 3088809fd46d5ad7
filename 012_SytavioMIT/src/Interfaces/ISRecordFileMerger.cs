/*
 * Merge takes a ContentAndType array; strategy defaults to SRecordMergingStrategy.Immediate when
 * omitted.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces {

    public interface ISRecordFileMerger {

        ContentAndType[] Merge (ContentAndType[] contentToMerge, SRecordMergingStrategy strategy = SRecordMergingStrategy.Immediate);
    }
}
