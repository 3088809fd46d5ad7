using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SidekickPCSetupCustom;
using Sytavio.ClientDbUpdater.Tests;
using Sytavio.RENBETIX.Sidekick.Common;
using Sytavio.RENBETIX.Daas;
using Sytavio.RENBETIX.Sidekick.SidekickPC;
using Xunit;

namespace SidekickPC.Tests
{
    // Start page > Network unit, run in the test program (MainFormTests.Main) from a working folder
    // the test makes: the arguments set the FUMS service's address, then fill the screen's fields
    // (field=value) and press its buttons (handler names); the screen's fields, messages and message
    // boxes are written out after each button.
    public static class NetworkUnitScreen
    {
        // What the screen's jobs need: the FUMS service (the SidekickServer stand-in) with a unit in an
        // appliance and a spare, the program's database (SQL Server stand-in, made by the installer's
        // step) and a working folder with PellaTix.CLI and the symbol file of the board stand-in's firmware.
        public sealed class StandIns : IDisposable
        {
            public readonly TestServer Fums = new TestServer(TestServer.User("tech"));
            public readonly string Work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "networkunit-" + Guid.NewGuid())).FullName;
            public readonly string Root = AppDomain.CurrentDomain.BaseDirectory;
            readonly SqlServerStandIn.SqlServer sql;
            readonly string Exe;

            public StandIns()
            {
                while (!File.Exists(Path.Combine(Root, "stubs/WifiUnit/start.sh")))
                    Root = Path.GetDirectoryName(Root);
                string output = AppDomain.CurrentDomain.BaseDirectory.Substring(Path.Combine(Root, "tests/010_SytavioRENBETIXSidekickSidekickP.Tests").Length + 1);
                sql = new SqlServerStandIn.SqlServer(0, Path.Combine(Work, "sql"), "SidekickPCUser", "SidekickPCUser");
                sql.Start();
                string connection = "Data Source=127.0.0.1," + sql.Port + ";User ID=SidekickPCUser;Password=SidekickPCUser;Initial Catalog=";
                using (var schema = typeof(DBCustomAction).Assembly.GetManifestResourceStream("SidekickPCSetupCustom.Database.Schema.Database.sql"))
                    DBCustomAction.PrepareDatabase(Work, false, true, new SqlConnection(connection + "master"), "SidekickPC", new StreamReader(schema).ReadToEnd(), new StreamWriter(Stream.Null));
                Exe = CopyProgram(Work);
                Mono(Work, $"\"{Exe}\" /database \"{connection}SidekickPC\"");
                Process.Start("cp", $"-r \"{Path.Combine(Root, "010_SytavioRENBETIXSidekickSidekickP", output, "PellaTix.CLI")}\" \"{Work}\"").WaitForExit();
                Directory.CreateDirectory(Path.Combine(Work, "SymbolFiles"));
                File.WriteAllText(Path.Combine(Work, "SymbolFiles", "WM000042.sym"), "BEGIN\n1000H   pnc\n1004H   elc\n1008H   serialnumber\nEND\n");
            }

            // The screen's steps, with a FUMS unit 784561924BA6 in the appliance 911539187 00 12345678
            // and the spare 784561924BB7 (root password root-b7).
            public string Run(params string[] steps)
            {
                Fums.Write("fums.xml", "<fums><unit mac=\"784561924BA6\" pnc=\"911539187\" elc=\"00\" sn=\"12345678\" rootPassword=\"old\" spare=\"false\" />" +
                    "<unit mac=\"784561924BB7\" rootPassword=\"root-b7\" spare=\"true\" /></fums>");
                return Mono(Work, $"\"{Exe}\" /networkunit {Fums.Proxy}/fums/Api/V1/Management/ " + string.Join(" ", steps));
            }

