using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Windows.Forms;
using Sytavio.Bridge;
using Sytavio.RENBETIX.Sidekick.SidekickPC;
using Xunit;

namespace SidekickPC.Tests
{
    // The printer's stand-in (stubs/Printer: CUPS with its PDF printer) on a free loopback port.
    public sealed class PrinterStandIn : IDisposable
    {
        // cups-pdf writes into the PDF folder of the job's user's home (getpwnam, not $HOME).
        public readonly string PdfFolder = Path.Combine(Process.Start(new ProcessStartInfo("sh", "-c \"getent passwd $(id -u) | cut -d: -f6\"")
            { UseShellExecute = false, RedirectStandardOutput = true }).StandardOutput.ReadToEnd().Trim(), "PDF");
        readonly Process cupsd;
        readonly string folder;

        public PrinterStandIn()
        {
            // Port 0 makes the system pick a free loopback port. The listener is stopped at once
            // so the scheduler started below can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder until the stub's start script is found. If
            // no folder on the way has it, GetDirectoryName ends in null and Path.Combine throws.
            while (!File.Exists(Path.Combine(root, "stubs/Printer/start.sh")))
                root = Path.GetDirectoryName(root);
            // The scheduler's working folder is named after its port, so two fixtures don't share
            // one. Dispose deletes it.
            folder = Path.Combine(Path.GetTempPath(), "printer-" + port);
            cupsd = Process.Start(new ProcessStartInfo("/bin/sh", $"\"{root}/stubs/Printer/start.sh\" \"{folder}\" {port}") { UseShellExecute = false });
            Environment.SetEnvironmentVariable("CUPS_SERVER", "127.0.0.1:" + port);
            // Polls up to 100 times, 100 ms apart (about 10 s), until the port accepts a
            // connection. If it never does, the constructor still returns, and the tests fail
            // later when no PDF appears.
            for (int i = 0; i < 100; i++, Thread.Sleep(100))
                try { new TcpClient("127.0.0.1", port).Close(); return; } catch (SocketException) { }
        }

        // The PDF the printer writes for the next job: waits for a new file whose text reads back.
        public string NextPdfText(Action print)
        {
            // The printer names its files by job number, which starts again with each scheduler.
            DateTime started = DateTime.UtcNow;
            print();
            // Up to 300 polls, 200 ms apart (about 60 s). Only files written after the job started
            // count, since file names repeat across schedulers. A PDF still being written fails
            // pdftotext or reads empty, and is tried again on the next poll. The result is null if
            // nothing readable appears.
            for (int i = 0; i < 300; i++, Thread.Sleep(200))
                foreach (string pdf in Directory.Exists(PdfFolder) ? Directory.GetFiles(PdfFolder).Where(f => File.GetLastWriteTimeUtc(f) > started) : new string[0])
                {
                    var text = Process.Start(new ProcessStartInfo("pdftotext", $"\"{pdf}\" -") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
                    string output = text.StandardOutput.ReadToEnd();
                    text.WaitForExit();
                    if (text.ExitCode == 0 && output.Trim().Length > 0)
                    {
                        // A PDF that has been read is deleted, so a later call whose start falls
                        // in the same time window can't return it again.
                        File.Delete(pdf);
                        return output;
                    }
                }
            return null;
        }

        public void Dispose()
        {
            // Stops the shell process the constructor started, then waits for it before its folder
            // is removed.
            Process.Start("kill", cupsd.Id.ToString()).WaitForExit();
            cupsd.WaitForExit();
            Directory.Delete(folder, true);
        }
    }

    public class LabelTests : IClassFixture<PrinterStandIn>
    {
        /// <summary>
        /// The first line names the columns. The placeholders must be replaced with the values the
        /// service kit test asserts.
        /// </summary>
        const string Layout = "# X;Y;FontSize;Text\n20;20;14;Service kit {ServiceKit}\n20;90;8;Codes {Line2}\n20;130;7;Made {Line3}\n";
        readonly PrinterStandIn printer;

        public LabelTests(PrinterStandIn printer)
        {
            this.printer = printer;
        }

        // Configuration > Options > Label Print, run in the test program (MainFormTests.Main): the
        // layout is looked for before the designer saved one, then saved, previewed and printed.
        internal static int LabelScreen()
        {
            // With no layout file set, the first print shows the "not found" message the first
            // test looks for.
            ApplicationSettings.Label_LayoutFile = "";
            string folder = Path.Combine(Application.StartupPath, "Sample Labels");
            var main = new Form { IsMdiContainer = true };
            main.Show();
            var configuration = new frmConfiguration { MdiParent = main };
            // Opens frmLabel through the menu handler. The next line requires exactly one such
            // form to be open.
            JobTests.Click(configuration, "menuItem_OptionsBarcode_Click");
            var label = Application.OpenForms.OfType<frmLabel>().Single();
            // The clicks below open modal dialogs, and this timer's ticks still run inside their
            // message loops. It answers each dialog: a preview has its dark pixels counted, the
            // designer gets Layout and OK, and any other dialog has its message text written out.
            // Every dialog is then closed.
            var timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += (sender, e) =>
            {
                // The forms are copied first, because closing one changes Application.OpenForms
                // while it is being walked.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    if (f is PrintPreviewDialog preview)
                        Console.WriteLine("preview=" + DarkPixels(preview.Document));
                    else if (f.GetType() == typeof(Form) && f.Controls.OfType<TextBox>().Any())
                    {
                        // The designer form must hold exactly one text box, or Single throws.
                        f.Controls.OfType<TextBox>().Single().Text = Layout;
                        f.DialogResult = DialogResult.OK;
                    }
                    else
                        Console.WriteLine("message=" + f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f));
                    // The designer closes with DialogResult already set to OK, so it counts as
                    // confirmed.
                    f.Close();
                }
            };
            timer.Start();
            // First print: no layout exists yet, which produces the "not found" message.
            JobTests.Click(label, "btnPrint_Click");
            JobTests.Click(label, "btnDesigner_Click");
            // Newlines are written as "/" so the saved layout fits on one output line.
            Console.WriteLine("saved=" + File.ReadAllText(Path.Combine(folder, "SidekickPC.lbl")).Replace("\n", "/"));
            // Printed again with the saved layout, then once more with rbPrint2 chosen. Between
            // them these give the preview and the PDF that the test checks.
            JobTests.Click(label, "btnPrint_Click");
            ((RadioButton)JobTests.Get(label, "rbPrint2")).Checked = true;
            JobTests.Click(label, "btnPrint_Click");
            return 0;
        }

