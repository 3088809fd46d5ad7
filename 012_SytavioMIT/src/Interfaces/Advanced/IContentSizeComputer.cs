/*
 * Compute reduces an array of ContentAndType values to a single uint.
 */
using Sytavio.RENBETIX.SRec;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.Advanced {
    public interface IContentSizeComputer {

        uint Compute (ContentAndType[] contents);
    }
}
