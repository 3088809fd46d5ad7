/*
 * Keeps a local SQL Server database in step with a remote web service and sends client logs back
 * to it. The full, incremental and PNC update methods each open one local transaction, connect and
 * ping the service, and start a server session identified by a returned string. They then download
 * and extract zip files into the support folder, rewrite local tables, commit and finalize the
 * session; an exception aborts the session and rolls back. The proxy field and the counters
 * totalSize and procSize carry state between phases, and every phase reports through
 * ReportProgress. ExecuteUploadLog reuses a live proxy and runs after successful full and
 * incremental updates.
 */
namespace Sytavio.ClientDbUpdater
{
    using EMA_Util_Common;
    using ICSharpCode.SharpZipLib.Zip;
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Globalization;
    using System.IO;
    using System.Management;
    using System.Net;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Principal;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Web.Services.Protocols;

    /// <summary>
    /// Each public Execute method takes its settings from the three objects given to the
    /// constructor. The Worker and Event_arguments inside updateSettings carry cancellation
    /// requests and cancel flags, so every loop polls Worker.CancellationPending between units of
    /// work rather than inside them.
    /// </summary>
    public class LocalDBUpdater
    {
        /// <summary>
        /// Denominator of the current phase's progress. Each phase sets it to that phase's expected
        /// total, in bytes, rows or twice either, and it is set back to zero between phases so one
        /// phase's total never leaks into the next.
        /// </summary>
        private long totalSize;
        /// <summary>
        /// Running amount done in the current phase. The Execute methods advance it, and so do the
        /// file-transfer and zip progress handlers; it restarts at zero at each phase start, so
        /// values from different phases never mix.
        /// </summary>
        private long procSize;
        /// <summary>
        /// Set by the update methods through ConnectToWebService. ExecuteUploadLog reuses it when
        /// it is still non-null, with its cookies. The update methods set it to null on failure,
        /// and the full update also clears it after the log upload.
        /// </summary>
        private Sytavio.ClientDbUpdater.localhost.SidekickService21Wse proxy;
        private UpdateSettings updateSettings;
        private FileTransferSettings fileTransferSettings;
        private WebServiceProxySettings webServiceProxySettings;

        /// <summary>
        /// Progress callback arguments: the done amount and the total of the current phase, the
        /// step reached, a detail such as a file or table name, a third text that every call here
        /// passes as null, and the worker so the receiver can report through it.
        /// </summary>
        public delegate void ReportingDelegate(double procSize, long totalSize, UpdateSteps message1, string message2, string message3, BackgroundWorker worker);

        /// <summary>
        /// Starts as a no-op, so every ReportProgress call in this class can be made without a null
        /// check.
        /// </summary>
        private ReportingDelegate _reportProgress = (p, t, m1, m2, m3, w) => { };

        public ReportingDelegate ReportProgress
        {
            get => this._reportProgress;
            // Null assignments are ignored and the previous delegate is kept. The constructor
            // assigns through this setter, so passing a null reportProgress leaves the no-op in
            // place.
            set
            {
                if (value != null)
                    this._reportProgress = value;
            }
        }

        /// <summary>
        /// Stays null until GetWebServiceProxy succeeds, which fills it from the user settings the
        /// service returns.
        /// </summary>
        public LicenseUserSettings licenseSettings { get; set; } = null;

        public LocalDBUpdater(UpdateSettings updateSettings, FileTransferSettings fileTransferSettings, WebServiceProxySettings webServiceProxySettings, ReportingDelegate reportProgress)
        {
            // Missing web-service credentials are rejected before any field is stored, so every
            // constructed instance has a non-empty Ws_user and Ws_password.
            if (string.IsNullOrEmpty(updateSettings.Ws_user) || string.IsNullOrEmpty(updateSettings.Ws_password))
            {
                throw new ClientDbUpdaterException(FileTransferFailure.wrong_ws_credential);
            }
            this.updateSettings = updateSettings;
            this.fileTransferSettings = fileTransferSettings;
            this.webServiceProxySettings = webServiceProxySettings;
            this.ReportProgress = reportProgress;
        }

        /// <summary>
        /// Builds a new connection wrapper from the database settings on every call. The update
        /// methods, ExecuteUploadLog and GetProgrammingLogFile each take their own, so they never
        /// share one SqlConnection object.
        /// </summary>
        private LocalDBConnection GetLocalConnection()
        {
            return new LocalDBConnection(
                updateSettings.Initial_catalog,
                updateSettings.Datasource,
                updateSettings.Connection_timeout,
                updateSettings.Win_authorization,
                updateSettings.Db_user,
                updateSettings.Db_password
            );
        }

        public Sytavio.ClientDbUpdater.localhost.SidekickService21Wse GetWebServiceProxy()
        {
            // The setting is in seconds and the proxy takes milliseconds, so a value of 30 becomes
            // 30000.
            int timeout = Convert.ToInt32(updateSettings.Ws_connection_timeout * 1000);
            string url = updateSettings.Ws_url;

            // Only a URL that starts with https and has a host with a dotted suffix passes. On a
            // mismatch, the failure code separates a malformed URL that begins with https from one
            // that uses some other scheme.
            Regex urlRegex = new Regex(@"^https://?([\da-z\.-]+)\.([a-z\.]{2,6})([\/\w \.-]*)*\/?$");
            if (!urlRegex.IsMatch(url))
                throw new ClientDbUpdaterException(url.StartsWith("https") ? FileTransferFailure.invalid_ws_url : FileTransferFailure.invalid_ws_url_protocol);

            // The proxy checks the server certificate through ValidateServerCertificate, so any
            // TLS policy error makes the connection fail.
            RemoteCertificateValidationCallback certificateValidationCallBack = new RemoteCertificateValidationCallback(ValidateServerCertificate);

            WebServiceProxy proxy = new WebServiceProxy(url, timeout, certificateValidationCallBack, this.webServiceProxySettings);

            // This is the first service call. The returned user settings are copied into
            // licenseSettings before the proxy is returned, so a caller gets license data as a
            // side effect of connecting.
            Sytavio.ClientDbUpdater.localhost.UserSettings userSetting = proxy.GetUserSettings();
            this.licenseSettings = new LicenseUserSettings()
            {
                Ex_ApplicationSettings_MaximumNoUpdateTime = userSetting.MaximumNoUpdateTime,
                Ex_ApplicationSettings_UpdateWarningTime = userSetting.UpdateWarningTime,
                Ex_ApplicationSettings_LicenseExpirationDate = userSetting.LicenseExpirationDate,
                Ex_ApplicationSettings_LicenseExpirationWarningTime = userSetting.LicenseExpirationWarningTime
            };

            return proxy;
        }

        private void FT_ReportProgress(object sender, ReportProgressEventArgs e)
        {
            // The event offset is added rather than assigned, so each transfer event contributes
            // its own increment. With totalSize set to the summed sizes of all files, procSize
            // climbs toward that total across the whole loop.
            this.procSize += e.OffSet;
            this.ReportProgress(
                this.procSize,
                this.totalSize,
                e.Step,
                e.Description,
                null,
                e.Worker
             );
        }

        /// <summary>
        /// Picks the largest unit the value strictly exceeds. It starts at GB (1024 cubed) and
        /// divides max by 1024 for each smaller unit. For example, 1536 fails GB and MB, exceeds
        /// 1024, and gives 1.50 KB, formatted in the current culture. An input of 0 falls through
        /// every unit and returns the fixed text.
        /// </summary>
        private string CalcFileSize(long numBytes)
        {
            string[] sizes = { "GB", "MB", "KB", "Bytes" };
            long max = (long)Math.Pow(1024, sizes.Length - 1);

            foreach (string unit in sizes)
            {
                if (numBytes > max)
                {
                    return string.Format("{0:0.00} {1}", decimal.Divide(numBytes, max), unit);
                }
                max /= 1024;
            }
            return "0 Bytes";
        }

        private void FastZipEvents_UpdateProgress(object sender, ICSharpCode.SharpZipLib.Core.ProgressEventArgs e)
        {
            // Extraction progress feeds the same procSize counter as the downloads, always under
            // UpdateSteps.None with the zip entry name as detail. The update methods reset
            // procSize before each extract phase so this sum starts at zero.
            this.procSize += e.Processed;
            this.ReportProgress(
                this.procSize,
                this.totalSize,
                UpdateSteps.None,
                e.Name,
                null,
                this.updateSettings.Worker
            );
        }

