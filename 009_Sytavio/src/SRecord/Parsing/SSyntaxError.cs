/*
 * Kinds of per-record failure; RecordHeaderUnknown is zero, the enum's default value.
 */
namespace Sytavio.SRecord.Parsing {
   public enum SSyntaxError {
      RecordHeaderUnknown = 0,
      RecordLengthError,
      RecordChecksumError,
      RecordAddressOutOfBounds,
      RecordContentsError
   }
}
