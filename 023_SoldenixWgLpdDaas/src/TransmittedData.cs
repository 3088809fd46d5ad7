using System;
using System.Threading;

namespace Soldenix.Wg.Lpd.Daas
{
    /// <summary>
    /// Class handling the shared data by the class RCWorker, TimeManager, TableManager and TableProccessor
    /// </summary>
    internal class TransmittedData : IDisposable
    {
        /// <summary>
        /// RCICollection holding the RCIs that need to be read from the device
        /// </summary>
        public RciCollection DataToRead
        {
            // Callers lock this TransmittedData instance before touching either collection,
            // because TimeManager fills them from its own thread.
            get { return _dataToRead; }
        }
        /// <summary>
        /// RCICollection holding the RCIs that need to be write from the device
        /// </summary>
        public RciCollection DataToWrite{
            get { return _dataToWrite; }
        }

        private RciCollection _dataToRead = new RciCollection();
        private RciCollection _dataToWrite = new RciCollection();
        private long _poolTime;

        /// <summary>
        /// TimeManager sets this on every timing step and resets it whenever a read or write
        /// collection is filled or cleared.
        /// </summary>
        public ManualResetEvent ReadyFlag = new ManualResetEvent(false);

        /// <summary>
        /// Time in Ticks that represents when the poolint was done
        /// </summary>
        public long PoolTime
        {
            get { return _poolTime; }
            // PoolTime is in HighResClock ticks and is stamped at the end of each TimeManager
            // step.
            set { _poolTime = value; }
        }


        /// <summary>
        /// Calls <see cref="Dispose(bool)"/> to properly clean up - the default for <i>disposing</i> is true
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// Properly disposes the ready flag
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReadyFlag.Close();
            }
        }
    }
}
