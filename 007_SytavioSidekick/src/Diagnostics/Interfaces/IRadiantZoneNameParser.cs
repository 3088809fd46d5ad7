/*
 * Declares the conversion of a zone name string into a ZoneDescriptor.
 */
namespace Sytavio.Sidekick.Diagnostics.Interfaces
{
    public interface IRadiantZoneNameParser
    {
        ZoneDescriptor Parse(string name);
    }
}
