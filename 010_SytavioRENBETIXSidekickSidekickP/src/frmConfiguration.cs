/*
 * Runs a keyboard-driven board configuration session. The operator enters a service kit or PNC/ELC
 * code, the matching bridge data set is loaded and decrypted, and a background worker fetches
 * brand, model and firmware details. After a quantity is set, each board is programmed or verified
 * on a second background worker. CMState holds the current step: frmConfiguration_KeyDown advances
 * it on Enter and resets it on Escape, and child controls forward their keys there. Fields such as
 * _bridgeDataSet, boardCodeToUse, unitToScan and PG carry data from the lookup into programming.
 * After each run the result is shown and logged, a label may be printed, and itemCounter decides
 * what comes next.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections;

using System.Text;
using System.Diagnostics;
using System.Text.RegularExpressions;

using IConfiguration = Sytavio.RENBETIX.Sidekick.SidekickPC.Interfaces.IConfiguration;
using System.Media;
using System.Collections.Generic;
using SidekickPC.Localization;
using System.Data;
using Sytavio.Bridge;
using Sytavio.Bridge.Utilities;
using Sytavio.RENBETIX.Sidekick.SidekickPC.Forms.Configuration_Forms;
using System.IO;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
using Sytavio.RENBETIX.Sidekick.SidekickPC.Interfaces;
using Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl;
using Sytavio.RENBETIX.Sidekick.SidekickPC.Services;
using System.Security;
using System.Reflection;
using SKCHelper;
using Sytavio.ClientDbUpdater.Encryption;
using Sytavio.RENBETIX.Sidekick.SRecords;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public partial class frmConfiguration : Form, IConfiguration
    {
        #region MemberVariables

        /// <summary>
        /// Upper bound on the recent lists for user codes, operators and spare part codes. Once a
        /// list holds this many entries, the StoreLastValid methods drop the last one before
        /// inserting a new value at the front.
        /// </summary>
        private const int MAX_CODES_TO_STORE = 5;
        /// <summary>
        /// Error text built by StoreGenericError or StoreProgrammingError during a failed run.
        /// BackgroundProgrammingCompleted appends it to the result when the run returned false
        /// without a board override.
        /// </summary>
        private StringBuilder ProgrammingError;
        /// <summary>
        /// Steps of the entry workflow. frmConfiguration_KeyDown switches on the current value to
        /// decide what Enter does, and the Goto methods set it as they rearrange the panels.
        /// </summary>
        private enum ProgramState
        {
            /// <summary>
            /// Code entry box is active; Enter triggers the database lookup.
            /// </summary>
            USER_CODE_INSERTION,
            /// <summary>
            /// Lookup has finished; Enter accepts the quantity.
            /// </summary>
            QUANTITY_INSERTION,
            /// <summary>
            /// Operator and spare part code entry, reached only when extended label information is
            /// enabled.
            /// </summary>
            PRINT_EXTENDED_INSERTION,
            /// <summary>
            /// Instructions are shown; Enter or OK starts programming.
            /// </summary>
            WAITING_TO_START,
            /// <summary>
            /// Set by StartProgramming while the programming worker runs; Enter falls to the
            /// default case and does nothing.
            /// </summary>
            OPERATION_IN_PROGRESS
        }

        /// <summary>
        /// One-based index of the board being processed within the requested quantity. It is set to
        /// 1 when the quantity is accepted and incremented after each successful run.
        /// </summary>
        private int itemCounter;
        /// <summary>
        /// Current workflow step, read by the central key handler.
        /// </summary>
        private ProgramState CMState;
        /// <summary>
        /// Bridge data set from the last successful lookup, read by the loading worker, by
        /// ShowBoardImageWithCable and by the programmer.
        /// </summary>
        private BridgeDataSet _bridgeDataSet;

        /// <summary>
        /// Programmer created for the latest run. Its timings, selected record and serial number
        /// are read after the run, and it stays null until the first run starts.
        /// </summary>
        private IProgrammer PG;
        /// <summary>
        /// Worker whose ReportProgress carries programmer status events back to the UI thread.
        /// </summary>
        private BackgroundWorker myWorker;
        /// <summary>
        /// Board code taken from the first bridge data row and passed to the programmer to narrow
        /// its record choice. A retry passes an empty code instead.
        /// </summary>
        private String boardCodeToUse = string.Empty;
        /// <summary>
        /// Filled from an 11-character input or from a parsed 973 code. Used for the brand and
        /// model lookup and for error log rows.
        /// </summary>
        private String PNC = string.Empty;
        private String ELC = string.Empty;
        /// <summary>
        /// Brand and model written to the activity log; both are set to "-" when the lookup finds
        /// no row.
        /// </summary>
        private String Brand = string.Empty;
        private String Model = string.Empty;
        /// <summary>
        /// Normalized service kit code from the parser, printed on labels and logged.
        /// </summary>
        private String ServiceKit = string.Empty;
        /// <summary>
        /// Board name looked up from the service kit and checked against the not-supported board
        /// list.
        /// </summary>
        private String BoardName = string.Empty;

        private cDatabase db;

        /// <summary>
        /// Cleaned user input, replaced by the chosen service kit when an 11-character code was
        /// entered. It is logged as LogCode, and a "982" prefix changes how PNC/ELC are logged.
        /// </summary>
        private String szSearchKey = string.Empty;
        private String PartCodeAdapter = string.Empty;
        /// <summary>
        /// Service data identifier read from the connected board by SaveHistoryParameters; it
        /// selects which history save and restore tests apply.
        /// </summary>
        private String serviceData = string.Empty;
        /// <summary>
        /// Unit address of the default board for "HOT" platforms, set in GotoQuantityInsertion.
        /// When board detection is offered, only boards at this unit are listed; the value stays
        /// zero otherwise.
        /// </summary>
        private byte unitToScan;
        /// <summary>
        /// Connection opened for the history save and opened again for the restore after
        /// programming.
        /// </summary>
        private DAASConnector TableProcessorForConfiguration;
        /// <summary>
        /// True only after the history SAVE test ran, which tells BackgroundProgrammingCompleted to
        /// run the RESTORE test. Any failed run resets it.
        /// </summary>
        private bool historySaved = false;
        /// <summary>
        /// Worker that runs GotoQuantityInsertion off the UI thread after a lookup; created in
        /// frmConfiguration_Load.
        /// </summary>
        private BackgroundWorker worker;
        /// <summary>
        /// Record chosen by the programmer in the last run, used to fetch the bill of material.
        /// </summary>
        private BridgeDataSet.BridgeDataTableRow rec;
        /// <summary>
        /// Board definition for the last selected record. LogProgrammingResult fills it and
        /// PrintServiceKitLabel reads it, so logging must run first.
        /// </summary>
        private DataTable dtBillOfMaterial;

        #endregion

        /// <summary>
        /// Resolves services first, so the board detection properties exist. InitializeForm then
        /// builds the controls and shows code entry. The database helper is created last because
        /// InitializeForm does not use it. Each step is virtual and can be overridden.
        /// </summary>
        public frmConfiguration()
        {
            this.InitializeServices();
            InitializeForm();
            InitializeDb();
        }

        #region Initialize Methods

        protected virtual void InitializeServices()
        {
            // The board detection view and view model come from the service factory; DoProgramming
            // asserts both are set before using them.
            BoardDetectionView = SidekickFactory.Instance.GetService<IBoardDetectionView>();
            BoardDetectionViewModel = SidekickFactory.Instance.GetService<IBoardDetectionViewModel>();
        }

        protected virtual void InitializeDb()
        {
            // Database helper used for every lookup, image fetch and log write.
            db = new cDatabase();
        }

        /// <summary>
        /// Non-virtual way for derived classes to build the designer controls without the rest of
        /// InitializeForm.
        /// </summary>
        protected void InitializeComponentSeam()
        {
            this.InitializeComponent();
        }

        protected virtual void InitializeForm()
        {
            // Start time for the initialization duration shown in status panel 0.
            DateTime t1 = DateTime.Now;

            InitializeComponent();

            this.Text = Application.ProductName;

            // Only the code entry panel is visible at start; the quantity and instruction panels
            // appear as the workflow advances.
            pnlUserCodeInsertion.Visible = true;
            pnlQuantityInsertion.Visible = false;
            pnlInstructionsDisplay.Visible = false;
            btnOK.Image = global::SidekickPC.Localization.Resources.flash;

            // Binding here restores the last selected code before the localized texts are applied.
            cmbUserCode_Bind();

            SetFormLanguage();

            itemCounter = 0;
            // Counter and state begin at code entry. GotoUserCodeInsertion then clears the
            // code-derived values, focuses the code box and enables the menus.
            CMState = ProgramState.USER_CODE_INSERTION;
            GotoUserCodeInsertion();
            DateTime t2 = DateTime.Now;
            TimeSpan ts = t2 - t1;

            // Overwrites the serial port text that SetFormLanguage put in panel 0. Math.Ceiling
            // rounds up, so 12.3 ms elapsed is shown as 13 ms.
            UpdateStatusBar(Resources.frmConfiguration_msgSystemInitComplete + " " + Math.Ceiling(ts.TotalMilliseconds).ToString() + " ms", 0);
        }

        /// <summary>
        /// Loads localized texts for menus and labels, clears the value labels that are filled
        /// later, and fills the three status bar panels.
        /// </summary>
        private void SetFormLanguage()
        {
            this.menuItem_File.Text = Resources.frmConfiguration_menuFile;
            this.menuItem_FileExit.Text = Resources.frmConfiguration_menuFileExit;
            this.menuItem_Options.Text = Resources.frmConfiguration_menuOptions;
            this.menuItem_OptionsProgrammingLog.Text = Resources.frmConfiguration_menuOptionsActivityLog;
            this.menuItem_OptionsBarcode.Text = Resources.frmConfiguration_menuOptionsBarcode;
            this.menuItem_OptionsVerify.Text = Resources.frmConfiguration_menuOptionsVerify;
            this.menuItem_OptionsVerifyOnly.Text = Resources.frmConfiguration_menuOptionsVerifyOnly;
            this.menuItem_PrintExtendedInformation.Text = Resources.frmConfiguration_menuPrintExtendedInfo;
            this.lblConnect.Text = Resources.frmConfiguration_lblConnect;
            this.lblImages.Text = Resources.frmConfiguration_lblImages;
            this.lblItem.Text = Resources.frmConfiguration_lblItem;
            this.lblLastResult.Text = Resources.frmConfiguration_lblLastProgResult;
            this.lblMemo.Text = Resources.frmConfiguration_lblMemo;
            this.lblNakedBoardValue.Text = string.Empty;
            this.lblAdapterValue.Text = string.Empty;
            this.lblQuantity.Text = Resources.frmConfiguration_lblQuantity;
            this.lblOperator.Text = Resources.frmConfiguration_lblOperator;
            this.lblsparePartCode.Text = Resources.frmConfiguration_lblsparePartCode;
            this.lblPercentDone.Text = string.Empty;
            this.pnlQuantityInsertion.HeaderText = string.Empty;

            // Panel 0 shows the serial port and panel 1 the prompt for the current step.
            UpdateStatusBar(Resources.frmConfiguration_msgSelectedSerialPort + " COM" + ApplicationSettings.Communication_SerialPort.ToString(), 0);
            UpdateStatusBar(Resources.frmConfiguration_msgServiceKitCodeDefinition, 1);

            // Panel 2 shows either the verify-only message or the normal mode text, with the
            // verify suffix when verification is enabled.
            if (this.menuItem_OptionsVerifyOnly.Checked == true)
            {
                UpdateStatusBar(Resources.frmConfiguration_msgVerifyOnly, 2);
            }
            else
            {
                UpdateStatusBar(ApplicationSettings.Verify_Enabled);
            }
        }
        #endregion

        #region NormalEvents

        /// <summary>
        /// Returns to code entry. It clears the code-derived values, shows only the code panel,
        /// enables the menus and releases the loaded data set.
        /// </summary>
        private void GotoUserCodeInsertion()
        {
            PNC = string.Empty;
            ELC = string.Empty;
            ServiceKit = string.Empty;
            this.pnlUserCodeInsertion.Visible = true;
            this.pnlUserCodeInsertion.Enabled = true;
            this.pnlQuantityInsertion.HeaderText = string.Empty;
            this.pnlQuantityInsertion.Visible = false;
            this.pnlInstructionsDisplay.Visible = false;
            this.cmbUserCode.Enabled = true;
            this.btnOK.Enabled = true;

            // Panel 1 prompts for the service kit code again.
            UpdateStatusBar(Resources.frmConfiguration_msgServiceKitCodeDefinition, 1);
            if (this.menuItem_OptionsVerifyOnly.Checked == true)
            {
                UpdateStatusBar(Resources.frmConfiguration_msgVerifyOnly, 2);
            }
            else
            {
                UpdateStatusBar(ApplicationSettings.Verify_Enabled);
            }

            // Focus goes to the code box so that typing and Enter start a new lookup.
            this.cmbUserCode.Focus();
            this.CMState = ProgramState.USER_CODE_INSERTION;
            UpdatePulldownMenus(true);
            // Releases the data set from the last lookup; DatabaseLookupSuccess assigns a new one.
            if (_bridgeDataSet != null)
                _bridgeDataSet.Dispose();

        }

        /// <summary>
        /// Runs on the loading worker thread. It gathers brand and model and, for "HOT" platforms,
        /// firmware and configuration details, then returns them as the worker result for
        /// Worker_RunWorkerCompleted.
        /// </summary>
        private LoadedRecordInfo GotoQuantityInsertion()
        {
            itemCounter = 0;
            LoadedRecordInfo info = new LoadedRecordInfo();

            // Every string starts empty so the completion handler can format them without null
            // checks; platform is overwritten just below.
            info.anccode = string.Empty;
            info.brand = string.Empty;
            info.cfganc = string.Empty;
            info.cfgfilename = string.Empty;
            info.fwanc = string.Empty;
            info.fwfilename = string.Empty;
            info.model = string.Empty;
            info.platform = string.Empty;

            // Reads row 0 of the bridge table. DatabaseLookupSuccess reports success only when
            // that table has rows.
            info.platform = _bridgeDataSet.BridgeDataTable[0].Platform;

            // When no brand/model row exists, the screen shows the localized not-available text
            // and the log fields get "-".
            DataTable datatable = db.GetBrandAndModel(PNC, ELC);
            if ((datatable != null) && (datatable.Rows.Count != 0))
            {
                info.brand = Brand = datatable.Rows[0]["BrandName"].ToString();
                info.model = Model = datatable.Rows[0]["Model"].ToString();
            }
            else
            {
                info.brand = Resources.NotAvailable;
                info.model = Resources.NotAvailable;
                this.Brand = "-";
                this.Model = "-";
            }
            // Sends brand and model to Worker_ProgressChanged at once, so the header shows them
            // while the firmware inspection below is still running.
            worker.ReportProgress(0, info);

            string platform;
            byte? b0PDB;
            IMacsAddressInterpreter macsaddressinterpreter;
            BoardId? boardid;
            platform = info.platform;
            // Only platforms whose name starts with "HOT" get firmware details and a default
            // board. Others return with just platform, brand and model.
            if (platform.StartsWith("HOT"))
            {
                info.anccode = _bridgeDataSet.BridgeDataTable[0].FirmwareCode;

                // A temporary programmer checks the data set records and exposes the S0 header
                // strings of the first firmware and parameter modules.
                var programmer = new Programmer();
                programmer.VerifyDataSetRecords(_bridgeDataSet);
                // Takes fixed slices of the S0 text: characters 0–11 and 20–31, and 32–34 for the
                // hardware ID. A header too short for a slice yields an empty string.
                info.fwanc = RetrieveS0RecordInfo(programmer.FirmwareFirstModule, 0, 12);
                info.fwfilename = RetrieveS0RecordInfo(programmer.FirmwareFirstModule, 20, 12);
                info.hwID = RetrieveS0RecordInfo(programmer.FirmwareFirstModule, 32, 3);

                info.cfganc = RetrieveS0RecordInfo(programmer.BmParametersFirstModule, 0, 12);
                info.cfgfilename = RetrieveS0RecordInfo(programmer.BmParametersFirstModule, 20, 12);

                // When a default board ID exists, it is decoded into a board identifier and that
                // board's unit address is stored for board detection after a failed run.
                b0PDB = programmer.DefaultBoardId;
                if (b0PDB != null)
                {
                    macsaddressinterpreter = SidekickFactory.Instance.GetService<IMacsAddressInterpreter>();
                    // Decodes the default board ID through the address interpreter into a board of
                    // the food preparation product line.
                    info.defaultBoardId = Boards.RetrieveId(macsaddressinterpreter.Decode(b0PDB.Value), ProductLine.FoodPreparation);
                    info.defaultBoardId = boardid = info.defaultBoardId;
                    // Unit address read from the board table; DoProgramming later lists every
                    // board that shares this unit.
                    unitToScan = Boards.Info[boardid.Value].Address.Unit;
                }
            }

            return info;
        }


        /// <summary>
        /// Fills the quantity panel with the naked board image and text and the cable connector
        /// image and text. It also stores the board code used for programming.
        /// </summary>
        private void ShowBoardImageWithCable()
        {
            var dt = this.GetBridgeDataTable();
            // Board code from the first bridge row; DoProgramming passes it to the programmer.
            boardCodeToUse = dt.Rows[0]["BoardCode"].ToString();
            var nb = new cBoardHistory(boardCodeToUse);

            var img = db.GetLastAvailableImage(nb.DataTable);
            BoardImagePanel2.SetImage(img);
            lblNakedBoardValue.Text = string.Empty;
            // Only the first history row whose spare part code equals the most recent one supplies
            // the comment.
            foreach (DataRow row in nb.DataTable.Rows)
            {
                if (row["SparePartCode"].ToString() == nb.MostRecentSpareCode)
                {
                    lblNakedBoardValue.Text += String.Format("{0}: [{1}]\r\n {2}", Resources.frmConfiguration_lblNakedBoard, boardCodeToUse, row["Comment"].ToString());
                    break;
                }
            }

            lblAdapterValue.Text = string.Empty;
            var platform = GetPlatform(dt);
            var cki = string.Empty;
            var ckiComment = string.Empty;
            var bMismatch = false;
            // The platform's connection kit row supplies the mismatch flag and the kit part code.
            // The kit table then supplies the code and comment that are shown.
            var ckidt = db.GetPlatformCKI(platform);
            if (ckidt.Rows.Count > 0)
            {
                bMismatch = Convert.ToBoolean(ckidt.Rows[0]["Mismatch"]);
                var ckiDt = db.GetConnectionKit(ckidt.Rows[0]["PartCode"].ToString());
                cki = ckiDt.Rows.Count > 0 ? ckiDt.Rows[0]["PartCode"].ToString() : string.Empty;
                ckiComment = ckiDt.Rows.Count > 0 ? ckiDt.Rows[0]["Comment"].ToString() : string.Empty;
            }
            else
            {
                // With no kit row, the label gets a not-available line. The append below still
                // adds a cable line with an empty code and comment.
                this.lblAdapterValue.Text = String.Format("{0}[{1}]", global::SidekickPC.Localization.Resources.frmConfiguration_CableConnector, global::SidekickPC.Localization.Resources.NotAvailable);
            }
            this.lblAdapterValue.Text += String.Format("{0}: [{1}]\r\n{2}", global::SidekickPC.Localization.Resources.frmConfiguration_CableConnector, cki, ckiComment);

            // Non-"HOT" platforms show the platform in the header; "HOT" platforms get their
            // details in the completion handler.
            if (!platform.StartsWith("HOT"))
            {
                this.pnlQuantityInsertion.HeaderText += String.Format("\r\n{0}: [{1}]", global::SidekickPC.Localization.Resources.frmBoardSelection_Platform, platform);
            }

            // A mismatch adds an info icon and a tooltip to the cable label. Otherwise both are
            // cleared, so a previous board's notice does not remain.
            if (bMismatch)
            {
                this.lblAdapterValue.Image = global::SidekickPC.Localization.Resources.icon_info;
                toolTipCopy.SetToolTip(lblAdapterValue, global::SidekickPC.Localization.Resources.NotifyInfoCable);
            }
            else
            {
                this.lblAdapterValue.Image = null;
                toolTipCopy.SetToolTip(lblAdapterValue, string.Empty);
            }
            // Adapter image for the kit code, which is empty when no kit was found.
            var adp = db.GetConnectionKitItemImage(cki);
            AdapterImagePanel2.SetImage(adp);

        }

        /// <summary>
        /// Returns the substring at startIndex with length len, or an empty string when s0record is
        /// too short. For example, (20, 12) needs at least 32 characters, so a 30-character record
        /// gives an empty string.
        /// </summary>
        private string RetrieveS0RecordInfo(string s0record, int startIndex, int len)
        {
            string anc = string.Empty;
            if (s0record.Length >= startIndex + len)
                anc = s0record.Substring(startIndex, len);
            return anc;
        }

        /// <summary>
        /// Bridge data table from the current data set; callers read row 0 directly.
        /// </summary>
        private DataTable GetBridgeDataTable()
        {
            return _bridgeDataSet.Tables["BridgeDataTable"];
        }

        private string GetPlatform(DataTable dt)
        {
            return dt.Rows[0]["Platform"].ToString();
        }
        /// <summary>
        /// Virtual so the platform used for the forced programming check can be overridden.
        /// </summary>
        protected virtual string GetPlatform()
        {
            return GetPlatform(GetBridgeDataTable());
        }
        /// <summary>
        /// Extended-info step: freezes the quantity, shows the operator and spare part code boxes
        /// filled from their recent lists, and focuses the spare part code.
        /// </summary>
        private void GotoInsertPrintExtendedInfo()
        {
            this.updQuantity.Enabled = false;
            // Replaces the quantity prompt with the extended-info prompt.
            this.lblQuantity.Text = Resources.frmConfiguration_lblQuantity2;
            this.lblQuantity.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblOperator.Visible = true;
            this.cmbOperator.Visible = true;
            this.cmbOperator.Enabled = true;

            this.lblsparePartCode.Visible = true;
            this.cmbSparePartCode.Visible = true;
            this.cmbSparePartCode.Enabled = true;

            this.cmbSparePartCode_Bind();
            this.cmbOperator_Bind();

            this.cmbSparePartCode.Focus();
            this.CMState = ProgramState.PRINT_EXTENDED_INSERTION;
            UpdateStatusBar(Resources.frmConfiguration_msgPrintInfoDefinition, 1);

        }

        /// <summary>
        /// Shows the instruction panel for the current item and waits for Enter or OK. For example,
        /// "2 / 3" means the second of three boards is next.
        /// </summary>
        protected virtual void GotoInstructionsDisplay()
        {
            this.lblItemValue.Text = itemCounter.ToString() + " / " + updQuantity.Value.ToString();
            this.cmbUserCode.Enabled = false;
            this.pnlUserCodeInsertion.Visible = true;
            this.pnlQuantityInsertion.Visible = true;
            this.pnlInstructionsDisplay.Visible = true;
            this.splitContainer1.Panel2.Visible = true;
            this.btnOK.Enabled = true;

            this.updQuantity.Enabled = false;
            // With extended info on, the operator and spare part code are locked for the rest of
            // the batch.
            if (ApplicationSettings.PrintExtendedInformation_Enabled == true)
            {
                cmbOperator.Enabled = false;
                cmbSparePartCode.Enabled = false;

            }
            // Progress restarts at 0 with a waiting message for the current mode. The previous
            // result text is passed through so the last outcome stays visible.
            if (this.menuItem_OptionsVerifyOnly.Checked == false)
            {
                this.UpdateProgressDisplay(0, Resources.frmConfiguration_msgWaitingProgramming, this.lblExtraInfo.Text);
                UpdateStatusBar(Resources.frmConfiguration_msgWaitingProgramming, 1);
            }
            else
            {
                this.UpdateProgressDisplay(0, Resources.frmConfiguration_msgWaitingVerifying, this.lblExtraInfo.Text);
                UpdateStatusBar(Resources.frmConfiguration_msgWaitingVerifying, 1);
            }
            // OK gets focus and the state becomes waiting, where Enter starts programming.
            this.btnOK.Focus();
            this.CMState = ProgramState.WAITING_TO_START;
        }

        #endregion

        #region MenuItems

        private void menuItem_FileExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens a single verify settings window, or focuses the last open one.
        /// </summary>
        private void menuItem_OptionsVerify_Click(object sender, EventArgs e)
        {
            var openForms = Application.OpenForms.OfType<frmVerify>();
            if (!openForms.Any())
            {
                var frmVerify = new frmVerify();
                frmVerify.MdiParent = this.MdiParent;
                // The window's VerifyEnabled event is wired to the bool overload of
                // UpdateStatusBar, so panel 2 follows the setting.
                frmVerify.VerifyEnabled += this.UpdateStatusBar;
                frmVerify.Show();
            }
            else
            {
                openForms.Last().Focus();
            }
        }
        /// <summary>
        /// Panel 2 text: the normal mode text, followed by a backslash and the verify menu text
        /// when verification is enabled.
        /// </summary>
        private void UpdateStatusBar(bool enabled)
        {
            UpdateStatusBar(string.Format("{0}{1}", Resources.frmConfiguration_msgNormalMode, enabled ? "\\" + Resources.frmConfiguration_menuOptionsVerify : string.Empty), 2);
        }
        private void menuItem_OptionsBarcode_Click(object sender, EventArgs e)
        {
            var openForms = Application.OpenForms.OfType<frmLabel>();
            if (!openForms.Any())
            {
                // The label window is created with the MDI parent's handle, so this form must have
                // an MDI parent here.
                var frmLabel = new frmLabel(this.MdiParent.Handle) { MdiParent = this.MdiParent };
                frmLabel.Show();
            }
            else
            {
                openForms.Last().Focus();
            }
        }

        /// <summary>
        /// Opens a single programming log window, whose closing handler disposes it; if one is
        /// already open, it is focused.
        /// </summary>
        private void menuItem_OptionsProgrammingLog_Click(object sender, EventArgs e)
        {
            var openForms = Application.OpenForms.OfType<frmProgrammingLog>();
            if (!openForms.Any())
            {
                var programmingLogForm = new frmProgrammingLog();
                programmingLogForm.FormClosing += programmingLogForm_FormClosing;
                programmingLogForm.MdiParent = this.MdiParent;
                programmingLogForm.Show();
            }
            else
            {
                openForms.Last().Focus();
            }
        }

        /// <summary>
        /// Toggles verify-only. Turning it on also clears extended label information in the menu
        /// and settings; PrintServiceKitLabel prints nothing in verify-only mode.
        /// </summary>
        private void menuItem_OptionsVerifyOnly_Click(object sender, EventArgs e)
        {
            if (this.menuItem_OptionsVerifyOnly.Checked == true)
            {
                this.menuItem_OptionsVerifyOnly.Checked = false;
            }
            else
            {
                this.menuItem_OptionsVerifyOnly.Checked = true;
                if (this.menuItem_PrintExtendedInformation.Checked == true)
                {
                    this.menuItem_PrintExtendedInformation.Checked = false;
                    ApplicationSettings.PrintExtendedInformation_Enabled = false;
                }
            }

            if (this.menuItem_OptionsVerifyOnly.Checked == true)
            {
                UpdateStatusBar(Resources.frmConfiguration_msgVerifyOnly, 2);
            }
            else
            {
                UpdateStatusBar(ApplicationSettings.Verify_Enabled);
            }
        }

        /// <summary>
        /// Toggles extended label information in the menu and settings. Turning it on clears
        /// verify-only and restores the normal mode text, so these handlers never leave both
        /// options checked.
        /// </summary>
        private void menuItem_PrintExtendedInformation_Click(object sender, EventArgs e)
        {
            if (this.menuItem_PrintExtendedInformation.Checked == true)
            {
                this.menuItem_PrintExtendedInformation.Checked = false;
                ApplicationSettings.PrintExtendedInformation_Enabled = false;
            }
            else
            {
                this.menuItem_PrintExtendedInformation.Checked = true;
                ApplicationSettings.PrintExtendedInformation_Enabled = true;
                if (this.menuItem_OptionsVerifyOnly.Checked == true)
                {
                    this.menuItem_OptionsVerifyOnly.Checked = false;
                    UpdateStatusBar(ApplicationSettings.Verify_Enabled);
                }
            }
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Disposes the last open programming log form when one closes.
        /// </summary>
        private void programmingLogForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Application.OpenForms.OfType<frmProgrammingLog>().Any())
            {
                Application.OpenForms.OfType<frmProgrammingLog>().Last().Dispose();
            }

        }

        /// <summary>
        /// Scales the form against a 1440×900 working area; for example, a 1920-pixel-wide area
        /// multiplies the width by about 1.33. It also hides the result bar and creates the loading
        /// worker.
        /// </summary>
        private void frmConfiguration_Load(object sender, EventArgs e)
        {


            var sizeF = Screen.GetWorkingArea(this);
            float xRatio1 = sizeF.Width / 1440f;
            float yRatio3 = Screen.GetWorkingArea(this).Height / 900f;
            Width = (int)(Width * xRatio1);
            Height = (int)(Height * yRatio3);

            btnCopyResult.ToolTipText = Resources.CopyToClipboard;
            this.toolStripResult.Visible = false;
            // The quantity panel stays collapsed to its header until a lookup succeeds and the key
            // handler expands it to FixedHeight.
            this.pnlQuantityInsertion.Height = pnlQuantityInsertion.HeaderHeight;

            // Marks the application status as configuration activity.
            Program.currentStatus.Activity = ActivityTypes.Configuration;

            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.DoWork += Worker_DoWork;
            worker.ProgressChanged += Worker_ProgressChanged;
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
        }

        /// <summary>
        /// Runs on the UI thread for the ReportProgress call in GotoQuantityInsertion and shows
        /// brand and model in the header.
        /// </summary>
        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            pnlQuantityInsertion.Visible = true;
            if (e.UserState != null)
            {
                var info = (LoadedRecordInfo)e.UserState;
                pnlQuantityInsertion.HeaderText = string.Format("{0}: [{1}], {2}: [{3}]", Resources.frmBoardInformation_BrandName, info.brand, Resources.frmBoardInformation_Model, info.model);
            }
        }

        /// <summary>
        /// Handles the loading worker's result on the UI thread. On success it lays out the
        /// quantity step. On failure it shows the error and leaves CMState at code entry.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                itemCounter = 0;
                var info = (LoadedRecordInfo)e.Result;
                // Adds the default board, board name, formatted ANC, firmware and data file
                // details for "HOT" platforms. The regex turns a nine-digit ANC such as 123456789
                // into "123 4567-89".
                if ((!string.IsNullOrEmpty(info.platform)) && (info.platform.StartsWith("HOT")))
                {
                    pnlQuantityInsertion.HeaderText += string.Format("\r\n [{0} {1}] ANC: [{2}], sw: <{3} ({4})> \r\ndata: <{5} ({6})> HwID: <{7}>", 
                        info.defaultBoardId, this.BoardName, Regex.Replace(info.anccode, @"(\d{3})(\d{4})(\d{2})", "$1 $2-$3"), info.fwanc, info.fwfilename.Trim(), info.cfganc, info.cfgfilename.Trim(), info.hwID);
                }

                ShowBoardImageWithCable();
                this.cmbUserCode.Enabled = false;
                this.pnlUserCodeInsertion.Visible = true;
                this.pnlUserCodeInsertion.Enabled = false;
                this.pnlQuantityInsertion.Visible = true;
                this.pnlQuantityInsertion.Enabled = true;
                this.pnlInstructionsDisplay.Visible = false;

                // Clears the previous run's result area before the new quantity step.
                splitContainer1.Panel2.BackColor = Color.White;
                lblExtraInfo.Text = String.Empty;
                stripExtraInfo.BackColor = Color.White;
                this.btnCopyResult.Visible = false;
                pbExtraInfo.Image = null;

                this.lblQuantity.Text = Resources.frmConfiguration_lblQuantity;
                this.lblQuantity.TextAlign = System.Drawing.ContentAlignment.TopCenter;
                this.lblOperator.Visible = false;
                this.cmbOperator.Visible = false;
                this.cmbOperator.Enabled = false;

                this.lblsparePartCode.Visible = false;
                this.cmbSparePartCode.Visible = false;
                this.cmbSparePartCode.Enabled = false;

                UpdateStatusBar(Resources.frmConfiguration_msgQuantityDefinition, 1);

                updQuantity.Enabled = true;
                updQuantity.Focus();

                // The menus stay disabled from here until the form returns to code entry.
                CMState = ProgramState.QUANTITY_INSERTION;
                UpdatePulldownMenus(false);
            }
            else if (e.Error is BridgeException)
            {
                var ex = (BridgeException)e.Error;
                // Bridge errors show the message and source; other errors also include the stack
                // trace.
                MessageBox.Show(ex.Message + System.Environment.NewLine + ("[" + ex.Source + "]"), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show(e.Error.Message + System.Environment.NewLine + e.Error.StackTrace + System.Environment.NewLine + ("[" + e.Error.Source + "]"), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Resets the wait cursor set by the key handler, whatever the outcome.
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Runs on the worker thread; the returned info becomes e.Result in
        /// Worker_RunWorkerCompleted.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = GotoQuantityInsertion();
        }



        /// <summary>
        /// When the MDI parent is closing, the close is handed to it. Otherwise the form disposes
        /// the last configuration form and clears the plugin registry. It opens the start form when
        /// no configuration form remains and Program.programCloseConfirm is false.
        /// </summary>
        private void frmConfiguration_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.MdiFormClosing)
            {
                ((MainForm)this.MdiParent).HandleChildClosing(this, e);
            }
            else
            {
                // Closing while the programming worker runs is refused with a warning.
                if (bgwProgramming.IsBusy)
                {
                    e.Cancel = true;
                    MessageBox.Show(Resources.frmConfiguration_msgProgramminInProgress, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                while (this.bgwProgramming.IsBusy)
                    Application.DoEvents();

                if (Application.OpenForms.OfType<frmConfiguration>().Any())
                {
                    Application.OpenForms.OfType<frmConfiguration>().Last().Dispose();
                }
                // Clears the plugin registrations as this form closes.
                Program.plugin_registry.Clear();

                if (Application.OpenForms.OfType<IConfiguration>().Count() <= 0 && !Program.programCloseConfirm)
                {
                    FormActivator.Open<frmStart>();
                }
            }
        }

        /// <summary>
        /// Central key handler. Child controls call OnKeyDown, which raises this form's KeyDown, so
        /// every step runs through here. Escape restores the last selected code and returns to code
        /// entry from any step.
        /// </summary>
        private void frmConfiguration_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (this.cmbUserCode.Items.Count > 0)
                {
                    this.cmbUserCode.SelectedIndex = ApplicationSettings.Program_LastSelectedUserCode;
                }
                this.GotoUserCodeInsertion();
            }
            if (e.KeyCode == Keys.Enter)
            {
                switch (CMState)
                {
                    case ProgramState.USER_CODE_INSERTION:
                        // A failed lookup has already shown its message, so the state stays at
                        // code entry.
                        if (!DatabaseLookupSuccess(cmbUserCode.Text))
                            return;

                        // Saves the input to the recent list and rebinds so the list shows it.
                        StoreLastValidUserCode(cmbUserCode.Text);
                        UpdateStatusBar(Resources.frmConfiguration_msgSelectedSerialPort + " COM" + ApplicationSettings.Communication_SerialPort.ToString(), 0);
                        cmbUserCode_Bind();
                        // Resets the summary labels to their caption plus a space; the extended
                        // step appends the chosen operator and spare part code.
                        Operator.Visible = false;
                        SpareCode.Visible = false;
                        Operator.Text = Resources.frmConfiguration_lblOperator + " ";
                        SpareCode.Text = Resources.frmConfiguration_lblsparePartCode + " ";

                        pnlQuantityInsertion.Height = pnlQuantityInsertion.FixedHeight;

                        // Input is locked and the wait cursor shown until
                        // Worker_RunWorkerCompleted. The busy check stops a second Enter from
                        // starting the worker twice.
                        Cursor = Cursors.WaitCursor;
                        this.cmbUserCode.Enabled = false;
                        this.updQuantity.Enabled = false;

                        if (!worker.IsBusy)
                            worker.RunWorkerAsync();
                        break;
                    case ProgramState.QUANTITY_INSERTION:
                        {
                            // Starts at the first board of the batch. Clearing BoardIdOverride
                            // drops any board chosen in an earlier batch.
                            itemCounter = 1;
                            BoardIdOverride = null;
                            if (ApplicationSettings.PrintExtendedInformation_Enabled == true)
                            {
                                GotoInsertPrintExtendedInfo();
                            }
                            else
                            {
                                // Scrolls the quantity panel before the instructions appear below
                                // it.
                                pnlQuantityInsertion.DoScroll();
                                GotoInstructionsDisplay();
                            }
                        }
                        break;
                    case ProgramState.PRINT_EXTENDED_INSERTION:
                        {
                            // Enter in the operator box moves focus to the spare part code. Enter
                            // anywhere else saves both values to their recent lists and shows the
                            // instructions.
                            if (cmbOperator.Focused == true)
                            {
                                cmbSparePartCode.Focus();
                            }
                            else
                            {
                                StoreLastValidSpareCode();
                                this.cmbSparePartCode_Bind();
                                StoreLastValidOperatorCode();
                                this.cmbOperator_Bind();

                                pnlQuantityInsertion.DoScroll();

                                this.Operator.Visible = true;
                                this.SpareCode.Visible = true;
                                this.Operator.Text += this.cmbOperator.Text;
                                this.SpareCode.Text += this.cmbSparePartCode.Text;

                                GotoInstructionsDisplay();
                            }
                        }
                        break;
                    // Enter here does the same as clicking OK.
                    case ProgramState.WAITING_TO_START:
                        {
                            StartProgramming();
                        }
                        break;
                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// Any click on the result bar copies the result text to the clipboard.
        /// </summary>
        private void toolStripResult_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            Clipboard.SetText(this.lblExtraInfo.Text);
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.StartProgramming();
        }

        /// <summary>
        /// Typing a code hides the previous result area, then the key goes to the central handler.
        /// </summary>
        private void cmbUserCode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            splitContainer1.Panel2.Visible = false;
            this.OnKeyDown(e);
        }
        private void updQuantity_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            this.OnKeyDown(e);
        }
        private void cmbSparePartCode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            this.OnKeyDown(e);
        }
        private void btnOK_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            this.OnKeyDown(e);
        }

        private void cmbOperator_KeyDown(object sender, KeyEventArgs e)
        {
            this.OnKeyDown(e);
        }

        private void toolStripResult_KeyDown(object sender, KeyEventArgs e)
        {
            this.OnKeyDown(e);
        }

        private void splitContainer1_KeyDown(object sender, KeyEventArgs e)
        {
            this.OnKeyDown(e);
        }

        private void lblExtraInfo_KeyDown(object sender, KeyEventArgs e)
        {
            this.OnKeyDown(e);
        }

        /// <summary>
        /// Offers the history save and switches to OPERATION_IN_PROGRESS. It then locks input,
        /// gives the result area a waiting look and starts the programming worker with the
        /// verify-only flag as its argument. Setup errors, including starting a worker that is
        /// still busy, are shown in a message box.
        /// </summary>
        protected void StartProgramming()
        {
            try
            {
                // History is saved over its own connection before programming and may ask the user
                // a question.
                this.SaveHistoryParameters();
                CMState = ProgramState.OPERATION_IN_PROGRESS;
                this.pnlUserCodeInsertion.Enabled = false;
                this.pnlQuantityInsertion.Enabled = false;
                this.btnOK.Enabled = false;
                // The result area shows a grey strip and a wait image until the run completes.
                this.toolStripResult.Visible = true;
                this.stripExtraInfo.BackColor = Color.FromArgb(104, 104, 104);
                pbExtraInfo.Image = global::SidekickPC.Localization.Resources.wait;
                this.splitContainer1.Panel2.BackColor = Color.FromArgb(104, 104, 104);
                this.btnCopyResult.Visible = false;

                Boolean VerifyOnlyState = this.menuItem_OptionsVerifyOnly.Checked;

                if (VerifyOnlyState == true)
                {
                    this.UpdateProgressDisplay(0, Resources.frmConfiguration_msgVerifying, "");
                    UpdateStatusBar(Resources.frmConfiguration_msgVerifying, 1);
                }
                else
                {
                    this.UpdateProgressDisplay(0, Resources.frmConfiguration_msgProgramming, "");
                    UpdateStatusBar(Resources.frmConfiguration_msgProgramming, 1);
                }

                // The communication speed hook runs just before the worker starts.
                Cursor.Current = Cursors.WaitCursor;
                StoreCommunicationSpeed();
                this.bgwProgramming.RunWorkerAsync((Object)VerifyOnlyState);
            }
            catch (cDiagnostic.SideKickException Ex)
            {
                MessageBox.Show(Ex.SideKickMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception Ex)
            {
                this.NotifyException(Ex);
            }
        }

        /// <summary>
        /// Empty hook; derived classes can store the speed before a run.
        /// </summary>
        protected virtual void StoreCommunicationSpeed()
        {
        }

        /// <summary>
        /// Connects to the board and detects the platform and service data. When both history SAVE
        /// and RESTORE tests exist for that data and the user agrees, it runs the SAVE test and
        /// sets historySaved. Exceptions are swallowed, leaving historySaved false, and the
        /// connection is closed in every case.
        /// </summary>
        protected virtual void SaveHistoryParameters()
        {
            historySaved = false;

            try
            {
                TableProcessorForConfiguration = new DAASConnector();
                TableProcessorForConfiguration.daasTableProc = new Soldenix.Wg.Lpd.Daas.DaasTableProcessor(false, true, false);
                TableProcessorForConfiguration.Connect();
                Program.currentStatus.COMPort = global::SidekickPC.Localization.Resources.StatusBar_COMPort + ApplicationSettings.Communication_SerialPort + " " + global::SidekickPC.Localization.Resources.StatusBar_COMPortAt + " " + ApplicationSettings.Communication_MaximumSpeed.ToString() + " bps";

                PlatformDetector boardplatformdetector = new PlatformDetector(TableProcessorForConfiguration.ConnectionID);
                ArrayList PlatformDataList = boardplatformdetector.getList();
                ServiceDataDetector servicedatadetector = new ServiceDataDetector();
                servicedatadetector.get(PlatformDataList, TableProcessorForConfiguration.ConnectionID);
                this.serviceData = servicedatadetector.ServiceDataFound;

                if ((Program.Test.CheckIfTestExists(this.serviceData, "_SAVE_RESTORE_HISTORY", EventType.SAVE)) &&
                    (Program.Test.CheckIfTestExists(this.serviceData, "_SAVE_RESTORE_HISTORY", EventType.RESTORE)))
                {
                    DialogResult frmHistoryerror = MessageBox.Show(Resources.frmConfiguration_SaveHistory, System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (frmHistoryerror == DialogResult.Yes)
                    {
                        commandTableAdapter.Fill(Program.dtCommand);
                        Program.Test.RunTest(this.serviceData, "_SAVE_RESTORE_HISTORY", EventType.SAVE, EventType.EXECUTE);
                        Program.currentTest = null;
                        historySaved = true;
                    }
                }
            }
            catch (Exception) { }
            finally
            {
                TableProcessorForConfiguration.Disconnect();
            }
        }
        /// <summary>
        /// Shows the diagnostic text for any exception in an error box.
        /// </summary>
        protected virtual void NotifyException(Exception ex)
        {
            string strMessage = Program.Diagnostic.GetErrorMessage("", ex);
            System.Windows.Forms.MessageBox.Show(strMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Programmer status handler. It packs the description and an optional firmware status into
        /// "description|status" for the worker; bgwProgramming_ProgressChanged splits on the bar.
        /// </summary>
        private void PG_ProgrammingStatus(object sender, Sytavio.Bridge.ProgEventArgs e)
        {
            String FwIDProgStatus = "";

            // For example, FirmwareID "X" with Prog 3 gives "FirmwareID = X - Prog = 3". An empty
            // ID or Prog 0 leaves the second part empty.
            if (e.FirmwareID != "" && e.Prog != 0)
            {
                FwIDProgStatus = "FirmwareID = " + e.FirmwareID + " - Prog = " + e.Prog.ToString();
            }

            string msg = e.Description + "|" + FwIDProgStatus;
            myWorker.ReportProgress(e.PercentDone, msg);
        }

        /// <summary>
        /// Answers the programmer's request for extra data by running the supplied SQL against the
        /// local database. It returns a data set named "Result" with one table of the same name.
        /// </summary>
        private void PG_ExtraInformationRequired(object sender, Sytavio.Bridge.ExtraInformationRequiredEventArgs e)
        {
            var ds = new DataSet("Result");
            var conn = new SqlConnection(Sytavio.RENBETIX.Sidekick.SidekickPC.ApplicationSettings.LocalDB_ConnectionString);
            var cmd = new SqlCommand(e.SQLStatement, conn);
            // Command timeout comes from the local database settings.
            cmd.CommandType = CommandType.Text;
            cmd.CommandTimeout = Sytavio.RENBETIX.Sidekick.SidekickPC.ApplicationSettings.LocalDB_ConnectionTimeout;
            var da = new SqlDataAdapter();
            da.SelectCommand = cmd;

            conn.Open();
            da.Fill(ds, my_Result_tbl_name);
            e.Result = ds;

            conn.Close();
        }

        private static readonly string my_Result_tbl_name = "Result";

        /// <summary>
        /// Runs on the programming worker: sets the thread culture, then returns the bool from
        /// DoProgramming as the worker result.
        /// </summary>
        private void bgwProgramming_DoWork(object sender, DoWorkEventArgs e)
        {
            SetCulture();
            BackgroundWorker worker = sender as BackgroundWorker;
            Boolean VerifyOnlyState = (Boolean)e.Argument;
            // The verify-only flag arrives as the boxed bool passed by StartProgramming.
            e.Result = DoProgramming(VerifyOnlyState, worker, e);
        }

        /// <summary>
        /// Applies the diagnostic culture to the worker thread before any messages are built.
        /// </summary>
        protected virtual void SetCulture()
        {
            Program.Diagnostic.SetCulture();
        }

        /// <summary>
        /// Splits the packed status into operation text and extra info, relying on
        /// PG_ProgrammingStatus always including one bar.
        /// </summary>
        private void bgwProgramming_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            String[] msg;
            msg = ((String)e.UserState).Split('|');

            UpdateProgressDisplay(e.ProgressPercentage, msg[0], msg[1]);
        }

        private void bgwProgramming_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundProgrammingCompleted(e);
        }

        /// <summary>
        /// Runs on the UI thread after programming. It picks progress, operation and extra text for
        /// an error, a failed run or a success, then shows and logs them. On success it prints a
        /// label and advances the item counter. It restores history when saved and updates the port
        /// status.
        /// </summary>
        protected virtual void BackgroundProgrammingCompleted(RunWorkerCompletedEventArgs EventArgs)
        {
            int NewProgressBar2Value, PdfValue;
            String NewOperation = "", NewExtraInfo = "";
            bool Error = false;
            Boolean VerifyOnlyState = this.menuItem_OptionsVerifyOnly.Checked;

            // An exception that escaped the worker is shown with its message, prefixed by the
            // mode.
            if (EventArgs.Error != null)
            {
                NewProgressBar2Value = 0;
                NewOperation = "ERROR";
                if (VerifyOnlyState == true)
                {
                    NewExtraInfo = "Verify ERROR" + System.Environment.NewLine + EventArgs.Error.Message;
                }
                else
                {
                    NewExtraInfo = "Programming ERROR" + System.Environment.NewLine + EventArgs.Error.Message;
                }
                Error = true;
                historySaved = false;
                PlaySound(global::SidekickPC.Localization.Resources.SoundAlert);
            }
            else if (!(bool)EventArgs.Result)
            {
                // A false result is a handled failure. When board detection picked an override
                // board, the text asks for a retry with that board; otherwise ProgrammingError is
                // shown.
                NewProgressBar2Value = 0;
                if (BoardIdOverride != null)
                {
                    IMacsAddressInterpreter macsaddressinterpreter = SidekickFactory.Instance.GetService<IMacsAddressInterpreter>();
                    var nd = Boards.RetrieveId(macsaddressinterpreter.Decode(BoardIdOverride.Value), ProductLine.FoodPreparation);
                    NewExtraInfo =
                        string.Format(Resources.Global_RetryBoardProgramming,
                            nd.Value.ToString());
                }
                else
                {
                    NewOperation = "ERROR";
                    if (VerifyOnlyState == true)
                    {
                        NewExtraInfo = "Verify ERROR" + System.Environment.NewLine + ProgrammingError;
                    }
                    else
                    {
                        NewExtraInfo = "Programming ERROR" + System.Environment.NewLine + ProgrammingError;
                    }
                }
                // Every false result counts as an error, so the operation text is "ERROR" even in
                // the override case.
                NewOperation = "ERROR";
                Error = true;
                historySaved = false;
                PlaySound(global::SidekickPC.Localization.Resources.SoundAlert);
            }
            else
            {
                // Success shows full progress and the programmer's timing figures, plus its
                // additional information when there is any.
                NewProgressBar2Value = 100;
                NewOperation = "OK";
                if (VerifyOnlyState == true)
                {
                    NewExtraInfo = "Verify OK" + System.Environment.NewLine;
                }
                else
                {
                    NewExtraInfo = "Programming OK" + System.Environment.NewLine;
                }
                NewExtraInfo += "Total Time: " + PG.TotalTime + " ms. " + System.Environment.NewLine +
                                "Total Micro Time: " + PG.MicroprogrammingTime + " ms. " + System.Environment.NewLine +
                                "Micro Write Time: " + PG.MicroWriteTime + " ms. " + System.Environment.NewLine +
                                "Total Verify Time: " + PG.TotalVerifyTime + " ms. " + System.Environment.NewLine +
                                "Additional Verify Time: " + PG.AdditionalVerifyTime + " ms.";
                if (PG.AdditionalInformation.Length > 0)
                {
                    NewExtraInfo += System.Environment.NewLine + PG.AdditionalInformation;
                }
            }

            // Set directly rather than through UpdateProgressDisplay, so the percent label keeps
            // its last reported value.
            this.newProgressBar1.Value = NewProgressBar2Value;
            lblOperation.Text = NewOperation;
            this.lblExtraInfo.Text = NewExtraInfo;

            // The colours and icon of the result area depend only on the error flag.
            ChangeExtraInfoBackgroundColor(Error);

            if (!Error)
            {
                PlaySound(global::SidekickPC.Localization.Resources.SoundConnect);
            }
            // Logging comes before printing because it loads dtBillOfMaterial from the selected
            // record, which PrintServiceKitLabel reads.
            LogProgrammingResult(NewOperation, NewExtraInfo, Error);

            // Re-enables the quantity panel and OK for the next run or a retry.
            this.pnlQuantityInsertion.Enabled = true;
            this.btnOK.Enabled = true;
            Cursor.Current = Cursors.Default;

            // Only a success moves to the next item. With quantity 2, the counter goes from 1 to 2
            // and the second board is awaited; then it goes to 3, which exceeds 2, and the form
            // returns to code entry. A failure keeps the same item.
            if (!Error)
            {
                PrintServiceKitLabel(dtBillOfMaterial);
                if (++this.itemCounter > updQuantity.Value)
                {
                    this.GotoUserCodeInsertion();
                }
                else
                {
                    this.GotoInstructionsDisplay();
                }
            }
            else
            {
                this.GotoInstructionsDisplay();
            }

            // After a saved history, the RESTORE test runs over the stored connection and any
            // error is shown; the connection is closed in every case.
            if (historySaved)
            {
                try
                {
                    if (Program.Test.CheckIfTestExists(this.serviceData, "_SAVE_RESTORE_HISTORY", EventType.RESTORE))
                    {
                        TableProcessorForConfiguration.Connect();
                        Program.currentStatus.COMPort = global::SidekickPC.Localization.Resources.StatusBar_COMPort + ApplicationSettings.Communication_SerialPort + " " + global::SidekickPC.Localization.Resources.StatusBar_COMPortAt + " " + ApplicationSettings.Communication_MaximumSpeed + " bps";
                        Program.Test.RunTest(this.serviceData, "_SAVE_RESTORE_HISTORY", EventType.RESTORE, EventType.CLEAR);
                        Program.currentTest = null;
                    }
                }
                catch (cDiagnostic.SideKickException Ex)
                {
                    MessageBox.Show(Ex.SideKickMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception Ex)
                {
                    string strMessage = Program.Diagnostic.GetErrorMessage("", Ex);
                    System.Windows.Forms.MessageBox.Show(strMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    TableProcessorForConfiguration.Disconnect();
                }
            }

            // The port status is updated only when a programmer exists.
            if (this.PG != null)
            {
                this.StorePortAndConnectionStatus();
            }
        }

        /// <summary>
        /// Plays synchronously, so this handler waits until the sound ends.
        /// </summary>
        protected virtual void PlaySound(UnmanagedMemoryStream sound)
        {
            SoundPlayer simpleSound = new SoundPlayer(sound);
            simpleSound.PlaySync();
        }

        /// <summary>
        /// Shows the port with the programmer's speed and marks the connection as disconnected.
        /// </summary>
        protected virtual void StorePortAndConnectionStatus()
        {
            Program.currentStatus.COMPort = global::SidekickPC.Localization.Resources.StatusBar_COMPort + ApplicationSettings.Communication_SerialPort + " " + global::SidekickPC.Localization.Resources.StatusBar_COMPortAt + " " + this.PG.MaximumCommunicationSpeed + " bps";
            Program.currentStatus.Connection = StatusTypes.Disconnected;
        }

        /// <summary>
        /// Creates the programmer and runs programming or verification, returning true on success
        /// and false after storing error text. Board selection errors may open board detection, and
        /// the no-compatible-firmware error may trigger a retry with all records.
        /// </summary>
        private Boolean DoProgramming(Boolean bVerifyOnly, BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                myWorker = new BackgroundWorker();
                myWorker.WorkerReportsProgress = true;
                // The worker passed in is the one PG_ProgrammingStatus uses for progress reports.
                myWorker = worker;

                PG = InstantiateProgrammer();

                DoProgramOrVerify(bVerifyOnly, boardCodeToUse);
                return true;
            }
            catch (BridgeException bEx)
            {
                // On a board selection error, when the platform allows forced programming, the
                // operator picks from the boards at unitToScan. The choice goes into
                // BoardIdOverride and is applied on the next run.
                if (bEx.BoardSelection)
                {
                    StoreGenericError(bEx);
                    Trace.Assert(BoardDetectionView != null);
                    Trace.Assert(BoardDetectionViewModel != null);
                    if (BoardDetectionViewModel.CanForceProgramming(GetPlatform()))
                    {
                        var boards = new List<BoardId>();
                        // Lists every board whose address unit equals unitToScan.
                        foreach (var value in Boards.Info.Where(x => x.Value.Address.Unit == unitToScan))
                        {
                            boards.Add(value.Key);
                        }
                        BoardDetectionViewModel.BoardToConsider = boards;
                        BoardDetectionView.Visualize();
                        BoardIdOverride = BoardDetectionViewModel.Result;
                    }
                    return false;
                }
                else if (NeedToRetryWithAllBoardCodes(bEx))
                {
                    try
                    {
                        // Retries once with an empty board code, so the programmer may use any
                        // record in the data set.
                        DoProgramOrVerify(bVerifyOnly, string.Empty);
                        return true;
                    }
                    catch (BridgeException bEx2)
                    {
                        StoreProgrammingError(bEx2);
                        return false;
                    }
                    catch (Exception Ex2)
                    {
                        StoreGenericError(Ex2);
                        return false;
                    }
                }
                else
                {
                    StoreProgrammingError(bEx);
                    return false;
                }
            }
            catch (Exception ex)
            {
                StoreGenericError(ex);
                return false;
            }
        }

        /// <summary>
        /// Message, a blank line, then the source in brackets.
        /// </summary>
        protected virtual void StoreGenericError(Exception exception)
        {
            ProgrammingError = new StringBuilder();
            ProgrammingError.Append(exception.Message);
            ProgrammingError.Append(System.Environment.NewLine);
            ProgrammingError.Append(System.Environment.NewLine);
            ProgrammingError.Append("[" + exception.Source + "]");
        }

        /// <summary>
        /// Like StoreGenericError, but adds a "PNC/ELC=" line when the exception carries an
        /// assigned record.
        /// </summary>
        protected virtual void StoreProgrammingError(BridgeException exception)
        {
            ProgrammingError = new StringBuilder();
            if (exception.RecordAssigned == true)
            {
                ProgrammingError.Append(exception.Message);
                ProgrammingError.Append(System.Environment.NewLine);
                ProgrammingError.Append("PNC/ELC= " + exception.Pnc + "/" + exception.Elc);
                ProgrammingError.Append(System.Environment.NewLine);
                ProgrammingError.Append(System.Environment.NewLine);
                ProgrammingError.Append("[" + exception.Source + "]");
            }
            else
            {
                ProgrammingError.Append(exception.Message);
                ProgrammingError.Append(System.Environment.NewLine);
                ProgrammingError.Append(System.Environment.NewLine);
                ProgrammingError.Append("[" + exception.Source + "]");
            }
        }

        /// <summary>
        /// True only when a board code was used, the message equals the exact no-compatible text,
        /// and the user answers Yes. Short-circuiting means the question is asked only when the
        /// first two conditions hold.
        /// </summary>
        protected virtual bool NeedToRetryWithAllBoardCodes(BridgeException BEx)
        {
            return (boardCodeToUse.Length > 0 && BEx.Message == "Cannot find a compatible firmware or board in the input dataset." &&
                       MessageBox.Show(global::SidekickPC.Localization.Resources.frmConfiguration_msgAskForUsingAllRecords, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
        }

        /// <summary>
        /// Creates a programmer on the configured serial port, wires its status and extra-data
        /// events, and copies the programming settings.
        /// </summary>
        protected virtual IProgrammer InstantiateProgrammer()
        {
            var pg = new Programmer(ApplicationSettings.Communication_SerialPort);

            pg.ProgrammingStatus += this.PG_ProgrammingStatus;
            pg.ExtraInformationRequired += this.PG_ExtraInformationRequired;

            pg.WriteFlash = ApplicationSettings.Programming_WriteFlash;
            pg.AlwaysReplaceFirmware = ApplicationSettings.Programming_AlwaysReplaceFirmware;
            pg.SkipVerifyAfterProgramming = ApplicationSettings.Programming_SkipVerify;
            pg.CheckHardwareCompatibility = true;
            // Serial number from the clock as the digits of year mod 40, month, day, hour and
            // minute. For example, year remainder 5, month 3, day 14 and 9:07 give 5×100000000 +
            // 3×1000000 + 14×10000 + 9×100 + 7 = 503140907.
            pg.SerialNumber = DateTime.Now.Year % 40 * 100000000 + DateTime.Now.Month * 1000000 + DateTime.Now.Day * 10000 + DateTime.Now.Hour * 100 + DateTime.Now.Minute;
            pg.StoreIDData = ApplicationSettings.Programming_StoreIDData;


            // Speed is capped only when limiting is enabled; otherwise the programmer keeps its
            // own value.
            if (ApplicationSettings.Communication_LimitSpeed == true)
            {
                pg.MaximumCommunicationSpeed = ApplicationSettings.Communication_MaximumSpeed;
            }
            pg.EnablePortManagement = true;
            return pg;
        }

        /// <summary>
        /// Hands a pending override board to the programmer once and clears it. It then verifies
        /// with coverage 100, or programs with the configured coverage, or with 0 when verification
        /// is off.
        /// </summary>
        private void DoProgramOrVerify(bool bVerifyOnly, string boardCodeReallyToUse)
        {
            if (BoardIdOverride != null)
            {
                PG.BoardIdOverride = BoardIdOverride;
                BoardIdOverride = null;
            }
            if (bVerifyOnly)
            {
                // Verify-only mode checks with coverage 100.
                PG.VerifyProgramming(_bridgeDataSet, boardCodeReallyToUse, 100);
            }
            else
            {
                if (VerifyEnabled())
                {
                    PG.DoProgramming(_bridgeDataSet, boardCodeReallyToUse, ApplicationSettings.Verify_Coverage);
                }
                else
                {
                    PG.DoProgramming(_bridgeDataSet, boardCodeReallyToUse, 0);
                }
            }
        }

        /// <summary>
        /// Hook returning the verify-enabled setting.
        /// </summary>
        protected virtual bool VerifyEnabled()
        {
            return ApplicationSettings.Verify_Enabled;
        }
        /// <summary>
        /// Updates the bar, percent, operation and extra text. When a programmer exists, it also
        /// marks the port as connected at the programmer's speed.
        /// </summary>
        private void UpdateProgressDisplay(int percentDone, String sOperation, String sExtraInfo)
        {
            this.newProgressBar1.Value = percentDone;
            this.lblPercentDone.Text = percentDone.ToString() + " %";
            this.lblOperation.Text = sOperation;
            this.lblExtraInfo.Text = sExtraInfo;

            if (this.PG != null)
            {
                Program.currentStatus.COMPort = global::SidekickPC.Localization.Resources.StatusBar_COMPort + ApplicationSettings.Communication_SerialPort + " " + global::SidekickPC.Localization.Resources.StatusBar_COMPortAt + " " + this.PG.MaximumCommunicationSpeed + " bps";
                Program.currentStatus.Connection = StatusTypes.Connected;
            }
        }

        /// <summary>
        /// Error and success set different panel colours, strip colours and icons; both show the
        /// copy button.
        /// </summary>
        protected virtual void ChangeExtraInfoBackgroundColor(Boolean bError)
        {
            if (bError == true)
            {
                splitContainer1.Panel2.BackColor = Color.FromArgb(183, 39, 73);
                stripExtraInfo.BackColor = Color.FromArgb(152, 32, 61);
                splitContainer1.Panel2.ForeColor = Color.White;
                pbExtraInfo.Image = global::SidekickPC.Localization.Resources.sad;
                this.btnCopyResult.Visible = true;


            }
            else
            {
                splitContainer1.Panel2.BackColor = Color.FromArgb(103, 141, 108);
                splitContainer1.Panel2.ForeColor = Color.White;
                stripExtraInfo.BackColor = Color.FromArgb(32, 115, 89);
                pbExtraInfo.Image = global::SidekickPC.Localization.Resources.smiley;
                this.btnCopyResult.Visible = true;

            }
        }

        /// <summary>
        /// Prints the configured number of labels unless verify-only is on or labels are disabled.
        /// The first bill-of-material row is read before that check, so the table needs a row even
        /// when nothing is printed.
        /// </summary>
        protected virtual void PrintServiceKitLabel(DataTable dtBillOfMaterial)
        {
            Boolean VerifyOnlyState = this.menuItem_OptionsVerifyOnly.Checked;
            var dr = dtBillOfMaterial.Rows[0];

            if ((VerifyOnlyState != true) && (ApplicationSettings.Label_Enabled == true))
            {
                // The label printer is created with this window's handle and the extended-info
                // flag.
                cCMateLabel Label = new cCMateLabel(this.Handle, ApplicationSettings.PrintExtendedInformation_Enabled);
                String TempString, TempString1, TempString2;

                // Extended info puts the time, operator and version on the label together with the
                // spare part code. Otherwise the label gets the serial number, product name and
                // version, with no spare part code.
                if (ApplicationSettings.PrintExtendedInformation_Enabled == true)
                {
                    TempString = DateTime.Now.ToString() + " - " + this.cmbOperator.Text +
                                " - " + Assembly.GetExecutingAssembly().GetName().Version.Major +
                                "." + Assembly.GetExecutingAssembly().GetName().Version.Minor +
                                "." + Assembly.GetExecutingAssembly().GetName().Version.Build +
                                "." + Assembly.GetExecutingAssembly().GetName().Version.Revision;

                    TempString1 = this.cmbSparePartCode.Text;
                }
                else
                {
                    TempString = "ID = " + PG.SerialNumber + " created with " + Application.ProductName + " " +
                        Assembly.GetExecutingAssembly().GetName().Version.Major +
                        "." + Assembly.GetExecutingAssembly().GetName().Version.Minor +
                        "." + Assembly.GetExecutingAssembly().GetName().Version.Build +
                        "." + Assembly.GetExecutingAssembly().GetName().Version.Revision;
                    TempString1 = "";
                }
                // Line of ELC, program number, PNC and board parameter codes with their revisions,
                // and firmware code and revision, joined by "-" and ".".
                TempString2 = PG.SelectedRecord.ELC + "-" + PG.SelectedRecord.Prog + "-" + dr["PncParCode"]
                            + "." + dr["PncParRev"] + "-" + dr["BmParCode"] + "." +
                     dr["BmParRev"] + "-" + PG.SelectedRecord.FirmwareCode + "." + PG.SelectedRecord.FirmwareRev;

                // Prints Label_Labels copies; none when that setting is zero.
                for (int i = 0; i < ApplicationSettings.Label_Labels; i++)
                {
                    Label.PrintOneLabel(ApplicationSettings.Label_LayoutFile, DesignerMetrics.Millimeter_1_10,
                                        ServiceKit, TempString2, TempString, TempString1, true);
                }
            }
        }

        /// <summary>
        /// Loads the bill of material for the selected record. Then, unless verify-only is on or
        /// logging is off, it writes one programming log row with settings, brand and model, and
        /// either board details on success or blanks on error.
        /// </summary>
        protected virtual void LogProgrammingResult(String Operation, String ExtraInfo, bool bError)
        {
            rec = PG.SelectedRecord;
            if (rec != null)
            {
                dtBillOfMaterial = db.GetBoardDefinition(rec.PNC, rec.ELC, rec.Prog, rec.FirmwareCode, rec.FirmwareRev);
            }
            bool VerifyOnlyState = this.menuItem_OptionsVerifyOnly.Checked;
            if ((VerifyOnlyState != true) && (ApplicationSettings.Program_EnableActivityLog))
            {
                try
                {
                    // Takes an empty log data set, adds one row and writes it back through the
                    // database helper.
                    var dscommand = db.GetEmptyProgrammingLog();
                    var dt = dscommand.Tables[0];
                    var drCmd = dt.NewRow();

                    drCmd["ApplicationName"] = "Sidekick";
                    drCmd["ApplicationVersion"] = Assembly.GetExecutingAssembly().GetName().Version;
                    drCmd["UserName"] = ApplicationSettings.UserName;
                    drCmd["EventDate"] = DateTime.Now;
                    // Any operation text other than "ERROR" is logged as SUCCESS.
                    drCmd["EventType"] = Operation == "ERROR" ? "ERROR" : "SUCCESS";
                    drCmd["LogCode"] = szSearchKey;

                    drCmd["Description"] = Application.ProductName + " " + Application.ProductVersion + " " + System.Environment.NewLine + ExtraInfo;

                    drCmd["WriteFlash"] = ApplicationSettings.Programming_WriteFlash;
                    drCmd["AlwaysReplaceFirmware"] = ApplicationSettings.Programming_AlwaysReplaceFirmware;
                    drCmd["SkipVerifyAfterProgramming"] = ApplicationSettings.Programming_SkipVerify;
                    drCmd["StoreIDData"] = ApplicationSettings.Programming_StoreIDData;
                    drCmd["Brand"] = Brand;
                    drCmd["Model"] = Model;

                    if (bError == false)
                    {
                        // Success details are written only when there is a selected record and a
                        // bill-of-material row; otherwise those columns keep their defaults.
                        if (rec != null && dtBillOfMaterial.Rows.Count > 0)
                        {
                            var row = dtBillOfMaterial.Rows[0];
                            // Inputs starting with "982" log "-" and program 0 instead of PNC/ELC.
                            if (szSearchKey.StartsWith("982"))
                            {
                                drCmd["PNCELC"] = "-";
                                drCmd["Prog"] = 0;
                            }
                            else
                            {
                                drCmd["PNCELC"] = rec.PNC + rec.ELC;
                                drCmd["Prog"] = rec.Prog;
                            }
                            drCmd["ServiceKit"] = this.ServiceKit;
                            drCmd["NakedBoardCode"] = row["SpareCode"].ToString();
                            drCmd["NakedBoardTDS"] = row["SpareCodeTDS"].ToString();
                            drCmd["NakedBoardFirmware"] = PG.InitialFirmwareID != null ? PG.InitialFirmwareID : string.Empty;
                            drCmd["MCF"] = row["PncParCode"].ToString() + row["PncParRev"].ToString();
                            drCmd["CCF"] = row["BmParCode"].ToString() + row["BmParRev"].ToString();
                            drCmd["ConfiguredBoardFirmware"] = row["Firmware"].ToString();
                            // The serial number flag is 1 only when ID data was written, and the
                            // serial is logged only then.
                            drCmd["SerialNumber"] = PG.IDDataProgrammed ? 1 : 0;
                            if (PG.IDDataProgrammed == true)
                            {
                                drCmd["ConfiguredBoardSN"] = PG.SerialNumber.ToString();
                            }
                            else
                            {
                                drCmd["ConfiguredBoardSN"] = "";
                            }
                            drCmd["AlgorithmName"] = PG.AlgorithmName;
                            drCmd["CommSpeed"] = PG.MaximumCommunicationSpeed;
                        }
                    }
                    else
                    {
                        // Error rows take PNC/ELC from the lookup fields rather than from the
                        // programmer's record.
                        drCmd["PNCELC"] = szSearchKey.StartsWith("982") ? "-" : this.PNC + this.ELC;
                        drCmd["Prog"] = 0;
                        drCmd["ServiceKit"] = this.ServiceKit;
                        drCmd["NakedBoardCode"] = "";
                        drCmd["NakedBoardTDS"] = "";
                        drCmd["NakedBoardFirmware"] = "";
                        drCmd["MCF"] = "";
                        drCmd["CCF"] = "";
                        drCmd["ConfiguredBoardFirmware"] = "";
                        drCmd["ConfiguredBoardSN"] = "";
                        drCmd["AlgorithmName"] = "";
                        drCmd["CommSpeed"] = 0;
                        drCmd["SerialNumber"] = 0;
                    }
                    dt.Rows.Add(drCmd);
                    db.UpdateProgrammingLog(dscommand);
                }

                catch (Exception ex)
                {
                    // A failed log write is shown but does not change the run result.
                    string strMessage = Program.Diagnostic.GetErrorMessage("", ex);
                    System.Windows.Forms.MessageBox.Show(strMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        #endregion

        /// <summary>
        /// Fills the code box from the recent codes and selects the last used index, which
        /// StoreLastValidUserCode keeps within the list.
        /// </summary>
        private void cmbUserCode_Bind()
        {
            cmbUserCode.Items.Clear();
            if (ApplicationSettings.Program_LastUserCodes != null)
            {
                foreach (String SingleUserCode in ApplicationSettings.Program_LastUserCodes)
                {
                    cmbUserCode.Items.Add(SingleUserCode);
                }
            }
            if (cmbUserCode.Items.Count > 0) cmbUserCode.SelectedIndex = ApplicationSettings.Program_LastSelectedUserCode;
        }

        private void cmbSparePartCode_Bind()
        {
            cmbSparePartCode.Items.Clear();
            if (ApplicationSettings.Program_LastSparePartCode != null)
            {
                foreach (String SingleSpareCode in ApplicationSettings.Program_LastSparePartCode)
                {
                    cmbSparePartCode.Items.Add(SingleSpareCode);
                }
            }
            if (cmbSparePartCode.Items.Count > 0) cmbSparePartCode.SelectedIndex = ApplicationSettings.Program_LastSelectedSparePartCode;
        }

        private void cmbOperator_Bind()
        {
            cmbOperator.Items.Clear();
            if (ApplicationSettings.Program_LastOperator != null)
            {
                foreach (String SingleUserCode in ApplicationSettings.Program_LastOperator)
                {
                    cmbOperator.Items.Add(SingleUserCode);
                }
            }
            if (cmbOperator.Items.Count > 0) cmbOperator.SelectedIndex = ApplicationSettings.Program_LastSelectedOperator;
        }

        /// <summary>
        /// Enables or disables the option menus together and syncs the extended-info check with the
        /// setting.
        /// </summary>
        private void UpdatePulldownMenus(bool bEnable)
        {
            this.menuItem_OptionsBarcode.Enabled = bEnable;
            this.menuItem_OptionsVerify.Enabled = bEnable;
            this.menuItem_OptionsVerifyOnly.Enabled = bEnable;
            this.menuItem_OptionsProgrammingLog.Enabled = bEnable;
            this.menuItem_PrintExtendedInformation.Enabled = bEnable;
            this.menuItem_PrintExtendedInformation.Checked = ApplicationSettings.PrintExtendedInformation_Enabled;
        }

        /// <summary>
        /// Index 0, 1 or 2 selects one of the three status strip labels.
        /// </summary>
        private void UpdateStatusBar(string panelText, int panelIndex)
        {
            statusStripMain.Items[panelIndex].Text = panelText;
        }

        /// <summary>
        /// Same panel 2 logic as in SetFormLanguage and GotoUserCodeInsertion.
        /// </summary>
        private void DisplayOperationMode()
        {
            if (this.menuItem_OptionsVerifyOnly.Checked == true)
            {
                UpdateStatusBar(Resources.frmConfiguration_msgVerifyOnly, 2);
            }
            else
            {
                UpdateStatusBar(ApplicationSettings.Verify_Enabled);
            }
        }

        /// <summary>
        /// Finds the service kit for a PNC/ELC. Several kits open a selection dialog, one kit is
        /// taken directly, and none gives an empty string. A cancelled dialog gives null, which
        /// makes DatabaseLookupSuccess return false without a message.
        /// </summary>
        private string RetrieveServiceKitCodeToUse(string pnc, string elc)
        {
            DataTable SKCTable;
            DataRowView selectedView = null;
            String driveSearchKey = null;

            SKCTable = db.GetDistinctServiceKit(pnc, elc);

            if (SKCTable.Rows.Count > 1)
            {
                selectedView = SelectServiceKit(SKCTable);
            }
            else if (SKCTable.Rows.Count == 1)
            {
                selectedView = SKCTable.DefaultView[0];
            }
            else if (SKCTable.Rows.Count == 0)
            {
                driveSearchKey = string.Empty;
                selectedView = null;
            }
            if (selectedView != null)
                driveSearchKey = selectedView["Servicekit"].ToString();

            return driveSearchKey;
        }

        /// <summary>
        /// Shows the selection dialog owned by this form and returns the chosen row, or null when
        /// it is not confirmed.
        /// </summary>
        private DataRowView SelectServiceKit(DataTable dSKCTable)
        {
            DataRowView selectedView = null;

            frmSelectionData formSelectionData = new frmSelectionData(Resources.frmBoardSelection_Title);
            formSelectionData.dTable = dSKCTable;
            formSelectionData.Owner = this;
            DialogResult boardSelectionResult = formSelectionData.ShowDialog();
            if (boardSelectionResult == DialogResult.OK)
            {
                selectedView = formSelectionData.SelectedView;
                formSelectionData.Dispose();
            }
            return selectedView;
        }

        /// <summary>
        /// Accepts input containing a standalone run of 10, 11, 13 or 15 letters or digits. Dots
        /// count as word boundaries, so one dot-separated part of such a length is enough. Shows an
        /// error otherwise.
        /// </summary>
        private bool IsInsertedCodeValid(string szSearchKey)
        {
            bool res = Regex.IsMatch(szSearchKey, @"\b([a-zA-Z0-9]{15}|[a-zA-Z0-9]{11}|[a-zA-Z0-9]{10}|[a-zA-Z0-9]{13})\b");
            if (!res)
                MessageBox.Show(global::SidekickPC.Localization.Resources.frmConfiguration_MainBadUserCode, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return res;
        }
        /// <summary>
        /// Looks up the bridge data set for the entered code and stores ServiceKit, PNC, ELC and
        /// BoardName. It returns true only when a non-empty data set was found and decrypted.
        /// Errors are shown here, so callers just stop on false.
        /// </summary>
        private bool DatabaseLookupSuccess(string codeInserted)
        {
            bool bDataSet = false;
            ServiceKit = string.Empty;
            PNC = string.Empty;
            ELC = string.Empty;
            BoardName = string.Empty;

            // Removes everything but letters, digits and dots; for example, "123 4567-89 01"
            // becomes "12345678901".
            szSearchKey = Regex.Replace(codeInserted, @"[^.a-zA-Z0-9]", string.Empty);

            if (IsInsertedCodeValid(szSearchKey))
            {
                Cursor = Cursors.WaitCursor;
                try
                {
                    // An 11-character input is read as PNC plus ELC: "12345678901" gives PNC
                    // "123456789" and ELC "01". The search key then becomes the chosen service
                    // kit.
                    if (szSearchKey.Length == 11)
                    {
                        this.PNC = szSearchKey.Substring(0, 9);
                        this.ELC = szSearchKey.Substring(9, 2);
                        szSearchKey = RetrieveServiceKitCodeToUse(PNC, ELC);
                    }
                    if (szSearchKey != null)
                    {
                        // The parser's result type selects the source. 973 codes supply PNC and
                        // ELC and load by service kit. 982 codes need a known board name and load
                        // by their ANC. Anything else loads by the current ServiceKit value.
                        var sEncoder = new ServiceKitParser();
                        var res = sEncoder.ParseFromString(szSearchKey);
                        if (res != null && res.GetType() == typeof(ServiceKit973Code))
                        {
                            var tmp = res as ServiceKit973Code;
                            ServiceKit = tmp.ToString();
                            PNC = tmp.Pnc;
                            ELC = tmp.Elc;
                        }
                        if (res != null && res.GetType() == typeof(ServiceKit982Code))
                        {
                            var tmp = res as ServiceKit982Code;
                            ServiceKit = tmp.ToString();
                            if (string.IsNullOrEmpty(db.GetBoardNameFormSkc(ServiceKit)))
                            {
                                MessageBox.Show(Resources.frmMain_MainEmptyDataSet, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return bDataSet;
                            }
                            _bridgeDataSet = db.GetBridgeDataSetFromDrawingCode(tmp.Anc);
                        }
                        else
                        {
                            _bridgeDataSet = db.GetBridgeDataSetFromSkc(ServiceKit);
                        }

                        this.BoardName = db.GetBoardNameFormSkc(ServiceKit);

                        // Boards on the not-supported list stop here with a message.
                        if (ApplicationSettings.Programming_NotSupportedBoard.Contains(BoardName))
                        {
                            MessageBox.Show(string.Format(Resources.frmConfiguration_msgBoardNotSupported, BoardName), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return bDataSet;
                        }

                        // Decryption runs only on a data set with rows, and only then is success
                        // reported.
                        if ((_bridgeDataSet != null) && (_bridgeDataSet.Tables["BridgeDataTable"].Rows.Count > 0))
                        {
                            DecryptData();
                            bDataSet = true;
                        }
                        else
                        {
                            MessageBox.Show(Resources.frmConfiguration_MainEmptyDataSet, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                catch (SqlException sqlEx)
                {
                    // An SQL error carrying exactly this message is shown as an empty data set.
                    if (sqlEx.Message == "frmMain_ServiceKitNotFound")
                    {
                        MessageBox.Show(Resources.frmMain_MainEmptyDataSet, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        string strMessage = Program.Diagnostic.GetErrorMessage("", sqlEx);
                        System.Windows.Forms.MessageBox.Show(strMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception ex)
                {
                    string strMessage = Program.Diagnostic.GetErrorMessage("", ex);
                    System.Windows.Forms.MessageBox.Show(strMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // The wait cursor is reset on every path, including the early returns.
                    Cursor = Cursors.Default;
                }
            }
            return bDataSet;
        }

        /// <summary>
        /// When the local database is encrypted, decrypts five text columns in every row of the
        /// first table. AcceptChanges then ensures the rows are not left marked as modified.
        /// </summary>
        private void DecryptData()
        {
            if (ApplicationSettings.LocalDatabaseEncrypted == true)
            {
                var dataTable = _bridgeDataSet.Tables[0];
                var crypto = new SymmCrypto(SymmCrypto.SymmProvEnum.Scramble);
                foreach (var row in dataTable.Rows)
                {
                    var dataRow = (DataRow)row;
                    dataRow.BeginEdit();
                    dataRow["Firmware"] = crypto.DecryptString(dataRow["Firmware"].ToString());
                    dataRow["Sdf"] = crypto.DecryptString(dataRow["Sdf"].ToString());
                    dataRow["ExtraInfo"] = crypto.DecryptString(dataRow["ExtraInfo"].ToString());
                    dataRow["PncParData"] = crypto.DecryptString(dataRow["PncParData"].ToString());
                    dataRow["BmParData"] = crypto.DecryptString(dataRow["BmParData"].ToString());
                    dataRow.EndEdit();
                }
                dataTable.AcceptChanges();
            }
        }
        /// <summary>
        /// Recent-list update: a new value goes to the front and is selected, dropping the last
        /// entry when the list already holds MAX_CODES_TO_STORE. An existing value only has its
        /// position selected; a value at index 2 sets the selection to 2 and leaves the order
        /// alone.
        /// </summary>
        private void StoreLastValidOperatorCode()
        {
            string tmpValue = this.cmbOperator.Text;
            ArrayList LastUserCodes = ApplicationSettings.Program_LastOperator;
            int Position = LastUserCodes.IndexOf(tmpValue);

            if (Position < 0)
            {
                if (LastUserCodes.Count == MAX_CODES_TO_STORE)
                {
                    LastUserCodes.RemoveAt(LastUserCodes.Count - 1);
                }
                LastUserCodes.Insert(0, tmpValue);
                ApplicationSettings.Program_LastOperator = LastUserCodes;
                ApplicationSettings.Program_LastSelectedOperator = 0;
            }
            else
            {
                ApplicationSettings.Program_LastSelectedOperator = Position;
            }
        }

        /// <summary>
        /// Same recent-list update, applied to spare part codes.
        /// </summary>
        private void StoreLastValidSpareCode()
        {
            string tmpValue = this.cmbSparePartCode.Text;
            ArrayList LastUserCodes = ApplicationSettings.Program_LastSparePartCode;
            int Position = LastUserCodes.IndexOf(tmpValue);

            if (Position < 0)
            {
                if (LastUserCodes.Count == MAX_CODES_TO_STORE)
                {
                    LastUserCodes.RemoveAt(LastUserCodes.Count - 1);
                }
                LastUserCodes.Insert(0, tmpValue);
                ApplicationSettings.Program_LastSparePartCode = LastUserCodes;
                ApplicationSettings.Program_LastSelectedSparePartCode = 0;
            }
            else
            {
                ApplicationSettings.Program_LastSelectedSparePartCode = Position;
            }
        }

        /// <summary>
        /// Same recent-list update, applied to user codes using the text passed in.
        /// </summary>
        private void StoreLastValidUserCode(string sUserCode)
        {
            ArrayList LastUserCodes = ApplicationSettings.Program_LastUserCodes;
            int Position = LastUserCodes.IndexOf(sUserCode);

            if (Position < 0)
            {
                if (LastUserCodes.Count == MAX_CODES_TO_STORE)
                {
                    LastUserCodes.RemoveAt(LastUserCodes.Count - 1);
                }
                LastUserCodes.Insert(0, sUserCode);
                ApplicationSettings.Program_LastUserCodes = LastUserCodes;
                ApplicationSettings.Program_LastSelectedUserCode = 0;
            }
            else
            {
                ApplicationSettings.Program_LastSelectedUserCode = Position;
            }
        }


        /// <summary>
        /// Set by InitializeServices. It decides whether forced programming is offered for a
        /// platform and holds the board the operator picked.
        /// </summary>
        public IBoardDetectionViewModel BoardDetectionViewModel { get; set; }

        /// <summary>
        /// Shown by DoProgramming after a board selection error so the operator can pick a board.
        /// </summary>
        public IBoardDetectionView BoardDetectionView { get; set; }

        /// <summary>
        /// Board chosen after a board selection error. DoProgramOrVerify hands it to the programmer
        /// once and then clears it.
        /// </summary>
        public byte? BoardIdOverride { get; set; }
    }
}
