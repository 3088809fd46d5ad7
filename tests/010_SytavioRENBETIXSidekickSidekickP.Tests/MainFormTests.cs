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
        public static int Main()
        {
            // What Program.Main sets up before it runs the main window.
            Program.Diagnostic = new cDiagnostic();
            Program.commandLineOptions = new CmdLine(Environment.CommandLine);
            typeof(Program).GetMethod("SetupSupportDirectory", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { null });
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

        [Fact]
        public void MainWindowLoadsWithItsMenusReportsTheRefusedStartupChecksAndCloses()
        {
            var start = new ProcessStartInfo("mono", "\"" + typeof(MainFormTests).Assembly.Location + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process program = Process.Start(start))
            {
                string output = program.StandardOutput.ReadToEnd();
                string errors = program.StandardError.ReadToEnd();
                program.WaitForExit();

                Assert.True(program.ExitCode == 0, output + errors);
                Assert.Contains("menus=File,Options,Commands,Window,Utility-,Help", output);
                Assert.DoesNotContain("messages=0", output);
            }
        }
    }
}
