/*
 * Internal delegate signatures that convert objects to custom values, and values to or from raw
 * bytes given an endianness and a byte size.
 */
namespace Sytavio.XYMLibrary.Runtime
{
    internal delegate object FromObjectValueToCustomValueDelegate(object value);
    internal delegate byte[] FromValueToRawValueDelegate(object value, XYMEndianness endianness, int byteSize);
    internal delegate object FromRawValueToValueDelegate(byte[] rawValue, XYMEndianness endianness, int byteSize);
}