        public static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // A server certificate is accepted only when the TLS stack reported no policy errors
            // at all, so a name mismatch or an untrusted chain aborts the connection.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Replaces the contents of every local table with the server's full data inside one
        /// transaction. Errors are not thrown to the caller but returned through ExceptionError.
        /// The method returns true on completion and on most cancellations, with
        /// Event_arguments.Cancel set. It returns false on failure, on an HTTP download error, or
        /// on cancellation during the download loop.
        /// </summary>
        public bool ExecuteFullUpdate(out Exception ExceptionError, out DateTime fullUpdateDate)
        {
            // Stays at the DateTime default unless the run reaches FinalizeFullUpdate.
            fullUpdateDate = new DateTime();

            //Initialize outcomes
            bool boolOutcome = false;
            string UpdateError = "";
            ExceptionError = null;

            // Holds the session identifier from InitializeFullUpdateEx. While it is still empty no
            // server session exists, and the catch relies on that to decide whether to report an
            // abort.
            string UpdateZip = string.Empty;
            DateTime startUpdate = DateTime.Now;

            //Initializing the progress bar
            this.totalSize = 0;
            this.procSize = 0;

            //Creates local variables
            string localFolder = updateSettings.Ex_Program_supportFilesFolder;
            UpdateLogFile swLog = new UpdateLogFile();
            swLog.Enabled = updateSettings.BLog;
            swLog.LogFolder = localFolder;
            swLog.BaseName = string.Format("{0}_", updateSettings.ApplicationName);
            // The connection is created here but opened only inside the try, so a failure while
            // opening is caught and the finally can still check its state and close it.
            LocalDBConnection localConn = GetLocalConnection();
            SqlConnection connection = localConn.Connection;
            SqlTransaction trasaction = null;

            //Log
            swLog.WriteLine("------------------------------------------------------------------------------------------");
            swLog.WriteLine(DateTime.Now.ToString() + " - START FULL UPDATE");
            if (updateSettings.Fast_FullUpdate)
                swLog.WriteLine("Download via Http ");

            try
            {
                //Opening db connection and starting the transaction
                this.ReportProgress(
                    this.procSize,
                    this.totalSize,
                    UpdateSteps.Opening_local_database_1_8,
                    "",
                    null,
                    
                    this.updateSettings.Worker
                );
                // All later SQL in this method runs in this transaction, so the truncation, the
                // bulk inserts and the ServiceData cleanup commit or roll back together.
                trasaction = OpenAndStartLocalDBTransaction(connection);
                //Log
                swLog.WriteLine(DateTime.Now.ToString() + " - Local connection opened");

                //Exit loop checking
                if (this.updateSettings.Worker.CancellationPending)
                {
                    // This exit returns true while boolOutcome is still false. The finally
                    // therefore skips the log upload, removes temporary files and closes the
                    // connection, and closing a connection with a pending transaction rolls that
                    // transaction back.
                    updateSettings.Event_arguments.Cancel = true;
                    return true;
                }

                System.Threading.Thread.Sleep(500);

                //Connecting to the Web Service
                swLog.WriteLine("WEB SERVICE URL: " + updateSettings.Ws_url);
                swLog.WriteLine("USER: " + updateSettings.Ws_user);
                // Reports the connecting step and pings the service; ConnectToWebService falls
                // back to a plain ping when the extended ping is not understood.
                proxy = this.ConnectToWebService();
                //Log
                swLog.WriteLine(DateTime.Now.ToString() + " - Web Service connection is OK");

                //Exit loop checking
                if (this.updateSettings.Worker.CancellationPending)
                {
                    updateSettings.Event_arguments.Cancel = true;
                    return true;
                }

                System.Threading.Thread.Sleep(500);
                
                //Reset the progress bar
                this.procSize = 0;
                this.totalSize = 0;

                //Gets the list of zip files to be downloaded and unzipped
                this.ReportProgress(
                    this.procSize,
                    this.totalSize,
                    UpdateSteps.Retrieving_info_3_8,
                    "",
                    null,
                    this.updateSettings.Worker
                );
                             
                // istanzio  updatezip
                UpdateZip = proxy.InitializeFullUpdateEx(updateSettings.ApplicationName);

                // Both lists are keyed by the session id. Each zip entry names its table and its
                // text files, and the table list gives, for each server table, the local table its
                // rows go into.
                Sytavio.ClientDbUpdater.localhost.FullUpdateZipFile[] fullUpdateZipFileList = proxy.GetFullUpdateFileList(UpdateZip) ;

                Sytavio.ClientDbUpdater.localhost.SidekickTable[] fullUpdateTableList =   proxy.GetFullUpdateTableList(UpdateZip); 

                // Definisco il tot size
                long totalDownloadSize = 0;
                long totalImportSize = 0;
                
                // Sums compressed zip sizes for the download phase and text file sizes for the
                // extract and import phases. For example, two 10 MB zips holding text files of 30
                // MB and 40 MB give 20 MB to download and 70 MB to import.
                foreach (Sytavio.ClientDbUpdater.localhost.FullUpdateZipFile myZipFile in fullUpdateZipFileList)
                {
                    totalDownloadSize += myZipFile.FileSize;
                    foreach (Sytavio.ClientDbUpdater.localhost.FullUpdateTextFile myTxtFile in myZipFile.TextFileList)
                    {
                        totalImportSize += myTxtFile.FileSize;
                    }
                }
                
                // An empty server set is treated as a failure. The exception goes to the catch,
                // which aborts the session and rolls back, so local tables are never truncated
                // when there is nothing to load.
                if (totalDownloadSize == 0)
                {
                    swLog.WriteLine(DateTime.Now.ToString() + " - No data to download");
                    throw new ClientDbUpdaterException(FileTransferFailure.No_data_to_download);
                }

                //Log
                swLog.WriteLine(DateTime.Now.ToString() + " - Total download size: " + (totalDownloadSize / 1024f / 1024f).ToString() + " MB");
                swLog.WriteLine(DateTime.Now.ToString() + " - Total import size: " + (totalImportSize / 1024f / 1024f).ToString() + " MB");

                //Exit loop checking
                if (this.updateSettings.Worker.CancellationPending)
                {
                    updateSettings.Event_arguments.Cancel = true;
                    return true;
                }

                System.Threading.Thread.Sleep(500);

                //Downloading Zip Files
                this.procSize = 0;
                this.totalSize = totalDownloadSize;

                //Log
                swLog.WriteLine(DateTime.Now.ToString() + " - Start Download");

                // One transfer object serves every zip, and only RemoteFileName changes per
                // iteration. Its progress events feed FT_ReportProgress against totalDownloadSize.
                FileTransfer fileTransfer = new FileTransfer(proxy, fileTransferSettings);
                fileTransfer.UserGUID = UpdateZip;
                fileTransfer.LocalSaveFolder = localFolder;
                fileTransfer.ReportProgress += new FileTransfer.ReportProgressEventHandler(FT_ReportProgress);

                fileTransfer.sw.Start();
                foreach (Sytavio.ClientDbUpdater.localhost.FullUpdateZipFile myZipFile in fullUpdateZipFileList)
                {
                    string zipName = myZipFile.FileName;
                    long zipSize = myZipFile.FileSize;

                    swLog.WriteLine(DateTime.Now.ToString() + " - Downloading Zip File: " + zipName + " - Size: " + zipSize.ToString(CultureInfo.InvariantCulture));
                    this.ReportProgress(
                        this.procSize,
                        this.totalSize,
                        UpdateSteps.Downloading_4_8,
                        zipName,
                        null,
                        this.updateSettings.Worker
                    );

                    fileTransfer.RemoteFileName = zipName;
                    // Fast_FullUpdate selects the HTTP download, which returns an error text.
                    // Otherwise the chunked download runs; it returns the size of its last chunk,
                    // which is only logged.
                    if (!this.updateSettings.Fast_FullUpdate)
                    {
                        long lastChunkZipSize = fileTransfer.DownloadWithChunk(this.updateSettings.Worker, this.updateSettings.Event_arguments);
                        //Log
                        swLog.WriteLine(DateTime.Now.ToString() + " - Downloaded Zip File: " + zipName + " - Last Chunk Size: " + lastChunkZipSize.ToString(CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        UpdateError = fileTransfer.DownloadHttp(this.updateSettings.Worker, this.updateSettings.Event_arguments);
                        //Log
                        swLog.WriteLine(DateTime.Now.ToString() + " - Downloaded Zip File: " + zipName + " - Size: " + zipSize.ToString(CultureInfo.InvariantCulture));
                    }

                    // A non-empty error text from the HTTP download ends the method with false,
                    // sets Event_arguments.Result to false and wraps the text in ExceptionError.
                    // The finally then deletes temporary files and closes the connection,
                    // discarding the open transaction.
                    if (!string.IsNullOrEmpty(UpdateError))
                    {
                        updateSettings.Event_arguments.Result = false;
                        ExceptionError = new Exception(UpdateError);
                        return false;
                    }

                    //Exit loop checking
                    if (this.updateSettings.Worker.CancellationPending)
                    {
                        // Cancelling inside the download loop returns false; the cancellation
                        // exits before and after this loop return true.
                        updateSettings.Event_arguments.Cancel = true;
                        return false;
                    }
                }
                fileTransfer.sw.Stop();

                //Log
                swLog.WriteLine(DateTime.Now.ToString() + " - End Download");

                System.Threading.Thread.Sleep(500);


                // In web load test mode only the download runs. Extraction, truncation and import
                // are skipped, and the method goes straight on to commit and finalize the session.
                if (!this.updateSettings.Ex_Program_commandLineOptions_WebLoadTestMode)
                {
                    //Unzipping Zip Files 
                    this.procSize = 0;
                    this.totalSize = totalImportSize;

                    //Log
                    swLog.WriteLine(DateTime.Now.ToString() + " - Start Extract");

                    // FastZip raises Progress events handled by FastZipEvents_UpdateProgress,
                    // which adds processed bytes to procSize against totalImportSize.
                    FastZipEvents events = new FastZipEvents();
                    events.Progress = new ICSharpCode.SharpZipLib.Core.ProgressHandler(this.FastZipEvents_UpdateProgress);
                    ICSharpCode.SharpZipLib.Zip.FastZip zip = new FastZip(events);

                    foreach (Sytavio.ClientDbUpdater.localhost.FullUpdateZipFile myZipFile in fullUpdateZipFileList)
                    {
                        string zipName = myZipFile.FileName;
                        long zipSize = myZipFile.FileSize;
                        string zipPath = Path.Combine(localFolder, zipName);

                        swLog.WriteLine(DateTime.Now.ToString() + " - Unzipping file: " + zipName + " - Size: " + zipSize.ToString(CultureInfo.InvariantCulture));
                        this.ReportProgress(
                            this.procSize,
                            this.totalSize,
                            UpdateSteps.Unzipping_5_8,
                            zipName,
                            null,
                            this.updateSettings.Worker
                        );

                        // With a null file filter every entry is extracted directly into the
                        // support folder. The import loop later looks up each text file there by
                        // name alone.
                        zip.ExtractZip(zipPath, localFolder, null);

                        //Exit loop checking
                        if (this.updateSettings.Worker.CancellationPending)
                        {
                            updateSettings.Event_arguments.Cancel = true;
                            return true;
                        }
                    }

                    //Log
                    swLog.WriteLine(DateTime.Now.ToString() + " - End Extract");

                    System.Threading.Thread.Sleep(500);

                    //Deleting all records from all tables
                    this.totalSize = 0;
                    this.procSize = 0;

                    this.ReportProgress(
                        this.procSize,
                        this.totalSize,
                        UpdateSteps.Deleting_6_8,
                        "",
                        null,
                        this.updateSettings.Worker
                    );

                    // The stored procedure runs inside the open transaction. If any later bulk
                    // insert fails, the truncation is rolled back with it and the previous local
                    // data survives.
                    SqlCommand deleteCmd = new SqlCommand();
                    deleteCmd.Connection = connection;
                    deleteCmd.Transaction = trasaction;
                    // The timeout setting is cast to whole seconds; SqlCommand treats 0 as waiting
                    // without limit.
                    deleteCmd.CommandTimeout = (int)updateSettings.Db_command_timeout;
                    deleteCmd.CommandType = CommandType.StoredProcedure;
                    deleteCmd.CommandText = "TruncateTableData";
                    deleteCmd.ExecuteNonQuery();

                    //Log
                    swLog.WriteLine(DateTime.Now.ToString() + " - Local records deleted");

                    //Exit loop checking
                    if (this.updateSettings.Worker.CancellationPending)
                    {
                        updateSettings.Event_arguments.Cancel = true;
                        return true;
                    }

                    System.Threading.Thread.Sleep(500);

                    //Import txt files into tables
                    this.procSize = 0;
                    this.totalSize = totalImportSize;

                    //Log
                    swLog.WriteLine(DateTime.Now.ToString() + " - Start Import");

                    // One command object, already bound to the connection and transaction, is
                    // reused for every text file; only its CommandText changes per file.
                    SqlCommand bulkCmd = new SqlCommand();
                    bulkCmd.Connection = connection;
                    bulkCmd.Transaction = trasaction;
                    bulkCmd.CommandTimeout = (int)updateSettings.Db_command_timeout;

                    foreach (Sytavio.ClientDbUpdater.localhost.FullUpdateZipFile myZipFile in fullUpdateZipFileList)
                    {
                        // Matches the zip to its table entry by server table name. If no entry
                        // matches, table is null and the next use of it throws, which rolls back
                        // the whole update.
                        Sytavio.ClientDbUpdater.localhost.SidekickTable table =
                            Array.Find<Sytavio.ClientDbUpdater.localhost.SidekickTable>(fullUpdateTableList, s => s.TableName == myZipFile.TableName);

                        //Log
                        swLog.WriteLine(DateTime.Now.ToString() + " - Importing table: " + table.TableName);

                        foreach (Sytavio.ClientDbUpdater.localhost.FullUpdateTextFile myTxtFile in myZipFile.TextFileList)
                        {
                            string txtName = myTxtFile.FileName;
                            long txtSize = myTxtFile.FileSize;

                            //Log
                            swLog.WriteLine(DateTime.Now.ToString() + " - Importing Text File: " + txtName + " - Size: " + txtSize.ToString(CultureInfo.InvariantCulture));
                            this.ReportProgress(
                                this.procSize,
                                this.totalSize,
                                UpdateSteps.Importing_7_8,
                                txtName,
                                null,
                                this.updateSettings.Worker
                            );

                            //Importing txt file into db
                            string txtPath = Path.Combine(localFolder, txtName);
                            // BULK INSERT is sent as text, so the table name is bracket-quoted
                            // with ] doubled and the path quoted with ' doubled: a path containing
                            // O'Neil becomes O''Neil. The SQL Server instance opens this file
                            // itself, so the path must be reachable from the server. The files are
                            // Unicode, fields end with a pipe and rows with a tilde plus newline;
                            // TABLOCK takes a table lock for the load.
                            bulkCmd.CommandText = @"
                        BULK INSERT [" + table.MappedTableName.Replace("]", "]]") + @"]
                        FROM '" + txtPath.Replace("'", "''") + @"'
                        WITH
                        (
                            DATAFILETYPE = 'widechar', 
                            FIELDTERMINATOR = '|',
                            ROWTERMINATOR = '~\n',
                            TABLOCK
                        )";
                            bulkCmd.CommandType = CommandType.Text;
                            bulkCmd.ExecuteNonQuery();

                            // Import progress advances by the uncompressed text file size, the
                            // same measure used for totalImportSize.
                            this.procSize += txtSize;

                            //Exit loop checking
                            if (this.updateSettings.Worker.CancellationPending)
                            {
                                updateSettings.Event_arguments.Cancel = true;
                                return true;
                            }
                        }

                    }
                    //Log
                    swLog.WriteLine(DateTime.Now.ToString() + " - End Import");


                    System.Threading.Thread.Sleep(500);

                    //Deleting not enabled records
                    this.procSize = 0;
                    this.totalSize = 0;

                    // When SDFDebug is off, ServiceData rows with Enabled = 0 are removed before
                    // the commit. When it is on, those rows stay in the local database.
                    if (!updateSettings.Ex_ApplicationSettings_SDFDebug)
                    {
                        //Log
                        swLog.WriteLine(DateTime.Now.ToString() + " - Delete Beta Service Data");

                        this.ReportProgress(
                            this.procSize,
                            this.totalSize,
                            UpdateSteps.Completing_8_8,
                            "",
                            null,
                            this.updateSettings.Worker
                        );

                        //set Canceled all ServiceData Enabled = 0
                        deleteCmd = new SqlCommand();
                        deleteCmd.Connection = connection;
                        deleteCmd.Transaction = trasaction;
                        deleteCmd.CommandTimeout = (int)updateSettings.Db_command_timeout;
                        deleteCmd.CommandType = CommandType.Text;
                        deleteCmd.CommandText = @"DELETE FROM ServiceData WHERE ServiceData.Enabled = 0";
                        deleteCmd.ExecuteNonQuery();
                        //Log
                        swLog.WriteLine(DateTime.Now.ToString() + " - End Delete Beta Service Data");
                    }

                    System.Threading.Thread.Sleep(500);
                }
                //End Update  

                this.ReportProgress(
                    this.procSize,
                    this.totalSize,
                    UpdateSteps.None,
                    "",
                    null,
                    this.updateSettings.Worker
                );

                //Commit the transaction
                if (trasaction != null)
                    trasaction.Commit();

                //End Update
                fullUpdateDate = proxy.FinalizeFullUpdate(UpdateZip);


                //Verify the elapsed time
                DateTime endUpdate = DateTime.Now;
                TimeSpan elapsedTime = endUpdate.Subtract(startUpdate);

                //Log
                swLog.WriteLine(DateTime.Now.ToString() + " - Elapsed time (sec): " + elapsedTime.TotalSeconds.ToString(CultureInfo.InvariantCulture));

                // boolOutcome becomes true only here, after the local commit and
                // FinalizeFullUpdate. That flag is what makes the finally upload logs. A failure
                // in FinalizeFullUpdate reaches the catch when the local data is already
                // committed.
                boolOutcome = true;
            }
            catch (Exception e)
            {
                //Aborting update session
                if (!string.IsNullOrEmpty(UpdateZip)) 
                    proxy.ReportAbortFullUpdate(UpdateZip);
                
                // Clearing the proxy makes a later ExecuteUploadLog connect anew instead of
                // reusing the proxy of a failed session.
                proxy = null;

                //Rollback
                if (trasaction != null)
                {
                    // Rollback errors, for instance after the connection broke, are swallowed so
                    // that ExceptionError keeps the exception that caused the failure.
                    try { trasaction.Rollback(); }
                    catch (Exception ) { }
                }

                ExceptionError = e;
                // The log text includes the exception's full ToString output; the caller receives
                // the exception object itself.
                UpdateError = "FULL UPDATE PROCEDURE FAILED." + e;

                //Log
                swLog.WriteLine(DateTime.Now.ToString() + " - FULL UPDATE PROCEDURE FAILED: " + UpdateError);

                boolOutcome = false;
            }
            finally
            {
                // Runs only after a complete update. The lambda throws the upload's exception to
                // tell Retry.RetryMethod that the attempt failed. If the helper still ends in an
                // exception, ExceptionError becomes an exception built from UpdateError, which is
                // empty on this path, while the method still returns true.
                if (boolOutcome)
                {
                    try
                    {
                        Retry.RetryMethod(() =>
                        {
                            Exception ex;
                            DateTime updateDate;
                            ExecuteUploadLog(out ex, out updateDate);

                            if (ex != null && !string.IsNullOrEmpty(ex.Message))
                            {
                                //Log
                                swLog.WriteLine(DateTime.Now.ToString() + " Retrying...  " + UpdateError);
                                throw ex;
                            }

                            return UpdateError;
                        }, 2, true);
                    }
                    catch
                    {
                        ExceptionError = new Exception(UpdateError);
                    }
                    // The proxy is dropped after the upload, so the next update connects afresh.
                    proxy = null;
                }
                
                // Temporary files are removed on every exit path: completion, cancellation and
                // failure.
                DeleteTemporaryFiles();

                // Closing also discards a transaction left open by an early return or a failed
                // rollback.
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            return boolOutcome;
        }

