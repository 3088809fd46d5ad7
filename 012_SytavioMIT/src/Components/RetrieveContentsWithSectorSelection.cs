/*
 * Reads contents through an IReadingExecutor instead of the DAAS read loop. It accepts exactly one
 * area, requires exactly one internal-flash result and returns that result as a single
 * SRecordChunk.
 */
using System;
using System.Linq;
using System.Diagnostics;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Components;

namespace Sytavio.MIT.Components

{
    class RetrieveContentsWithSectorSelection : IRetrieveContents
    {
        public IReadingExecutor ReadingExecutor { get; private set; }
        public ILogger Logger { get; private set; }
        public RetrieveContentsWithSectorSelection(IReadingExecutor readingExecutor, ILogger logger)
        {
            this.ReadingExecutor = readingExecutor;
            this.Logger = logger;
        }

        public SRecordChunk[] Execute(MemoryArea[] areasToRead)
        {
            Logger.Log("Reading contents by means of the class implementing IReadingExecutor...");

            Trace.Assert(areasToRead.Length == 1);
            ContentAndType[] readResults = this.ReadingExecutor.ReadContents(areasToRead);

            Trace.Assert(readResults.Length == 1);
            Trace.Assert(readResults[0].MemType == MemoryType.FlashInternal);

            Trace.Assert(readResults.Length == 1);

            // The chunk's start comes from the returned contents' MinAddress, not from the
            // requested area, and its bytes are the buffer turned into an array.
            return new[]
            {
                new SRecordChunk(readResults[0].Contents.MinAddress, 
                readResults[0].Contents.Buffer.ToArray())
            };
        }
    }
}
