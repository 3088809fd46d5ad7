/*
 * Mirrors IMemoryAreaFilter for ContentAndType arrays: Exclude and Select each take a params list
 * of MemoryType.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces {

    public interface ISRecordFileFilter {

        ContentAndType[] Exclude (ContentAndType[] srec_set, params MemoryType[] types_to_exclude);

        ContentAndType[] Select (ContentAndType[] srec_set, params MemoryType[] types_to_select);
    }
}
