using System;
using System.Data;
using System.Windows.Forms;
using SidekickPC.Localization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// The current user's programming log from the local database, filtered by date range (an
    /// unchecked date is no bound), event type and service kit, shown a page at a time.
    /// </summary>
    public partial class frmProgrammingLog : Form
    {
        private const int RowsPerPage = 50;

        private readonly cDatabase db = new cDatabase();
        private int rowCount;
        private int firstRow;

        public frmProgrammingLog()
        {
            InitializeComponent();
        }

        private void frmProgrammingLog_Load(object sender, EventArgs e)
        {
            if (MdiParent != null)
                Icon = MdiParent.Icon;
            Text = Resources.frmProgrammingLog_Title;
            lblDbLogDate.Text = Resources.frmProgrammingLog_lblDbLogDate;
            lblDbLogStartDate.Text = Resources.frmProgrammingLog_lblDbLogStartDate;
            lblDbLogEndDate.Text = Resources.frmProgrammingLog_lblDbLogEndDate;
            lblEventType.Text = Resources.frmProgrammingLog_cEventType;
            lblServiceKit.Text = Resources.frmProgrammingLog_cServiceKit;
            btnSearch.Text = Resources.Global_Search;
            cmbEventType.Items.AddRange(new object[] { string.Empty, "SUCCESS", "ERROR" });
            dtpStartDate.Value = DateTime.Today;
            dtpEndDate.Value = DateTime.Today;
            Search();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            Search();
        }

        private DateTime StartDate
        {
            get { return dtpStartDate.Checked ? dtpStartDate.Value.Date : DateTime.MinValue; }
        }

        /// <summary>The end date includes the whole day chosen.</summary>
        private DateTime EndDate
        {
            // Runs to the last tick of the chosen day, so picking the 5th matches entries up to
            // 23:59:59.9999999 that day. An unchecked picker gives MaxValue, so there is no upper
            // bound.
            get { return dtpEndDate.Checked ? dtpEndDate.Value.Date.AddDays(1).AddTicks(-1) : DateTime.MaxValue; }
        }

        private void Search()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // The count is taken once per search. Paging re-reads the filter controls, so
                // edits made without pressing Search can make pages disagree with the count.
                rowCount = db.GetProgrammingLogCount(StartDate, EndDate, cmbEventType.Text, txtServiceKit.Text.Trim());
                firstRow = 0;
                ShowPage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void ShowPage()
        {
            DataSet ds = db.GetProgrammingLogList(StartDate, EndDate, cmbEventType.Text, txtServiceKit.Text.Trim(), firstRow, RowsPerPage);
            dgvLog.DataSource = ds.Tables[0];
            foreach (DataGridViewColumn column in dgvLog.Columns)
            {
                // Headers come from the resource "frmProgrammingLog_c" plus the column's data
                // name. A column with no such resource keeps its default header.
                string header = Resources.ResourceManager.GetString("frmProgrammingLog_c" + column.DataPropertyName, Resources.Culture);
                if (!string.IsNullOrEmpty(header))
                    column.HeaderText = header;
            }
            // Rounds up, with at least one page: 120 rows give (120 + 49) / 50 = 3 pages, and 0
            // rows still show "1 / 1".
            int pages = Math.Max(1, (rowCount + RowsPerPage - 1) / RowsPerPage);
            lblPage.Text = string.Format("{0} / {1}", firstRow / RowsPerPage + 1, pages);
            btnPrevious.Enabled = firstRow > 0;
            // Next is enabled only while rows lie past this page. With firstRow 100 and 150 rows,
            // 150 < 150 is false.
            btnNext.Enabled = firstRow + RowsPerPage < rowCount;
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            // Clamped so firstRow never goes below zero.
            firstRow = Math.Max(0, firstRow - RowsPerPage);
            ShowPage();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            firstRow += RowsPerPage;
            ShowPage();
        }
    }
}
