using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SidekickPCSetupCustom;
using Sytavio.RENBETIX.Sidekick.SidekickPC;
using Xunit;

namespace SidekickPC.Tests
{
    // Each job runs as the program (MainFormTests.Run starts this assembly with "/job <name>"), so that
    // the settings are read from and written to this program's configuration file. The database is the
    // SQL Server stand-in (stubs/SqlServer) started here, created by 008's own code, with rows each job
    // inserts; the main window starts as the program starts it (its licence check refuses here) and the
    // job opens its screen as the menu does.
    public class JobTests
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        internal static object Get(object o, string name)
        {
            Type t = o as Type ?? o.GetType();
            for (; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Any);
                if (f != null) return f.GetValue(o is Type ? null : o);
                PropertyInfo p = t.GetProperty(name, Any);
                if (p != null) return p.GetValue(o is Type ? null : o);
            }
            throw new MissingMemberException(name);
        }

        internal static object Call(object o, string name, params object[] args)
        {
            Type t = o as Type ?? o.GetType();
            return t.GetMethod(name, Any).Invoke(o is Type ? null : o, args);
        }

        internal static void Click(object form, string handler)
        {
            Call(form, handler, form, EventArgs.Empty);
        }

        // Lets the program's window work until cond holds (message boxes are logged and closed meanwhile).
        internal static void Until(Func<bool> cond, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!cond() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        static void Rows(string connection, params string[] inserts)
        {
            using (var con = new SqlConnection(connection))
            {
                con.Open();
                foreach (string sql in inserts)
                    new SqlCommand(sql, con).ExecuteNonQuery();
                foreach (object[] command in Commands)
                {
                    var insert = new SqlCommand("INSERT INTO Command VALUES (@name, @file, @assembly, @hash)", con);
                    insert.Parameters.AddWithValue("@name", command[0]);
                    insert.Parameters.AddWithValue("@file", command[1]);
                    insert.Parameters.AddWithValue("@assembly", command[2]);
                    insert.Parameters.AddWithValue("@hash", command[3]);
                    insert.ExecuteNonQuery();
                }
            }
        }

        // The stand-in on the port the test gave (the program's setting points there), the database made
        // by the installer's own step, then the rows.
        static void Database(string[] inserts)
        {
            int port = int.Parse(Environment.GetCommandLineArgs().Last());
            string master = "Data Source=127.0.0.1," + port + ";Initial Catalog=master;User ID=sa;Password=Sidekick1;Pooling=false";
            string data = Path.Combine(Path.GetTempPath(), "h19db" + Guid.NewGuid().ToString("N"));
            new SqlServerStandIn.SqlServer(port, data, "sa", "Sidekick1").Start();
            string script;
            using (var s = typeof(DBCustomAction).Assembly.GetManifestResourceStream("SidekickPCSetupCustom.Database.Schema.Database.sql"))
                script = new StreamReader(s).ReadToEnd();
            DBCustomAction.PrepareDatabase(Environment.CurrentDirectory, false, true, new SqlConnection(master), "SidekickPC", script, new StreamWriter(Stream.Null));
            Rows(master.Replace("Initial Catalog=master", "Initial Catalog=SidekickPC"), inserts);
        }

        // Runs a job as the program, its database setting pointed at a free port of this machine.
        static string RunJob(string name)
        {
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var config = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(new System.Configuration.ExeConfigurationFileMap { ExeConfigFilename = typeof(JobTests).Assembly.Location + ".config" }, System.Configuration.ConfigurationUserLevel.None);
            var setting = config.ConnectionStrings.ConnectionStrings["Sytavio.CTI.Sidekick.SidekickPC.Properties.Settings.SidekickPCConnectionString"];
            string shipped = setting.ConnectionString;
            setting.ConnectionString = "Data Source=127.0.0.1," + port + ";Initial Catalog=SidekickPC;User ID=sa;Password=Sidekick1;Pooling=false";
            config.Save();
            try { return MainFormTests.Run("/job " + name + " " + port); }
            finally
            {
                setting.ConnectionString = shipped;
                config.Save();
            }
        }

        static string MessageText(Form box)
        {
            FieldInfo f = box.GetType().GetField("msgbox_text", Any);
            return f != null ? (string)f.GetValue(box) : box.Text;
        }

        // The program's main window on the database, started as Program.Main starts it; once its start-up
        // checks are over (refused, here), the job runs in it. Every message box is printed and closed.
        static int RunProgram(Action<MainForm> job, params string[] inserts)
        {
            Database(inserts);
            MainFormTests.SetUp();
            var main = new MainForm();
            var boxes = new Timer { Interval = 100 };
            boxes.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    Console.WriteLine("message: " + MessageText(box).Replace(Environment.NewLine, " "));
                    box.Close();
                }
            };
            boxes.Start();
            var start = new Timer { Interval = 500 };
            start.Tick += (s, e) =>
            {
                if (((System.ComponentModel.BackgroundWorker)Get(main, "backgroundWorker1")).IsBusy || Application.OpenForms.OfType<SplashScreen>().Any())
                    return;
                start.Stop();
                try { job(main); }
                catch (Exception ex) { Console.WriteLine("error: " + ex); }
                // The program ends here: closing its windows would ask first.
                Console.Out.Flush();
                Environment.Exit(0);
            };
            start.Start();
            Application.Run(main);
            return 0;
        }

        internal static int Job(string name)
        {
            switch (name)
            {
                case "password":
                    MainFormTests.SetUp();
                    // As the Update screen saves a typed password, then as the web-service calls read it.
                    ApplicationSettings.Password = "pass word!";
                    Console.WriteLine("password=" + ApplicationSettings.Password);
                    ApplicationSettings.Password = string.Empty;
                    return 0;
                case "language":
                    return RunProgram(Language, "INSERT INTO Language VALUES ('en-US', 'English', 1, 1)",
                        "INSERT INTO Language VALUES ('it-IT', 'Italiano', 1, 2)", "INSERT INTO Language VALUES ('fr-FR', 'Français', 0, 3)");
                case "boardinfo":
                    return RunProgram(BoardInformation, Appliance);
                case "daas":
                    // The board stand-in answers with this firmware id; its memory holds a water
                    // temperature of 40 and alarm E10 (16) before the program connects.
                    Environment.SetEnvironmentVariable("DAAS_STANDIN_ID", "RX200001");
                    short port = (short)ApplicationSettings.Communication_SerialPort;
                    Sytavio.RENBETIX.Daas.DaasAPI.SetupCom(port, 9600, 200);
                    Sytavio.RENBETIX.Daas.DaasAPI.SendWrite(port, 0x100, 3, new byte[] { 40, 0, 16 });
                    Sytavio.RENBETIX.Daas.DaasAPI.ResetCom(port);
                    return RunProgram(Daas, ServiceData.Concat(Monitor()).ToArray());
                case "offline":
                    return RunProgram(OffLine, Appliance.Concat(ServiceData).ToArray());
            }
            return 2;
        }

        // An appliance (PNC 911539187, ELC 00) with two productions; the latest has a main board and a display board.
        static readonly string[] Appliance =
        {
            "INSERT INTO BillOfMaterial (PNC, ELC, Prog, Firmware, FirmwareRev, ServiceKit, Plant, BoardName, Platform, SpareCode, Product) VALUES ('911539187', '00', 1, '559123401', 'A', '973911539187001', 'Porcia', 'Control board', 'RX2', '140011111', 'Washer')",
            "INSERT INTO BillOfMaterial (PNC, ELC, Prog, Firmware, FirmwareRev, ServiceKit, Plant, BoardName, Platform, SpareCode, Product) VALUES ('911539187', '00', 2, '559123402', 'B', '973911539187002', 'Porcia', 'Control board', 'RX2', '140022222', 'Washer')",
            "INSERT INTO BillOfMaterial (PNC, ELC, Prog, Firmware, FirmwareRev, ServiceKit, Plant, BoardName, Platform, SpareCode, Product) VALUES ('911539187', '00', 2, '559123403', 'A', '973911539187003', 'Porcia', 'User interface', 'UI1', '140033333', 'Washer')",
            "INSERT INTO BrandModel VALUES ('91153918700', 'WA 7000', 'Brandix')",
            "INSERT INTO SpareBoard (SparePartCode) VALUES ('140022222')",
            "INSERT INTO SpareBoard (SparePartCode) VALUES ('140033333')",
        };

        // The service data of the control board's firmware: a test, two alarms, and the procedure of
        // alarm E10 with its steps.
        static readonly string[] ServiceData =
        {
            "INSERT INTO Firmware (FirmwareResourceId, Firmware, FirmwareRev, Platform) VALUES (1, '559123402', 'B', 'RX2')",
            "INSERT INTO ServiceData VALUES ('RX2_SD1', 'RX2', 1)",
            "INSERT INTO DiagnosticTest (ServiceDataName, TestName, TestDisplayName, Description, OrderNumber) VALUES ('RX2_SD1', 'DrainPump', 'Drain pump', 'Runs the drain pump for 10 s.', 1)",
            "INSERT INTO EnumerationItem (ServiceDataName, EnumerationName, ItemName, ItemCode, ItemValue, Description) VALUES ('RX2_SD1', 'Alarm-Enum', 'E10', 'E10', 16, 'No water from the inlet')",
            "INSERT INTO EnumerationItem (ServiceDataName, EnumerationName, ItemName, ItemCode, ItemValue, Description) VALUES ('RX2_SD1', 'Alarm-Enum', 'E20', 'E20', 32, 'Water not drained')",
            "INSERT INTO TroubleshootingProcedure VALUES ('RX2_SD1', 'InletCheck', 'Water inlet check', 'Finds why no water comes in.', 'Alarm', 16)",
            "INSERT INTO TroubleshootingProcedureStep VALUES ('RX2_SD1', 'InletCheck', 'TapOpen', 1, 'HoseFree', 'OpenTap')",
            "INSERT INTO TroubleshootingProcedureStep VALUES ('RX2_SD1', 'InletCheck', 'HoseFree', 0, NULL, NULL)",
            "INSERT INTO TroubleshootingProcedureStep VALUES ('RX2_SD1', 'InletCheck', 'OpenTap', 0, NULL, NULL)",
            "INSERT INTO TroubleshootingStep (StepName, DialogTitle, Instructions) VALUES ('TapOpen', 'Water tap', 'Is the water tap open?')",
            "INSERT INTO TroubleshootingStep (StepName, DialogTitle, Instructions) VALUES ('HoseFree', 'Inlet hose', 'Check that the inlet hose is not kinked.')",
            "INSERT INTO TroubleshootingStep (StepName, DialogTitle, Instructions) VALUES ('OpenTap', 'Water tap', 'Open the water tap.')",
        };

        // The board's firmware with its symbols (a Cosmic listing), three variables of the service data
        // read from the board, and two commands: the drain pump test sets the pump, the alarm reset
        // clears the alarm. Each command is an assembly built here, stored with its SHA-1 hash.
        static string[] Monitor()
        {
            return new[] {
            // Stored as the updater stores it in the local database (encrypted).
            "INSERT INTO Firmware (FirmwareResourceId, Firmware, FirmwareRev, Platform, ExtraInfo) VALUES (2, 'RX200001', 'A', 'RX2', '" +
                new Sytavio.ClientDbUpdater.Encryption.SymmCrypto(Sytavio.ClientDbUpdater.Encryption.SymmCrypto.SymmProvEnum.Scramble)
                .EncryptString("source file main.c:\nchar temperature at 0x0100\nchar pump at 0x0101\nchar alarm at 0x0102\n\n") + "')",
            "INSERT INTO PhysicalMemoryReference (ServiceDataName, PMRName, PMRCode, PMRDisplayName, ReferenceType, ReferenceSymbol, DataType, Units, ShowMode, MaxGraphLimit, MaxValue, AcquisitionPeriod) " +
                "VALUES ('RX2_SD1', 'Temperature', 'T1', 'Water temperature', 'MOTHER_BOARD_CONTROL', 'temperature', 'BYTE', 'C', 'Graph', 100, 100, 200)",
            "INSERT INTO PhysicalMemoryReference (ServiceDataName, PMRName, PMRCode, PMRDisplayName, ReferenceType, ReferenceSymbol, DataType, Units, ShowMode, MaxGraphLimit, MaxValue, AcquisitionPeriod) " +
                "VALUES ('RX2_SD1', 'Pump', 'P1', 'Drain pump', 'MOTHER_BOARD_CONTROL', 'pump', 'BYTE', '', 'ShowMode_Dec', 1, 1, 200)",
            "INSERT INTO PhysicalMemoryReference (ServiceDataName, PMRName, PMRCode, PMRDisplayName, ReferenceType, ReferenceSymbol, DataType, Units, ShowMode, MaxGraphLimit, MaxValue, AcquisitionPeriod, EnumerationName) " +
                "VALUES ('RX2_SD1', 'Alarm', 'A1', 'Alarm', 'MOTHER_BOARD_CONTROL', 'alarm', 'BYTE', '', 'ShowMode_Dec', 64, 64, 200, 'Alarm-Enum')",
            "INSERT INTO DiagnosticTest (ServiceDataName, TestName, TestDisplayName, OrderNumber) VALUES ('RX2_SD1', '_RESET_ALARM', 'Alarm reset', 0)",
            "INSERT INTO DiagnosticTestCommand (TestName, ServiceDataName, CommandName, EventName, ParameterValue) VALUES ('DrainPump', 'RX2_SD1', 'SetPump', 'EV_START', 1)",
            "INSERT INTO DiagnosticTestCommand (TestName, ServiceDataName, CommandName, EventName, ParameterValue) VALUES ('_RESET_ALARM', 'RX2_SD1', 'ClearAlarm', 'EV_START', 0)",
            "INSERT INTO Event VALUES ('EV_START', 'Test start')",
            Command("SetPump", "Pump"),
            Command("ClearAlarm", "Alarm") };
        }

        static readonly System.Collections.Generic.List<object[]> Commands = new System.Collections.Generic.List<object[]>();

        // A command assembly implementing IClientInterface: it writes its parameter into one variable.
        static string Command(string name, string variable)
        {
            var compiler = new Microsoft.CSharp.CSharpCodeProvider();
            var options = new System.CodeDom.Compiler.CompilerParameters(new[] { typeof(MainForm).Assembly.Location, typeof(Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface.IHostInterface3).Assembly.Location });
            options.OutputAssembly = Path.Combine(Path.GetTempPath(), name + Guid.NewGuid().ToString("N") + ".dll");
            var result = compiler.CompileAssemblyFromSource(options,
                "using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface; public class " + name + " : IClientInterface.IClientInterface { " +
                "public TestResult Execute(IHostInterface3 host, EventType e, double value) { host.WriteReference(\"" + variable + "\", value); host.TestEnd(TestResult.trPassed); return TestResult.trPassed; } }");
            if (result.Errors.HasErrors) throw new Exception(result.Errors[0].ToString());
            byte[] assembly = File.ReadAllBytes(options.OutputAssembly);
            byte[] hash = System.Security.Cryptography.SHA1.Create().ComputeHash(assembly);
            Commands.Add(new object[] { name, name + ".dll", assembly, hash });
            return "SELECT 1";
        }

        static string Variables()
        {
            return string.Join(";", Sytavio.RENBETIX.Sidekick.SidekickPC.Program.VariablesToMonitored.ToList().Select(v => v.DisplayName + "=" + v.DisplayValue + "(" + v.Value + ")"));
        }

        // Start page > Diagnostic: the board stand-in is connected, its service data found, the Monitor
        // reads the variables; the drain pump test, the alarm reset, then the graph of the variables.
        static void Daas(MainForm main)
        {
            var P = typeof(MainForm).Assembly.GetType("Sytavio.RENBETIX.Sidekick.SidekickPC.Program");
            FormActivator.Open<frmStart>();
            Click(Application.OpenForms.OfType<frmStart>().Single(), "btnDiagnostic_Click");
            var monitor = Application.OpenForms.OfType<MonitorForm>().Single();
            Console.WriteLine("board=" + Sytavio.RENBETIX.Sidekick.SidekickPC.Program.firmware + " " + Sytavio.RENBETIX.Sidekick.SidekickPC.Program.platform + " " + Sytavio.RENBETIX.Sidekick.SidekickPC.Program.serviceDataName);
            Until(() => Variables().Contains("Water temperature=(40)"), 20);
            Console.WriteLine("variables=" + Variables());
            var tests = (ComboBox)Get(monitor, "comboBoxTest");
            Console.WriteLine("tests=" + string.Join(",", tests.Items.Cast<DiagnosticTest>().Select(t => t.DisplayName)));
            tests.SelectedIndex = 1;
            Click(monitor, "btnStartTest_Click");
            Until(() => Variables().Contains("Drain pump=1"), 10);
            Click(monitor, "btnResetAlarm_Click");
            Until(() => Variables().Contains("Alarm=0"), 10);
            Console.WriteLine("after=" + Variables());
            Click(monitor, "btnGraph_Click");
            var graph = Application.OpenForms.OfType<GraphForm>().Single();
            Until(() => Sytavio.RENBETIX.Sidekick.SidekickPC.Program.seriesList.Any(x => x.Count > 2), 10);
            Console.WriteLine("series=" + string.Join(",", Sytavio.RENBETIX.Sidekick.SidekickPC.Program.seriesList.Select(x => x.Name + ":" + x.Last.Y)));
            var plot = (Sytavio.RENBETIX.CDWizard.TracingPlotControl)Get(Get(graph, "Graph"), "Plot");
            Console.WriteLine("graph=" + graph.SelectedPMR.DisplayName + " " + string.Join(",", plot.Series.Cast<Sytavio.RENBETIX.CDWizard.Series>().Where(x => x.IsVisible).Select(x => x.Name)));
        }

        static string Rows(ListView list)
        {
            return string.Join(";", list.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text))));
        }

        // Utility > Board Information: a spare board by its code without the check digit (where it is
        // used), an appliance by PNC/ELC (its boards), then an unknown PNC.
        static void BoardInformation(MainForm main)
        {
            Click(main, "menuItemBoardInformation_Click");
            var form = Application.OpenForms.OfType<frmBoardInformation>().Single();
            var code = (TextBox)Get(form, "txtCode");
            var list = (ListView)Get(form, "lvWhereUsed");
            code.Text = "14002222";
            Click(form, "btnSearch_Click");
            Console.WriteLine("board=" + Rows(list));
            ((RadioButton)Get(form, "rdbPncElc")).Checked = true;
            code.Text = "911539187-00";
            Click(form, "btnSearch_Click");
            Console.WriteLine("appliance=" + Rows(list));
            code.Text = "999999999-00";
            Click(form, "btnSearch_Click");
            Until(() => false, 1);
        }

        // Options > Language: the enabled languages in their order; the one chosen is saved.
        static void Language(MainForm main)
        {
            Click(main, "menuItemLanguage_Click");
            var form = Application.OpenForms.OfType<frmLanguage>().Single();
            var list = (ListBox)Get(form, "lstLanguages");
            Console.WriteLine("languages=" + string.Join(",", list.Items.Cast<System.Data.DataRowView>().Select(r => r["LanguageName"])));
            list.SelectedValue = "it-IT";
            Click(form, "btnOK_Click");
            Console.WriteLine("saved=" + ApplicationSettings.Program_LanguageID);
            ApplicationSettings.Program_LanguageID = "en-US";
        }

        [Fact]
        public void DiagnosticMonitorReadsTheBoardRunsATestResetsTheAlarmAndGraphsTheVariables()
        {
            string output = RunJob("daas");
            Assert.Contains("board=RX200001 RX2 RX2_SD1", output);
            Assert.Contains("variables=Alarm=E10 : E10(16);Drain pump=P1 : 0(0);Water temperature=(40);Platform=RX2(0);", output);
            Assert.Contains("message: Test passed.", output);
            Assert.Contains("after=Alarm=E10 : 0(0);Drain pump=1(1);Water temperature=(40);", output);
            Assert.Contains("series=Alarm:0,Pump:1,Temperature:40,", output);
            Assert.Contains("graph=Water temperature Temperature", output);
        }

        [Fact]
        public void BoardInformationFindsWhereABoardIsUsedAndTheBoardsOfAnAppliance()
        {
            string output = RunJob("boardinfo");
            Assert.Contains("board=91153918700|Brandix|WA 7000" + Environment.NewLine, output);
            Assert.Contains("appliance=140022222|Control board|Brandix|WA 7000;140033333|User interface|Brandix|WA 7000" + Environment.NewLine, output);
            Assert.Contains("message: The code is not present in the database.", output);
        }

        // Start page > Appliance information: a PNC typed and Enter, the appliance and its boards; Tests and
        // Alarms of its service data; alarm E10's troubleshooting procedure, its first step answered Yes.
        static void OffLine(MainForm main)
        {
            FormActivator.Open<frmStart>();
            Click(Application.OpenForms.OfType<frmStart>().Single(), "btnApplianceInfo_Click");
            var form = Application.OpenForms.OfType<Sytavio.RENBETIX.Sidekick.SidekickPC.Forms.Off_line_Forms.frmOffLineIdentification>().Single();
            var search = Get(form, "searchBox");
            var text = (TextBox)Get(search, "textBox");
            text.Text = "9115391";
            Call(search, "TextBox_KeyDown", text, new KeyEventArgs(Keys.Enter));
            Console.WriteLine("appliance=" + Rows((ListView)Get(form, "listViewApplianceInfo")));
            Console.WriteLine("boards=" + Rows((ListView)Get(form, "listViewBoardInfo")));
            Click(form, "labelTestAndAlarms_Click");
            var tests = Application.OpenForms.OfType<frmOffLineTestsAndAlarms>().Single();
            var testBox = (ComboBox)Get(tests, "comboBoxTest");
            var alarmBox = (ComboBox)Get(tests, "comboBoxAlarms");
            Console.WriteLine("tests=" + string.Join(",", testBox.Items.Cast<System.Data.DataRowView>().Select(r => r["TestDisplayName"])));
            Console.WriteLine("alarms=" + string.Join(",", alarmBox.Items.Cast<System.Data.DataRowView>().Select(r => r["ItemDisplayName"] + ":" + r["Description"])));
            alarmBox.SelectedValue = 16;
            Click(tests, "comboBoxAlarms_SelectionChangeCommitted");
            Click(tests, "buttonTroubleshoot_Click");
            var step = Application.OpenForms.OfType<TroubleshootingProcedureStepForm>().Single();
            Console.WriteLine("step=" + Sytavio.RENBETIX.Sidekick.SidekickPC.Program.currentTroubleshootingStep + " " + step.Text + " " + ((Button)Get(step, "btnYes")).Text + "/" + ((Button)Get(step, "btnNo")).Text);
            string page = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "Images", "TroubleshootingSteps", "TroubleShootingStep.htm");
            Console.WriteLine("instructions=" + File.ReadAllText(page).Contains("Is the water tap open?"));
            Click(step, "buttonYes_Click");
            Console.WriteLine("next=" + Sytavio.RENBETIX.Sidekick.SidekickPC.Program.currentTroubleshootingStep + " " + step.Text + " " + ((Button)Get(step, "btnYes")).Text);
        }

        [Fact]
        public void ApplianceInformationSearchTestsAndAlarmsAndTroubleshootingStepsRunOffLine()
        {
            string output = RunJob("offline");
            Assert.Contains("appliance=Appliance Information|PNC|911539187;Appliance Information|ELC|00;Appliance Information|Prog|2;", output);
            Assert.Contains("Control board [Washer] - RX2|Spare part code|140022222;", output);
            Assert.Contains("User interface [Washer] - UI1|Firmware|559123403 A;", output);
            Assert.Contains("tests=,Drain pump" + Environment.NewLine, output);
            Assert.Contains("alarms=:,E10:No water from the inlet,E20:Water not drained" + Environment.NewLine, output);
            Assert.Contains("step=TapOpen Water tap -  Yes/No", output);
            Assert.Contains("instructions=True", output);
            Assert.Contains("next=HoseFree Inlet hose -  Finish", output);
        }

        [Fact]
        public void WebServicePasswordTypedOnTheUpdateScreenReadsBackAsTyped()
        {
            Assert.Contains("password=pass word!", RunJob("password"));
        }

        [Fact]
        public void LanguageListComesFromTheDatabaseAndTheChoiceIsSaved()
        {
            string output = RunJob("language");
            Assert.Contains("languages=English,Italiano" + Environment.NewLine, output);
            Assert.Contains("saved=it-IT", output);
        }
    }
}
