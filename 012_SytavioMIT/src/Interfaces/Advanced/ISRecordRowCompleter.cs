/*
 * CompleteRows takes one ContentAndType and returns an ISRecord.
 */
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.Advanced {

    public interface ISRecordRowCompleter {
        ISRecord CompleteRows (ContentAndType typed_contents);
    }
}
