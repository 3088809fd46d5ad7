using System;
using System.Windows.Forms;
using SidekickPC.Localization;
using Sytavio.ClientDbUpdater;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Commands › Internet Settings: how the update, licence and FUMS services are reached
    /// (system proxy, a proxy of its own with default or given credentials, or none). Stored in
    /// the Update_Proxy* settings, which the web-service clients read before every call.
    /// </summary>
    public partial class frmProxy : Form
    {
        private const int NoProxy = 2;

        public frmProxy()
        {
            InitializeComponent();
            Text = Resources.frmProxy_Title;
            grpConnectionSettings.Text = Resources.frmProxy_grpConnectionSettings;
            grpCustomProxySettings.Text = Resources.frmProxy_grpCustomProxySettings;
            rbDefaultProxy.Text = Resources.frmProxy_rbDefaultProxy;
            rbCustomProxy.Text = Resources.frmProxy_rbCustomProxy;
            rbNoProxy.Text = Resources.frmProxy_rbNoProxy;
            rbDefaultCredentials.Text = Resources.frmProxy_rbDefaultCredentials;
            rbCustomCredentials.Text = Resources.frmProxy_rbCustomCredentials;
            lblAddress.Text = Resources.frmProxy_lblAddress;
            lblSample.Text = Resources.frmProxy_LabelSample;
            lblDomain.Text = Resources.frmProxy_lblDomain;
            lblUserName.Text = Resources.frmProxy_lblUserName;
            lblPassword.Text = Resources.frmProxy_lblPassword;
            btnOK.Text = Resources.Global_OK;
            btnCancel.Text = Resources.Global_Cancel;

            switch (ApplicationSettings.Update_ConnectionType)
            {
                case ConnectionType.UseBrowserSettings: rbDefaultProxy.Checked = true; break;
                case ConnectionType.Manual: rbCustomProxy.Checked = true; break;
                // Any stored type other than browser settings or manual shows as no proxy.
                default: rbNoProxy.Checked = true; break;
            }
            txtAddress.Text = ApplicationSettings.Update_ProxyAddress;
            txtDomain.Text = ApplicationSettings.Update_ProxyDomain;
            txtUserName.Text = ApplicationSettings.Update_ProxyUserName;
            txtPassword.Text = ApplicationSettings.Update_ProxyPassword;
            rbDefaultCredentials.Checked = ApplicationSettings.Update_ProxyDefaultCredential;
            rbCustomCredentials.Checked = !ApplicationSettings.Update_ProxyDefaultCredential;
            // Called directly so the enabled state does not depend on CheckedChanged having fired
            // while the settings were loaded.
            EnableControls();
        }

        private void EnableControls()
        {
            grpCustomProxySettings.Enabled = rbCustomProxy.Checked;
            // The credential boxes sit inside the custom group, so they are also disabled whenever
            // the group is.
            txtDomain.Enabled = txtUserName.Enabled = txtPassword.Enabled = rbCustomCredentials.Checked;
        }

        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private string Validation()
        {
            // Fields are only checked for a custom proxy. The other choices save whatever the
            // boxes hold.
            if (rbCustomProxy.Checked)
            {
                if (txtAddress.Text.Trim().Length == 0)
                    return Resources.frmProxy_msgAddressEmpty;
                if (rbCustomCredentials.Checked && txtUserName.Text.Trim().Length == 0)
                    return Resources.frmProxy_msgUserNameEmpty;
                // The password is neither trimmed here nor when saved, so spaces count and are
                // kept. Address, domain and user name are trimmed.
                if (rbCustomCredentials.Checked && txtPassword.Text.Length == 0)
                    return Resources.frmProxy_msgPasswordEmpty;
            }
            // An empty message means the input passed.
            return string.Empty;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string message = Validation();
            // On a message nothing is saved and the dialog stays open.
            if (message.Length > 0)
            {
                MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The radio choice maps back to a type. Neither default nor custom stores NoProxy,
            // which the constructor reads back into the no-proxy button.
            ApplicationSettings.Update_ConnectionType = rbDefaultProxy.Checked ? ConnectionType.UseBrowserSettings : rbCustomProxy.Checked ? ConnectionType.Manual : NoProxy;
            // Custom fields are saved even when unused, so they reappear if custom proxy is chosen
            // again.
            ApplicationSettings.Update_ProxyAddress = txtAddress.Text.Trim();
            ApplicationSettings.Update_ProxyDefaultCredential = rbDefaultCredentials.Checked;
            ApplicationSettings.Update_ProxyDomain = txtDomain.Text.Trim();
            ApplicationSettings.Update_ProxyUserName = txtUserName.Text.Trim();
            ApplicationSettings.Update_ProxyPassword = txtPassword.Text;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
