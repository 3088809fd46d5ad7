namespace Sytavio.Bridge.Protocols
{
    /// <summary>
    /// Retry setting handed to DaasAPI.ProgramPage as its program-retries byte: a page is
    /// programmed once more if its verification fails, as in DaasAPI's own default of 1.
    /// </summary>
    public enum BootCommandCode : byte
    {
        PAGE_REP_IF_FLAT_PERS_VF = 1
    }
}
