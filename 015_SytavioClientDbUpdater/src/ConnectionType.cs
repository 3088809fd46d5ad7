namespace Sytavio.ClientDbUpdater
{
    /// <summary>
    /// The codes of WebServiceProxySettings.Update_ConnectionType: how the update service is reached.
    /// Any other code connects without a proxy of its own.
    /// </summary>
    public static class ConnectionType
    {
        public const int UseBrowserSettings = 0;
        public const int Manual = 1;
    }
}
