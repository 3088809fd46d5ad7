using System.Windows.Forms;
using SidekickPC.Localization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.Forms.Update_Form
{
    /// <summary>
    /// Offers a newer program version found in the update manifest. A mandatory update answers
    /// OK or Cancel; an optional one (<paramref name="optional"/>) answers Yes or No.
    /// </summary>
    public partial class ApplicationUpdateForm : Form
    {
        public ApplicationUpdateForm(string message, string description, bool optional)
        {
            InitializeComponent();
            Text = Application.ProductName;
            lblMessage.Text = message;
            txtDescription.Text = description;
            btnAccept.Text = Resources.Global_OK;
            btnDecline.Text = Resources.Global_Cancel;
            btnAccept.DialogResult = optional ? DialogResult.Yes : DialogResult.OK;
            btnDecline.DialogResult = optional ? DialogResult.No : DialogResult.Cancel;
        }
    }
}