        // The label frmConfiguration prints after a board is programmed, to the default printer.
        internal static int ServiceKitLabel(string layoutFile)
        {
            File.WriteAllText(layoutFile, Layout);
            ApplicationSettings.Label_Enabled = true;
            ApplicationSettings.Label_Labels = 1;
            ApplicationSettings.Label_LayoutFile = layoutFile;
            var bridge = new BridgeDataSet();
            // The record and the bill of material below make up Line2. The test expects
            // "00-3-P1.2-B3.4-F123.7": ELC, 3, P1 rev 2, B3 rev 4, F123 and 7.
            var record = bridge.BridgeDataTable.AddBridgeDataTableRow("911539187", "00", 3, "P", "F123", "B", "", "", "", "", "", "7");
            var form = new frmConfiguration();
            // PG becomes a proxy that hands back this record as SelectedRecord and 4711 for every
            // other call. That is where "ID = 4711" on the label comes from.
            typeof(frmConfiguration).GetField("PG", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new ProgrammerAnswers(record).GetTransparentProxy());
            typeof(frmConfiguration).GetField("ServiceKit", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, "973911539187001");
            var billOfMaterial = new DataTable();
            foreach (string column in new[] { "PncParCode", "PncParRev", "BmParCode", "BmParRev" })
                billOfMaterial.Columns.Add(column);
            billOfMaterial.Rows.Add("P1", "2", "B3", "4");
            // The method is private and called through reflection, so anything it throws arrives
            // wrapped in a TargetInvocationException.
            typeof(frmConfiguration).GetMethod("PrintServiceKitLabel", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { billOfMaterial });
            return 0;
        }

        // The programmer after a run: the record it used and the serial number it wrote.
        class ProgrammerAnswers : RealProxy
        {
            readonly BridgeDataSet.BridgeDataTableRow record;
            /// <summary>
            /// Every call made through the IProgrammer interface on this proxy lands in Invoke.
            /// </summary>
            public ProgrammerAnswers(BridgeDataSet.BridgeDataTableRow record) : base(typeof(IProgrammer)) { this.record = record; }
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // Every member other than get_SelectedRecord answers the boxed int 4711, whatever
                // it is.
                object value = call.MethodName == "get_SelectedRecord" ? (object)record : 4711;
                return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }

        // The preview's page, drawn as the preview draws it: the pixels the label's text darkens.
        static int DarkPixels(PrintDocument document)
        {
            // The preview controller renders each page into an image instead of sending it to a
            // printer.
            var pages = new PreviewPrintController();
            document.PrintController = pages;
            document.Print();
            // The document must produce exactly one page, or Single throws.
            var page = (Bitmap)pages.GetPreviewPageInfo().Single().Image;
            int dark = 0;
            // Counts pixels with brightness below 0.5. The test only needs the count to be
            // nonzero.
            for (int x = 0; x < page.Width; x++)
                for (int y = 0; y < page.Height; y++)
                    if (page.GetPixel(x, y).GetBrightness() < 0.5f)
                        dark++;
            return dark;
        }

        // The test program in a folder of its own: no layout saved there yet, and its own settings.
        static string Run(string arguments)
        {
            // Each run gets a fresh folder, so no layout or settings carry over between runs. The
            // finally block deletes it even when the run throws.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "label-" + Guid.NewGuid())).FullName;
            try
            {
                return NetworkUnitScreen.Mono(folder, $"\"{NetworkUnitScreen.CopyProgram(folder)}\" {arguments}");
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void LabelPrintFindsTheLayoutTheDesignerSavedPreviewsAndPrintsIt()
        {
            string output = null;
            // The run happens inside NextPdfText, so only PDFs written after it starts count. The
            // program's output is captured by the closure.
            string pdf = printer.NextPdfText(() => output = Run("/label"));
            Assert.Contains("message=The layout file was not found.", output);
            Assert.Contains("saved=" + Layout.Replace("\n", "/"), output);
            // The pattern rejects "preview=0", so the preview must have drawn something.
            Assert.Matches("preview=[1-9]", output);
            Assert.Contains("Service kit", pdf);
        }

        [Fact]
        public void ConfigurationPrintsTheServiceKitLabelWithItsLines()
        {
            string pdf = printer.NextPdfText(() => Run("/servicekit servicekit.lbl"));
            Assert.Contains("Service kit 973911539187001", pdf);
            Assert.Contains("Codes 00-3-P1.2-B3.4-F123.7", pdf);
            Assert.Contains("Made ID = 4711 created with", pdf);
        }
    }
}
