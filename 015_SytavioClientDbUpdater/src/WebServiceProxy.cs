/*
 * Builds a client for the generated SidekickService21Wse service. The constructor stores the proxy
 * settings and picks an HTTP proxy from them, then sets the URL, timeout, MTOM and the
 * ClientPolicy policy, and finally installs the certificate callback. GetWebProxy reads the stored
 * settings, so the field must be assigned before GetWebProxy runs.
 */
using System.Net;

using System.Net.Security;
using System.Runtime;
using System.Web.Services.Protocols;

namespace Sytavio.ClientDbUpdater
{
    public class WebServiceProxy : Sytavio.ClientDbUpdater.localhost.SidekickService21Wse
    {
        private WebServiceProxySettings webServiceProxySettings;       

        public WebServiceProxy(string url, int timeout, RemoteCertificateValidationCallback validation_callback, WebServiceProxySettings webServiceProxySettings)
        {
            this.webServiceProxySettings = webServiceProxySettings;

            this.Proxy = GetWebProxy(url);

            this.Url = url;

            this.Timeout = timeout;          

            this.RequireMtom = true;

            this.SetPolicy("ClientPolicy");

            // ServicePointManager is static, so this callback applies to every HTTPS connection in
            // the AppDomain, not only to this client's.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(validation_callback);
        }

        public IWebProxy GetWebProxy(string url)
        {
            IWebProxy proxy = null;

            // A connection type other than the two handled cases falls through with proxy left
            // null.
            switch (webServiceProxySettings.Update_ConnectionType)
            {
                case ConnectionType.UseBrowserSettings:
                    // WebRequest.Create sends nothing; the request is built only to read the
                    // default proxy it picks up.
                    WebRequest webReqTmp = WebRequest.Create(url);
                    proxy = webReqTmp.Proxy;
                    break;

                case ConnectionType.Manual:
                    proxy = new WebProxy(webServiceProxySettings.Update_ProxyAddress);

                    // When default credentials are on, no credentials are set here.
                    if (webServiceProxySettings.Update_ProxyDefaultCredential == false)
                    {
                        // Only an empty string selects the two-argument form; a null domain goes
                        // to the three-argument constructor.
                        if (webServiceProxySettings.Update_ProxyDomain == "")
                        {
                            proxy.Credentials = new NetworkCredential(webServiceProxySettings.Update_ProxyUserName, webServiceProxySettings.Update_ProxyPassword);
                        }
                        else
                        {
                            proxy.Credentials = new NetworkCredential(webServiceProxySettings.Update_ProxyUserName, webServiceProxySettings.Update_ProxyPassword, webServiceProxySettings.Update_ProxyDomain);
                        }
                    }
                    break;
            }

            return proxy;
        }
    }
}
