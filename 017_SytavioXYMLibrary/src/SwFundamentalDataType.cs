namespace Sytavio.XYMLibrary
{
    /// <summary>
    /// .NET type that holds the value of a firmware fundamental type.
    /// </summary>
    public enum SwFundamentalDataType
    {
        None,
        Byte,
        SByte,
        Int16,
        UInt16,
        Int32,
        UInt32,
        Int64,
        UInt64,
        Single,
        Double
    }
}
