/*
 * Holds the outcome of parsing one S-record line: its type, count byte, address, data bytes, line
 * number and an optional syntax error. Equality compares every field, including Line, and compares
 * Contents byte by byte.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sytavio.SRecord.Parsing {
    public struct SDescriptor : IEquatable<SDescriptor> {

        #region Public Constructors
        /// <summary>
        /// Value fields are copied directly, but the copy gets its own Contents array, so changing
        /// bytes in one descriptor does not affect the other; null Contents stays null.
        /// </summary>
        public SDescriptor(SDescriptor other)
            : this() {
            // value members
            Type = other.Type;
            Length = other.Length;
            Address = other.Address;
            if (other.Contents != null) {
                byte[] newContents = new byte[other.Contents.Length];
                other.Contents.CopyTo(newContents, 0);
                Contents = newContents;
            }

            Line = other.Line;

            Error = other.Error;
        }
        #endregion


        #region Public Properties
        public SType Type { get; set; }
        public uint? Length { get; set; }
        public uint? Address { get; set; }
        public byte[] Contents { get; set; }
        public int Line { get; set; }
        public SSyntaxError? Error { get; set; }
        #endregion


        #region IEquatable<SDescriptor> Members
        /// <summary>
        /// Line takes part in equality, so two identical records on different lines are not equal.
        /// Nullable fields match only when both are null or both hold the same value.
        /// </summary>
        public bool Equals(SDescriptor other) {
            if (this.Type != other.Type) return false;

            if (!(this.Length == other.Length && this.Length.HasValue == other.Length.HasValue)) return false;

            if (!(this.Address == other.Address && this.Address.HasValue == other.Address.HasValue)) return false;

            if (this.Line != other.Line) return false;

            if (!(this.Error == other.Error && this.Error.HasValue == other.Error.HasValue)) return false;

            // Contents is null on records that were rejected; two null Contents compare equal.
            if (this.Contents == null || other.Contents == null) return this.Contents == other.Contents;
            if (this.Contents.Length != other.Contents.Length) return false;

            // Pairs each byte with the one at the same index in other; the length check above
            // guarantees the index stays in range.
            return !Contents.Where((t, i) => t != other.Contents[i]).Any();
        }
        #endregion

    }
}
