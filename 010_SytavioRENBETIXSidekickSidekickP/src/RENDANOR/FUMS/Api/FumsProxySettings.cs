/*
 * Carries one proxy setup as plain settable properties with no checks; FumsManagementService
 * builds a new instance from the update settings for each call.
 */
namespace RENDANOR.FUMS.Api
{
    /// <summary>
    /// Proxy that FumsManagementApiClient uses for its calls.
    /// </summary>
    public class FumsProxySettings
    {
        public ProxyConnectionType ConnectionType { get; set; }

        public string ProxyAddress { get; set; }

        public bool UseDefaultCredentials { get; set; }

        public string ProxyDomain { get; set; }

        public string ProxyUserName { get; set; }

        public string ProxyPassword { get; set; }
    }
}
