/*
 * Setup takes a blank-check byte and returns ISRecordInspector, which allows a chained call; the
 * checks compare two ISRecord values, with the intersection check also taking noVerificationAreas,
 * or test one ISRecord for blankness.
 */
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces {

    public interface ISRecordInspector {

        ISRecordInspector Setup (byte blankCheckCharacter);

        bool CheckContentsAreEqual (ISRecord srec1, ISRecord srec2);

        bool CheckIntersectionContentsAreEqual (ISRecord srec1, ISRecord srec2, MemoryArea[] noVerificationAreas);

        bool CheckContentsAreBlank (ISRecord srec);
    }
}
