/*
 * Drives the offline identification form. It finds the search box and the two list views in the
 * form's body panel, wires their events, fills the search box with PNC and ELC pairs from the
 * local database and shows the form. Pressing Enter runs ViewModel_Click, which loads the
 * appliance and board data for the selected pair, fills and groups both lists, trims the board
 * list and sets Program.firmware, while Escape clears the results. Clicking a highlighted
 * spare-part code on the board list opens or updates a board information window, and both lists'
 * Copy menus share one clipboard handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using SidekickPC.Localization;
using Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl;
using Sytavio.RENBETIX.Sidekick.Common.Tools;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.Forms.Off_line_Forms
{
    public class OffLineViewModel
    {
        private frmOffLineIdentification _form;
        /// <summary>
        /// Holds the appliance rows (PNC, ELC, production data), while _lstviewboard holds one
        /// block of rows per board.
        /// </summary>
        private FlickerFreeListView _lstviewinformation;
        private FlickerFreeListView _lstviewboard;
        private MultiColumComboBox _searchBox;

        /// <summary>
        /// The body panel must hold a MultiColumComboBox and list views named listViewApplianceInfo
        /// and listViewBoardInfo. The fields are set only here, and the two Initialize calls use
        /// them at once. With several combo boxes, the last one found is kept.
        /// </summary>
        public OffLineViewModel(frmOffLineIdentification form)
        {
            _form = form;
            foreach (Control control in _form.tableLayoutPanelBody.Controls)
            {
                if (control is MultiColumComboBox)
                {
                    _searchBox = control as MultiColumComboBox;
                }

                if (control is FlickerFreeListView && control.Name == "listViewApplianceInfo")
                {
                    _lstviewinformation = control as FlickerFreeListView;
                }

                if (control is FlickerFreeListView && control.Name == "listViewBoardInfo")
                {
                    _lstviewboard = control as FlickerFreeListView;
                }
            }
            InitializeSearchBox();
            InitializeListView();
            _form.LocationChanged += new EventHandler(_form_LocationChanged);
            _form.Show();
        }

        /// <summary>
        /// Column 0 holds the PNC and column 1 the ELC, and GetSelectedCode reads ItemData with
        /// those same indexes, so this order must stay in step with it. The list is loaded from the
        /// database once, when the form opens.
        /// </summary>
        private void InitializeSearchBox()
        {
            _searchBox.EnterPress += new EventHandler(ViewModel_Click);
            _searchBox.EscapePress += new EventHandler(ResetControls);
            _searchBox.SourceDataString = new string[] { "PNC", "ELC" };
            _searchBox.ColumnWidth = new string[] { "200", "100" };
            _searchBox.ShowHeader = true;
            _searchBox.DisplayColumnNo = 0;
            _searchBox.ValueColumnNo = 0;
            _searchBox.PlaceHolderText = global::SidekickPC.Localization.Resources.TypeToSearch;
            cDatabase db = new cDatabase();
            _searchBox.DataSource = db.GetPncElcList();
        }

        /// <summary>
        /// Headers are hidden, so each list shows only parameter and value.
        /// lstviewinformation_MouseClick is attached to the board list only and hit-tests that
        /// list. Each CopyItemsToClipboard call builds a new delegate, which works out its list
        /// from the menu item that raised it.
        /// </summary>
        private void InitializeListView()
        {
            this._lstviewboard.HeaderStyle = ColumnHeaderStyle.None;
            this._lstviewboard.GridLines = true;
            this._lstviewboard.FullRowSelect = true;
            this._lstviewboard.HideScrollMenu();
            this._lstviewboard.mnuCopy.Click += CopyItemsToClipboard().Invoke;
            this._lstviewboard.MouseClick += new MouseEventHandler(lstviewinformation_MouseClick);


            this._lstviewinformation.HeaderStyle = ColumnHeaderStyle.None;
            this._lstviewinformation.GridLines = false;
            this._lstviewinformation.FullRowSelect = true;
            this._lstviewinformation.HideScrollMenu();
            this._lstviewinformation.mnuCopy.Click += CopyItemsToClipboard().Invoke;
        }

        private void _form_LocationChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// ListView.Clear removes the columns as well as the items, which is why ViewModel_Click
        /// adds its three columns again on each search.
        /// </summary>
        protected void ResetControls(object sender, EventArgs args)
        {
            _form.lblSearch.Text = global::SidekickPC.Localization.Resources.Global_Search;
            _lstviewinformation.Clear();
            _lstviewboard.Clear();
        }

        /// <summary>
        /// Runs on Enter in the search box, and old results are cleared first. If no row is
        /// selected, both codes are empty: the label still shows the result title and nothing else
        /// is loaded. Any exception is shown in an error box, and the lists stay as far as they
        /// got.
        /// </summary>
        protected void ViewModel_Click(object sender, EventArgs args)
        {
            try
            {
                this.ResetControls(sender, args);
                string PNC = GetSelectedCode(0);
                string ELC = GetSelectedCode(1);
                _form.lblSearch.Text = String.Format(global::SidekickPC.Localization.Resources.ResultsFor, PNC, ELC);
                if (PNC != string.Empty && ELC != string.Empty)
                {
                    ApplianceInfoDao applianceInfoDao = new ApplianceInfoDao(PNC, ELC);
                    ApplianceInfo appliance_info = applianceInfoDao.GetApplianceInfo();
                    List<ApplianceDetails> boardsInformation = applianceInfoDao.GetBoardDetails().ToList<ApplianceDetails>();
                    // "Tests and Alarms" finds the service data from this firmware, as it finds it: the first
                    // board's that has a service data, else the first board's.
                    List<string> firmwares = boardsInformation.Select(b => b.Firmware.Split(' ')[0]).Distinct().ToList();
                    // One detector is reused for every candidate: get runs for a firmware and
                    // ServiceDataFound is read right after, so FirstOrDefault stops at the first
                    // firmware with service data. With no boards, both FirstOrDefault calls give
                    // null and Program.firmware becomes an empty string.
                    ServiceDataDetector serviceData = new ServiceDataDetector();
                    Program.firmware = firmwares.FirstOrDefault(f => { serviceData.get(new PlatformDetector(f).getList(), f); return serviceData.ServiceDataFound != string.Empty; }) ?? firmwares.FirstOrDefault() ?? string.Empty;

                    AddApplianceInformationItems(appliance_info);
                    AddBoardInformationItems(boardsInformation);

                    // The group column has width 0, so it is hidden but keeps the group text in
                    // SubItems[0] for grouping and copying.
                    this._lstviewinformation.Columns.Add("Group", 0);
                    this._lstviewinformation.Columns.Add("Parameter");
                    this._lstviewinformation.Columns.Add("Value");

                    this._lstviewboard.Columns.Add("Group", 0);
                    this._lstviewboard.Columns.Add("Parameter");
                    this._lstviewboard.Columns.Add("Value");

                    // Groups come from the board rows only, one per board header text, and are
                    // added to the board list only.
                    Dictionary<String, ListViewGroup> Groups = new Dictionary<string, ListViewGroup>();
                    Groups = CreateGroups();
                    ListViewGroup[] groups = Groups.Values.ToArray();
                    this._lstviewboard.Groups.AddRange(groups);

                    // Rows are first made distinct with ListViewItemComparer, then any row with an
                    // empty cell is dropped. A null value, which SW ANC and Data ANC rows get when
                    // the board's ReferenceTable doesn't match, reads back as empty text, so those
                    // rows are dropped.
                    ListViewItem[] items = _lstviewboard.Items.Cast<ListViewItem>().Distinct(new ListViewItemComparer()).ToArray();
                    IEnumerable<ListViewItem> nonBlankItems = items.Where(item => {
                        var containsItem = true;
                        for (int i = 0; i < item.SubItems.Count; i++)
                        {
                            if (item.SubItems[i].Text == string.Empty)
                            {
                                containsItem = false;
                                break;
                            }
                        }
                        return containsItem;
                    });

                    // items is already an array, so the lazy filter still sees every row after the
                    // list is emptied here, and nonBlankArray is built from it after the Clear.
                    this._lstviewboard.Items.Clear();

                    ListViewItem[] nonBlankArray = nonBlankItems.Cast<ListViewItem>().ToArray();
                    this._lstviewboard.Items.AddRange(nonBlankArray);

                    foreach (ListViewItem item in _lstviewboard.Items)
                    {
                        var itemText = item.SubItems[0].Text;
                        if (Groups.Keys.Contains(itemText))
                        {
                            item.Group = Groups[itemText];
                        }
                    }

                    // Appliance rows all take their first cell from one resource text, so they get
                    // a group only when a board header has the very same text; otherwise they stay
                    // ungrouped.
                    foreach (ListViewItem item in _lstviewinformation.Items)
                    {
                        var itemText = item.SubItems[0].Text;
                        if (Groups.Keys.Contains(itemText))
                        {
                            item.Group = Groups[itemText];
                        }
                    }

                    // Highlighting runs once the board list holds its final rows, and columns are
                    // sized to content last so the values shown decide the widths.
                    this.HighlightSpareCodeItems(ref this._lstviewboard, Color.DarkCyan);
                    this._lstviewinformation.AutoResizeColumn(1, ColumnHeaderAutoResizeStyle.ColumnContent);
                    this._lstviewinformation.AutoResizeColumn(2, ColumnHeaderAutoResizeStyle.ColumnContent);

                    this._lstviewboard.AutoResizeColumn(1, ColumnHeaderAutoResizeStyle.ColumnContent);
                    this._lstviewboard.AutoResizeColumn(2, ColumnHeaderAutoResizeStyle.ColumnContent);

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Adds ten rows per board in a fixed order, all under the header "BoardName [Product] -
        /// Platform". Regex.Replace leaves text that doesn't fit a pattern as it is. The spare code
        /// splits into 3+2+2+2+1 digits, so "1234567890" becomes "123 45 67-89 / 0". The
        /// configuration ANC splits into 3+4+2+3, so "123456789012" becomes "123 4567-89 [012]".
        /// </summary>
        private void AddBoardInformationItems(IEnumerable<ApplianceDetails> boardsInformation)
        {
            foreach (ApplianceDetails board in boardsInformation)
            {
                string group = string.Format("{0} [{1}] - {2}", board.BoardName, board.Product, board.Platform);

                var sk = new ListViewItem(new string[] { group, global::SidekickPC.Localization.Resources.frmProgrammingLog_cServiceKit, ServiceKitFormatter(board.ServiceKit) });
                var sc = new ListViewItem(new string[] { group, global::SidekickPC.Localization.Resources.frmBoardInformation_SparePartCode, System.Text.RegularExpressions.Regex.Replace(board.SpareCode, @"(\d{3})(\d{2})(\d{2})(\d{2})(\d{1})", "$1 $2 $3-$4 / $5") });
                var cfg = new ListViewItem(new string[] { group, global::SidekickPC.Localization.Resources.frmProgrammingLog_cConfiguredBoardFirmware, System.Text.RegularExpressions.Regex.Replace(board.ConfigurationANC, @"(\d{3})(\d{4})(\d{2})(\d{3})", "$1 $2-$3 [$4]") });
                // SW ANC gets a value only for FIR100 boards and Data ANC only for BMP100 boards.
                // The file ANC splits into 3+4+2 digits and one word character, so "123456789A"
                // reads "123 4567-89 Rev A", followed by the hardware id and the file description.
                var swc = new ListViewItem(new string[] { group, "SW ANC ", board.ReferenceTable == "FIR100" ? String.Format("{0} {1} {2}", System.Text.RegularExpressions.Regex.Replace(board.FileANC, @"(\d{3})(\d{4})(\d{2})(\w{1})", "$1 $2-$3 Rev $4"), board.HwID, board.FileDescription) : null });
                var dtc = new ListViewItem(new string[] { group, "Data ANC ", board.ReferenceTable == "BMP100" ? String.Format("{0} {1} {2}", System.Text.RegularExpressions.Regex.Replace(board.FileANC, @"(\d{3})(\d{4})(\d{2})(\w{1})", "$1 $2-$3 Rev $4"), board.HwID, board.FileDescription) : null });
                var firmware = new ListViewItem(new string[] { group, "Firmware", board.Firmware });
                var bpc = new ListViewItem(new string[] { group, "Base Model Parameter", board.BmParCode });
                var pncpc = new ListViewItem(new string[] { group, "PNC Parameter", board.PncParCode });
                var insertdate = new ListViewItem(new string[] { group, global::SidekickPC.Localization.Resources.Global_InsertDate, board.InsertDate.ToLongDateString() });
                var modifieddate = new ListViewItem(new string[] { group, global::SidekickPC.Localization.Resources.Global_ModifiedDate, board.ModifiedDate.ToLongDateString() });

                this._lstviewboard.Items.AddRange(new ListViewItem[] { insertdate, modifieddate, sk, sc, cfg, firmware, bpc, pncpc, swc, dtc });
            }
        }

        /// <summary>
        /// Only three shapes are reformatted, and anything else comes back unchanged. A
        /// 15-character kit starting with 97 splits 3+9+2+1, so "971234567890123" becomes "971
        /// 234567890-12/3". One starting with 982 splits 8+2+2+2+1, so "982123451122334" becomes
        /// "98212345 11 22-33 / 4". A 13-character kit splits 6+2+2+2+1. serviceKit must not be
        /// null, because its Length is read first.
        /// </summary>
        private static string ServiceKitFormatter(string serviceKit)
        {
            string result = serviceKit;
            if ((result.Length == 15) && (result.StartsWith("97")))
            {
                result = System.Text.RegularExpressions.Regex.Replace(result, @"(?<Prefix>\d{3})(?<Pnc>\d{9})(?<Elc>\d{2})(?<digit>\d{1})", "${Prefix} ${Pnc}-${Elc}/${digit}");
            }
            else if ((result.Length == 15) && (result.StartsWith("982")))
            {
                result = System.Text.RegularExpressions.Regex.Replace(result, @"(\d{8})(\d{2})(\d{2})(\d{2})(\d{1})", "$1 $2 $3-$4 / $5");
            }
            else if (result.Length == 13)
            {
                result = System.Text.RegularExpressions.Regex.Replace(result, @"(\d{6})(\d{2})(\d{2})(\d{2})(\d{1})", "$1 $2 $3-$4 / $5");
            }
            return result;
        }

        /// <summary>
        /// Adds seven rows under one group text, the resource used for the appliance information
        /// button, in the order PNC, ELC, prog, plant, production date, brand, model.
        /// </summary>
        private void AddApplianceInformationItems(ApplianceInfo appliance_info)
        {
            //Product
            var pnc = new ListViewItem(new string[] {global::SidekickPC.Localization.Resources.frmStart_ApplianceInfoButton, "PNC", appliance_info.PNC });
            var elc = new ListViewItem(new string[] {global::SidekickPC.Localization.Resources.frmStart_ApplianceInfoButton, "ELC", appliance_info.ELC });
            var prog = new ListViewItem(new string[] { global::SidekickPC.Localization.Resources.frmStart_ApplianceInfoButton, global::SidekickPC.Localization.Resources.frmProgrammingLog_cProg, appliance_info.Prog.ToString() });
            var plant = new ListViewItem(new string[] { global::SidekickPC.Localization.Resources.frmStart_ApplianceInfoButton, global::SidekickPC.Localization.Resources.frmBoardSelection_Factory, appliance_info.Plant.ToString() });
            var prodDate = new ListViewItem(new string[] {global::SidekickPC.Localization.Resources.frmStart_ApplianceInfoButton, global::SidekickPC.Localization.Resources.frmBoardInformation_ProdDate, appliance_info.ProdDate.ToString() });
            var brand = new ListViewItem(new string[] {global::SidekickPC.Localization.Resources.frmStart_ApplianceInfoButton, global::SidekickPC.Localization.Resources.frmBoardInformation_BrandName, appliance_info.Brand.ToString() });
            var model = new ListViewItem(new string[] {global::SidekickPC.Localization.Resources.frmStart_ApplianceInfoButton, global::SidekickPC.Localization.Resources.frmBoardInformation_Model, appliance_info.Model.ToString() });
            this._lstviewinformation.Items.AddRange(new ListViewItem[] { pnc, elc, prog, plant, prodDate, brand, model});
        }

        /// <summary>
        /// Returns an empty string when nothing is selected, which ViewModel_Click treats as no
        /// search.
        /// </summary>
        private string GetSelectedCode(int index)
        {
            string code = string.Empty;
            if (_searchBox.SelectedItem != null)
            {
                code = _searchBox.SelectedItem.ItemData[index];
            }
            return code;
        }

        /// <summary>
        /// Makes one group per distinct first-cell text of the board rows, keyed by that text,
        /// which also serves as the group header.
        /// </summary>
        private Dictionary<string, ListViewGroup> CreateGroups()
        {
            Dictionary<string, ListViewGroup> groups = new Dictionary<string, ListViewGroup>();

            foreach (ListViewItem item in _lstviewboard.Items)
            {
                string itemText = item.SubItems[0].Text;
                if (!groups.Keys.Contains(itemText))
                {
                    groups.Add(itemText, new ListViewGroup(itemText, HorizontalAlignment.Left));
                }
            }

            return groups;
        }

        private void lstviewinformation_MouseClick(object sender, MouseEventArgs e)
        {
            // A click on empty space gives a null Item, and then nothing is done.
            ListViewHitTestInfo info = _lstviewboard.HitTest(e.Location);
            if (info.Item == null)
            {
                return;
            }
            // The value is the formatted spare code as shown, spaces and dashes included, and that
            // text is what is passed on as SparesCode. A value of "-" marks no spare code and is
            // ignored.
            string param = info.Item.SubItems[1].Text;
            string value = info.Item.SubItems[2].Text;
            if ((param == global::SidekickPC.Localization.Resources.frmBoardInformation_SparePartCode) && (value != "-"))
            {
                // The window is tied to the last open MainForm; if none is open, Last throws.
                MainForm form = (MainForm)Application.OpenForms.OfType<MainForm>().Last();
                var boardInformation = form.MdiChildren.OfType<frmBoardInformation>();
                if (!boardInformation.Any())
                {
                    new frmBoardInformation()
                    {
                        MdiParent = (MainForm)Application.OpenForms.OfType<MainForm>().Last(),
                        SearchBy = frmBoardInformation.SearchByEnum.BOARDCODE,
                        SparesCode = value
                    }.Visualize();
                }
                else
                {
                    // An open board information window is reused: only its SearchBy and SparesCode
                    // are set, whereas Visualize is called only for a new window.
                    var boardInfo = boardInformation.LastOrDefault();
                    boardInfo.SearchBy = frmBoardInformation.SearchByEnum.BOARDCODE;
                    boardInfo.SparesCode = value;
                }
            }
        }

        /// <summary>
        /// Returns a new handler on each call. A handler raised by the information list's Copy menu
        /// item copies from that list, and one raised by any other sender copies from the board
        /// list. lvi1.Text is the hidden group cell.
        /// </summary>
        private EventHandler CopyItemsToClipboard()
        {
            return (sender, e) =>
            {
                // Both list views' Copy menus call this; it copies from the list whose menu was used,
                // one line per selected row as "group parameter value".
                FlickerFreeListView lv = object.ReferenceEquals(sender, this._lstviewinformation.mnuCopy) ? this._lstviewinformation : this._lstviewboard;
                if (lv.SelectedItems.Count > 0)
                {
                    List<string> _SelectedData = new List<string>();

                    foreach (ListViewItem lvi1 in lv.SelectedItems)
                    {
                        _SelectedData.Add(String.Format("{0} {1} {2}", lvi1.Text, lvi1.SubItems[1].Text, lvi1.SubItems[2].Text));
                    }

                    Clipboard.SetDataObject(String.Join("\r\n", _SelectedData.ToArray()));
                }
            };
        }

        /// <summary>
        /// Marks the same rows the click handler acts on: spare-part code rows whose value isn't
        /// "-" get an underlined font and the given colour, on the value cell only.
        /// UseItemStyleForSubItems must be false, or the row's own style would hide the sub-item
        /// style.
        /// </summary>
        private void HighlightSpareCodeItems(ref FlickerFreeListView lv, Color color)
        {
            foreach (ListViewItem item in lv.Items)
            {
                var itemCaption = item.SubItems[1].Text;
                var value = item.SubItems[2];

                if (itemCaption == global::SidekickPC.Localization.Resources.frmBoardInformation_SparePartCode && value.Text != "-")
                {
                    item.UseItemStyleForSubItems = false;
                    value.Font = new Font("Segoe UI", 8, FontStyle.Underline);
                    value.ForeColor = color;
                }
            }
        }
      
    }
}
