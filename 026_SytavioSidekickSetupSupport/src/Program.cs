/*
 * Chooses between a test run and an installation driven by positional arguments. The installation
 * validates the arguments and configures a StepExecutor. It then either runs one of the SQL Server
 * utility modes and returns, or performs an install split across a reboot. A token file written
 * before the reboot tells the next launch to skip the requirement stages and go straight to the
 * SQL Server and application stages. Any exception in the installation path is printed and gives
 * an exit code of -1; otherwise the result is 0.
 */
using System.Linq;
using Sytavio.SidekickSetupSupport.Installation;
using Sytavio.SidekickSetupSupport.Test;
using System;
using System.IO;
using System.Diagnostics;
using System.Data.SqlClient;

namespace Sytavio.SidekickSetupSupport
{
    /// <summary>
    /// Main setup program.
    /// </summary>
    public class Program
    {
        private const string TokenFile = @"C:\Sidekick.install.token";

        /// <summary>
        /// Entry point.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static int Main(string[] args)
        {
            int result = 0;
            // Test mode is decided before CheckArguments runs. If index 3 parses as "true", the
            // tests launch whatever the other arguments are. A list with fewer than four items
            // falls through to the installation.
            if (ArgumentsChecker.TestToExecute(args))
            {
                result = TestLauncher.Launch();
            }
            else
            {
                result = ManageInstallation(args);
            }

            return result;
        }

