using RENDANOR.FUMS.Api;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// The unit management service as the program's settings configure it: the FumsManagementUrl,
    /// the proxy of the update settings and the web service user name and password. Each call
    /// reads the settings again, so changes made in the settings window apply at once.
    /// </summary>
    public class FumsManagementService
    {
        private static FumsManagementApiClient CreateClient()
        {
            FumsProxySettings proxySettings = new FumsProxySettings
            {
                ConnectionType = (ProxyConnectionType)ApplicationSettings.Update_ConnectionType,
                ProxyAddress = ApplicationSettings.Update_ProxyAddress,
                UseDefaultCredentials = ApplicationSettings.Update_ProxyDefaultCredential,
                ProxyDomain = ApplicationSettings.Update_ProxyDomain,
                ProxyUserName = ApplicationSettings.Update_ProxyUserName,
                ProxyPassword = ApplicationSettings.Update_ProxyPassword
            };
            return new FumsManagementApiClient(ApplicationSettings.FumsManagementUrl, proxySettings, ApplicationSettings.UserName, ApplicationSettings.Password);
        }

        public PingResult Ping()
        {
            return CreateClient().Ping();
        }

        public GetMacFromApplianceResult GetMacFromAppliance(string pnc, string elc, string sn)
        {
            return CreateClient().GetMacFromAppliance(pnc, elc, sn);
        }

        public GetApplianceFromMacResult GetApplianceFromMac(string mac)
        {
            return CreateClient().GetApplianceFromMac(mac);
        }

        public AssociateNetworkUnitResult AssociateNetworkUnit(string macSpare, string macReplaced, string pnc, string elc, string sn)
        {
            return CreateClient().AssociateNetworkUnit(macSpare, macReplaced, pnc, elc, sn);
        }
    }
}
