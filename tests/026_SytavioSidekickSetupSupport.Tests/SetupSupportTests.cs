/*
 * Tests the setup support program under Mono: argument checks by position, Main's return codes and
 * console output, simulated installation steps, and cleanup and detection of SQL Server registry
 * entries. Capture swaps Console.Out for a StringWriter for the length of one action, so the
 * console is shared process-wide state. Two tests also change the working directory, and one
 * writes empty package files into the test base directory, restoring or deleting them in finally.
 * The registry tests build keys under LocalMachine in a per-run folder and delete both the keys
 * and the folder at the end.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Sytavio.SidekickSetupSupport;
using Sytavio.SidekickSetupSupport.Installation;
using Xunit;

namespace Sytavio.SidekickSetupSupport.Tests
{
    // One class, so the tests that capture the console never run side by side.
    public class SetupSupportTests
    {
        // Mono keeps Registry.LocalMachine in this folder; set before any key is opened.
        static SetupSupportTests()
        {
            // A fresh GUID gives each run its own registry folder, so keys left by another run are
            // never seen.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "setupsupport-registry-" + Guid.NewGuid().ToString("N")));
        }

        static string Capture(Action action)
        {
            TextWriter old = Console.Out;
            var sw = new StringWriter();
            Console.SetOut(sw);
            // Restoring in finally matters for the calls below that are expected to throw;
            // otherwise later output would still go to the writer.
            try { action(); }
            finally { Console.SetOut(old); }
            return sw.ToString();
        }

        [Fact]
        public void ArgumentsAreCheckedAndReadByPosition()
        {
            // Eight positional values; "false" in lower case and "no" are accepted as well.
            string[] args = { "Windows7", "True", "false", "False", "no", "False", "False", "False" };
            ArgumentsChecker.CheckArguments(args);
            Assert.True(ArgumentsChecker.RunSimulation(args));
            Assert.False(ArgumentsChecker.OnlyRequirements(args));
            Assert.False(ArgumentsChecker.OnlyRequirementsWithSql2005Support(args));

            Assert.Throws<ArgumentException>(() => ArgumentsChecker.CheckArguments(new[] { "Windows7", "True" }));
            args[0] = "Windows XP";
            // Wrapped in Capture so that anything printed while rejecting the system name stays
            // out of the test output.
            Assert.Throws<ArgumentException>(() => Capture(() => ArgumentsChecker.CheckArguments(args)));

            // A ninth value is accepted and turns on the LocalDB-only mode.
            string[] localDB = { "Windows7", "True", "False", "False", "False", "False", "False", "False", "True" };
            ArgumentsChecker.CheckArguments(localDB);
            Assert.True(ArgumentsChecker.OnlySqlServerLocalDB(localDB));
        }

        [Fact]
        public void MainReportsWrongArgumentCount()
        {
            int result = 0;
            // Three arguments make Main return -1 and print the count error instead of throwing.
            string output = Capture(() => result = Program.Main(new[] { "Windows7", "True", "False" }));

            Assert.Equal(-1, result);
            Assert.Contains("incorrect number of arguments", output);
        }

        [Fact]
        public void SimulationPrintsOnlyTheStepsForTheSystem()
        {
            string root = Path.Combine(Path.GetTempPath(), "setupsupport-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            try
            {
                var executor = new StepExecutor { OperatingSystem = "Windows7", Simulate = true, Root = root };
                // With no sqlncli.msi under Root the stage throws; an empty file with that name is
                // enough for the second run.
                Assert.Throws<InstallationException>(() => Capture(() => executor.Execute(InstallationStages.SqlServerRequirements)));

                File.WriteAllText(Path.Combine(root, "sqlncli.msi"), "");
                string output = Capture(() => executor.Execute(InstallationStages.SqlServerRequirements));

                Assert.Contains("Microsoft SQLServer Native Client - Uninstall", output);
                Assert.Contains("/x sqlncli.msi /passive", output);
                // The Windows Installer 4.5 step is left out for Windows7.
                Assert.DoesNotContain("Windows Installer 4.5", output);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void SimulatedRebootWritesNoRestartToken()
        {
            // Main looks for its packages in the base directory, so empty package files are put
            // there and removed in finally.
            string packages = AppDomain.CurrentDomain.BaseDirectory;
            string wse = Path.Combine(packages, "Microsoft.WSE");
            string root = Path.Combine(Path.GetTempPath(), "setupsupport-" + Guid.NewGuid().ToString("N"));
            string oldDirectory = Environment.CurrentDirectory;
            Directory.CreateDirectory(wse);
            File.WriteAllText(Path.Combine(wse, "Microsoft WSE 3.0 Runtime.msi"), "");
            File.WriteAllText(Path.Combine(packages, "sqlncli.msi"), "");
            // Here the program's token, C:\Sidekick.install.token, falls in the working folder's "C:".
            Directory.CreateDirectory(Path.Combine(root, "C:"));
            try
            {
                // With the working directory at root, the token path resolves inside the temporary
                // tree and can be checked without touching the real drive.
                Environment.CurrentDirectory = root;
                int result = -1;
                string output = Capture(() => result = Program.Main(new[] { "Windows7", "True", "False", "False", "False", "False", "False", "False" }));

                Assert.Equal(0, result);
                Assert.Contains("Reboot", output);
                // A simulated run prints the reboot but writes no token file.
                Assert.False(File.Exists(Path.Combine(root, "C:", "Sidekick.install.token")));
            }
            finally
            {
                Environment.CurrentDirectory = oldDirectory;
                Directory.Delete(root, true);
                Directory.Delete(wse, true);
                File.Delete(Path.Combine(packages, "sqlncli.msi"));
            }
        }

        [Fact]
        public void RegistryCleanupRemovesTheStaleInstanceOnly()
        {
            RegistryKey sql = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server");
            // Three instances: SQLEXPRESS is mapped under Instance Names\SQL, UNMAPPED has no
            // mapping, and SQL2012 is an MSSQL11 instance.
            sql.SetValue("InstalledInstances", new[] { "SQLEXPRESS", "SQL2012", "UNMAPPED" });
            sql.CreateSubKey(@"MSSQL10.SQLEXPRESS\MSSQLServer\CurrentVersion").SetValue("CurrentVersion", "10.0.1600.22");
            // A stale instance with no Instance Names\SQL value is removed as well.
            sql.CreateSubKey(@"MSSQL10.UNMAPPED\MSSQLServer\CurrentVersion").SetValue("CurrentVersion", "10.0.1600.22");
            sql.CreateSubKey(@"MSSQL11.SQL2012\MSSQLServer\CurrentVersion").SetValue("CurrentVersion", "11.0.2100.60");
            sql.CreateSubKey(@"Instance Names\SQL").SetValue("SQLEXPRESS", "MSSQL10.SQLEXPRESS");
            // An empty services key is created here and deleted with CurrentControlSet in finally.
            Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Services");
            try
            {
                Assert.True(new SqlWmiQuery().cleanSQLServerRegistryEntries(null));
                sql = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server");
                // Both MSSQL10 instances are removed from the list, and only the MSSQL11 one is
                // left.
                Assert.Equal(new[] { "SQL2012" }, (string[])sql.GetValue("InstalledInstances"));
                Assert.Null(sql.OpenSubKey("MSSQL10.SQLEXPRESS"));
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Microsoft SQL Server");
                Registry.LocalMachine.DeleteSubKeyTree(@"SYSTEM\CurrentControlSet");
                Directory.Delete(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"), true);
            }
        }

        [Fact]
        public void RegistryCheckFindsASql2012Instance()
        {
            RegistryKey sql = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server");
            sql.SetValue("InstalledInstances", new[] { "SQLEXPRESS" });
            sql.CreateSubKey(@"MSSQL11.SQLEXPRESS\MSSQLServer\CurrentVersion").SetValue("CurrentVersion", "11.0.2100.60");
            sql.CreateSubKey(@"Instance Names\SQL").SetValue("SQLEXPRESS", "MSSQL11.SQLEXPRESS");
            try
            {
                // An MSSQL11 instance listed in InstalledInstances and mapped under Instance
                // Names\SQL counts as present.
                Assert.True(new SqlWmiQuery().checkIfSQLServerRegistryEntriesPresent());
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Microsoft SQL Server");
                Directory.Delete(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"), true);
            }
        }
    }
}
