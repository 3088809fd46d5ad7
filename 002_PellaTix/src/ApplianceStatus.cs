/*
 * Declares two plain enums: the physical state of an appliance, and the purpose that a run of the
 * application serves.
 */
namespace PellaTix
{
    /// <summary>
    /// Appliance Physical status 
    /// </summary>
    public enum APState
    {
        None,
        Ready,
        Serialized
    }
    public enum ApplicationPurpose
    {
        SupplierProcessing,
        IncomingInspection,
        ManufacturingConfiguration,
        SparesConfiguration,
        FinalEOLTest
    }
}
