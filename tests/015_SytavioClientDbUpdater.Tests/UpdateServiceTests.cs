using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using Sytavio.ClientDbUpdater;
using Xunit;

namespace Sytavio.ClientDbUpdater.Tests
{
    /// <summary>
    /// The updater's jobs against the stand-in server, reached as in the program: an https address with
    /// the server as proxy, the certificate checked, the WS-Security policy of SidekickPC; the local
    /// database is the SQL Server stand-in.
    /// </summary>
    public class UpdateServiceTests : IDisposable
    {
        /// <summary>
        /// The https address is only reached through the proxy passed as args[0].
        /// </summary>
        private const string Url = "https://portal.example/SidekickService2/Sidekickservice.asmx";
        private readonly string support = Path.Combine(Path.GetTempPath(), "sidekick-support-" + Guid.NewGuid());
        private SqlServerStandIn.SqlServer database;

        // Runs as the entry program of its own application domain, as the updater runs in SidekickPC:
        // the client's policy reads the web-service user from the entry program's configuration.
        public static int Main(string[] args)
        {
            string result;
            try
            {
                result = Run(args);
            }
            catch (Exception e)
            {
                // Exceptions become "Type: message" text, which the tests compare directly, e.g.
                // "SoapException: Your account has been locked".
                result = e.GetType().Name + ": " + e.Message;
            }
            // ExecuteAssembly returns only an int, so the outcome goes back through the domain's
            // data under "result".
            AppDomain.CurrentDomain.SetData("result", result);
            return 0;
        }

        /// <summary>args: proxy address, job, local database server, support folder, job argument.</summary>
        private static string Run(string[] args)
        {
            var settings = new UpdateSettings
            {
                ApplicationName = "Sidekick",
                ApplicationVersion = new Version(1, 0),
                Worker = new BackgroundWorker(),
                Event_arguments = new DoWorkEventArgs(new ListDictionary { { "pncList", args.Length > 4 ? args[4] : "" } }),
                Ws_url = Url,
                Ws_user = "tech",
                Ws_password = "secret",
                Ws_connection_timeout = 30,
                Datasource = args.Length > 2 ? args[2] : "",
                Initial_catalog = "SidekickPC",
                Db_user = "sa",
                Db_password = "pw",
                Connection_timeout = 15,
                Db_command_timeout = 30,
                Ex_Program_supportFilesFolder = args.Length > 3 ? args[3] : "",
                Ex_ApplicationSettings_LastUpdateDate = DateTime.Now.AddDays(-10),
                Ex_ApplicationSettings_SDFDebug = true,
                ProgrammingLogTable = "ProgrammingLog"
            };
            // Manual connection through server.Proxy.
            var proxy = new WebServiceProxySettings { Update_ConnectionType = ConnectionType.Manual, Update_ProxyAddress = args[0], Update_ProxyDefaultCredential = true };
            var updater = new LocalDBUpdater(settings, new FileTransferSettings { ChunkSize = 1024, MaxRetries = 2 }, proxy, null);
            Exception error;
            DateTime date;
            switch (args[1])
            {
                case "ping":
                    updater.GetWebServiceProxy().Ping();
                    var license = updater.licenseSettings;
                    // The order is maximum no-update time, update warning time, expiry date,
                    // expiry warning time. It matches "30 5 2031-01-31 15".
                    return string.Join(" ", license.Ex_ApplicationSettings_MaximumNoUpdateTime, license.Ex_ApplicationSettings_UpdateWarningTime,
                        license.Ex_ApplicationSettings_LicenseExpirationDate.ToString("yyyy-MM-dd"), license.Ex_ApplicationSettings_LicenseExpirationWarningTime);
                case "full":
                    // With no error the result is "True " with a trailing space, which is what the
                    // tests expect.
                    return updater.ExecuteFullUpdate(out error, out date) + " " + (error == null ? "" : error.Message);
                case "incremental":
                    date = settings.Ex_ApplicationSettings_LastUpdateDate;
                    return updater.ExecuteIncrementalUpdate(out error, ref date) + " " + (error == null ? "" : error.Message);
                case "pnc":
                    // Only the pnc job adds the exception type name, giving "False SoapException:
                    // PNC Not Found:...".
                    return updater.ExecutePncUpdate(out error, out date) + " " + (error == null ? "" : error.GetType().Name + ": " + error.Message);
                case "upload":
                    return updater.ExecuteUploadLog(out error, out date) + " " + (error == null ? "" : error.Message);
            }
            // An unknown job throws here, and Main turns that into the result text.
            throw new NotSupportedException(args[1]);
        }

