using System;
using System.ComponentModel;
using System.Net;
using System.Threading;

namespace EMA_Util_Common
{
    /// <summary>
    /// A WebClient that downloads a file with progress events and waits for the end. A download that
    /// receives nothing for stallTimeout ms (TimerChange marks progress) is aborted; the first error
    /// is kept in Error.
    /// </summary>
    public class MyWebClient : WebClient
    {
        private readonly int requestTimeout;
        private readonly int stallTimeout;
        private readonly int checkInterval;
        private readonly ManualResetEvent completed = new ManualResetEvent(false);
        private DateTime lastProgress;

        public MyWebClient(int requestTimeout, int stallTimeout, int checkInterval)
        {
            this.requestTimeout = requestTimeout;
            this.stallTimeout = stallTimeout;
            this.checkInterval = checkInterval;
        }

        public string Error { get; private set; }

        public bool HasError
        {
            get { return Error != null; }
        }

        public void DownloadFileWithEvents(string url, string fileName)
        {
            Error = null;
            // The event and the progress time are reset before the timer starts, so the first tick
            // cannot abort on a previous download's time.
            completed.Reset();
            TimerChange();
            using (new Timer(CheckStall, null, checkInterval, checkInterval))
            {
                DownloadFileAsync(new Uri(url), fileName);
                // This blocks until OnDownloadFileCompleted sets the event, which also happens
                // after a cancel.
                completed.WaitOne();
            }
        }

        /// <summary>
        /// Nothing in this class calls this during a download. Without calls from a progress
        /// handler, the download aborts after stallTimeout even while data arrives.
        /// </summary>
        public void TimerChange()
        {
            lastProgress = DateTime.UtcNow;
        }

        public void AbortDownload(Exception error)
        {
            // The first error wins: a stall message is not replaced by the cancellation error
            // reported at completion.
            if (Error == null)
            {
                Error = error.Message;
            }
            CancelAsync();
        }

        private void CheckStall(object state)
        {
            // Example: with stallTimeout 30000 and the last progress 31 s ago, the download is
            // aborted.
            if ((DateTime.UtcNow - lastProgress).TotalMilliseconds > stallTimeout)
            {
                AbortDownload(new WebException("No data received for " + stallTimeout + " ms.", WebExceptionStatus.Timeout));
            }
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest request = base.GetWebRequest(address);
            request.Timeout = requestTimeout;
            return request;
        }

        protected override void OnDownloadFileCompleted(AsyncCompletedEventArgs e)
        {
            base.OnDownloadFileCompleted(e);
            if (e.Error != null && Error == null)
            {
                Error = e.Error.Message;
            }
            completed.Set();
        }
    }
}
