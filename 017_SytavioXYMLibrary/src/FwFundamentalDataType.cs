namespace Sytavio.XYMLibrary
{
    /// <summary>
    /// C fundamental type of the firmware, as named in a document's type names.
    /// </summary>
    public enum FwFundamentalDataType
    {
        None,
        Void,
        SignedChar,
        UnsignedChar,
        SignedShort,
        UnsignedShort,
        SignedInt,
        UnsignedInt,
        SignedLong,
        UnsignedLong,
        Float,
        Double
    }
}
