/*
 * Names the S-record types, with Invalid first, and the kinds of record syntax error.
 */
namespace Sytavio.SRecord.Parsing
{
    public enum SType
    {
        Invalid, S0, S1, S2, S3, S5, S6, S7, S8, S9
    }

    public enum SSyntaxError
    {
        RecordHeaderUnknown, RecordLengthError, RecordChecksumError, RecordContentsError
    }
}
