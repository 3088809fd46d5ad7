/*
 * Kinds of runtime entity, from fundamental values through to bit fields.
 */
namespace Sytavio.XYMLibrary.Runtime
{
    public enum RuntimeEntityType
    {
        Fundamental,
        PointerTo,
        Structure,
        Union,
        Array,
        Enum,
        Function,
        Subroutine,
        BitField,
    }
}
