/*
 * Turns timed read and write tables into per-tick work lists on its own thread, through the
 * MainLoop of InternalThread. Callers load tables with the Fill and Clear methods, and Execute
 * runs repeatedly on the worker thread. On each tick of parent.TimeResolution milliseconds,
 * Execute adds due write items to TransmittedData.DataToWrite and due read items to DataToRead,
 * then sets ReadyFlag. The two local collections and the TransmittedData object are shared between
 * the caller and the worker, so each one is touched only under a lock on itself.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Collections;
using Sytavio.RENBETIX.Utils;

namespace Soldenix.Wg.Lpd.Daas
{
    internal class TimeManager : InternalThread
    {
        /// <summary>
        /// Private copies of the caller's tables, so later changes to the caller's collections do
        /// not reach the worker thread.
        /// </summary>
        private RciCollection _readCollection = new RciCollection();
        private RciCollection _writeCollection = new RciCollection();

        //Field used as a timer
        private long startTicks;
        /// <summary>
        /// Elapsed milliseconds rounded down to a multiple of TimeResolution at the last processed
        /// tick; for example, with a resolution of 10 and 37 ms elapsed it becomes 30.
        /// </summary>
        private long alignedMSCounter;
        private long MSCounter;

        //Auxiliary fields of the TimeManagerClass
        private ArrayList _sortedWriteCollection = new ArrayList();
        /// <summary>
        /// Position of the next write item to hand out; when it equals the count of a sequence that
        /// is not looped, no further writes occur.
        /// </summary>
        private int writeItemIndex;
        private long writeItemStartTime;
        /// <summary>
        /// Aligned delay of the last written item, which must pass before the next one is written;
        /// a negative value halts writing until ResumeWriting.
        /// </summary>
        private long previousAlignedDelta ;
        /// <summary>
        /// Waited on together with stopFlag, so a stop request ends the wait in Execute early.
        /// </summary>
        ManualResetEvent sleepFlag = new ManualResetEvent(false);

        public TimeManager(RCWorker parent)
            : base(parent)
        {
            //Update  MS counter
            startTicks = HighResClock.NowTicks;
        }

        /// <summary>
        /// Runs before each thread start, so the millisecond counters restart from zero for every
        /// run.
        /// </summary>
        protected override void OnStart()
        {
            alignedMSCounter = 0;
            MSCounter = 0;
            startTicks = HighResClock.NowTicks;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                sleepFlag.Close();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Replaces the read table and clears pending reads in TransmittedData, so items queued for
        /// the old table are not delivered under the new Id.
        /// </summary>
        public void FillReadCollection(RciCollection readCollection)
        {
            lock (_readCollection)
            {
                _readCollection.Id = readCollection.Id;
                _readCollection.Clear();
                foreach (RemoteControlItem rci in readCollection)
                {
                    _readCollection.Add(rci);
                }
            }
            if (TransmittedData != null)
            {
                lock (TransmittedData)
                {
                    TransmittedData.ReadyFlag.Reset();
                    TransmittedData.DataToRead.Clear();
                    TransmittedData.DataToRead.Id = readCollection.Id;
                }
            }
        }
        public void ClearReadCollection()
        {
            lock (_readCollection)
            {
                _readCollection.Clear();
            }
            if (TransmittedData != null)
            {
                lock (TransmittedData)
                {
                    TransmittedData.ReadyFlag.Reset();
                    TransmittedData.DataToRead.Clear();
                }
            }
        }

        /// <summary>
        /// Sorts the items with RCIComparer and resets the index, delay and start time, so the
        /// sequence restarts from its first item on the next tick.
        /// </summary>
        public void FillWriteCollection(RciCollection writeCollection)
        {
            lock (_writeCollection)
            {
                _sortedWriteCollection.Clear();
                _sortedWriteCollection.AddRange(writeCollection);
                _sortedWriteCollection.Sort(new RCIComparer());            
                _writeCollection.Id = writeCollection.Id;
                _writeCollection.Clear();
                foreach (RemoteControlItem rci in _sortedWriteCollection)
                {
                    _writeCollection.Add(rci);
                }
                writeItemIndex = 0;
                previousAlignedDelta = 0;
                writeItemStartTime = 0;

            }
            if (TransmittedData != null)
            {
                lock (TransmittedData)
                {
                    TransmittedData.ReadyFlag.Reset();
                    TransmittedData.DataToWrite.Clear();
                    TransmittedData.DataToWrite.Id = writeCollection.Id;
                }
            }
        }
        public void ClearWriteCollection()
        {
            lock (_writeCollection)
            {
                _writeCollection.Clear();
            }

            if (TransmittedData != null)
            {
                lock (TransmittedData)
                {
                    TransmittedData.ReadyFlag.Reset();
                    TransmittedData.DataToWrite.Clear();
                }
            }

        }
        /// <summary>
        /// Resume the writing of a collection after a soft error on the writing of a RemoteControlItem.
        /// </summary>
        public void ResumeWriting()
        {
            // Setting the delay back to zero lets the write loop continue with the item that
            // follows the one with a negative DeltaMS.
            previousAlignedDelta = 0;

        }
        
        protected override void Execute()
        {
            WaitHandle[] handles = new WaitHandle[] { sleepFlag, stopFlag };

            // Sleeps for up to half a resolution period, so ticks are checked at least twice per
            // period.
            WaitHandle.WaitAny(handles, parent.TimeResolution / 2, false);
             if (stopFlag.WaitOne(0, false))
             {
                    return;
             }
             if (TransmittedData == null)
             {
                 throw new NullReferenceException("bind table manager with transmited data");
             }
             if (_readCollection.Count == 0 && _writeCollection.Count == 0)
             {
                    return;		//Nothing to update - what the point?
             }

            //1.Update  MS counter
            MSCounter = ((HighResClock.CalcTimeSpan(startTicks).Ticks) / 10000);

            long alignedDelta;
            // Work is done only once a full resolution period has passed since the last aligned
            // tick; shorter wakeups return without any change.
            if (MSCounter >= (alignedMSCounter + parent.TimeResolution))
            {
                alignedMSCounter = (MSCounter / parent.TimeResolution) * parent.TimeResolution;
                lock (TransmittedData)
                {
                    //Transfer the write items
                    if (writeItemIndex < _writeCollection.Count)
                    {
                        int writtenThisTick = 0;
                        // The loop stops when the previous item's delay has not yet passed, when
                        // writing is halted by a negative delay, or after one item per table entry
                        // in this tick.
                        while ((alignedMSCounter - writeItemStartTime) >= previousAlignedDelta
                            && previousAlignedDelta >=0 && writtenThisTick < _writeCollection.Count)
                        {
                            RemoteControlItem rcItem = _writeCollection[writeItemIndex];
                            if (rcItem == null)
                            { 
                                break; 
                            }
                            // A negative DeltaMS is kept as is and stored as previousAlignedDelta,
                            // which halts the write loop.
                            if (rcItem.DeltaMS < 0)
                            {
                                alignedDelta = rcItem.DeltaMS;
                            }
                            else
                            {
                                // Rounds the delay up to a whole number of periods: DeltaMS 25
                                // with resolution 10 gives 20, plus 10 for the remainder, so 30.
                                alignedDelta = (rcItem.DeltaMS / parent.TimeResolution) * parent.TimeResolution;
                                if ((rcItem.DeltaMS % parent.TimeResolution) != 0)
                                {
                                    alignedDelta += parent.TimeResolution;
                                }
                            }
                            TransmittedData.DataToWrite.Add(rcItem);
                            previousAlignedDelta = alignedDelta;

                            writeItemStartTime = alignedMSCounter;
                            writeItemIndex++;
                            writtenThisTick++;
                            if (writeItemIndex == _writeCollection.Count && parent._looped)
                            {
                                // A looped sequence wraps to the first item and keeps going in the
                                // same loop while the delays allow, at most one pass per tick.
                                writeItemIndex = 0;
                            }
                        }
                    }

                    //Transfer the read items
                    lock (_readCollection)
                    {
                    foreach (RemoteControlItem rcItem in _readCollection)
                    {
                        // Items with DeltaMS 0 and, after the check below, negative DeltaMS are
                        // never queued for reading.
                        if (rcItem.DeltaMS == 0)
                        {
                            continue;
                        }
                         alignedDelta = (rcItem.DeltaMS / parent.TimeResolution) * parent.TimeResolution;
                        if ((rcItem.DeltaMS % parent.TimeResolution) != 0)
                        {
                            alignedDelta += parent.TimeResolution;
                        }
                        if (rcItem.DeltaMS < 0)
                        {
                            alignedDelta = 0;
                        }
                        // A read item is queued on each tick that is a multiple of its aligned
                        // period: DeltaMS 25 at resolution 10 gives 30, so it is read at 30, 60,
                        // 90 ms.
                        if ((alignedDelta != 0) && ((alignedMSCounter % alignedDelta) == 0))
                        {
                            TransmittedData.DataToRead.Add(rcItem);
                        }
                    }
                    }
                    TransmittedData.PoolTime = HighResClock.NowTicks;
                    // Signals waiting consumers that this tick's lists are filled; the Fill and
                    // Clear methods reset the flag.
                    TransmittedData.ReadyFlag.Set();
                }
            }

        }
    }
}
