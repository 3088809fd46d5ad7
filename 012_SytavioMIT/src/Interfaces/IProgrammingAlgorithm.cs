/*
 * Exposes an algorithm's lifecycle: Setup returns SetupInfo, then collaborator setup, program,
 * erase, boot protection, read and teardown calls and a ProgrammingEvent, with AlgorithmAdvanced
 * giving read-only access to the wider view.
 */
using Sytavio.MIT.Interfaces.Advanced;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces {

    public interface IProgrammingAlgorithm {

        IProgrammingAlgorithmAdvanced AlgorithmAdvanced { get; }

        SetupInfo Setup ();

        void SetupCollaborators ();
        
        void TearDown ();

        void ExecuteProgram (ContentAndType[] contentsToProgram);

        void ExecuteErase ();

        void ExecuteBootProtection ();

        /// <summary>
        /// ExecuteRead is the only action here that returns contents, as a ContentAndType array.
        /// </summary>
        ContentAndType[] ExecuteRead ();

        event ProgrammingAlgorithmEvents.ProgrammingAlgorithmEventHandler ProgrammingEvent;
    }
}
