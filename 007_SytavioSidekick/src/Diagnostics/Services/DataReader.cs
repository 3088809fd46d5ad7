/*
 * Reads memory areas of a board over MACS messages and merges them into one S-record. Setup stores
 * the board and the areas, then Execute reads each area in blocks of the configured buffer size. A
 * block shrinks by one byte whenever a reply arrives short or not at all, and progress goes as a
 * percentage to an optional callback. Each block is a MEMORY_request queued on the outgoing queue,
 * and a temporary listener collects the MEMORY_reply while the reader polls until the reply
 * arrives or the generic time-out passes. Cancel sets a flag checked between blocks and areas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

using Sytavio.Sidekick.Diagnostics.Interfaces;
using Sytavio.Sidekick.Diagnostics.Utilities;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation;
using Sytavio.Sidekick.Compliance;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.MIT.Utilities;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation.Custom;

namespace Sytavio.Sidekick.Diagnostics.Services
{
    public class DataReader : IDataReader, ILongOperation
    {
        /// <summary>
        /// Set by Cancel and polled by the read loops. It is reset at the start of each Read, so a
        /// Cancel issued before Execute has no lasting effect.
        /// </summary>
        bool cancel;

        [Unity.Dependency]
        public ISRecordChunkMerger ChunkMerger { get; set; }

        [Unity.Dependency]
        public IDiagnosticsSettings Settings { get; set; }

        [Unity.Dependency]
        public IMessageNotifier MessageNotifier { get; set; }

        [Unity.Dependency]
        public ILogger Logger { get; set; }

        [Unity.Dependency]
        public ITimeService TimeService { get; set; }

        [Unity.Dependency]
        public IOutgoingQueue OutgoingQueue { get; set; }

        [Unity.Dependency]
        public IMacsAddressInterpreter Interpreter { get; set; }

        private DateTime StartTime { get; set; }

        /// <summary>
        /// Byte counts for progress: TotalReadSize is the sum of all area sizes, and
        /// CurrentReadSize grows with each accepted block.
        /// </summary>
        private UInt32 TotalReadSize { get; set; }
        private UInt32 CurrentReadSize { get; set; }

        #region IDataReader Members

        public Sytavio.RENBETIX.SRec.ISRecord Result { get; private set; }

        private BoardId BoardToExamine { get; set; }

        private MemoryArea[] DataFlashAreas { get; set; }

        public void Cancel()
        {
            this.cancel = true;
            this.Result = null;
        }

        public void Setup(BoardId board, MemoryArea[] dataFlashAreas)
        {
            this.BoardToExamine = board;
            this.DataFlashAreas = dataFlashAreas;
        }

        private event ProgressReportHandler ProgressReport;

        public void Execute(Action<byte> progressNotifier = null)
        {
            // Clears handlers from any earlier Execute so only the current notifier receives
            // progress.
            this.ProgressReport = null;
            if (progressNotifier != null)
            {
                this.ProgressReport += new ProgressReportHandler(progressNotifier);
            }

            this.Result = Read(BoardToExamine, DataFlashAreas);

            // SetTimer resets StartTime before every single request, so this measures the time
            // since the last request was sent.
            this.Duration = TimeService.TimePassedSince(StartTime);
        }

        public TimeSpan Duration { get; private set; }

        #endregion

        private Sytavio.RENBETIX.SRec.ISRecord Read(BoardId board, MemoryArea[] dataFlashAreas)
        {
            this.cancel = false;

            this.SetupProgressReport(dataFlashAreas);
            
            List<SRecordChunk> contents = new List<SRecordChunk>();
            // An area that comes back null, because it was cancelled or read incompletely, is left
            // out, so the merge may cover only some areas.
            foreach (MemoryArea area in dataFlashAreas)
            {
                if (this.cancel)
                {
                    break;
                }

                SRecordChunk rawContents = Read(board, area);
                if (rawContents != null)
                {
                    contents.Add(rawContents);
                }
            }
            
            return ChunkMerger.Merge(contents.ToArray(), MemoryType.FlashInternal);
            
        }

        private void SetupProgressReport(MemoryArea[] dataFlashAreas)
        {
            CurrentReadSize = 0;
            TotalReadSize = 0;
            foreach (MemoryArea area in dataFlashAreas)
            {
                // Addresses are inclusive, hence the +1: an area from 0x100 to 0x1FF adds 256
                // bytes.
                TotalReadSize += area.LastAddress - area.FirstAddress + 1;
            }
        }

        private SRecordChunk Read(BoardId board, MemoryArea area)
        {
            UInt32 bufferSize = Settings.ReadingBufferSize;
            UInt32 first_address = area.FirstAddress;
            // Example with a buffer of 16 and an area from 0x100 to 0x11F: blocks 0x100-0x10F and
            // 0x110-0x11F are read, then last_address becomes 0x12F, the loop ends and no
            // remainder is left.
            UInt32 last_address = first_address + bufferSize - 1;

            Trace.Assert(first_address <= last_address);
            Trace.Assert(bufferSize != 0);

            List<byte> contents = new List<byte>();
            
            while(last_address<=area.LastAddress && !this.cancel && bufferSize>0)
            {
                IEnumerable<byte> rawContents = ReadRawContentsWithAttempts(board, first_address, last_address);
                // A block counts only if the reply holds exactly the requested number of bytes. A
                // short or timed-out reply leaves first_address unchanged, and the same start is
                // retried with one byte less.
                if (rawContents.Count() == bufferSize)
                {
                    first_address += (UInt32)rawContents.Count();
                    contents.AddRange(rawContents);
                    NotifyProgressReport(rawContents);
                }
                else
                {
                    bufferSize--;
                }
                // When the buffer reaches zero, this equals first_address - 1, and no request for
                // the remaining bytes is sent below.
                last_address = first_address + bufferSize - 1;
            }
            //read the remaining chunk
            if (first_address <= area.LastAddress
                && !this.cancel && bufferSize > 0)
            {
                // Reads, in one request, the tail that is smaller than the current buffer, and
                // accepts it only if it is complete.
                IEnumerable<byte> remaining = ReadRawContentsWithAttempts(board, first_address, area.LastAddress);
                if (remaining.Count() == area.LastAddress - first_address + 1)
                {
                    first_address += (UInt32)remaining.Count();
                    contents.AddRange(remaining);
                    NotifyProgressReport(remaining);
                }
            }

            // No contents is retrieved, returning null
            if (cancel || first_address <= area.LastAddress)
            {
                // An area counts as read only once first_address has passed LastAddress; otherwise
                // any bytes gathered for it are dropped.
                return null;
            }

            return new SRecordChunk(area.FirstAddress, contents.ToArray());
        }

        private void NotifyProgressReport(IEnumerable<byte> contents)
        {
            CurrentReadSize += (uint)contents.Count();
            if (this.ProgressReport != null)
            {
                // Convert.ToByte rounds to the nearest whole number: 50 of 128 bytes gives 39.06,
                // reported as 39. Values above 100 are clamped.
                Byte progress = Convert.ToByte(100 * ((float)CurrentReadSize / (float)TotalReadSize));
                if (progress > 100) progress = 100;
                this.ProgressReport(progress);
            }
        }

        private IEnumerable<byte> ReadRawContentsWithAttempts(BoardId board, uint first_address, uint last_address)
        {
            this.Logger.Log(LogLevel.Low, "Reading locations from 0x{0:X2} to 0x{1:X2}...", first_address, last_address);

            List<byte> readContents = new List<byte>();
            bool completed = false;
            
            // The listener is active only for this request. Its callback sets completed, which the
            // polling loop below checks every ReadingPollingPeriod.
            RegistrationToken token = MessageNotifier.GetToken();
            token.Listen<MEMORY_reply>(
                (m, t) =>
                {
                    CopyContents(m, readContents);
                    completed = true;
                }
                );

            token.Activate();

            SetTimer();
            SendReadRequest(board, first_address, last_address);
            
            // On time-out the loop ends with whatever the callback collected, possibly nothing,
            // and the caller treats a wrong byte count as a failed block.
            while (!TimedOutSingleRead())
            {
                if (completed)
                {
                    break;
                }
                TimeService.Sleep(Settings.ReadingPollingPeriod);
            }

            token.Deactivate();

            return readContents;
        }

        private void SendReadRequest(BoardId board, uint first_address, uint last_address)
        {
            // Convert.ToByte throws OverflowException above 255, so a single request may span at
            // most 255 bytes.
            byte size = Convert.ToByte(last_address - first_address + 1);
            byte[] address = new ByteConversion(Endiannes.LittleEndian).GetBytes(first_address);
            // Only the two low address bytes fit in the message, so addresses must stay below
            // 0x10000, which these asserts check.
            Trace.Assert(address.Length == 4);
            Trace.Assert(address[2] == 0);
            Trace.Assert(address[3] == 0);
            // The request always names TS1 as the source board and the examined board as the
            // destination.
            this.OutgoingQueue.Enqueue(
                new MEMORY_request
                {
                    ADDRESS_MSB = address[1],
                    ADDRESS_LSB = address[0],
                    SIZE = size,
                    Source = Interpreter.Encode(Boards.Info[BoardId.TS1].Address),
                    Destination = Interpreter.Encode(Boards.Info[board].Address)
                }
                );
        }

        private void CopyContents(MEMORY_reply m, List<byte> readContents)
        {
            readContents.AddRange(m.Contents);
        }



        private bool TimedOutSingleRead()
        {
            return TimeService.Now() - StartTime > Settings.GenericTimeout;
        }

        private bool TimedOut()
        {
            return TimeService.Now() - StartTime > Settings.GenericTimeout;
        }

        private void SetTimer()
        {
            StartTime = TimeService.Now();
        }
    }
}
