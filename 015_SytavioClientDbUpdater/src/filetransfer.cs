/*
 * Moves update files from a web service to local disk and log files from disk to the service, then
 * optionally compares an MD5 of the local file with the hash the service reports. Download and
 * Upload send the whole file in one call. DownloadWithChunk and UploadWithChunk loop over byte
 * offsets, retrying failed chunks and, when enabled, resizing chunks to aim at a target time per
 * request. DownloadHttp fetches the file from a URL the service supplies. Update_Type chooses the
 * service calls for downloads, Upload_Type those for uploads, and callers set UserGUID,
 * RemoteFileName, LocalSaveFolder or LocalFilePath first. Progress is raised through
 * ReportProgress and chunk changes through ChunkSizeChanged.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Security.Cryptography;
using Sytavio.ClientDbUpdater.localhost;
using EMA_Util_Common;
using System.Net;

namespace Sytavio.ClientDbUpdater
{

    public class FileTransfer
    {

        #region Constants

        /// <summary>
        /// 16384 bytes, or 16 KB. UploadWithChunk resets ChunkSize to this at the start of every
        /// call when AutoSetChunkSize is on.
        /// </summary>
        private const int DEFAULT_CHUNK_SIZE = 16384;

        #endregion

        #region Protected members

        /// <summary>
        /// Every transfer method calls this proxy, and the hash steps change its Timeout for the
        /// duration of one call.
        /// </summary>
        protected SidekickService21Wse proxy;

        #endregion

        #region Public members

        public string UserGUID;
        public string RemoteFileName;
        public string LocalSaveFolder;

        public UploadType Upload_Type;
        public Type Update_Type;

        /// <summary>
        /// Counts consecutive failures only; each successful chunk sets it back to zero, so
        /// MaxRetries limits failures in a row, not failures in total.
        /// </summary>
        private Int32 NumRetries = 0;

        // The position of the next byte needed
        public long Offset = 0;

        /// <summary>
        /// File-name part of LocalFilePath. Uploads send it as the remote name and use it to ask
        /// for the remote hash.
        /// </summary>
        protected string LocalFileName;


        /// <summary>
        /// Set when a sampling window opens and read by CalcAndSetChunkSize to measure how long one
        /// chunk took.
        /// </summary>
        protected DateTime StartTime;

        /// <summary>
        /// Runs CheckLocalFileHash alongside the remote hash request; each transfer method's
        /// finally block aborts it if it is still alive.
        /// </summary>
        protected Thread HashThread;

        /// <summary>
        /// Written by the hash thread and read only after Join. Both hashes are compared as plain
        /// strings, so the service must return the same hyphenated hex text that
        /// BitConverter.ToString produces.
        /// </summary>
        public string LocalFileHash;
        public string RemoteFileHash;

        public string LocalFilePath;

        /// <summary>
        /// Saved by DownloadHttp so its progress handler can pass the worker along in
        /// ReportProgressEventArgs.
        /// </summary>
        private BackgroundWorker worker;
        private long totalBytesTransferred;
        /// <summary>
        /// Grows by each completed HTTP file's size and stays across calls; DownloadHttp adds it to
        /// the current file's length to work out speed.
        /// </summary>
        private long totalBytes;

        #endregion

        #region Events and Delegates

        /// <summary>
        /// Raised after each recalculation, with the formatted chunk size text as sender.
        /// </summary>
        public event EventHandler ChunkSizeChanged;

        public delegate void ReportProgressEventHandler(object sender, ReportProgressEventArgs e);

        #endregion

        #region Configurable Properties

        public bool AutoSetChunkSize = true;

        /// <summary>
        /// In bytes. It is overwritten by the constructor settings, by CalcAndSetChunkSize, and by
        /// UploadWithChunk when the last read is short.
        /// </summary>
        public int ChunkSize = DEFAULT_CHUNK_SIZE;

        /// <summary>
        /// With 50, the 50th consecutive failure of a chunk ends the transfer.
        /// </summary>
        public int MaxRetries = 50;

        /// <summary>
        /// With 15, the timer starts on loops 0, 15, 30 and the size is recalculated on loops 1,
        /// 16, 31, so each measurement covers one chunk. A value of 1 never reaches the
        /// recalculation case, and 0 makes the modulo throw DivideByZeroException.
        /// </summary>
        public int ChunkSizeSampleInterval = 15; // Every x loops

        public bool IncludeHashVerification = true;

        /// <summary>
        /// Target time per chunk request in milliseconds; CalcAndSetChunkSize multiplies the
        /// measured bytes per millisecond by it.
        /// </summary>
        public int PreferredTransferDuration = 800;     // Desired time of transfer in milliseconds

        /// <summary>
        /// Upper bound for CalcAndSetChunkSize. Download and upload methods replace it with the
        /// server limit in KB times 1024 minus 2048; for a 4096 KB limit that is 4194304 − 2048 =
        /// 4192256 bytes, and it is never below 1.
        /// </summary>
        public long MaxRequestLength = 4096;

        #endregion Configurable Properties

        public enum UploadType
        {
            DIAGNOSTIC_LOG = 0,
            PROGRAMMING_LOG = 1
        }

        /// <summary>
        /// Download methods call the incremental or PNC service methods for those two values and
        /// the full-update methods for any other, including UPLOAD.
        /// </summary>
        public enum Type
        {
            FULL_DOWNLOAD = 0,
            INCREMENTAL_DOWNLOAD = 1,
            PNC_DOWNLOAD = 2,
            UPLOAD = 3
        }

        // Stopwatch object used to calculate average file transfer speed
        public Stopwatch sw = new Stopwatch();
        /// <summary>
        /// Copies only AutoSetChunkSize, ChunkSize and MaxRetries from the settings; every other
        /// configurable field keeps its default.
        /// </summary>
        public FileTransfer(SidekickService21Wse objProxy, FileTransferSettings fileTransferSettings)
        {
            proxy = objProxy;

            // Transfer settings
            AutoSetChunkSize = fileTransferSettings.AutoSetChunkSize;
            ChunkSize = fileTransferSettings.ChunkSize;
            MaxRetries = fileTransferSettings.MaxRetries;
        }
        /// <summary>
        /// Matches the message against fixed server texts saying an update or upload procedure was
        /// not initialized, ignoring case and accepting a substring. A match makes the chunked
        /// loops fail at once instead of retrying.
        /// </summary>
        private bool CheckForSeriousError(string exceptionMessage)
        {
            // Check for serious problems on the server, hat would require human intervention for a correct working
            string[] errors = new string[] {
            "Full Update Procedure must be initialized"
            , "PNC Update Procedure must be initialized"
            , "Incremental Update Procedure must be initialized"
            , "The Update Procedure has not been correctly initialized"
            , "Upload Log Procedure must be initialized"
            };

            exceptionMessage = exceptionMessage.ToLower();

            foreach (string error in errors)
            {
                if (exceptionMessage.Contains(error.ToLower()))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Fetches the whole file in one service call, writes it to LocalSaveFolder joined with
        /// RemoteFileName, and, if IncludeHashVerification is on, throws when the hashes differ.
        /// The file is left on disk after a mismatch.
        /// </summary>
        public void Download()
        {
            try
            {
                byte[] fileData = null;
                int oldTimeout;

                switch (this.Update_Type)
                {
                    case Type.INCREMENTAL_DOWNLOAD:
                        fileData = this.proxy.GetIncrementalUpdateFile(this.RemoteFileName, this.UserGUID);
                        break;
                    case Type.PNC_DOWNLOAD:
                        fileData = this.proxy.GetPNCUpdateFile(this.RemoteFileName, this.UserGUID);
                        break;
                    default:
                        fileData = this.proxy.GetFullUpdateFile(this.RemoteFileName, this.UserGUID);
                        break;
                }
                // Trailing backslashes are trimmed before one is added, so a folder given with or
                // without a final backslash gives the same path.
                LocalFilePath = this.LocalSaveFolder.TrimEnd(new char[] { '\\' }) + @"\" + this.RemoteFileName;

                // Replaces any existing file of that name.
                File.WriteAllBytes(LocalFilePath, fileData);

                if (this.IncludeHashVerification)
                {
                    // Started only after the write, so the thread hashes the complete file while
                    // the service computes its own hash.
                    this.HashThread = new Thread(this.CheckLocalFileHash);
                    this.HashThread.Start();

                    oldTimeout = this.proxy.Timeout;

                    // Gives the remote hash call up to 600000 ms, or 10 minutes; the previous
                    // timeout is restored right after that call.
                    this.proxy.Timeout = 600000;

                    switch (this.Update_Type)
                    {
                        case Type.INCREMENTAL_DOWNLOAD:
                            this.RemoteFileHash = this.proxy.GetIncrementalUpdateFileHash(this.RemoteFileName, this.UserGUID);
                            break;
                        case Type.PNC_DOWNLOAD:
                            this.RemoteFileHash = this.proxy.GetPNCUpdateFileHash(this.RemoteFileName, this.UserGUID);
                            break;
                        default:
                            this.RemoteFileHash = this.proxy.GetFullUpdateFileHash(this.RemoteFileName, this.UserGUID);
                            break;
                    }

                    this.proxy.Timeout = oldTimeout;

                    // Join must come before the comparison, or LocalFileHash could still be unset.
                    this.HashThread.Join();

                    if (this.LocalFileHash != this.RemoteFileHash)
                    {
                        throw new ClientDbUpdaterException(FileTransferFailure.hash_error_download, this.LocalFileHash, this.RemoteFileHash);
                    }
                }
            }
            finally
            {
                // Reached when an exception escapes before Join, so a hash thread left running
                // does not keep reading the file.
                if (this.HashThread != null && this.HashThread.IsAlive)
                {
                    this.HashThread.Abort();
                }
            }
        }

        /// <summary>
        /// Requests chunks at increasing offsets until the server-reported size is reached, writing
        /// each one straight to the file. Returns the chunk size in use at the end, or at
        /// cancellation, in which case the partial file is kept and no hash check is made.
        /// </summary>
        public Int64 DownloadWithChunk(BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                int oldTimeout;
                // Server limit in KB converted to bytes minus 2048; this caps automatic chunk
                // sizes.
                this.MaxRequestLength = Math.Max(1, this.proxy.GetMaxRequestLength() * 1024 - 2048);

                this.Offset = 0;
                Int32 loopCount = 0;

                //Setup download vars
                this.NumRetries = 0;
                byte[] chunkData = new byte[0];

                this.LocalFilePath = this.LocalSaveFolder.TrimEnd(new char[] { '\\' }) + @"\" + this.RemoteFileName;

                //If new download, clear out existing file
                if (this.Offset == 0 && File.Exists(this.LocalFilePath))
                {
                    // File.Create truncates an existing file to zero length so bytes from an
                    // older, longer file cannot remain, and Close frees the handle before the
                    // FileStream below opens it.
                    File.Create(this.LocalFilePath).Close();
                }

                //download total file size in bytes
                Int64 totalSize = 0;
                switch (this.Update_Type)
                {
                    case Type.INCREMENTAL_DOWNLOAD:
                        totalSize = this.proxy.GetIncrementalUpdateFileSize(this.RemoteFileName, this.UserGUID);
                        break;
                    case Type.PNC_DOWNLOAD:
                        totalSize = this.proxy.GetPNCUpdateFileSize(this.RemoteFileName, this.UserGUID);
                        break;
                    default:
                        totalSize = this.proxy.GetFullUpdateFileSize(this.RemoteFileName, this.UserGUID);
                        break;
                }
                // Formatted once, because the total is shown unchanged in every status line.
                string totalSizeString = CalcFileSize(totalSize);

                //download each chunk
                using (FileStream oFStream = new FileStream(this.LocalFilePath, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    oFStream.Seek(this.Offset, SeekOrigin.Begin);

                    // Offset grows by the length the server actually returns, which may be less
                    // than ChunkSize.
                    while (this.Offset < totalSize)
                    {
                        chunkData = new byte[0];

                        # region Calculate/Set ChunkSize

                        //Setup Calculation and tabulation vars
                        if (this.AutoSetChunkSize)
                        {
                            // Sampling: loop 0 of each window starts the timer and loop 1 resizes
                            // the chunk before its request.
                            int loopType = loopCount % ChunkSizeSampleInterval;
                            switch (loopType)
                            {
                                //Start Timer
                                case 0:
                                    this.StartTime = DateTime.Now;
                                    break;

                                //Do Calculation
                                case 1:
                                    this.CalcAndSetChunkSize();
                                    break;
                            }
                        }
                        # endregion Calculate/Set ChunkSize

                        try
                        {
                            switch (this.Update_Type)
                            {
                                case Type.INCREMENTAL_DOWNLOAD:
                                    chunkData = this.proxy.GetIncrementalUpdateFileChunk(this.RemoteFileName, this.Offset, this.ChunkSize, this.UserGUID);
                                    break;
                                case Type.PNC_DOWNLOAD:
                                    chunkData = this.proxy.GetPNCUpdateFileChunk(this.RemoteFileName, this.Offset, this.ChunkSize, this.UserGUID);
                                    break;
                                default:
                                    chunkData = this.proxy.GetFullUpdateFileChunk(this.RemoteFileName, this.Offset, this.ChunkSize, this.UserGUID);
                                    break;
                            }

                            //Write to file
                            oFStream.Write(chunkData, 0, chunkData.Length);

                            //Increment Offset
                            this.Offset += chunkData.Length;
                            // A success clears the failure count, so earlier failures do not count
                            // toward MaxRetries.
                            NumRetries = 0;
                        }
                        catch (Exception ex)
                        {
                            // Short-circuit order matters: a serious error throws without touching
                            // the counter, and otherwise the pre-increment counts this failure;
                            // with MaxRetries 50 the 50th failure in a row throws, carrying the
                            // inner exception's message too. Fewer failures sleep 500 ms and
                            // repeat the same offset.
                            if (this.CheckForSeriousError(ex.Message) || ++ NumRetries >= this.MaxRetries) 
                            {
                                oFStream.Close();

                                string strTrueMessage = ex.Message;
                                if (ex.InnerException != null) 
                                {
                                    strTrueMessage += Environment.NewLine + ex.InnerException.Message;
                                }
                                throw new ClientDbUpdaterException( FileTransferFailure.max_retries_error_download, strTrueMessage );
                            }

                            // Wait a little, try again
                            Thread.Sleep(500);
                        }

                        // STATUS
                        string strDescription = string.Format("{0} : {1} / {2} - {3}",
                            Path.GetFileName(this.LocalFilePath),
                            CalcFileSize(this.Offset),
                            totalSizeString,
                            CalcFileSize(ChunkSize));

                        // The first argument is the byte count of this chunk, not the file
                        // position; after a failed request chunkData is empty, so 0 is reported.
                        OnReportProgress(new ReportProgressEventArgs(chunkData.Length, UpdateSteps.None, strDescription, worker));
                        loopCount++;

                        // Checked once per chunk, so cancellation takes effect after the current
                        // request finishes.
                        if (worker.CancellationPending)
                        {
                            oFStream.Close();
                            e.Cancel = true;
                            return ChunkSize;   // return chunk size used before being cancelled
                        }
                    }// while(Offset < TotalSize)

                    oFStream.Close();
                }// using (FileStream output_stream = new FileStream

                // STATUS
                string strDescription2 = string.Format("{0} : {1} / {2} - {3}",
                    Path.GetFileName(this.LocalFilePath),
                    CalcFileSize(this.Offset),
                    totalSizeString,
                    CalcFileSize(ChunkSize));

                // Final status line with 0 new bytes, so listeners see the finished total before
                // hashing starts.
                OnReportProgress(new ReportProgressEventArgs(0, UpdateSteps.None, strDescription2, worker));


                if (this.IncludeHashVerification)
                {
                    string strDescription3 = string.Format("{0}", Path.GetFileName(this.LocalFilePath));
                    // Tells listeners that the hash step has begun, since it can take up to the
                    // raised timeout.
                    OnReportProgress(new ReportProgressEventArgs(0, UpdateSteps.Checking_hash, strDescription3, worker));

                    this.HashThread = new Thread(this.CheckLocalFileHash);
                    this.HashThread.Start();

                    oldTimeout = this.proxy.Timeout;

                    this.proxy.Timeout = 600000;
                    switch (this.Update_Type)
                    {
                        case Type.INCREMENTAL_DOWNLOAD:
                            this.RemoteFileHash = this.proxy.GetIncrementalUpdateFileHash(this.RemoteFileName, this.UserGUID);
                            break;
                        case Type.PNC_DOWNLOAD:
                            this.RemoteFileHash = this.proxy.GetPNCUpdateFileHash(this.RemoteFileName, this.UserGUID);
                            break;
                        default:
                            this.RemoteFileHash = this.proxy.GetFullUpdateFileHash(this.RemoteFileName, this.UserGUID);
                            break;
                    }
                    this.proxy.Timeout = oldTimeout;
                    this.HashThread.Join();


                    if (this.LocalFileHash != this.RemoteFileHash)
                    {
                        throw new ClientDbUpdaterException( FileTransferFailure.hash_error_download, LocalFileHash, RemoteFileHash );
                    }
                }
            }
            finally
            {
                if (this.HashThread != null && this.HashThread.IsAlive)
                {
                    this.HashThread.Abort();
                }
            }

            return ChunkSize;
        }

        /// <summary>
        /// Downloads over HTTP from a base URL returned by GetFullUpdateUrl and checks the hash
        /// with GetFullUpdateFileHash, whatever Update_Type is set to. Returns the web client's
        /// error text, with e.Result set to false, or an empty string on success; a hash mismatch
        /// throws instead.
        /// </summary>
        public String DownloadHttp(BackgroundWorker worker, DoWorkEventArgs e)
        {
            var localError = string.Empty;
            string remoteUrl;
            int oldTimeout;
            MyWebClient webClient;

            // These three counters are captured by both event handlers below and hold their state
            // between progress events of this one call.
            long previousBytesReceived = 0;
            long bytesNotNotified = 0;
            long cumulativeBytes = 0;

            // Guards the single ReportProgress call in a threshold crossing and is set back to
            // false right after it.
            bool isReportProgressInCurrentChunk = false;


            try
            {

                this.LocalFilePath = this.LocalSaveFolder.TrimEnd(new char[] { '\\' }) + @"\" + this.RemoteFileName;

                this.worker = worker;

                webClient = new MyWebClient(60000, 30000, 15000);

                try
                {
                    if (!string.IsNullOrEmpty(localError))
                    return localError;


                    // On error the exception goes to the client's AbortDownload. On normal
                    // completion the byte count joins cumulativeBytes and the file size joins the
                    // totalBytes field, so later HTTP downloads on this instance include it in
                    // speed figures. A cancelled download adds nothing.
                    webClient.DownloadFileCompleted += delegate(object sender, AsyncCompletedEventArgs ace)
                    {
                        if (ace.Error != null)
                        {
                            webClient.AbortDownload(ace.Error);
                            return;
                        }

                        if (!ace.Cancelled)
                        {
                            cumulativeBytes += previousBytesReceived;
                            this.totalBytes += new FileInfo(this.LocalFilePath).Length;
                        }
                    };


                    webClient.DownloadProgressChanged += delegate(object sender, DownloadProgressChangedEventArgs dpce)
                    {
                        // Bytes gained since the previous event; events at 30000 and then 80000
                        // bytes received give 50000.
                        long bytesIncreasedSinceLastPub = dpce.BytesReceived - previousBytesReceived;

                        previousBytesReceived = dpce.BytesReceived;

                        bytesNotNotified += bytesIncreasedSinceLastPub;

                        this.totalBytesTransferred = cumulativeBytes + dpce.BytesReceived;

                        double bytes_per_second = 0;
                        // Speed stays 0 until the public stopwatch sw shows elapsed time, and this
                        // class never starts it. Once it runs, speed is all bytes of earlier
                        // completed files plus the current file's length on disk, divided by
                        // elapsed seconds.
                        if( this.sw.Elapsed.TotalSeconds > 0 )
                        {
                            var file_size = new System.IO.FileInfo(this.LocalFilePath);
                            bytes_per_second 
                                = (this.totalBytes + file_size.Length) / this.sw.Elapsed.TotalSeconds;
                        }

                        // Use a bigger notification threshold if transfer speed is over a megabyte/second
                        long notification_threshold = SetNotificationThreshold(bytes_per_second);

                        string description = string.Empty;

                        // Progress is sent only once unreported bytes pass the threshold, and all
                        // of them go in one report. With the 51200 threshold, two 30000-byte
                        // deltas give 30000 (no report) and then 60000, which is reported before
                        // the count returns to 0.
                        if (bytesNotNotified > notification_threshold)
                        {

                            description = string.Format("{0} : {1} % Complete ( {2} / {3} ) - {4} /s",
                                this.RemoteFileName,
                                dpce.ProgressPercentage,
                                CalcFileSize(dpce.BytesReceived),
                                CalcFileSize(dpce.TotalBytesToReceive),
                                CalcFileSize((long)bytes_per_second));

                            if (!isReportProgressInCurrentChunk) {
                                isReportProgressInCurrentChunk = true;
                                OnReportProgress(new ReportProgressEventArgs(
                                    bytesNotNotified
                                    , UpdateSteps.None
                                    , description
                                    , this.worker));    
                            }

                            isReportProgressInCurrentChunk = false;

                            bytesNotNotified = 0;

                        }

                        webClient.TimerChange();

                        // Check if the user cancelled this thread, and cancel the Http download async method if so
                        if (worker.CancellationPending)
                        {
                            webClient.CancelAsync();
                            e.Cancel = true;
                        }
                    };

                    string urlBase = this.proxy.GetFullUpdateUrl( this.UserGUID );

                    // Trailing slashes are trimmed before one is added, so a base with or without
                    // a final slash gives the same URL.
                    remoteUrl = urlBase.TrimEnd(new char[] { '/' }) + "/" + this.RemoteFileName;
                    webClient.DownloadFileWithEvents(remoteUrl, this.LocalFilePath);

                    // Returns the client's error text instead of throwing, and no hash check is
                    // made.
                    if (webClient.HasError)
                    {
                        e.Result = false;
                        return webClient.Error;
                    }

                    if (this.IncludeHashVerification && !worker.CancellationPending)
                    {
                        OnReportProgress(new ReportProgressEventArgs(
                            0
                            , UpdateSteps.Checking_hash
                            , Path.GetFileName(this.LocalFilePath)
                            , worker));

                        this.HashThread = new Thread(this.CheckLocalFileHash);
                        this.HashThread.Start();

                        oldTimeout = this.proxy.Timeout;

                        this.proxy.Timeout = 600000;
                        this.RemoteFileHash = this.proxy.GetFullUpdateFileHash(this.RemoteFileName, this.UserGUID);
                        this.proxy.Timeout = oldTimeout;

                        this.HashThread.Join();

                        if (this.LocalFileHash != this.RemoteFileHash)
                        {
                            throw new ClientDbUpdaterException(FileTransferFailure.hash_error_download, this.LocalFileHash, this.RemoteFileHash);
                        }
                    }
                }
                finally
                {
                    // webClient is always assigned before the inner try, so it is disposed on
                    // success, error return or exception alike.
                    if (webClient != null)
                    {
                        webClient.Dispose();
                    }
                }

                return localError;
            }
            finally
            {
                if (this.HashThread != null && this.HashThread.IsAlive)
                {
                    this.HashThread.Abort();
                }
            }
        }


        /// <summary>
        /// Returns 1048576 bytes (1 MB) when speed is over 1 MB per second, or 51200 bytes (50 KB)
        /// otherwise, including at speed 0.
        /// </summary>
        private static long SetNotificationThreshold(double bps)
        {
            long threshold = 0;
            if (bps > 1048576)
            {
                threshold = 1048576;
            }
            else
            {
                threshold = 51200;
            }

            return threshold;
        }
        /// <summary>
        /// Reads the whole file into memory and sends it in one call under its file name, then
        /// verifies it through the matching remote hash call. A missing file throws before any
        /// service call is made.
        /// </summary>
        public void Upload()
        {
            try
            {
                this.MaxRequestLength = Math.Max(1, this.proxy.GetMaxRequestLength() * 1024 - 2048);

                this.LocalFileName = Path.GetFileName(this.LocalFilePath);

                if (!File.Exists(this.LocalFilePath))
                {
                    throw new ClientDbUpdaterException(FileTransferFailure.file_not_found,LocalFilePath);
                }

                byte[] fileData = File.ReadAllBytes(this.LocalFilePath);
                int oldTimeout;

                switch (this.Upload_Type)
                {
                    case UploadType.PROGRAMMING_LOG:
                        this.proxy.UploadProgrammingLogFile(this.LocalFileName, fileData, this.UserGUID);
                        break;
                    default:
                        this.proxy.UploadDiagnosticLogFile(this.LocalFileName, fileData, this.UserGUID);
                        break;
                }

                if (this.IncludeHashVerification)
                {
                    this.HashThread = new Thread(this.CheckLocalFileHash);
                    this.HashThread.Start();

                    oldTimeout = this.proxy.Timeout;

                    this.proxy.Timeout = 600000;
                    
                    switch (this.Upload_Type)
                    {
                        case UploadType.PROGRAMMING_LOG:
                            this.RemoteFileHash = this.proxy.GetProgrammingLogFileHash(this.LocalFileName, this.UserGUID);
                            break;
                        default:
                            this.RemoteFileHash = this.proxy.GetDiagnosticLogFileHash(this.LocalFileName, this.UserGUID);
                            break;
                    }

                    this.proxy.Timeout = oldTimeout;

                    this.HashThread.Join();

                    if (this.LocalFileHash != this.RemoteFileHash)
                    {
                        throw new ClientDbUpdaterException(FileTransferFailure.hash_error_upload, this.LocalFileHash, this.RemoteFileHash);
                    }
                }
            }
            finally
            {
                if (this.HashThread != null && this.HashThread.IsAlive)
                {
                    this.HashThread.Abort();
                }
            }
        }

        /// <summary>
        /// Reads the file in ChunkSize pieces and sends each one with its offset, retrying the same
        /// bytes after a failure. Returns the final chunk size, or 0 when cancelled, in which case
        /// no hash check is made.
        /// </summary>
        public Int64 UploadWithChunk(BackgroundWorker worker, DoWorkEventArgs e)
        {

            try
            {
                this.MaxRequestLength = Math.Max(1, this.proxy.GetMaxRequestLength() * 1024 - 2048);

                this.Offset = 0;
                Int32 loopCount = 0;

                //Setup upload vars
                this.NumRetries = 0;

                LocalFileName = Path.GetFileName(this.LocalFilePath);


                if (AutoSetChunkSize)
                {
                    // Every automatic upload starts from 16 KB, whatever size a previous transfer
                    // reached.
                    ChunkSize = DEFAULT_CHUNK_SIZE; // Slow start for first 3-5 chunks
                }

                if (!File.Exists(this.LocalFilePath))
                {
                    throw new ClientDbUpdaterException( FileTransferFailure.file_not_found, LocalFilePath );
                }

                FileInfo fi = new FileInfo(this.LocalFilePath);
                // A local variable that hides the field of the same name; it is used only for
                // status text.
                long totalBytes = fi.Length;

                string totalBytesString = CalcFileSize(totalBytes);

                // Sized to ChunkSize and replaced whenever a recalculation or a short read changes
                // the size.
                byte[] file_bytes = new byte[this.ChunkSize];

                using (FileStream iFS = new FileStream(this.LocalFilePath, FileMode.Open, FileAccess.Read))
                {
                    iFS.Position = this.Offset;

                    int chunk_bytes_uploaded;
                    do
                    {
                        // Initially, file_bytes.Length = ChunkSize, so if this is the last chunk
                        // it could be much smaller, then we need to resize certain vars.
                        chunk_bytes_uploaded = iFS.Read(file_bytes, 0, this.ChunkSize);

                        // A short read means the end of the file. For a 40000-byte file at 16384
                        // the reads return 16384, 16384 and 7232, so the buffer and ChunkSize
                        // shrink to 7232 and only real bytes are sent. The next read returns 0,
                        // which leaves an empty buffer.
                        if (chunk_bytes_uploaded != file_bytes.Length)
                        {
                            if (chunk_bytes_uploaded > 0) ChunkSize = chunk_bytes_uploaded;
                            byte[] tempBytes = new byte[chunk_bytes_uploaded];
                            Array.Copy(file_bytes, tempBytes, chunk_bytes_uploaded);
                            file_bytes = tempBytes;
                        }

                        // An empty buffer means nothing is left, so the loop ends without another
                        // service call or report.
                        if (file_bytes.Length == 0)
                        {
                            break;
                        }

                        try
                        {
                            switch (this.Upload_Type)
                            {
                                case UploadType.PROGRAMMING_LOG:
                                    this.proxy.UploadProgrammingLogFileChunk(LocalFileName, file_bytes, this.Offset, this.UserGUID);
                                    break;
                                default:                                    
                                    this.proxy.UploadDiagnosticLogFileChunk(LocalFileName, file_bytes, this.Offset, this.UserGUID);
                                    break;
                            }

                            # region Calculate ChunkSize every 15 chunks

                            if (this.AutoSetChunkSize)
                            {
                                int loopType = loopCount % ChunkSizeSampleInterval;
                                switch (loopType)
                                {
                                    //Start Timer
                                    case 0:
                                        this.StartTime = DateTime.Now;
                                        break;

                                    //Do Calculation
                                    case 1:
                                        // Recalculated only after the upload succeeds, and the
                                        // buffer is reallocated so the next read uses the new
                                        // size.
                                        this.CalcAndSetChunkSize();
                                        file_bytes = new byte[ChunkSize];
                                        break;
                                }
                            }
                            # endregion Calculate ChunkSize every 15 chunks

                            //Increment Offset and File unit total
                            this.Offset += chunk_bytes_uploaded;

                            // STATUS
                            string strDescription = string.Format("{0} : {1} / {2} - {3}",
                                this.LocalFileName,
                                CalcFileSize(this.Offset),
                                totalBytesString,
                                CalcFileSize(this.ChunkSize));


                            OnReportProgress(new ReportProgressEventArgs(file_bytes.Length, UpdateSteps.None, strDescription, worker));
                            this.NumRetries = 0;
                        }
                        catch (Exception ex)
                        {
                            // Rewinds by the bytes just read so the retry sends the same data at
                            // the same Offset.
                            iFS.Position -= chunk_bytes_uploaded;

                            // Same retry rule as the chunked download: serious errors end at once,
                            // otherwise the MaxRetries-th consecutive failure throws.
                            if (this.CheckForSeriousError(ex.Message) || ++NumRetries >= MaxRetries)
                            {
                                iFS.Close();

                                string strTrueMessage = ex.Message;
                                if (ex.InnerException != null)
                                {
                                    strTrueMessage += Environment.NewLine + ex.InnerException.Message;
                                }
                                throw new ClientDbUpdaterException(FileTransferFailure.max_retries_error_upload, strTrueMessage);
                            }

                            // Wait a little, try again
                            Thread.Sleep(500);
                        }

                        loopCount++;

                        // Checked once per chunk, after success or a retry pause.
                        if (worker.CancellationPending)
                        {
                            iFS.Close();
                            e.Cancel = true;
                            return 0;
                        }

                    } while (chunk_bytes_uploaded > 0);

                    iFS.Close();
                }

                if (IncludeHashVerification)
                {
                    string strDescription = string.Format("{0}", LocalFileName);
                    OnReportProgress(new ReportProgressEventArgs(0, UpdateSteps.Checking_hash, strDescription, worker));

                    this.HashThread = new Thread(this.CheckLocalFileHash);
                    this.HashThread.Start();

                    int oldTimeout = this.proxy.Timeout;

                    this.proxy.Timeout = 600000;
                    switch (this.Upload_Type)
                    {
                        case UploadType.PROGRAMMING_LOG:
                            this.RemoteFileHash = this.proxy.GetProgrammingLogFileHash(this.LocalFileName, this.UserGUID);
                            break;
                        default:
                            this.RemoteFileHash = this.proxy.GetDiagnosticLogFileHash(this.LocalFileName, this.UserGUID);
                            break;
                    }
                    this.proxy.Timeout = oldTimeout;
                    this.HashThread.Join();


                    if (this.LocalFileHash != this.RemoteFileHash)
                    {
                        throw new ClientDbUpdaterException(FileTransferFailure.hash_error_upload, this.LocalFileHash, this.RemoteFileHash);
                    }
                }
            }
            finally
            {
                if (this.HashThread != null && this.HashThread.IsAlive)
                {
                    this.HashThread.Abort();
                }
            }

            return this.ChunkSize;
        }

        /// <summary>
        /// Divides by 1024³ first and then by a step 1024 times smaller each time, using the first
        /// unit the value strictly exceeds. 1536 gives "1.50 KB", exactly 1024 gives "1024.00
        /// Bytes", and 0 or 1 reach the end and give "0 Bytes".
        /// </summary>
        private string CalcFileSize(long numBytes)
        {
            string[] Size = { "GB", "MB", "KB", "Bytes" };

            long lMaxSize = (long)Math.Pow(1024, Size.Length - 1);

            foreach (string strUnit in Size)
            {
                if (numBytes > lMaxSize)
                {
                    decimal i = decimal.Divide(numBytes, lMaxSize);
                    return string.Format("{0:0.00} {1}", i, strUnit);
                }

                lMaxSize /= 1024;
            }

            return "0 Bytes";
        }

        private double ConvertKilobytesToMegabytes(long kilobytes)
        {
            return kilobytes / 1024f;
        }

        /// <summary>
        /// Computes the MD5 of the whole file and returns it as uppercase hex pairs joined by
        /// hyphens. FileShare.ReadWrite lets it open a file that another handle still has open for
        /// writing.
        /// </summary>
        private string CalcFileHash(string filePath)
        {
            // Initialize a new instance of the MD5CryptoServiceProvider class.
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();

            byte[] filetodigest;

            using (FileStream r = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 4096))
            {
                // Compute the original file. 
                filetodigest = md5.ComputeHash(r);
                r.Close();
            }

            //.NET ALGORITHM TO GET HASH STRING
            return BitConverter.ToString(filetodigest);
        }

        /// <summary>
        /// Entry point for HashThread; it stores the result in the shared field instead of
        /// returning it.
        /// </summary>
        private void CheckLocalFileHash()
        {
            LocalFileHash = CalcFileHash(LocalFilePath);
        }

        /// <summary>
        /// Scales the current size by the measured speed. For 16384 bytes in 200 ms that is 81.92
        /// bytes/ms, times 800 gives 65536, which is then clamped between 4096 and
        /// MaxRequestLength. A zero duration gives infinite speed and so the maximum.
        /// </summary>
        private void CalcAndSetChunkSize()
        {
            double durationMs = DateTime.Now.Subtract(this.StartTime).TotalMilliseconds;
            double bytesPerMs = ChunkSize / durationMs;
            double newChunkSize = bytesPerMs * this.PreferredTransferDuration;

            this.ChunkSize = (int)Math.Min(this.MaxRequestLength
                    , Math.Max(4096, newChunkSize)
            );

            //Event
            string strChunkUsed = string.Format(
                    this.CalcFileSize(
                            this.ChunkSize)
                    , this.ChunkSize == this.MaxRequestLength ? " (max)" : ""
            );

            // Raised only when subscribed; the formatted size text is passed as sender.
            if (ChunkSizeChanged != null)
            {
                ChunkSizeChanged(strChunkUsed, EventArgs.Empty);
            }
        }

        #region ReportProgress Event

        // This event will trigger the client side to call its UpdateStatus method with the progress passed in the object's custom fields
        // This is different from AutoSetChunkSize's event
        public event ReportProgressEventHandler ReportProgress;

        /// <summary>
        /// Raises ReportProgress only when it has subscribers; handlers run on the calling thread,
        /// which is the worker thread or the web client's event thread.
        /// </summary>
        protected virtual void OnReportProgress(ReportProgressEventArgs e)
        {
            if (this.ReportProgress != null)
            {
                this.ReportProgress(this, e);
            }
        }

        #endregion
    }

    /// <summary>
    /// Immutable progress data. In the transfer methods OffSet holds the number of bytes moved
    /// since the last report, or 0 for status-only reports, not a file position.
    /// </summary>
    public class ReportProgressEventArgs : EventArgs
	{
		private UpdateSteps _step;
		private long _offset;
		private string _description;
		private BackgroundWorker _worker;

        public ReportProgressEventArgs(long offset, UpdateSteps step, string description, BackgroundWorker worker )
		{
			_step		= step;
			_offset		= offset;
			_description= description;
			_worker		= worker;
		}


		public UpdateSteps Step
		{
			get
			{				
				return _step;
			}
		}
	
		public long OffSet
		{
			get
			{
				return _offset;
			}
		}

        public string Description
		{
			get
			{
				return _description;
			}
		}

        public BackgroundWorker Worker 
        {
            get {
                return this._worker;
            }
        }
	}

}
