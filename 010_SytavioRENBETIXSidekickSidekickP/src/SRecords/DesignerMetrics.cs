namespace Sytavio.RENBETIX.Sidekick.SRecords
{
    /// <summary>
    /// Unit of the positions and sizes in a label layout file. The setting Label_DesignerMetrics
    /// stores 0, 1 and 2 for these in this order.
    /// </summary>
    public enum DesignerMetrics
    {
        Millimeter_1_10 = 0,
        Inch_1_100 = 1,
        Inch_1_1000 = 2
    }
}
