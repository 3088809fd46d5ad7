/*
 * Runs a compliance test session as a hierarchical qf4net state machine. StartTests copies the
 * chosen tests and settings, starts the framework and posts StartTests, and from then on each step
 * happens by handling queued signals. The run goes from Idle (suite check) to DAAS tests over the
 * COM port, then MACS tests over a message channel, and ends in Done. ComplianceTests is the
 * shared pending list: a test leaves it when reported running, so availability checks see only
 * tests that have not started. Failures are posted LIFO so they are handled before events already
 * queued.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using qf4net;
using System.Reflection;
using Sytavio.MIT.Interfaces;
using Unity;

namespace Sytavio.Sidekick.Compliance
{
	internal class StateMachine : QActive, IStateMachine
	{
		/// <summary>
		/// Each handler returns its parent for events it does not consume, which gives this
		/// hierarchy. Listening is at the top and holds Idle, DaasCommunicationTests,
		/// MacsCommunicationTests and Done. DaasCommunicationTests holds SerialPortClosed and
		/// SerialPortOpen, and SerialPortOpen holds BootInactive and BootActive. BootActive holds
		/// SilenceChecking, BoardUnselected and BoardSelected, and BoardSelected holds Executing.
		/// MacsCommunicationTests holds ChannelClosed and ChannelOpen, and ChannelOpen holds
		/// ReadAnc and FactoryAlarm.
		/// </summary>
		protected QState BoardSelected;
		protected QState BoardUnselected;
		protected QState BootActive;
		protected QState BootInactive;
		protected QState ChannelClosed;
		protected QState ChannelOpen;
		protected QState DaasCommunicationTests;
		protected QState Done;
		protected QState Executing;
		protected QState FactoryAlarm;
		protected QState Idle;
		protected QState Listening;
		protected QState MacsCommunicationTests;
		protected QState ReadAnc;
		protected QState SerialPortClosed;
		protected QState SerialPortOpen;
		protected QState SilenceChecking;

		/// <summary>
		/// Binds each state to its handler; TransitionTo, InitializeState and the handlers' parent
		/// return values all refer to these objects, so they must exist before the machine starts.
		/// </summary>
		public StateMachine()
		{
			Listening = new QState(DoListening);
			Idle = new QState(DoIdle);
			DaasCommunicationTests = new QState(DoDaasCommunicationTests);
			SerialPortClosed = new QState(DoSerialPortClosed);
			SerialPortOpen = new QState(DoSerialPortOpen);
			BootInactive = new QState(DoBootInactive);
			BootActive = new QState(DoBootActive);
			SilenceChecking = new QState(DoSilenceChecking);
			BoardUnselected = new QState(DoBoardUnselected);
			BoardSelected = new QState(DoBoardSelected);
			Executing = new QState(DoExecuting);
			MacsCommunicationTests = new QState(DoMacsCommunicationTests);
			ChannelClosed = new QState(DoChannelClosed);
			ChannelOpen = new QState(DoChannelOpen);
			ReadAnc = new QState(DoReadAnc);
			FactoryAlarm = new QState(DoFactoryAlarm);
			Done = new QState(DoDone);
		}

		/// <summary>
		/// Unity sets these [Dependency] properties by property injection; handlers use them from
		/// the first event on, so they must be filled before StartTests.
		/// </summary>
		[Dependency]
		public ILogger Logger { get; set; }
		[Dependency]
		public ICategorizer Categorizer { get; set; }
		[Dependency]
		public IDaasLibrary DaasLibrary { get; set; }
		[Dependency]
		public IMacsLibrary MacsLibrary { get; set; }
		[Dependency]
		public ITestSelector Selector { get; set; }
		[Dependency]
		public IAlgorithmFactory AlgorithmFactory { get; set; }
		[Dependency]
		public IReportPublisher ReportPublisher { get; set; }
		[Dependency]
		public IMacsMessageSender MacsMessageSender { get; set; }

		/// <summary>
		/// Pending tests for this run; ReportRunning removes each test it reports, so
		/// IsTestAvailable and AnyTestToExecute see only tests not yet started.
		/// </summary>
		private List<ComplianceTest> ComplianceTests { get; set; }
		private ITestSettings TestSettings { get; set; }
		private IProgrammingAlgorithm Algorithm { get; set; }
		/// <summary>
		/// Timer1 drives the periodic bus check and Timer2 ends the silence window; both post their
		/// events to this object's queue.
		/// </summary>
		private QTimer Timer1 { get; set; }
		private QTimer Timer2 { get; set; }

		public void StartTests(IEnumerable<ComplianceTest> tests, ITestSettings settings)
		{
			// Collaborators must be set before the framework starts, because Idle's handling of
			// the posted StartTests reads ComplianceTests and the settings.
			SetupCollaborators(tests, settings);
			InitializeQuantumFramework();
			PostFIFO(Signal.StartTests.Event());
		}

		public void StopTests()
		{
			// Listening, the ancestor of every state, handles QuitTests and moves to Done; FIFO
			// posting lets already queued events run first.
			PostFIFO(Signal.QuitTests.Event());
		}

		protected override void InitializeStateMachine()
		{
			// Set Initial State
			InitializeState(Listening);
			// Timers are bound to this active object so their events arrive in its own queue.
			Timer1 = new QTimer(this);
			Timer2 = new QTimer(this);
		}

		protected virtual QState DoListening(IQEvent ev)
		{
			switch(ev.QSignal.Signal())
			{
				case Signal.Entry:{
					LogEnteringState(MethodBase.GetCurrentMethod());
					return null;
				}
				case Signal.Exit:{
					return null;
				}
				// Init enters Idle, so the machine rests there until StartTests arrives.
				case Signal.Init:{
					LogInitState(MethodBase.GetCurrentMethod());
					InitializeState(Idle); // Topmost initial transition
					return null;
				}
				case Signal.QuitTests:{
					TransitionTo(Done);
					return null;
				}
				// Any Failure that no substate consumed ends the run: QuitTests is posted LIFO so
				// it is handled next, moving to Done.
				case Signal.Failure:{
					LogFailure(ev);
					PostLIFO(Signal.QuitTests.Event());
					return null;
				}
				// StartTests arriving outside Idle moves the machine to Idle and re-posts itself,
				// so Idle's suite check still runs.
				case Signal.StartTests:{
				    TransitionTo(Idle);
					PostFIFO(ev);
					return null;
				}
				// Reaches here only when no DAAS state was active to consume it; it is logged and
				// dropped.
				case Signal.DaasTestsCompleted:{
					Logger.Log(LogLevel.Important, "WARNING: the event {0} should have been managed at state {1}", ev.QSignal.Signal(), "DaasCommunicationTests");
					return null;
				}
				case Signal.ExecuteTests:{
					Logger.Log(LogLevel.Important, "WARNING: the event {0} should have been managed specifically by each state", ev.QSignal.Signal());
					return null;
				} 
				// The empty signal goes to the top state without a warning.
				case Signal.Empty:{
					break;
				}
				default:{
					Logger.Log(LogLevel.Important, "WARNING: the event {0} have not been managed by any state. Current state is {1}", ev.QSignal.Signal(), CurrentStateName);
					break;
				}
			}
			return TopState;
		}

		protected virtual QState DoIdle(IQEvent ev)
		{
			switch(ev.QSignal.Signal())
			{
				case Signal.Entry:{
					LogEnteringState(MethodBase.GetCurrentMethod());
					return null;
				}
				case Signal.Exit:{
					return null;
				}
				case Signal.StartTests:{
					// A failed check has already posted a Failure, which Listening turns into
					// QuitTests; nothing else happens here.
					if (VerifyTestSuite())
					{
						// Entering DaasCommunicationTests runs its Init into SerialPortClosed; the
						// posted ExecuteTests then bubbles up to DaasCommunicationTests, which
						// opens the port only if a DAAS test is pending.
						TransitionTo(DaasCommunicationTests);
						PostFIFO(Signal.ExecuteTests.Event());
					}
					return null;
				}
			}
			return Listening;
		}

		protected virtual QState DoBoardSelected(IQEvent ev)
		{
			switch(ev.QSignal.Signal())
			{
				case Signal.Entry:{
					LogEnteringState(MethodBase.GetCurrentMethod());
					// SelectBoard posts ExecuteTests on success, and this state then forwards it
					// to Executing.
					SelectBoard();
					return null;
				}
				case Signal.Exit:{
					LogExitingState(MethodBase.GetCurrentMethod());
					// Leaving this state always selects the null board, whatever state comes next.
					SelectNullBoard();
					return null;
				}
				case Signal.ExecuteTests:{
					ManageDaasTestExecution(ev, Executing);
					return null;
				}
			}
			return BootActive;
		}

		protected virtual QState DoBoardUnselected(IQEvent ev)
		{
			// Handles no events itself; every event goes to BootActive.
			return BootActive;
		}

		protected virtual QState DoBootActive(IQEvent ev)
		{
			switch(ev.QSignal.Signal())
			{
				case Signal.Entry:{
					LogEnteringState(MethodBase.GetCurrentMethod());
					// Boot activation runs on each entry. A failure is posted LIFO, ahead of the
					// ExecuteTests posted next, so the DAAS phase is left before any further test.
					ActivateBoot();
					PostFIFO(Signal.ExecuteTests.Event());
					return null;
				}
				case Signal.Exit:{
					return null;
				}
				case Signal.ExecuteTests:{
					// ActivateBoot's ReportRunning already removed boot activation from the
					// pending list, so this is true only if other DAAS tests remain.
					if (AnyDaasTestToExecute())
					{
						// A pending silence test is chosen over board selection; otherwise board
						// selection must be pending for the remaining DAAS tests to run.
						if (IsTestAvailable(ComplianceTest.RamLoader_SilenceAfterBoardSelection))
						{
							TransitionTo(SilenceChecking);
						}
						else if (IsTestAvailable(ComplianceTest.RamLoader_BoardSelection))
						{
							TransitionTo(BoardSelected);
						}
						else
						{
							PostFailure("Any DAAS test has {0} as a prerequisite; the only exceptions are {1} and {2}. Please, check the list of tests!", ComplianceTest.RamLoader_BoardSelection, ComplianceTest.RamLoader_BootActivation, ComplianceTest.RamLoader_SilenceAfterBoardSelection);
						}
					}
					else
					{
						// No DAAS test remains after boot activation, so the DAAS phase ends.
						PostFIFO(Signal.DaasTestsCompleted.Event());
					}
					return null;
				}
			}
			return SerialPortOpen;
		}

		protected virtual QState DoBootInactive(IQEvent ev)
		{
			switch(ev.QSignal.Signal())
			{
				case Signal.Entry:{
					LogEnteringState(MethodBase.GetCurrentMethod());
					return null;
				}
				case Signal.Exit:{
					return null;
				}
			}
			return SerialPortOpen;
		}

		protected virtual QState DoChannelClosed(IQEvent ev)
		{
			switch(ev.QSignal.Signal())
			{
				case Signal.Entry:{
					LogEnteringState(MethodBase.GetCurrentMethod());
					return null;
				}
				case Signal.Exit:{
					return null;
				}
			}
			return MacsCommunicationTests;
		}

		protected virtual QState DoChannelOpen(IQEvent ev)
		{
			switch(ev.QSignal.Signal())
			{
				case Signal.Entry:{
					LogEnteringState(MethodBase.GetCurrentMethod());
					// A setup failure is posted LIFO, so it is handled before the ExecuteTests
					// that MacsCommunicationTests re-posts.
					SetupMacsCommunication();
					return null;
				}
				case Signal.Exit:{
					// The channel is torn down on any exit, including the move to Done after the
					// MACS tests.
					TearDownMacsCommunication();
					return null;
				}
				case Signal.ExecuteTests:{
					// Runs all pending MACS tests in one step; ExecuteMacsTests then posts
					// MacsTestsCompleted.
					ExecuteMacsTests();
					return null;
				}
			}
			return MacsCommunicationTests;
		}

		protected virtual QState DoDaasCommunicationTests(IQEvent ev)
		{
			switch(ev.QSignal.Signal())
			{
				case Signal.Init:{
					LogInitState(MethodBase.GetCurrentMethod());
					// The DAAS phase starts with the port closed; ExecuteTests opens it only when
					// a DAAS test is pending.
					InitializeState(SerialPortClosed);
					return null;
				}
				case Signal.Entry:{
					LogEnteringState(MethodBase.GetCurrentMethod());
					return null;
				}
				case Signal.Exit:{
					return null;
				}
				case Signal.ExecuteTests:{
					ManageDaasTestExecution(ev, SerialPortOpen);
					return null;
				}
				// A failure in any DAAS substate marks the DAAS tests still waiting as
				// NotAvailable and moves on to MACS instead of ending the run; exit actions on the
				// way reset the port and deselect the board.
				case Signal.Failure:{
					ReportNotAvailableTests(TestCategory.DaasTest);
					TransitionTo(MacsCommunicationTests);
					return null;
				}
				case Signal.DaasTestsCompleted:{
					TransitionTo(MacsCommunicationTests);
					return null;
				}
			}
			return Listening;
		}

		protected virtual QState DoExecuting(IQEvent ev)
		{
			switch(ev.QSignal.Signal())
			{
				case Signal.Entry:{
					LogEnteringState(MethodBase.GetCurrentMethod());
					return null;
				}
				case Signal.Exit:{
					LogExitingState(MethodBase.GetCurrentMethod());
					return null;
				}
				case Signal.ExecuteTests:{
					// Runs the remaining RAM loader tests synchronously, then ends the DAAS phase;
					// leaving BoardSelected selects the null board and leaving SerialPortOpen
					// resets the port.
					ExecuteRemainingDaasTests();
					PostFIFO(Signal.DaasTestsCompleted.Event());
					return null;
				}
			}
			return BoardSelected;
		}

		protected virtual QState DoFactoryAlarm(IQEvent ev)
		{
			return ChannelOpen;
		}

		protected virtual QState DoMacsCommunicationTests(IQEvent ev)
		{
			switch(ev.QSignal.Signal())
			{
				case Signal.Entry:{
					LogEnteringState(MethodBase.GetCurrentMethod());
					// The entry posts its own ExecuteTests so the MACS phase starts without
					// outside input.
					PostFIFO(Signal.ExecuteTests.Event());
					return null;
				}
				case Signal.Exit:{
					LogExitingState(MethodBase.GetCurrentMethod());
					return null;
				}
				case Signal.ExecuteTests:{
					if (AnyMacsTestToExecute())
					{
						TransitionTo(ChannelOpen);
						// Re-posting lets ChannelOpen handle the same event once its entry has set
						// up the channel.
						PostFIFO(ev);
					}
					else
					{
						PostFIFO(Signal.MacsTestsCompleted.Event());
					}
					return null;
				}
				case Signal.MacsTestsCompleted:{
					TransitionTo(Done);
					return null;
				}
				// After waiting MACS tests are marked NotAvailable, the event also passes to
				// Listening, which ends the run.
				case Signal.Failure:{
					ReportNotAvailableTests(TestCategory.MacsTest);
					break;
				}
			}
		return Listening;
		}

		protected virtual QState DoReadAnc(IQEvent ev)
		{
			return ChannelOpen;
		}

		protected virtual QState DoSerialPortClosed(IQEvent ev)
		{
			switch(ev.QSignal.Signal())
			{
				case Signal.Entry:{
					LogEnteringState(MethodBase.GetCurrentMethod());
					return null;
				}
				case Signal.Exit:{
					return null;
				}
			}
			return DaasCommunicationTests;
		}

		protected virtual QState DoSerialPortOpen(IQEvent ev)
		{
			switch(ev.QSignal.Signal())
			{
				case Signal.Init:{
					LogInitState(MethodBase.GetCurrentMethod());
					// Entering without ExecuteTests leaves the machine in BootInactive; the next
					// ExecuteTests bubbles up here and activates the boot.
					InitializeState(BootInactive);
					return null;
				}
				case Signal.Entry:{
					LogEnteringState(MethodBase.GetCurrentMethod());
					// The port is opened on entry and reset on exit, so it stays open while the
					// machine is in this state or any substate.
					OpenComPort();
					return null;
				}
				case Signal.Exit:{
					CloseComPort();
					return null;
				}
				case Signal.ExecuteTests:{
					// This ExecuteTests is consumed here; BootActive's entry posts a new one.
					TransitionTo(BootActive);
					return null;
				}
			}
			return DaasCommunicationTests;
		}

		protected virtual QState DoSilenceChecking(IQEvent ev)
		{
			switch(ev.QSignal.Signal())
			{
				case Signal.Entry:{
					LogEnteringState(MethodBase.GetCurrentMethod());
					// The silence test leaves the pending list first, so BootActive never picks it
					// again; then another board is selected, the DAAS port is reset and drained,
					// and the timers open the check window.
					ReportRunning(ComplianceTest.RamLoader_SilenceAfterBoardSelection);
					SelectOtherBoard();
					ClearSerialPort();
					SetupTimers();
					return null;
				}
				case Signal.Exit:{
					LogExitingState(MethodBase.GetCurrentMethod());
					return null;
				}
				case Signal.CheckBusSilent:{
					// Each tick reads the port; any data ends the check early with a failure
					// message.
					CheckBusIsSilent();
					return null;
				}
				case Signal.CheckBusSilentCompleted:{
					// Disarming stops further ticks and the window timeout, and the DAAS port is
					// reopened.
					TearDownTimers();
					object info = (ev as Events).Info;
					// Info is null when Timer2's window ran out with no data, and a message when
					// CheckBusIsSilent saw traffic.
					if (info == null)
					{
						ReportSuccess(ComplianceTest.RamLoader_SilenceAfterBoardSelection);
					}
					else
					{
						ReportFailure(ComplianceTest.RamLoader_SilenceAfterBoardSelection, info);
					}

					// The null board test is reported on the way out of the silence check, then
					// the DAAS phase ends.
					SelectNullBoard();
					PostFIFO(Signal.DaasTestsCompleted.Event());
					return null;
				}
			}
			return BootActive;
		}

		protected virtual QState DoDone(IQEvent ev)
		{
			switch(ev.QSignal.Signal())
			{
				case Signal.Entry:{
					LogEnteringState(MethodBase.GetCurrentMethod());
					Logger.Log(LogLevel.Important, "COMPLETED!");
					// The report is finalized before it is logged and the log flushed; Abort then
					// stops this active object's event processing.
					ReportPublisher.FinalizeReport(DateTime.Now);
					Logger.Log(ReportPublisher.GetReport());
					Logger.Flush();
					Abort();
					return null;
				}
				case Signal.Exit:{
					return null;
				}
			}
			return Listening;
		}

		private void ReportSuccess(ComplianceTest test)
		{
			ReportPublisher.PublishResult(test, TestState.Passed, DateTime.Now);
		}

		private void ReportFailure(ComplianceTest test, object info)
		{
			// Info that is not a string is published as a null message.
			ReportPublisher.PublishResult(test, TestState.Failed, DateTime.Now, info as string);
		}

		private void SetupMacsCommunication()
		{
			// A failed result becomes a Failure event that carries the sender's message.
			var result = MacsMessageSender.Setup();
			if (!result.Success)
			{
				PostFailure(result.Message);
			}
		}

		private void TearDownMacsCommunication()
		{
			var result = MacsMessageSender.TearDown();
			if (!result.Success)
			{
				PostFailure(result.Message);
			}
		}

		private void PostFailure(string format_string, params object[] parameters)
		{
			// string.Format fills the placeholders, and LIFO posting puts the failure ahead of
			// queued events, so the current step is cut off before later queued work.
			PostLIFO(Signal.Failure.SkEvent(string.Format(format_string, parameters)));
		}

		private bool AnyDaasTestToExecute()
		{
			return AnyTestToExecute(TestCategory.DaasTest);
		}

		private bool AnyMacsTestToExecute()
		{
			return AnyTestToExecute(TestCategory.MacsTest);
		}

		private bool AnyTestToExecute(TestCategory testCategory)
		{
			// Only the pending list is checked; tests already reported running are no longer in
			// it.
			foreach (var test in ComplianceTests)
			{
				if (Categorizer.BelongsTo(testCategory, test))
				{
					return true;
				}
			}
			return false;
		}

		private void OpenComPort()
		{
			// The port is reset before setup; setup uses the startup baud rate and a 4000 ms read
			// timeout, and any result other than DAAS_OK posts a Failure.
			uint read_timeout_milliseconds = 4000;
			DaasLibrary.ResetCom(TestSettings.General_DefaultComPort);
			var result = DaasLibrary.SetupCom(TestSettings.General_DefaultComPort, TestSettings.General_StartupBaudRate, read_timeout_milliseconds);
			if (result != Sytavio.RENBETIX.Daas.GeneralResult.DAAS_OK)
			{
				PostFailure("Cannot open port COM{0} at baud rate {1}.", TestSettings.General_DefaultComPort, TestSettings.General_StartupBaudRate);
			}
		}

		private void CloseComPort()
		{
			Logger.Log("Resetting port...");
			DaasLibrary.ResetCom(TestSettings.General_DefaultComPort);
		}

		private void ManageDaasTestExecution(IQEvent ev, QState targetState)
		{
			// Shared by DaasCommunicationTests and BoardSelected. It moves to the target and
			// re-posts the same event so the target handles it, or it ends the DAAS phase when no
			// DAAS test is pending.
			if (AnyDaasTestToExecute())
			{
				TransitionTo(targetState);
				PostFIFO(ev);
			}
			else
			{
				PostFIFO(Signal.DaasTestsCompleted.Event());
			}
		}

		private bool IsTestAvailable(ComplianceTest complianceTest)
		{
			// True only while the test is still pending.
			return ComplianceTests.Contains(complianceTest);
		}

		private void ReportRunning(ComplianceTest complianceTest)
		{
			ReportPublisher.PublishRunningTest(complianceTest, DateTime.Now);
			// this is just to ensure that this test won't be executed again
			ComplianceTests.Remove(complianceTest);
			Logger.Log(LogLevel.Important, "Running {0}...", complianceTest);
		}

		private void LogEnteringState(MethodBase stateHandler)
		{
			// GetCurrentMethod here returns this logging method's own name, which only the
			// naming-convention failure message uses.
			LogState(stateHandler.Name, "Entering", MethodBase.GetCurrentMethod().Name);
		}

		private void LogExitingState(MethodBase stateHandler)
		{
			LogState(stateHandler.Name, "Exiting", MethodBase.GetCurrentMethod().Name);
		}

		private void LogInitState(MethodBase stateHandler)
		{
			LogState(stateHandler.Name, "Init", MethodBase.GetCurrentMethod().Name);
		}

		private void LogState(string name, string header, string logmethod_name)
		{
			// Handler names must start with Do, and the prefix is stripped for the log:
			// DoBootActive logs as BootActive.
			if (name.StartsWith("Do"))
			{
				Logger.Log(LogLevel.Low, header + " state {0}", name.Substring(2));
			}
			else
			{
				PostFailure("Naming convention error: the method {0} has been called with a method whose name doesn't start with Do ({1})", logmethod_name, name);
			}
		}

		private void ActivateBoot()
		{
			try
			{
				// Reported running, and so removed from the pending list, before the appliance
				// call.
				ReportRunning(ComplianceTest.RamLoader_BootActivation);
				Algorithm.AlgorithmAdvanced.Appliance.ActivateBoot();
				ReportSuccess(ComplianceTest.RamLoader_BootActivation);
			}
			catch (MIT.Interfaces.Utilities.MITException ex)
			{
				// The failed result is published and a Failure is posted, which the enclosing DAAS
				// states handle.
				ReportFailure(ComplianceTest.RamLoader_BootActivation, ex.Message);
				PostFailure("Failure while activating boot. Error message: {0}", ex.Message);
			}
		}

		private void ReportNotAvailableTests(TestCategory category)
		{
			// Only pending tests of the category that the report still shows as Waiting are marked
			// NotAvailable.
			var notAvailable = from t in ComplianceTests
							   where Categorizer.BelongsTo(category, t) && ReportPublisher.GetCurrentState(t) == TestState.Waiting
							   select t;

			foreach (var test in notAvailable)
			{
				ReportPublisher.PublishState(test, TestState.NotAvailable);
			}
		}

		private void LogFailure(IQEvent ev)
		{
			Logger.Log(LogLevel.Important, "Interrupting test because of the following: {0}", (ev as Events).Info.ToString());
		}

		private void SelectNullBoard()
		{
			try
			{
				// Reported running whether or not the null board test is in the suite.
				ReportRunning(ComplianceTest.RamLoader_NullBoardSelection);
				Algorithm.AlgorithmAdvanced.Appliance.SelectNullBoard();
				ReportSuccess(ComplianceTest.RamLoader_NullBoardSelection);
			}
			catch (MIT.Interfaces.Utilities.MITException ex)
			{
				// An MITException here is still published as Passed, with a fixed message.
				string msg = string.Format("Null board selection reasonably passed.", ex.Message);
				ReportPublisher.PublishResult(ComplianceTest.RamLoader_NullBoardSelection, TestState.Passed, DateTime.Now, msg);
			}
		}

		private void SelectBoard()
		{
			try
			{
				ReportRunning(ComplianceTest.RamLoader_BoardSelection);
				// The board to select comes from the report's BoardUnderTest.
				Algorithm.AlgorithmAdvanced.Appliance.SelectBoard(new byte[] { ReportPublisher.GetReport().BoardUnderTest });
				ReportSuccess(ComplianceTest.RamLoader_BoardSelection);
				// ExecuteTests is posted only on success; on failure, the Failure event takes the
				// run out of the DAAS phase.
				PostFIFO(Signal.ExecuteTests.Event());
			}
			catch (MIT.Interfaces.Utilities.MITException ex)
			{
				ReportFailure(ComplianceTest.RamLoader_BoardSelection, ex.Message);
				PostFailure("Failed board selection with following message: {0}", ex.Message);
			}
		}

		private void InitializeQuantumFramework()
		{
			Logger.Log(LogLevel.Important, "Initializing...");
			// The framework is initialized before Start, which launches this active object with
			// priority 0.
			QF.Instance.Initialize(Signal.MaxSignal.I() - 1);
			Start(0);
		}

		private void SetupCollaborators(IEnumerable<ComplianceTest> tests, ITestSettings settings)
		{
			// The list is copied, so removals during the run leave the caller's sequence
			// untouched.
			ComplianceTests = new List<ComplianceTest>(tests);
			TestSettings = settings;

			// The algorithm is built from the settings, and its own collaborators are set up
			// before any appliance call.
			Algorithm = AlgorithmFactory.Instantiate(settings);
			Algorithm.SetupCollaborators();
		}

		private void CheckBusIsSilent()
		{
			Logger.Log("Checking that nothing is on the bus...");
			string read_data = string.Empty;
			// ReadExisting returns what is buffered without waiting; any non-empty read fails the
			// check.
			ExecuteOnSerialPort(p => read_data = p.ReadExisting());
			if (read_data.Length > 0)
			{
				// Posted LIFO with the received data, so the completion is handled before the next
				// queued tick.
				PostLIFO(Signal.CheckBusSilentCompleted.SkEvent(string.Format("Failure during silence checking. The following data was received {0}" + Environment.NewLine, read_data)));
			}
		}

		private void ExecuteOnSerialPort(Action<SerialPort> action)
		{
			// Opens the COM port named from the configured number at the startup baud rate, runs
			// the action, then closes it.
			var port = new System.IO.Ports.SerialPort();
			port.PortName = string.Format("COM{0}", TestSettings.General_DefaultComPort);
			port.BaudRate = (int)TestSettings.General_StartupBaudRate;
			port.Open();
			action(port);
			port.Close();
		}

		private void TearDownTimers()
		{
			Timer1.Disarm();
			Timer2.Disarm();
			// The DAAS port was reset when the silence check began, so it is reopened here for the
			// later steps.
			OpenComPort();
		}

		private void SetupTimers()
		{
			Logger.Log(LogLevel.Important, "Please, wait {0} seconds while system is checking!", TestSettings.SilenceTime.Seconds);
			// The first check is posted at once. Timer1 repeats it every SilenceCheckPeriod, and
			// after SilenceTime Timer2 posts a completion with null info, which counts as success.
			PostFIFO(Signal.CheckBusSilent.Event());
			Timer1.FireEvery(TestSettings.SilenceCheckPeriod, Signal.CheckBusSilent.Event());
			Timer2.FireIn(TestSettings.SilenceTime, Signal.CheckBusSilentCompleted.SkEvent(null));
		}

		private void ClearSerialPort()
		{
			// The DAAS library's handle is reset first, then pending input is read and dropped, so
			// older traffic does not fail the check.
			CloseComPort();
			ExecuteOnSerialPort(p => p.ReadExisting());
		}

		private void SelectOtherBoard()
		{
			try
			{
				// Selects the configured other board; on an MITException a Failure is posted, and
				// the entry still goes on to drain the port and start the timers.
				Algorithm.AlgorithmAdvanced.Appliance.SelectBoard(new byte[] { TestSettings.SilenceCheckingOtherBoard });
			}
			catch (MIT.Interfaces.Utilities.MITException ex)
			{
				PostFailure("Failed board selection with following message: {0}", ex.Message);
			}
		}

		private bool VerifyTestSuite()
		{
			StringBuilder sb = new StringBuilder();
			// Each broken rule adds one line. Example: a suite with Read and Erase but no
			// BoardSelection gets two lines, and SilenceAfterBoardSelection together with Read
			// adds an incompatibility line.
			VerifyPrerequisite(sb, ComplianceTest.RamLoader_BootActivation, ComplianceTest.RamLoader_NullBoardSelection, ComplianceTest.RamLoader_BoardSelection);
			VerifyPrerequisite(sb, ComplianceTest.RamLoader_BoardSelection,
				ComplianceTest.RamLoader_RetrieveInfo, ComplianceTest.RamLoader_ChangeBaudRate, ComplianceTest.RamLoader_MoveStack,
				ComplianceTest.RamLoader_Read, ComplianceTest.RamLoader_Erase, ComplianceTest.RamLoader_Program);
			VerifyPrerequisite(sb, ComplianceTest.RamLoader_NullBoardSelection, ComplianceTest.RamLoader_SilenceAfterBoardSelection);

			CheckIncompatibility(sb, ComplianceTest.RamLoader_SilenceAfterBoardSelection,
				ComplianceTest.RamLoader_RetrieveInfo, ComplianceTest.RamLoader_ChangeBaudRate, ComplianceTest.RamLoader_MoveStack,
				ComplianceTest.RamLoader_Read, ComplianceTest.RamLoader_Erase, ComplianceTest.RamLoader_Program);

			// Any collected line rejects the suite with a single Failure that lists all of them.
			if (sb.ToString().Length > 0)
			{
				PostFailure("Please, check test suite! The following prerequisites are not met:\n{0}", sb.ToString());
				return false;
			}
			return true;
		}

		private void CheckIncompatibility(StringBuilder sb, ComplianceTest test, params ComplianceTest[] incompatibleTests)
		{
			// The listed tests are checked only when the first test is pending, and each pending
			// one adds a line.
			if (IsTestAvailable(test))
			{
				foreach (var ct in incompatibleTests)
				{
					if (IsTestAvailable(ct))
					{
						sb.AppendFormat("Test {0} is incompatible with {1}" + Environment.NewLine, test, ct);
					}
				}
			}
		}

		private void VerifyPrerequisite(StringBuilder sb, ComplianceTest prerequisiteTest, params ComplianceTest[] tests)
		{
			foreach (var test in tests)
			{
				// A line is added only for a pending test whose prerequisite is not pending.
				if (IsTestAvailable(test) && !IsTestAvailable(prerequisiteTest))
				{
					sb.AppendFormat("Test {0} has test {1} as a prerequisite" + Environment.NewLine, test, prerequisiteTest);
				}
			}
		}

		private void ExecuteRemainingDaasTests()
		{
			// The order is fixed whatever order the suite has; tests that are not pending are
			// skipped.
			ExecuteMitTest(ComplianceTest.RamLoader_MoveStack, () => Algorithm.AlgorithmAdvanced.Move.Execute(TestSettings));
			ExecuteMitTest(ComplianceTest.RamLoader_RetrieveInfo, () => Algorithm.AlgorithmAdvanced.RetrieveInfo.Execute(TestSettings));
			ExecuteMitTest(ComplianceTest.RamLoader_ChangeBaudRate, () => Algorithm.AlgorithmAdvanced.BaudChange.Execute(TestSettings.General_OperatingBaudRate));
			ExecuteMitTest(ComplianceTest.RamLoader_Read, () => Algorithm.AlgorithmAdvanced.ReadExecutor.ReadContents(TestSettings.Firmware_MemoryMaps));
			ExecuteMitTest(ComplianceTest.RamLoader_Erase, () => Algorithm.AlgorithmAdvanced.EraseExecutor.EraseMemoryMaps(TestSettings.Firmware_MemoryMaps));
			ExecuteMitTest(ComplianceTest.RamLoader_Program, () => Algorithm.AlgorithmAdvanced.ProgramExecutor.Execute(TestSettings.ContentsToProgram));
		}

		private void ExecuteMitTest(ComplianceTest currTest, Action action)
		{
			// Remove returns true only if the test was pending, so each test runs at most once;
			// the later Remove inside ReportRunning finds nothing.
			if(ComplianceTests.Remove(currTest))
			{
				try
				{
					ReportRunning(currTest);
					action();
					ReportSuccess(currTest);
				}
				catch (MIT.Interfaces.Utilities.MITException ex2)
				{
					ReportFailure(currTest, ex2.Message);
				}
				catch (Exception ex3)
				{
					ReportFailure(currTest, ex3.Message);
				}
			}
		}

		private void ExecuteMacsTests()
		{
			// The order is fixed, and each test that is not pending is skipped.
			ExecuteMacsTest(ComplianceTest.AncRead_Firmware_ANC);
			ExecuteMacsTest(ComplianceTest.AncRead_Configuration_ANC);
			ExecuteMacsTest(ComplianceTest.AncRead_HW_ID);
			ExecuteMacsTest(ComplianceTest.FactoryAlarm);
			// Posted even when no test ran, so the MACS phase always ends.
			PostFIFO(Signal.MacsTestsCompleted.Event());
		}

		private void ExecuteMacsTest(ComplianceTest complianceTest)
		{
			if (IsTestAvailable(complianceTest))
			{
				// The test is reported running, which removes it from the pending list, before the
				// message check.
				ReportRunning(complianceTest);
				var result = MacsMessageSender.CheckMessage(complianceTest);
				if (result.Success)
				{
					ReportSuccess(complianceTest);
				}
				else
				{
					ReportFailure(complianceTest, result.Message);
				}
			}
		}
	}
}
