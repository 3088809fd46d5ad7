using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using NativeWifi;
using PellaTix;
using Xunit;

namespace PellaTix.Tests
{
    public class EcfgFileInterpreterTests
    {
        [Fact]
        public void ReadsEnumsListsAndSkipsUnknownKeys()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ecfg");
            File.WriteAllLines(path, new[] {
                "# comment line", "Purpose = SparesConfiguration", "KeyPairGenerator = SourceFile", "Emea = False",
                "CertFiles = a.pem,b.pem", "SSH Port = 2222", "NoSuchKey = 1" });
            EngineConfiguration cfg = EcfgFileInterpreter.CreateFromFile(path);

            Assert.Equal(ApplicationPurpose.SparesConfiguration, cfg.Purpose);
            Assert.Equal(KeyPairGen.SourceFile, cfg.KeyPairGenerator);
            Assert.False(cfg.Emea);
            Assert.Equal(new[] { "a.pem", "b.pem" }, cfg.CertFiles);
            Assert.Equal(2222, cfg.SSHPort);
            Assert.Equal("root", cfg.MinotiaLogin); // default kept

            File.WriteAllText(path, "Purpose = Unknown");
            Assert.StartsWith("Purpose parameter:", Assert.ThrowsAny<Exception>(() => EcfgFileInterpreter.CreateFromFile(path)).Message);
            File.Delete(path);
            Assert.ThrowsAny<Exception>(() => EcfgFileInterpreter.CreateFromFile(path));
        }
    }

    public class PasswordTests
    {
        [Fact]
        public void SimpleHashVerifiesAndSubHashIsStable()
        {
            string hash = SimpleHash.ComputeHash("secret", "SHA256", null);
            Assert.True(SimpleHash.VerifyHash("secret", "SHA256", hash));
            Assert.False(SimpleHash.VerifyHash("Secret", "SHA256", hash));

            string sub = SimpleHash.GetSubHash("784561924BA6", 8);
            Assert.Matches("^[0-9A-F]{16}$", sub);
            Assert.Equal(sub, SimpleHash.GetSubHash("784561924BA6", 8));
            Assert.NotEqual(sub, SimpleHash.GetSubHash("784561924BA7", 8));
        }

        [Fact]
        public void RootPasswordFollowsTheConfiguration()
        {
            var engine = new PellaTixEngine();
            MethodInfo generate = typeof(PellaTixEngine).GetMethod("GenerateRootPassword", BindingFlags.NonPublic | BindingFlags.Instance);
            Func<string> root = () => (string)generate.Invoke(engine, new object[] { "784561924BA6", "cloudSecret" });
            EngineConfiguration cfg = engine.EngineConfig;

            cfg.MinotiaPassword = "current";
            Assert.Equal("current", root());                  // no change requested
            cfg.MinotiaChangeRootPassword = true;
            Assert.Matches("^[A-Za-z0-9]{16}$", root());      // random, MinotiaRootPasswordLength
            cfg.PasswordsFromMACHash = true;
            Assert.Equal(SimpleHash.GetSubHash("784561924BA6", 8), root());
            cfg.SamePasswords = true;
            Assert.Equal("cloudSecret", root());
            cfg.MinotiaFixedRootPassword = true;
            cfg.MinotiaNewRootPassword = "fixed";
            Assert.Equal("fixed", root());
            cfg.MinotiaNewRootPassword = "";
            Assert.IsType<FactoryServiceException>(Assert.Throws<TargetInvocationException>(() => root()).InnerException);
        }
    }

    [Collection("Wlan")]
    public class ConnectToWifiTests
    {
        [Fact]
        public void JoinsTheUnitSoftApOverTheWlanStandIn()
        {
            var info = new ApplianceInfo("784561924BA6", "911539187", "00", "12345678", "", true, "A03418401B");
            var cfg = new EngineConfiguration { ReadModuleAnc = true, APConnectAttempts = 1, DelayAfterWiFiConnect = 0 };
            var engine = new PellaTixEngine();
            engine.TestProgress += (s, e) => { };
            Assert.True(engine.Initialize(info, cfg));
            WlanClient.WlanInterface wlan = new WlanClient().Interfaces[0];
            try
            {
                Environment.SetEnvironmentVariable(WlanClient.NetworksVariable, "Other_11:22:33:44:55:66,127.0.0.2;NIUX_78:45:61:92:4b:a6,127.0.0.1,192.168.0.2");
                AccessPointInfo ap = engine.ConnectToWifi(info, cfg);
                Assert.Equal("NIUX_78:45:61:92:4b:a6", ap.SSID);
                Assert.Equal("127.0.0.1", ap.Address.ToString());
                Assert.False(ap.IsConfigured);
                Assert.Equal(Wlan.WlanInterfaceState.Connected, wlan.InterfaceState);
                engine.DisconnectRemoveProfile(ap.SSID);
                Assert.Equal(Wlan.WlanInterfaceState.Disconnected, wlan.InterfaceState);
                Assert.Empty(wlan.GetProfiles());

                // Station outside 192.168.0.0/16 on both sides: refused.
                Environment.SetEnvironmentVariable(WlanClient.NetworksVariable, "NIUX_78:45:61:92:4b:a6,127.0.0.1,127.0.0.3");
                Assert.Null(engine.ConnectToWifi(info, cfg));

                // An SSID already renamed by serialization is reported as configured.
                Environment.SetEnvironmentVariable(WlanClient.NetworksVariable, "AJ_WM1_78:45:61:92:4b:a6,127.0.0.1,192.168.0.2");
                ap = engine.ConnectToWifi(info, cfg);
                Assert.True(ap.IsConfigured);
                engine.DisconnectRemoveProfile(ap.SSID);

                Environment.SetEnvironmentVariable(WlanClient.NetworksVariable, null);
                Assert.Null(engine.ConnectToWifi(info, cfg));
            }
            finally
            {
                Environment.SetEnvironmentVariable(WlanClient.NetworksVariable, null);
                foreach (var p in wlan.GetProfiles()) wlan.DeleteProfile(p.profileName);
            }
        }
    }

    [Collection("Wlan")]
    public class WifiUnitTests : IDisposable
    {
        private readonly string unit = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        private Process sshd;

        public void Dispose()
        {
            if (sshd != null)
            {
                Process.Start("kill", sshd.Id.ToString()).WaitForExit();
                sshd.WaitForExit(5000);
            }
            Process.Start("rm", "-rf " + unit + " " + unit + ".sshd").WaitForExit();
        }

        private string UnitFile(string path) => Path.Combine(unit, path);

        [Fact]
        public void SerializesTheUnitOverSshAndUploadsIntoItsFolder()
        {
            foreach (string d in new[] { "etc/config", "root/niux", "usr/bin", "tmp" })
                Directory.CreateDirectory(UnitFile(d));
            File.WriteAllText(UnitFile("etc/openwrt_version"), "OpenWrt 15.05\n");
            File.WriteAllText(UnitFile("root/niux/swanc"), "080-10001\n");
            File.WriteAllText(UnitFile("root/niux/swancrev"), "01\n");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs/WifiUnit/start.sh")))
                dir = Path.GetDirectoryName(dir);
            sshd = Process.Start(new ProcessStartInfo("sh", $"{dir}/stubs/WifiUnit/start.sh {unit} {port} unit pw") { UseShellExecute = false });
            for (int i = 0; i < 100 && !Listening(port); i++)
                Thread.Sleep(100);

            var info = new ApplianceInfo("784561924BA6", "911539187", "00", "12345678", "", true, "A03418401B");
            var cfg = new EngineConfiguration { Purpose = ApplicationPurpose.SparesConfiguration, WriteModuleAnc = true, MinotiaSerialize = true,
                ManufacturingState = 2, SSHPort = port, MinotiaLogin = "unit", MinotiaPassword = "pw", APConnectAttempts = 1, DelayAfterWiFiConnect = 0,
                StoreSecurityInformation = true, PrivateKeyFile = Path.GetFileName(unit) + ".key" };
            string progress = "";
            Func<bool> doTest = () =>
            {
                var engine = new PellaTixEngine();
                engine.TestProgress += (s, e) => progress += e.Step + " - " + e.Message;
                return engine.DoTest(info, cfg);
            };
            try
            {
                Environment.SetEnvironmentVariable(WlanClient.NetworksVariable, "NIUX_78:45:61:92:4b:a6,127.0.0.1,192.168.0.2");
                Assert.True(doTest(), progress);
                Assert.Equal("A03418401B-080-1000101", File.ReadAllText(UnitFile("root/niux/anc")));
                Assert.Equal(new[] { "911539187", "00", "12345678", "2" },
                    new[] { "root/pi/pnc", "root/pi/elc", "root/pi/sn", "root/niux/mps" }.Select(f => File.ReadAllText(UnitFile(f))));
                // mpstoone.sh goes to the folder "/tmp/" under its own name
                Assert.Equal(new[] { "mpstoone.sh" }, Directory.GetFiles(UnitFile("tmp")).Select(Path.GetFileName));
                // The private key made here is uploaded, and its local copy is gone.
                Assert.StartsWith("-----BEGIN RSA PRIVATE KEY-----", File.ReadAllText(UnitFile("etc/ssl/private/" + cfg.PrivateKeyFile)));
                Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), cfg.PrivateKeyFile)));

                // No software ANC on the unit: the module ANC is refused.
                File.WriteAllText(UnitFile("root/niux/swanc"), "");
                File.WriteAllText(UnitFile("root/niux/swancrev"), "");
                progress = "";
                Assert.False(doTest(), progress);
                Assert.Contains("INVALID ancA03418401B-", progress);
                Assert.Empty(new WlanClient().Interfaces[0].GetProfiles());
            }
            finally
            {
                Environment.SetEnvironmentVariable(WlanClient.NetworksVariable, null);
            }
        }

        private static bool Listening(int port)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
