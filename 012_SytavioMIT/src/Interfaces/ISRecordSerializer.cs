/*
 * Setup takes a header, record length and format and returns ISRecordSerializer, which allows
 * chaining; Serialize takes an ISRecord and an output path, with serializeOriginalContents
 * defaulting to false.
 */
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.RENBETIX.Motorola;

namespace Sytavio.MIT.Interfaces
{

    public interface ISRecordSerializer {

        ISRecordSerializer Setup (string srecordHeader, byte srecordLength, SRecordFormatCodes srecordFormat);

        void Serialize (ISRecord srec, string output_path, bool serializeOriginalContents = false);
    }
}
