/*
 * Runs a local database update from the command line and reports the outcome as pass or fail. Test
 * builds updater, file transfer and proxy settings from ApplicationSettings and hands them to a
 * LocalDBUpdater whose progress goes to the console. It runs an incremental update when
 * /incrementalupdate was given and a full one otherwise. Temporary files are deleted only when the
 * updater returns true; a false result throws the exception the updater reported. Any exception
 * along the way is written to the logger and replaced by an ApplicationTestException.
 */
using System;
using System.ComponentModel;

using Sytavio.ClientDbUpdater;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    internal class LocalDBUpdaterTester
    {
        /// <summary>
        /// Parsed command line: IncrementalUpdate picks the update kind, and ConnectionString can
        /// override the web service address in SetupUpdateSettings.
        /// </summary>
        private readonly CmdLine args;
        /// <summary>
        /// Receives the error text when Test fails.
        /// </summary>
        private readonly Logger logger;

        public LocalDBUpdaterTester(Logger logger, CmdLine args)
        {
            this.logger = logger;
            this.args = args;
        }

        /// <summary>
        /// Builds update settings from ApplicationSettings with UpdateType set from the
        /// /incrementalupdate flag; a non-empty /connection value replaces Ws_url, while an empty
        /// one keeps the configured address.
        /// </summary>
        private UpdateSettings SetupUpdateSettings()
        {

            UpdateSettings updateSettings = new UpdateSettings
                                                                       { UpdateType = args.IncrementalUpdate ? UpdateType.INCREMENTAL : UpdateType.FULL,
                                                                        BLog = true,
                                                                        Worker = new BackgroundWorker(),
                                                                        Event_arguments = new DoWorkEventArgs(null),
                                                                        Db_command_timeout = ApplicationSettings.LocalDB_CommandTimeout,
                                                                        Initial_catalog = ApplicationSettings.LocalDB_InitialCatalog,
                                                                        Datasource = ApplicationSettings.LocalDB_DataSource,
                                                                        Connection_timeout = ApplicationSettings.LocalDB_ConnectionTimeout,
                                                                        Win_authorization = ApplicationSettings.LocalDB_IntegratedSecurity,
                                                                        Db_user = ApplicationSettings.LocalDB_UserID,
                                                                        Db_password = ApplicationSettings.LocalDB_Password,
                                                                        Ws_connection_timeout = Convert.ToInt32(ApplicationSettings.WebServiceTimeout),
                                                                        Ws_url = ApplicationSettings.WebServiceUrl,
                                                                        Ws_user = ApplicationSettings.UserName,
                                                                    };

            if (args.ConnectionString != string.Empty)
            {
                updateSettings.Ws_url = args.ConnectionString;
            }

            return updateSettings;
        }

        /// <summary>
        /// Throws ApplicationTestException on any failure, so the caller gets a single exception
        /// type; the underlying error and its full text are only in the log.
        /// </summary>
        public void Test()
        {
            // Filled by the updater: passed by ref for an incremental update, where it starts at
            // the current time, and as an out value for a full one.
            DateTime updateDateTimeOut;
            Exception exOut = null;

            try
            {
                UpdateSettings x = SetupUpdateSettings();
                FileTransferSettings fileTransferSettings = SetupFileTransferSettings();
                WebServiceProxySettings webServiceProxySettings = SetupWebServiceProxySettings();
                // The support folder Program set up for /test; the same folder is later given to
                // TemporaryFileDeleter.
                UpdateSettings ss = SetupUpdaterSettings(Program.supportFilesFolder);

                // ConsoleReportProgress is passed as the progress callback, so each reported step
                // is printed to the console.
                LocalDBUpdater localDbUpdater = new LocalDBUpdater(ss, fileTransferSettings, webServiceProxySettings, ConsoleReportProgress);

                // A false result is treated as failure, and the exception returned in exOut is
                // thrown.
                bool isBehindServerVersion;

                if (args.IncrementalUpdate)
                {
                    updateDateTimeOut = DateTime.Now;
                    isBehindServerVersion = localDbUpdater.ExecuteIncrementalUpdate(out exOut, ref updateDateTimeOut);
                }
                else
                {
                    isBehindServerVersion = localDbUpdater.ExecuteFullUpdate(out exOut, out updateDateTimeOut);
                }

                if (!isBehindServerVersion)
                {
                    throw exOut;
                }

                // Runs only after a successful update and uses the same application name, logging
                // switch and support folder as the updater settings.
                TemporaryFileDeleter temporaryFileDeleter = new TemporaryFileDeleter(ss.ApplicationName, ss.BLog, ss.Ex_Program_supportFilesFolder);
                temporaryFileDeleter.DeleteTemporaryFiles();
            }
            catch (Exception e)
            {
                // The message combines cDiagnostic's error text with the exception's full string,
                // placed in parentheses on a new tab-indented line.
                logger.Log(new cDiagnostic().GetErrorMessage("LocalDBTester Error:", e) + Environment.NewLine + "\t(" + e + ")");
                // The original exception is not attached, so code above sees only this fixed
                // message.
                throw new ApplicationTestException("Failed while testing a full update of Local DB");
            }
        }

        /// <summary>
        /// Builds the settings passed to LocalDBUpdater and TemporaryFileDeleter. Database and web
        /// service values come from ApplicationSettings, while the application name, the log table
        /// name, SDF debug on and web load test mode off are fixed here regardless of the command
        /// line.
        /// </summary>
        private UpdateSettings SetupUpdaterSettings(string supportDir)
        {
            UpdateSettings updateSettings = new UpdateSettings
                                                                       {
                                                                           ApplicationName = "Sidekick", 
                                                                           BLog = true,
                                                                           Worker = new BackgroundWorker(),
                                                                           Event_arguments = new DoWorkEventArgs(null),
                                                                           Db_command_timeout = ApplicationSettings.LocalDB_CommandTimeout,
                                                                           Initial_catalog = ApplicationSettings.LocalDB_InitialCatalog,
                                                                           Datasource = ApplicationSettings.LocalDB_DataSource,
                                                                           Connection_timeout = ApplicationSettings.LocalDB_ConnectionTimeout,
                                                                           Win_authorization = ApplicationSettings.LocalDB_IntegratedSecurity,
                                                                           Db_user = ApplicationSettings.LocalDB_UserID,
                                                                           Db_password = ApplicationSettings.LocalDB_Password,
                                                                           Ws_connection_timeout = ApplicationSettings.WebServiceTimeout,
                                                                           Ws_url = ApplicationSettings.WebServiceUrl,
                                                                           Ws_user = ApplicationSettings.UserName,
                                                                           Ws_password = ApplicationSettings.Password,
                                                                           ProgrammingLogTable = "ProgrammingLog",
                                                                           Ex_ApplicationSettings_LastUpdateDate = ApplicationSettings.LastUpdateDate,
                                                                           Ex_ApplicationSettings_MaximumNoUpdateTime = ApplicationSettings.MaximumNoUpdateTime,
                                                                           Ex_ApplicationSettings_SDFDebug = true,
                                                                           Ex_Program_commandLineOptions_WebLoadTestMode = false,
                                                                           Ex_Program_supportFilesFolder = supportDir
                                                                       };
            return updateSettings;
        }

        /// <summary>
        /// Copies the six proxy values from ApplicationSettings; the /proxy, /proxyuser and
        /// /proxypassword arguments are not read here.
        /// </summary>
        private WebServiceProxySettings SetupWebServiceProxySettings()
        {
            WebServiceProxySettings webServiceProxySettings = new WebServiceProxySettings
            {
                Update_ConnectionType = ApplicationSettings.Update_ConnectionType,
                Update_ProxyAddress = ApplicationSettings.Update_ProxyAddress,
                Update_ProxyDefaultCredential = ApplicationSettings.Update_ProxyDefaultCredential,
                Update_ProxyDomain = ApplicationSettings.Update_ProxyDomain,
                Update_ProxyPassword = ApplicationSettings.Update_ProxyPassword,
                Update_ProxyUserName = ApplicationSettings.Update_ProxyUserName
            };
            return webServiceProxySettings;
        }

        /// <summary>
        /// Chunking and retry limits for file transfer come straight from ApplicationSettings.
        /// </summary>
        private FileTransferSettings SetupFileTransferSettings()
        {
            FileTransferSettings fileTransferSettings = new FileTransferSettings
            {
                AutoSetChunkSize = ApplicationSettings.AutoSetChunkSize,
                ChunkSize = ApplicationSettings.ChunkSize,
                MaxRetries = ApplicationSettings.MaxRetries
            };
            return fileTransferSettings;
        }

        /// <summary>
        /// Matches the progress callback signature that LocalDBUpdater takes; it prints only the
        /// step and the second message, ignoring the sizes, the third message and the worker.
        /// </summary>
        private void ConsoleReportProgress(double procSize, long totalSize, UpdateSteps message1, string message2, 
                                           string message3, BackgroundWorker worker)
        {
            Console.WriteLine(message1 + ": " + message2);
        }
    }
}
