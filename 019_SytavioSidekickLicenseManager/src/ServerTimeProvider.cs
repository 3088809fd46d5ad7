/*
 * Supplies the current UTC time from the license service rather than the local clock. Each call
 * opens a fresh proxy built from the authorizer's URL, timeout and web proxy settings.
 */
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Sytavio.RENBETIX.Sidekick.Common;

namespace Sytavio.Sidekick.LicenseManager
{
    public class ServerTimeProvider : ITimeProvider
    {
        private Authorizer authorizer;
        private string password;

        public ServerTimeProvider(Authorizer authorizer, string password)
        {
            this.authorizer = authorizer;
            this.password = password;
        }

        #region ITimeProvider Members

        public DateTime GetUtcNow()
        {
            DateTime result;
            using (LicenseServiceProxy proxy = GetLicenseServiceProxy())
            {
                // The proxy is disposed after this single call, and any failure from the service
                // propagates to the caller.
                result = proxy.GetUtcDateTime();
            }
            return result;
        }

        #endregion

        private static bool ValidateServerCertificate(
          object sender,
          X509Certificate certificate,
          X509Chain chain,
          SslPolicyErrors sslPolicyErrors)
        {
            // Accepts the server certificate only when TLS validation reported no policy errors.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        private LicenseServiceProxy GetLicenseServiceProxy()
        {
            RemoteCertificateValidationCallback cert = new RemoteCertificateValidationCallback(ValidateServerCertificate);

            LicenseServiceProxy result = new LicenseServiceProxy(authorizer.Url, authorizer.Timeout, authorizer.WebProxySettings, cert);
            return result;
        }
    }
}
