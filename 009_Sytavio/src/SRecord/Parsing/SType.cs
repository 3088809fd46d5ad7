/*
 * Record kinds; Unknown is zero, so a fresh SDescriptor's Type reads Unknown.
 */
namespace Sytavio.SRecord.Parsing {
    public enum SType {
        Unknown = 0,
        S0,
        S1,
        S2,
        S3,
        S5,
        S6,
        S7,
        S8,
        S9
    }
}