        /// <summary>
        /// Logic for installation program.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        private static int ManageInstallation(string[] args)
        {
            var result = 0;
            var sql2005Supported = false;
            try
            {
                // CHECKING STATIC PARAMETERS PASSED IN INPUT
                ArgumentsChecker.CheckArguments(args);

                // PARAMETERS ARE CORRECT
                StepExecutor executor =
                    new StepExecutor
                    {
                        OperatingSystem = args[0],
                        Simulate = ArgumentsChecker.RunSimulation(args),
                    };

                // Clearing the Sidekick stage list means the later Execute of that list runs no
                // steps. The run then ends after requirements and any SQL Server stages.
                if (ArgumentsChecker.OnlyRequirements(args))
                {
                    // Requested: only requirements check
                    InstallationStages.Sidekick.Clear();
                }

                if (ArgumentsChecker.OnlyRequirementsWithSql2005Support(args))
                {
                    // Requested: only requirements check with SQL 2005 Support
                    InstallationStages.Sidekick.Clear();
                    // This value is passed to SqlServerUtilities.NeedToInstall below, and no other
                    // branch sets it.
                    sql2005Supported = true;
                }

                // Indices 5 to 8 are tested in this order. The first one that parses as true
                // handles the whole run and returns 0, so any later flag is ignored. None of these
                // modes reaches the token or reboot logic.
                if (ArgumentsChecker.OnlySqlServerUtilities(args))
                {
                    // Requested: only sql server utilities
                    SqlServerUtilities.LogToConsole = true;
                    SqlServerUtilities.DetectNetworkService();
                    return 0;
                }

                if (ArgumentsChecker.OnlySqlServerUtilitiesNoInteraction(args))
                {
                    // Requested: only sql server utilities
                    SqlServerUtilities.LogToConsole = true;
                    SqlServerUtilities.DetectSqlWithoutInteraction();
                    return 0;
                }

                if (ArgumentsChecker.OnlySqlServerDetect(args))
                {
                    // Requested: only sql server detect
                    SqlServerUtilities.LogToConsole = true;
                    SqlServerUtilities.DetectSqlInstallation();
                    return 0;
                }

                if (ArgumentsChecker.OnlySqlServerLocalDB(args))
                {
                    // Requested: only SQL Server LocalDB Installation
                    SqlServerUtilities.LogToConsole = true;
                    // LocalDB mode runs its requirement and install stages first, then a
                    // non-interactive detection, then the Sidekick requirement stages and the
                    // LocalDB-specific application stages, with no reboot or token check.
                    executor.Execute(InstallationStages.SqlServerLocalDBRequirements);
                    executor.Execute(InstallationStages.SqlServerLocalDB);
                    // detect and configure store
                    Console.WriteLine(MessageFormats.Format, "Microsoft SQLServer LocalDB Check", "RUNNING");
                    SqlServerUtilities.DetectSqlWithoutInteraction();
                    Console.WriteLine(MessageFormats.Format, "Microsoft SQLServer LocalDB Check", "DONE");
                    executor.Execute(InstallationStages.SidekickRequirements);
                    executor.Execute(InstallationStages.Sidekick4LocalDB);
                    return 0;
                }

                // RunningAfterRestart deletes the token as it reads it, so this check must happen
                // exactly once per run. A second call would always see no token.
                if (RunningAfterRestart())
                {
                    // skip sql server check as we know now it's not available
                    executor.Skip(InstallationStages.SidekickRequirements);
                    executor.Skip(InstallationStages.SqlServerRequirements);

                    executor.Execute(InstallationStages.SqlServer);


                    SqlServerUtilities.DetectSqlInstallation();

                    // post installation
                    executor.Execute(InstallationStages.Sidekick);
                    NotifySuccesfulInstallation();
                }
                else
                {
                    executor.Execute(InstallationStages.SidekickRequirements);

                    // check if sql server needs to be installed
                    if (SqlServerUtilities.NeedToInstall(sql2005Supported))
                    {
                        // When SQL Server is needed, only its requirement stages run now. Its
                        // install stages wait for the next launch, which Reboot arranges through
                        // the token file.
                        executor.Execute(InstallationStages.SqlServerRequirements);

                        // performed after restart
                        Reboot(args);
                    }
                    else
                    {
                        // skip sql server installation
                        executor.Skip(InstallationStages.SqlServerRequirements);
                        executor.Skip(InstallationStages.SqlServer);

                        // post installation
                        executor.Execute(InstallationStages.Sidekick);
                        NotifySuccesfulInstallation();
                    }
                }
            }
            catch (Exception e)
            {
                // FormatError pads "Fatal failure" to 45 characters and "ERROR" to 10 inside
                // brackets, then appends the exception message directly after the closing bracket.
                Console.WriteLine(MessageFormats.FormatError, "Fatal failure", "ERROR", e.Message);
                Console.WriteLine(e.InnerException);
                Console.WriteLine(e.StackTrace);
                result = -1;
            }

            return result;
        }

        private static void NotifySuccesfulInstallation()
        {
            Console.WriteLine();
            Console.WriteLine("{0}", "APPLICATION SUCCESFULLY INSTALLED");
        }

        private static void Reboot(string[] args)
        {
            // In simulation the reboot is only reported. No token is written, so the next launch
            // will not take the after-restart path.
            Console.WriteLine(MessageFormats.Format, "Reboot", "RUNNING");

            if (ArgumentsChecker.RunSimulation(args))
            {
                Console.WriteLine(MessageFormats.Format, "Reboot", "DONE");
                return;
            }

            // write a token
            File.WriteAllText(TokenFile, "");

            // shutdown.exe /r /t 10 restarts the machine after a 10 second delay and shows the
            // given comment. Process.Start returns at once, so ManageInstallation still returns 0
            // before the restart happens.
            Process.Start(
                "shutdown.exe",
                "/r /t 10 /c \"SIDEKICKPC installation needs to restart system... Please, RELAUNCH Autoinstall.cmd AFTER this computer has rebooted!\"");
        }

        private static bool RunningAfterRestart()
        {
            var result = File.Exists(TokenFile);
            // File.Delete does nothing when the file is absent, so a first-phase run does not fail
            // here. Deleting straight away keeps a later run from repeating the after-restart
            // path.
            File.Delete(TokenFile);
            return result;
        }
    }
}
