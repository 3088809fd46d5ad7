using System;
using System.Reflection;
using System.Windows.Forms;
using SidekickPC.Localization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Help › About: the program's name, version and copyright.
    /// </summary>
    public partial class frmAbout : Form
    {
        public frmAbout()
        {
            InitializeComponent();
            Text = Resources.frmMain_MenuItemAbout;
            // Name and version come from the application's assembly attributes.
            lblProduct.Text = Application.ProductName;
            lblVersion.Text = Application.ProductVersion;
            object[] copyright = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            lblCopyright.Text = copyright.Length > 0 ? ((AssemblyCopyrightAttribute)copyright[0]).Copyright : string.Empty;
            btnOK.Text = Resources.Global_OK;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
