using System;
using System.Threading;

namespace Soldenix.Wg.Lpd.Daas
{
    /// <summary>
    /// Base class implementing a thread functionality
    /// </summary>
    internal class InternalThread : IDisposable
    {

        private Thread thread; //Field that holds the thread
        internal ManualResetEvent stopFlag; //Thread's termination flag
        internal ManualResetEvent stopedFlag; //Flag set after thread stopped
        internal RCWorker parent;
        /// <summary>
        /// Hold the data transfered between the tables manager (writer and reader threads) and the main thread (client)
        /// </summary>
        private TransmittedData _transmittedData;

        /// <summary>
        /// Hold the data transfered between the tables manager (writer and reader threads) and the main thread (client)
        /// </summary>
        public TransmittedData TransmittedData
        {
            get {return _transmittedData; }
            set{ _transmittedData = value; }
        }
        /// <summary>
        /// Constructor. Sets the 2 flags (start and stop flags)
        /// </summary>
        protected InternalThread(RCWorker parent)
        {
            this.parent = parent;
            // stopedFlag starts signaled, so Stop before any Start returns at once instead of
            // waiting.
            stopedFlag = new ManualResetEvent(true);
            stopFlag = new ManualResetEvent(false);
        }
        /// <summary>
        /// Calls <see cref="Dispose(bool)"/> to properly clean up - the default for <i>disposing</i> is true
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// Properly disposes thread
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                stopedFlag.Close();
                stopFlag.Close();
            }
        }
        /// <summary>
        /// Method that starts the thread execution
        /// </summary>
        public void Start()
        {
            // Restarting stops the running loop first, and that can throw ThreadStopException.
            if (thread != null && thread.IsAlive)
            {
                Stop();
            }
            
            OnStart();
            // Both flags are reset before the new thread starts, so a stop signal from an earlier
            // run does not end this run at once, and a Stop right after Start waits for this run.
            stopFlag.Reset();
            stopedFlag.Reset();
            thread = new Thread(new ThreadStart(MainLoop));
            thread.Start();
        }
        /// <summary>
        /// Stop thread
        /// </summary>
        public void Stop()
        {
            // Stop waits up to 10 seconds for MainLoop to finish. On timeout it throws
            // ThreadStopException and OnStop is not called.
            stopFlag.Set(); //Signal the thread to end
            if (!stopedFlag.WaitOne(10000, false))
            {
                throw new ThreadStopException("TableManager");
            }
            OnStop();
        }
        private void MainLoop()
        {
            do
            {
                // Execute always runs at least once. The stop flag is checked only between calls,
                // so every Execute must return for Stop to succeed.
                Execute();
            }
            while (!stopFlag.WaitOne(0, false));
            stopedFlag.Set();
        }

        /// <summary>
        /// Method that runs the complete thread cycle.
        /// </summary>
        protected virtual void Execute()
        {

        }
        /// <summary>
        /// Event invoked when the thread is about to start. This can be used to initialize the resources for the thread execution.
        /// </summary>
        protected virtual void OnStart()
        {

        }
        /// <summary>
        /// Event invoked when the thread has stopped.
        /// </summary>
        protected virtual void OnStop()
        {

        }
    }



}
