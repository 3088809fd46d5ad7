/*
 * Starts the desktop application and holds the shared static state its other parts read and write.
 * Main first installs a server-certificate check and handlers for UI-thread and other-thread
 * exceptions, then parses the command line. Outside web load test mode it allows one running
 * instance through a named mutex and stops if an upgrade's mutex exists. With the Test option it
 * runs ApplicationTester against a log file without showing the main window. Otherwise it may run
 * the automatic updater on first run before running MainForm.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;
using System.Diagnostics;
using Sytavio.RENBETIX.Sidekick.SidekickPC.Protocol_Detector;
using Sytavio.Sidekick.Diagnostics.Protocols;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using System.Net;
using System.Threading;
using System.IO;
using System.ComponentModel;
using SidekickPC.Localization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    static class Program
    {
        /// <summary>
        /// These reserved names are public constants, so other code can match against them without
        /// repeating the literals.
        /// </summary>
        public const string AttachDetachReservedTest = "_DEVICE_ATTACH_DETACH";
        public const string HistoryReservedTest = "_SAVE_RESTORE_HISTORY";
        public const string ResetReservedTest = "_RESET_ALARM";
        public const string RemoteIOControlTest = "_REMOTE_IO_CONTROL";
        public const string AlarmRetrieverTest = "_ALARM_RETRIEVER";

        //This is the object of the class that will be passed to the RCs to allow them to interact with the logger, serial port, etc.
        public static IObjectFactory factory = null;
        public static GraphSeriesCollection seriesList;
        public static cDiagnostic Diagnostic = null;
        public static cTest Test = null;
        public static cTroubleshooting TroubleShooting = null;
        public static bool programCloseConfirm = false;
        public static bool bInteractiveMode = false;
        public static bool isOffLine = false;
        public static string supportFilesFolder = string.Empty;

        /// <summary>
        /// Each data table field starts null and nothing in this class assigns it, so any reader
        /// must handle null until it has been set.
        /// </summary>
        public static IProtocol protocol = null;
        public static DataSource.dsServiceData.ServiceDataDataTable dtServiceData = null;
        public static DataSource.dsPmrBr.PmrBrByServiceDataNameDataTable dtPmrBr = null;
        public static DataSource.dsBitFieldReference.BitFieldReferenceDataTable dtBitFieldReference = null;
        public static DataSource.dsPhysicalMemoryReference.PhysicalMemoryReferenceDataTable dtPhysicalMemoryReference = null;
        public static DataSource.dsEnumeration.EnumerationDataTable dtEnumeration = null;
        public static DataSource.dsEnumerationItem.EnumerationItemDataTable dtEnumerationItem = null;
        public static DataSource.dsEnumerationItemDisplay.EnumerationItemDisplayDataTable dtEnumerationItemDisplay = null;
        public static DataSource.dsDiagnosticTest.DiagnosticTestDataTable dtDiagnosticTest = null;
        public static DataSource.dsDiagnosticTestCommand.DiagnosticTestCommandDataTable dtDiagnosticTestCommand = null;
        public static DataSource.dsCommand.CommandDataTable dtCommand = null;
        public static DataSource.dsEvent.EventDataTable dtEvent = null;
        public static DataSource.dsTroubleshootingProcedure.TroubleshootingProcedureDataTable dtTroubleshootingProcedure = null;
        public static DataSource.dsTroubleshootingProcedureStep.TroubleshootingProcedureStepDataTable dtTroubleshootingProcedureStep = null;
        public static DataSource.dsTroubleshootingStep.TroubleshootingStepDataTable dtTroubleshootingStep = null;
        public static DataSource.dsTroubleshootingStepCommand.TroubleshootingStepCommandDataTable dtTroubleshootingStepCommand = null;
        public static DataSource.dsBillOfMaterial.BillOfMaterialDataTable dtBillOfMaterial = null;
        public static DataSource.dsSpareBoard.SpareBoardDataTable dtSpareBoard = null;

        public static bool isTest = false;
        public static bool isTroubleshooting = false;
        public static bool ignoreRcWorkerErrors = false;
        public static DiagnosticTest currentTest = null;
        public static string currentCommand = "";
        public static IHostInterface.EventType currentEvent = IHostInterface.EventType.Complete;
        public static IHostInterface.EventType currentAssemblyEvent = IHostInterface.EventType.Complete;

        public static string currentTroubleshootingProcedure = "";
        public static string currentTroubleshootingProcedureDisplayName = "";

        /// <summary>
        /// The procedure result starts as Crashed, so a reader that runs before any result is
        /// stored sees a failing value rather than a passing one.
        /// </summary>
        public static IHostInterface.TestResult currentTroubleshootingProcedureResult = IHostInterface.TestResult.Crashed;
        public static string currentTroubleshootingStep = "";
        public static Status currentStatus = null;

        public static BindingList<MonitoredVariable> VariablesToMonitored = null;
        public static BindingList<BusUnit> BusUnits = null;
        public static BindingList<DiagnosticTest> Tests = null;

        public static IEnumerable<EnumerationItem> EnumItemDisplay = null;
        public static IEnumerable<EnumerationItem> EnumItem = null;

        public static AMIListener AMI = null;

        public static IHostInterface.DetectionReport DetectionReport = null;

        public static Dictionary<IHostInterface.BoardId, string> dataFlashContents = null;

        public static IHostInterface.ProductLine productLine = IHostInterface.ProductLine.Null;
        /// <summary>
        /// Unlike most fields here, the plugin registry is created when the class is first used, so
        /// code may add to it without a null check.
        /// </summary>
        public static Plugin.PluginRegistry plugin_registry = new Plugin.PluginRegistry();

        public static List<string> UserComment = new List<string>();

        public static string firmware = string.Empty;
        public static string serviceDataName = string.Empty;
        public static string platform = string.Empty;

        public static bool staticVarsAlreadyRead = false;
        public static CmdLine commandLineOptions = null;
        private static System.Net.Security.RemoteCertificateValidationCallback ji;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.ControlAppDomain)]
        static void Main()
        {
            // HTTPS connections made through ServicePointManager accept a server certificate only
            // when SslPolicyErrors is None; any policy error makes the callback return false and
            // the connection fails.
            System.Net.ServicePointManager.ServerCertificateValidationCallback =
                new System.Net.Security.RemoteCertificateValidationCallback((object mys, X509Certificate mya, X509Chain myb, System.Net.Security.SslPolicyErrors myc) => { return myc == System.Net.Security.SslPolicyErrors.None; });

            //Enable Windows visuals
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Application.ThreadException += new ThreadExceptionEventHandler    // this is an alternative
                                           (Main_UIThreadException);            // handler for thread exceptions

            // Add the event handler for handling non-UI thread exceptions to the event. 
            AppDomain.CurrentDomain.UnhandledException +=
                new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            // Diagnostic is created before the command line is parsed, so it exists on every path,
            // including the test path and the early returns.
            Diagnostic = new cDiagnostic();

            commandLineOptions = new CmdLine(Environment.CommandLine);
            bool createdNew = false;
            // The mutex is created without being owned; createdNew is false when another process
            // already created the same name, which is how a second instance is detected.
            Mutex mutex = new Mutex(false, "SidekickPC", out createdNew);

            // In web load test mode both the single-instance check and the upgrade check are
            // skipped, so several copies may run side by side.
            if (!commandLineOptions.WebLoadTestMode)
            {
                if (!createdNew)
                {
                    MessageBox.Show("Another instance is already running.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                bool upgradeRunning = false;
                try
                {
                    string mutexName = string.Format(System.Globalization.CultureInfo.InvariantCulture, "WaitApplication_{0}", "SidekickPC");
                    // OpenExisting succeeds only if an upgrade process has created that mutex;
                    // when none exists it throws, the empty catch swallows it, and upgradeRunning
                    // stays false.
                    Mutex.OpenExisting(mutexName);
                    MessageBox.Show("A software upgrade is running. Please retry later.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    upgradeRunning = true;
                }
                catch (Exception) { }

                if (upgradeRunning)
                {
                    return;
                }
            }

            if (commandLineOptions.Test)
            {
                // In web load test mode the support folder gets a per-user subfolder named from
                // the command-line user; otherwise the shared Support folder is used.
                SetupSupportDirectory(commandLineOptions.WebLoadTestMode ? commandLineOptions.User : null);

                Logger logger = new Logger(commandLineOptions.LogPath);

                // The tester gets the same logger that is flushed afterwards, so log output it
                // buffers is written only after Test returns.
                ApplicationTester appTester = new ApplicationTester(logger, commandLineOptions);
                appTester.Test();

                logger.Flush();
            }
            else
            {
                // The interactive path takes the per-user name from ApplicationSettings instead of
                // the command line.
                SetupSupportDirectory(commandLineOptions.WebLoadTestMode ? ApplicationSettings.UserName : null);
                try
                {
                    // On the first run the updater executes before any window is shown; if it
                    // returns false Main returns and the main form never opens.
                    if (AutoUpdateHelper.IsFirstRun)
                    {
                        if (!AutomaticUpdater.Execute())
                        {
                            return;
                        }

                        MessageBox.Show(Resources.frmUpdate_msgRestartRequired, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // Application.Exit only affects a running message loop; when no loop is
                        // running on this thread, Environment.Exit(0) ends the process instead.
                        if (Application.MessageLoop)
                        {
                            Application.Exit();
                        }
                        else
                        {
                            Environment.Exit(0);
                        }
                    }

                    // Application.Run blocks until MainForm closes, so the mutex below stays alive
                    // for the whole session.
                    Application.Run(new MainForm());
                }
                catch (System.Configuration.ConfigurationErrorsException e)
                {
                    // Only configuration errors are caught here; other exceptions from the form
                    // reach the handlers registered at the start of Main.
                    MessageBox.Show("ConfigurationErrorsException: \r\n " + e.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Referencing the mutex after the run keeps it from being collected, so its name stays
            // registered and later launches still see createdNew as false.
            GC.KeepAlive(mutex);
        }


        /// <summary>
        /// Builds one message from the exception's Message and StackTrace and returns the user's
        /// Abort, Retry or Ignore choice to the caller.
        /// </summary>
        private static DialogResult ShowThreadExceptionDialog(string title, Exception e)
        {
            string errorMsg = "An application error occurred. Please contact the adminstrator with the following information:" + Environment.NewLine + Environment.NewLine;
            errorMsg = errorMsg + e.Message + Environment.NewLine + Environment.NewLine +
            "Stack Trace:" + Environment.NewLine + e.StackTrace;
            return MessageBox.Show(errorMsg, title,
            MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
        }

        private static void SetupSupportDirectory(string userNameForWS)
        {
            if (!String.IsNullOrEmpty(userNameForWS))
            {
                supportFilesFolder = Application.StartupPath + "\\Support\\" + userNameForWS;
            }
            else
            {
                supportFilesFolder = Application.StartupPath + "\\Support";
            }
            if (!Directory.Exists(supportFilesFolder))
            {
                // CreateDirectory also creates any missing parent folders, so the per-user folder
                // can be made even when Support does not yet exist.
                Directory.CreateDirectory(supportFilesFolder);
            }
        }
        /// <summary>
        /// Handles exceptions raised on the UI thread; Retry and Ignore keep the application
        /// running, and only Abort exits.
        /// </summary>
        private static void Main_UIThreadException(object sender, ThreadExceptionEventArgs t)
        {
            DialogResult result = DialogResult.Cancel;
            try
            {
                // Defaults to Cancel, so if the dialog itself throws, the Abort check below does
                // not exit a second time; the catch block has already called Application.Exit.
                result = ShowThreadExceptionDialog(Application.ProductName, t.Exception);
            }
            catch
            {
                try
                {
                    // The fallback box shows fixed text only, because building the detailed
                    // message may be what failed.
                    MessageBox.Show("Fatal Windows Forms Error",
                    Application.ProductName, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                }
                finally
                {
                    Application.Exit();
                }
            }

            // Exits the program when the user clicks Abort.
            if (result == DialogResult.Abort)
                Application.Exit();
        }

        // Handle the non-UI exceptions by writing them to the event log.
        // NOTE: This exception cannot be kept from terminating the application - it can only 
        // log the event, and inform the user about it. 
        private static void CurrentDomain_UnhandledException(object sender,
            UnhandledExceptionEventArgs e)
        {
            try
            {
                // ExceptionObject is typed as object; if it is not an Exception the cast throws
                // and the catch below reports it.
                Exception ex = (Exception)e.ExceptionObject;
                string errorMsg = "An application error occurred. Please contact the adminstrator with the following information:" + Environment.NewLine + Environment.NewLine;

                // Since we can't prevent the app from terminating, log this to the event log.
                if (!EventLog.SourceExists("ThreadException"))
                {
                    // Creating an event source can fail without enough rights; that failure also
                    // lands in the catch block and is shown to the user instead of logged.
                    EventLog.CreateEventSource("ThreadException", "Application");
                }

                // Create an EventLog instance and assign its source.
                EventLog myLog = new EventLog();
                myLog.Source = "ThreadException";
                myLog.WriteEntry(errorMsg + ex.Message + Environment.NewLine + Environment.NewLine +
                        "Stack Trace:\n" + ex.StackTrace);
            }
            catch (Exception exc)
            {
                try
                {
                    // When the event log cannot be written, the reason shown is the logging
                    // failure, not the original unhandled exception.
                    MessageBox.Show("Fatal Non-UI Error. Could not write the error to the event log. Reason: "
                        + exc.Message, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    Application.Exit();
                }
            }
        }
    }
}
