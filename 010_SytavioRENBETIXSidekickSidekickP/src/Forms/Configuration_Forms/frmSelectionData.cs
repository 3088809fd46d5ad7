using System;
using System.Data;
using System.Windows.Forms;
using SidekickPC.Localization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.Forms.Configuration_Forms
{
    /// <summary>
    /// Lets the user pick one row of dTable (the service kits of an appliance); OK returns it in
    /// SelectedView. OK with no row selected shows a message and keeps the dialog open.
    /// </summary>
    public partial class frmSelectionData : Form
    {
        /// <summary>
        /// Must be set before the form loads; if it is null, the grid stays empty.
        /// </summary>
        public DataTable dTable;

        public DataRowView SelectedView { get; private set; }

        public frmSelectionData(string title)
        {
            InitializeComponent();
            Text = title;
            btnOK.Text = Resources.Global_OK;
            btnCancel.Text = Resources.Global_Cancel;
        }

        private void frmSelectionData_Load(object sender, EventArgs e)
        {
            dgvData.DataSource = dTable == null ? null : dTable.DefaultView;
            foreach (DataGridViewColumn column in dgvData.Columns)
            {
                switch (column.DataPropertyName)
                {
                    // Only these columns get localized headers; any other column keeps its data
                    // column name.
                    case "BoardName": column.HeaderText = Resources.frmBoardSelection_BoardName; break;
                    case "Plant": column.HeaderText = Resources.frmBoardSelection_Factory; break;
                    case "Platform": column.HeaderText = Resources.frmBoardSelection_Platform; break;
                }
            }
            // Without this the first row would be preselected, and OK would accept a row the user
            // never picked.
            dgvData.ClearSelection();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (dgvData.SelectedRows.Count == 0)
            {
                MessageBox.Show(Resources.frmSelectionData_RecordNotSelected, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The binding source is DefaultView, so each bound item is a DataRowView.
            SelectedView = (DataRowView)dgvData.SelectedRows[0].DataBoundItem;
            DialogResult = DialogResult.OK;
        }

        private void dgvData_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for a header double-click, which is ignored.
            if (e.RowIndex >= 0)
                btnOK_Click(sender, e);
        }
    }
}
