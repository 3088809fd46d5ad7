/*
 * Byte order choice of none, big-endian or little-endian for raw conversions.
 */
namespace Sytavio.XYMLibrary
{
    public enum XYMEndianness
    {
        None, BigEndian, LittleEndian
    };
}
