namespace Sytavio.MIT.Interfaces.Utilities
{
    /// <summary>
    /// Values of the fill map (ISRecord.FillBuffer): one flag per address, set where the image holds data.
    /// </summary>
    public enum CellFilling : byte
    {
        Free = 0,
        Filled = 1
    }
}
