using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Sytavio.ClientDbUpdater.Tests;
using Sytavio.RENBETIX.Sidekick.SidekickPC;
using Xunit;

namespace SidekickPC.Tests
{
    public class SoftwareUpdateTests
    {
        // In the test program (see MainFormTests.Main): the first start's update with the manifest address
        // set in the program's settings, as SidekickPC reads it.
        internal static int Update(string manifestUrl)
        {
            ApplicationSettings.AutoUpdate_ManifestUrl = manifestUrl;
            // A failure is shown in a message box: it is closed, and the result is then False.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().Where(f => f.Text == Application.ProductName).ToList().ForEach(box => box.Close());
            timer.Start();
            Console.WriteLine("updated=" + AutomaticUpdater.Execute());
            return 0;
        }

        [Fact]
        public void FirstStartDownloadsTheManifestsFilesAndRunsItsActivation()
        {
            string config = typeof(SoftwareUpdateTests).Assembly.Location + ".config";
            string settings = File.ReadAllText(config);
            string id = "sidekickpc-" + Guid.NewGuid();
            string leftForTheHelper = Path.Combine(Path.GetDirectoryName(config), "SidekickPCPostExitProcessor.exe.config");
            File.Delete(leftForTheHelper);
            using (var server = new TestServer(TestServer.User("tech")))
            {
                server.Write("www/upgrade/manifest.xml", "<manifest manifestId=\"" + id + "\" mandatory=\"true\"><description>SidekickPC 2.0.0.0</description>" +
                    "<application applicationId=\"SidekickPC\" /><files base=\"files/\"><file source=\"ReleaseNotes.txt\" /></files><activation><tasks>" +
                    "<task type=\"Sytavio.SidekickPC.ActivationProcessors.WaitForApplicationExitProcessor, Sytavio.SidekickPC.ActivationProcessors\" />" +
                    "</tasks></activation></manifest>");
                server.Write("www/upgrade/files/ReleaseNotes.txt", "SidekickPC 2.0");
                try
                {
                    Assert.Contains("updated=True", MainFormTests.Run("autoupdate https://portal.example/upgrade/manifest.xml", server.Proxy));
                }
                finally
                {
                    File.WriteAllText(config, settings);
                }
                string downloaded = Path.Combine(Path.GetTempPath(), "Updater", id);
                Assert.Equal("SidekickPC 2.0", File.ReadAllText(Path.Combine(downloaded, "ReleaseNotes.txt")));
                Directory.Delete(downloaded, true);
                // The activation processor (003) got the files it leaves beside the program to finish the update.
                Assert.True(File.Exists(leftForTheHelper));
                File.Delete(leftForTheHelper);
            }
        }
    }
}
