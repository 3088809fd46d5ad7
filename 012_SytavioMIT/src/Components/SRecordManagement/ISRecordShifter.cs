/*
 * Shift takes an ISRecord and a signed int offset and returns an ISRecord.
 */
using Sytavio.RENBETIX.SRec;

namespace Sytavio.MIT.Components.SRecordManagement {

    public interface ISRecordShifter {

        ISRecord Shift (ISRecord srec, int offset);
    }
}
