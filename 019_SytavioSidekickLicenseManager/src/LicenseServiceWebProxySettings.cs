namespace Sytavio.Sidekick.LicenseManager
{
    /// <summary>
    /// How the licence service is reached: ConnectionType 0 uses the browser's proxy settings,
    /// 1 the proxy given here, any other value no proxy of its own.
    /// </summary>
    public class LicenseServiceWebProxySettings
    {
        public int ConnectionType { get; set; }

        public string ProxyAddress { get; set; }

        public string ProxyDomain { get; set; }

        public string ProxyPassword { get; set; }

        public string ProxyUserName { get; set; }

        public bool UseDefaultCredentials { get; set; }
    }
}
