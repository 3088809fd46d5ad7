using System;
using System.Linq;
using System.Windows.Forms;
using SidekickPC.Localization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Options › Communication: the serial port of the interface and whether the connection speed
    /// is limited, with its maximum (Communication_SerialPort, _LimitSpeed, _MaximumSpeed).
    /// </summary>
    public partial class frmComm : Form
    {
        public frmComm()
        {
            InitializeComponent();
            Text = Resources.frmComm_Title;
            lblSerialPort.Text = Resources.frmStart_COMPortSelection;
            grpMaximumSpeed.Text = Resources.frmComm_grpMaximumSpeed;
            chkMaximizedSpeed.Text = Resources.frmComm_chkMaximizedSpeed;
            btnOK.Text = Resources.Global_OK;
            btnCancel.Text = Resources.Global_Cancel;

            // These names must match COMPortInfo's properties. They are set before DataSource so
            // the binding uses them.
            cmbSerialPort.DisplayMember = "DisplayName";
            cmbSerialPort.ValueMember = "Number";
            var ports = ComPortsFinder.FindComPorts().ToList();
            // The saved port is added at the top when it is not found now, so it can still be
            // selected and the setting is not silently replaced by another port.
            if (!ports.Any(p => p.Number == ApplicationSettings.Communication_SerialPort))
            {
                ports.Insert(0, new COMPortInfo { Number = ApplicationSettings.Communication_SerialPort, DisplayName = "COM" + ApplicationSettings.Communication_SerialPort, Description = string.Empty });
            }
            cmbSerialPort.DataSource = ports;
            cmbSerialPort.SelectedValue = ApplicationSettings.Communication_SerialPort;

            // Each enum value is cast to int. The items are boxed ints, so the int setting matches
            // them and the cast back to int later works.
            foreach (int speed in Enum.GetValues(typeof(Soldenix.Wg.Lpd.Daas.BaudRate)))
            {
                cmbMaximumSpeed.Items.Add(speed);
            }
            // A saved speed that is not in the enum leaves nothing selected, and OK then keeps the
            // old speed.
            cmbMaximumSpeed.SelectedItem = ApplicationSettings.Communication_MaximumSpeed;
            chkMaximizedSpeed.Checked = ApplicationSettings.Communication_LimitSpeed;
            // CheckedChanged does not fire when Checked stays false, so the unchecked state is
            // synced here.
            cmbMaximumSpeed.Enabled = chkMaximizedSpeed.Checked;
        }

        private void chkMaximizedSpeed_CheckedChanged(object sender, EventArgs e)
        {
            cmbMaximumSpeed.Enabled = chkMaximizedSpeed.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // This is null when no port is listed.
            if (cmbSerialPort.SelectedValue == null)
            {
                MessageBox.Show(Resources.frmComm_msgCommSerialPortRequired, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            ApplicationSettings.Communication_SerialPort = (int)cmbSerialPort.SelectedValue;
            ApplicationSettings.Communication_LimitSpeed = chkMaximizedSpeed.Checked;
            if (cmbMaximumSpeed.SelectedItem != null)
            {
                ApplicationSettings.Communication_MaximumSpeed = (int)cmbMaximumSpeed.SelectedItem;
            }
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
