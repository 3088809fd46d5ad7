using System;
using System.ComponentModel;
using Sytavio.ClientDbUpdater;
using Xunit;

namespace Sytavio.ClientDbUpdater.Tests
{
    /// <summary>
    /// The updater's jobs against the stand-in server, reached as in the program: an https address with
    /// the server as proxy, the certificate checked, the WS-Security policy of SidekickPC.
    /// </summary>
    public class UpdateServiceTests
    {
        private const string Url = "https://portal.example/SidekickService2/Sidekickservice.asmx";

        // Runs as the entry program of its own application domain, as the updater runs in SidekickPC:
        // the client's policy reads the web-service user from the entry program's configuration.
        public static int Main(string[] args)
        {
            string result;
            try
            {
                result = Run(args[0], args[1]);
            }
            catch (Exception e)
            {
                result = e.GetType().Name + ": " + e.Message;
            }
            AppDomain.CurrentDomain.SetData("result", result);
            return 0;
        }

        private static string Run(string proxyAddress, string job)
        {
            var settings = new UpdateSettings
            {
                ApplicationName = "Sidekick",
                ApplicationVersion = new Version(1, 0),
                Worker = new BackgroundWorker(),
                Event_arguments = new DoWorkEventArgs(null),
                Ws_url = Url,
                Ws_user = "tech",
                Ws_password = "secret",
                Ws_connection_timeout = 30
            };
            var proxy = new WebServiceProxySettings { Update_ConnectionType = ConnectionType.Manual, Update_ProxyAddress = proxyAddress, Update_ProxyDefaultCredential = true };
            var updater = new LocalDBUpdater(settings, new FileTransferSettings { ChunkSize = 1024, MaxRetries = 2 }, proxy, null);
            switch (job)
            {
                case "ping":
                    updater.GetWebServiceProxy().Ping();
                    var license = updater.licenseSettings;
                    return string.Join(" ", license.Ex_ApplicationSettings_MaximumNoUpdateTime, license.Ex_ApplicationSettings_UpdateWarningTime,
                        license.Ex_ApplicationSettings_LicenseExpirationDate.ToString("yyyy-MM-dd"), license.Ex_ApplicationSettings_LicenseExpirationWarningTime);
            }
            throw new NotSupportedException(job);
        }

        private static string Client(TestServer server, string job)
        {
            AppDomain domain = AppDomain.CreateDomain("client", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.ExecuteAssembly(typeof(UpdateServiceTests).Assembly.Location, new[] { server.Proxy, job });
                return (string)domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void ProxyTakesTheUsersSettingsFromTheServiceAndPings()
        {
            using (var server = new TestServer(TestServer.User("tech")))
            {
                Assert.Equal("30 5 2031-01-31 15", Client(server, "ping"));
            }
        }

        [Fact]
        public void LockedAccountIsRefused()
        {
            using (var server = new TestServer(TestServer.User("tech", "locked=\"true\"")))
            {
                Assert.Equal("SoapException: Your account has been locked", Client(server, "ping"));
            }
        }
    }
}
