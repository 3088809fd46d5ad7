using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace Sytavio.ClientDbUpdater.Tests
{
    /// <summary>
    /// The update and FUMS stand-in server (stubs/SidekickServer) in this process on a free loopback port,
    /// with a data folder the test writes. Its certificate, for the host names below, is made with openssl
    /// and trusted with Mono's cert-sync --user once per test run, as the README says; the clients reach
    /// the server through it as their proxy (CONNECT host:443).
    /// </summary>
    public sealed class TestServer : IDisposable
    {
        public const string Hosts = "portal.example,fleet-server.example";
        private static readonly Lazy<string> Certificate = new Lazy<string>(MakeCertificate);
        private readonly SidekickServer.Server server;
        public readonly string Data = Path.Combine(Path.GetTempPath(), "sidekickserver-" + Guid.NewGuid());
        public readonly string Proxy;

        public TestServer(string users)
        {
            Directory.CreateDirectory(Data);
            File.Copy(Certificate.Value, Path.Combine(Data, "server.pfx"));
            Write("users.xml", "<users>" + users + "</users>");
            server = new SidekickServer.Server(Data);
            Proxy = "http://127.0.0.1:" + server.Start(0);
        }

        /// <summary>A user of users.xml with its settings; the password is "secret".</summary>
        public static string User(string name, string flags = "")
        {
            return "<user name=\"" + name + "\" password=\"secret\" maximumNoUpdateTime=\"30\" updateWarningTime=\"5\" licenseExpirationDate=\"2031-01-31\" licenseExpirationWarningTime=\"15\" " + flags + " />";
        }

        public string Write(string file, string text)
        {
            string path = Path.Combine(Data, file);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        private static string MakeCertificate()
        {
            string folder = Path.Combine(Path.GetTempPath(), "sidekickserver-certificate");
            string pfx = Path.Combine(folder, "server.pfx");
            Directory.CreateDirectory(folder);
            // Test programs run side by side: one at a time makes the certificate and syncs the trust.
            string lockFile = Path.Combine(folder, "lock");
            for (DateTime end = DateTime.Now.AddMinutes(1); DateTime.Now < end; Thread.Sleep(100))
            {
                try
                {
                    File.Open(lockFile, FileMode.CreateNew).Dispose();
                    break;
                }
                catch (IOException)
                {
                }
            }
            try
            {
                return TrustCertificate(folder, pfx);
            }
            finally
            {
                File.Delete(lockFile);
            }
        }

        private static string TrustCertificate(string folder, string pfx)
        {
            if (!File.Exists(pfx))
            {
                Run(folder, "openssl", "req -x509 -newkey rsa:2048 -nodes -keyout key.pem -out cert.pem -days 3650 -subj \"/CN=SidekickServer test " + Guid.NewGuid() + "\"" +
                    " -addext subjectAltName=DNS:" + Hosts.Replace(",", ",DNS:") + " -addext basicConstraints=critical,CA:TRUE");
                Run(folder, "openssl", "pkcs12 -export -in cert.pem -inkey key.pem -out server.pfx -passout pass: -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1");
            }
            // cert-sync makes the user's trusted certificates those of the file it is given, so the file
            // also holds the ones already trusted.
            StringBuilder bundle = new StringBuilder(File.ReadAllText(Path.Combine(folder, "cert.pem")));
            string trusted = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "certs", "Trust");
            foreach (string file in Directory.Exists(trusted) ? Directory.GetFiles(trusted, "*.cer") : new string[0])
            {
                bundle.Append("-----BEGIN CERTIFICATE-----\n" + Convert.ToBase64String(File.ReadAllBytes(file), Base64FormattingOptions.InsertLineBreaks) + "\n-----END CERTIFICATE-----\n");
            }
            File.WriteAllText(Path.Combine(folder, "trust.pem"), bundle.ToString());
            Run(folder, "cert-sync", "--user trust.pem");
            return pfx;
        }

        private static void Run(string folder, string program, string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(program, arguments) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(program + " " + arguments + ": " + output);
                }
            }
        }

        public void Dispose()
        {
            server.Stop();
            Directory.Delete(Data, true);
        }
    }
}
