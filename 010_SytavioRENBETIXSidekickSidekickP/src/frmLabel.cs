/*
 * Shows the barcode label options and stores them in ApplicationSettings when the form is
 * confirmed. On load, the form scales itself to the screen, fills in localized text, and then sets
 * the controls from the stored settings. The Designer and Print buttons pass the chosen layout
 * file to the cCMateLabel instance built in the constructor. Validating handlers record problems
 * in errorProvider1 without saving anything. Only an OK close runs ValidateChildren and then
 * SaveChanges, and either step can cancel the close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Sytavio.RENBETIX.Sidekick.SRecords;
using SidekickPC.Localization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
  public partial class frmLabel : Form
  {
    public frmLabel(IntPtr parentHandle)
    {
      // Reading this.Handle before InitializeComponent creates the form's own window handle, so
      // the label object always gets a usable owner window when no parent handle is supplied.
      IntPtr iWndParent = (parentHandle != IntPtr.Zero) ? parentHandle : this.Handle;
      InitializeComponent();
      CMateLabel = new cCMateLabel(iWndParent, ApplicationSettings.PrintExtendedInformation_Enabled);
    }    
    #region Routines

    private void SetFormLabel()
    {
      this.Text = Resources.frmLabel_Title;
      btnPrint.Image = Resources.printer52x52;
      btnDesigner.Image = Resources.designLLabel52x52;
      chkEnable.Text = Resources.frmLabel_chkEnable;
      btnPrint.Text = Resources.frmLabel_btnPrint;
      btnDesigner.Text = Resources.frmLabel_btnDesigner;
      grpPrintOptions.Text = Resources.frmLabel_grpPrint;
      grpDesigner.Text = Resources.frmLabel_grpDesigner;
      lblLayoutFile.Text = Resources.frmLabel_lblLayoutFile;
      lblLabels.Text = Resources.frmLabel_lblLabels;
      rbDesigner1.Text = Resources.frmLabel_rbDesigner1;
      rbDesigner2.Text = Resources.frmLabel_rbDesigner2;
      rbDesigner3.Text = Resources.frmLabel_rbDesigner3;
      rbPrint1.Text = Resources.frmLabel_rbPrint1;
      rbPrint2.Text = Resources.frmLabel_rbPrint2;
      btnOK.Text = Resources.Global_OK;
      btnCancel.Text = Resources.Global_Cancel;
      lblSettingsSection.Text = Resources.frmUpdate_grp_Settings;
      lblPrintSection.Text = Resources.Global_Print;
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    private void btnLayoutFile_Click(object sender, EventArgs e)
    {
      OpenFileDialog openfile = new OpenFileDialog();
      openfile.RestoreDirectory = true;

      try
      {
        // Path.GetDirectoryName throws on an empty or malformed path, so a bad text value falls
        // back to the application folder.
        openfile.InitialDirectory = Path.GetDirectoryName(txtLayoutFile.Text);
      }
      catch (System.Exception)
      {
        openfile.InitialDirectory = Application.StartupPath;       
      }

      openfile.Filter = @"Project File (*.lbl)|*.lbl|All Files (*.*)|*.*";
 
      try
      {

        // The text box is read-only, so this dialog is the only way the user can change the layout
        // path; cancelling leaves the old path in place.
        if (openfile.ShowDialog(this) == DialogResult.OK)
        {
          this.Cursor = Cursors.WaitCursor;

          txtLayoutFile.Text = openfile.FileName;
        }

      }
      catch (Exception ex)
      {
        string sMessage = Program.Diagnostic.GetErrorMessage("", ex);
        MessageBox.Show(sMessage, "SidekickPC", MessageBoxButtons.OK, MessageBoxIcon.Stop);
      }
      finally
      {
        this.Cursor = Cursors.Default;
        // The working directory is reset even after an error, so relative paths used elsewhere
        // still resolve against the application folder.
        Directory.SetCurrentDirectory(Application.StartupPath);
      }
    }

    private void btnDesigner_Click(object sender, EventArgs e)
    {
      // 1/10 mm is used both when the first option is checked and when no designer option is
      // checked.
      DesignerMetrics labelMetrics = DesignerMetrics.Millimeter_1_10;
      if (rbDesigner2.Checked)
        labelMetrics = DesignerMetrics.Inch_1_100;
      else if (rbDesigner3.Checked)
        labelMetrics = DesignerMetrics.Inch_1_1000;

      CMateLabel.LabelLayoutDesigner(txtLayoutFile.Text, labelMetrics);
    }

    private void btnPrint_Click(object sender, EventArgs e)
    {
      // Printing always passes 1/10 mm and empty strings, whatever designer unit is selected; the
      // final argument is true only when "Send To Printer" is chosen.
      if (File.Exists(txtLayoutFile.Text))
        CMateLabel.PrintOneLabel(txtLayoutFile.Text, DesignerMetrics.Millimeter_1_10, "", "", "", "", rbPrint2.Checked);
      else
      {
        MessageBox.Show(Resources.frmLabel_msgLayoutFileNotFound, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
      }
    }

    private void frmLabel_Load(object sender, EventArgs e)
    {      
      // MdiParent is read without a null check, so the form must be shown as an MDI child.
      Icon = MdiParent.Icon;

      float scaleWidth, scaleHeight;
      Rectangle workingRectangle = Screen.GetWorkingArea(this);
      // The size is scaled against a 1440x900 reference area. For example, a 1920x1040 working
      // area gives factors of 1.333 and 1.156, so a 640-pixel-wide form becomes 853 pixels wide.
      // MinimumSize still limits how small the form can get.
      scaleWidth = workingRectangle.Width / 1440f;

      scaleHeight = Screen.GetWorkingArea(this).Height / 900f;

      this.Width = (int)(this.Width * scaleWidth);
      this.Height = (int)(this.Height * scaleHeight);

      // This must run before the radio buttons are set, because SetPrintRadioButton and
      // SetDesignerRadioButton match each button by its localized Text.
      SetFormLabel();

      chkEnable.Checked = ApplicationSettings.Label_Enabled;
      txtLabels.Text = ApplicationSettings.Label_Labels.ToString();

      // An empty stored path falls back to the sample layout under the application folder.
      txtLayoutFile.Text = (ApplicationSettings.Label_LayoutFile != "") ? ApplicationSettings.Label_LayoutFile : Path.Combine(Application.StartupPath, @"Sample Labels\SidekickPC.lbl");
    
      grpDesigner.Enabled = true;
      txtLabels.Enabled = true;
      grpPrintOptions.Enabled = true;
      grpDesigner.Enabled = true;

      ChangeBackColor();
      SetPrintRadioButton();
      SetDesignerRadioButton();
    }

    private void SetDesignerRadioButton()
    {
      RadioButton rb;

      // Each control in tblDesigner is cast to RadioButton, which works because the table holds
      // only the three unit buttons. A stored value other than 0, 1 or 2 leaves every button
      // unchecked.
      foreach (Control c in tblDesigner.Controls)
      {
        rb = (RadioButton)c;

        if ((rb.Text == Resources.frmLabel_rbDesigner1 && ApplicationSettings.Label_DesignerMetrics == 0) ||
            (rb.Text == Resources.frmLabel_rbDesigner2 && ApplicationSettings.Label_DesignerMetrics == 1) ||
            (rb.Text == Resources.frmLabel_rbDesigner3 && ApplicationSettings.Label_DesignerMetrics == 2))
        {
          rb.Checked = true;
          break;
        }
      }
    }

    private void SetPrintRadioButton()
    {
      RadioButton rb;

      foreach (Control c in tblPrintOptions.Controls)
      {
        rb = (RadioButton)c;
        // True selects "Send To Printer" and false selects "Preview Only".
        if ((rb.Text == Resources.frmLabel_rbPrint2 && ApplicationSettings.Label_SampleToPrint == true) ||
           (rb.Text == Resources.frmLabel_rbPrint1 && ApplicationSettings.Label_SampleToPrint == false))
        {
          rb.Checked = true;
          break;
        }
      }
    }

    private bool SaveChanges()
    {
      bool success = true;
      try
      {
        ApplicationSettings.Label_Enabled = chkEnable.Checked;
        // Empty, non-numeric or overflowing text throws here and is reported by the catch block.
        // Label_Enabled has already been written at that point.
        ApplicationSettings.Label_Labels = Convert.ToInt32(txtLabels.Text);

        // A path that no longer exists is not stored, so the previously saved layout file stays in
        // the settings.
        if (File.Exists(txtLayoutFile.Text))
          ApplicationSettings.Label_LayoutFile = txtLayoutFile.Text;

        ApplicationSettings.Label_SampleToPrint = GetSampleToPrint();
        ApplicationSettings.Label_DesignerMetrics = GetDesignerMetrics();

        success = true;
      }
      catch (System.Exception ex)
      {
        string sMessage = Program.Diagnostic.GetErrorMessage("", ex);
        MessageBox.Show(sMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
        success = false;
      }
      return success;
    }

    private bool GetSampleToPrint()
    {
      bool sampleToPrint = false;
      RadioButton rb;
      // The first checked button decides the result, and true comes only from the "Send To
      // Printer" text. If no button is checked, the result is false.
      foreach (Control c in tblPrintOptions.Controls)
      {
        if (c is RadioButton)
        {
          rb = (RadioButton)c;
          if (rb.Checked)
          {
            if (rb.Text == Resources.frmLabel_rbPrint2)
            {
              sampleToPrint = true;
              break;
            }
            break;
          }
        }
      }

      return sampleToPrint;
    }

    private int GetDesignerMetrics()
    {
      int metrics = 0;
      RadioButton rb;
      // Maps the checked button to the stored code: the second text gives 1, the third gives 2,
      // and anything else, including no checked button, gives 0.
      foreach (Control c in tblDesigner.Controls)
      {
        if (c is RadioButton)
        {
          rb = (RadioButton)c;
          if (rb.Checked)
          {
            if (rb.Text == Resources.frmLabel_rbDesigner2)
            {
              metrics = 1;
              break;
            }
            else if (rb.Text == Resources.frmLabel_rbDesigner3)
            {
              metrics = 2;
              break;
            }
            break;
          }
        }
      }
      return metrics;
    }

    private void frmLabel_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Only OK sets this result, through btnOK.DialogResult. Cancel sets Ignore, and a close from
      // the title bar leaves it unchanged, so neither of those saves anything.
      if (this.DialogResult == DialogResult.OK)
      {

        // btnOK has CausesValidation off, so this is where the Validating handlers run for a
        // confirmed close.
        if (!ValidateChildren())
        {
          string sMessage;
          string sMessageLabel = errorProvider1.GetError(txtLabels);
          string sMessageLayout = errorProvider1.GetError(txtLayoutFile);

          // When both fields fail, the label-count error comes first on its own line, followed by
          // the layout error.
          if (sMessageLabel != String.Empty)
            sMessage = sMessageLabel + Environment.NewLine + sMessageLayout;
          else
            sMessage = sMessageLayout;

          MessageBox.Show(sMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);

          e.Cancel = true;

        }
        else if (!SaveChanges())
          e.Cancel = true;
        else
          e.Cancel = false;
      }
      else
        e.Cancel = false;

      if (!e.Cancel)
      {
        // Once the close goes ahead, the most recently opened frmLabel is disposed.
        if (Application.OpenForms.OfType<frmLabel>().Any())
          Application.OpenForms.OfType<frmLabel>().Last().Dispose();
      }
    }
 

    private bool ValidNumberOfLabels(string labelNumber, out string errorMessage)
    {
      try
      {
        // Accepts 1 through 10 inclusive. For example, "0" or "11" gets the range message, while
        // "" or "abc" throws and gets the invalid-number message.
        if (Convert.ToInt32(txtLabels.Text) < 1 || Convert.ToInt32(txtLabels.Text) > 10)
        {
          errorMessage = Resources.frmLabel_msgNumberLabelRange;
          return false;
        }
      }
      catch
      {
        errorMessage = Resources.frmLabel_msgNumberLabelInvalid;
        return false;
      }
      errorMessage = string.Empty;
      return true;
    }

    private bool ValidatingLayoutFile()
    {
      // Sets or clears the layout-file error depending on whether the file exists, and returns
      // true only when it exists.
      if (!File.Exists(txtLayoutFile.Text))
      {
        errorProvider1.SetError(txtLayoutFile, Resources.frmLabel_msgLayoutFileNotFound);
        return false;
      }
      else
      {
        errorProvider1.SetError(txtLayoutFile, string.Empty);
      }

      return true;
    }


    #endregion

    private void txtLayoutFile_Validated(object sender, EventArgs e)
    {
      errorProvider1.SetError(txtLayoutFile, string.Empty);
    }

    private void txtLayoutFile_Validating(object sender, CancelEventArgs e)
    {
      // The file check runs only while label printing is enabled, so a missing file is accepted
      // when the feature is off.
      if (chkEnable.Checked && !File.Exists(txtLayoutFile.Text))
      {
        errorProvider1.SetError(txtLayoutFile, Resources.frmLabel_msgLayoutFileNotFound);
        e.Cancel = true;
      }
    }

    private void txtLabels_Validated(object sender, EventArgs e)
    {
      errorProvider1.SetError(txtLabels, "");
    }

    private void txtLabels_Validating(object sender, CancelEventArgs e)
    {
      string sErrorMessage;

      // As with the layout file, the count is only checked while printing is enabled.
      if (chkEnable.Checked && !this.ValidNumberOfLabels(txtLabels.Text, out sErrorMessage))
      {
        errorProvider1.SetError(txtLabels, sErrorMessage);
        e.Cancel = true;
      }
    }

    private void chkEnable_CheckedChanged(object sender, EventArgs e)
    {
      ChangeBackColor();
    }

    private void ChangeBackColor()
    {
      // Strong section colours show the feature is on, and the workspace grey shows it is off.
      if (chkEnable.Checked)
      {
        lblPrintSection.BackColor = Color.FromArgb(121, 183, 125);
        lblSettingsSection.BackColor = Color.FromArgb(148, 64, 171);
      }
      else
      {
        lblPrintSection.BackColor = SystemColors.AppWorkspace;
        lblSettingsSection.BackColor = SystemColors.AppWorkspace;
      }
    }

    private void txtLayoutFile_TextChanged(object sender, EventArgs e)
    {
    }

    private void keyFilter_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Allows the digits '0' to '9' (codes 48 to 57), Backspace (8) and Enter (13). Setting
      // Handled drops any other key before it reaches the text box.
      switch (e.KeyChar)
      {
        case (char)48:
          break;

        case (char)49:
          break;

        case (char)50:
          break;

        case (char)51:
          break;

        case (char)52:
          break;

        case (char)53:
          break;

        case (char)54:
          break;

        case (char)55:
          break;

        case (char)56:
          break;

        case (char)57:
          break;

        case (char)8:
          break;

        case (char)13:
          break;

        default:
          e.Handled = true;
          break;
      }
    }

 

    private void pb_img_MouseEnter(object sender, EventArgs e)
    {
      PictureBox pb = (PictureBox)sender;
      // Stretches the image while the pointer is over the picture box and centres it again on
      // leave.
      pb.SizeMode = PictureBoxSizeMode.StretchImage;
    }

    private void pb_img_MouseLeave(object sender, EventArgs e)
    {
      PictureBox pb = (PictureBox)sender;
      pb.SizeMode = PictureBoxSizeMode.CenterImage;
    }

    private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
    {

    }
  }
}
