using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using SidekickPC.Localization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Options › Language: the enabled languages of the local database (table Language). The
    /// chosen one becomes Program_LanguageID, and the main window's menus are relabelled in it.
    /// </summary>
    public partial class frmLanguage : Form
    {
        public frmLanguage()
        {
            InitializeComponent();
            Text = Resources.frmLanguage_Title;
            lblLanguages.Text = Resources.frmLanguage_lblLanguages;
            btnOK.Text = Resources.Global_OK;
            btnCancel.Text = Resources.Global_Cancel;
            // Any failure loading the languages disables OK, so the language setting cannot
            // change.
            try
            {
                DataTable languages = new cDatabase().GetLanguageList();
                lstLanguages.DisplayMember = "LanguageName";
                lstLanguages.ValueMember = "LanguageID";
                lstLanguages.DataSource = languages;
                lstLanguages.SelectedValue = ApplicationSettings.Program_LanguageID;
            }
            catch (Exception ex)
            {
                btnOK.Enabled = false;
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// This also handles a double-click on the list. With no selection it just closes.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (lstLanguages.SelectedValue != null)
            {
                ApplicationSettings.Program_LanguageID = lstLanguages.SelectedValue.ToString();
                // The culture is set before the menus are relabelled so they are built in the new
                // language.
                Program.Diagnostic.SetCulture();
                // This is the last MainForm opened. If none is open, only the setting and culture
                // change.
                MainForm main = Application.OpenForms.OfType<MainForm>().LastOrDefault();
                if (main != null)
                {
                    main.LoadMenuLabels();
                }
            }
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
