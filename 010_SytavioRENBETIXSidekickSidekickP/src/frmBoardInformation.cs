using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SidekickPC.Localization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Utility › Board information: looks a spare board up by its code (the appliances it is used
    /// in, with brand and model, and its picture) or an appliance up by PNC and ELC (the spare
    /// boards it holds), in the local database.
    /// </summary>
    public partial class frmBoardInformation : Form
    {
        public enum SearchByEnum
        {
            BOARDCODE,
            PNCELC
        }

        /// <summary>
        /// Matches the designer, where rdbBoardCode starts checked.
        /// </summary>
        private SearchByEnum searchBy = SearchByEnum.BOARDCODE;
        private string sparesCode = string.Empty;

        public frmBoardInformation()
        {
            InitializeComponent();
            Text = Resources.frmBoardInformation_Title;
            lblSubtitle.Text = Resources.frmBoardInformation_labelSubtitle;
            grpSearch.Text = Resources.frmBoardInformation_GroupBoxTitle;
            rdbBoardCode.Text = Resources.frmBoardInformation_rdbBoardCode;
            rdbPncElc.Text = Resources.frmBoardInformation_rdbPncElc;
            btnSearch.Text = Resources.Global_Search;
            grpWhereUsed.Text = Resources.frmBoardInformation_GroupBoxWhereUsed;
        }

        /// <summary>Which code the search box holds; setting it on an open window searches again.</summary>
        public SearchByEnum SearchBy
        {
            get { return searchBy; }
            set
            {
                searchBy = value;
                // Only moves the radio buttons and does not search. Set it before SparesCode,
                // whose setter searches on a visible window.
                rdbBoardCode.Checked = value == SearchByEnum.BOARDCODE;
                rdbPncElc.Checked = value == SearchByEnum.PNCELC;
            }
        }

        /// <summary>The code searched for, as shown elsewhere (spaces and separators allowed).</summary>
        public string SparesCode
        {
            get { return sparesCode; }
            set
            {
                // Null is stored as an empty string.
                sparesCode = value ?? string.Empty;
                txtCode.Text = sparesCode;
                // A hidden window does not search here; Visualize runs the search once it is
                // shown.
                if (Visible)
                {
                    Search();
                    Activate();
                }
            }
        }

        /// <summary>Shows the window and runs the search for the code already given, if any.</summary>
        public void Visualize()
        {
            Show();
            // An empty box shows the window with no search.
            if (txtCode.Text.Length > 0)
            {
                Search();
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // The radio buttons and text box win over values set earlier through the properties.
            searchBy = rdbPncElc.Checked ? SearchByEnum.PNCELC : SearchByEnum.BOARDCODE;
            sparesCode = txtCode.Text;
            Search();
        }

        private void Search()
        {
            // Results are cleared before the code is checked, so an empty or symbol-only code
            // leaves a blank result.
            lvWhereUsed.Items.Clear();
            lvWhereUsed.Columns.Clear();
            picBoard.Image = null;
            // Keeps only ASCII letters and digits, e.g. "123 456-78" becomes "12345678".
            string code = Regex.Replace(txtCode.Text, @"[^0-9A-Za-z]", string.Empty);
            if (code.Length == 0)
            {
                return;
            }
            Cursor = Cursors.WaitCursor;
            try
            {
                cDatabase db = new cDatabase();
                if (searchBy == SearchByEnum.BOARDCODE)
                {
                    SearchBoardCode(db, code);
                }
                else
                {
                    SearchPncElc(db, code);
                }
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

        /// <summary>
        /// A code without its check digit is completed from the spare boards that start with it;
        /// more than one such board makes it ambiguous.
        /// </summary>
        private void SearchBoardCode(cDatabase db, string code)
        {
            // Spare codes that start with the typed code, ignoring case.
            string[] boards = db.GetBoardList().Rows.Cast<DataRow>()
                .Select(r => r["SparePartCode"].ToString())
                .Where(c => c.StartsWith(code, StringComparison.OrdinalIgnoreCase)).ToArray();
            // An exact match beats longer completions. Typed "12345" with boards "12345" and
            // "123456" uses "12345". With only "123456" it completes to "123456". With "123456"
            // and "123457" and no exact match it warns and stops.
            if (boards.Contains(code, StringComparer.OrdinalIgnoreCase) || boards.Length == 1)
            {
                code = boards.Length == 1 ? boards[0] : code;
            }
            else if (boards.Length > 1)
            {
                MessageBox.Show(Resources.frmBoardInformation_AmbiguousCkeckDigit, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            DataTable whereUsed = db.GetPNCBySpareCodeTDS(code);
            // Where-used is still queried when no board matched. The message appears only when
            // both lookups come back empty. A known board with no appliances shows the columns
            // with no rows.
            if (whereUsed.Rows.Count == 0 && boards.Length == 0)
            {
                MessageBox.Show(Resources.frmBoardInformation_CodeNotPresent, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            AddColumns(Resources.frmBoardInformation_PNCELC, Resources.frmBoardInformation_BrandName, Resources.frmBoardInformation_Model);
            foreach (DataRow row in whereUsed.Rows)
            {
                lvWhereUsed.Items.Add(new ListViewItem(new[] { row["PNC_ELC"].ToString(), row["BrandName"].ToString(), row["Model"].ToString() }));
            }

            DataTable image = db.GetBoardImage(code);
            // A DBNull picture leaves the box empty.
            if (image.Rows.Count > 0 && image.Rows[0]["Image"] != DBNull.Value)
            {
                // The stream is left open because an Image read from a stream needs it for its
                // whole lifetime.
                picBoard.Image = Image.FromStream(new MemoryStream((byte[])image.Rows[0]["Image"]));
            }
        }

        /// <summary>PNC is the first nine characters, ELC the rest.</summary>
        private void SearchPncElc(cDatabase db, string code)
        {
            // E.g. "12345678901" gives PNC "123456789" and ELC "01". Nine characters or fewer are
            // all PNC, with an empty ELC.
            string pnc = code.Length > 9 ? code.Substring(0, 9) : code;
            string elc = code.Length > 9 ? code.Substring(9) : string.Empty;
            DataTable boards = db.GetTDSBoardCodeListByPncELCMaxProg(pnc, elc);
            if (boards.Rows.Count == 0)
            {
                MessageBox.Show(Resources.frmBoardInformation_CodeNotPresent, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Only the first brand and model row is used, and that pair is repeated on every board
            // row.
            DataTable brandModel = db.GetBrandModelByPNCELC(pnc + elc);
            string brand = brandModel.Rows.Count > 0 ? brandModel.Rows[0]["BrandName"].ToString() : string.Empty;
            string model = brandModel.Rows.Count > 0 ? brandModel.Rows[0]["Model"].ToString() : string.Empty;
            AddColumns(Resources.frmBoardInformation_SparePartCode, Resources.frmBoardInformation_TechnicalCode, Resources.frmBoardInformation_BrandName, Resources.frmBoardInformation_Model);
            foreach (DataRow row in boards.Rows)
            {
                lvWhereUsed.Items.Add(new ListViewItem(new[] { row["SpareCode"].ToString(), row["BoardName"].ToString(), brand, model }));
            }
        }

        private void AddColumns(params string[] captions)
        {
            foreach (string caption in captions)
            {
                // Every column gets the same fixed width of 150.
                lvWhereUsed.Columns.Add(caption, 150);
            }
        }
    }
}
