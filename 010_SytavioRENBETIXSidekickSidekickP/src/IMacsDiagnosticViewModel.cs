using System;
using System.Collections.Generic;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public interface IMacsDiagnosticViewModel
    {
        ILongOperation Operation { get; set; }
        BoardReport PartialReport { get; set; }
        /// <summary>
        /// The progress notifier is optional; when given, it receives each progress value as a
        /// byte.
        /// </summary>
        void Execute(Action<Byte> progressNotifier = null);
        void BoardDetectionSetup(IEnumerable<BoardId> boardsToExamine);
        bool IsNextOperation();
        void RefreshReport();
        void Cancel();
    }
}
