using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SidekickPC.Localization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Lists the troubleshooting procedures of the current service data; the one linked to the
    /// current alarm is highlighted. Start opens the step form on the selected procedure.
    /// </summary>
    public partial class TroubleshootingProcedureListForm : Form, IDiagnostic, IOffLine
    {
        /// <summary>
        /// Same orange as the group box's ForeColor.
        /// </summary>
        private static readonly Color HighlightColor = Color.FromArgb(255, 128, 0);

        /// <summary>Shared with the window that opens this one, which updates it.</summary>
        private readonly Alarm currentAlarm;

        public TroubleshootingProcedureListForm(Alarm alarm)
        {
            InitializeComponent();
            // With a null alarm the form keeps its own Alarm, which no other window updates.
            // Highlighting then compares against that Alarm's default PMR name and value.
            currentAlarm = alarm ?? new Alarm();

            Text = Resources.frmTroubleShootingProcedureList_Text;
            groupBoxProcedures.Text = Resources.frmTroubleShootingProcedureList_GroupBox;
            btnStart.Text = Resources.frmTroubleShootingProcedureList_StartButton;

            LoadProcedures();
        }

        private void LoadProcedures()
        {
            listViewProcedures.Items.Clear();
            if (Program.dtTroubleshootingProcedure != null)
            {
                // Reads a copy of the shared table, so this view's ordering never touches
                // Program's table.
                foreach (TroubleshootingProcedure procedure in TroubleshootingService.GetTroubleShootingProcedures(Program.dtTroubleshootingProcedure.Copy().DefaultView, default(IHostInterface.BoardId)))
                {
                    // Falls back to the internal name when the display name is null or empty.
                    ListViewItem item = new ListViewItem(string.IsNullOrEmpty(procedure.DisplayName) ? procedure.Name : procedure.DisplayName);
                    item.SubItems.Add(procedure.Description ?? string.Empty);
                    item.Tag = procedure;
                    listViewProcedures.Items.Add(item);
                }
            }

            labelNoProcedures.Text = Resources.frmTroubleShootingProcedureList_NoProcedures;
            // An empty list shows the message and disables Start. The message text is reset on
            // every load.
            labelNoProcedures.Visible = listViewProcedures.Items.Count == 0;
            btnStart.Enabled = listViewProcedures.Items.Count > 0;
        }

        /// <summary>Removes the highlight from every row.</summary>
        public void CleanRowHighlighted()
        {
            foreach (ListViewItem item in listViewProcedures.Items)
            {
                // Resets to the list's own colours and font, not to fixed values.
                item.BackColor = listViewProcedures.BackColor;
                item.Font = listViewProcedures.Font;
            }
        }

        /// <summary>
        /// Highlights (and selects) the procedures whose PMR name and value are those of the
        /// current alarm.
        /// </summary>
        public void HighlightTroubleshootingProcedureforCurrentAlarm()
        {
            // Cleared first so rows matched by an earlier alarm lose their highlight. With
            // MultiSelect off, several matches all keep the colour but only the last stays
            // selected.
            CleanRowHighlighted();
            foreach (ListViewItem item in listViewProcedures.Items)
            {
                TroubleshootingProcedure procedure = (TroubleshootingProcedure)item.Tag;
                if (procedure.PMRName == currentAlarm.TroubleshootingPMRname && procedure.PMRValue == currentAlarm.TroubleshootingPMRvalue)
                {
                    item.BackColor = HighlightColor;
                    item.Font = new Font(listViewProcedures.Font, FontStyle.Bold);
                    item.Selected = true;
                    item.EnsureVisible();
                }
            }
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // Double-click is wired here too, so a double-click with nothing selected does
            // nothing.
            if (listViewProcedures.SelectedItems.Count == 0)
                return;

            try
            {
                // The chosen procedure is stored in Program before the step form is created or
                // reloaded.
                Program.currentTroubleshootingProcedure = ((TroubleshootingProcedure)listViewProcedures.SelectedItems[0].Tag).Name;
                Program.currentTroubleshootingProcedureDisplayName = ((TroubleshootingProcedure)listViewProcedures.SelectedItems[0].Tag).DisplayName;
                // Reuses the last open step form and restarts it at the first step instead of
                // opening a second one.
                TroubleshootingProcedureStepForm stepForm = Application.OpenForms.OfType<TroubleshootingProcedureStepForm>().LastOrDefault();
                if (stepForm == null)
                {
                    stepForm = new TroubleshootingProcedureStepForm(Program.serviceDataName);
                    stepForm.MdiParent = this.MdiParent;
                    stepForm.Show();
                }
                else
                {
                    stepForm.Focus();
                    stepForm.LoadFirstStep();
                }
            }
            catch (cDiagnostic.SideKickException ex)
            {
                // SideKickException carries its own user message; any other exception shows its
                // Message.
                MessageBox.Show(ex.SideKickMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
