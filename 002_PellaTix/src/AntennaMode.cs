/*
 * Lists antenna configurations, each tagged with a Description attribute that gives its display
 * text; NONE carries an empty description.
 */
namespace PellaTix
{
    /// <summary>
    /// enumeration of antenna modes
    /// </summary>
    public enum AntennaMode
    {
        [System.ComponentModel.Description("")]
        NONE,
        [System.ComponentModel.Description("1x1 ANTENNA 1")]
        A1_1X1,
        [System.ComponentModel.Description("1x1 ANTENNA 2")]
        A2_1x1,
        [System.ComponentModel.Description("2x2 BOTH ANTENNAS")]
        A12_2X2
    }
   
}
