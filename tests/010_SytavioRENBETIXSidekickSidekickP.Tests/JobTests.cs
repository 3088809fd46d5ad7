/*
 * Runs the desktop program's screens as jobs in a separate process and checks what they print.
 * Each fact calls RunJob, which points the program's saved connection string at a free local port,
 * runs this assembly through MainFormTests.Run with "/job name port" and restores the setting
 * afterwards. In that process, Job picks the case and builds the database on that port with
 * Database and Rows. It then either drives settings directly or hands a script to RunProgram,
 * which starts MainForm and runs the script once start-up has settled. The scripts reach private
 * handlers and controls through Get, Call and Click and print tagged lines such as "grid=...",
 * which the facts search for.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SidekickPCSetupCustom;
using Sytavio.ClientDbUpdater.Tests;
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
        /// <summary>
        /// Covers public and non-public, instance and static members, so private controls, click
        /// handlers and static program fields can all be reached by name.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// o is either an instance or a Type. A Type means a static member, so null is passed as
        /// the target. Private members of base classes are not returned when searching from a
        /// derived type, so the loop walks BaseType itself. A field wins over a property of the
        /// same name. If nothing matches anywhere, MissingMemberException names the member.
        /// </summary>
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

        /// <summary>
        /// Searches only the object's own type, not its bases. An exception thrown inside the
        /// invoked method reaches the caller wrapped in TargetInvocationException.
        /// </summary>
        internal static object Call(object o, string name, params object[] args)
        {
            Type t = o as Type ?? o.GetType();
            return t.GetMethod(name, Any).Invoke(o is Type ? null : o, args);
        }

        internal static void Click(object form, string handler)
        {
            // Calls the handler the way a click would: with the form as sender and
            // EventArgs.Empty.
            Call(form, handler, form, EventArgs.Empty);
        }

        // Lets the program's window work until cond holds (message boxes are logged and closed meanwhile).
        internal static void Until(Func<bool> cond, int seconds = 30)
        {
            // Returns as soon as cond holds or time runs out, and does not report which happened.
            // A timeout shows up later as a missing expected line in the output. Until(() =>
            // false, n) simply keeps the window working for n seconds.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!cond() && DateTime.Now < end)
            {
                // The loop runs on the UI thread itself. Without DoEvents, the message-box timer,
                // the forms' background updates and the monitor's reads could not run while the
                // script waits.
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Runs the caller's statements first, then stores every assembly compiled by Command so
        /// far in the Command table. An assembly compiled after Database has run is never stored,
        /// which is why jobs call Command, or Monitor(), before RunProgram builds the database. The
        /// assembly bytes and hash go in as parameters because they are byte arrays.
        /// </summary>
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
        // by the installer's own step, then the rows; its connection string.
        static string Database(string[] inserts)
        {
            // RunJob appends the port as the last argument. For "selftest /test /logpath=..." the
            // port still comes last, after the switches.
            int port = int.Parse(Environment.GetCommandLineArgs().Last());
            string master = "Data Source=127.0.0.1," + port + ";Initial Catalog=master;User ID=sa;Password=Sidekick1;Pooling=false";
            // A new folder name for each run, so no database files are shared between jobs.
            string data = Path.Combine(Path.GetTempPath(), "h19db" + Guid.NewGuid().ToString("N"));
            // Starts the in-process SQL server on that port with the same credentials the
            // connection strings use.
            new SqlServerStandIn.SqlServer(port, data, "sa", "Sidekick1").Start();
            string script;
            // The schema script is the installer's embedded resource. PrepareDatabase creates the
            // SidekickPC database from it through the master connection, and its log is discarded
            // into Stream.Null.
            using (var s = typeof(DBCustomAction).Assembly.GetManifestResourceStream("SidekickPCSetupCustom.Database.Schema.Database.sql"))
                script = new StreamReader(s).ReadToEnd();
            DBCustomAction.PrepareDatabase(Environment.CurrentDirectory, false, true, new SqlConnection(master), "SidekickPC", script, new StreamWriter(Stream.Null));
            // Same server and credentials, with the catalog switched from master to the database
            // just created. Rows and the program both use it.
            string local = master.Replace("Initial Catalog=master", "Initial Catalog=SidekickPC");
            Rows(local, inserts);
            return local;
        }

        // Runs a job as the program, its database setting pointed at a free port of this machine.
        static string RunJob(string name, string proxy = null)
        {
            // Binding port 0 lets the system choose a free port. The listener is stopped at once
            // so that the server in the child process can bind the same port.
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // The child process runs this same assembly, so this config file is its configuration
            // too. The connection string written here is what the program reads when it starts.
            var config = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(new System.Configuration.ExeConfigurationFileMap { ExeConfigFilename = typeof(JobTests).Assembly.Location + ".config" }, System.Configuration.ConfigurationUserLevel.None);
            var setting = config.ConnectionStrings.ConnectionStrings["Sytavio.CTI.Sidekick.SidekickPC.Properties.Settings.SidekickPCConnectionString"];
            string shipped = setting.ConnectionString;
            setting.ConnectionString = "Data Source=127.0.0.1," + port + ";Initial Catalog=SidekickPC;User ID=sa;Password=Sidekick1;Pooling=false";
            config.Save();
            // The port travels twice: in the saved connection string, which the program uses, and
            // as the last argument, which Database uses to start the server. finally puts the
            // shipped connection string back even if the run throws.
            try { return MainFormTests.Run("/job " + name + " " + port, proxy); }
            finally
            {
                setting.ConnectionString = shipped;
                config.Save();
            }
        }

        static string MessageText(Form box)
        {
            // Reads the message box's private msgbox_text field when the box's type has one.
            // Otherwise it falls back to the window title.
            FieldInfo f = box.GetType().GetField("msgbox_text", Any);
            return f != null ? (string)f.GetValue(box) : box.Text;
        }

        // The program's main window on the database, started as Program.Main starts it; once its start-up
        // checks are over (refused, here) and their message boxes closed (a form behind a modal box can't
        // close), the job runs in it. Every message box is printed and closed.
        static int RunProgram(Action<MainForm> job, params string[] inserts)
        {
            Database(inserts);
            MainFormTests.SetUp();
            var main = new MainForm();
            // A WinForms timer ticks on the UI thread. Every 100 ms, each open message box is
            // printed as "message: ..." on one line and then closed, so no modal box is left
            // waiting for a click.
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
            // Every 500 ms, the script waits while backgroundWorker1 is busy, a SplashScreen is
            // open or a message box is still showing. Then the timer stops itself, so the job runs
            // only once.
            start.Tick += (s, e) =>
            {
                if (((System.ComponentModel.BackgroundWorker)Get(main, "backgroundWorker1")).IsBusy || Application.OpenForms.OfType<SplashScreen>().Any()
                    || Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm"))
                    return;
                start.Stop();
                // An exception from the job is printed as "error: ..." instead of escaping into
                // the message loop. The facts then fail on the lines that are missing.
                try { job(main); }
                catch (Exception ex) { Console.WriteLine("error: " + ex); }
                // The program ends here: closing its windows would ask first.
                Console.Out.Flush();
                // Exits with 0 whatever the job did. What the job printed is the whole result.
                Environment.Exit(0);
            };
            start.Start();
            Application.Run(main);
            // Application.Run blocks until the process exits in the timer above, so this return is
            // reached only if the main window closes some other way.
            return 0;
        }

        internal static int Job(string name)
        {
            // Each case returns the process exit code. A name with no case falls through to 2.
            switch (name)
            {
                case "password":
                    MainFormTests.SetUp();
                    // As the Update screen saves a typed password, then as the web-service calls read it.
                    ApplicationSettings.Password = "pass word!";
                    Console.WriteLine("password=" + ApplicationSettings.Password);
                    ApplicationSettings.Password = string.Empty;
                    return 0;
                case "reopen":
                    // Tests and Alarms opened, closed and opened again on a service data whose general
                    // procedure (no alarm, value -1) is still in the procedure table of the first opening.
                    Database(ServiceData.Concat(new[] { "INSERT INTO TroubleshootingProcedure VALUES ('RX2_SD1', 'GeneralCheck', 'General check', 'Checks the appliance.', '', -1)" }).ToArray());
                    MainFormTests.SetUp();
                    Sytavio.RENBETIX.Sidekick.SidekickPC.Program.serviceDataName = "RX2_SD1";
                    // The first form is created and disposed at once, so the second one is built
                    // while the procedure table of the first is still around. The fact expects a
                    // blank item followed by E10 and E20, and the troubleshoot label enabled.
                    new frmOffLineTestsAndAlarms().Dispose();
                    var again = new frmOffLineTestsAndAlarms();
                    Console.WriteLine("reopened=" + string.Join(",", ((ComboBox)Get(again, "comboBoxAlarms")).Items.Cast<System.Data.DataRowView>().Select(r => r["ItemDisplayName"])) + " " + ((Label)Get(again, "lblTroubleshoot")).Enabled);
                    return 0;
                case "language":
                    return RunProgram(Language, "INSERT INTO Language VALUES ('en-US', 'English', 1, 1)",
                        "INSERT INTO Language VALUES ('it-IT', 'Italiano', 1, 2)", "INSERT INTO Language VALUES ('fr-FR', 'Français', 0, 3)");
                case "boardinfo":
                    return RunProgram(BoardInformation, Appliance);
                case "daas":
                    // The board stand-in answers with this firmware id; its memory holds alarm E10 (16)
                    // and a water temperature of 40 at 0x103, where the pre-connect command moves it
                    // from its symbol's 0x100 (99), before the program connects.
                    Environment.SetEnvironmentVariable("DAAS_STANDIN_ID", "RX200001");
                    // The program's own serial-port setting is opened, written and closed again
                    // before the program starts, so the port is free when the program connects.
                    short port = (short)ApplicationSettings.Communication_SerialPort;
                    Sytavio.RENBETIX.Daas.DaasAPI.SetupCom(port, 9600, 200);
                    // Trace of the four bytes: 0x100 gets 99, pump at 0x101 gets 0, alarm at 0x102
                    // gets 16 (E10), and 0x103 gets 40. These are the values the daas fact expects
                    // as "Alarm=E10 : E10(16)", "Drain pump=P1 : 0(0)" and "Water
                    // temperature=(40)".
                    Sytavio.RENBETIX.Daas.DaasAPI.SendWrite(port, 0x100, 4, new byte[] { 99, 0, 16, 40 });
                    Sytavio.RENBETIX.Daas.DaasAPI.ResetCom(port);
                    // The interface is plugged into USB (the WMI stand-in's hubs).
                    string hubs = Path.GetTempFileName();
                    // The hubs file names the interface, and emptying it later, in Daas, makes the
                    // interface appear unplugged.
                    File.WriteAllText(hubs, "Appliance Mini Interface");
                    Environment.SetEnvironmentVariable("WMI_USBHUBS", hubs);
                    // Test Spin up's stored command doesn't match its hash; alarm E20 has a procedure too.
                    Command("SpinUp", "");
                    // Commands.Last() is SpinUp's entry. Its hash slot is overwritten with a new
                    // 20-byte array before Rows stores it, and the fact expects the program's
                    // mismatch message for SpinUp.dll.
                    Commands.Last()[3] = new byte[20];
                    return RunProgram(Daas, ServiceData.Concat(Monitor()).Concat(new[] { "INSERT INTO DiagnosticTest (ServiceDataName, TestName, TestDisplayName, OrderNumber) VALUES ('RX2_SD1', 'SpinUp', 'Spin up', 2)",
                        "INSERT INTO DiagnosticTestCommand (TestName, ServiceDataName, CommandName, EventName, ParameterValue) VALUES ('SpinUp', 'RX2_SD1', 'SpinUp', 'EV_START', 0)",
                        "INSERT INTO TroubleshootingProcedure VALUES ('RX2_SD1', 'HeaterCheck', 'Heater circuit check', 'Finds why the water is not heated.', 'Alarm', 32)",
                        "INSERT INTO TroubleshootingProcedureStep VALUES ('RX2_SD1', 'HeaterCheck', 'HoseFree', 1, NULL, NULL)" }).ToArray());
                case "macs":
                    // The MACS bus stand-in: the HC1 board answers the detection, its codes and its
                    // software ids; the rows name its service data and firmware. The DAAS board of the
                    // "daas" job is connected too, with its rows.
                    string boards = Path.GetTempFileName();
                    // One "request = reply" line per answer from HobAnswers, in the format the bus
                    // library reads through DIRECTMACS_BOARDS.
                    File.WriteAllLines(boards, HobAnswers());
                    Environment.SetEnvironmentVariable("DIRECTMACS_BOARDS", boards);
                    Environment.SetEnvironmentVariable("DAAS_STANDIN_ID", "RX200001");
                    return RunProgram(Macs, ServiceData.Concat(Monitor()).Concat(new[] { "INSERT INTO FPrep_Configuration_Info VALUES ('H7A1', '559200101', '_00', '559200201', '_00', 'HOB_SD1', 'hob.hex')",
                        "INSERT INTO ServiceData VALUES ('HOB_SD1', 'HOB1', 1)",
                        "INSERT INTO Firmware (FirmwareResourceId, Firmware, FirmwareRev, Platform) VALUES (3, 'HB010203', 'A', 'HOB1')",
                        "INSERT INTO DiagnosticTest (ServiceDataName, TestName, TestDisplayName, OrderNumber) VALUES ('HOB_SD1', 'SoftwareId', 'Software id', 1)",
                        "INSERT INTO DiagnosticTestCommand (TestName, ServiceDataName, CommandName, EventName, ParameterValue) VALUES ('SoftwareId', 'HOB_SD1', 'ReadSwId', 'EV_START', 0)",
                        // The command asks the board for its software id over the bus, and fails unless
                        // the board's identification begins with it.
                        Command("ReadSwId", "var a = new MacsAddressInterpreter(); string id = null; " +
                            "host.MACS_GetMessageInspector<SW_ID_1_reply>().Inspect(new SW_ID_1_request_with_id { Source = a.Encode(Boards.Info[BoardId.TS1].Address), Destination = a.Encode(Boards.Info[BoardId.HC1].Address) }, " +
                            "m => id = new string(new[] { (char)m.CHAR_1, (char)m.CHAR_2, (char)m.CHAR_3, (char)m.CHAR_4 })); " +
                            "if (id == null || !host.MACS_GetBoardIdentification(BoardId.HC1).Firmware.StartsWith(id)) { host.TestEnd(TestResult.trFailed); return TestResult.trFailed; }") }).ToArray());
                case "offline":
                    // A button panel with no service data is listed before the control board, whose firmware's
                    // platform RX9 has service data only under its alias RX2 (the test's ServiceDataAliases.xml),
                    // as has the DAAS board's firmware.
                    Environment.SetEnvironmentVariable("DAAS_STANDIN_ID", "RX200001");
                    // The button panel comes from the latest production (Prog 2), and no firmware
                    // row exists for it.
                    return RunProgram(OffLine, Appliance.Concat(ServiceData).Concat(Monitor()).Concat(new[] { "INSERT INTO BillOfMaterial (PNC, ELC, Prog, Firmware, FirmwareRev, ServiceKit, Plant, BoardName, Platform, SpareCode, Product) VALUES ('911539187', '00', 2, '559123404', 'A', '973911539187004', 'Porcia', 'Button panel', 'UI2', '140044444', 'Washer')",
                        "UPDATE Firmware SET Platform = 'RX9' WHERE Firmware IN ('559123402', 'RX200001')",
                        // the tap step, answered No, leads on only through its No target
                        "UPDATE TroubleshootingProcedureStep SET NextStepNo = 'HoseFree' WHERE StepName = 'OpenTap'" }).ToArray());
                case "selftest":
                    // SidekickPC.exe /test with the web-service user and the update service's address set, a
                    // programming log row to upload; the log is kept the user's 10 days (from the server): a row of
                    // 5 days ago and another user's row stay, a row of 15 days ago goes. The rows left are printed.
                    string local = Database(new[] { "INSERT INTO ProgrammingLog (UserName, EventDate, EventType, ServiceKit) VALUES ('tech', GETDATE(), 'PRG', '973911539187002')",
                        "INSERT INTO ProgrammingLog (UserName, EventDate, EventType, ServiceKit) VALUES ('tech', '" + DateTime.Now.AddDays(-5).ToString("yyyy-MM-dd HH:mm:ss.fff") + "', 'PRG', '973911539187003')",
                        "INSERT INTO ProgrammingLog (UserName, EventDate, EventType, ServiceKit) VALUES ('other', GETDATE(), 'PRG', '973911539187004')",
                        "INSERT INTO ProgrammingLog (UserName, EventDate, EventType, ServiceKit) VALUES ('tech', '" + DateTime.Now.AddDays(-15).ToString("yyyy-MM-dd HH:mm:ss.fff") + "', 'PRG', '973911539187001')" });
                    // The URL and the day limit are saved here and restored in finally, together
                    // with the user and password, so the shared configuration file is left as it
                    // was.
                    string url = ApplicationSettings.WebServiceUrl;
                    int days = ApplicationSettings.MaximumNoUpdateTime;
                    ApplicationSettings.WebServiceUrl = "https://portal.example/SidekickService2/Sidekickservice.asmx";
                    ApplicationSettings.UserName = "tech";
                    ApplicationSettings.Password = "secret";
                    // Main is invoked without parameters. The /test and /logpath= switches reach
                    // it only through this process's command line, which RunJob built.
                    try { Call(typeof(Sytavio.RENBETIX.Sidekick.SidekickPC.Program), "Main"); }
                    finally
                    {
                        ApplicationSettings.WebServiceUrl = url;
                        ApplicationSettings.UserName = ApplicationSettings.Password = string.Empty;
                        ApplicationSettings.MaximumNoUpdateTime = days;
                    }
                    using (var con = new SqlConnection(local))
                    {
                        con.Open();
                        // The rows left are read in ServiceKit order, and each is followed by a
                        // comma, which is the exact form the fact matches.
                        var kits = new SqlCommand("SELECT ServiceKit FROM ProgrammingLog ORDER BY ServiceKit", con).ExecuteReader();
                        string left = "log left=";
                        while (kits.Read()) left += kits.GetString(0) + ",";
                        Console.WriteLine(left);
                    }
                    return 0;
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
        // read from the board, and three commands: the attach command moves the temperature at
        // pre-connect and, when the interface is unplugged, adds a variable (the host refuses the board
        // calls then), the drain pump test sets the pump, the alarm reset clears the alarm. Each
        // command is an assembly built here, stored with its SHA-1 hash.
        static string[] Monitor()
        {
            // ExtraInfo holds a symbol listing that places temperature, pump and alarm at 0x100,
            // 0x101 and 0x102, the bytes the daas job writes. On pre-connect, AttachDetach points
            // Temperature at 0x100 plus 3, which is where 40 is. On disconnect it adds a
            // calculated reference named Unplugged, which the daas fact expects as
            // "Unplugged=(1)". The Command calls compile and register their assemblies while the
            // array is being built, so Monitor() has to be evaluated before Database runs Rows.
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
            "INSERT INTO DiagnosticTestCommand (TestName, ServiceDataName, CommandName, EventName, ParameterValue) VALUES ('_DEVICE_ATTACH_DETACH', 'RX2_SD1', 'AttachDetach', 'hevOpen', 0)",
            Command("AttachDetach", "if (e == EventType.hevPreconnect) { host.SetPhysicalReferenceProperties(\"Temperature\", 0x100, 3, \"BYTE\"); return TestResult.trPassed; } " +
                "if (e == EventType.hevDisconnect) { host.AddCalculatedReference(\"Unplugged\", ReferenceType.rtfCalculated, 1, 0, 1, 0, 1, false, 0, ReferenceDisplayType.rdtDefault, \"\", \"\", \"\"); return TestResult.trPassed; }"),
            Command("SetPump", "host.WriteReference(\"Pump\", value);"),
            Command("ClearAlarm", "host.WriteReference(\"Alarm\", value);") };
        }

        /// <summary>
        /// One entry per compiled command: the name, the file name, the assembly bytes and the
        /// SHA-1 hash. Rows stores every entry, and Daas also takes the bytes of the latest one.
        /// </summary>
        static readonly System.Collections.Generic.List<object[]> Commands = new System.Collections.Generic.List<object[]>();

        // A command assembly implementing IClientInterface: it runs the body given, then ends the test passed.
        static string Command(string name, string body)
        {
            // References the program's assembly, the host interface assembly and the MACS protocol
            // assembly, so a body can use host calls, board ids and bus messages.
            var compiler = new Microsoft.CSharp.CSharpCodeProvider();
            var options = new System.CodeDom.Compiler.CompilerParameters(new[] { typeof(MainForm).Assembly.Location, typeof(Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface.IHostInterface3).Assembly.Location, typeof(Sytavio.Sidekick.Diagnostics.Protocols.Macs.MacsMessage).Assembly.Location });
            // A GUID in each file name lets a command be compiled twice under the same name.
            // ClearAlarm is compiled again in Daas.
            options.OutputAssembly = Path.Combine(Path.GetTempPath(), name + Guid.NewGuid().ToString("N") + ".dll");
            var result = compiler.CompileAssemblyFromSource(options,
                "using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface; using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation; public class " + name + " : IClientInterface.IClientInterface { " +
                "public TestResult Execute(IHostInterface3 host, EventType e, double value) { " + body + " host.TestEnd(TestResult.trPassed); return TestResult.trPassed; } }");
            // Only the first compiler error is reported.
            if (result.Errors.HasErrors) throw new Exception(result.Errors[0].ToString());
            byte[] assembly = File.ReadAllBytes(options.OutputAssembly);
            // The hash is taken over the exact bytes written to disk, the same bytes that are
            // stored.
            byte[] hash = System.Security.Cryptography.SHA1.Create().ComputeHash(assembly);
            Commands.Add(new object[] { name, name + ".dll", assembly, hash });
            // The real rows come from Commands in Rows. "SELECT 1" lets a Command call sit in a
            // job's insert list, where it runs as a statement that changes nothing.
            return "SELECT 1";
        }

        static string Variables()
        {
            // Each monitored variable becomes "DisplayName=DisplayValue(Value)", and the entries
            // are joined by ";". For example, the temperature shows no display value and a raw 40,
            // giving "Water temperature=(40)".
            return string.Join(";", Sytavio.RENBETIX.Sidekick.SidekickPC.Program.VariablesToMonitored.ToList().Select(v => v.DisplayName + "=" + v.DisplayValue + "(" + v.Value + ")"));
        }

        // What the Monitor's grid shows: each row's cells as formatted for the screen.
        static string Grid(MonitorForm monitor)
        {
            // Cells are joined by "|" and rows by ";". For example, "Alarm|E10 : E10|0|64" is the
            // alarm's name, shown value, then the two further cells of that row.
            return string.Join(";", ((DataGridView)Get(monitor, "dataGridViewVariables")).Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue))));
        }

        // The Monitor's test list as shown.
        static string Tests(ComboBox tests)
        {
            return string.Join(",", tests.Items.Cast<DiagnosticTest>().Select(t => t.DisplayName));
        }

        // Start page > Diagnostic: the board stand-in is connected, its service data found, the Monitor
        // reads the variables; the drain pump test, the alarm reset, then the graph of the variables.
        static void Daas(MainForm main)
        {
            FormActivator.Open<frmStart>();
            Click(Application.OpenForms.OfType<frmStart>().Single(), "btnDiagnostic_Click");
            var monitor = Application.OpenForms.OfType<MonitorForm>().Single();
            Console.WriteLine("board=" + Sytavio.RENBETIX.Sidekick.SidekickPC.Program.firmware + " " + Sytavio.RENBETIX.Sidekick.SidekickPC.Program.platform + " " + Sytavio.RENBETIX.Sidekick.SidekickPC.Program.serviceDataName);
            // Waits up to 20 s for the temperature to read 40, which can only happen once the
            // pre-connect command has moved it to 0x103.
            Until(() => Variables().Contains("Water temperature=(40)"), 20);
            Console.WriteLine("variables=" + Variables());
            Console.WriteLine("grid=" + Grid(monitor));
            // Two procedures: the list's Start on one, then on the other in the same step window.
            Click(monitor, "btnTroubleshoot_Click");
            var list = Application.OpenForms.OfType<TroubleshootingProcedureListForm>().Single();
            // Selects a procedure by its list text and presses Start. The second call reuses the
            // step window already open, so the same step object shows the second procedure's
            // title.
            Action<string> start = name => { ((ListView)Get(list, "listViewProcedures")).Items.Cast<ListViewItem>().Single(i => i.Text == name).Selected = true; Click(list, "btnStart_Click"); };
            start("Water inlet check");
            var step = Application.OpenForms.OfType<TroubleshootingProcedureStepForm>().Single();
            Console.WriteLine("troubleshoot=" + step.Text);
            start("Heater circuit check");
            Console.WriteLine("second=" + step.Text + " " + ((Label)Get(step, "lblTroubleshootingStep")).Text);
            var tests = (ComboBox)Get(monitor, "comboBoxTest");
            Console.WriteLine("tests=" + Tests(tests));
            // Index 1 is Drain pump, whose command writes 1 to the pump. Index 2 is Spin up, whose
            // stored hash gives the mismatch message.
            tests.SelectedIndex = 1;
            Click(monitor, "btnStartTest_Click");
            Until(() => Variables().Contains("Drain pump=1"), 10);
            tests.SelectedIndex = 2;
            Click(monitor, "btnStartTest_Click");
            // The alarm reset runs ClearAlarm with parameter 0, so the alarm is expected to read 0
            // afterwards.
            Click(monitor, "btnResetAlarm_Click");
            Until(() => Variables().Contains("Alarm=0"), 10);
            Console.WriteLine("after=" + Variables());
            Console.WriteLine("grid after=" + Grid(monitor));
            Click(monitor, "btnGraph_Click");
            var graph = Application.OpenForms.OfType<GraphForm>().Single();
            // Waits until some series holds more than two points before printing each series' last
            // Y value.
            Until(() => Sytavio.RENBETIX.Sidekick.SidekickPC.Program.seriesList.Any(x => x.Count > 2), 10);
            Console.WriteLine("series=" + string.Join(",", Sytavio.RENBETIX.Sidekick.SidekickPC.Program.seriesList.Select(x => x.Name + ":" + x.Last.Y)));
            var plot = (Sytavio.RENBETIX.CDWizard.TracingPlotControl)Get(Get(graph, "Graph"), "Plot");
            Console.WriteLine("time=" + ((ComboBox)Get(graph, "comboBoxTime")).Text);
            Console.WriteLine("graph=" + graph.SelectedPMR.DisplayName + " " + string.Join(",", plot.Series.Cast<Sytavio.RENBETIX.CDWizard.Series>().Where(x => x.IsVisible).Select(x => x.Name)));
            // The plot as it is painted on the screen: pixels of the line's colour, apart from the background.
            var surface = plot.BasePlot.PlotSurface;
            var image = new System.Drawing.Bitmap(surface.Width, surface.Height);
            surface.DrawToBitmap(image, surface.ClientRectangle);
            int line = plot.Series[graph.SelectedPMR.UniqueName].Color.ToArgb(), pixels = 0;
            for (int x = 0; x < image.Width; x++)
                for (int y = 0; y < image.Height; y++)
                    if (image.GetPixel(x, y).ToArgb() == line && line != surface.PlotBackColor.ToArgb())
                        pixels++;
            Console.WriteLine("plot=" + string.Join(",", surface.Drawables.OfType<NPlot.LinePlot>().Select(l => l.Label)) + " drawn=" + (pixels > 0));
            // SDF debug mode, its DLL load folder holding a ClearAlarm.dll that sets alarm E20: the alarm reset
            // runs it instead of the stored command. The settings are restored.
            bool sdf = ApplicationSettings.SDFDebug;
            string folder = ApplicationSettings.DllDebugFolder, debug = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            // This ClearAlarm writes 32 (E20) instead of the parameter, so "Alarm=E20" shows that
            // the copy in the debug folder ran instead of the stored command.
            Command("ClearAlarm", "host.WriteReference(\"Alarm\", 32);");
            File.WriteAllBytes(Path.Combine(debug, "ClearAlarm.dll"), (byte[])Commands.Last()[2]);
            ApplicationSettings.SDFDebug = true;
            ApplicationSettings.DllDebugFolder = debug;
            try
            {
                Click(monitor, "btnResetAlarm_Click");
                Until(() => Variables().Contains("Alarm=E20"), 10);
            }
            finally { ApplicationSettings.SDFDebug = sdf; ApplicationSettings.DllDebugFolder = folder; }
            Console.WriteLine("debug=" + Variables());
            // The interface unplugged: the board's disconnect command runs.
            File.WriteAllText(Environment.GetEnvironmentVariable("WMI_USBHUBS"), "");
            Until(() => Variables().Contains("Unplugged"), 10);
            Console.WriteLine("unplugged=" + Variables());
        }

        /// <summary>
        /// Changes both messages in place so that the request goes from TS1 to HC1 and the reply
        /// from HC1 to TS1. The line is rendered destination, source and then body, as the bus
        /// answer file expects.
        /// </summary>
        static string Answer(Sytavio.Sidekick.Diagnostics.Protocols.Macs.MacsMessage request, Sytavio.Sidekick.Diagnostics.Protocols.Macs.MacsMessage reply)
        {
            var a = new Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface.MacsAddressInterpreter();
            Func<Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface.BoardId, byte> address = id => a.Encode(Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface.Boards.Info[id].Address);
            request.Source = reply.Destination = address(Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface.BoardId.TS1);
            request.Destination = reply.Source = address(Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface.BoardId.HC1);
            Func<Sytavio.Sidekick.Diagnostics.Protocols.Macs.MacsMessage, string> hex = m => string.Join(" ", new[] { m.Destination, m.Source }.Concat(m.Body).Select(b => b.ToString("X2")));
            return hex(request) + " = " + hex(reply);
        }

        // The HC1 board's answers: its firmware ANC (the detection's request), configuration ANC and
        // hardware id, then its software id, four characters to each request.
        static string[] HobAnswers()
        {
            // The code's characters are written into the reply body from DataIndex + 1 onwards.
            // The request's ANC type is cast to the reply's enum by its numeric value.
            Func<Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation.ANC_READ_request.ANC_TYPE_Enum, string, string> anc = (type, code) =>
            {
                var reply = new Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation.ANC_READ_reply_ext { ANC_TYPE = (Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation.ANC_READ_reply.ANC_TYPE_Enum)type };
                for (int i = 0; i < code.Length; i++)
                    reply.Body[Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation.ANC_READ_reply.DataIndex + 1 + i] = (byte)code[i];
                return Answer(new Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation.ANC_READ_request { ANC_TYPE = type }, reply);
            };
            // swId1 fills characters 1 to 4 and swId2 fills 5 to 8 for the same index. Index 0
            // gives "HB01" + "0203" = "HB010203", and index 1 gives "EE00" + "0001" = "EE000001".
            // These are the FW and EEPROM ids the macs fact expects.
            Func<byte, string, string> swId1 = (index, id) => Answer(new Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation.SW_ID_1_request_with_id { SW_ID_INDEX = (Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation.SW_ID_1_request_with_id.SW_ID_INDEX_Enum)index },
                new Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation.SW_ID_1_reply { CHAR_1 = (byte)id[0], CHAR_2 = (byte)id[1], CHAR_3 = (byte)id[2], CHAR_4 = (byte)id[3] });
            Func<byte, string, string> swId2 = (index, id) => Answer(new Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation.SW_ID_2_request_with_id { SW_ID_INDEX = (Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation.SW_ID_2_request_with_id.SW_ID_INDEX_Enum)index },
                new Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation.SW_ID_2_reply { CHAR_5 = (byte)id[0], CHAR_6 = (byte)id[1], CHAR_7 = (byte)id[2], CHAR_8 = (byte)id[3] });
            return new[] {
                anc(Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation.ANC_READ_request.ANC_TYPE_Enum.FIRMWARE_ANC, "55920010100"),
                anc(Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation.ANC_READ_request.ANC_TYPE_Enum.CONFIGURATION_ANC, "55920020100"),
                anc(Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation.ANC_READ_request.ANC_TYPE_Enum.HW_ID, "H7A1"),
                swId1(0, "HB01"), swId2(0, "0203"), swId1(1, "EE00"), swId2(1, "0001") };
        }

        // Start page > Diagnostic on the DAAS board, its Monitor closed; then Diagnostic for cooking: the
        // bus interface found, the boards detected, Next.
        static void Macs(MainForm main)
        {
            // The original console writer is kept, so the job can print again after the diagnostic
            // window has taken over the console.
            var stdout = Console.Out;
            FormActivator.Open<frmStart>();
            Click(Application.OpenForms.OfType<frmStart>().Single(), "btnDiagnostic_Click");
            var daas = Application.OpenForms.OfType<MonitorForm>().Single();
            Console.WriteLine("daas tests=" + Tests((ComboBox)Get(daas, "comboBoxTest")));
            daas.Close();
            // Started before the click below, so it is already polling when the detection window
            // appears. Once that window's Next button is visible, the timer prints the bus
            // messages and the detected boards, then presses Next.
            var watch = new Timer { Interval = 300 };
            watch.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<MacsDiagnosticForm>().FirstOrDefault();
                if (form == null || !((Button)Get(form, "buttonNext")).Visible)
                    return;
                watch.Stop();
                // The program's console writes into the window's message list now; the job prints on its own.
                Console.SetOut(stdout);
                Console.WriteLine("bus messages=" + Rows((ListView)Get(form, "macsMessagesListView")));
                Console.WriteLine("detected=" + string.Join(";", ((TreeView)Get(form, "treeViewBoards")).Nodes.Cast<TreeNode>().Select(n => n.Text + ":" + string.Join(",", n.Nodes.Cast<TreeNode>().Select(c => c.Text)))));
                ((Button)Get(form, "buttonNext")).PerformClick();
            };
            watch.Start();
            FormActivator.Open<frmStart>();
            Click(Application.OpenForms.OfType<frmStart>().Single(), "btnDiagnostic4Cooking_Click");
            // Whatever the detection left in the program's static state: the product line and the
            // boards that answered, or "none" if there is no report.
            var report = Sytavio.RENBETIX.Sidekick.SidekickPC.Program.DetectionReport;
            Console.WriteLine("report=" + (report == null ? "none" : report.ProductLine + " " + string.Join(",", report.Detection.Where(d => d.Value == Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface.BoardDetectionState.Detected).Select(d => d.Key))));
            Console.WriteLine("boards=" + string.Join(",", Sytavio.RENBETIX.Sidekick.SidekickPC.Program.protocol.ConnectedBoards.Select(b => b.Id + ":" + b.SWIdentity.ServiceData + " " + b.SWIdentity.Platform + " " + b.SWIdentity.HwId)));
            var monitor = Application.OpenForms.OfType<MonitorForm>().Single();
            Console.WriteLine("monitor=" + Variables());
            Console.WriteLine("grid=" + Grid(monitor));
            var tests = (ComboBox)Get(monitor, "comboBoxTest");
            Console.WriteLine("tests=" + Tests(tests));
            // The last test in the list is Software id, which runs the ReadSwId command over the
            // bus.
            tests.SelectedIndex = tests.Items.Count - 1;
            Click(monitor, "btnStartTest_Click");
            // Keeps the window working for 5 s so that the test finishes, its message box is
            // printed, and the status strip's elapsed time and message rate have been updated.
            Until(() => false, 5);
            Console.WriteLine("strip=" + main.DiagnElapsedTimeDisplay.Visible + " " + main.DiagnElapsedTimeDisplay.Text + " " + main.TotalMsgDisplay.Text);
            Console.WriteLine("units=" + string.Join(";", Application.OpenForms.OfType<BusUnitsForm>().Select(f => Rows(f.lvBoards))));
        }

        static string Rows(ListView list)
        {
            // Sub-items are joined by "|" and items by ";", the same layout as Grid.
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
            // Eight digits, the spare code 140022222 without its last digit. The fact expects the
            // appliance that uses that board.
            code.Text = "14002222";
            Click(form, "btnSearch_Click");
            Console.WriteLine("board=" + Rows(list));
            ((RadioButton)Get(form, "rdbPncElc")).Checked = true;
            code.Text = "911539187-00";
            Click(form, "btnSearch_Click");
            Console.WriteLine("appliance=" + Rows(list));
            // An unknown PNC produces a message box. The 1 s wait lets the box timer print and
            // close it before the job ends.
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
            // Only enabled languages are expected, in their order: English and Italiano, while
            // French is disabled.
            Console.WriteLine("languages=" + string.Join(",", list.Items.Cast<System.Data.DataRowView>().Select(r => r["LanguageName"])));
            list.SelectedValue = "it-IT";
            Click(form, "btnOK_Click");
            // Prints the saved language, then sets it back to en-US so that later runs start in
            // English.
            Console.WriteLine("saved=" + ApplicationSettings.Program_LanguageID);
            ApplicationSettings.Program_LanguageID = "en-US";
        }

        [Fact]
        public void DiagnosticMonitorReadsTheBoardRunsATestResetsTheAlarmAndGraphsTheVariables()
        {
            string output = RunJob("daas");
            Assert.Contains("board=RX200001 RX2 RX2_SD1", output);
            // The four values trace back to the bytes written before the program connected: alarm
            // 16 (E10), pump 0 and temperature 40 at 0x103.
            Assert.Contains("variables=Alarm=E10 : E10(16);Drain pump=P1 : 0(0);Water temperature=(40);Platform=RX2(0);", output);
            Assert.Contains("troubleshoot=Water tap - Water inlet check" + Environment.NewLine, output);
            Assert.Contains("second=Inlet hose - Heater circuit check Heater circuit check" + Environment.NewLine, output);
            Assert.Contains("message: Test passed.", output);
            Assert.Contains("message: SpinUp.dll: the command assembly does not match its hash.", output);
            Assert.Contains("after=Alarm=0(0);Drain pump=1(1);Water temperature=(40);", output);
            Assert.Contains("grid=Alarm|E10 : E10|0|64;Drain pump|P1 : 0|0|1;Water temperature||0|100;Platform|RX2|0|0;Firmware|RX200001, RX200001|0|0" + Environment.NewLine, output);
            Assert.Contains("grid after=Alarm|0|0|64;Drain pump|1|0|1;Water temperature||0|100;", output);
            Assert.Contains("series=Alarm:0,Pump:1,Temperature:40,", output);
            Assert.Contains("time=1" + Environment.NewLine, output);
            Assert.Contains("graph=Water temperature Temperature", output);
            Assert.Contains("plot=Temperature drawn=True", output);
            Assert.Contains("debug=Alarm=E20 : E20(32);", output);
            Assert.Matches(@"unplugged=.*;Unplugged=\(1\)", output);
        }

        [Fact]
        public void DiagnosticForCookingDetectsTheBoardThatAnswersOnTheMacsBusAndMonitorsIt()
        {
            string output = RunJob("macs");
            // Only the DAAS board's own service data test is listed, since Spin up and the
            // hash-mismatched command are not added in this job.
            Assert.Contains("daas tests=No test selected,Drain pump" + Environment.NewLine, output);
            // The board's firmware ANC reply in three columns as the logger prints it, then the time.
            Assert.Contains("bus messages=ANC_READ_reply_ext | HC1[0x24] -> UNK[0x22] | 14 [F603013535393230303130313030]|", output);
            Assert.Contains("detected=Boards:HC1[Hob Controller 1] => Detected,HC2[Hob Controller 2] => Not responding,", output);
            Assert.Contains(";ANCs:HC1;SW IDs:HC1: [FW:\"HB010203\", EEPROM:\"EE000001\"]", output);
            Assert.Contains("report=FoodPreparation HC1" + Environment.NewLine, output);
            Assert.Contains("boards=HC1:HOB_SD1 HOB1 H7A1" + Environment.NewLine, output);
            Assert.Contains("monitor=Platform=HOB1(0);Firmware=HB010203, EE000001(0)" + Environment.NewLine, output);
            Assert.Contains("grid=Platform|HOB1|0|0;Firmware|HB010203, EE000001|0|0" + Environment.NewLine, output);
            Assert.Contains("tests=No test selected,Software id" + Environment.NewLine + "message: Test passed.", output);
            Assert.Matches(@"strip=True \d\d:\d\d:\d\d\([1-9]\d*\) \d+\.\d\d msg/s", output);
            Assert.Matches(@"units=0x\w\w\|Hob Controller 1\|HOB_SD1\|[^|;]+\|[1-9]", output);
        }

        [Fact]
        public void BoardInformationFindsWhereABoardIsUsedAndTheBoardsOfAnAppliance()
        {
            string output = RunJob("boardinfo");
            Assert.Contains("board=91153918700|Brandix|WA 7000" + Environment.NewLine, output);
            Assert.Contains("appliance=140022222|Control board|Brandix|WA 7000;140033333|User interface|Brandix|WA 7000" + Environment.NewLine, output);
            Assert.Contains("message: The code is not present in the database.", output);
        }

        // Start page > Diagnostic on the DAAS board (its memory erased, 255), its Monitor closed; then
        // Start page > Appliance information: a PNC typed and Enter, the appliance and its boards; Tests and
        // Alarms of its service data; alarm E10's troubleshooting procedure, its first step answered Yes.
        static void OffLine(MainForm main)
        {
            // No memory was written in this job, so the board reads 255. The wait is for the
            // pump's row to show it.
            FormActivator.Open<frmStart>();
            Click(Application.OpenForms.OfType<frmStart>().Single(), "btnDiagnostic_Click");
            var monitor = Application.OpenForms.OfType<MonitorForm>().Single();
            Until(() => Grid(monitor).Contains("Drain pump|255"), 10);
            Console.WriteLine("diagnostic=" + Grid(monitor));
            monitor.Close();
            FormActivator.Open<frmStart>();
            Click(Application.OpenForms.OfType<frmStart>().Single(), "btnApplianceInfo_Click");
            var form = Application.OpenForms.OfType<Sytavio.RENBETIX.Sidekick.SidekickPC.Forms.Off_line_Forms.frmOffLineIdentification>().Single();
            var search = Get(form, "searchBox");
            var text = (TextBox)Get(search, "textBox");
            text.Text = "9115391";
            // Calls the search box's private key handler with Enter after a partial PNC has been
            // typed, as a keypress would.
            Call(search, "TextBox_KeyDown", text, new KeyEventArgs(Keys.Enter));
            Console.WriteLine("appliance=" + Rows((ListView)Get(form, "listViewApplianceInfo")));
            Console.WriteLine("boards=" + Rows((ListView)Get(form, "listViewBoardInfo")));
            // A left click at y 2000 lies below every board row. The marker line printed next
            // shows that the job went on past it.
            Call(Get(form, "listViewBoardInfo"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 2, 2000, 0));
            Console.WriteLine("clicked below the boards");
            Click(form, "labelTestAndAlarms_Click");
            var tests = Application.OpenForms.OfType<frmOffLineTestsAndAlarms>().Single();
            var testBox = (ComboBox)Get(tests, "comboBoxTest");
            var alarmBox = (ComboBox)Get(tests, "comboBoxAlarms");
            Console.WriteLine("tests=" + string.Join(",", testBox.Items.Cast<System.Data.DataRowView>().Select(r => r["TestDisplayName"])));
            Console.WriteLine("alarms=" + string.Join(",", alarmBox.Items.Cast<System.Data.DataRowView>().Select(r => r["ItemDisplayName"] + ":" + r["Description"])));
            // Selects E10 by its value 16, then commits the selection before opening its
            // troubleshooting procedure.
            alarmBox.SelectedValue = 16;
            Click(tests, "comboBoxAlarms_SelectionChangeCommitted");
            Click(tests, "buttonTroubleshoot_Click");
            var step = Application.OpenForms.OfType<TroubleshootingProcedureStepForm>().Single();
            Console.WriteLine("step=" + Sytavio.RENBETIX.Sidekick.SidekickPC.Program.currentTroubleshootingStep + " " + step.Text + " " + ((Button)Get(step, "btnYes")).Text + "/" + ((Button)Get(step, "btnNo")).Text);
            string page = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "Images", "TroubleshootingSteps", "TroubleShootingStep.htm");
            Console.WriteLine("instructions=" + File.ReadAllText(page).Contains("Is the water tap open?"));
            // TapOpen's Yes target is HoseFree, the procedure's last step, so the button then
            // reads Finish. Previous goes back to TapOpen, and No leads to OpenTap, whose Yes
            // button reads Continue.
            Click(step, "buttonYes_Click");
            Console.WriteLine("next=" + Sytavio.RENBETIX.Sidekick.SidekickPC.Program.currentTroubleshootingStep + " " + step.Text + " " + ((Button)Get(step, "btnYes")).Text);
            Click(step, "buttonPrevious_Click");
            Click(step, "buttonNo_Click");
            Console.WriteLine("no=" + Sytavio.RENBETIX.Sidekick.SidekickPC.Program.currentTroubleshootingStep + " " + ((Button)Get(step, "btnYes")).Text);
            // OpenTap's No target was set to HoseFree in this job, so Continue is expected to land
            // on HoseFree with the window still visible.
            Click(step, "buttonYes_Click");
            Console.WriteLine("continued=" + Sytavio.RENBETIX.Sidekick.SidekickPC.Program.currentTroubleshootingStep + " " + step.Text + " " + step.Visible);
        }

        [Fact]
        public void ApplianceInformationSearchTestsAndAlarmsAndTroubleshootingStepsRunOffLine()
        {
            // The aliases file beside the program is replaced, so that platform RX9 has RX2 as its
            // alias. finally writes the shipped contents back even if the run fails.
            string aliases = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "ServiceDataAliases.xml"), shipped = File.ReadAllText(aliases), output;
            File.WriteAllText(aliases, "<ServiceDataList><ServiceData ID=\"RX9\"><Alias ID=\"RX2\" /></ServiceData></ServiceDataList>");
            try { output = RunJob("offline"); }
            finally { File.WriteAllText(aliases, shipped); }
            Assert.Contains("appliance=Appliance Information|PNC|911539187;Appliance Information|ELC|00;Appliance Information|Prog|2;", output);
            Assert.Contains("Control board [Washer] - RX2|Spare part code|140022222;", output);
            Assert.Contains("User interface [Washer] - UI1|Firmware|559123403 A;", output);
            Assert.Contains("boards=Button panel [Washer] - UI2|", output);
            Assert.Contains("tests=,Drain pump" + Environment.NewLine, output);
            Assert.Contains("alarms=:,E10:No water from the inlet,E20:Water not drained" + Environment.NewLine, output);
            Assert.Contains("step=TapOpen Water tap - Water inlet check Yes/No", output);
            Assert.Contains("instructions=True", output);
            Assert.Contains("next=HoseFree Inlet hose - Water inlet check Finish", output);
            Assert.Contains("no=OpenTap Continue", output);
            Assert.Contains("continued=HoseFree Inlet hose - Water inlet check True", output);
            Assert.Contains("clicked below the boards", output);
            Assert.Contains("diagnostic=Alarm|255|0|64;Drain pump|255|0|1;", output);
            Assert.DoesNotContain("Error in the application.", output);
        }

        // The self test's checks: the web service, a full update from the update service stand-in, then the
        // programming log uploaded to it.
        [Fact]
        public void SelfTestPassesItsChecksAndUploadsTheProgrammingLog()
        {
            string log = Path.GetTempFileName();
            // The server's user tech gets a limit of 10 days instead of 30. This is the limit the
            // self test applies to the programming log.
            using (var server = new TestServer(TestServer.User("tech").Replace("maximumNoUpdateTime=\"30\"", "maximumNoUpdateTime=\"10\"")))
            {
                server.Write("tables.xml", "<tables><table name=\"Language\" keys=\"LanguageID\" /></tables>");
                // One Language row in UTF-16 for the full update the self test runs.
                File.WriteAllText(server.Write("full/Language/Language_0.txt", ""), "en-US|English|1|1~\r\n", System.Text.Encoding.Unicode);
                string output = RunJob("selftest /test /logpath=" + log, server.Proxy);
                string result = File.ReadAllText(log);
                File.Delete(log);
                Assert.Contains("WebService: OK", result);
                Assert.Contains("Local DB update: OK", result);
                Assert.Contains("Application test passed", result);
                // Single requires exactly one uploaded ProgrammingLog.xml under tech's upload
                // folder.
                string upload = Directory.GetFiles(Path.Combine(server.Data, "uploads", "tech"), "ProgrammingLog.xml", SearchOption.AllDirectories).Single();
                Assert.Contains("<ServiceKit>973911539187002</ServiceKit>", File.ReadAllText(upload));
                Assert.Contains("log left=973911539187002,973911539187003,973911539187004," + Environment.NewLine, output);
            }
        }

        [Fact]
        public void WebServicePasswordTypedOnTheUpdateScreenReadsBackAsTyped()
        {
            // The value is written and read back inside the job process, so only the printed line
            // is checked here.
            Assert.Contains("password=pass word!", RunJob("password"));
        }

        [Fact]
        public void TestsAndAlarmsOpensAgainWhileTheProcedureTableOfTheLastOpeningHasTheBlankAlarmsValue()
        {
            // A blank first item, then both alarms, and the troubleshoot label enabled.
            Assert.Contains("reopened=,E10,E20 True", RunJob("reopen"));
        }

        [Fact]
        public void LanguageListComesFromTheDatabaseAndTheChoiceIsSaved()
        {
            // The language job prints the enabled list and the saved choice, and the fact checks
            // both.
            string output = RunJob("language");
            Assert.Contains("languages=English,Italiano" + Environment.NewLine, output);
            Assert.Contains("saved=it-IT", output);
        }
    }
}
