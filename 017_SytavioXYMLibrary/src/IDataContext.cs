/*
 * Contract for a data context that exposes read-only runtime metadata.
 */
using Sytavio.XYMLibrary.Runtime;

namespace Sytavio.XYMLibrary
{
    public interface IDataContext
    {
        RuntimeMetadata Metadata { get; }
    }
}
