using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Sytavio.RENBETIX.Sidekick.SidekickPC;
using Xunit;

namespace SidekickPC.Tests
{
    public class MainFormTests
    {
        // Runs as a program of its own (this test assembly started by Mono), so that MainForm reads its
        // settings from this program's configuration file (010's app.config), as SidekickPC.exe does.
        // The start-up checks refuse here (no licence, no database): each message box they show is
        // counted and closed, then the window is closed.
        public static int Main(string[] args)
        {
            if (args.Length > 1 && args[0] == "/job")
            {
                return JobTests.Job(args[1]);
            }
            SetUp();
            if (args.Length > 0 && args[0] == "/label")
                return LabelTests.LabelScreen();
            if (args.Length > 0 && args[0] == "/servicekit")
                return LabelTests.ServiceKitLabel(args[1]);
            if (args.Length > 0 && (args[0] == "/networkunit" || args[0] == "/database"))
                return NetworkUnitScreen.Run(args);
            if (args.Length > 1 && args[0] == "autoupdate")
            {
                return SoftwareUpdateTests.Update(args[1]);
            }
            if (args.Length > 1 && args[0] == "--database")
            {
                return DatabaseTests.Run(args);
            }
            if (args.Length > 0)
            {
                return LookUpUserCode(args[0]);
            }
            var form = new MainForm();
            int messages = 0;
            var timer = new Timer { Interval = 200 };
            var started = DateTime.Now;
            timer.Tick += (sender, e) =>
            {
                var boxes = Application.OpenForms.Cast<Form>().Where(f => f != form && f.Text == Application.ProductName).ToList();
                messages += boxes.Count;
                boxes.ForEach(box => box.Close());
                // The window is closed from the main loop, once no message box is open any more.
                if (boxes.Count == 0 && (messages > 0 || DateTime.Now - started > TimeSpan.FromSeconds(60)))
                {
                    Console.WriteLine("menus=" + string.Join(",", form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text + (i.Enabled ? "" : "-"))));
                    timer.Stop();
                    form.Close();
                }
            };
            timer.Start();
            Application.Run(form);
            Console.WriteLine("messages=" + messages);
            return form.IsDisposed ? 0 : 1;
        }

        // What Program.Main sets up before it runs the main window.
        internal static void SetUp()
        {
            Program.Diagnostic = new cDiagnostic();
            Program.commandLineOptions = new CmdLine(Environment.CommandLine);
            typeof(Program).GetMethod("SetupSupportDirectory", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { null });
        }

        // The lookup frmConfiguration makes for a code typed in: the code is parsed, then the board's data is
        // read from the database, which is not there, and the error is shown (and closed here).
        private static int LookUpUserCode(string code)
        {
            var form = new frmConfiguration();
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().Where(f => f.Text == Application.ProductName).ToList().ForEach(box => box.Close());
            timer.Start();
            var found = (bool)typeof(frmConfiguration).GetMethod("DatabaseLookupSuccess", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { code });
            Func<string, object> field = name => typeof(frmConfiguration).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            Console.WriteLine("found={0} skc={1} pnc={2} elc={3}", found, field("ServiceKit"), field("PNC"), field("ELC"));
            return 0;
        }

        internal static string Run(string arguments, string proxy = null)
        {
            var start = new ProcessStartInfo("mono", "\"" + typeof(MainFormTests).Assembly.Location + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // As the README starts the program: Mono's visual styles (the progress bars paint with them)
            // and ALSA's null device as the sound card (stubs/alsa).
            start.EnvironmentVariables["MONO_VISUAL_STYLES"] = "gtkplus";
            start.EnvironmentVariables["ALSA_CONFIG_PATH"] = System.IO.Path.GetFullPath(System.IO.Path.Combine(
                System.IO.Path.GetDirectoryName(typeof(MainFormTests).Assembly.Location), "../../../../../stubs/alsa/asoundrc"));
            if (proxy != null)
            {
                start.EnvironmentVariables["http_proxy"] = proxy;
            }
            using (Process program = Process.Start(start))
            {
                // Both pipes read at once, so a program writing much to one does not wait on the other.
                var errorText = program.StandardError.ReadToEndAsync();
                string output = program.StandardOutput.ReadToEnd();
                string errors = errorText.Result;
                program.WaitForExit();
                Assert.True(program.ExitCode == 0, output + errors);
                return output;
            }
        }

        [Fact]
        public void ConfigurationParsesAServiceKitCodeBeforeItsDatabaseLookup()
        {
            Assert.Contains("found=False skc=973123456789011 pnc=123456789 elc=01", Run("\"973 123456789-01 1\""));
            Assert.Contains("found=False skc=982140123456789 pnc= elc=", Run("982140123456789"));
        }

        [Fact]
        public void MainWindowLoadsWithItsMenusReportsTheRefusedStartupChecksAndCloses()
        {
            string output = Run(string.Empty);
            Assert.Contains("menus=File,Options,Commands,Window,Utility-,Help", output);
            Assert.DoesNotContain("messages=0", output);
        }
    }
}
