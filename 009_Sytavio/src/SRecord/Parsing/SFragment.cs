/*
 * Groups the descriptors parsed from one fragment of the input; two fragments are equal when their
 * Records arrays match pairwise in order.
 */
using System;
using System.Linq;

namespace Sytavio.SRecord.Parsing {
    public class SFragment : IEquatable<SFragment> {

        #region Public Properties
        public SDescriptor[] Records { get; set; }
        #endregion
        

        #region IEquatable<SFragment> Members
        /// <summary>
        /// Both Records arrays, and other itself, must be non-null, since their Length is read
        /// without a check.
        /// </summary>
        public bool Equals(SFragment other) {
            if (this.Records.Length != other.Records.Length) return false;

            return !Records.Where((t, i) => !t.Equals(other.Records[i])).Any();
        }
        #endregion

    }
}
