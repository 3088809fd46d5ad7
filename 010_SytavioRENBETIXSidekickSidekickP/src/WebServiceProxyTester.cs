/*
 * Checks that the web service answers a ping, logging any failure and reporting it as an
 * ApplicationTestException. Test builds a DbUpdater and calls Ping, tolerating only certain SOAP
 * faults; the static certificate callback accepts a server certificate only when no SSL policy
 * errors were found.
 */
using System;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using Sytavio.RENBETIX.Sidekick.Common;
using System.Net.Security;
using System.Security.Policy;
using System.IO.Compression;
using System.Security.Cryptography.Pkcs;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    class WebServiceProxyTester
    {
        private Logger logger;
        private string connectionString = string.Empty;

        public WebServiceProxyTester(Logger logger, string connectionString)
        {
            this.logger = logger;
            this.connectionString = connectionString;
        }

        public void Test()
        {
            try
            {
                try
                {
                    DbUpdater nbu = new DbUpdater(null, null, true);
                    nbu.Ping();
                }
                catch (System.Web.Services.Protocols.SoapException soapException)
                {
                    // A SOAP fault that mentions PingWithClientVersion without "Authorization
                    // error." is swallowed and the test passes; any other fault is rethrown to the
                    // outer handler.
                    if (!soapException.Message.Contains("PingWithClientVersion") || soapException.Message.Contains("Authorization error."))
                    {
                        throw soapException;
                    }
                }
            }
            catch (Exception err)
            {
                logger.Log(new cDiagnostic().GetErrorMessage("LocalDBTester Error:", err) + Environment.NewLine
                           + "\t(" + err.ToString() + ")");

                // The original exception is only logged, not attached, so callers see just this
                // message.
                throw new ApplicationTestException("Failed while testing the WebService");

            }

        }

        public static bool ValidateAnyCertificate(
            object sender,
            X509Certificate certificate,
            X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

    }
}
