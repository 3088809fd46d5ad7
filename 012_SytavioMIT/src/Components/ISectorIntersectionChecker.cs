/*
 * Tells whether an S-record has data inside a given sector.
 */
namespace Sytavio.MIT.Components
{
    using Sytavio.RENBETIX.SRec;
    using Interfaces.Advanced;

    public interface ISectorIntersectionChecker
    {
        bool Check(ISRecord srec, SectorInfo info);
    }
}
