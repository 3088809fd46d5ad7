using System;
using System.Linq;
using System.Windows.Forms;
using SidekickPC.Localization;
using Sytavio.RENBETIX.Sidekick.SidekickPC.Forms.Off_line_Forms;
using Sytavio.RENBETIX.Sidekick.SidekickPC.Interfaces;
using Sytavio.RENBETIX.Sidekick.SidekickPC.Protocol_Detector;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// The start page: the serial port to use and one button for each screen (Configuration,
    /// Diagnostic, Diagnostic for cooking, Network unit, Appliance information). A screen opens
    /// only when the screens it cannot run beside are closed.
    /// </summary>
    public partial class frmStart : Form
    {
        public frmStart()
        {
            InitializeComponent();
            Text = Resources.frmStart_Title;
            lblWelcome.Text = Resources.frmStart_WelcomeMessage;
            grpStart.Text = Resources.frmStart_GroupBoxText;
            lblCOMPort.Text = Resources.frmStart_COMPortSelection;
            btnConfiguration.Text = Resources.frmStart_ConfigurationButtonText;
            btnDiagnostic.Text = Resources.frmStart_DiagnosticButtonText;
            btnDiagnostic4Cooking.Text = Resources.frmStart_Diagnostic4CookingButtonText;
            btnNetworkUnit.Text = Resources.frmStart_NetworkUnitButtonText;
            btnApplianceInfo.Text = Resources.frmStart_ApplianceInfoButton;

            cmbCOMPort.DisplayMember = "DisplayName";
            cmbCOMPort.ValueMember = "Number";
            var ports = ComPortsFinder.FindComPorts().ToList();
            if (!ports.Any(p => p.Number == ApplicationSettings.Communication_SerialPort))
            {
                ports.Insert(0, new COMPortInfo { Number = ApplicationSettings.Communication_SerialPort, DisplayName = "COM" + ApplicationSettings.Communication_SerialPort, Description = string.Empty });
            }
            cmbCOMPort.DataSource = ports;
            cmbCOMPort.SelectedValue = ApplicationSettings.Communication_SerialPort;
            // The handler is attached only after DataSource and SelectedValue are set. Binding the
            // list selects its first item, and a handler attached earlier would save that port
            // over the stored one.
            cmbCOMPort.SelectedIndexChanged += cmbCOMPort_SelectedIndexChanged;
        }

        /// <summary>
        /// T may be an interface; any open form that implements it counts.
        /// </summary>
        private static bool AnyOpen<T>()
        {
            return Application.OpenForms.OfType<T>().Any();
        }

        /// <summary>
        /// Shows the warning only when the condition holds and returns the condition. Chained with
        /// ||, the first refusal stops the rest, so at most one warning appears.
        /// </summary>
        private static bool Refuse(bool condition, string message)
        {
            if (condition)
            {
                MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return condition;
        }

        private void cmbCOMPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedValue is not an int when nothing is selected, so the setting then keeps its
            // value.
            if (cmbCOMPort.SelectedValue is int)
            {
                ApplicationSettings.Communication_SerialPort = (int)cmbCOMPort.SelectedValue;
            }
        }

        private void btnConfiguration_Click(object sender, EventArgs e)
        {
            if (Refuse(AnyOpen<frmNetworkUnit>(), Resources.frmStart_CloseConfigurationDiagnosticAndOffLineWarningConfiguration)
                || Refuse(AnyOpen<IDiagnostic>() || AnyOpen<IOffLine>(), Resources.frmStart_CloseDiagnosticAndOffLineWarning))
            {
                return;
            }
            Program.currentStatus.Update(ActivityTypes.Configuration, string.Empty, StatusTypes.NotDefined);
            FormActivator.Open<frmConfiguration>();
        }

        private void btnNetworkUnit_Click(object sender, EventArgs e)
        {
            if (Refuse(AnyOpen<frmConfiguration>() || AnyOpen<IDiagnostic>() || AnyOpen<IOffLine>(),
                Resources.frmStart_CloseConfigurationDiagnosticAndOffLineWarningNetworkUnit))
            {
                return;
            }
            // An open network unit form is reused rather than a second one created. The stored
            // port is narrowed to short for its constructor.
            frmNetworkUnit form = Application.OpenForms.OfType<frmNetworkUnit>().LastOrDefault()
                ?? new frmNetworkUnit((short)ApplicationSettings.Communication_SerialPort) { MdiParent = MdiParent };
            form.Show();
            form.Activate();
        }

        private void btnApplianceInfo_Click(object sender, EventArgs e)
        {
            if (Refuse(AnyOpen<IConfiguration>() || AnyOpen<IDiagnostic>(), Resources.frmStart_CloseDiagnosticAndConfigurationWarning))
            {
                return;
            }
            // The troubleshooting steps run no board commands while no board is connected.
            Program.isOffLine = true;
            FormActivator.Open<frmOffLineIdentification>();
        }

        private void btnDiagnostic_Click(object sender, EventArgs e)
        {
            StartDiagnostic(false);
        }

        private void btnDiagnostic4Cooking_Click(object sender, EventArgs e)
        {
            StartDiagnostic(true);
        }

        /// <summary>
        /// Finds the protocol the appliance speaks (MACS only for cooking), runs the board
        /// detection for MACS, connects, and opens the monitor.
        /// </summary>
        private void StartDiagnostic(bool is4Cooking)
        {
            if (Refuse(AnyOpen<IConfiguration>() || AnyOpen<IOffLine>(), Resources.frmStart_CloseConfigurationAndOffLineWarning))
            {
                return;
            }
            // While a diagnostic form is open, this only brings the monitor forward, without
            // detecting or connecting again.
            if (AnyOpen<IDiagnostic>())
            {
                FormActivator.Open<MonitorForm>();
                return;
            }

            Program.isOffLine = false;
            Cursor = Cursors.WaitCursor;
            try
            {
                // Program.protocol is replaced here, before any connection succeeds.
                Program.protocol = new ProtocolDetector().GetProtocolCommunication(is4Cooking);
                if (Program.protocol is MacsProtocolAdapterClass)
                {
                    // The detection's requests go out on the bus that Connect starts.
                    Program.protocol.Connect();
                    var viewModel = new MacsDiagnosticViewModel();
                    var detection = new MacsDiagnosticForm { MacsDiagnosticViewModel = viewModel };
                    // From here on, console output goes to ListViewStreamWriter.Instance; this
                    // method never sets it back.
                    Console.SetOut(ListViewStreamWriter.Instance);
                    detection.Visualize();
                    // With no detection report, the method returns before the listener and monitor
                    // start; finally still restores the cursor.
                    if (viewModel.PartialReport == null || viewModel.PartialReport.DetectionReport == null)
                    {
                        return;
                    }
                    Program.DetectionReport = viewModel.PartialReport.DetectionReport;
                    Program.productLine = Program.DetectionReport.ProductLine;
                    // The boards' names and platforms, found from their ANCs, and their software ids
                    // identify the boards that Connect lists.
                    Program.BusUnits = new System.ComponentModel.BindingList<BusUnit>(new BusUnitService().GetBusUnits(viewModel.PartialReport.ANCs));
                    ((MacsProtocolAdapterClass)Program.protocol).SoftwareIds = viewModel.PartialReport.SwIds;
                }
                // Every protocol connects here. For MACS this is a second Connect, after
                // SoftwareIds are set.
                Program.protocol.Connect();
                // Each session listens for the interface's removal from USB (VariableMonitor.Stop ends it).
                Program.AMI = new AMIListener();
                Program.AMI.StartListen();
                Program.currentStatus.Update(ActivityTypes.Idle, string.Empty, StatusTypes.Connected);
                FormActivator.Open<MonitorForm>();
                // Only the MACS path fills Program.BusUnits, so only MACS opens the bus units
                // form.
                if (Program.protocol is MacsProtocolAdapterClass)
                    FormActivator.Open<BusUnitsForm>();
            }
            catch (cDiagnostic.SideKickException sEx)
            {
                // A SideKickException shows its SideKickMessage; any other exception shows its
                // Message.
                MessageBox.Show(sEx.SideKickMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every path, including the early return at 142.
                Cursor = Cursors.Default;
            }
        }
    }
}
