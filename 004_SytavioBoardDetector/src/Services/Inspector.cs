/*
 * Drives a board inspection over the MACS bus and builds an InspectionReport stage by stage. Setup
 * stores the options, may open a console and sets up MACS communication. Execute reconnects if
 * that setup failed or was torn down, then runs bus sniffing, software id inspection and ANC
 * inspection, tears MACS down, and may run a boot activation test on the union of all board ids
 * found. Each stage maps its own 0–100 progress onto a slice of the total (5–20, 20–50, 50–80,
 * 80–100) and then hands the shared partial report to the listener. Cancel sets a flag that skips
 * later stages and forwards to the current operation.
 */
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.BoardDetector.Interfaces;
using System;
using System.Linq;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using Unity;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Sytavio.BoardDetector.Utilities;
using Sytavio.Sidekick.Compliance;
using Sytavio.Sidekick.Diagnostics.Utilities;
using System.Collections.Generic;
using LogLevel = Sytavio.Sidekick.Compliance.LogLevel;


namespace Sytavio.BoardDetector.Services
{
    class Inspector : IInspector
    {
        #region private helper properties

        /// <summary>
        /// When false, the boot activation stage is left out and its result stays null in the
        /// report.
        /// </summary>
        private bool TestBoot { get; set; }

        #endregion

        #region P/Invoke redefinitions

        [DllImport("kernel32.dll")]
        static extern bool AllocConsole();

        [DllImport("kernel32.dll")]
        static extern bool FreeConsole();

        #endregion

        #region injected properties

        [Dependency]
        public IObjectFactory DiagnosticsFactory { get; set; }

        [Dependency]
        public IBusSniffer Sniffer { get; set; }

        public ISwIdInspector SwIdInspector { get; set; }

        [Dependency]
        public IAncInspector AncInspector { get; set; }

        [Dependency]
        public IBootActivationTester ActivationTester { get; set; }

        #endregion

        #region private helper properties

        /// <summary>
        /// Set by ExecuteOperation before each stage runs, so that Cancel can reach the latest
        /// stage.
        /// </summary>
        private ILongOperation CurrentOperation { get; set; }

        private IInspectionListener Listener { get; set; }

        private bool EnableConsoleLogging { get; set; }

        /// <summary>
        /// Holds the DiagnosticsException from the last failed MACS setup;
        /// ExecuteConnectionIfNeeded rethrows it.
        /// </summary>
        private DiagnosticsException LastException { get; set; }

        private InspectionReport PartialReport { get; set; }

        private bool OperationCancelled { get; set; }

        private bool MultipleBoards { get; set; }

        private IList<BoardId> BoardsToConsider { get; set; }

        #endregion

        #region ILongOperation implementation

        public TimeSpan Duration
        {
            get { throw new NotImplementedException(); }
        }

        public void Execute(Action<byte> progressNotifier = null)
        {
            //Compute first step progress
            ComputePartialProgress(100, progressNotifier, 0, 5);

            // Clears a cancellation left by an earlier run, so that this run's stages are not
            // skipped.
            OperationCancelled = false;
            ExecuteConnectionIfNeeded();
            ExecuteInspection(progressNotifier);
            // Reports 100 at the end, also when the boot test is skipped and progress would
            // otherwise stop at 80.
            ComputePartialProgress(100, progressNotifier, 100, 100);
        }

        public void Cancel()
        {
            this.OperationCancelled = true;
            if (this.CurrentOperation != null)
            {
                this.CurrentOperation.Cancel();
            }
        }
        #endregion


        /// <summary>
        /// With multipleBoards true the stages are given null as their board list; with false they
        /// get the boards heard on the bus or, if none, boardsToConsider. A failed MACS setup here
        /// does not throw; its exception is kept and thrown by the next Execute.
        /// </summary>
        public void Setup(IInspectionListener listener, bool multipleBoards = true, bool enableConsoleLogging = true, IList<BoardId> boardsToConsider = null, bool testBoot = true)
        {
            //Store the flag that indicate if boot functions should be executed
            TestBoot = testBoot;
            //Store the boards to consider or flag that indicate that all boards should be considered
            BoardsToConsider = boardsToConsider;
            //Store listener
            this.Listener = listener;
            //Store bool flags
            EnableConsoleLogging = enableConsoleLogging;
            MultipleBoards = multipleBoards;
            //Open console if needed
            if (this.EnableConsoleLogging)
                AllocConsole();
            //Setup of MACS infrastructure
            SetupMacsCommunication();
        }

        public bool IsDeviceConnected { get; private set; }

        public void TearDown()
        {
            this.IsDeviceConnected = false;
            //Teardown of MACS infrastructure
            if (this.EnableConsoleLogging)
                FreeConsole();
            TearDownMacsCommunication();
        }

        #region private helper methods

