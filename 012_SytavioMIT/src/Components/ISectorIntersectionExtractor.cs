/*
 * Returns the data byte and fill flag of each location of an S-record within one sector.
 */
namespace Sytavio.MIT.Components
{
    using Sytavio.RENBETIX.Daas;
    using Sytavio.RENBETIX.SRec;
    using Interfaces.Advanced;

    public interface ISectorIntersectionExtractor
    {
        SectorLocationData[] Extract(ISRecord srec, SectorInfo info);
    }
}
