/*
 * Turns the text of an S-record file into arrays of SDescriptor, one array per fragment. Parse
 * splits the text into fragments on a fixed set of tag strings, splits each fragment into lines on
 * CR and LF, and hands each line to RetrieveSDescriptor with a running line number.
 * RetrieveSDescriptor checks the header, hex contents, count byte and checksum in that order. It
 * records the first failure in Error and stops; otherwise it fills Type, Length, Address and
 * Contents. Hex conversion is delegated to SByteParsing, and the instance holds only the input
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sytavio.SRecord.Parsing {
    class SParser {
        #region Class Constructor
        /// <summary>
        /// Only these nine headers are recognised; any other two-character prefix, including S4 and
        /// lowercase forms, makes RetrieveInfo return null.
        /// </summary>
        static SParser() {
            AcceptedHeaders = new Dictionary<string, SType>();

            AcceptedHeaders.Add("S0", SType.S0);
            AcceptedHeaders.Add("S1", SType.S1);
            AcceptedHeaders.Add("S2", SType.S2);
            AcceptedHeaders.Add("S3", SType.S3);
            AcceptedHeaders.Add("S5", SType.S5);
            AcceptedHeaders.Add("S6", SType.S6);
            AcceptedHeaders.Add("S7", SType.S7);
            AcceptedHeaders.Add("S8", SType.S8);
            AcceptedHeaders.Add("S9", SType.S9);
        }
        #endregion


        #region Public Constructors
        public SParser(string fileContents) {
            this.FileContents = fileContents;
        }
        #endregion


        #region Public Methods
        /// <summary>
        /// Line numbers start at 1 and continue across fragments: a first fragment with 3 records
        /// leaves the next fragment starting at 4. Empty lines are removed before counting, so Line
        /// is the position among non-empty lines, not the physical line in the file.
        /// </summary>
        public SFragment[] Parse() {
            List<SFragment> fragments = new List<SFragment>();
            
            int initialLineEntry = 1;

            foreach (var fragment in SplitFragment(FileContents)) {
                var sFragment = new SFragment() { Records = ParseRecords(fragment, initialLineEntry) };
                fragments.Add(sFragment);

                initialLineEntry += sFragment.Records.Count();
            }

            return fragments.ToArray();
        }
        #endregion


        #region Private Methods
        /// <summary>
        /// Null or empty input yields no fragments. Pieces between tags that are empty or
        /// whitespace-only are dropped, but a kept fragment may still hold whitespace-only lines,
        /// which later become RecordHeaderUnknown records.
        /// </summary>
        IEnumerable<string> SplitFragment(string fileContents) {
            if (!string.IsNullOrEmpty(fileContents)) {
                return fileContents.Split(FragmentSeparators, StringSplitOptions.RemoveEmptyEntries).Where(s => !string.IsNullOrEmpty(s.Trim()));
            }

            return new string[0];
        }

        SDescriptor[] ParseRecords(string fragment, int initialLine) {
            // The text is split on "\n" and "\r" separately with RemoveEmptyEntries. This way
            // "\r\n", "\n" and "\r" endings all work, and no empty record appears between the two
            // characters of "\r\n".
            string[] rawRecords = fragment.Split(RecordSeparators, StringSplitOptions.RemoveEmptyEntries);

            return rawRecords.Select((t, i) => RetrieveSDescriptor(t, initialLine + i)).ToArray();
        }

        /// <summary>
        /// A descriptor is returned for every line, whether or not it failed. On failure only Line,
        /// Error and possibly Type and Length are set, and Contents stays null.
        /// </summary>
        SDescriptor RetrieveSDescriptor(string line, int lineNumber) {
            var descriptor = new SDescriptor { Line = lineNumber };

            SRecordInfo? info = RetrieveInfo(line);

            if (info.HasValue && info.Value.Type == SType.Unknown) {
                descriptor.Error = SSyntaxError.RecordHeaderUnknown;
                return descriptor;
            }

            // A null info means the first two characters are not an accepted header.
            if (!info.HasValue) {
                descriptor.Error = SSyntaxError.RecordHeaderUnknown;
                return descriptor;
            }

            descriptor.Type = info.Value.Type;
            byte[] raw = info.Value.RawContents;

            // raw is null when the hex after the header fails to convert, and empty when the line
            // holds only the header, such as "S1".
            if (raw == null || raw.Length == 0) {
                descriptor.Error = SSyntaxError.RecordContentsError;
                return descriptor;
            }

            descriptor.Length = InterpretAsNumber(raw[0]);

            // The count byte must equal the number of bytes after it, and cover at least the
            // address bytes plus the checksum (3, or 4 for S2/S8, or 5 for S3/S7).
            if (!descriptor.Length.HasValue || descriptor.Length != raw.Length - 1 || descriptor.Length < MinimumLength(descriptor.Type)) {
                descriptor.Error = SSyntaxError.RecordLengthError;
                return descriptor;
            }

            // The checksum covers the count, address and data bytes, that is everything but the
            // last byte. Example: "S1030000FC" gives raw {0x03, 0x00, 0x00, 0xFC}. The count 3
            // equals 4 - 1, and the sum 0x03 gives 0xFF - 0x03 = 0xFC, which matches the final
            // byte, so the record is accepted with Address 0 and empty Contents.
            if (raw[raw.Length - 1] != ComputeChecksum(raw, 0, raw.Length - 2)) {
                descriptor.Error = SSyntaxError.RecordChecksumError;
                return descriptor;
            }

            // The address width depends on the type, and the data starts right after it. The
            // length passed to ExtractArray leaves out the count, address and checksum bytes, so
            // the trailing checksum never appears in Contents.
            switch (descriptor.Type) {
                case SType.S2:
                case SType.S8:
                    descriptor.Address = InterpretAsNumber(raw[1], raw[2], raw[3]);
                    descriptor.Contents = ExtractArray(raw, 4, raw.Length - 5);
                    break;

                case SType.S3:
                case SType.S7:
                    descriptor.Address = InterpretAsNumber(raw[1], raw[2], raw[3], raw[4]);
                    descriptor.Contents = ExtractArray(raw, 5, raw.Length - 6);
                    break;

                case SType.S6:
                    // S6 takes a three-byte address, and Contents is set to one zero byte rather
                    // than read from the record.
                    descriptor.Address = InterpretAsNumber(raw[1], raw[2], raw[3]);
                    descriptor.Contents = new byte[1];
                    break;

                default:
                    // S0, S1, S5 and S9 use a two-byte address.
                    descriptor.Address = InterpretAsNumber(raw[1], raw[2]);
                    descriptor.Contents = ExtractArray(raw, 3, raw.Length - 4);
                    break;
            }

            return descriptor;
        }

        /// <summary>
        /// Returns the number of address bytes plus one checksum byte for each type, used by the
        /// length check in RetrieveSDescriptor.
        /// </summary>
        uint MinimumLength(SType type) {
            if (type == SType.S2 || type == SType.S8) return 4;
            if (type == SType.S3 || type == SType.S7) return 5;
            return 3;
        }

        /// <summary>
        /// Copies up to length bytes from startIndex, stopping at the end of raw, so asking for
        /// more than remains gives a shorter array instead of an exception.
        /// </summary>
        byte[] ExtractArray(byte[] raw, int startIndex, int length) {
            var usableLength = Math.Min(length, raw.Length - startIndex);
            byte[] arr = new byte[usableLength];

            for (int i = 0; i < usableLength; i++) {
                arr[i] = raw[startIndex + i];
            }

            return arr;
        }

        /// <summary>
        /// The header is the first two characters, and everything after it, whatever its length,
        /// goes to SByteParsing. A line shorter than two characters yields a header that cannot
        /// match.
        /// </summary>
        SRecordInfo? RetrieveInfo(string line) {
            int currentIdx = 0;

            string header = ExtractString(line, ref currentIdx, 2);

            if (!AcceptedHeaders.ContainsKey(header)) return null;

            return new SRecordInfo {
                Type = AcceptedHeaders[header],
                RawContents = SByteParsing.InterpretAsByteArray(ExtractString(line, ref currentIdx, line.Length - currentIdx))
            };
        }

        /// <summary>
        /// Sums the bytes from startIndex through endIndex inclusive, keeps the low eight bits and
        /// subtracts them from 0xFF. Example: 0x13, 0x7A, 0xF0 sum to 0x17D; the low byte 0x7D
        /// gives 0xFF - 0x7D = 0x82.
        /// </summary>
        uint ComputeChecksum(byte[] contents, int startIndex, int endIndex) {
            uint temp = 0;

            for (int i = startIndex; i <= endIndex; i++) {
                var t = contents[i];
                temp += t;
            }

            temp &= 0xFF;
            temp = 0xFF - temp;

            return temp;
        }

        /// <summary>
        /// Reads the bytes as a big-endian number: the last byte has weight 1 and each earlier one
        /// 256 times more. Example: (0x12, 0x34, 0x56) gives 0x56 + 0x34 * 0x100 + 0x12 * 0x10000 =
        /// 0x123456. Returns null only when no bytes are given.
        /// </summary>
        uint? InterpretAsNumber(params byte[] items) {
            uint? acc = null;

            if (items.Length > 0) {
                acc = 0;
                uint multiply = 1;

                for (int i = items.Length - 1; i >= 0; i--) {
                    acc += items[i] * multiply;
                    multiply *= 0x100;
                }
            }

            return acc;
        }

        /// <summary>
        /// Takes up to length characters from idx and moves idx past them; when fewer remain, it
        /// returns the rest and moves idx to the end. Null or empty input, or idx already at the
        /// end, gives an empty string and leaves idx unchanged.
        /// </summary>
        string ExtractString(string input, ref int idx, int length) {
            if (string.IsNullOrEmpty(input) || idx >= input.Length) return string.Empty;

            string result;

            if (idx + length <= input.Length) {
                result = input.Substring(idx, length);
                idx += length;
            } else {
                result = input.Substring(idx);
                idx = input.Length;
            }

            return result;
        }
        #endregion


        #region Private Properties
        string FileContents { get; set; }
        #endregion


        #region Private Static Fields
        /// <summary>
        /// Text between these tag strings forms separate fragments; the tags themselves are
        /// discarded, and any text outside them also becomes fragments.
        /// </summary>
        static readonly string[] FragmentSeparators =
         new string[] { "<TextFieldCollection>", "<TextField>", "</TextField>", "</TextFieldCollection>" };
        static readonly string[] RecordSeparators = new string[] { "\n", "\r" };
        static readonly Dictionary<string, SType> AcceptedHeaders;
        #endregion



        #region Nested Types
        /// <summary>
        /// Carries the header type plus the converted bytes after it from RetrieveInfo to
        /// RetrieveSDescriptor.
        /// </summary>
        struct SRecordInfo {
            public SType Type { get; set; }
            public byte[] RawContents { get; set; }
        }
        #endregion
    }
}
