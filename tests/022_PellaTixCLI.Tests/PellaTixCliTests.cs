using System;
using System.IO;
using PellaTix.CLI;
using Xunit;

namespace PellaTix.CLI.Tests
{
    public class PellaTixCliTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own directory, deleted with its contents in Dispose.
        /// </summary>
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        private readonly string ecfg;

        public PellaTixCliTests()
        {
            ecfg = Path.Combine(dir, "test.ecfg");
            // Only one connect attempt is made, with no delay after connecting.
            File.WriteAllLines(ecfg, new[] { "Purpose = SparesConfiguration", "WriteModuleAnc = True", "APConnectAttempts = 1", "DelayAfterWiFiConnect = 0" });
        }

        public void Dispose() => Directory.Delete(dir, true);

        private string[] Line(string mac = "78:45:61:92:4b:a6", string anc = "A03418402B", string extra = "-pnc=911539187") =>
            new[] { "-ecfgfile=" + ecfg, "-macaddress=" + mac, "-hwanc=" + anc, "-com=18", extra };

        [Fact]
        public void ParseAcceptsAGoodLineAndRejectsBadOnes()
        {
            ProgramArguments args = ProgramArguments.Parse(Line());
            // The colons are dropped and the case of the hex digits is kept.
            Assert.Equal("784561924ba6", args.MacAddress);
            Assert.Equal("A03418402B", args.HardwareAnc);
            Assert.Equal(18, args.ComPort);
            Assert.Equal("911539187", args.Pnc);
            Assert.Equal(ApplicationPurpose.SparesConfiguration, args.Ecfg.Purpose);

            string txt = Path.ChangeExtension(ecfg, ".txt");
            File.Copy(ecfg, txt);
            // Refused: a five-part MAC, non-hex digits, an ANC not starting with A, a
            // nine-character ANC, an empty pnc, -sn without -com, a .txt config and no -ecfgfile.
            foreach (string[] bad in new[] {
                Line(mac: "78:45:61:92:4b"), Line(mac: "78:45:61:92:4b:zz"), Line(anc: "B03418402B"), Line(anc: "A0341840B"),
                Line(extra: "-pnc="), new[] { "-ecfgfile=" + ecfg, "-macaddress=784561924ba6", "-hwanc=A03418402B", "-sn=1" }, new[] { "-ecfgfile=" + txt, "-macaddress=784561924ba6", "-hwanc=A03418402B", "-com=1" },
                new[] { "-macaddress=784561924ba6", "-hwanc=A03418402B", "-com=1", "-pnc=911539187" } })
                Assert.Throws<ArgException>(() => ProgramArguments.Parse(bad));
        }

        [Fact]
        public void RunWritesFailedReportWhenTheUnitIsNotReachable()
        {
            string cwd = Environment.CurrentDirectory;
            // The report files are looked up in the current directory, so it is pointed at the
            // test folder and restored in finally.
            Environment.CurrentDirectory = dir;
            try
            {
                var main = typeof(ProgramArguments).Assembly.EntryPoint;
                // Without arguments the program still returns 0 and writes neither report.
                Assert.Equal(0, main.Invoke(null, new object[] { new string[0] }));
                Assert.False(File.Exists("FAILED.txt") || File.Exists("SUCCESS.txt"));

                // An unreachable unit also returns 0, and the failure shows only in FAILED.txt.
                Assert.Equal(0, main.Invoke(null, new object[] { Line(extra: "-niurootpsw=pw") }));
                Assert.False(File.Exists("SUCCESS.txt"));
                Assert.Contains("ScanAndGetNetwork - network not available!", File.ReadAllText("FAILED.txt"));
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }
        }
    }
}
