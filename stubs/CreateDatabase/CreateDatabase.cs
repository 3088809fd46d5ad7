// Example of the installer's database step (008's Install runs it on Windows): drops and creates the
// database with DBCustomAction.PrepareDatabase and the embedded Database.sql, as Install does.
//   mono CreateDatabase.exe "<master connection string>" [database]
using System;
using System.Data.SqlClient;
using System.IO;
using SidekickPCSetupCustom;

namespace CreateDatabase
{
    static class Program
    {
        static void Main(string[] args)
        {
            string database = args.Length > 1 ? args[1] : "SidekickPC";
            string script;
            using (var s = typeof(DBCustomAction).Assembly.GetManifestResourceStream("SidekickPCSetupCustom.Database.Schema.Database.sql"))
                script = new StreamReader(s).ReadToEnd().Replace("SidekickPC", database);
            var log = new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true };
            DBCustomAction.PrepareDatabase(Environment.CurrentDirectory, false, true, new SqlConnection(args[0]), database, script, log);
            log.WriteLine("Database " + database + " created.");
        }
    }
}