        private string Client(TestServer server, string job, string argument = "")
        {
            // The new domain copies this domain's setup, so it finds the same assemblies and
            // configuration.
            AppDomain domain = AppDomain.CreateDomain("client", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.ExecuteAssembly(typeof(UpdateServiceTests).Assembly.Location,
                    new[] { server.Proxy, job, database == null ? "" : "127.0.0.1," + database.Port, support, argument });
                return (string)domain.GetData("result");
            }
            finally
            {
                // Unloaded in finally, so each call starts a fresh domain even when the job
                // throws.
                AppDomain.Unload(domain);
            }
        }

        /// <summary>The local database on the SQL Server stand-in, with the given tables.</summary>
        private void Database(params string[] statements)
        {
            Directory.CreateDirectory(support);
            database = new SqlServerStandIn.SqlServer(0, Path.Combine(support, "sql"), "sa", "pw");
            database.Start();
            // Created through master under the name Initial_catalog uses.
            Sql("master", "CREATE DATABASE SidekickPC");
            foreach (string statement in statements)
            {
                Sql("SidekickPC", statement);
            }
        }

        private List<string> Sql(string catalog, string statement, params SqlParameter[] parameters)
        {
            using (var connection = new SqlConnection("Data Source=127.0.0.1," + database.Port + ";Initial Catalog=" + catalog + ";User ID=sa;Password=pw"))
            using (var command = new SqlCommand(statement, connection))
            {
                connection.Open();
                command.Parameters.AddRange(parameters);
                var rows = new List<string>();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Columns are joined with "|", and bit values read back as True or False.
                        rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue)));
                    }
                }
                return rows;
            }
        }

        public void Dispose()
        {
            // Null when the test never called Database.
            if (database != null)
            {
                database.Stop();
            }
            if (Directory.Exists(support))
            {
                Directory.Delete(support, true);
            }
        }

        [Fact]
        public void ProxyTakesTheUsersSettingsFromTheServiceAndPings()
        {
            using (var server = new TestServer(TestServer.User("tech")))
            {
                Assert.Equal("30 5 2031-01-31 15", Client(server, "ping"));
            }
        }

        [Fact]
        public void LockedAccountIsRefused()
        {
            using (var server = new TestServer(TestServer.User("tech", "locked=\"true\"")))
            {
                Assert.Equal("SoapException: Your account has been locked", Client(server, "ping"));
            }
        }

        [Fact]
        public void FullUpdateBulkInsertsTheServersTextFiles()
        {
            Database("CREATE TABLE ServiceData (ServiceDataName varchar(50) NOT NULL PRIMARY KEY, Platform varchar(10) NULL, Enabled bit NOT NULL DEFAULT 1)",
                "CREATE PROCEDURE TruncateTableData AS DELETE FROM [ServiceData]",
                "INSERT INTO ServiceData VALUES ('OLD', 'EWM', 1)");
            using (var server = new TestServer(TestServer.User("tech")))
            {
                server.Write("tables.xml", "<tables><table name=\"ServiceData\" keys=\"ServiceDataName\" /></tables>");
                // The file is UTF-16, with "|" between fields and "~\r\n" ending each row. The 1
                // and 0 in the last field read back as True and False.
                File.WriteAllText(server.Write("full/ServiceData/ServiceData_0.txt", ""), "SDF_A|EWM|1~\r\nSDF_B|EDW|0~\r\n", Encoding.Unicode);

                Assert.Equal("True ", Client(server, "full"));
                // OLD is gone, so the full update leaves only the server's rows.
                Assert.Equal(new[] { "SDF_A|EWM|True", "SDF_B|EDW|False" }, Sql("SidekickPC", "SELECT * FROM ServiceData ORDER BY ServiceDataName"));
            }
        }

        /// <summary>A table's rows on the server: tables/&lt;table&gt;.xml, DataSet XML with its schema.</summary>
        private static void Rows(TestServer server, string table, string[] columns, Type[] types, params object[][] rows)
        {
            var data = new DataTable(table);
            for (int i = 0; i < columns.Length; i++)
            {
                data.Columns.Add(columns[i], types[i]);
            }
            foreach (object[] row in rows)
            {
                data.Rows.Add(row);
            }
            var set = new DataSet();
            set.Tables.Add(data);
            // WriteSchema keeps the column types (DateTime, bool, int) in the file.
            set.WriteXml(server.Write("tables/" + table + ".xml", ""), XmlWriteMode.WriteSchema);
        }

        [Fact]
        public void IncrementalUpdateBringsTheRowsChangedSinceTheLastUpdateAndDeletesTheOnesGone()
        {
            Database("CREATE TABLE ServiceData (ServiceDataName varchar(50) NOT NULL PRIMARY KEY, Platform varchar(10) NULL, Enabled bit NOT NULL DEFAULT 1)",
                "INSERT INTO ServiceData VALUES ('SDF_A', 'EWM', 1)", "INSERT INTO ServiceData VALUES ('SDF_B', 'EDW', 1)", "INSERT INTO ServiceData VALUES ('SDF_C', 'ERF', 1)");
            using (var server = new TestServer(TestServer.User("tech")))
            {
                server.Write("tables.xml", "<tables><table name=\"ServiceData\" keys=\"ServiceDataName\" dateColumn=\"LastChange\" /></tables>");
                Rows(server, "ServiceData", new[] { "ServiceDataName", "Platform", "Enabled", "LastChange" }, new[] { typeof(string), typeof(string), typeof(bool), typeof(DateTime) },
                    new object[] { "SDF_A", "XXX", true, DateTime.Now.AddYears(-1) },
                    new object[] { "SDF_B", "EDW2", true, DateTime.Now.AddDays(-1) },
                    new object[] { "SDF_D", "PC3", true, DateTime.Now.AddDays(-1) });

                Assert.Equal("True ", Client(server, "incremental"));
                // SDF_A is older than the last update and keeps EWM. SDF_B becomes EDW2, SDF_D is
                // added, and SDF_C, which the server lacks, is deleted.
                Assert.Equal(new[] { "SDF_A|EWM|True", "SDF_B|EDW2|True", "SDF_D|PC3|True" }, Sql("SidekickPC", "SELECT * FROM ServiceData ORDER BY ServiceDataName"));
            }
        }

        private void BillOfMaterial(TestServer server)
        {
            Database("CREATE TABLE BillOfMaterial (PNC varchar(9) NOT NULL, ELC varchar(2) NOT NULL, Prog int NOT NULL, BoardName nvarchar(50) NULL, PRIMARY KEY (PNC, ELC, Prog))",
                "INSERT INTO BillOfMaterial VALUES ('911539187', '00', 1, 'Main board')");
            // pncColumn names the column whose value selects the rows for a PNC.
            server.Write("tables.xml", "<tables><table name=\"BillOfMaterial\" keys=\"PNC,ELC,Prog\" pncColumn=\"PNC\" /></tables>");
            Rows(server, "BillOfMaterial", new[] { "PNC", "ELC", "Prog", "BoardName" }, new[] { typeof(string), typeof(string), typeof(int), typeof(string) },
                new object[] { "911539187", "00", 1, "Main board rev B" },
                new object[] { "911539187", "00", 2, "Display board" },
                new object[] { "944188001", "01", 1, "Oven board" });
        }

        [Fact]
        public void PncUpdateBringsTheRowsOfItsPncs()
        {
            using (var server = new TestServer(TestServer.User("tech")))
            {
                BillOfMaterial(server);
                Assert.Equal("True ", Client(server, "pnc", "911539187"));
                // Only 911539187's rows arrive: the existing row is updated, and 944188001's row
                // stays out.
                Assert.Equal(new[] { "911539187|00|1|Main board rev B", "911539187|00|2|Display board" }, Sql("SidekickPC", "SELECT * FROM BillOfMaterial ORDER BY PNC, Prog"));
            }
        }

        [Fact]
        public void UnknownPncIsRefused()
        {
            using (var server = new TestServer(TestServer.User("tech")))
            {
                BillOfMaterial(server);
                Assert.Equal("False SoapException: PNC Not Found:123456789", Client(server, "pnc", "123456789"));
            }
        }

        [Fact]
        public void ProgrammingLogIsUploadedAndUnpackedOnTheServer()
        {
            Database("CREATE TABLE ProgrammingLog (EventID int IDENTITY(1,1) NOT NULL PRIMARY KEY, UserName nvarchar(50) NOT NULL, EventDate datetime NOT NULL, Description nvarchar(max) NULL)");
            Sql("SidekickPC", "INSERT INTO ProgrammingLog (UserName, EventDate, Description) VALUES ('tech', @date, 'Board 911539187 programmed')", new SqlParameter("@date", DateTime.Now.AddDays(-1)));
            using (var server = new TestServer(TestServer.User("tech")))
            {
                Assert.Equal("True ", Client(server, "upload"));
                // Single: exactly one ProgrammingLog.xml must be stored under the user's uploads
                // folder.
                string log = Directory.GetFiles(Path.Combine(server.Data, "uploads", "tech"), "ProgrammingLog.xml", SearchOption.AllDirectories).Single();
                Assert.Contains("<Description>Board 911539187 programmed</Description>", File.ReadAllText(log));
            }
        }
    }
}