        /// <summary>
        /// Reports the connecting step and builds a proxy through GetWebServiceProxy, which also
        /// fills licenseSettings. A new cookie container is attached so cookies set by the service
        /// go back on later calls through this proxy. The method then pings with application name,
        /// version and OS text. A SoapException whose message names PingWithSystemInfo but is not
        /// an authorization error falls back to a plain Ping; any other SoapException propagates.
        /// </summary>
        private localhost.SidekickService21Wse ConnectToWebService()
        {
            Sytavio.ClientDbUpdater.localhost.SidekickService21Wse proxy = null;

            //Report progress
            this.ReportProgress(
                this.procSize,
                this.totalSize,
                UpdateSteps.Connecting_web_service_2_8,
                "",
                null,
                this.updateSettings.Worker
            );

            //Getting the Web Service connection proxy
            proxy = this.GetWebServiceProxy();
            CookieContainer cookieContainer = new CookieContainer();
            proxy.CookieContainer = cookieContainer;
            try
            {
                proxy.PingWithSystemInfo(
                    updateSettings.ApplicationName, 
                    string.Format("Version {0}", updateSettings.ApplicationVersion), 
                    string.Format("Operating System: {0}", GetOSFriendlyName())
                );

            }
            catch (SoapException soapEx)
            {
                if (soapEx.Message.Contains("PingWithSystemInfo") && !soapEx.Message.Contains("Authorization error."))
                {
                    proxy.Ping();
                }
                else
                {
                    throw soapEx;
                }
            }

            return proxy;
        }

        /// <summary>
        /// Opens the connection and starts the single local transaction. Every command run on this
        /// connection afterwards must have its Transaction set to the returned object, because
        /// SqlClient rejects commands without it while a local transaction is pending.
        /// </summary>
        private SqlTransaction OpenAndStartLocalDBTransaction(SqlConnection cn)
        {
            cn.Open();
            SqlTransaction tr = cn.BeginTransaction();
            return tr;
        }

        /// <summary>
        /// Removes the run's temporary files from the support folder through TemporaryFileDeleter,
        /// which logs according to BLog.
        /// </summary>
        private void DeleteTemporaryFiles()
        {
            TemporaryFileDeleter updDelTemporaryFiles = new TemporaryFileDeleter(updateSettings.ApplicationName,
                updateSettings.BLog,                                       // flag di abilitazione log
                updateSettings.Ex_Program_supportFilesFolder);             // cartella di logging
            updDelTemporaryFiles.DeleteTemporaryFiles();
        }

        /// <summary>
        /// Queries WMI for the operating system caption and code page and uses only the first
        /// result. CodeSet falls back to 1252 when it cannot be converted. Encoding and decoding
        /// the caption with that code page replaces characters the page cannot represent. The
        /// result is the caption, a space, the service pack and a trailing space, or an empty
        /// string when WMI returns no instance.
        /// </summary>
        private string GetOSFriendlyName()
        {
            string result = string.Empty;
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Caption, CodeSet FROM Win32_OperatingSystem");
            foreach (ManagementObject os in searcher.Get())
            {
                string osName = os["Caption"] != null ? os["Caption"].ToString() : string.Empty;

                int codeSetId = 1252;
                try
                {
                    codeSetId = Convert.ToInt32(os["CodeSet"]);
                }
                catch
                {
                    codeSetId = 1252;
                }

                Encoding currEnc = Encoding.GetEncoding(codeSetId);
                byte[] inBuf = currEnc.GetBytes(osName);
                osName = currEnc.GetString(inBuf);

                string osServicePack = getOSServicePack();
                result = string.Format("{0} {1} ", osName, osServicePack);
                break;
            }
            return result;
        }

        /// <summary>
        /// Returns the service pack text, or an empty string when it is null, empty or a single
        /// space.
        /// </summary>
        private string getOSServicePack()
        {
            string result = Environment.OSVersion.ServicePack;
            if (result != null && result.ToString() != string.Empty && result.ToString() != " ")
                return result.ToString();
            return string.Empty;
        }

