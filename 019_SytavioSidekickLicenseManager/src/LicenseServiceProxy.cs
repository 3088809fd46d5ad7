using System.Net;
using System.Net.Security;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Sytavio.Sidekick.LicenseManager
{
    /// <summary>
    /// The SOAP client of the licence web service, as the web reference generates it. Each call
    /// takes and returns a serialized, encrypted LicenseToken. An empty URL keeps the one from the
    /// settings and a timeout of 0 keeps the default.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [WebServiceBinding(Name = "LicenseServiceSoap", Namespace = ServiceNamespace)]
    public class LicenseServiceProxy : SoapHttpClientProtocol
    {
        private const string ServiceNamespace = "https://sidekick.example/LicenseService";

        public LicenseServiceProxy(string url, int timeout, LicenseServiceWebProxySettings webProxySettings, RemoteCertificateValidationCallback validationCallback)
        {
            this.Url = string.IsNullOrEmpty(url)
                ? Properties.Settings.Default.Sytavio_Sidekick_LicenseManager_LicenseService_Sidekick_x0020_LicenseService_x0020_Service_x0020_2_1
                : url;
            // Zero or negative keeps the inherited default timeout.
            if (timeout > 0)
            {
                this.Timeout = timeout;
            }
            // Null settings leave Proxy untouched.
            if (webProxySettings != null)
            {
                this.Proxy = GetWebProxy(webProxySettings);
            }
            // This callback is process-wide, not per proxy: each new proxy replaces it for every
            // HTTPS request in the application domain, and passing null drops any custom
            // validation.
            ServicePointManager.ServerCertificateValidationCallback = validationCallback;
        }

        private IWebProxy GetWebProxy(LicenseServiceWebProxySettings settings)
        {
            // 0 uses the system proxy and 1 an explicit address; any other value returns null.
            switch (settings.ConnectionType)
            {
                case 0:
                    return WebRequest.GetSystemWebProxy();
                case 1:
                    WebProxy proxy = new WebProxy(settings.ProxyAddress);
                    // When default credentials are chosen, the user name, password and domain are
                    // ignored.
                    if (settings.UseDefaultCredentials)
                    {
                        proxy.UseDefaultCredentials = true;
                    }
                    else
                    {
                        // The domain is passed only when it is non-empty.
                        proxy.Credentials = string.IsNullOrEmpty(settings.ProxyDomain)
                            ? new NetworkCredential(settings.ProxyUserName, settings.ProxyPassword)
                            : new NetworkCredential(settings.ProxyUserName, settings.ProxyPassword, settings.ProxyDomain);
                    }
                    return proxy;
                default:
                    return null;
            }
        }

        [SoapDocumentMethod(ServiceNamespace + "/ActivateLicense", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string ActivateLicense(string licenseToken)
        {
            // Invoke returns the response values in order, and element 0 is the return value. The
            // name must match the operation in the SoapDocumentMethod action.
            return (string)this.Invoke("ActivateLicense", new object[] { licenseToken })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "/CheckLicense", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string CheckLicense(string licenseToken)
        {
            return (string)this.Invoke("CheckLicense", new object[] { licenseToken })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "/DeactivateLicense", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string DeactivateLicense(string licenseToken)
        {
            return (string)this.Invoke("DeactivateLicense", new object[] { licenseToken })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "/GetUtcDateTime", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public System.DateTime GetUtcDateTime()
        {
            return (System.DateTime)this.Invoke("GetUtcDateTime", new object[0])[0];
        }
    }
}
