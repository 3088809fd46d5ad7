using System;
using System.Windows.Forms;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Shown while MainForm checks the licence, the local database and the disk. It is opened and
    /// closed on the UI thread; SetStatus may be called from the start-up worker.
    /// </summary>
    public partial class SplashScreen : Form
    {
        private static SplashScreen splash;
        private static string status = string.Empty;

        public SplashScreen()
        {
            InitializeComponent();
            lblTitle.Text = Application.ProductName + " " + Application.ProductVersion;
            lblStatus.Text = status;
        }

        public static void ShowSplashScreen()
        {
            if (splash != null)
            {
                return;
            }
            status = string.Empty;
            splash = new SplashScreen();
            splash.Show();
            splash.Refresh();
        }

        /// <summary>
        /// Shows the step in progress. With append the text is added as a new line, otherwise it
        /// replaces the current one.
        /// </summary>
        public static void SetStatus(string newStatus, bool append)
        {
            status = append && status.Length > 0 ? status + Environment.NewLine + newStatus : newStatus;
            SplashScreen form = splash;
            if (form != null && form.IsHandleCreated && !form.IsDisposed)
            {
                form.BeginInvoke(new MethodInvoker(delegate { form.lblStatus.Text = status; }));
            }
        }

        public static void CloseForm()
        {
            SplashScreen form = splash;
            splash = null;
            if (form != null && !form.IsDisposed)
            {
                if (form.InvokeRequired)
                {
                    form.Invoke(new MethodInvoker(form.Close));
                }
                else
                {
                    form.Close();
                }
            }
        }
    }
}
