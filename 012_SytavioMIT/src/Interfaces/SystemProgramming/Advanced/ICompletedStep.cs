/*
 * Carries a step's state across a multi-board run: settable setup info, logger, algorithm and
 * current board, the previous and next board sequences, and Abort or Continue, where Abort's
 * message defaults to null.
 */
using System.Collections.Generic;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces.SystemProgramming.Advanced {

    public interface ICompletedStep {

        SetupInfo CurrentSetupInfo { get; set; }

        ILogger CurrLogger { get; set; }
        
        IProgrammingAlgorithm CurrAlgorithm { get; set; }

        BoardDescr CurrOperation { get; set; }

        IEnumerable<BoardDescr> PrevOperations { get; set; }
        
        IEnumerable<BoardDescr> NextOperations { get; set; }

        void Abort (string message = null);

        void Continue ();
    }
}
