/*
 * Holds shared types: a failure callback taking an exception, radiant zone type and zone enums,
 * and the PrintStyle choices.
 */
namespace Sytavio.Sidekick.Diagnostics.Interfaces
{
    using Compliance;

    public delegate void OnFailureHandler(System.Exception exception);

    public enum RadiantZoneType
    {
        Single,
        Double,
        Triple
    }

    /// <summary>
    /// Six members, Zone1 to Zone6, whose default underlying values run from 0 to 5.
    /// </summary>
    public enum RadiantZone
    {
        Zone1,
        Zone2,
        Zone3,
        Zone4,
        Zone5,
        Zone6
    }

    public enum PrintStyle
    {
        Hierarchical,
        Linear,
        Tabular
    }
}