        /// <summary>
        /// Applies server changes since Ex_ApplicationSettings_LastUpdateDate to the local tables
        /// in one transaction. It first deletes local rows the server reports, then has the server
        /// build a change file per table, downloads and extracts those files, and merges them into
        /// the local tables. It returns true on completion and on cancellation, and false on
        /// failure with the exception in ExceptionError. incrUpdateDate changes only when
        /// FinalizeIncrementalUpdate returns.
        /// </summary>
        public bool ExecuteIncrementalUpdate(out Exception ExceptionError, ref DateTime incrUpdateDate)
        {
            //Initialize outcomes
            bool boolOutcome = false;
            string UpdateError = "";
            ExceptionError = null;

            string strZipGuid = string.Empty;
            DateTime startUpdate = DateTime.Now;

            //Initializing the progress bar
            this.totalSize = 0;
            this.procSize = 0;

            //Creates local variables
            string localFolder = updateSettings.Ex_Program_supportFilesFolder;
            UpdateLogFile swLog = new UpdateLogFile();
            swLog.Enabled = updateSettings.BLog;
            swLog.LogFolder = localFolder;
            swLog.BaseName = string.Format("{0}_", updateSettings.ApplicationName);
            LocalDBConnection localConn = GetLocalConnection();
            SqlConnection connection = localConn.Connection;
            SqlTransaction trasaction = null;

            //Log
            swLog.WriteLine("------------------------------------------------------------------------------------------");
            swLog.WriteLine(DateTime.Now.ToString() + " - START INCREMENTAL UPDATE");

            try
            {
                //Opening db connection and starting the transaction
                this.ReportProgress(
                    this.procSize,
                    this.totalSize,
                    UpdateSteps.Opening_local_database_1_10,
                    "",
                    null,
                    
                    this.updateSettings.Worker
                );

                // All reads and writes below run in this transaction, including the adapter
                // commands built for each table.
                trasaction = OpenAndStartLocalDBTransaction(connection);

                //Log
                swLog.WriteLine(DateTime.Now.ToString() + " - Local connection opened");

                //Exit loop checking
                if (this.updateSettings.Worker.CancellationPending)
                {
                    updateSettings.Event_arguments.Cancel = true;
                    return true;
                }


                //Connecting to the Web Service
                this.ReportProgress(
                    this.procSize,
                    this.totalSize,
                    UpdateSteps.Connecting_web_service_2_10,
                    "",
                    null,
                    this.updateSettings.Worker
                );

                swLog.WriteLine("WEB SERVICE URL: " + updateSettings.Ws_url);
                swLog.WriteLine("USER: " + updateSettings.Ws_user);
                proxy = this.ConnectToWebService();
                if (updateSettings.BLog)
                {
                    swLog.WriteLine(DateTime.Now.ToString() + " - Web Service connection is OK");
                }

                //Exit loop checking
                if (this.updateSettings.Worker.CancellationPending)
                {
                    updateSettings.Event_arguments.Cancel = true;
                    return true;
                }

                //Initializing the Incremental update session
                this.ReportProgress(
                    this.procSize,
                    this.totalSize,
                    UpdateSteps.Initializing_3_10,
                    "",
                    null,
                    this.updateSettings.Worker
                );

                //Initializing the Incremental update session
                strZipGuid = proxy.InitializeIncrementalUpdateEx(this.updateSettings.ApplicationName, updateSettings.Ex_ApplicationSettings_LastUpdateDate);

                // The session was opened with the last update date, and the server decides which
                // tables it lists. Each entry gives the server and local names, key columns,
                // column mappings, size and row count.
                Sytavio.ClientDbUpdater.localhost.SidekickTable[] incrUpdateTableList = proxy.GetIncrementalUpdateTableList(strZipGuid);

                //Checking the size of the files
                long totalServerTableSize = 0;
                long totalServerTableRows = 0;
                foreach (Sytavio.ClientDbUpdater.localhost.SidekickTable myTable in incrUpdateTableList)
                {
                    totalServerTableSize += myTable.TableSize;
                    totalServerTableRows += myTable.TableRows;
                }
                // A zero total size or an empty list ends the run as a failure through the catch,
                // which aborts the server session.
                if ((totalServerTableSize == 0) || (incrUpdateTableList.Length == 0))
                {
                    if (updateSettings.BLog)
                    {
                        swLog.WriteLine(DateTime.Now.ToString() + " - No data to download");
                    }
                    throw new ClientDbUpdaterException(FileTransferFailure.No_data_to_download);
                }
                if (updateSettings.BLog)
                {
                    swLog.WriteLine(DateTime.Now.ToString() + " - Total table size: " + totalServerTableSize.ToString() + " bytes");
                }

                //Exit loop checking
                if (this.updateSettings.Worker.CancellationPending)
                {
                    updateSettings.Event_arguments.Cancel = true;
                    return true;
                }

                // One FastZip instance serves both zip creation and extraction for all tables, and
                // its progress events also add to procSize.
                FastZipEvents events = new FastZipEvents();
                events.Progress = new ICSharpCode.SharpZipLib.Core.ProgressHandler(this.FastZipEvents_UpdateProgress);
                ICSharpCode.SharpZipLib.Zip.FastZip zip = new FastZip(events);

                if (!this.updateSettings.Ex_Program_commandLineOptions_WebLoadTestMode)
                {
                    //Deleting In-Use local records
                    this.procSize = 0;
                    // Each table advances procSize by its row count twice: once after its key file
                    // is zipped and once after its deletions. For tables A with 100 rows and B
                    // with 50, the total is 300; B is processed first, leaving 100, and A brings
                    // it to 300.
                    this.totalSize = totalServerTableRows * 2;

                    // Tables are processed from the last list entry back to the first.
                    for (int i = incrUpdateTableList.Length - 1; i >= 0; i--)
                    {
                        Sytavio.ClientDbUpdater.localhost.SidekickTable table = incrUpdateTableList[i];

                        this.ReportProgress(
                            this.procSize,
                            this.totalSize,
                            UpdateSteps.Syncroning_4_10,
                            table.TableName,
                            null,
                            this.updateSettings.Worker
                        );

                        SqlCommand localCmd = new SqlCommand();
                        localCmd.Connection = connection;
                        localCmd.Transaction = trasaction;
                        localCmd.CommandType = CommandType.Text;
                        // Reads only the key columns of the local table, so the server can compare
                        // them with its own keys.
                        localCmd.CommandText = "SELECT " + table.MappedTableKeys + " FROM " + table.MappedTableName;
                        SqlDataAdapter localAdapter = new SqlDataAdapter(localCmd);
                        SqlCommandBuilder localCmdBuilder = new SqlCommandBuilder(localAdapter);
                        DataSet localSet = new DataSet();
                        // FillSchema copies the primary key, which Rows.Find further down needs to
                        // locate local rows for deletion.
                        localAdapter.FillSchema(localSet, SchemaType.Source, table.MappedTableName);
                        localAdapter.Fill(localSet, table.MappedTableName);

                        //usage when the table key columns are linked to columns with different name in the file 
                        foreach (DataColumn dc in localSet.Tables[table.MappedTableName].Columns)
                        {
                            // Key columns whose local name has a mapping are renamed to the
                            // server's column name, and then the table to the server table name,
                            // so the XML sent to the server uses server naming.
                            Sytavio.ClientDbUpdater.localhost.SidekickTableColumnMapping mcm =
                                Array.Find<Sytavio.ClientDbUpdater.localhost.SidekickTableColumnMapping>(
                                    table.ColumnMappingList,
                                    s => (s.MappedColumnName == dc.ColumnName)
                                );

                            if (mcm != null)
                            {
                                dc.ColumnName = mcm.ColumnName;
                            }
                        }
                        localSet.Tables[table.MappedTableName].TableName = table.TableName;

                        string localPath = Path.Combine(localFolder, table.TableName + "_keys.xml");
                        // The keys are written as XML and only that file is zipped, because the
                        // last argument of CreateZip is a file filter. The zip bytes go to the
                        // server with the session id.
                        localSet.WriteXml(localPath);

                        string zipName = table.TableName + "_keys.zip";
                        string zipPath = Path.Combine(localFolder, zipName);
                        zip.CreateZip(zipPath, localFolder, false, table.TableName + "_keys.xml");

                        byte[] myZipData = File.ReadAllBytes(zipPath);

                        this.procSize += table.TableRows;
                        this.ReportProgress(
                            this.procSize,
                            this.totalSize,
                            UpdateSteps.Syncroning_4_10,
                            table.TableName,
                            null,
                            this.updateSettings.Worker
                        );

                        // The reply is a zip whose XML lists the rows to remove locally.
                        byte[] deletedStream = proxy.GetDeletedRecords(table.TableName, table.TableKeys, myZipData, strZipGuid);

                        localPath = Path.Combine(localFolder, table.TableName + "_del.xml");
                        zipPath = Path.Combine(localFolder, table.TableName + "_del.zip");

                        // The reply is saved and extracted into the support folder; the extracted
                        // XML is then read from TableName_del.xml, the path held in localPath.
                        File.WriteAllBytes(zipPath, deletedStream);

                        //Unzipping in-Use Records Files
                        zip.ExtractZip(zipPath, localFolder, null);

                        DataSet dataSet = new DataSet();
                        // This mapping has two uses. FillSchema with SchemaType.Mapped builds
                        // dataSet with server table and column names, so the server's XML loads
                        // into it. The later Update on localSet, whose table and key columns now
                        // carry server names, resolves them back to the local names.
                        DataTableMapping mapping = localAdapter.TableMappings.Add(table.MappedTableName, table.TableName);
                        foreach (Sytavio.ClientDbUpdater.localhost.SidekickTableColumnMapping myCol in table.ColumnMappingList)
                        {
                            mapping.ColumnMappings.Add(myCol.MappedColumnName, myCol.ColumnName);
                        }
                        localAdapter.AcceptChangesDuringFill = false;
                        localAdapter.FillSchema(dataSet, SchemaType.Mapped, table.MappedTableName);
                        dataSet.ReadXml(localPath);

                        foreach (DataColumn dc in dataSet.Tables[table.TableName].Columns)
                        {
                            // After loading, columns are renamed back to local names and the table
                            // to the local table name.
                            Sytavio.ClientDbUpdater.localhost.SidekickTableColumnMapping mcm =
                                Array.Find<Sytavio.ClientDbUpdater.localhost.SidekickTableColumnMapping>(
                                    table.ColumnMappingList,
                                    s => (s.ColumnName == dc.ColumnName)
                                );

                            if (mcm != null)
                            {
                                dc.ColumnName = mcm.MappedColumnName;
                            }
                        }
                        dataSet.Tables[table.TableName].TableName = table.MappedTableName;


                        // Delete records is performed deleting on each local table all rows of the table of ids in the delete list,
                        // and deleting from the list all the rows deleted within the server.
                        // In case of a full data file, afterwards it is merged with the local table, 
                        // then the schema of the resulting table and insert or update queries are retrieved and executed. 

                        // Deleting logs if the DataSet is not empty
                        object[] find_args = new object[localSet.Tables[0].PrimaryKey.Length];
                        // Key values are taken by position: the first columns of each returned row
                        // fill the key array in localSet's primary-key order. Rows absent locally
                        // are skipped. Found rows are marked deleted and removed by one adapter
                        // Update.
                        if (dataSet.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in dataSet.Tables[0].Rows)
                            {
                                for (int k = 0; k < find_args.Length; k++)
                                {
                                    find_args[k] = row[k];
                                }

                                DataRow localRow = localSet.Tables[0].Rows.Find(find_args);

                                if (localRow != null)
                                {
                                    localRow.Delete();
                                }
                            }

                            try
                            {
                                // The command builder attached to localAdapter generates the
                                // DELETE statements. A SqlException here is logged and the loop
                                // goes on to the next table with the transaction still open.
                                localAdapter.Update(localSet, table.MappedTableName);
                            }
                            catch(SqlException edelRecordsLocal)
                            {
                                swLog.WriteLine(DateTime.Now.ToString() + " - Temporary constraint violation error while trying deleting records from table: " + table.TableName + " - SQL Exception Message: " + edelRecordsLocal.Message);
                            }
                           
                        }

                        //Freeing in-memory data
                        localSet.Dispose();
                        // This is the second row-count step for this table, completing its two
                        // shares of the doubled total.
                        this.procSize += table.TableRows;

                        //Exit loop checking
                        if (this.updateSettings.Worker.CancellationPending)
                        {
                            updateSettings.Event_arguments.Cancel = true;
                            return true;
                        }
                    }

                    this.ReportProgress(
                        this.procSize,
                        this.totalSize,
                        UpdateSteps.None,
                        "",
                        null,
                        this.updateSettings.Worker
                    );
                }

                //Generating server-side files
                this.procSize = 0;
                // Server file generation progress is measured in TableSize bytes, one increment
                // per table once CreateIncrementalUpdateFile returns.
                this.totalSize = totalServerTableSize;

                foreach (Sytavio.ClientDbUpdater.localhost.SidekickTable table in incrUpdateTableList)
                {

                    if (updateSettings.BLog)
                    {
                        swLog.WriteLine(DateTime.Now.ToString() + " - Generating server-side files" + table.TableName + " - Size: " + table.TableSize.ToString(CultureInfo.InvariantCulture));
                    }
                    this.ReportProgress(
                        this.procSize,
                        this.totalSize,
                        UpdateSteps.Generating_server_file_5_10,
                        table.TableName,
                        null,
                        this.updateSettings.Worker
                    );

                    // The server builds this table's change file inside the session; nothing comes
                    // back to the client from this call.
                    proxy.CreateIncrementalUpdateFile(table.TableName, strZipGuid);

                    this.procSize += table.TableSize;

                    //Exit loop checking
                    if (this.updateSettings.Worker.CancellationPending)
                    {
                        updateSettings.Event_arguments.Cancel = true;
                        return true;
                    }
                }

                this.ReportProgress(
                    this.procSize,
                    this.totalSize,
                    UpdateSteps.None,
                    "",
                    null,
                    this.updateSettings.Worker
                );
                //Retrieving incremental update files details            
                this.procSize = 0;
                this.ReportProgress(
                    this.procSize,
                    this.totalSize,
                    UpdateSteps.Retrieving_info_6_10,
                    "",
                    null,
                    this.updateSettings.Worker
                );

                // The file list is read only after every table's file exists on the server. Each
                // entry gives the zip name and size, the extracted XML name and size, and its
                // table.
                Sytavio.ClientDbUpdater.localhost.IncrementalUpdateZipFile[] incrUpdateZipFileList = proxy.GetIncrementalUpdateFileList(strZipGuid);

                // Definisco il tot size
                long totalDownloadSize = 0;
                long totalImportSize = 0;

                // totalDownloadSize drives the download bar, and totalImportSize drives the
                // extract bar.
                foreach (Sytavio.ClientDbUpdater.localhost.IncrementalUpdateZipFile myZipFile in incrUpdateZipFileList)
                {
                    totalDownloadSize += myZipFile.FileSize;
                    totalImportSize += myZipFile.XmlFileSize;
                }

                // No bytes to download ends the run as a failure, even after the deletion phase;
                // the catch rolls those deletions back.
                if (totalDownloadSize == 0)
                {
                    if (updateSettings.BLog)
                    {
                        swLog.WriteLine(DateTime.Now.ToString() + " - No data to download");
                    }
                    throw new ClientDbUpdaterException(FileTransferFailure.No_data_to_download);
                }

                //Log
                swLog.WriteLine(DateTime.Now.ToString() + " - Total download size: " + (totalDownloadSize / 1024f / 1024f).ToString() + " MB");
                swLog.WriteLine(DateTime.Now.ToString() + " - Total import size: " + (totalImportSize / 1024f / 1024f).ToString() + " MB");

                //Exit loop checking
                if (this.updateSettings.Worker.CancellationPending)
                {
                    updateSettings.Event_arguments.Cancel = true;
                    return true;
                }

                //Downloading Zip Files            
                this.procSize = 0;
                this.totalSize = totalDownloadSize;

                if (updateSettings.BLog)
                {
                    //Log
                    swLog.WriteLine(DateTime.Now.ToString() + " - Start Download");
                }

                // Unlike in the full update, downloads here are always chunked, and the transfer
                // is marked as an incremental download.
                FileTransfer fileTransfer = new FileTransfer(proxy, fileTransferSettings);
                fileTransfer.UserGUID = strZipGuid;
                fileTransfer.Update_Type = FileTransfer.Type.INCREMENTAL_DOWNLOAD;
                fileTransfer.LocalSaveFolder = localFolder;
                fileTransfer.ReportProgress += new FileTransfer.ReportProgressEventHandler(this.FT_ReportProgress);

                foreach (Sytavio.ClientDbUpdater.localhost.IncrementalUpdateZipFile myZipFile in incrUpdateZipFileList)
                {
                    string zipName = myZipFile.FileName;
                    long zipSize = myZipFile.FileSize;

                    if (updateSettings.BLog)
                    {
                        swLog.WriteLine(DateTime.Now.ToString() + " - Downloading Zip File: " + zipName + " - Size: " + zipSize.ToString(CultureInfo.InvariantCulture));
                    }
                    this.ReportProgress(
                        this.procSize,
                        this.totalSize,
                        UpdateSteps.Downloading_7_10,
                        "",
                        null,
                        this.updateSettings.Worker
                    );

                    fileTransfer.RemoteFileName = zipName;


                    long lastChunkZipSize = fileTransfer.DownloadWithChunk(this.updateSettings.Worker, this.updateSettings.Event_arguments);

                    if (updateSettings.BLog)
                    {
                        //Log
                        swLog.WriteLine(DateTime.Now.ToString() + " - Downloaded Zip File: " + zipName + " - Last Chunk Size: " + lastChunkZipSize.ToString(CultureInfo.InvariantCulture));
                    }

                    //Exit loop checking
                    if (this.updateSettings.Worker.CancellationPending)
                    {
                        updateSettings.Event_arguments.Cancel = true;
                        return true;
                    }
                }
                if (updateSettings.BLog)
                {
                    //Log
                    swLog.WriteLine(DateTime.Now.ToString() + " - End Download");
                }
                if (!this.updateSettings.Ex_Program_commandLineOptions_WebLoadTestMode)
                {
                    //Unzipping Zip Files
                    this.procSize = 0;
                    this.totalSize = totalImportSize;

                    if (updateSettings.BLog)
                    {
                        //Log
                        swLog.WriteLine(DateTime.Now.ToString() + " - Start Extract");
                    }
                    foreach (Sytavio.ClientDbUpdater.localhost.IncrementalUpdateZipFile myZipFile in incrUpdateZipFileList)
                    {
                        string zipName = myZipFile.FileName;
                        long zipSize = myZipFile.FileSize;
                        string zipPath = Path.Combine(localFolder, zipName);

                        if (updateSettings.BLog)
                        {
                            swLog.WriteLine(DateTime.Now.ToString() + " - Unzipping file: " + zipName + " - Size: " + zipSize.ToString(CultureInfo.InvariantCulture));
                        }
                        this.ReportProgress(
                            this.procSize,
                            this.totalSize,
                            UpdateSteps.Unzipping_8_10,
                            zipName,
                            null,
                            this.updateSettings.Worker
                        );

                        // Each zip is extracted into the support folder, where the import loop
                        // finds its XML by XmlFileName.
                        zip.ExtractZip(zipPath, localFolder, null);

                        //Exit loop checking
                        if (this.updateSettings.Worker.CancellationPending)
                        {
                            updateSettings.Event_arguments.Cancel = true;
                            return true;
                        }
                    }
                    if (updateSettings.BLog)
                    {
                        swLog.WriteLine(DateTime.Now.ToString() + " - End Extract");
                    }
                    //Importing files into db
                    this.procSize = 0;
                    // Each table's TableSize is counted twice during import, once after loading
                    // the local table and once after writing, against twice the server size total.
                    this.totalSize = totalServerTableSize * 2;
                    if (updateSettings.BLog)
                    {
                        swLog.WriteLine(DateTime.Now.ToString() + " - Start Import");
                    }
                    foreach (Sytavio.ClientDbUpdater.localhost.IncrementalUpdateZipFile myZipFile in incrUpdateZipFileList)
                    {
                        // Same lookup as in the full update: a zip whose table name has no entry
                        // leaves table null, and the run fails and rolls back.
                        Sytavio.ClientDbUpdater.localhost.SidekickTable table =
                            Array.Find<Sytavio.ClientDbUpdater.localhost.SidekickTable>(incrUpdateTableList, s => (s.TableName == myZipFile.TableName));
                        if (updateSettings.BLog)
                        {
                            swLog.WriteLine(DateTime.Now.ToString() + " - Importing table: " + table.TableName);
                        }
                        string xmlName = myZipFile.XmlFileName;
                        string xmlPath = Path.Combine(localFolder, xmlName);
                        this.ReportProgress(
                            this.procSize,
                            this.totalSize,
                            UpdateSteps.Importing_9_10,
                            table.TableName,
                            null,
                            this.updateSettings.Worker
                        );

                        // serverAdapter only supplies mappings and schema. FillSchema with
                        // SchemaType.Mapped gives serverSet the local table's columns and key
                        // under server names, so the server's XML reads into typed columns.
                        SqlCommand reduxCmd = new SqlCommand();
                        reduxCmd.Connection = connection;
                        reduxCmd.Transaction = trasaction;
                        reduxCmd.CommandType = CommandType.Text;
                        reduxCmd.CommandText = "SELECT * FROM " + table.MappedTableName;
                        SqlDataAdapter serverAdapter = new SqlDataAdapter(reduxCmd);
                        DataTableMapping mapping = serverAdapter.TableMappings.Add(table.MappedTableName, table.TableName);
                        foreach (Sytavio.ClientDbUpdater.localhost.SidekickTableColumnMapping myCol in table.ColumnMappingList)
                        {
                            mapping.ColumnMappings.Add(myCol.MappedColumnName, myCol.ColumnName);
                        }
                        serverAdapter.AcceptChangesDuringFill = false;
                        DataSet serverSet = new DataSet();
                        serverAdapter.FillSchema(serverSet, SchemaType.Mapped, table.MappedTableName);
                        serverSet.ReadXml(Path.Combine(localFolder, xmlName));

                        foreach (DataColumn dc in serverSet.Tables[table.TableName].Columns)
                        {
                            // After the load, columns are renamed back to local names and the
                            // table to the local table name, so Merge can line them up with
                            // localSet.
                            Sytavio.ClientDbUpdater.localhost.SidekickTableColumnMapping mcm =
                                Array.Find<Sytavio.ClientDbUpdater.localhost.SidekickTableColumnMapping>(
                                    table.ColumnMappingList,
                                    s => (s.ColumnName == dc.ColumnName)
                                );
                            if (mcm != null)
                            {
                                dc.ColumnName = mcm.MappedColumnName;
                            }
                        }
                        serverSet.Tables[table.TableName].TableName = table.MappedTableName;

                        SqlCommand localCmd = new SqlCommand();
                        localCmd.Connection = connection;
                        localCmd.Transaction = trasaction;
                        localCmd.CommandType = CommandType.Text;
                        localCmd.CommandText = "SELECT * FROM " + table.MappedTableName;
                        SqlDataAdapter localAdapter = new SqlDataAdapter(localCmd);
                        // INSERT and UPDATE commands are generated from SELECT * before the select
                        // text is replaced by BuildLightSqlWriteStatement. Writes therefore still
                        // cover every column, while the Fill below reads Text, NText, Image and
                        // Binary columns as empty constants.
                        SqlCommandBuilder localCmdBuilder = new SqlCommandBuilder(localAdapter);
                        string insert = localCmdBuilder.GetInsertCommand().CommandText;
                        string update = localCmdBuilder.GetUpdateCommand().CommandText;
                        localAdapter.InsertCommand = localCmdBuilder.GetInsertCommand();
                        localAdapter.UpdateCommand = localCmdBuilder.GetUpdateCommand();
                        localCmd.CommandText = this.BuildLightSqlWriteStatement(table.MappedTableName, connection, trasaction);
                        DataSet localSet = new DataSet();
                        // FillSchema supplies the primary key that Merge uses to match server rows
                        // with local rows.
                        localAdapter.FillSchema(localSet, SchemaType.Source, table.MappedTableName);
                        localAdapter.Fill(localSet, table.MappedTableName);

                        this.procSize += table.TableSize;
                        this.ReportProgress(
                            this.procSize,
                            this.totalSize,
                            UpdateSteps.Importing_9_10,
                            table.TableName,
                            null,
                            this.updateSettings.Worker
                        );

                        // With preserveChanges false, values from serverSet overwrite matching
                        // local rows and unmatched rows are added; columns missing locally are
                        // added to the schema. Update then writes the changed rows with the
                        // generated commands.
                        localSet.Merge(serverSet, false, MissingSchemaAction.Add);
                        localAdapter.Update(localSet, table.MappedTableName);

                        //Freeing in-memory data
                        serverSet.Dispose();
                        localSet.Dispose();
                        // A full collection runs after each table, releasing the two data sets
                        // before the next table is loaded.
                        GC.Collect();

                        this.procSize += table.TableSize;

                        //Exit loop checking
                        if (this.updateSettings.Worker.CancellationPending)
                        {
                            updateSettings.Event_arguments.Cancel = true;
                            return true;
                        }
                    }
                    if (updateSettings.BLog)
                    {
                        swLog.WriteLine(DateTime.Now.ToString() + " - End Import");
                    }

                    //Deleting not enabled records
                    this.procSize = 0;
                    this.totalSize = 0;
                    // As in the full update, ServiceData rows with Enabled = 0 are removed unless
                    // SDFDebug is on.
                    if (!updateSettings.Ex_ApplicationSettings_SDFDebug)
                    {
                        //Log
                        swLog.WriteLine(DateTime.Now.ToString() + " - Delete Beta Service Data");
                        this.ReportProgress(
                            this.procSize,
                            this.totalSize,
                            UpdateSteps.Completing_10_10,
                            "",
                            null,
                            this.updateSettings.Worker
                        );

                        SqlCommand deleteCmd = new SqlCommand();
                        deleteCmd.Connection = connection;
                        deleteCmd.Transaction = trasaction;
                        deleteCmd.CommandTimeout = (int)updateSettings.Db_command_timeout;
                        deleteCmd.CommandType = CommandType.Text;
                        deleteCmd.CommandText = @"DELETE FROM ServiceData WHERE ServiceData.Enabled = 0";
                        deleteCmd.ExecuteNonQuery();
                        //Log
                        swLog.WriteLine(DateTime.Now.ToString() + " - End Delete Beta Service Data");
                    }
                    System.Threading.Thread.Sleep(200);
                }
                this.ReportProgress(
                    this.procSize,
                    this.totalSize,
                    UpdateSteps.None,
                    "",
                    null,
                    this.updateSettings.Worker
                );

                //Commit the transaction
                if (trasaction != null)
                    trasaction.Commit();

                //End Update
                incrUpdateDate = proxy.FinalizeIncrementalUpdate(strZipGuid);

                //Verify the elavated time
                DateTime endUpdate = DateTime.Now;
                TimeSpan elapsedTime = endUpdate.Subtract(startUpdate);

                //Log
                swLog.WriteLine(DateTime.Now.ToString() + " - Elapsed time (sec): " + elapsedTime.TotalSeconds.ToString(CultureInfo.InvariantCulture));

                // Set only after the commit and FinalizeIncrementalUpdate. The finally uses this
                // flag to decide on the log upload.
                boolOutcome = true;

            }
            catch (Exception e)
            {
                //Aborting update session
                if (!string.IsNullOrEmpty(strZipGuid))
                    proxy.ReportAbortIncrementalUpdate(strZipGuid);

                // The failed session's proxy is dropped so that no later call reuses it.
                proxy = null;

                //Rollback
                if (trasaction != null)
                {
                    try { trasaction.Rollback(); }
                    catch (Exception ) { }
                }

                ExceptionError = e;
                // The log text here carries only the failure heading; the exception itself reaches
                // the caller through ExceptionError.
                UpdateError = "INCREMENTAL UPDATE PROCEDURE FAILED." + Environment.NewLine;

                //Log
                swLog.WriteLine(DateTime.Now.ToString() + " - INCREMENTAL UPDATE PROCEDURE FAILED: " + UpdateError);

                boolOutcome = false;
            }
            finally
            {
                // Only a run that reached the end of the try gets here. If Event_arguments.Cancel
                // is set by then, a rolling-back step is reported and a rollback is tried;
                // otherwise success is logged.
                if (boolOutcome)
                {
                    if (updateSettings.Event_arguments.Cancel)
                    {
                        this.ReportProgress(0, this.totalSize, UpdateSteps.Rolling_back, "", null, this.updateSettings.Worker);
                        swLog.WriteLine(DateTime.Now.ToString() + " - UPDATE PROCEDURE CANCELLED BY USER");
                        if (trasaction != null)
                        {
                            try
                            {
                                trasaction.Rollback();
                            }
                            catch (Exception ) { }
                        }
                    }
                    else
                    {
                        swLog.WriteLine(DateTime.Now.ToString() + " - UPDATE PROCEDURE COMPLETED SUCCESSFULLY");
                    }
                }

                //Check the Connection state
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
                // After a successful run, logs are uploaded once and the upload's error and date
                // are discarded, so an upload failure does not change the result. Temporary files
                // of this method are removed only by ExecuteUploadLog's own finally.
                if (boolOutcome)
                {
                    Exception executeUploadLogEx = new Exception();
                    DateTime dateRecived = DateTime.MinValue;
                    ExecuteUploadLog(out executeUploadLogEx, out dateRecived);
                }
            }//END finally

