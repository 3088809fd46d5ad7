/*
 * Runs a live diagnostic session over the connected boards. Setup builds
 * Program.VariablesToMonitored, runs the attach/detach test for each board before and after the
 * read collections are built, reads static values once, and then starts a worker control that
 * streams dynamic values back through events. Each incoming value updates the matching variable,
 * may raise OnAlarm with the one shared CurrentAlarm, and once per second adds a graph point and a
 * log line. Worker errors are counted inside a ten-second window; past the limit the worker
 * reconnects, and if that fails the session warns, stops and runs the disconnect test. Stop tears
 * the session down and leaves Program's lists empty, except the rebuilt test list.
 */
namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    using Soldenix.Wg.Lpd.Daas;
    using Sytavio.RENBETIX.Sidekick.Common;
    using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation;
    using global::SidekickPC.Localization;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Media;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;
    using System.Data;
    /// <summary>
    /// Most of the state it reads and writes lives in static members of Program, so one session at
    /// a time is assumed and Setup must run before Stop.
    /// </summary>
    public class VariableMonitor
    {
        /// <summary>
        /// Length in seconds of the error window, compared against TimeSpan.TotalSeconds in
        /// Worker_ErrorOccured.
        /// </summary>
        private const double RC_WORKER_ERROR_TIME = 10.0;
        /// <summary>
        /// One Alarm instance, created in SetupCollaborators, that is mutated in place and passed
        /// to every OnAlarm subscriber; subscribers see later changes to the same object.
        /// </summary>
        public Alarm CurrentAlarm;
        private BusUnitService service = new BusUnitService();
        private IHostInterface.MacsAddressInterpreter AddressInterpreter = new IHostInterface.MacsAddressInterpreter();
        /// <summary>
        /// Number of errors tolerated inside one window; the error that pushes rcWorkerErrorCount
        /// above this value triggers a reconnect.
        /// </summary>
        public int maxRCWorkerErrorCount = 5;
        /// <summary>
        /// Start of the current error window; MinValue makes the very first error fall outside any
        /// window, so it opens one and resets the count.
        /// </summary>
        private DateTime lastRCWorkerErrorTime = DateTime.MinValue;
        /// <summary>
        /// Backing delegate for OnAlarm, read and replaced only through the compare-exchange loops
        /// below and invoked by VariableMonitor_evReceivedAlarm.
        /// </summary>
        private ReceivedAlarmHandler evReceivedAlarm;
        /// <summary>
        /// Start of the current one-second sampling interval; set when the worker starts and moved
        /// forward each time a graph point is written.
        /// </summary>
        private DateTime threadStartWorkTime;

        /// <summary>
        /// Worker control that reads the dynamic collection; null before StartRCWorker and after
        /// Stop.
        /// </summary>
        private RCWorker rcWorkerPmrIO;
        /// <summary>
        /// Errors counted since the current window opened; reset to zero only when an error arrives
        /// after the window has elapsed.
        /// </summary>
        public int rcWorkerErrorCount;

        /// <summary>
        /// Thread-safe event accessors that combine or remove handlers without a lock.
        /// </summary>
        public event ReceivedAlarmHandler OnAlarm
        {
            add
            {
                // Works from a local snapshot; if another thread replaced the field between the
                // read and the exchange, CompareExchange returns that newer delegate and the loop
                // retries with it, so no concurrent subscription is lost.
                ReceivedAlarmHandler evReceivedAlarm = this.evReceivedAlarm;
                ReceivedAlarmHandler comparand;
                do
                {
                    comparand = evReceivedAlarm;
                    ReceivedAlarmHandler combined = (ReceivedAlarmHandler)Delegate.Combine(comparand, value);
                    evReceivedAlarm = Interlocked.CompareExchange<ReceivedAlarmHandler>(ref this.evReceivedAlarm, combined, comparand);
                }
                while (evReceivedAlarm != comparand);
            }
            remove
            {
                // Same compare-exchange retry as add, with Delegate.Remove; removing a handler
                // that was never added leaves the delegate unchanged and the loop ends on the
                // first pass.
                ReceivedAlarmHandler evReceivedAlarm = this.evReceivedAlarm;
                ReceivedAlarmHandler comparand;
                do
                {
                    comparand = evReceivedAlarm;
                    ReceivedAlarmHandler remaining = (ReceivedAlarmHandler)Delegate.Remove(comparand, value);
                    evReceivedAlarm = Interlocked.CompareExchange<ReceivedAlarmHandler>(ref this.evReceivedAlarm, remaining, comparand);
                }
                while (evReceivedAlarm != comparand);
            }
        }

        /// <summary>
        /// Starts a session on the given form, which becomes the parent of the worker control; the
        /// steps run in a fixed order because later steps read the Program state built by earlier
        /// ones.
        /// </summary>
        public void Setup(Form form)
        {
            // Creates CurrentAlarm and the loggers first, so the logger calls at the end of Setup
            // and the events raised once the worker starts have them in place.
            this.SetupCollaborators();

            // Resets the per-session state in Program before anything is prepared from it.
            Program.currentEvent = IHostInterface.EventType.hevOpen;
            Program.seriesList = new GraphSeriesCollection();
            // Empty shared tables: the preparer merges this session's boards into them; the static
            // references are unread until this session's static read.
            DataSetManager.Initialize();
            Program.staticVarsAlreadyRead = false;
            Program.currentCommand = "";

            PMRCollectionPreparer pmrPreparer = new PMRCollectionPreparer();
            // Boards whose service data is empty or "Unknown" are left out of the prepared
            // variable list; the identity variables added further down are still created for every
            // connected board.
            List<ConnectedBoard> list = (from board in Program.protocol.ConnectedBoards where board.SWIdentity.ServiceData != string.Empty && board.SWIdentity.ServiceData != "Unknown" select board).ToList<ConnectedBoard>();
            Program.VariablesToMonitored = pmrPreparer.Prepare(list);

            EnumerationService enumPreparer = new EnumerationService();
            // Two enumeration lists are loaded from two tables, the display items and the plain
            // items.
            Program.EnumItemDisplay = enumPreparer.GetEnumerationItems(Program.dtEnumerationItemDisplay.DefaultView);
            Program.EnumItem = enumPreparer.GetEnumerationItems(Program.dtEnumerationItem.DefaultView);

            DiagnosticTestService testPreparer = new DiagnosticTestService();
            Program.Tests = new BindingList<DiagnosticTest>(testPreparer.GetTests(Program.dtDiagnosticTest.DefaultView).ToList<DiagnosticTest>());

            // Attach/detach tests run with hevPreconnect before the RCI collections are created
            // and with hevChange after, then the static values are read, all before the worker
            // starts streaming dynamic values.
            this.OnPreconnect_RunDeviceAttachDetach();
            this.CreateRCICollections();
            this.OnConnect_RunDeviceAttachDetach();
            this.ReadRCIStaticCollection();

            // From here on, worker events can arrive and update Program.VariablesToMonitored.
            this.StartRCWorker(form);

            // Identity variables are appended after ReadRCIStaticCollection, so the static read
            // does not process them; their DisplayValue is fixed text taken from the board
            // identity or bus units.
            foreach (ConnectedBoard board in Program.protocol.ConnectedBoards)
            {
                Program.VariablesToMonitored.Add(Platform_PMRVar(board));
                Program.VariablesToMonitored.Add(Firmware_PMRVar(board));
                // The hot-surface product line gets four more variables per board: firmware ANC,
                // configuration ANC, hardware ID and name.
                if (Program.productLine == IHostInterface.ProductLine.PlHotsurface)
                {
                    Program.VariablesToMonitored.Add(FirmwareANC_PMRVar(board));
                    Program.VariablesToMonitored.Add(ConfigurationANC_PMRVar(board));
                    Program.VariablesToMonitored.Add(HWID_PMRVar(board));
                    Program.VariablesToMonitored.Add(BoardName_PMRVar(board));
                }
            }
            // Each variable has its graph series from the start: a Graph window takes the series
            // that exist when it opens.
            foreach (MonitoredVariable variable in Program.VariablesToMonitored)
                Program.seriesList.AddSerie(variable.UniqueName);
            // Writes the header lines for each reference type, after all variables, including the
            // identity ones, exist.
            DiagnosticHeaderLogger.PrintPMRs(IHostInterface.ReferenceType.rtfPMR);
            DiagnosticHeaderLogger.PrintPMRs(IHostInterface.ReferenceType.rtfRCI);
            DiagnosticHeaderLogger.PrintPMRs(IHostInterface.ReferenceType.rtfTDG);
            DiagnosticHeaderLogger.PrintPMRs(IHostInterface.ReferenceType.rtfCalculated);
        }

        /// <summary>
        /// Initializes the diagnostic collaborators.
        /// </summary>
        private void SetupCollaborators()
        {
            // A fresh Alarm per session, so troubleshooting state from an earlier session does not
            // carry over.
            this.CurrentAlarm = new Alarm();
            if (Program.AMI != null)
            {
                // The handler is static, so it runs the disconnect attach/detach test on Program's
                // current boards without needing this instance.
                Program.AMI.RaiseAMIDisconnectedEvent += new AMIEventHandler(VariableMonitor.OnConnectionLost_AttachDetach);
            }

            DiagnosticHeaderLogger header = new DiagnosticHeaderLogger();
            DiagnosticLogger logger = new DiagnosticLogger();
            // Both loggers are registered together; Stop later writes the header file and the log
            // file and then clears them.
            BaseLogger.Setup(new ILogger[] { header, logger });
        }

        /// <summary>
        /// Builds a read-only, calculated variable that shows the board's platform string; on
        /// hot-surface lines the name carries the board id, e.g. board 2 gives "2 Platform".
        /// </summary>
        MonitoredVariable Platform_PMRVar(ConnectedBoard board)
        {
            // Limits, multiplier 1.0 and offset 0.0 leave the value unscaled, and CheckThreshold
            // false keeps it out of threshold checks.
            return new MonitoredVariable()
            {
                ServiceData = board.SWIdentity.ServiceData,
                Name = Program.productLine == IHostInterface.ProductLine.PlHotsurface ? string.Format("{0} {1}", board.Id, "Platform") : "Platform",
                BRName = string.Empty,
                DisplayName = "Platform",
                DisplayValue = board.SWIdentity.Platform,
                Id = board.Id,
                Description = string.Empty,
                RefType = IHostInterface.ReferenceType.rtfPMR,
                ReferenceSymbol = string.Empty,
                MemoryOffSet = 0,
                Units = string.Empty,
                Items = 0,
                ShowMode = IHostInterface.ShowMode.smRead,
                MinGraphLimit = 0.0,
                MaxGraphLimit = 0.0,
                MinValue = 0.0,
                MaxValue = 0.0,
                CheckThreshold = false,
                AcquisitionPeriod = 0,
                EnumerationName = string.Empty,
                ValMultiplier = 1.0,
                ValOffSet = 0.0,
                ValPrecision = 0,
                IsVisible = true,
                IsCalculated = true
            };
        }


        /// <summary>
        /// Builds the calculated firmware variable; on hot-surface lines it is named "&lt;board
        /// id&gt; Configured ANC" and labelled as the configured variant, otherwise both name and
        /// label are "Firmware".
        /// </summary>
        MonitoredVariable Firmware_PMRVar(ConnectedBoard board)
        {
            return new MonitoredVariable()
            {
                IsCalculated = true,
                ServiceData = board.SWIdentity.ServiceData,
                Name = Program.productLine == IHostInterface.ProductLine.PlHotsurface ? string.Format("{0} {1}", board.Id, "Configured ANC") : "Firmware",
                BRName = string.Empty,
                DisplayName = Program.productLine == IHostInterface.ProductLine.PlHotsurface ? "Configured ANC (Variant)" : "Firmware",
                DisplayValue = GetFormattedFirmwareValue(board.SWIdentity),
                Id = board.Id,
                Description = string.Empty,
                RefType = IHostInterface.ReferenceType.rtfPMR,
                ReferenceSymbol = string.Empty,
                MemoryOffSet = 0,
                Units = string.Empty,
                Items = 0,
                ShowMode = IHostInterface.ShowMode.smRead,
                MinGraphLimit = 0.0,
                MaxGraphLimit = 0.0,
                MinValue = 0.0,
                MaxValue = 0.0,
                CheckThreshold = false,
                AcquisitionPeriod = 0,
                EnumerationName = string.Empty,
                ValMultiplier = 1.0,
                ValOffSet = 0.0,
                ValPrecision = 0,
                IsVisible = true
            };
        }

        /// <summary>
        /// Gets the overall firmware value.
        /// </summary>
        /// <param name="swIdentity">The firmwaare identity.</param>
        /// <returns>The firmware value.</returns>
        private string GetFormattedFirmwareValue(IHostInterface.Identification swIdentity)
        {
            // Formats the firmware text by product line: hot-surface firmware strings are split
            // into groups, other lines join the two firmware fields.
            string formattedFW = string.Empty;

            if (Program.productLine == IHostInterface.ProductLine.PlHotsurface)
            {
                // Matches the first nine word characters anywhere in the string as groups of 3, 4
                // and 2; e.g. Firmware "ABC1234XY" with Firmware1 "05" gives "ABC 1234 XY Rev 05".
                Regex regExp = new Regex(@"(\w{3})(\w{4})(\w{2})", RegexOptions.CultureInvariant);
                Match match = regExp.Match(swIdentity.Firmware ?? string.Empty);
                if (match.Success)
                {
                    formattedFW = string.Format("{0} {1} {2} Rev {3}", match.Groups[1].Value, match.Groups[2].Value, match.Groups[3].Value, swIdentity.Firmware1);
                }
                else
                {
                    // With no match, the raw string is padded with one space on each side; a null
                    // firmware shows the NotAvailable resource text instead.
                    formattedFW = string.Format(" {0} ", swIdentity.Firmware ?? Resources.NotAvailable);
                }
            }
            else
            {
                // Firmware1 is appended only when present, e.g. "1.2" and "B" give "1.2, B", while
                // "1.2" and an empty Firmware1 give "1.2".
                formattedFW = (!string.IsNullOrEmpty(swIdentity.Firmware1)) ? string.Format("{0}, {1}", swIdentity.Firmware, swIdentity.Firmware1) : swIdentity.Firmware;
            }

            return formattedFW;
        }


        /// <summary>
        /// FirmwareANC_s the PMR var.
        /// </summary>
        /// <param name="board">The board.</param>
        /// <returns></returns>
        MonitoredVariable FirmwareANC_PMRVar(ConnectedBoard board)
        {
            // Builds the firmware ANC variable for a hot-surface board from its bus-unit record,
            // shown as FwANC followed directly by FwREV.
            MonitoredVariable modelANC = new MonitoredVariable();
            // LastOrDefault picks the most recently listed bus unit when several share the board
            // id.
            BusUnit response = (from unit in Program.BusUnits where unit.ID == board.Id select unit).LastOrDefault();
            modelANC.ServiceData = board.SWIdentity.ServiceData;
            // The name uses the "<id>- " form, e.g. board 2 gives "2- Firmware ANC", unlike the
            // "<id> " form of the platform variable.
            modelANC.Name = board.Id + "- Firmware ANC";
            modelANC.BRName = string.Empty;
            modelANC.DisplayName = "Firmware ANC";
            modelANC.DisplayValue = string.Format("{0}{1}", response.FwANC, response.FwREV);
            modelANC.Id = board.Id;
            modelANC.Description = string.Empty;
            modelANC.RefType = IHostInterface.ReferenceType.rtfPMR;
            modelANC.ReferenceSymbol = string.Empty;
            modelANC.MemoryOffSet = 0;
            modelANC.Units = string.Empty;
            modelANC.Items = 0;
            modelANC.ShowMode = IHostInterface.ShowMode.smRead;
            modelANC.MinGraphLimit = 0.0;
            modelANC.MaxGraphLimit = 0.0;
            modelANC.MinValue = 0.0;
            modelANC.MaxValue = 0.0;
            modelANC.CheckThreshold = false;
            modelANC.AcquisitionPeriod = 0;
            modelANC.EnumerationName = string.Empty;
            modelANC.ValMultiplier = 1.0;
            modelANC.ValOffSet = 0.0;
            modelANC.ValPrecision = 0;
            modelANC.IsVisible = true;

            return modelANC;
        }


        /// <summary>
        /// ConfigurationANC_s the PMR var.
        /// </summary>
        /// <param name="board">The board.</param>
        /// <returns></returns>
        MonitoredVariable ConfigurationANC_PMRVar(ConnectedBoard board)
        {
            // Builds the configuration ANC variable from the board's bus-unit record, shown as
            // cfgANC followed by cfgREV.
            MonitoredVariable modelANC = new MonitoredVariable();
            BusUnit response = (from unit in Program.BusUnits where unit.ID == board.Id select unit).LastOrDefault();
            modelANC.ServiceData = board.SWIdentity.ServiceData;
            modelANC.Name = board.Id + "- Configuration ANC";
            modelANC.BRName = string.Empty;
            // The label depends on the detection reply stored for this board: either of the two
            // ANC_READ_reply_tiger reply types gives "Firmware ANC (power)", any other type gives
            // "Configuration ANC"; the board id must have a value and an entry in
            // ReceivedMessages.
            modelANC.DisplayName = (Program.DetectionReport.ReceivedMessages[board.Id.Value].GetType() != typeof(ANC_READ_reply_tiger) && 
                Program.DetectionReport.ReceivedMessages[board.Id.Value].GetType() != typeof(ANC_READ_reply_tiger_new)) ? 
                "Configuration ANC" : "Firmware ANC (power)";
            modelANC.DisplayValue = string.Format("{0}{1}", response.cfgANC, response.cfgREV);
            modelANC.Id = board.Id;
            modelANC.Description = string.Empty;
            modelANC.RefType = IHostInterface.ReferenceType.rtfPMR;
            modelANC.ReferenceSymbol = string.Empty;
            modelANC.MemoryOffSet = 0;
            modelANC.Units = string.Empty;
            modelANC.Items = 0;
            modelANC.ShowMode = IHostInterface.ShowMode.smRead;
            modelANC.MinGraphLimit = 0.0;
            modelANC.MaxGraphLimit = 0.0;
            modelANC.MinValue = 0.0;
            modelANC.MaxValue = 0.0;
            modelANC.CheckThreshold = false;
            modelANC.AcquisitionPeriod = 0;
            modelANC.EnumerationName = string.Empty;
            modelANC.ValMultiplier = 1.0;
            modelANC.ValOffSet = 0.0;
            modelANC.ValPrecision = 0;
            modelANC.IsVisible = true;

            return modelANC;
        }


        /// <summary>
        /// HWIDs the PMR var.
        /// </summary>
        /// <param name="board">The board.</param>
        /// <returns></returns>
        MonitoredVariable HWID_PMRVar(ConnectedBoard board)
        {
            // Builds a read-only variable showing the board's hardware id from its software
            // identity.
            MonitoredVariable hwidModel = new MonitoredVariable();
            BusUnit boardResponse = (from unit in Program.BusUnits where unit.ID == board.Id select unit).LastOrDefault();

            hwidModel.ServiceData = board.SWIdentity.ServiceData;
            hwidModel.Name = board.Id + "- HWID";
            hwidModel.BRName = string.Empty;
            hwidModel.DisplayName = "Hardware ID";
            hwidModel.DisplayValue = board.SWIdentity.HwId;
            hwidModel.Id = board.Id;
            hwidModel.Description = string.Empty;
            hwidModel.RefType = IHostInterface.ReferenceType.rtfPMR;
            hwidModel.ReferenceSymbol = string.Empty;
            hwidModel.MemoryOffSet = 0;
            hwidModel.Units = string.Empty;
            hwidModel.Items = 0;
            hwidModel.ShowMode = IHostInterface.ShowMode.smRead;
            hwidModel.MinGraphLimit = 0.0;
            hwidModel.MaxGraphLimit = 0.0;
            hwidModel.MinValue = 0.0;
            hwidModel.MaxValue = 0.0;
            hwidModel.CheckThreshold = false;
            hwidModel.AcquisitionPeriod = 0;
            hwidModel.EnumerationName = string.Empty;
            hwidModel.ValMultiplier = 1.0;
            hwidModel.ValOffSet = 0.0;
            hwidModel.ValPrecision = 0;
            hwidModel.IsVisible = true;


            return hwidModel;
        }


        /// <summary>
        /// Board name PMR var.
        /// </summary>
        /// <param name="board">The board.</param>
        /// <returns></returns>
        MonitoredVariable BoardName_PMRVar(ConnectedBoard board)
        {
            // Builds a read-only variable whose displayed value is the board's service data
            // string, labelled "Name".
            MonitoredVariable hwidModel = new MonitoredVariable();
            BusUnit boardResponse = (from unit in Program.BusUnits where unit.ID == board.Id select unit).LastOrDefault();

            hwidModel.ServiceData = board.SWIdentity.ServiceData;            
            hwidModel.Name = board.Id + "- Name";
            hwidModel.BRName = string.Empty;
            hwidModel.DisplayName = "Name";
            hwidModel.DisplayValue = board.SWIdentity.ServiceData;
            hwidModel.Id = board.Id;
            hwidModel.Description = string.Empty;
            hwidModel.RefType = IHostInterface.ReferenceType.rtfPMR;
            hwidModel.ReferenceSymbol = string.Empty;
            hwidModel.MemoryOffSet = 0;
            hwidModel.Units = string.Empty;
            hwidModel.Items = 0;
            hwidModel.ShowMode = IHostInterface.ShowMode.smRead;
            hwidModel.MinGraphLimit = 0.0;
            hwidModel.MaxGraphLimit = 0.0;
            hwidModel.MinValue = 0.0;
            hwidModel.MaxValue = 0.0;
            hwidModel.CheckThreshold = false;
            hwidModel.AcquisitionPeriod = 0;
            hwidModel.EnumerationName = string.Empty;
            hwidModel.ValMultiplier = 1.0;
            hwidModel.ValOffSet = 0.0;
            hwidModel.ValPrecision = 0;
            hwidModel.IsVisible = true;

            return hwidModel;
        }

        /// <summary>
        /// Creates the RCI read collections.
        /// </summary>
        public void CreateRCICollections()
        {
            // Runs the solver and then the RCI collection preparer; Setup calls this between the
            // pre-connect and connect attach/detach runs and before the static read.
            Solver solver = new Solver();
            solver.Execute();

            RciCollectionPreparer rciPreparer = new RciCollectionPreparer();
            rciPreparer.Prepare();                                 
            
        }

        /// <summary>
        /// Ons the connect_ run device attach detach.
        /// </summary>
        public void OnConnect_RunDeviceAttachDetach()
        {
            // Runs the attach/detach test once per connected board with the hevChange event, then
            // clears Program.currentTest.
            foreach (ConnectedBoard board in Program.protocol.ConnectedBoards)
            {
                DiagnosticTest test;
                test = new DiagnosticTest()
                {
                    ServiceData = board.SWIdentity.ServiceData,
                    Name = "_DEVICE_ATTACH_DETACH"
                };

                // The test object only carries the service data and test name into RunTest; it is
                // not kept.
                Program.Test.RunTest(test.ServiceData, test.Name, IHostInterface.EventType.hevOpen, IHostInterface.EventType.hevChange);
            }

            Program.currentTest = null;
        }


        /// <summary>
        /// Ons the preconnect_ run device attach detach.
        /// </summary>
        public void OnPreconnect_RunDeviceAttachDetach()
        {
            // Same per-board attach/detach run with hevPreconnect; unlike the connect and
            // disconnect variants it leaves Program.currentTest as it is.
            foreach (ConnectedBoard board in Program.protocol.ConnectedBoards)
            {
                DiagnosticTest test;
                test = new DiagnosticTest()
                {
                    ServiceData = board.SWIdentity.ServiceData,
                    Name = "_DEVICE_ATTACH_DETACH"
                };
                Program.Test.RunTest(test.ServiceData, test.Name, IHostInterface.EventType.hevOpen, IHostInterface.EventType.hevPreconnect);
            }
        }

        /// <summary>
        /// Starts the RCWorker read thread.
        /// </summary>
        /// <param name="form">The form.</param>
        private void StartRCWorker(Form form)
        {
            // The worker uses the configured serial port and the protocol's table processor, with
            // the Windows Forms configuration, which fits its being hosted on the form below.
            this.rcWorkerPmrIO = new RCWorker(ApplicationSettings.Communication_SerialPort, Program.protocol.TableProcessor, WorkerConfiguration.WindowsForms);
            this.rcWorkerPmrIO.TimeResolution = 100;

            // Handlers are attached before StartReading so that no early value or error goes
            // unhandled.
            this.rcWorkerPmrIO.NewValueAvailable += new RciEventHandler(Worker_NewValueAvailable);
            this.rcWorkerPmrIO.ErrorOccured += new ExceptionEventHandler(Worker_ErrorOccured);
            this.rcWorkerPmrIO.CurrentSequenceStep += new RciEventHandler(Worker_CurrentSequenceStep);

            this.rcWorkerPmrIO.BaudRate = Program.protocol.getBaudRate();
            // The worker is a control and must sit on the form's control collection; Stop later
            // disposes it.
            form.Controls.Add(this.rcWorkerPmrIO);
            // Sets the start of the first sampling interval, so the first graph point and log line
            // come about one second after reading starts.
            threadStartWorkTime = DateTime.Now; 
            this.rcWorkerPmrIO.StartReading(RCICollection.DynamicCollection);
        }

        private void Worker_CurrentSequenceStep(object sender, RciEventArgs e)
        {
        }

        /// <summary>
        /// Counts worker errors in a fixed window opened by the first error after a quiet spell;
        /// with the limit of 5, errors at 0, 1, 2, 3, 4, 5 and 6 s bring the count from 0 up to 6,
        /// and the one at 6 s triggers a reconnect.
        /// </summary>
        private void Worker_ErrorOccured(object sender, ExceptionEventArgs e)
        {
            // When Program.ignoreRcWorkerErrors is set, errors are neither counted nor acted on.
            if (Program.ignoreRcWorkerErrors == false)
            {
                TimeSpan timeFromLastError = DateTime.Now.Subtract(this.lastRCWorkerErrorTime);

                // Check the last occurence of the error.
                if (timeFromLastError.TotalSeconds < RC_WORKER_ERROR_TIME)
                {
                    // Pre-increment counts this error before the test; the window start does not
                    // move, so it still ends 10 s after the error that opened it, and after a
                    // successful reconnect each further error in the window reconnects again.
                    if (++this.rcWorkerErrorCount > this.maxRCWorkerErrorCount)
                    {
                        bool result = rcWorkerPmrIO.Reconnect();
                        if (result == false)
                        {
                            // The warning sound loops until the modal message box is dismissed,
                            // then it is stopped and released.
                            SoundPlayer player = new SoundPlayer(Resources.SoundWarning);
                            player.PlayLooping();
                            MessageBox.Show(string.Format("{0}\r\r{1}", Resources.Global_SafetyWarning, Resources.frmIdentification_NO_CONNECT_ERROR), string.Format("{0} - {1}", Application.ProductName, Resources.Global_SafetyWarning), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                            player.Stop();
                            player.Dispose();
                            // Stops the session before closing the windows: the worker is
                            // disposed, the connection closed and the variable list cleared.
                            this.Stop();

                            // Closes every MDI child of the last open MainForm, so no monitor
                            // window stays open on a stopped session.
                            foreach (Form monitorForm in Application.OpenForms.OfType<MainForm>().LastOrDefault().MdiChildren)
                            {
                                monitorForm.Close();
                            }

                            // Runs the same disconnect attach/detach test that the AMI disconnect
                            // event triggers.
                            VariableMonitor.OnConnectionLost_AttachDetach();
                        }
                    }
                }
                else
                {
                    // An error after the window has elapsed opens a new window and starts the
                    // count from zero; it is not itself counted.
                    this.lastRCWorkerErrorTime = DateTime.Now;
                    this.rcWorkerErrorCount = 0;
                }
            }
        }

        private bool Retry(Func<bool> method, int numRetries)
        {
            if (method == null)
            {
                throw new ArgumentNullException("method");
            }

            bool result = false;

            do
            {
                try
                {
                    result = method();

                    if (result)
                    {
                        break;
                    }
                }
                catch (Exception)
                {
                    if (numRetries <= 0)
                    {
                        throw;
                    }
                }

                numRetries--;
            }
            while (numRetries > 0);

            return result;
        }

        /// <summary>
        /// Called when connection is lost  run device attach detach.
        /// </summary>
        private static void OnConnectionLost_AttachDetach()
        {
            // Runs the attach/detach test with hevDisconnect for each connected board, then clears
            // Program.currentTest.
            foreach (ConnectedBoard board in Program.protocol.ConnectedBoards)
            {
                DiagnosticTest test;
                test = new DiagnosticTest()
                {
                    ServiceData = board.SWIdentity.ServiceData,
                    Name = "_DEVICE_ATTACH_DETACH"
                };

                Program.Test.RunTest(test.ServiceData, test.Name, IHostInterface.EventType.hevOpen, IHostInterface.EventType.hevDisconnect);
            }

            Program.currentTest = null;
        }

        /// <summary>
        /// Handles the NewValueAvailable event of the Worker control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Soldenix.Wg.Lpd.Daas.RciEventArgs"/> instance containing the event data.</param>
        private void Worker_NewValueAvailable(object sender, RciEventArgs e)
        {
            // Updates the one matching monitored variable, raises the alarm check for it and, at
            // most once per second, adds a graph point and a log line.
            if (e.Rci == null)
            {
                return;
            }

            // The time is taken before any work, so formatting time does not push the next
            // sampling interval back.
            DateTime currentWorkTime = DateTime.Now;
            int writeFrequencySeconds = 1;

            // The search runs on a copy, but the index found is applied to the live list, so both
            // must hold the same order when the write happens.
            List<MonitoredVariable> pmrsList = new List<MonitoredVariable>(Program.VariablesToMonitored);

            // Variables tied to a board are keyed as "BoardId-Id", for example board 2 with RCI
            // "T1" gives "2-T1".
            string boardKey = string.Format("{0}-{1}", e.Rci.BoardId, e.Rci.Id);
            // FindIndex returns the first match only, so if two variables share a unique name only
            // the first is updated.
            int index = pmrsList.FindIndex(
                delegate(MonitoredVariable var)
                {
                    // Id.HasValue decides which key applies: the composite board key for
                    // board-bound variables, the bare RCI id for the rest.
                    if (var.Id.HasValue)
                    {
                        // Variables without a board match on the RCI id alone. An unchanged value
                        // is not matched, so the formatting work is skipped.
                        return (var.UniqueName == boardKey) && (var.Value != e.Rci.Value);
                    }
                    else
                    {
                        return (var.UniqueName == e.Rci.Id) && (var.Value != e.Rci.Value);
                    }
                });

            if (index >= 0)
            {
                // Value is set first because the engineering value, enumeration code and display
                // text are all derived from the new raw value.
                Program.VariablesToMonitored[index].Value = e.Rci.Value;
                Program.VariablesToMonitored[index].EngUnitValue = PMRVariableFormatter.getEngValue(Program.VariablesToMonitored[index], e.Rci.Value);
                Program.VariablesToMonitored[index].Code = PMRVariableFormatter.getEnumItemCode(Program.VariablesToMonitored[index].EnumerationName, Program.VariablesToMonitored[index].ServiceData, e.Rci.Value);
                Program.VariablesToMonitored[index].DisplayValue = PMRVariableFormatter.DisplayValue(Program.VariablesToMonitored[index], e.Rci.Value);            
            }

            // The alarm check runs for every received value, changed or not, using the board key
            // when a board-bound variable carries it and the bare RCI id otherwise.
            VariableMonitor_evReceivedAlarm(pmrsList.Exists(v => v.Id.HasValue && v.UniqueName == boardKey) ? boardKey : e.Rci.Id);

            // One-second sampling: a start at 0.0 s with values at 0.4 s and 0.9 s writes nothing,
            // a value at 1.0 s writes a point and moves the start to 1.0 s.
            if (currentWorkTime - threadStartWorkTime >= TimeSpan.FromSeconds(writeFrequencySeconds))
            {
                threadStartWorkTime = currentWorkTime;
                Program.seriesList.AddXY();
                DiagnosticLogger.PrintLine();
            }
        }

        /// <summary>
        /// A method to raise the ReceivedAlarm event.
        /// </summary>
        /// <param name="currentRCI">The current RCI symbol.</param>
        private void VariableMonitor_evReceivedAlarm(string currentRCI)
        {
            // Runs only while a MonitorForm is open; with no monitor window, alarm state is
            // neither updated nor raised.
            if (Application.OpenForms.OfType<MonitorForm>().Any<MonitorForm>())
            {
                // Matching here uses the unique name passed by Worker_NewValueAvailable, which is
                // "BoardId-Id" for board-bound variables. If no
                // variable matches, currentVar is null and reading its UniqueName throws.
                MonitoredVariable currentVar = (Program.VariablesToMonitored.ToList<MonitoredVariable>()).Find(
                    (MonitoredVariable pmr) =>
                    {
                        return pmr.UniqueName == currentRCI;
                    }
                    );

                // Troubleshooting procedures are loaded with the default board id and matched by
                // variable unique name, not by board.
                IEnumerable<TroubleshootingProcedure> result = TroubleshootingService.GetTroubleShootingProcedures(Program.dtTroubleshootingProcedure.DefaultView, default(IHostInterface.BoardId));
                    
                // Variables with no procedure at all raise nothing and leave CurrentAlarm
                // untouched.
                if (result.Where((TroubleshootingProcedure procedure) => { return procedure.PMRName == currentVar.UniqueName; }).Count() >= 1)
                {
                    // A procedure matches only when its PMRValue equals the engineering value
                    // exactly; e.g. a procedure for "2-T1" at 80 fires at 80 but not at 79.9.
                    if (result.Where((TroubleshootingProcedure procedure) =>
                    {
                        return (procedure.PMRName == currentVar.UniqueName) && (procedure.PMRValue == currentVar.EngUnitValue);
                    }).Count() >= 1)
                    {
                        // The name and value are written only when they differ from the current
                        // alarm, so a repeated value keeps the same alarm.
                        if (this.CurrentAlarm.TroubleshootingPMRname != currentVar.UniqueName || this.CurrentAlarm.TroubleshootingPMRvalue != currentVar.EngUnitValue)
                        {
                            this.CurrentAlarm.TroubleshootingPMRname = currentVar.UniqueName;
                            this.CurrentAlarm.TroubleshootingPMRvalue = currentVar.EngUnitValue;
                        }
                    }
                    else if (!string.IsNullOrEmpty(this.CurrentAlarm.TroubleshootingPMRname))
                    {
                        // When the variable has procedures but none for its current value, an
                        // active alarm is cleared to an empty name and 0.0.
                        this.CurrentAlarm.TroubleshootingPMRname = string.Empty;
                        this.CurrentAlarm.TroubleshootingPMRvalue = 0.0;
                    }

                    // Raised for every checked variable that has procedures, whether the alarm was
                    // set, cleared or unchanged, always with the same CurrentAlarm object.
                    evReceivedAlarm(this.CurrentAlarm);
                }
            }
        }

        /// <summary>
        /// Reads the RCI static collection.
        /// </summary>
        public void ReadRCIStaticCollection()
        {
            // The table processor reads the static collection only when it has entries and a
            // processor exists; staticVarsAlreadyRead then records that the read took place.
            if (RCICollection.StaticCollection.Count > 0 && Program.protocol.TableProcessor != null)
            {
                Program.protocol.TableProcessor.Read(RCICollection.StaticCollection);
                Program.staticVarsAlreadyRead = true;
            }

            MonitoredVariable[] variables = null;
            
            // Holds the list's lock while the variables are updated from the static values.
            lock (Program.VariablesToMonitored)
            {
                // Calculated variables are skipped because their display values are fixed text.
                variables = (from pmr in Program.VariablesToMonitored where !pmr.IsCalculated select pmr).ToList().ToArray();

                foreach (var item in variables)
                {
                    string key = string.Empty;
                    // PMR-type variables are looked up by name alone, others by name and BR name
                    // joined with a bar, e.g. "X|Y".
                    if (item.VariableReferenceType == IHostInterface.VariableType.vtfPMR)
                    {
                        key = item.Name;
                    }
                    else
                    {
                        key = item.Name + "|" + item.BRName;
                    }

                    // Only RDG-origin variables take their value from the static collection;
                    // others keep the value they had.
                    if (item.Origin == IHostInterface.OriginType.otfRDG)
                    {
                        item.Value = RCICollection.GetValue(RCICollection.StaticCollection, key, item.Id);
                    }

                    // An empty display name falls back to the default name for the variable's
                    // reference type.
                    item.DisplayName = (!string.IsNullOrEmpty(item.DisplayName)) ? item.DisplayName : PMRVariableFormatter.DisplayName(item.RefType);
                    if (item.Origin == IHostInterface.OriginType.otfRDG)
                    {
                        // RDG-origin variables are marked with a leading asterisk in their display
                        // name.
                        item.DisplayName = "*" + item.DisplayName;
                    }                

                    // For the PNC and ELC variables, a value of -1.0 is shown as "--" instead of
                    // formatted.
                    if ((item.Name == "PNC" || item.Name == "ELC") && (item.Value == -1.0))
                    {
                        item.DisplayValue = "--";
                    }
                    else
                    {
                        item.DisplayValue = PMRVariableFormatter.DisplayValue(item, item.Value);
                    }
                    
                    // The enumeration code is computed only when the variable names an
                    // enumeration; otherwise it is empty.
                    item.Code = !string.IsNullOrEmpty(item.EnumerationName) ? PMRVariableFormatter.getEnumItemCode(item.EnumerationName, item.ServiceData, item.Value) : string.Empty;
                    // The engineering value is computed last, from the value set above.
                    item.EngUnitValue = PMRVariableFormatter.getEngValue(item, item.Value);
                }
            }
        }

        /// <summary>
        /// Stops the diagnostic software.
        /// </summary>
        public void Stop()
        {
            // Stops and disposes the worker once; nulling it makes a repeated Stop skip this step.
            if (this.rcWorkerPmrIO != null)
            {
                this.rcWorkerPmrIO.StopReading();
                this.rcWorkerPmrIO.Dispose();

                this.rcWorkerPmrIO = null;
            }

            if (Program.AMI != null)
            {
                Program.AMI.StopListen();
            }

            // Writes the overall summary while VariablesToMonitored still holds this session's
            // variables, which are cleared further down.
            DiagnosticHeaderLogger.PrintPMRs(IHostInterface.ReferenceType.rtfOverall);
            if (Program.protocol != null)
            {
                // Disconnects after the worker has stopped reading, so the worker no longer uses
                // the connection.
                Program.protocol.Disconnect();
            }

            // Writes the header file and then the log file before the loggers are cleared.
            BaseLogger.Write(FileType.Header);
            BaseLogger.Write(FileType.Logger);
            BaseLogger.Clear();

            if (Program.Tests != null)
            {
                Program.Tests.Clear();
            }

            // Clears the shared list rather than replacing it, so references other code holds to
            // it see it empty.
            if (Program.VariablesToMonitored != null)
            {
                Program.VariablesToMonitored.Clear();
            }

            if (Program.EnumItemDisplay != null)
            {
                Program.EnumItemDisplay = null;
            }

            if (Program.EnumItem != null)
            {
                Program.EnumItem = null;
            }

            // Rebuilds the test list from the diagnostic test table, so Program.Tests holds the
            // full set again after the session ends.
            DiagnosticTestService testPreparer = new DiagnosticTestService();
            Program.Tests = new BindingList<DiagnosticTest>(testPreparer.GetTests(Program.dtDiagnosticTest.DefaultView).ToList<DiagnosticTest>());
        }
    }
}
