/*
 * Names two byte orders; BigEndian is zero and so the default value.
 */
namespace Sytavio.MIT.Utilities
{
    public enum Endiannes
    {
        BigEndian, LittleEndian
    }
}