            public void Dispose()
            {
                Fums.Dispose();
                sql.Stop();
                Directory.Delete(Work, true);
            }
        }

        static readonly string Original = typeof(NetworkUnitScreen).Assembly.Location;

        // A copy of this test program in folder with its own configuration file, so that other tests'
        // runs keep theirs; it loads the assemblies beside the original (MONO_PATH below).
        public static string CopyProgram(string folder)
        {
            string exe = Path.Combine(folder, Path.GetFileName(Original));
            File.Copy(Original, exe);
            File.Copy(Original + ".config", exe + ".config");
            return exe;
        }

        public static string Mono(string folder, string arguments)
        {
            var start = new ProcessStartInfo("mono", arguments) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            // the firmware ID the board stand-in answers
            start.EnvironmentVariables["DAAS_STANDIN_ID"] = "WM000042";
            start.EnvironmentVariables["MONO_PATH"] = Path.GetDirectoryName(Original);
            using (Process program = Process.Start(start))
            {
                string errors = program.StandardError.ReadToEndAsync().Result;
                string output = program.StandardOutput.ReadToEnd();
                program.WaitForExit();
                Assert.True(program.ExitCode == 0, output + errors);
                return output;
            }
        }

        internal static int Run(string[] args)
        {
            if (args[0] == "/database")
            {
                // Read at the program's start (Mono's ConfigurationManager keeps the first one read).
                ApplicationSettings.LocalDB_ConnectionString = args[1];
                return 0;
            }
            ApplicationSettings.FumsManagementUrl = args[1];
            ApplicationSettings.UserName = "tech";
            // The web-service password as frmUpdate saves it, or encrypted where the program reads it
            // back decrypted (README).
            ApplicationSettings.Password = "secret";
            try { ApplicationSettings.Password.ToString(); }
            catch (FormatException) { ApplicationSettings.Password = SecurityHelper.EncryptString("secret"); }
            ApplicationSettings.NetworkUnit_LastAssociateList = "[]";
            var main = new Form { IsMdiContainer = true };
            main.Show();
            // The start page's Network unit button.
            var start = new frmStart { MdiParent = main };
            start.Show();
            typeof(frmStart).GetMethod("btnNetworkUnit_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(start, new object[] { null, EventArgs.Empty });
            var form = Application.OpenForms.OfType<frmNetworkUnit>().Single();
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    Console.WriteLine("message=" + box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            Func<string, Control> control = name => (Control)typeof(frmNetworkUnit).GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            string[] fields = { "mac=txtMacOriginal", "spare=cmbMacSpare", "pnc=txtPNC", "elc=txtELC", "sn=txtSN" };
            foreach (string step in args.Skip(2))
            {
                string[] field = step.Split('=');
                if (field.Length == 2)
                {
                    control(fields.Single(f => f.StartsWith(field[0] + "=")).Split('=')[1]).Text = field[1];
                    continue;
                }
                typeof(frmNetworkUnit).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                Console.WriteLine(step + ": " + string.Join(" ", fields.Select(f => f.Split('=')[0] + "=" + control(f.Split('=')[1]).Text)) +
                    " messages=" + control("txtMessages").Text.Replace(Environment.NewLine, "|"));
            }
            Console.WriteLine("associations=" + ApplicationSettings.NetworkUnit_LastAssociateList);
            // The board stand-in's memory at the symbols' addresses (SymbolFiles of the working folder).
            var memory = new byte[12];
            DaasAPI.SetupCom((short)ApplicationSettings.Communication_SerialPort, 9600, 3000);
            DaasAPI.SendRead((short)ApplicationSettings.Communication_SerialPort, 0x1000, 12, ref memory);
            Console.WriteLine("memory=" + BitConverter.ToString(memory));
            return 0;
        }
    }

    public class NetworkUnitTests : IClassFixture<NetworkUnitScreen.StandIns>
    {
        const string Appliance = "pnc=911539187 elc=00 sn=12345678";
        const string Associate = "mac=784561924BA6 spare=784561924BB7 " + Appliance + " btnAssociate_Click spare=784561924BB7 " + Appliance;
        readonly NetworkUnitScreen.StandIns standIns;

        public NetworkUnitTests(NetworkUnitScreen.StandIns standIns)
        {
            this.standIns = standIns;
        }

        [Fact]
        public void ApplianceComesFromTheMac()
        {
            Assert.Contains("btn_GetApplianceFromMac_Click: mac=784561924BA6 spare= " + Appliance, standIns.Run("mac=784561924BA6", "btn_GetApplianceFromMac_Click"));
        }

        [Fact]
        public void MacComesFromTheAppliance()
        {
            Assert.Contains("btn_GetMacFromAppliance_Click: mac=784561924BA6 spare= " + Appliance, standIns.Run(Appliance, "btn_GetMacFromAppliance_Click"));
        }

        [Fact]
        public void UnknownMacGetsTheServicesProblem()
        {
            string output = standIns.Run("mac=784561924BC8", "btn_GetApplianceFromMac_Click");
            Assert.Contains("message=The network unit 784561924BC8 is not associated with an appliance", output);
            Assert.Contains("btn_GetApplianceFromMac_Click: mac=784561924BC8 spare= pnc= elc= sn=", output);
        }

        [Fact]
        public void SpareIsAssociatedAndItsRootPasswordKept()
        {
            string output = standIns.Run(Associate);
            Assert.Contains("btnAssociate_Click: mac=784561924BA6 spare= pnc= elc= sn= messages=Associating the appliance...|Success|", output);
            Assert.Contains("associations=[{\"mac\":\"784561924BB7\",\"pnc\":\"911539187\",\"elc\":\"00\",\"sn\":\"12345678\",\"root\":\"root-b7\"}]", output);
            Assert.Contains("<unit mac=\"784561924BB7\" rootPassword=\"root-b7\" spare=\"false\" pnc=\"911539187\" elc=\"00\" sn=\"12345678\"", File.ReadAllText(Path.Combine(standIns.Fums.Data, "fums.xml")));
        }

        // The spare's SSH login (stubs/WifiUnit) takes the root password the association brought back.
        [Fact]
        public void SerializeWifiWritesTheApplianceIntoTheSpare()
        {
            string unit = Path.Combine(standIns.Work, "unit");
            foreach (string d in new[] { "etc/config", "root/niux", "usr/bin", "tmp" })
                Directory.CreateDirectory(Path.Combine(unit, d));
            File.WriteAllText(Path.Combine(unit, "etc/openwrt_version"), "OpenWrt 15.05\n");
            File.WriteAllText(Path.Combine(unit, "root/niux/swanc"), "080-10001\n");
            File.WriteAllText(Path.Combine(unit, "root/niux/swancrev"), "01\n");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            File.AppendAllText(Path.Combine(standIns.Work, "PellaTix.CLI/tstCfg.SidekickPC.ecfg"), $"SSHPort = {port}\nMinotiaLogin = unit\nAPConnectAttempts = 1\nDelayAfterWiFiConnect = 0\n");
            Process sshd = Process.Start(new ProcessStartInfo("sh", $"{standIns.Root}/stubs/WifiUnit/start.sh {unit} {port} unit root-b7") { UseShellExecute = false });
            try
            {
                for (int i = 0; i < 100; i++, Thread.Sleep(100))
                    try { new TcpClient("127.0.0.1", port).Close(); break; } catch (SocketException) { }
                Environment.SetEnvironmentVariable("NATIVEWIFI_NETWORKS", "NIUX_78:45:61:92:4b:b7,127.0.0.1,192.168.0.2");
                string output = standIns.Run(Associate, "btnSerializeWifi_Click");
                Assert.Contains("Test performed successfully.|Success|", output);
                Assert.Equal(new[] { "911539187", "00", "12345678" }, new[] { "pnc", "elc", "sn" }.Select(f => File.ReadAllText(Path.Combine(unit, "root/pi", f))));
            }
            finally
            {
                Environment.SetEnvironmentVariable("NATIVEWIFI_NETWORKS", null);
                Process.Start("kill", sshd.Id.ToString()).WaitForExit();
                sshd.WaitForExit(5000);
            }
        }

        // The database has no service kit for the appliance, so the symbols come from the file: the board
        // stand-in (DAAS driver) answers with firmware WM000042; SymbolFiles/WM000042.sym places
        // pnc, elc and serialnumber at 0x1000, 0x1004 and 0x1008, each written most significant byte first.
        [Fact]
        public void SerializeCableWritesTheApplianceIntoTheBoard()
        {
            string output = standIns.Run(Associate, "btnSerializeCable_Click");
            Assert.Contains("messages=Serializing the appliance...|Writing PNC: 911539187 (OK)|Writing ELC: 0 (OK)|Writing SN: 12345678 (OK)|Success|", output);
            Assert.Contains("memory=36-54-FB-F3-00-00-00-00-00-BC-61-4E", output);
        }
    }
}
