/*
 * Calls a remote management API over HTTP and turns each JSON reply into a typed result object.
 * Every public method gets a fresh WebClient from GetWebClient, which sets the base address, a
 * JSON content type, a Basic Authorization header and a proxy chosen by GetWebProxy from the
 * stored settings. Each call starts from a failed result with an empty problem list, POSTs a JSON
 * body to a relative endpoint name and deserializes the reply. An exception raised inside the call
 * is not rethrown; its message becomes the only entry in DetectedProblems.
 */
using Sytavio.ClientDbUpdater.Encryption;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace RENDANOR.FUMS.Api
{
    public class FumsManagementApiClient
    {
        private string url;
        private FumsProxySettings proxySettings;
        private string username;
        private string password;

        public FumsManagementApiClient(string url, FumsProxySettings proxySettings, string username, string password)
        {
            this.url = url;
            this.proxySettings = proxySettings;
            this.username = username;
            this.password = password;
        }

        private WebClient GetWebClient()
        {
            WebClient webClient = new WebClient();
            // The header value is "user:password" read as ASCII bytes and then Base64 encoded; for
            // example "a:b" gives bytes 61 3A 62 and the header "Basic YTpi". Characters outside
            // ASCII are sent as '?'.
            string encoded = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(string.Format("{0}:{1}", username, password)));

            // The trailing slash keeps the endpoint names passed to UploadData relative to the
            // last path segment. With a base ending in "/api" and no slash, "Ping" would take the
            // place of "api" instead of being appended after it.
            webClient.BaseAddress = url + (url.EndsWith("/") ? "" : "/");
            webClient.Headers[HttpRequestHeader.ContentType] = "application/json";
            webClient.Headers[HttpRequestHeader.Authorization] = encoded;
            // The proxy is chosen for the normalized base address, so it applies to every endpoint
            // under it.
            webClient.Proxy = GetWebProxy(webClient.BaseAddress);

            return webClient;
        }

        /// <summary>
        /// Returns null for any connection type other than the two handled here, and a WebClient
        /// whose Proxy is null connects directly.
        /// </summary>
        private IWebProxy GetWebProxy(string url)
        {
            IWebProxy proxy = null;
            switch (proxySettings.ConnectionType)
            {
                case ProxyConnectionType.IEProxy:
                    // Builds a request only to read the default proxy the framework assigns to it
                    // for this address; the request itself is never sent.
                    WebRequest defaultRequest = WebRequest.Create(url);
                    proxy = defaultRequest.Proxy;
                    break;
                case ProxyConnectionType.Manuel:
                    proxy = new WebProxy(proxySettings.ProxyAddress);
                    // Explicit credentials are attached only when default credentials are turned
                    // off. An empty domain selects the two-argument form, while any other domain
                    // value, including null, goes to the three-argument form.
                    if (!proxySettings.UseDefaultCredentials)
                    {
                        if (proxySettings.ProxyDomain == "")
                        {
                            proxy.Credentials = new NetworkCredential(proxySettings.ProxyUserName, proxySettings.ProxyPassword);
                        }
                        else
                        {
                            proxy.Credentials = new NetworkCredential(proxySettings.ProxyUserName, proxySettings.ProxyPassword, proxySettings.ProxyDomain);
                        }
                    }
                    break;
            }
            return proxy;
        }

        public PingResult Ping()
        {
            // This failure result is returned when the call throws before a reply has been
            // deserialized.
            PingResult result = new PingResult() { DetectedProblems = new string[] { }, Success = false };
            try
            {
                using (WebClient webClient = GetWebClient())
                {
                    // Ping sends an empty body, so only reachability, authentication and the
                    // server's own checks decide the outcome.
                    byte[] data = Encoding.Default.GetBytes(string.Empty);
                    byte[] response = webClient.UploadData("Ping", "POST", data);
                    // Encoding.Default depends on the machine's code page, and the same encoding
                    // is used to read replies in every method.
                    result = JsonConvert.DeserializeObject<PingResult>(Encoding.Default.GetString(response));
                }
            }
            catch (Exception ex)
            {
                result.DetectedProblems = new string[] { ex.Message };
            }
            return result;
        }

        public GetMacFromApplianceResult GetMacFromAppliance(string pnc, string elc, string sn)
        {
            GetMacFromApplianceResult result = new GetMacFromApplianceResult() { DetectedProblems = new string[] { }, Success = false };
            try
            {
                using (WebClient webClient = GetWebClient())
                {
                    // The JSON property names are sent exactly as written, so their casing must
                    // match what the endpoint expects.
                    byte[] data = Encoding.Default.GetBytes(JsonConvert.SerializeObject(new Dictionary<string, object>() { { "PNC", pnc }, { "ELC", elc }, { "SN", sn } }));
                    byte[] response = webClient.UploadData("GetMacFromAppliance", "POST", data);
                    result = JsonConvert.DeserializeObject<GetMacFromApplianceResult>(Encoding.Default.GetString(response));
                }
            }
            catch (Exception ex)
            {
                result.DetectedProblems = new string[] { ex.Message };
            }
            return result;
        }

        public GetApplianceFromMacResult GetApplianceFromMac(string mac)
        {
            GetApplianceFromMacResult result = new GetApplianceFromMacResult() { DetectedProblems = new string[] { }, Success = false };
            try
            {
                using (WebClient webClient = GetWebClient())
                {
                    byte[] data = Encoding.Default.GetBytes(JsonConvert.SerializeObject(new Dictionary<string, object>() { { "MacAddress", mac } }));
                    byte[] response = webClient.UploadData("GetApplianceFromMac", "POST", data);
                    result = JsonConvert.DeserializeObject<GetApplianceFromMacResult>(Encoding.Default.GetString(response));
                }
            }
            catch (Exception ex)
            {
                result.DetectedProblems = new string[] { ex.Message };
            }
            return result;
        }

        public SpareNetworkUnitResult SpareNetworkUnit(string unitId, string secret, string rootPassword, string configurationAnc, string configurationRev, string pnc, string elc, string sn)
        {
            SpareNetworkUnitResult result = new SpareNetworkUnitResult() { DetectedProblems = new string[] { }, Success = false };
            try
            {
                using (WebClient webClient = GetWebClient())
                {
                    // These keys use a different casing, such as "Pnc" and "Sn", from the keys
                    // sent by the other methods.
                    byte[] data = Encoding.Default.GetBytes(JsonConvert.SerializeObject(new Dictionary<string, object>() { { "IdUnit", unitId }, { "Password", secret }, { "RootPassword", rootPassword }, { "ConfigurationANC", configurationAnc }, { "ConfigurationRev", configurationRev }, { "Pnc", pnc }, { "Elc", elc }, { "Sn", sn } }));
                    byte[] response = webClient.UploadData("SpareNetworkUnit", "POST", data);
                    result = JsonConvert.DeserializeObject<SpareNetworkUnitResult>(Encoding.Default.GetString(response));
                }
            }
            catch (Exception ex)
            {
                result.DetectedProblems = new string[] { ex.Message };
            }
            return result;
        }

        public AssociateNetworkUnitResult AssociateNetworkUnit(string macSpare, string macReplaced, string pnc, string elc, string sn)
        {
            // RootPassword starts empty, so a failed call returns an empty string rather than
            // null.
            AssociateNetworkUnitResult result = new AssociateNetworkUnitResult() { Success = false, DetectedProblems = new string[] { }, RootPassword = string.Empty };
            try
            {
                using (WebClient webClient = GetWebClient())
                {
                    byte[] data = Encoding.Default.GetBytes(JsonConvert.SerializeObject(new Dictionary<string, object>() { { "MacAddressSpare", macSpare }, { "MacAddressReplaced", macReplaced }, { "PNC", pnc }, { "ELC", elc }, { "SN", sn } }));
                    byte[] response = webClient.UploadData("AssociateNetworkUnit", "POST", data);
                    result = JsonConvert.DeserializeObject<AssociateNetworkUnitResult>(Encoding.Default.GetString(response));
                    // The root password arrives encrypted and is decrypted before it is returned.
                    // If decryption throws, the already deserialized result is kept, with its
                    // DetectedProblems replaced by the exception message.
                    result.RootPassword = SecurityHelper.DecryptString(result.RootPassword);
                }
            }
            catch (Exception ex)
            {
                result.DetectedProblems = new string[] { ex.Message };
            }
            return result;
        }
    }
}
