using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Equin.ApplicationFramework;
using SidekickPC.Localization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    using EventType = IHostInterface.EventType;

    /// <summary>
    /// The diagnostic main screen of a connected appliance. On load it starts the session
    /// (VariableMonitor: variables, tests, remote-control worker) and shows the monitored
    /// variables with their live values; it starts and stops the diagnostic tests, resets the
    /// alarms, opens the graph and the troubleshooting procedures of the current alarm. Closing
    /// it ends the session.
    /// </summary>
    public partial class MonitorForm : Form, IDiagnostic
    {
        /// <summary>
        /// Same colour as the alarm label; the Troubleshoot button takes it while an alarm is
        /// active.
        /// </summary>
        private static readonly Color ActiveColor = Color.FromArgb(119, 42, 83);

        private readonly VariableMonitor monitor = new VariableMonitor();
        private readonly Protocol_Adapters.MessageMonitor messageMonitor = new Protocol_Adapters.MessageMonitor();
        private AggregateBindingListView<MonitoredVariable> variablesView;
        /// <summary>
        /// Never null, so the troubleshooting list and HighlightAlarm can use it before any alarm
        /// arrives. Monitor_OnAlarm copies fields into this instance instead of replacing it, so
        /// the object handed to a list form stays the one that is updated.
        /// </summary>
        private Alarm currentAlarm = new Alarm();

        public MonitorForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the controls whose texts are set
            // here.
            InitializeLabels();
        }

        /// <summary>True while a test started here runs; the host resets the form when it ends.</summary>
        public bool NeedsReset { get; private set; }

        private void InitializeLabels()
        {
            Text = Resources.frmMonitor_Text;
            groupBoxMonitor.Text = Resources.frmMonitor_GroupBoxText;
            labelTest.Text = Resources.frmMonitor_LabelTest;
            labelTestDescription.Text = Resources.frmMonitor_LabelTestDescription;
            labelVariableDescription.Text = Resources.frmMonitor_LabelVariableDescription;
            btnStartTest.Text = Resources.frmMonitor_ButtonStartTest;
            btnGraph.Text = Resources.frmMonitor_ButtonGraph;
            btnResetAlarm.Text = Resources.frmMonitor_ButtonResetAlarm;
            btnTroubleshoot.Text = Resources.frmMonitor_ButtonTroubleshoot;
            columnDisplayName.HeaderText = Resources.frmMonitor_PMRDisplayNameColumn;
            columnDisplayValue.HeaderText = Resources.frmMonitor_PMRDisplayValueColumn;
            columnMinValue.HeaderText = Resources.frmMonitor_MinValueColumn;
            columnMaxValue.HeaderText = Resources.frmMonitor_MaxValueColumn;
        }

        private void MonitorForm_Load(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // Subscribed before Setup, so alarms raised from Setup onward reach the form.
                monitor.OnAlarm += Monitor_OnAlarm;
                monitor.Setup(this);

                // With no connected board, the previous service data name is left unchanged.
                ConnectedBoard first = Program.protocol.ConnectedBoards.FirstOrDefault();
                if (first != null)
                    Program.serviceDataName = first.SWIdentity.ServiceData;

                // An exception in any earlier step skips the binding. The form stays open with an
                // error message, and the cursor is restored in finally.
                BindVariables();
                BindTests();
                // A MACS session counts its bus messages (status strip, bus units list).
                if (Program.protocol is Protocol_Detector.MacsProtocolAdapterClass)
                    messageMonitor.Start();
            }
            catch (cDiagnostic.SideKickException ex)
            {
                MessageBox.Show(ex.SideKickMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void BindVariables()
        {
            variablesView = new AggregateBindingListView<MonitoredVariable>();
            variablesView.SourceLists.Add(Program.VariablesToMonitored);
            // Hidden variables and module-only variables never reach the grid.
            variablesView.ApplyFilter(var => var.IsVisible && var.ShowMode != IHostInterface.ShowMode.ModuleOnly);
            variablesBindingSource.DataSource = variablesView;
            // Mono's DataGridView binds its columns only when its DataSource is set after the list.
            dataGridViewVariables.DataSource = null;
            dataGridViewVariables.DataSource = variablesBindingSource;
        }

        /// <summary>The visible tests, reserved ones (named "_...") left out, after a "no test" entry.</summary>
        private void BindTests()
        {
            List<DiagnosticTest> tests = new List<DiagnosticTest>();
            // The placeholder is added first rather than sorted in, so it always sits at index 0,
            // which SelectedTest treats as no test.
            tests.Add(new DiagnosticTest(string.Empty, Resources.frmMonitor_NoTestSelected, string.Empty, Resources.frmMonitor_NoTestSelected, -1, null));
            if (Program.Tests != null)
                tests.AddRange(Program.Tests.Where(t => t.Visible && t.Name != null && !t.Name.StartsWith("_")).OrderBy(t => t.OrderNumber));

            comboBoxTest.DisplayMember = "DisplayName";
            comboBoxTest.DataSource = tests;
            // Called directly so the description always matches the initial selection, whatever
            // events the binding raised.
            comboBoxTest_SelectedIndexChanged(comboBoxTest, EventArgs.Empty);
        }

        private DiagnosticTest SelectedTest
        {
            // Index 0 (the placeholder) and -1 (nothing selected) both give null.
            get { return comboBoxTest.SelectedIndex > 0 ? comboBoxTest.SelectedItem as DiagnosticTest : null; }
        }

        private void comboBoxTest_SelectedIndexChanged(object sender, EventArgs e)
        {
            DiagnosticTest test = comboBoxTest.SelectedItem as DiagnosticTest;
            textBoxTestDescription.Text = test != null ? test.Description : string.Empty;
        }

        private void variablesBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            ObjectView<MonitoredVariable> current = variablesBindingSource.Current as ObjectView<MonitoredVariable>;
            // Rows are ObjectView wrappers from the view; with no current row the description is
            // cleared.
            textBoxVariableDescription.Text = current != null ? current.Object.Description : string.Empty;
        }

        /// <summary>Starts the selected test, or stops the one running.</summary>
        private void btnStartTest_Click(object sender, EventArgs e)
        {
            try
            {
                // While a test runs, the same button acts as Stop.
                if (NeedsReset)
                {
                    Program.Test.StopCurrentTest();
                    ResetMonitorForm();
                    return;
                }

                DiagnosticTest test = SelectedTest;
                if (test == null)
                    return;

                if (!Program.Test.CheckIfTestExists(test.ServiceData, test.Name, EventType.EV_START))
                {
                    MessageBox.Show(Resources.frmMonitor_TestNotFound, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The troubleshooting step form later opens with this service data name.
                Program.serviceDataName = test.ServiceData;
                // The running state is set before RunTest, so a host reset that arrives during the
                // run finds it and clears it.
                NeedsReset = true;
                btnStartTest.Text = Resources.frmMonitor_Stop;
                comboBoxTest.Enabled = false;

                IHostInterface.TestResult result = Program.Test.RunTest(test.ServiceData, test.Name, EventType.EV_START, EventType.EV_TEST_COMMAND);
                // A test that keeps running reports its end through the host (TestEnd).
                if (result != IHostInterface.TestResult.trPending && NeedsReset)
                    ResetMonitorForm();
            }
            catch (cDiagnostic.SideKickException ex)
            {
                // Resetting keeps the button from being stuck on Stop after a failed start.
                ResetMonitorForm();
                MessageBox.Show(ex.SideKickMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                ResetMonitorForm();
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>Back to the idle state after a test: Start enabled, test choice free.</summary>
        public void ResetMonitorForm()
        {
            NeedsReset = false;
            btnStartTest.Text = Resources.frmMonitor_ButtonStartTest;
            comboBoxTest.Enabled = true;
        }

        /// <summary>Runs the alarm reset test of each connected board that has one.</summary>
        private void btnResetAlarm_Click(object sender, EventArgs e)
        {
            try
            {
                // Distinct runs the reset test only once for boards that share a service data
                // name.
                foreach (string serviceData in Program.protocol.ConnectedBoards.Select(b => b.SWIdentity.ServiceData).Distinct())
                {
                    if (Program.Test.CheckIfTestExists(serviceData, Program.ResetReservedTest, EventType.EV_START))
                        Program.Test.RunTest(serviceData, Program.ResetReservedTest, EventType.EV_START, EventType.EV_TEST_COMMAND);
                }
                Program.currentTest = null;
            }
            catch (cDiagnostic.SideKickException ex)
            {
                MessageBox.Show(ex.SideKickMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnGraph_Click(object sender, EventArgs e)
        {
            // Only one graph form is reused; with several open, the last one in OpenForms gets
            // focus.
            GraphForm graph = Application.OpenForms.OfType<GraphForm>().LastOrDefault();
            if (graph == null)
            {
                graph = new GraphForm();
                graph.MdiParent = this.MdiParent;
                graph.Show();
            }
            else
            {
                graph.Focus();
            }
        }

        /// <summary>
        /// One procedure: its steps open at once. Several: the list opens, the current alarm's
        /// procedure highlighted.
        /// </summary>
        private void btnTroubleshoot_Click(object sender, EventArgs e)
        {
            try
            {
                // With no procedure table the list is empty, and nothing opens and no message is
                // shown. The service is given a view over a copy of the table.
                List<TroubleshootingProcedure> procedures = Program.dtTroubleshootingProcedure == null ? new List<TroubleshootingProcedure>()
                    : TroubleshootingService.GetTroubleShootingProcedures(Program.dtTroubleshootingProcedure.Copy().DefaultView, default(IHostInterface.BoardId)).ToList();

                if (procedures.Count == 1)
                {
                    Program.currentTroubleshootingProcedure = procedures[0].Name;
                    Program.currentTroubleshootingProcedureDisplayName = procedures[0].DisplayName;
                    TroubleshootingProcedureStepForm stepForm = Application.OpenForms.OfType<TroubleshootingProcedureStepForm>().LastOrDefault();
                    if (stepForm == null)
                    {
                        stepForm = new TroubleshootingProcedureStepForm(Program.serviceDataName);
                        stepForm.MdiParent = this.MdiParent;
                        stepForm.Show();
                    }
                    else
                    {
                        stepForm.Focus();
                        // An open step form is reloaded from the first step of the newly chosen
                        // procedure.
                        stepForm.LoadFirstStep();
                    }
                }
                else if (procedures.Count > 1)
                {
                    TroubleshootingProcedureListForm list = Application.OpenForms.OfType<TroubleshootingProcedureListForm>().LastOrDefault();
                    if (list == null)
                    {
                        list = new TroubleshootingProcedureListForm(currentAlarm);
                        list.MdiParent = this.MdiParent;
                        list.Show();
                    }
                    else
                    {
                        list.Focus();
                    }
                    // Runs for both a new and an existing list, so the highlight matches the
                    // current alarm either way.
                    HighlightAlarm(list);
                }
            }
            catch (cDiagnostic.SideKickException ex)
            {
                MessageBox.Show(ex.SideKickMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void HighlightAlarm(TroubleshootingProcedureListForm list)
        {
            // An empty procedure name means no active alarm, so any highlight is cleared.
            if (string.IsNullOrEmpty(currentAlarm.TroubleshootingPMRname))
                list.CleanRowHighlighted();
            else
                list.HighlightTroubleshootingProcedureforCurrentAlarm();
        }

        /// <summary>
        /// The session checked a variable that has troubleshooting procedures: an alarm is shown
        /// (and highlighted in an open procedure list) while its value matches one of them.
        /// </summary>
        private void Monitor_OnAlarm(Alarm alarm)
        {
            // Alarms can still arrive after the form is closed; a disposed form must not be
            // touched or invoked.
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                // BeginInvoke lets the raising thread continue without waiting for the UI thread.
                BeginInvoke(new ReceivedAlarmHandler(Monitor_OnAlarm), alarm);
                return;
            }

            currentAlarm.TroubleshootingPMRname = alarm.TroubleshootingPMRname;
            currentAlarm.TroubleshootingPMRvalue = alarm.TroubleshootingPMRvalue;
            bool active = !string.IsNullOrEmpty(alarm.TroubleshootingPMRname);
            labelAlarm.Text = active ? Resources.frmMonitor_AvailableTroubleshootingMsg : string.Empty;
            btnTroubleshoot.ForeColor = active ? ActiveColor : SystemColors.ControlText;

            TroubleshootingProcedureListForm list = Application.OpenForms.OfType<TroubleshootingProcedureListForm>().LastOrDefault();
            if (list != null)
                HighlightAlarm(list);
        }

        /// <summary>Closing ends the session: tests stopped, worker stopped, board disconnected.</summary>
        private void MonitorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The other diagnostic screens live on this session: they close first.
                foreach (Form other in Application.OpenForms.OfType<IDiagnostic>().OfType<Form>().Where(f => f != this).ToList())
                    other.Close();

                // If closing is refused, the other diagnostic screens stay closed while this one
                // remains open.
                if (!Program.Diagnostic.OnClosingMdiChildForm())
                {
                    e.Cancel = true;
                    return;
                }
                // Unsubscribed before Stop, so no alarm reaches the form while the session shuts
                // down.
                monitor.OnAlarm -= Monitor_OnAlarm;
                monitor.Stop();
                messageMonitor.Stop();
            }
            catch (cDiagnostic.SideKickException ex)
            {
                MessageBox.Show(ex.SideKickMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
