/*
 * Pairs an s-record's contents with the memory type they target, plus an optional array of
 * additional contents. The constructors that take no type default to FlashInternal. Pack builds
 * arrays with this instance first, so one or several items can go where arrays are expected.
 */
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.RENBETIX.Daas;
using Sytavio.RENBETIX.Motorola;

namespace Sytavio.MIT.Interfaces.Utilities
{
    public class ContentAndType
    {
        #region Constructors
        public ContentAndType()
        {
            this.Contents = null;
            this.MemType = MemoryType.FlashInternal;
        }

        public ContentAndType(ISRecord contents)
        {
            this.Contents = contents;
            this.MemType = MemoryType.FlashInternal;
        }

        public ContentAndType(ISRecord contents, MemoryType memType)
        {
            this.Contents = contents;
            this.MemType = memType;
        }
        #endregion

        #region Properties
        public ISRecord Contents { get; set; }
        public MemoryType MemType { get; set; }
        public ContentAndType[] AdditionalContents { get; set; }
        #endregion

        #region Public methods
        public ContentAndType[] Pack()
        {
            return new ContentAndType[] { this };
        }

        public ContentAndType[] Pack(ContentAndType other)
        {
            return new ContentAndType[] { this, other };
        }
        public ContentAndType[] Pack(ContentAndType[] others)
        {
            // The others array must not be null; an empty one gives an array holding only this
            // instance.
            ContentAndType[] result = new ContentAndType[others.Length + 1];
            result[0] = this;
            for (uint i = 0; i < others.Length; ++i)
                result[i + 1] = others[i];
            return result;
        }

        public override string ToString()
        {
            string contentsHash = (this.Contents == null ? "null" : this.Contents.GetHashCode().ToString());
            string additionalContents = this.AdditionalContents == null || this.AdditionalContents.Length == 0 ?
                string.Empty : "{" + this.AdditionalContents.Length + "}";
            // Produces text such as "12345:(FlashInternal,678){2}": this object's hash, the memory
            // type, the contents' hash or "null", and the number of additional contents when there
            // are any.
            return string.Format("{0}:({1},{2}){3}", this.GetHashCode(), this.MemType.ToString(), contentsHash, additionalContents);
        }

        public ContentAndType Clone()
        {
            // The copy shares the same Contents object and the same AdditionalContents array as
            // the original.
            return new ContentAndType { Contents = this.Contents, MemType = this.MemType, AdditionalContents = this.AdditionalContents };
        }
        #endregion
    }
}
