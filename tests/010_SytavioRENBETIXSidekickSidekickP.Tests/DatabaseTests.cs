using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using SidekickPC.Localization;
using SidekickPCSetupCustom;
using SqlServerStandIn;
using Sytavio.RENBETIX.Sidekick.SidekickPC;
using Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource;
using Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsTroubleshootingStepTableAdapters;
using Xunit;

namespace SidekickPC.Tests
{
    // The program's database on the SQL Server stand-in (stubs/SqlServer), created by 008's own
    // PrepareDatabase. The program's reads run in a copy of this test program (its own configuration
    // file, which the program's setter points at the stand-in, as frmUpdate saves it).
    public class DatabaseTests
    {
        /// <summary>
        /// Entry point when this assembly runs as the program: args[1] is the connection string;
        /// any further argument runs only the start-up check.
        /// </summary>
        public static int Run(string[] args)
        {
            // Set first, so every adapter and cDatabase call below uses this database.
            ApplicationSettings.LocalDB_ConnectionString = args[1];
            if (args.Length > 2)
            {
                // the start-up check MainForm runs
                Console.WriteLine("check=" + new DatabaseChecker().Check());
                return 0;
            }
            var steps = new TroubleshootingStepTableAdapter().GetData("it-IT");
            Console.WriteLine("steps=" + string.Join("|", steps.Rows.Cast<dsTroubleshootingStep.TroubleshootingStepRow>().Select(s => s.StepName + ":" + s.DialogTitle)));
            var db = new cDatabase();
            Console.WriteLine("languages=" + string.Join(",", db.GetLanguageList().Rows.Cast<DataRow>().Select(r => r["LanguageID"])));
            Console.WriteLine("pncelc=" + string.Join(",", db.GetPncElcListExt().Rows.Cast<DataRow>().Select(r => r["PNC_ELC"])));
            // "sd1" has to match the row inserted as "SD1", so the lookup does not depend on case.
            Console.WriteLine("platform=" + db.GetPlatform("sd1"));
            // a board that reports no firmware ANC is found by its firmware name
            Console.WriteLine("board=" + db.GetBoardNameFromFwAnc("", "oven"));
            DataSet log = db.GetEmptyProgrammingLog();
            DataRow row = log.Tables[0].NewRow();
            row["UserName"] = ApplicationSettings.UserName;
            row["EventDate"] = DateTime.Now;
            row["EventType"] = "PRG";
            // GetProgrammingLogCount below filters on "456", which this kit contains.
            row["ServiceKit"] = "973123456789011";
            log.Tables[0].Rows.Add(row);
            db.UpdateProgrammingLog(log);
            // The widest date range, so only the event type and kit filter decide the count.
            Console.WriteLine("logged=" + db.GetProgrammingLogCount(DateTime.MinValue, DateTime.MaxValue, "PRG", "456"));
            return 0;
        }

        /// <summary>
        /// Runs the copied program from its own folder, so it reads its own configuration file; the
        /// path is quoted because it may contain spaces.
        /// </summary>
        static string Program(string exe, string arguments)
        {
            return NetworkUnitScreen.Mono(Path.GetDirectoryName(exe), "\"" + exe + "\" " + arguments);
        }

        static void Insert(SqlConnection con, string sql, params object[] values)
        {
            var cmd = new SqlCommand(sql, con);
            // Parameters are named @p0, @p1, ... in the order given, matching each statement's
            // placeholders.
            for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
            cmd.ExecuteNonQuery();
        }