        private void ExecuteInspection(Action<byte> progressNotifier)
        {
            //Create partial report
            this.PartialReport = new InspectionReport();
            this.DiagnosticsFactory
                .GetInstance<IMessagePrettyPrinter>()
                .Setup(30);
            //Create SW ID Inspector
            SwIdInspector = this.DiagnosticsFactory.GetInstance<ISwIdInspector>();
            //Execute Bus Sniffing
            ExecuteOperation(this.Sniffer,
                b => ComputePartialProgress(b, progressNotifier, 5, 20),
                (operation, report) => report.TalkingBoards = operation.Result);
            //Compute boards to examine
            SwIdInspector.Setup(GetBoardsToExamine(), !MultipleBoards);
            //Execute SW ID Inspection
            ExecuteOperation(SwIdInspector,
                b => ComputePartialProgress(b, progressNotifier, 20, 50),
                (operation, report) => report.SoftwareIds = operation.Result);
            //Compute boards to examine
            this.AncInspector.Setup(GetBoardsToExamine());
            ExecuteOperation(this.AncInspector,
                b => ComputePartialProgress(b, progressNotifier, 50, 80),
                (operation, report) => report.ANCs = operation.Result);
            // MACS is torn down before the boot test and IsDeviceConnected is cleared, so the next
            // Execute sets the bus up again.
            TearDownMacsCommunication();
            this.IsDeviceConnected = false;

            // Merge board ids retrieved from ANCs, SW IDs and Bus Sniffing
            var boardIds = this.PartialReport.ANCs.Keys.Union(this.PartialReport.SoftwareIds.Keys).Union(this.PartialReport.TalkingBoards ?? new BoardId[0]); 

            //Check if Boot Activation function tester should be executed
            if (TestBoot)
            {
                //Execute Boot Activation test
                ActivationTester.Setup(boardIds);
                // The boot test gets the union of the ANC, software id and bus sniffing ids, each
                // id once, with a null TalkingBoards treated as empty.
                ExecuteOperation(this.ActivationTester,
                    b => ComputePartialProgress(b, progressNotifier, 80, 100),
                    (operation, report) => report.BootActivationSuccesfull = operation.Result);
            }
        }

        private IList<BoardId> GetBoardsToExamine()
        {
            // In multiple board mode the stages get null instead of a board list.
            if (this.MultipleBoards) return null;
            // When the sniffer heard any board, those ids are used; otherwise the caller's list is
            // used, which may itself be null.
            return PartialReport.TalkingBoards.Any() ? PartialReport.TalkingBoards : this.BoardsToConsider;
        }

        private void TearDownMacsCommunication()
        {
            Print("");
            Print("Tearing down MACS infrastructure...");
            this.DiagnosticsFactory.GetInstance<IMacsBusController>().Teardown();
        }

        private void ComputePartialProgress(byte currentProgress, Action<byte> totalProgress, byte absoluteMin, byte absoluteMax)
        {
            // Maps a stage's own percentage onto its slice of the total: 50 within the 20–50 slice
            // gives 20 + 30 × 0.5 = 35, and the cast to byte drops any fraction.
            if (totalProgress != null)
            {
                //Compute real progress
                var real = absoluteMin + ((absoluteMax - absoluteMin) * (currentProgress / 100f));
                //Notify percentage
                totalProgress((byte)real);
            }
        }

        private void ExecuteOperation<T>(T operation, Action<byte> progressNotifier, Action<T, InspectionReport> resultRetriever) where T : ILongOperation
        {
            // Once Cancel has run, this stage and every later one are skipped, and the listener is
            // not notified again.
            if (!this.OperationCancelled)
            {
                CurrentOperation = operation;
                CurrentOperation.Execute(progressNotifier);
                // The retriever copies the stage's Result into the shared report before the
                // listener sees it.
                resultRetriever(operation, PartialReport);
                //Notify the window that has to show the report about the partial result
                Listener.Notify(PartialReport);
            }
        }

        private void SetupMacsCommunication()
        {
            try
            {
                // IsDeviceConnected becomes true only if every step succeeds; only
                // DiagnosticsException is caught and stored, and any other exception propagates.
                this.DiagnosticsFactory.GetInstance<IMacsBusController>().Setup();
                this.DiagnosticsFactory.GetInstance<IMacsBusController>().OnFailure += Inspector_OnFailure;
                this.DiagnosticsFactory.GetInstance<IMessageLogger>().SetupMessageNotification();
                this.DiagnosticsFactory.GetInstance<ILogger>().LogLevel = LogLevel.Medium;
                this.IsDeviceConnected = true;
            }
            catch (DiagnosticsException exc)
            {
                this.LastException = exc;
                this.IsDeviceConnected = false;
            }
        }

        void Inspector_OnFailure(Exception exception)
        {
            // Failures reported by the bus controller are logged at Important level with their
            // message, stack trace and inner exception.
            this.DiagnosticsFactory.GetInstance<ILogger>().Log(LogLevel.Important, "EXCEPTION\nMESSAGE:{0}\nSTACK TRACE: {1}\nINNER EXCEPTION: {2}",
                exception.Message, exception.StackTrace, exception.InnerException);
        }

        private void ExecuteConnectionIfNeeded()
        {
            if (!this.IsDeviceConnected)
            {
                SetupMacsCommunication();
                //If still not connected
                if (!this.IsDeviceConnected)
                {
                    //Communicate the exception that caused the problem
                    Trace.Assert(LastException != null);
                    // The stored exception stops Execute before any stage runs.
                    throw LastException;
                }
            }
        }

        private void Print(string text, params object[] parameters)
        {
            // Falls back to the console, which Setup may have allocated, when the factory returns
            // no logger.
            var logger = this.DiagnosticsFactory.GetInstance<ILogger>();
            if (logger != null)
                logger.Log(text, parameters);
            else
                Console.WriteLine(text, parameters);
        }

        #endregion
    }
}
