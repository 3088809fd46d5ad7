namespace RENDANOR.FUMS.Api
{
    /// <summary>
    /// How the service is reached; the values are the codes of the Update_ConnectionType setting
    /// (0 browser settings, 1 manual proxy, 2 no proxy).
    /// </summary>
    public enum ProxyConnectionType
    {
        IEProxy = 0,
        Manuel = 1,
        NoProxy = 2
    }
}