            return boolOutcome;
        }



        /// <summary>
        /// Refreshes local rows for a list of PNC codes taken from Event_arguments.Argument. After
        /// the codes are validated, the same delete, generate, download, extract and merge phases
        /// as in the incremental update run against a PNC session. It returns true on completion or
        /// cancellation and false on failure. updateDate stays DateTime.MinValue on every path.
        /// </summary>
        public bool ExecutePncUpdate(out Exception ExceptionError, out DateTime updateDate)
        {
            updateDate = DateTime.MinValue;

            //Initialize outcomes
            bool boolOutcome = false;
            string UpdateError = "";
            ExceptionError = null;

            string strZipGuid = string.Empty;
            DateTime startUpdate = DateTime.Now;

            //Initializing the progress bar
            this.totalSize = 0;
            this.procSize = 0;

            //Check the PNC List format
            //Get the configurable list of pnc
            ListDictionary args = (ListDictionary)updateSettings.Event_arguments.Argument;
            // The argument must be a ListDictionary. Its pncList entry is converted to a string,
            // so a missing entry gives an empty list.
            string pnc_list = Convert.ToString(args["pncList"]);

            //Check for character possibily used to separate the pncs but not supported
            pnc_list = pnc_list.Replace(';', ',');
            pnc_list = pnc_list.Replace('-', ',');
            pnc_list = pnc_list.Replace('/', ',');

            //Split the pncs
            string[] pncs = pnc_list.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            //Check the format
            //pnc must be always composed by 9 digits
            string mypncs = "";
            foreach (string tmp in pncs)
            {
                // Each code is trimmed and must be exactly nine characters long; a blank entry
                // between separators trims to length zero and fails. This check runs before the
                // try, so an invalid list throws ClientDbUpdaterException to the caller with no
                // connection opened.
                string pnc = tmp.Trim();
                if (pnc.Length != 9)
                    throw new ClientDbUpdaterException(FileTransferFailure.invalid_pnc_list);

                mypncs += pnc + ",";
            }
            // Rebuilds the list as trimmed codes joined by commas. An empty input gives an empty
            // string, which is sent to the server unchanged.
            mypncs = mypncs.TrimEnd(',');


            //Creates local variables
            string localFolder = updateSettings.Ex_Program_supportFilesFolder;
            UpdateLogFile swLog = new UpdateLogFile();
            swLog.Enabled = updateSettings.BLog;
            swLog.LogFolder = localFolder;
            swLog.BaseName = string.Format("{0}_", updateSettings.ApplicationName);
            LocalDBConnection localConn = GetLocalConnection();
            SqlConnection connection = localConn.Connection;
            SqlTransaction trasaction = null;

            //Log
            swLog.WriteLine("------------------------------------------------------------------------------------------");
            swLog.WriteLine(DateTime.Now.ToString() + " - START PNC UPDATE");
             
            try
            {
                //Opening db connection and starting the transaction
                this.ReportProgress(
                    this.procSize,
                    this.totalSize,
                    UpdateSteps.Opening_local_database_1_10,
                    "",
                    null,
                    
                    this.updateSettings.Worker
                );

                trasaction = OpenAndStartLocalDBTransaction(connection);

                //Log
                swLog.WriteLine(DateTime.Now.ToString() + " - Local connection opened");

                //Exit loop checking
                if (this.updateSettings.Worker.CancellationPending)
                {
                    updateSettings.Event_arguments.Cancel = true;
                    return true;
                }

                //Connecting to the Web Service
                this.ReportProgress(
                    this.procSize,
                    this.totalSize,
                    UpdateSteps.Connecting_web_service_2_10,
                    "",
                    null,
                    this.updateSettings.Worker
                );

                swLog.WriteLine("WEB SERVICE URL: " + updateSettings.Ws_url);
                swLog.WriteLine("USER: " + updateSettings.Ws_user);
                proxy = this.ConnectToWebService();
                if (updateSettings.BLog)
                {
                    swLog.WriteLine(DateTime.Now.ToString() + " - Web Service connection is OK");
                }

                //Exit loop checking
                if (this.updateSettings.Worker.CancellationPending)
                {
                    updateSettings.Event_arguments.Cancel = true;
                    return true;
                }

                //Initializing the PNC update session
                this.ReportProgress(
                    this.procSize,
                    this.totalSize,
                    UpdateSteps.Initializing_3_10,
                    "",
                    null,
                    this.updateSettings.Worker
                );

                //Initializing the PNC session
                strZipGuid = proxy.InitializePNCUpdateEx(this.updateSettings.ApplicationName, mypncs);
                // The PNC session decides which tables are listed, in the same form as the
                // incremental table list.
                Sytavio.ClientDbUpdater.localhost.SidekickTable[] pncUpdateTableList = proxy.GetPNCUpdateTableList(strZipGuid);

                //Checking the size of the files
                long totalServerTableSize = 0;
                long totalServerTableRows = 0;
                foreach (Sytavio.ClientDbUpdater.localhost.SidekickTable myTable in pncUpdateTableList)
                {
                    totalServerTableSize += myTable.TableSize;
                    totalServerTableRows += myTable.TableRows;
                }

                // Unlike the incremental update, only a zero total size stops the run at this
                // point; an empty list also gives zero.
                if (totalServerTableSize == 0)
                {
                    if (updateSettings.BLog)
                    {
                        swLog.WriteLine(DateTime.Now.ToString() + " - No data to download");
                    }
                    throw new ClientDbUpdaterException(FileTransferFailure.No_data_to_download);
                }
                if (updateSettings.BLog)
                {
                    swLog.WriteLine(DateTime.Now.ToString() + " - Total table size: " + totalServerTableSize.ToString() + " bytes");
                }

                //Exit loop checking
                if (this.updateSettings.Worker.CancellationPending)
                {
                    updateSettings.Event_arguments.Cancel = true;
                    return true;
                }

                FastZipEvents events = new FastZipEvents();
                events.Progress = new ICSharpCode.SharpZipLib.Core.ProgressHandler(this.FastZipEvents_UpdateProgress);
                ICSharpCode.SharpZipLib.Zip.FastZip zip = new FastZip(events);

                if (!this.updateSettings.Ex_Program_commandLineOptions_WebLoadTestMode)
                { 
                    //Deleting In-Use local records
                    this.procSize = 0;
                    // Each table adds its row count twice, as in the incremental deletion phase,
                    // so the total is twice the summed rows.
                    this.totalSize = totalServerTableRows * 2;

                    for (int i = pncUpdateTableList.Length - 1; i >= 0; i--)
                    {
                        Sytavio.ClientDbUpdater.localhost.SidekickTable table = pncUpdateTableList[i];

                        this.ReportProgress(
                            this.procSize,
                            this.totalSize,
                            UpdateSteps.Syncroning_4_10,
                            table.TableName,
                            null,
                            this.updateSettings.Worker
                        );

                        SqlCommand localCmd = new SqlCommand();
                        localCmd.Connection = connection;
                        localCmd.Transaction = trasaction;
                        localCmd.CommandType = CommandType.Text;
                        // Reads only the local key columns for comparison with the server's keys;
                        // FillSchema below supplies the primary key used by Rows.Find.
                        localCmd.CommandText = "SELECT " + table.MappedTableKeys + " FROM " + table.MappedTableName;
                        SqlDataAdapter localAdapter = new SqlDataAdapter(localCmd);
                        SqlCommandBuilder localCmdBuilder = new SqlCommandBuilder(localAdapter);
                        DataSet localSet = new DataSet();
                        localAdapter.FillSchema(localSet, SchemaType.Source, table.MappedTableName);
                        localAdapter.Fill(localSet, table.MappedTableName);

                        //usage when the table key columns are linked to columns with different name in the file 
                        foreach (DataColumn dc in localSet.Tables[table.MappedTableName].Columns)
                        {
                            Sytavio.ClientDbUpdater.localhost.SidekickTableColumnMapping mcm =
                                Array.Find<Sytavio.ClientDbUpdater.localhost.SidekickTableColumnMapping>(
                                    table.ColumnMappingList,
                                    s => (s.MappedColumnName == dc.ColumnName)
                                );

                            if (mcm != null)
                            {
                                dc.ColumnName = mcm.ColumnName;
                            }
                        }
                        localSet.Tables[table.MappedTableName].TableName = table.TableName;

                        string localPath = Path.Combine(localFolder, table.TableName + "_keys.xml");
                        localSet.WriteXml(localPath);

                        string zipName = table.TableName + "_keys.zip";
                        string zipPath = Path.Combine(localFolder, zipName);

                        zip.CreateZip(zipPath, localFolder, false, table.TableName + "_keys.xml");

                        byte[] myZipData = File.ReadAllBytes(zipPath);

                        this.procSize += table.TableRows;
                        this.ReportProgress(
                            this.procSize,
                            this.totalSize,
                            UpdateSteps.Syncroning_4_10,
                            table.TableName,
                            null,
                            this.updateSettings.Worker
                        );

                        // The reply lists rows to remove locally for this PNC session.
                        byte[] deletedStream = proxy.GetDeletedRecords(table.TableName, table.TableKeys, myZipData, strZipGuid);

                        localPath = Path.Combine(localFolder, table.TableName + "_del.xml");
                        zipPath = Path.Combine(localFolder, table.TableName + "_del.zip");

                        File.WriteAllBytes(zipPath, deletedStream);

                        //Unzipping in-Use Records Files
                        zip.ExtractZip(zipPath, localFolder, null);


                        DataSet dataSet = new DataSet();
                        // The mapping both shapes dataSet with server names for the XML load and
                        // lets the later Update on localSet map its renamed table and key columns
                        // back to local names.
                        DataTableMapping mapping = localAdapter.TableMappings.Add(table.MappedTableName, table.TableName);
                        foreach (Sytavio.ClientDbUpdater.localhost.SidekickTableColumnMapping myCol in table.ColumnMappingList)
                        {
                            mapping.ColumnMappings.Add(myCol.MappedColumnName, myCol.ColumnName);
                        }
                        localAdapter.AcceptChangesDuringFill = false;
                        localAdapter.FillSchema(dataSet, SchemaType.Mapped, table.MappedTableName);
                        dataSet.ReadXml(localPath);

                        foreach (DataColumn dc in dataSet.Tables[table.TableName].Columns)
                        {
                            Sytavio.ClientDbUpdater.localhost.SidekickTableColumnMapping mcm =
                                Array.Find<Sytavio.ClientDbUpdater.localhost.SidekickTableColumnMapping>(
                                    table.ColumnMappingList,
                                    s => (s.ColumnName == dc.ColumnName)
                                );

                            if (mcm != null)
                            {
                                dc.ColumnName = mcm.MappedColumnName;
                            }
                        }
                        dataSet.Tables[table.TableName].TableName = table.MappedTableName;


                        // Delete records is performed deleting on each local table all rows of the table of ids in the delete list,
                        // and deleting from the list all the rows deleted within the server.
                        // In case of a full data file, afterwards it is merged with the local table, 
                        // then the schema of the resulting table and insert or update queries are retrieved and executed. 

                        // Deleting logs if the DataSet is not empty
                        object[] find_args = new object[localSet.Tables[0].PrimaryKey.Length];
                        // Key values are taken by position from the first columns of each returned
                        // row, matched in localSet's primary-key order. Only rows found locally
                        // are deleted.
                        if (dataSet.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in dataSet.Tables[0].Rows)
                            {
                                for (int k = 0; k < find_args.Length; k++)
                                {
                                    find_args[k] = row[k];
                                }

                                DataRow localRow = localSet.Tables[0].Rows.Find(find_args);

                                if (localRow != null)
                                {
                                    localRow.Delete();
                                }
                            }

                            try
                            {
                                // A SqlException while deleting is logged and the loop goes on to
                                // the next table with the transaction still open.
                                localAdapter.Update(localSet, table.MappedTableName);
                            }
                            catch (SqlException edelRecords)
                            {
                                swLog.WriteLine(DateTime.Now.ToString() + " - Temporary constraint violation error while trying deleting records from table: " + table.TableName + " - SQL Exception Message: " + edelRecords.Message);
                            }

                        }

                        //Freeing in-memory data
                        localSet.Dispose();
                        this.procSize += table.TableRows;

                        //Exit loop checking
                        if (this.updateSettings.Worker.CancellationPending)
                        {
                            updateSettings.Event_arguments.Cancel = true;
                            return true;
                        }
                    }

                    this.ReportProgress(
                        this.procSize,
                        this.totalSize,
                        UpdateSteps.None,
                        "",
                        null,
                        this.updateSettings.Worker
                    );
                }


                //Generating server-side files
                this.procSize = 0;
                this.totalSize = totalServerTableSize;
                foreach (Sytavio.ClientDbUpdater.localhost.SidekickTable table in pncUpdateTableList)
                {
                    if (updateSettings.BLog)
                    {
                        swLog.WriteLine(DateTime.Now.ToString() + " - Generating server-side files" + table.TableName + " - Size: " + table.TableSize.ToString(CultureInfo.InvariantCulture));
                    }

                    this.ReportProgress(
                        this.procSize,
                        this.totalSize,
                        UpdateSteps.Generating_server_file_5_10,
                        table.TableName,
                        null,
                        this.updateSettings.Worker
                    );

                    // The server builds this table's PNC change file inside the session.
                    proxy.CreatePNCUpdateFile(table.TableName, strZipGuid);

                    this.procSize += table.TableSize;

                    //Exit loop checking
                    if (this.updateSettings.Worker.CancellationPending)
                    {
                        updateSettings.Event_arguments.Cancel = true;
                        return true;
                    }
                }

                this.ReportProgress(
                    this.procSize,
                    this.totalSize,
                    UpdateSteps.None,
                    "",
                    null,
                    this.updateSettings.Worker
                );

                //Retrieving incremental update files details            
                this.procSize = 0;
                this.ReportProgress(
                    this.procSize,
                    this.totalSize,
                    UpdateSteps.Retrieving_info_6_10,
                    "",
                    null,
                    this.updateSettings.Worker
                );

                // The PNC file list has the same shape as the incremental one: zip and XML names
                // and sizes, and the table each belongs to.
                Sytavio.ClientDbUpdater.localhost.IncrementalUpdateZipFile[] pncUpdateZipFileList = proxy.GetPNCUpdateFileList(strZipGuid);

                // Definisco il tot size
                long totalDownloadSize = 0;
                long totalImportSize = 0;

                foreach (Sytavio.ClientDbUpdater.localhost.IncrementalUpdateZipFile myZipFile in pncUpdateZipFileList)
                {
                    totalDownloadSize += myZipFile.FileSize;
                    totalImportSize += myZipFile.XmlFileSize;
                }

                if (totalDownloadSize == 0)
                {
                    if (updateSettings.BLog)
                    {
                        swLog.WriteLine(DateTime.Now.ToString() + " - No data to download");
                    }
                    throw new ClientDbUpdaterException(FileTransferFailure.No_data_to_download);
                }

                //Log
                swLog.WriteLine(DateTime.Now.ToString() + " - Total download size: " + (totalDownloadSize / 1024f / 1024f).ToString() + " MB");
                swLog.WriteLine(DateTime.Now.ToString() + " - Total import size: " + (totalImportSize / 1024f / 1024f).ToString() + " MB");

                //Exit loop checking
                if (this.updateSettings.Worker.CancellationPending)
                {
                    updateSettings.Event_arguments.Cancel = true;
                    return true;
                }

                //Downloading Zip Files
                this.procSize = 0;
                this.totalSize = totalDownloadSize;

                if (updateSettings.BLog)
                {
                    //Log
                    swLog.WriteLine(DateTime.Now.ToString() + " - Start Download");
                }

                FileTransfer fileTransfer = new FileTransfer(proxy, fileTransferSettings);
                fileTransfer.UserGUID = strZipGuid;
                // Downloads are chunked and the transfer is marked as a PNC download.
                fileTransfer.Update_Type = FileTransfer.Type.PNC_DOWNLOAD;
                fileTransfer.LocalSaveFolder = localFolder;
                fileTransfer.ReportProgress += new FileTransfer.ReportProgressEventHandler(this.FT_ReportProgress);

                foreach (Sytavio.ClientDbUpdater.localhost.IncrementalUpdateZipFile myZipFile in pncUpdateZipFileList)
                {
                    string zipName = myZipFile.FileName;
                    long zipSize = myZipFile.FileSize;

                    if (updateSettings.BLog)
                    {
                        swLog.WriteLine(DateTime.Now.ToString() + " - Downloading Zip File: " + zipName + " - Size: " + zipSize.ToString(CultureInfo.InvariantCulture));
                    }

                    this.ReportProgress(
                        this.procSize,
                        this.totalSize,
                        UpdateSteps.Downloading_7_10,
                        zipName,
                        null,
                        this.updateSettings.Worker
                    );

                    fileTransfer.RemoteFileName = zipName;
                    long lastChunkZipSize = fileTransfer.DownloadWithChunk(this.updateSettings.Worker, this.updateSettings.Event_arguments);

                    if (updateSettings.BLog)
                    {
                        //Log
                        swLog.WriteLine(DateTime.Now.ToString() + " - Downloaded Zip File: " + zipName + " - Last Chunk Size: " + lastChunkZipSize.ToString(CultureInfo.InvariantCulture));
                    }

                    //Exit loop checking
                    if (this.updateSettings.Worker.CancellationPending)
                    {
                        updateSettings.Event_arguments.Cancel = true;
                        return true;
                    }
                }
                if (updateSettings.BLog)
                {
                    //Log
                    swLog.WriteLine(DateTime.Now.ToString() + " - End Download");
                }

                if (!this.updateSettings.Ex_Program_commandLineOptions_WebLoadTestMode)
                { 
                    //Unzipping Zip Files
                    this.procSize = 0;
                    this.totalSize = totalImportSize;
                    //Log
                    swLog.WriteLine(DateTime.Now.ToString() + " - Start Extract");

                    foreach (Sytavio.ClientDbUpdater.localhost.IncrementalUpdateZipFile myZipFile in pncUpdateZipFileList)
                    {
                        string zipName = myZipFile.FileName;
                        long zipSize = myZipFile.FileSize;
                        string zipPath = Path.Combine(localFolder, zipName);

                        if (updateSettings.BLog)
                        {
                            swLog.WriteLine(DateTime.Now.ToString() + " - Unzipping file: " + zipName + " - Size: " + zipSize.ToString(CultureInfo.InvariantCulture));
                        }

                        this.ReportProgress(
                            this.procSize,
                            this.totalSize,
                            UpdateSteps.Unzipping_8_10,
                            zipName,
                            null,
                            this.updateSettings.Worker
                        );

                        zip.ExtractZip(zipPath, localFolder, null);

                        //Exit loop checking
                        if (this.updateSettings.Worker.CancellationPending)
                        {
                            updateSettings.Event_arguments.Cancel = true;
                            return true;
                        }
                    }
                    if (updateSettings.BLog)
                    {
                        //Log
                        swLog.WriteLine(DateTime.Now.ToString() + " - End Extract");
                    }

                    //Importing files into db
                    this.procSize = 0;
                    // Import progress counts each table's TableSize twice against twice the server
                    // size total.
                    this.totalSize = totalServerTableSize * 2;
                    if (updateSettings.BLog)
                    {
                        //Log
                        swLog.WriteLine(DateTime.Now.ToString() + " - Start Import");
                    }
                    

                    foreach (Sytavio.ClientDbUpdater.localhost.IncrementalUpdateZipFile myZipFile in pncUpdateZipFileList)
                    {
                        Sytavio.ClientDbUpdater.localhost.SidekickTable table =
                            Array.Find<Sytavio.ClientDbUpdater.localhost.SidekickTable>(pncUpdateTableList, s => (s.TableName == myZipFile.TableName));

                        if (updateSettings.BLog)
                        {
                            swLog.WriteLine(DateTime.Now.ToString() + " - Importing table: " + table.TableName);
                        }


                        string xmlName = myZipFile.XmlFileName;
                        string xmlPath = Path.Combine(localFolder, xmlName);

                        this.ReportProgress(
                            this.procSize,
                            this.totalSize,
                            UpdateSteps.Importing_9_10,
                            table.TableName,
                            null,
                            this.updateSettings.Worker
                        );



                        SqlCommand reduxCmd = new SqlCommand();
                        reduxCmd.Connection = connection;
                        reduxCmd.Transaction = trasaction;
                        reduxCmd.CommandType = CommandType.Text;
                        reduxCmd.CommandText = "SELECT * FROM " + table.MappedTableName;
                        SqlDataAdapter serverAdapter = new SqlDataAdapter(reduxCmd);
                        DataTableMapping mapping = serverAdapter.TableMappings.Add(table.MappedTableName, table.TableName);



                        foreach (Sytavio.ClientDbUpdater.localhost.SidekickTableColumnMapping myCol in table.ColumnMappingList)
                        {
                            mapping.ColumnMappings.Add(myCol.MappedColumnName, myCol.ColumnName);
                        }
                        serverAdapter.AcceptChangesDuringFill = false;
                        DataSet serverSet = new DataSet();
                        serverAdapter.FillSchema(serverSet, SchemaType.Mapped, table.MappedTableName);
                        serverSet.ReadXml(Path.Combine(localFolder, xmlName));

                        foreach (DataColumn dc in serverSet.Tables[table.TableName].Columns)
                        {
                            Sytavio.ClientDbUpdater.localhost.SidekickTableColumnMapping mcm =
                                Array.Find<Sytavio.ClientDbUpdater.localhost.SidekickTableColumnMapping>(
                                    table.ColumnMappingList,
                                    s => (s.ColumnName == dc.ColumnName)
                                );
                            if (mcm != null)
                            {
                                dc.ColumnName = mcm.MappedColumnName;
                            }
                        }
                        serverSet.Tables[table.TableName].TableName = table.MappedTableName;

                        SqlCommand localCmd = new SqlCommand();
                        localCmd.Connection = connection;
                        localCmd.Transaction = trasaction;
                        localCmd.CommandType = CommandType.Text;
                        localCmd.CommandText = "SELECT * FROM " + table.MappedTableName;
                        SqlDataAdapter localAdapter = new SqlDataAdapter(localCmd);
                        SqlCommandBuilder localCmdBuilder = new SqlCommandBuilder(localAdapter);
                        string insert = localCmdBuilder.GetInsertCommand().CommandText;
                        string update = localCmdBuilder.GetUpdateCommand().CommandText;
                        localAdapter.InsertCommand = localCmdBuilder.GetInsertCommand();
                        localAdapter.UpdateCommand = localCmdBuilder.GetUpdateCommand();
                        // Insert and update commands were taken from SELECT * first; the Fill now
                        // uses the lighter statement that replaces large-value columns with empty
                        // constants.
                        localCmd.CommandText = this.BuildLightSqlWriteStatement(table.MappedTableName, connection, trasaction);
                        DataSet localSet = new DataSet();

                        localAdapter.FillSchema(localSet, SchemaType.Source, table.MappedTableName);
                        localAdapter.Fill(localSet, table.MappedTableName);


                        this.procSize += table.TableSize;
                        this.ReportProgress(
                            this.procSize,
                            this.totalSize,
                            UpdateSteps.Importing_9_10,
                            table.TableName,
                            null,
                            this.updateSettings.Worker
                        );

                        // Server rows overwrite matching local rows by primary key and unmatched
                        // rows are added; Update then writes them with the generated commands.
                        localSet.Merge(serverSet, false, MissingSchemaAction.Add);

                        localAdapter.Update(localSet, table.MappedTableName);

                        //Freeing in-memory data
                        serverSet.Dispose();
                        localSet.Dispose();
                        GC.Collect();


                        this.procSize += table.TableSize;

                        //Exit loop checking
                        if (this.updateSettings.Worker.CancellationPending)
                        {
                            updateSettings.Event_arguments.Cancel = true;
                            return true;
                        }
                    }
                    if (updateSettings.BLog)
                    {
                        //Log
                        swLog.WriteLine(DateTime.Now.ToString() + " - End Import");
                    }


                    //Deleting not enabled records
                    this.procSize = 0;
                    this.totalSize = 0;
                    // ServiceData rows with Enabled = 0 are removed unless SDFDebug is on.
                    if (!updateSettings.Ex_ApplicationSettings_SDFDebug)
                    {
                        //Log
                        swLog.WriteLine(DateTime.Now.ToString() + " - Delete Beta Service Data");
                        this.ReportProgress(
                            this.procSize,
                            this.totalSize,
                            UpdateSteps.Completing_10_10,
                            "",
                            null,
                            this.updateSettings.Worker
                        );

                        SqlCommand deleteCmd = new SqlCommand();
                        deleteCmd.Connection = connection;
                        deleteCmd.Transaction = trasaction;
                        deleteCmd.CommandTimeout = (int)updateSettings.Db_command_timeout;
                        deleteCmd.CommandType = CommandType.Text;
                        deleteCmd.CommandText = @"DELETE FROM ServiceData WHERE ServiceData.Enabled = 0";
                        deleteCmd.ExecuteNonQuery();
                        //Log
                        swLog.WriteLine(DateTime.Now.ToString() + " - End Delete Beta Service Data");
                    }
                    System.Threading.Thread.Sleep(200);
                }
                this.ReportProgress(
                    this.procSize,
                    this.totalSize,
                    UpdateSteps.None,
                    "",
                    null,
                    this.updateSettings.Worker
                );

                //Commit the transaction
                if (trasaction != null)
                    trasaction.Commit();

                //End Update
                proxy.FinalizePNCUpdate(strZipGuid);

                //Verify the elavated time
                DateTime endUpdate = DateTime.Now;
                TimeSpan elapsedTime = endUpdate.Subtract(startUpdate);

                //Log
                swLog.WriteLine(DateTime.Now.ToString() + " - Elapsed time (sec): " + elapsedTime.TotalSeconds.ToString(CultureInfo.InvariantCulture));

                // Set after the commit and FinalizePNCUpdate, whose returned value is not read.
                boolOutcome = true;

            }
            catch (Exception e)
            {
                //Aborting update session
                if (!string.IsNullOrEmpty(strZipGuid))
                    proxy.ReportAbortPNCUpdate(strZipGuid);

                // The failed session's proxy is dropped before the rollback.
                proxy = null;

                //Rollback
                if (trasaction != null)
                {
                    try { trasaction.Rollback(); }
                    catch (Exception ) { }
                }

                ExceptionError = e;
                UpdateError = "PNC UPDATE PROCEDURE FAILED." + Environment.NewLine;

                //Log
                swLog.WriteLine(DateTime.Now.ToString() + " - PNC UPDATE PROCEDURE FAILED: " + UpdateError);

                boolOutcome = false;
            }
            finally
            {
                // Only a run that reached the end of the try gets here. A set cancel flag reports
                // rolling back and tries a rollback; otherwise success is logged.
                if (boolOutcome)
                {
                    if (updateSettings.Event_arguments.Cancel)
                    {
                        this.ReportProgress(0, this.totalSize, UpdateSteps.Rolling_back, "", null, this.updateSettings.Worker);
                        swLog.WriteLine(DateTime.Now.ToString() + " - UPDATE PROCEDURE CANCELLED BY USER");
                        if (trasaction != null)
                        {
                            try
                            {
                                trasaction.Rollback();
                            }
                            catch (Exception ) { }
                        }
                    }
                    else
                    {
                        swLog.WriteLine(DateTime.Now.ToString() + " - UPDATE PROCEDURE COMPLETED SUCCESSFULLY");
                    }
                }

                // Unlike after the incremental update, no log upload follows, so temporary files
                // are removed directly here on every exit path.
                DeleteTemporaryFiles(); 

                //Check the Connection state
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }

