using System;
using System.ComponentModel;
using System.Windows.Forms;
using SidekickPC.Localization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Settings of the additional verify after programming: whether it runs (Verify_Enabled) and
    /// the share of memory it reads back (Verify_Coverage, 1 to 100 percent). OK saves them and
    /// raises VerifyEnabled with the new state.
    /// </summary>
    public partial class frmVerify : Form
    {
        private const int MinCoverage = 1;
        private const int MaxCoverage = 100;

        public event Action<bool> VerifyEnabled;

        public frmVerify()
        {
            InitializeComponent();
        }

        private void frmVerify_Load(object sender, EventArgs e)
        {
            if (MdiParent != null)
                Icon = MdiParent.Icon;
            Text = Resources.frmVerify_Title;
            chkAdditionalVerify.Text = Resources.frmVerify_chkAdditionalVerify;
            lblCoverage.Text = Resources.frmVerify_lblCoverage;
            btnOK.Text = Resources.Global_OK;
            btnCancel.Text = Resources.Global_Cancel;

            chkAdditionalVerify.Checked = ApplicationSettings.Verify_Enabled;
            txtCoverage.Text = ApplicationSettings.Verify_Coverage.ToString();
            // The coverage box is editable only while the additional verify is checked.
            txtCoverage.Enabled = chkAdditionalVerify.Checked;
        }

        private void chkAdditionalVerify_CheckedChanged(object sender, EventArgs e)
        {
            txtCoverage.Enabled = chkAdditionalVerify.Checked;
            // A disabled box is not validated again, so its error icon is cleared here or it would
            // stay.
            if (!chkAdditionalVerify.Checked)
                errorProvider1.SetError(txtCoverage, string.Empty);
        }

        /// <summary>
        /// The coverage is checked only while the additional verify is on.
        /// </summary>
        private bool ValidCoverage(out string errorMessage)
        {
            int coverage;
            errorMessage = string.Empty;
            // While unchecked, any text passes, and OK leaves the saved coverage as it was.
            if (!chkAdditionalVerify.Checked)
                return true;
            if (txtCoverage.Text.Trim().Length == 0)
                errorMessage = Resources.frmVerify_VerifyCoverageRequired;
            else if (!int.TryParse(txtCoverage.Text.Trim(), out coverage))
                errorMessage = Resources.frmVerify_VerifyCoverageNotValid;
            else if (coverage < MinCoverage || coverage > MaxCoverage)
                errorMessage = Resources.frmVerify_VerifyCoverageNotValidRange;
            return errorMessage.Length == 0;
        }

        private void txtCoverage_Validating(object sender, CancelEventArgs e)
        {
            string errorMessage;
            if (!ValidCoverage(out errorMessage))
            {
                errorProvider1.SetError(txtCoverage, errorMessage);
                // Cancelling keeps the focus in the box until the value is valid or the check is
                // cleared.
                e.Cancel = true;
            }
        }

        private void txtCoverage_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(txtCoverage, string.Empty);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string errorMessage;
            // OK and Cancel do not cause validation, so OK checks again here; otherwise invalid
            // text could reach int.Parse.
            if (!ValidCoverage(out errorMessage))
            {
                errorProvider1.SetError(txtCoverage, errorMessage);
                MessageBox.Show(errorMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            ApplicationSettings.Verify_Enabled = chkAdditionalVerify.Checked;
            if (chkAdditionalVerify.Checked)
                ApplicationSettings.Verify_Coverage = int.Parse(txtCoverage.Text.Trim());

            // The event is raised before Close; with no subscriber nothing is called.
            VerifyEnabled?.Invoke(chkAdditionalVerify.Checked);
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
