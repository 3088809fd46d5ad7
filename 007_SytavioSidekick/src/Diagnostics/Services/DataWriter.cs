/*
 * Writes a byte array to a board's memory in packets of the configured writing buffer size,
 * through an IMemorySetSender that reports success per packet. Setup stores the board, the start
 * address and the data, and clears the cancel flag. Execute runs the write loop, times it and sets
 * WriteSuccess, which is true only when every sent packet succeeded and no cancel happened.
 * Progress goes as a percentage to an optional callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sytavio.Sidekick.Diagnostics.Interfaces;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
using Sytavio.Sidekick.Compliance;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.Sidekick.Diagnostics.Utilities;
using Sytavio.MIT.Utilities;

namespace Sytavio.Sidekick.Diagnostics.Services
{
    public class DataWriter : IDataWriter, ILongOperation
    {
        [Unity.Dependency]
        public IDiagnosticsSettings Settings { get; set; }

        [Unity.Dependency]
        public ILogger Logger { get; set; }

        [Unity.Dependency]
        public ITimeService TimeService { get; set; }

        [Unity.Dependency]
        public IMemorySetSender Sender { get { return sender; } set { sender = value; } }

        private bool _cancel = false;
        private IMemorySetSender sender;

        #region IDataWriter Members

        private DateTime StartTime { get; set; }
        
        private BoardId Board { get; set; }
        private byte[] ContentsToWrite { get; set; }
        private UInt32 StartAddress { get; set; }

        public TimeSpan Duration { get; private set; }

        public void Execute( Action<byte> progressNotifier = null)
        {
            if (progressNotifier != null)
            {
                ProgressReport += new ProgressReportHandler(progressNotifier);
            }
            else
            {
                // Gives the event a no-op handler so the unconditional ProgressReport calls in
                // Write never invoke null.
                ProgressReport = (b) => { };
            }

            StartTime = TimeService.Now();

            WriteSuccess = Write() && !_cancel;

            Duration = TimeService.TimePassedSince(StartTime);
        }

        public void Cancel()
        {
            _cancel = true;

            // Write can return true after cancellation; Execute still reports no success then.
            WriteSuccess = false;
        }

        public bool WriteSuccess { get; private set; }

        public void Setup(BoardId board, UInt32 startAddress, byte[] contentsToWrite) 
        {
            _cancel = false;
            Board = board;
            StartAddress = startAddress;
            ContentsToWrite = contentsToWrite;
        }

        #endregion

        private event ProgressReportHandler ProgressReport;
        /// <summary>
        /// Each pass takes the next WritingBufferSize bytes after those already written. The loop
        /// stops on cancel, on an empty slice, on a failed send or when ContentsToWrite is null.
        /// </summary>
        private bool Write()
        {
            UInt32 currentStartAddress = this.StartAddress;
            UInt32 totalWrittenBytes = 0;
            bool currentWriteOk = true;
            while (!_cancel)
            {
                if (ContentsToWrite != null)
                {
                    IEnumerable<byte> currentWholeBlock = ContentsToWrite.Skip((int)totalWrittenBytes).Take((int)Settings.WritingBufferSize);
                    Int32 currentPacketSize = currentWholeBlock.Count();
                    if (currentPacketSize > 0)
                    {
                        Logger.Log("Writing {0} bytes at address {1:X}.", currentPacketSize, currentStartAddress);
                        currentWriteOk = Sender.Send(
                           Board,
                            currentStartAddress,
                            currentWholeBlock.ToArray()
                            );
                        if (currentWriteOk)
                        {
                            currentStartAddress += Settings.WritingBufferSize;
                            // Progress follows the address, which advances by a whole buffer even
                            // for a shorter last packet. For 1000 bytes with a buffer of 256, the
                            // packets are 256, 256, 256 and 232 and the totals are 256, 512, 768
                            // and 1024, and the next Skip(1024) is empty, which ends the loop.
                            totalWrittenBytes = currentStartAddress - this.StartAddress;
                            ProgressReport(ComputePercentage(totalWrittenBytes));
                        }
                        else
                        {
                            Logger.Log(LogLevel.Important, "Failure writing {0} bytes starting at address {1}.", currentPacketSize, currentStartAddress);
                            break;
                        }
                    }
                    else
                    {
                        Logger.Log("Exiting because nothing else to write");
                        break;
                    }
                } 
                else
                {
                    Logger.Log(LogLevel.Important, "Exiting because null object was passed for writing.");
                    break;
                }
            }

            // The result reflects only the last send, since a failed send breaks out right away.
            return currentWriteOk;

        }

        /// <summary>
        /// Rounds up and caps at 100: with 1000 bytes, 768 written gives 76.8, reported as 77, and
        /// 1024 gives 102.4, reported as 100. It is only called after a successful send, so the
        /// array is non-empty.
        /// </summary>
        private byte ComputePercentage(UInt32 writtenLength)
        {
            var tmp = Math.Ceiling((float)writtenLength / this.ContentsToWrite.Length * 100F);
            return (byte)Math.Min(tmp, 100);
            
        }

    }
}