            return boolOutcome;
        }

        /// <summary>
        /// Uploads diagnostic logs and the programming log, then trims old local programming log
        /// rows. Folders under Log in the support folder are zipped, uploaded in chunks and
        /// imported. New programming log rows are exported as zipped XML, uploaded and imported,
        /// and only then is the upload session finalized. Returns true when no error was recorded;
        /// a cancellation returns false with ExceptionError left null.
        /// </summary>
        public bool ExecuteUploadLog(out Exception ExceptionError, out DateTime updateDate)
        {
            updateDate = DateTime.MinValue;
            ExceptionError = null;

            string strError = "";
            DateTime startUpdate = DateTime.Now;

            //Initializing the progress bar
            this.totalSize = 0;
            this.procSize = 0;

            // Also gates the extra start and end log lines of each step below.
            bool debugActive = updateSettings.BLog;
            UpdateLogFile swLog = new UpdateLogFile();
            swLog.Enabled = debugActive;
            swLog.LogFolder = updateSettings.Ex_Program_supportFilesFolder;
            swLog.BaseName = string.Format("{0}_", updateSettings.ApplicationName);
            LocalDBConnection localConn = GetLocalConnection();
            SqlConnection connection = localConn.Connection;
            SqlTransaction trasaction = null;

            try
            {
                // This method uses its own connection and transaction, and the transaction covers
                // only the deletion of old programming log rows.
                trasaction = OpenAndStartLocalDBTransaction(connection);

                // A proxy left by a just-finished full or incremental update is reused with its
                // cookies. Otherwise a new one is connected, which reports the connecting step and
                // pings.
                if (proxy == null)
                    proxy = this.ConnectToWebService();

                // Get Log File Path from update setting
                string logFilePath = Path.Combine(updateSettings.Ex_Program_supportFilesFolder, "Log");

                // If the Log Folder doesn't exist, then create it
                if (!Directory.Exists(logFilePath))
                {
                    // The folder is created when missing, so GetDirectories below and the later
                    // cleanup always find it.
                    Directory.CreateDirectory(logFilePath);
                }

                FastZip zip = new FastZip();

                // Check for Log folders and retrieve them
                DirectoryInfo[] logFolders = new DirectoryInfo(logFilePath).GetDirectories();

                // Start Updateing the log
                string UploadZip = proxy.InitializeUploadLogEx(updateSettings.ApplicationName);

                // The session id from InitializeUploadLogEx is shared by every upload and import
                // call that follows.
                FileTransfer fileTransfer = new FileTransfer(proxy, fileTransferSettings);
                fileTransfer.UserGUID = UploadZip;
                fileTransfer.ReportProgress += new FileTransfer.ReportProgressEventHandler(FT_ReportProgress);

                // Without subfolders in Log, the whole diagnostic part is skipped and the method
                // goes on to the programming log.
                if (logFolders.Length > 0)
                {
                    /**
                     * Compress and upload the diagnostic logs
                    **/
                    swLog.WriteLine(DateTime.Now.ToString() + " - Start Upload Diagnostic Log");

                    this.ReportProgress(
                        this.procSize,
                        this.totalSize,
                        UpdateSteps.Upload_diagn_log_2_6,
                        "",
                        null,
                        this.updateSettings.Worker
                    );

                    foreach (DirectoryInfo myLogFolder in logFolders)
                    {
                        string[] allLogs = Directory.GetFiles(myLogFolder.FullName, "*.log");

                        // Check if the log folder has two log files
                        if (allLogs.Length != 2)
                        {
                            // A folder must hold exactly two .log files. Any other count deletes
                            // the folder with its contents and skips it.
                            Directory.Delete(myLogFolder.FullName, true);
                            swLog.WriteLine(DateTime.Now.ToString() + " - Unexpected number of LOG files in + \"" + myLogFolder.FullName + "\" - Folder deleted and ignored.");
                        }
                        else
                        {
                            // Each valid folder becomes Log/<folder name>.zip. The filter argument
                            // of CreateZip is a regular expression, here .log$, and recursion is
                            // off, so only the folder's top-level log files are zipped.
                            string zipLogPath = Path.Combine(logFilePath, Path.GetFileName(myLogFolder.FullName) + ".zip");

                            StringCollection nameFilter = new StringCollection();
                            foreach (string file in allLogs)
                            {
                                nameFilter.Add(file);
                            }

                            swLog.WriteLine(DateTime.Now.ToString() + " - Creating Log File:" + zipLogPath + ". . .");
                            zip.CreateZip(zipLogPath, myLogFolder.FullName, false, ".log$");
                        }
                    }

                    // Every zip now in Log is uploaded, including any not created in this run.
                    // Sizes are summed first so the bar covers the whole upload: zips of 2 MB and
                    // 3 MB give a 5 MB total.
                    FileInfo[] allZipFiles = new DirectoryInfo(logFilePath).GetFiles("*.zip");
                    foreach (FileInfo myZipFile in allZipFiles)
                    {
                        this.totalSize += myZipFile.Length;
                    }

                    foreach (FileInfo myLogFile in allZipFiles)
                    {
                        string fileName = myLogFile.Name;
                        long fileSize = myLogFile.Length;
                       

                        swLog.WriteLine(DateTime.Now.ToString() + " - Uploading Log File: " + fileName + " - Size: " +
                            fileSize.ToString(CultureInfo.InvariantCulture));

                        this.ReportProgress(
                            this.procSize,
                            this.totalSize,
                            UpdateSteps.Upload_diagn_log_2_6,
                            "",
                            null,
                            this.updateSettings.Worker
                        );

                        fileTransfer.LocalFilePath = myLogFile.FullName;

                        // LocalFilePath selects the file for each chunked upload on the same
                        // transfer object; the returned last chunk size is only logged.
                        var lastSize = fileTransfer.UploadWithChunk(this.updateSettings.Worker, this.updateSettings.Event_arguments);

                        swLog.WriteLine(DateTime.Now.ToString() + " - Uploaded Log File: " + fileName + " - Last Chunk Size: " + lastSize.ToString(CultureInfo.InvariantCulture));

                        //Exit loop checking
                        if (this.updateSettings.Worker.CancellationPending)
                        {
                            updateSettings.Event_arguments.Cancel = true;
                            return false;
                        }
                    }

                    swLog.WriteLine(DateTime.Now.ToString() + " - End Upload Diagnostic Log");

                    // procSize restarts for the import step while totalSize keeps the summed zip
                    // size, and each import adds that zip's length.
                    this.procSize = 0;
                    /**
                     * Unzip and import the Diagnostic log
                    **/

                    this.ReportProgress(
                        this.procSize,
                        this.totalSize,
                        UpdateSteps.Importing_diagn_log_3_6,
                        "",
                        null,
                        this.updateSettings.Worker
                    );

                    if (debugActive)
                        swLog.WriteLine(DateTime.Now.ToString() + " - Start Import Diagnostic Log");
                    foreach (FileInfo myLogFile in allZipFiles)
                    {
                        string fileName = myLogFile.Name;
                        long fileSize = myLogFile.Length;
                        if (debugActive)
                            swLog.WriteLine(DateTime.Now.ToString() + " - Importing Log File: " + fileName + " - Size: " +
                            fileSize.ToString(CultureInfo.InvariantCulture));

                        this.ReportProgress(
                            this.procSize,
                            this.totalSize,
                            UpdateSteps.Importing_diagn_log_3_6,
                            "",
                            null,
                            this.updateSettings.Worker
                        );

                        // The folder named like the zip supplies the creation time sent with the
                        // import, together with the zip's file name and the session id.
                        DirectoryInfo myLogFolder = new DirectoryInfo(Path.Combine(logFilePath, Path.GetFileNameWithoutExtension(myLogFile.FullName)));

                        proxy.ImportDiagnosticLogFile(fileName, myLogFolder.CreationTime, UploadZip);

                        this.procSize += fileSize;

                        //Exit loop checking
                        if (this.updateSettings.Worker.CancellationPending)
                        {
                            updateSettings.Event_arguments.Cancel = true;
                            return false;
                        }
                    }
                    if (debugActive)
                        swLog.WriteLine(DateTime.Now.ToString() + " - End Upload Diagnostic Log");
                }
                try
                {
                    // Diagnostic folders are removed once uploaded, and any error here is ignored
                    // so it cannot fail the log upload.
                    DeleteDiagnosticLogDirectories();
                }
                catch { }
                /**
                 * Compress and Upload the auto-import log
                **/
                this.ReportProgress(
                        this.procSize,
                        this.totalSize,
                        UpdateSteps.Upload_program_log_4_6,
                        "",
                        null,
                        this.updateSettings.Worker
                    );
                if (debugActive)
                    swLog.WriteLine(DateTime.Now.ToString() + " - Start Upload Programming Log");

                // Returns the path of a zip holding programming log rows newer than the last
                // update date, or an empty string when there are none.
                string logFile = this.GetProgrammingLogFile(updateSettings.Ex_ApplicationSettings_LastUpdateDate, updateSettings.ApplicationName);

                // Upload only if there are new records
                if (!string.IsNullOrEmpty(logFile))
                {
                    this.procSize = 0;
                    long fileLength = new FileInfo(logFile).Length;
                    this.totalSize = fileLength;

                    // The same transfer object is switched to the programming-log upload type and
                    // pointed at the new zip.
                    fileTransfer.Upload_Type = FileTransfer.UploadType.PROGRAMMING_LOG;
                    fileTransfer.LocalFilePath = logFile;

                    swLog.WriteLine(DateTime.Now.ToString() + " - Uploading Programming Log File: " + logFile + " - Size: " +
                        fileLength.ToString(CultureInfo.InvariantCulture));

                    var Size = fileTransfer.UploadWithChunk(this.updateSettings.Worker, this.updateSettings.Event_arguments);

                    swLog.WriteLine(DateTime.Now.ToString() + " - Uploaded Programming Log File: " + logFile + " - Last Chunk Size: " + Size.ToString(CultureInfo.InvariantCulture));

                    //Exit loop checking
                    if (this.updateSettings.Worker.CancellationPending)
                    {
                        updateSettings.Event_arguments.Cancel = true;
                        return false;
                    }


                    if (debugActive)
                    swLog.WriteLine(DateTime.Now.ToString() + " - End Upload Programming Log");

                    /**
                     * Importing the programming log
                    **/
                    this.ReportProgress(
                            this.procSize,
                            this.totalSize,
                            UpdateSteps.Importing_program_log_5_6,
                            "",
                            null,
                            this.updateSettings.Worker
                        );

                    if (debugActive)
                        swLog.WriteLine(DateTime.Now.ToString() + " - Start Import Programming Log");
                    this.procSize = 0;
                    this.totalSize = fileLength;

                    // The server imports the uploaded file by name with the last update date, and
                    // then the session is finalized. Without new programming log rows neither call
                    // is made.
                    proxy.ImportProgrammingLogFile(Path.GetFileName(logFile), updateSettings.Ex_ApplicationSettings_LastUpdateDate, UploadZip);

                    proxy.FinalizeUploadLog(UploadZip);

                    //Exit loop checking
                    if (this.updateSettings.Worker.CancellationPending)
                    {
                        updateSettings.Event_arguments.Cancel = true;
                        return false;
                    }

                    this.procSize += fileLength;

                }

                if (debugActive)
                    swLog.WriteLine(DateTime.Now.ToString() + " - End Import Programming Log");

                /**
                 * Deleting older records of the programming log
                **/
                this.ReportProgress(
                        this.procSize,
                        this.totalSize,
                        UpdateSteps.Deleting_old_log_6_6,
                        "",
                        null,
                        this.updateSettings.Worker
                    );
                if (debugActive)
                    swLog.WriteLine(DateTime.Now.ToString() + " - Start Deleting old programming log records");
                this.procSize = 0;
                this.totalSize = 0;

                // Old rows are deleted inside this method's transaction and stay deleted only if
                // the commit below runs; a cancellation noticed right after this rolls them back.
                this.DeleteProgrammingLogRecord(connection, trasaction);

                //Exit loop checking
                if (this.updateSettings.Worker.CancellationPending)
                {
                    updateSettings.Event_arguments.Cancel = true;
                    this.ReportProgress(0, this.totalSize, UpdateSteps.Rolling_back, "", null, this.updateSettings.Worker);
                    swLog.WriteLine(DateTime.Now.ToString() + " - PROCEDURE CANCELLED BY USER");
                    if (trasaction != null)
                    {
                        try
                        {
                            trasaction.Rollback();
                        }
                        catch (Exception ) { }
                    }
                    return false;
                }
                if (debugActive)
                    swLog.WriteLine(DateTime.Now.ToString() + " - End Deleting old programming log records");

                //Commit
                if (trasaction != null)
                    trasaction.Commit();

                //Verify the elavated time
                DateTime endUpdate = DateTime.Now;
                TimeSpan elapsedTime = endUpdate.Subtract(startUpdate);

                //Log
                swLog.WriteLine(DateTime.Now.ToString() + " - Elapsed time (sec): " + elapsedTime.TotalSeconds.ToString(CultureInfo.InvariantCulture));
            }
            catch (Exception e)
            {
                //Rollback
                if (trasaction != null)
                {
                    try { trasaction.Rollback(); }
                    catch (Exception ) { }
                }


                // The error text starts with a warning prefix. A ClientDbUpdaterException adds its
                // Failure only when it has no FailureDetails; any other exception adds its
                // message.
                strError = "WARNING: UPLOAD LOG PROCEDURE FAILED ";

                if (e is ClientDbUpdaterException) 
                {
                    ClientDbUpdaterException clientDbUpdaterException = e as ClientDbUpdaterException; 
                    if (clientDbUpdaterException.FailureDetails == null)
                        strError += clientDbUpdaterException.Failure;
                }
                else
                {
                    strError += e.Message;
                }
                //Log
                swLog.WriteLine(DateTime.Now.ToString() + " - UPLOAD LOG PROCEDURE FAILED: " + strError);
            }
            finally
            {
                if (updateSettings.Event_arguments.Cancel)
                {
                    swLog.WriteLine(DateTime.Now.ToString() + " - UPLOAD LOG PROCEDURE CANCELLED BY USER");
                }

                DeleteTemporaryFiles();

                // ExceptionError is built only from strError, which only the catch fills. The
                // final return is therefore true unless the catch ran, while the cancellation
                // exits inside the try return false directly.
                if (!string.IsNullOrEmpty(strError))
                {
                    ExceptionError = new Exception(strError);
                }
            }
            return (ExceptionError == null);
        }


        /// <summary>
        /// Builds a SELECT over every column of the table, aliasing each replaced column to its own
        /// name. Text and NText become convert(type, ''), Image becomes convert(Image, '') and
        /// Binary becomes convert(Binary, 0x00). SET FMTONLY ON makes the server return column
        /// metadata without rows. For example, Id int, Notes ntext and Data binary yield SELECT
        /// Id,convert(NText, '') as Notes,convert(Binary, 0x00) as Data FROM T. The metadata query
        /// runs in the given transaction.
        /// </summary>
        private string BuildLightSqlWriteStatement(string tableName, SqlConnection sqlConnection, SqlTransaction sqlTransaction)
        {
            string statement;
            StringBuilder columns = new StringBuilder();

            SqlCommand ddlexecCommand = new SqlCommand();
            ddlexecCommand.Connection = sqlConnection;
            ddlexecCommand.Transaction = sqlTransaction;
            ddlexecCommand.CommandType = CommandType.Text;
            ddlexecCommand.CommandText = "SET FMTONLY ON; SELECT * FROM " + tableName + "; SET FMTONLY OFF";


            using (SqlDataReader reader = ddlexecCommand.ExecuteReader())
            {
                DataTable schema = reader.GetSchemaTable();

                columns.Append("SELECT ");
                SqlDbType colType;
                foreach (DataRow row in schema.Rows)
                {
                    // The schema table's ProviderType holds each column's SqlDbType as a number;
                    // it is cast here to choose the replacement.
                    colType = (SqlDbType)row["ProviderType"];

                    if (colType == SqlDbType.Text
                        || colType == System.Data.SqlDbType.NText)
                    {
                        columns.Append(("convert(" + colType.ToString()))
                        .Append(", '') as ").Append(row["ColumnName"].ToString()).Append(",");
                    }
                    else if (colType == SqlDbType.Image)
                    {
                        columns.Append(("convert(" + colType.ToString()))
                        .Append(", '') as ").Append(row["ColumnName"].ToString()).Append(",");
                    }
                    else if (colType == SqlDbType.Binary)
                    {
                        columns.Append(("convert(" + colType.ToString()))
                        .Append(", 0x00) as ").Append(row["ColumnName"].ToString()).Append(",");
                    }
                    else
                    {
                        columns.Append(row["ColumnName"].ToString()).Append(",");
                    }
                }
            }

            // The trailing comma left by the loop is removed before the FROM clause is appended.
            statement = columns.ToString().TrimEnd(new char[] { ',' })
                + " FROM " + tableName;

            return statement;
        }

        /// <summary>
        /// Exports this user's programming log rows newer than lastUpdateDate to ProgrammingLog.xml
        /// in the support folder and zips it to ProgrammingLog.zip. It returns the zip path, or an
        /// empty string when no row matches. It uses its own connection without a transaction,
        /// which the finally closes even when the query or a file write throws. The DataSet is
        /// named after the application, and that name becomes the XML root element.
        /// </summary>
        private string GetProgrammingLogFile(DateTime lastUpdateDate, string applicationName)
        {
            string logFile = string.Empty;

            // Get Database connection
            LocalDBConnection localConn = GetLocalConnection();
            SqlConnection connection = localConn.Connection;
            string localFolder = updateSettings.Ex_Program_supportFilesFolder;
            try
            {
                // Retrive the log records
                connection.Open();
                SqlCommand localCmd = new SqlCommand();
                localCmd.Connection = connection;
                localCmd.CommandType = CommandType.Text;
                // The table name comes from settings and is formatted into the text. The user
                // name, taken from the web-service user, and the date are passed as parameters.
                localCmd.CommandText = string.Format("SELECT * FROM {0} WHERE UserName=@UserName AND EventDate > @LastUpdateDate",
                    updateSettings.ProgrammingLogTable);
                localCmd.Parameters.Add("@UserName", SqlDbType.NVarChar, 256).Value = updateSettings.Ws_user;
                localCmd.Parameters.Add("@LastUpdateDate", SqlDbType.DateTime).Value = lastUpdateDate;
                SqlDataAdapter localAdapter = new SqlDataAdapter(localCmd);

                FastZip zip = new FastZip();

                // Declare the xml and zip file
                string xmlFilePath = string.Empty;

                using (DataSet localSet = new DataSet(applicationName))
                {
                    localAdapter.Fill(localSet, "ProgrammingLog");
                    if (localSet.Tables["ProgrammingLog"].Rows.Count > 0)
                    {
                        xmlFilePath = Path.Combine(localFolder, "ProgrammingLog.xml");
                        localSet.WriteXml(xmlFilePath);
                        logFile = Path.Combine(localFolder, "ProgrammingLog.zip");

                        // Only ProgrammingLog.xml is added, since the last argument is a file
                        // filter over the support folder.
                        zip.CreateZip(logFile, localFolder, false, "ProgrammingLog.xml");
                    }
                }
                return logFile;
            }
            finally
            {
                if (connection != null && connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Deletes programming log rows whose EventDate lies more than MaximumNoUpdateTime days
        /// before now, within the caller's transaction. With 30 days and the current time at noon,
        /// rows dated before noon 30 days ago are removed. A value of 0 removes every row dated
        /// before the current moment.
        /// </summary>
        private void DeleteProgrammingLogRecord(SqlConnection cn, SqlTransaction tx)
        {
            using (SqlCommand deleteCmd = new SqlCommand())
            {
                deleteCmd.Connection = cn;
                deleteCmd.Transaction = tx;
                deleteCmd.CommandType = CommandType.Text;
                deleteCmd.CommandText = string.Format("DELETE FROM {0} WHERE EventDate < @eventDate",
                    updateSettings.ProgrammingLogTable);
                deleteCmd.Parameters.Add("@eventDate", SqlDbType.DateTime).Value = DateTime.Now.AddDays(-updateSettings.Ex_ApplicationSettings_MaximumNoUpdateTime);
                deleteCmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes each subfolder of the support folder's Log directory with its contents, logging
        /// each deletion or failure and going on to the next. Files directly in Log, such as the
        /// uploaded zips, stay. Directory.GetDirectories throws when Log is missing, and the caller
        /// swallows that.
        /// </summary>
        private void DeleteDiagnosticLogDirectories()
        {
            UpdateLogFile swLog = new UpdateLogFile();
            swLog.Enabled = updateSettings.BLog;
            swLog.LogFolder = updateSettings.Ex_Program_supportFilesFolder;
            swLog.BaseName = string.Format("{0}_", updateSettings.ApplicationName);
            swLog.WriteLine("------------------------------------------------------------------------------------------");
            swLog.WriteLine(DateTime.Now.ToString() + " - START DELETING DIAGNOSTIC LOG DIRECTORIES");
            string[] directories = Directory.GetDirectories(Path.Combine(updateSettings.Ex_Program_supportFilesFolder, "Log"));
            foreach (string d in directories)
            {
                try
                {
                    Directory.Delete(d, true);
                    swLog.WriteLine(DateTime.Now.ToString() + " - " + d + " deleted.");
                }
                catch
                {
                    swLog.WriteLine(DateTime.Now.ToString() + " - ERROR deleting " + d);
                }
            }
            swLog.WriteLine(DateTime.Now.ToString() + " - END DELETING DIAGNOSTIC LOG DIRECTORIES");
        }
    }
}
