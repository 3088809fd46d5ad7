using System;
using System.Windows.Forms;
using SidekickPC.Localization;
using Sytavio.RENBETIX.Sidekick.Common;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Options › License manager: the licence in use (number, activation, expiry) and its
    /// activation or deactivation over the licence service, through LicenseHelper.
    /// </summary>
    public partial class frmLicenseManager : Form
    {
        public frmLicenseManager()
        {
            InitializeComponent();
            Text = Resources.frmLicenseManager_Title;
            grpDetails.Text = Resources.frmLicenseManager_DetailsTitle;
            lblLicenseNumber.Text = Resources.frmLicenseManager_labelLicenseNumber;
            lblInstallIDCaption.Text = Resources.frmLicenseManager_labelInstallID;
            lblExpirationCaption.Text = Resources.frmLicenseManager_ExpirationDate;
            grpActivation.Text = Resources.frmLicenseManager_ActivationTitle;
            lblActivationSubTitle.Text = Resources.frmLicenseManager_ActivationSubTitle;
            btnActivate.Text = Resources.ButtonActivate;
            btnDeactivate.Text = Resources.ButttonDeActivate;
            btnClose.Text = Resources.Global_OK;
            ShowDetails();
        }

        private void ShowDetails()
        {
            try
            {
                LicenseHelper helper = new LicenseHelper();
                // Falls back to the stored number when the helper reports none.
                txtLicenseNumber.Text = string.IsNullOrEmpty(helper.Number) ? ApplicationSettings.LicenseNumber : helper.Number;
                lblInstallID.Text = helper.ActivationID;
                lblExpiration.Text = helper.ExpirationDate;
            }
            catch (Exception ex)
            {
                // Errors reading the licence go to the status label instead of failing the
                // constructor.
                lblStatus.Text = ex.Message;
            }
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            // The trimmed number is what gets activated and, only on a valid result, stored.
            string number = txtLicenseNumber.Text.Trim();
            if (number.Length == 0)
            {
                MessageBox.Show(Resources.License_EnterLicense, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Run(helper =>
            {
                LicenseResult result = helper.InternetActivate(number);
                if (result.Status == LicenseStatus.Valid)
                {
                    ApplicationSettings.LicenseNumber = number;
                    return Resources.frmLicenseManeger_ActivationOK;
                }
                return result.Message;
            });
        }

        private void btnDeactivate_Click(object sender, EventArgs e)
        {
            Run(helper =>
            {
                LicenseResult result = helper.DeactivateLicense();
                // After deactivation, a NotFound status counts as success.
                return result.Status == LicenseStatus.NotFound ? Resources.License_DeactivateSuccess : result.Message;
            });
        }

        /// <summary>Runs one licence call and shows its outcome, or the error it raised.</summary>
        private void Run(Func<LicenseHelper, string> call)
        {
            Cursor = Cursors.WaitCursor;
            // The call runs on the UI thread, so Refresh paints this text before it blocks.
            lblStatus.Text = Resources.frmLicenseManager_Activating;
            lblStatus.Refresh();
            try
            {
                lblStatus.Text = call(new LicenseHelper());
            }
            catch (Exception ex)
            {
                lblStatus.Text = ex.Message;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            // The details are reloaded even after a failure. If this reload fails, its error
            // replaces the outcome shown below.
            ShowDetails();
            MessageBox.Show(lblStatus.Text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