        [Fact]
        public void PrepareDatabaseCreatesTheSchemaAndTheProgramReadsAndLogsThroughIt()
        {
            // A new folder per run keeps the data files of separate runs apart.
            string folder = Path.Combine(Path.GetTempPath(), "sidekick-db-" + Guid.NewGuid().ToString("N"));
            // Port 0 here; the port in use is read back from server.Port.
            var server = new SqlServer(0, Path.Combine(folder, "data"), "SidekickPCUser", "Stand-in#1");
            server.Start();
            try
            {
                string master = "Data Source=127.0.0.1," + server.Port + ";Initial Catalog=master;User ID=SidekickPCUser;Password=Stand-in#1";
                string script;
                using (var s = typeof(DBCustomAction).Assembly.GetManifestResourceStream("SidekickPCSetupCustom.Database.Schema.Database.sql"))
                    script = new StreamReader(s).ReadToEnd();
                // The database is created by the installer's own step from the schema embedded in
                // the setup assembly; its log is discarded.
                DBCustomAction.PrepareDatabase(folder, false, true, new SqlConnection(master), "SidekickPC", script, new StreamWriter(Stream.Null));

                string exe = NetworkUnitScreen.CopyProgram(folder);
                string database = master.Replace("master", "SidekickPC");

                // A freshly created schema has no rows, so the check reports an empty database.
                Assert.Contains("check=" + Resources.frmMain_EmptyDatabase + "\n", Program(exe, "--database \"" + database + "\" check"));
                string refused = Program(exe, "--database \"" + database.Replace("Stand-in#1", "wrong") + "\" check");
                // The message is followed by a line starting with "<" that holds the server's
                // error, checked next.
                Assert.Contains("check=" + Resources.frmUpdate_msgLocalDBError + "\n<", refused);
                Assert.Contains("Login failed for user 'SidekickPCUser'", refused);
                // a database without the program's tables is reported, not passed as valid
                Assert.Contains("check=" + Resources.frmUpdate_msgLocalDBError + "\n<", Program(exe, "--database \"" + master + "\" check"));

                using (var con = new SqlConnection(database))
                {
                    con.Open();
                    Insert(con, "INSERT INTO TroubleshootingStep (StepName, DialogTitle, Instructions) VALUES (@p0, @p1, @p2), (@p3, @p4, @p5)",
                        "S1", "Open the door", "Open it.", "S2", "Check the pump", "Listen to it.");
                    Insert(con, "INSERT INTO TroubleshootingStepDisplay (StepName, LanguageID, DialogTitle) VALUES (@p0, @p1, @p2)", "S1", "it-IT", "Apri la porta");
                    // OrderNumber lists it-IT (1) before en-US (2); de-DE is disabled and must not
                    // appear.
                    Insert(con, "INSERT INTO Language (LanguageID, LanguageName, Enabled, OrderNumber) VALUES (@p0, @p1, 1, 2), (@p2, @p3, 1, 1), (@p4, @p5, 0, 0)",
                        "en-US", "English", "it-IT", "Italiano", "de-DE", "Deutsch");
                    // PNC 911539187 and ELC 00 read back joined as 91153918700.
                    Insert(con, "INSERT INTO BillOfMaterial (PNC, ELC, Prog, Firmware, FirmwareRev) VALUES (@p0, @p1, 1, @p2, @p3)", "911539187", "00", "F0001", "A");
                    Insert(con, "INSERT INTO ServiceData (ServiceDataName, Platform) VALUES (@p0, @p1)", "SD1", "P1");
                    // Values for all seven columns by position; the second row is the one found by
                    // its firmware name "oven".
                    Insert(con, "INSERT INTO FPrep_Configuration_Info VALUES (@p0, @p1, '_00', @p2, '_00', @p3, @p4), (@p5, @p6, '_00', @p7, '_00', @p8, @p9)",
                        "H7A1", "559200101", "559200201", "HOB_SD1", "hob.hex", "H8B2", "559300101", "559300201", "OVEN_SD1", "oven.hex");
                }
                string read = Program(exe, "--database \"" + database + "\"");
                // S1 has an it-IT title and shows it; S2 has none and keeps its own DialogTitle.
                Assert.Contains("steps=S1:Apri la porta|S2:Check the pump", read);
                Assert.Contains("languages=it-IT,en-US\n", read);
                Assert.Contains("pncelc=91153918700\n", read);
                Assert.Contains("platform=P1\n", read);
                Assert.Contains("board=OVEN_SD1\n", read);
                Assert.Contains("logged=1\n", read);
            }
            finally
            {
                server.Stop();
                foreach (string dir in new[] { folder, folder + "\\Support" })
                    if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }
    }
}
