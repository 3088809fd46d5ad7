/*
 * Lets the user edit and test the connection settings held in ApplicationSettings, then runs a
 * local database update on a background worker and shows its progress. On load, the settings are
 * copied into the controls and bgwSQLConnectionChecker checks the local SQL connection; only when
 * that check finishes is the database section enabled. A Start click validates and saves the
 * settings, runs AutoUpdateWorker.CheckForUpdates, and then StartUpdate packs the chosen options
 * into a ListDictionary for bgwUpdate. DoWork runs DbUpdater.Invoke with ReportProgress as its
 * callback, and the messages travel through ProgressChanged into DisplayProgress, while a
 * one-second timer fills the elapsed-time label. AutoUpdateProcess, UpdateError, stateTimer and
 * the timing fields are shared between these steps. Closing cancels any running work, waits for
 * the workers to finish, and saves or discards edits according to the button that set
 * DialogResult.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using System.Data.SqlClient;
using Sytavio.RENBETIX.Daas;
using Sytavio.RENBETIX.Sidekick.SidekickPC.CommandAssembly.Plugin;
using Sytavio.ClientDbUpdater;
using ICSharpCode.SharpZipLib.Zip;
using RENDANOR.FUMS.Api;
using TaltaTia.CollapsiblePanel;
using SidekickPC.Localization;
using Sytavio.RENBETIX.Sidekick.Common;
using Localization = SidekickPC.Localization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// The Update User Interface.  It provides the ability to update the local Sidekick database based
    /// on user input and to view the progress of the update.  The user can also enable a log of all
    /// update steps and details.
    /// </summary>
    public partial class frmUpdate : Form
    {
        #region Declarations
        #region Properties



        /// <summary>
        /// Caption of the MDI parent as it was on load. Progress and result messages overwrite that
        /// caption, and FormClosed puts this value back.
        /// </summary>
        private string MainTitle = string.Empty;


        /// <summary>
        /// Copied from the "bLog" argument in DoWork; it is also passed to DbUpdater as its logging
        /// switch.
        /// </summary>
        bool bUpdateLogEnabled = false;
        /// <summary>
        /// Percent seen by the previous DisplayProgress call. The time-left label is only rewritten
        /// when the percent has moved at least 0.2 away from this value, so repeated reports at the
        /// same percent leave the estimate alone.
        /// </summary>
        double dOldPercent = 0;

        /// <summary>
        /// Tick count in seconds at the last timer tick. SetElapsedTime runs on a thread-pool
        /// thread, writes this field, and adds the difference to dExpiredTime.
        /// </summary>
        public double dOldTime=0;
        /// <summary>
        /// Seconds the current update has been running. The timer thread builds it up, and
        /// DisplayProgress reads it on the UI thread to estimate the time left. DoWork sets it back
        /// to 0 at the start of each run.
        /// </summary>
        public double dExpiredTime=0;

        /// <summary>
        /// DbUpdater.ErrorMessage from the last run that reached the updater. The completion
        /// handler shows it in txt_Result on failure and also on success.
        /// </summary>
        private string UpdateError;




        /// <summary>
        /// Timer created for each update run in DoWork and disposed first thing in
        /// bgwUpdate_RunWorkerCompleted.
        /// </summary>
        System.Threading.Timer stateTimer;
        public bool autoUpdateDownloadCancelled = false;
        public bool autoUpdateDownloadError = false;




        /// <summary>
        /// Auto-update checker created on each Start click. An older instance is disposed before it
        /// is replaced, and the last one is disposed in FormClosed. DoWork and CancelAutoUpdate
        /// read its manifest and its download flags.
        /// </summary>
        AutoUpdateWorker AutoUpdateProcess = null;


        /// <summary>
        /// Last non-empty step message. When a progress report has no step text, the parent caption
        /// keeps showing this step name.
        /// </summary>
        string sFeedbackMsg1Bak = string.Empty;

        #endregion
        #region Destructor & Constructor
        /// <summary>
        /// InitializeComponent builds the controls and wires the designer event handlers. SetStyle
        /// then makes the form paint itself through a double buffer.
        /// </summary>
        public frmUpdate()
        {
            this.InitializeComponent();
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
        }
        #endregion

        #endregion

        /// <summary>
        /// Control the load event for the form.  Sets initial control values and starts the asynchronous local database checker.
        /// </summary>
        /// <param name="sender">Object instance of the update user interface.</param>
        /// <param name="e">Standard event arguments.</param>
        private void frmUpdate_Load(object sender, EventArgs e)
        {
            //Scale Form for Resolution
            double resScale = Screen.GetWorkingArea(this).Width / 1440f;
            double resScale2 = Screen.GetWorkingArea(this).Height / 900f;
            // Scales the form to the screen, using 1440 x 900 as the reference work area. A
            // 1920-pixel-wide work area gives 1920 / 1440 = 1.333, so a 750-pixel-wide form
            // becomes 1000 pixels wide. Width and height use separate factors, so the proportions
            // follow the screen's aspect ratio.
            this.Width = (int)(this.Width * resScale);
            this.Height = (int)(this.Height * resScale2);

            //Set Images
            btn_AutoUpdate_Test.Image = Localization.Resources.testConnect25x25;
            btn_RemoteWS_Test.Image = Localization.Resources.testConnect25x25;
            btn_FumsManagementUrl.Image = Localization.Resources.testConnect25x25;
            // The test buttons start with their normal images. Later checks switch them to the
            // exclamation image when a test fails.
            btn_LocalDB_Test.Image = Localization.Resources.dbTest25x25;


            // Sets the localised texts first, so that SetFormValues can then overwrite the caption
            // with the checking message.
            SetFormLabels();


            // The form must be open as an MDI child of MainForm. This cast, and the other
            // unguarded MdiParent casts in the class, throw if it is not.
            this.MainTitle = ((MainForm)this.MdiParent).Text;
            // Fills the controls from ApplicationSettings and disables the local database table.
            // That table is enabled again only when the connection checker started next completes.
            SetFormValues();

            // The check runs off the UI thread so that a slow or failing SQL connection does not
            // freeze the form while it is loading.
            bgwSQLConnectionChecker.RunWorkerAsync();
            // The Incremental and Quick buttons become bold when checked and regular when
            // unchecked. The PNC button gets the same effect from its designer-wired
            // CheckedChanged handler.
            EventHandler changeColor = (send, args) => HighlighteRadioButton((RadioButton)send);
            rb_IncrementalUpdate.CheckedChanged -= changeColor;
            rb_IncrementalUpdate.CheckedChanged += changeColor;
            rb_QuickUpdate.CheckedChanged -= changeColor;
            rb_QuickUpdate.CheckedChanged += changeColor;

            // When both web service credentials are filled in, the fields are made read-only and
            // the web panel is collapsed. When either is empty, a warning is shown, the web panel
            // is expanded, both web test buttons get the exclamation image and the fields stay
            // editable.
            if (IsValidWebServiceLogin())
            {
                LockUpdateParameters(true);
                collapsibleWebConnectPanel.PanelState = PanelStateOptions.Collapsed;
                btn_RemoteWS_Test.Image = Localization.Resources.testConnect25x25;
                btn_FumsManagementUrl.Image = Localization.Resources.testConnect25x25;
            }
            else
            {
                MessageBox.Show(Localization.Resources.frmUpdate_WrongParams, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                collapsibleWebConnectPanel.PanelState = PanelStateOptions.Expanded;
                btn_RemoteWS_Test.Image = Localization.Resources.exclamation_mark16x16;
                btn_FumsManagementUrl.Image = Localization.Resources.exclamation_mark16x16;
                LockUpdateParameters(false);
                UnlockStatusStrip();
            }

            // Reports the program as idle while this window is open.
            Program.currentStatus.Update(ActivityTypes.Idle, string.Empty, StatusTypes.NotDefined);
        }

        /// <summary>
        /// Sets all labels on the form to a specific languages value.
        /// </summary>
        private void SetFormLabels()
        {
            // Form title
            Text = Localization.Resources.frmUpdate_Title;

            // Takes the parent's icon only when the parent really is a MainForm; otherwise the
            // icon from the resources stays.
            if (MdiParent != null && MdiParent is MainForm)
            {
                Icon = MdiParent.Icon;
            }


            // The three collapsible sections get localised titles and images here. The designer
            // only gives them placeholder titles.
            this.collapsibleWebConnectPanel.PanelTitle = Localization.Resources.WebServiceSettings;
            this.collapsibleWebConnectPanel.PanelImage = Localization.Resources.internetsettings;

            this.collapsibleDatabasePanel.PanelTitle = Localization.Resources.DatabaseSettings;
            this.collapsibleDatabasePanel.PanelImage = Localization.Resources.database52x52;

            this.collapsibleUpdateSettPanel.PanelTitle = Localization.Resources.UpdateSettings;
            this.collapsibleUpdateSettPanel.PanelImage = Localization.Resources.update;

            WebServiceLabel.Text = Localization.Resources.frmUpdate_tabRemoteWS;
            FieldUnitsManagementServiceLabel.Text = Localization.Resources.frmUpdate_FieldUnitsManagementServiceLabel;
            AutoUpdateLabel.Text = Localization.Resources.frmUpdate_tabAutoUpdate;

            // Assigning text to all the controls on the window
            chk_EnableLog.Text = Localization.Resources.frmUpdate_chk_EnableLog;
            rb_LocalDB_WinAuth.Text = Localization.Resources.frmUpdate_rb_LocalDB_WinAuth;
            rb_LocalDB_SQLAuth.Text = Localization.Resources.frmUpdate_rb_LocalDB_SQLAuth;
            rb_QuickUpdate.Text = Localization.Resources.frmUpdate_rb_QuickFull;
            rb_IncrementalUpdate.Text = Localization.Resources.frmUpdate_rb_IncrementalUpdate;
            rb_PNCUpdate.Text = Localization.Resources.frmUpdate_rb_PNCUpdate;
            rb_UploadLog.Text = Localization.Resources.Global_UploadLog;
            lblChooseUpdate.Text = Localization.Resources.frmUpdate_ChooseYourUpdate;
            lbl_RemoteWS_Password.Text = Localization.Resources.frmUpdate_lbl_RemoteWS_Password;
            lbl_RemoteWS_UserName.Text = Localization.Resources.frmUpdate_lbl_RemoteWS_UserName;
            lbl_RemoteWS_Timeout.Text = Localization.Resources.frmUpdate_lbl_RemoteWS_Timeout;
            lbl_RemoteWS_URL.Text = Localization.Resources.frmUpdate_lbl_RemoteWS_URL;
            lbl_FumsManagementUrl.Text = Localization.Resources.frmUpdate_lbl_FumsManagementUrl;
            lbl_AutoUpdate_URL.Text = Localization.Resources.frmUpdate_lbl_AutoUpdate_URL;
            lbl_LocalDB_CmdTimeout.Text = Localization.Resources.frmUpdate_lbl_LocalDB_CmdTimeout;
            lbl_LocalDB_CnTimeout.Text = Localization.Resources.frmUpdate_lbl_LocalDB_CnTimeout;
            lbl_LocalDB_DataSource.Text = Localization.Resources.frmUpdate_lbl_LocalDB_DataSource;
            lbl_LocalDB_IntialCatalog.Text = Localization.Resources.frmUpdate_lbl_LocalDB_IntialCatalog;
            lbl_LocalDB_Password.Text = Localization.Resources.frmUpdate_lbl_LocalDB_Password;
            lbl_LocalDB_UserID.Text = Localization.Resources.frmUpdate_lbl_LocalDB_UserID;
            lbl_LastUpdate.Text = Localization.Resources.frmUpdate_lbl_LastUpdate;
            lbl_PNCList.Text = Localization.Resources.frmUpdate_lbl_PNCList;
            lbl_TimeElapsed.Text = Localization.Resources.frmUpdate_lbl_TimeElapsed;
            lbl_TimeLeft.Text = Localization.Resources.frmUpdate_lbl_TimeLeft;
            // Clears the designer's placeholder text; the label is filled by DisplayProgress
            // during an update.
            lbl_FeedBackMsg2.Text = string.Empty;

            // Tooltips for the four connection test buttons. toolTip1 is kept for the PNC hint and
            // for the lock warnings set by SetTipMessage.
            toolTipConnection.SetToolTip(btn_RemoteWS_Test, Localization.Resources.frmUpdate_btn_RemoteWS_Test);
            toolTipConnection.SetToolTip(btn_FumsManagementUrl, Localization.Resources.frmUpdate_btn_FumsManagementUrlTest);
            toolTipConnection.SetToolTip(btn_AutoUpdate_Test,
                Localization.Resources.frmUpdate_btn_AutoUpdate_Test);
            toolTipConnection.SetToolTip(btn_LocalDB_Test, Localization.Resources.frmUpdate_btn_LocalDB_Test);
            toolTip1.SetToolTip(this.rb_PNCUpdate, Localization.Resources.PncListTip);

            btn_StartUpdate.Text = Localization.Resources.frmUpdate_btn_StartUpdate;

            btn_OK.Text = Localization.Resources.Global_OK;
            btn_Cancel.Text = Localization.Resources.Global_Cancel;
            btnApply.Text = Localization.Resources.ButtonApply;
            // Hint text shown while the credential boxes are empty.
            txt_RemoteWS_UserName.PlaceholderText = Localization.Resources.EnterUserName;
            txt_RemoteWS_Password.PlaceholderText = Localization.Resources.EnterPassword;
            // Gives the Start button the first focus.
            btn_StartUpdate.Select();
        }

        /// <summary>
        /// Sets all text box controls on the form with specific values based on the application settings.
        /// </summary>
        private void SetFormValues()
        {
            // The lock menu item text comes from the resources. Its Tag, which
            // LockUpdateParameters sets, holds the actual lock state.
            lockStripItem.Text = global::SidekickPC.Localization.Resources.frmUpdate_btnLock;
           

            // The URLs are loaded as stored. SaveChanges also writes them back without trimming.
            txt_RemoteWS_URL.Text = ApplicationSettings.WebServiceUrl;
            txt_FumsManagementUrl.Text = ApplicationSettings.FumsManagementUrl;
            txt_AutoUpdate_URL.Text = ApplicationSettings.AutoUpdate_ManifestUrl;

            txt_LocalDB_DataSource.Text = ApplicationSettings.LocalDB_DataSource;
            txt_LocalDB_InitialCatalog.Text = ApplicationSettings.LocalDB_InitialCatalog;
            txt_LocalDB_UserID.Text = ApplicationSettings.LocalDB_UserID;
            txt_LocalDB_Password.Text = ApplicationSettings.LocalDB_Password;

            // Assigning a Value outside Minimum..Maximum makes NumericUpDown throw
            // ArgumentOutOfRangeException, so the stored timeout must lie between 100 and 1000.
            num_RemoteWS_Timeout.Value = ApplicationSettings.WebServiceTimeout;
            txt_RemoteWS_UserName.Text = ApplicationSettings.UserName;
            txt_RemoteWS_Password.Text = ApplicationSettings.Password;

            // The authentication choice decides whether the user name and password boxes can be
            // edited. The CheckedChanged handlers keep them in step afterwards.
            if (ApplicationSettings.LocalDB_IntegratedSecurity)
            {
                rb_LocalDB_WinAuth.Checked = true;
                rb_LocalDB_SQLAuth.Checked = false;
                txt_LocalDB_UserID.Enabled = false;
                txt_LocalDB_Password.Enabled = false;
            }
            else
            {
                rb_LocalDB_WinAuth.Checked = false;
                rb_LocalDB_SQLAuth.Checked = true;
                txt_LocalDB_UserID.Enabled = true;
                txt_LocalDB_Password.Enabled = true;
            }
            // The same range rule applies here: the stored connection timeout must lie between 15
            // and 180, and the command timeout between 30 and 180.
            num_LocalDB_ConnnectionTimeout.Value = ApplicationSettings.LocalDB_ConnectionTimeout;
            num_LocalDB_CommandTimeout.Value = ApplicationSettings.LocalDB_CommandTimeout;
            // Only the button matching the stored update type is checked. A stored UploadLog or
            // NotDefined type leaves all three unchecked, because rb_UploadLog is never restored
            // from settings.
            rb_QuickUpdate.Checked = (ApplicationSettings.UpdateSettings_UpdateType == (int)Sytavio.
                RENBETIX.Sidekick.Common.Settings.Constants.DBUpdateType.Quick);
            rb_IncrementalUpdate.Checked = (ApplicationSettings.UpdateSettings_UpdateType == (int)Sytavio.
                RENBETIX.Sidekick.Common.Settings.Constants.DBUpdateType.Incremental);
            rb_PNCUpdate.Checked = (ApplicationSettings.UpdateSettings_UpdateType == (int)Sytavio.
                RENBETIX.Sidekick.Common.Settings.Constants.DBUpdateType.PNC);
            // Format: abbreviated day name, day, abbreviated month, four-digit year, then a
            // 12-hour time with an AM/PM designator. The culture comes from Program_LanguageID, so
            // day names, month names and the designator follow the program language.
            lbl_LastUpdateValue.Text = ApplicationSettings.LastUpdateDate.ToString
                ("ddd d MMM yyyy hh:mm:ss tt", CultureInfo.CreateSpecificCulture(ApplicationSettings.Program_LanguageID));
            // The PNC list can only be edited while the PNC update type is selected.
            if (rb_PNCUpdate.Checked)
                txt_PNCList.Enabled = true;
            else
                txt_PNCList.Enabled = false;
            // The box always starts empty, even though SaveChanges stores its text in
            // UpdateSettings_PNCList.
            txt_PNCList.Text = string.Empty;
            chk_EnableLog.Checked = ApplicationSettings.UpdateSettings_EnableLog;

            // Blocks database edits while bgwSQLConnectionChecker is running. Its completion
            // handler enables the table again whatever the outcome.
            tableLayoutPanel3.Enabled = false;

            btn_RemoteWS_Test.Image = Localization.Resources.testConnect25x25;
            btn_FumsManagementUrl.Image = Localization.Resources.testConnect25x25;
            btn_AutoUpdate_Test.Image = Localization.Resources.testConnect25x25;
            // The caption shows the checking message until the checker completes and restores the
            // title.
            this.Text = Localization.Resources.SplashScreen_CheckingLocaldb;
        }

        /// <summary>
        /// Used to determine if the local database appears to be empty by checking for the existence of at least one document.
        /// Sets the appropriate progress user interface elements relying on the threaded background worker.
        /// </summary>
        /// <param name="sender">Object instance of the progress worked used to check the local databsaes.</param>
        /// <param name="e">Standard event arguments.</param>
        private void bgwSQLConnectionChecker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread, so it must not touch controls directly. UI changes go
            // through ReportProgress.
            BackgroundWorker worker = sender as BackgroundWorker;            
            DatabaseChecker databaseChecker = new DatabaseChecker();
            // Reports 0 before the check so that ProgressChanged, on the UI thread, can mark the
            // database test as pending and expand the database section. The connection attempt
            // that follows may block until the connection timeout runs out.
            worker.ReportProgress(0, null);
            // When the connection is unavailable, an exception carrying ConnectionError is thrown.
            // The completion handler then gets e.Error instead of a false Result.
            e.Result = databaseChecker.IsSQLConnectionAvailable();
            if ((bool)e.Result == false)
                throw new Exception(databaseChecker.ConnectionError);
        }

        /// <summary>
        /// Used to report progress of the local database checker thread.
        /// </summary>
        /// <param name="sender">Object instance of the progress worked used to check the local databsaes.</param>
        /// <param name="e">Standard event arguments.</param>
        private void bgwSQLConnectionChecker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread in response to the single progress report made before the
            // connection attempt.
            Text = Localization.Resources.SplashScreen_CheckingLocaldb;
            btn_LocalDB_Test.Image = Localization.Resources.exclamation_mark16x16;
            collapsibleUpdateSettPanel.PanelState = PanelStateOptions.Collapsed;
            collapsibleDatabasePanel.PanelState = PanelStateOptions.Expanded;
        }

        /// <summary>
        /// Sets the completion options for the local database checker thread.
        /// </summary>
        /// <param name="sender">Object instance of the progress worked used to check the local databsaes.</param>
        /// <param name="e">Standard event arguments.</param>
        private void bgwSQLConnectionChecker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The error branch must come first. Reading e.Result when e.Error is set makes
            // RunWorkerCompletedEventArgs throw.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                btn_LocalDB_Test.Image = Localization.Resources.exclamation_mark16x16;

            }
            else if ((bool)e.Result == true)
            {
                // The connection works, so Quick is preselected, the other update types are
                // enabled, and the update section replaces the database section on screen.
                rb_QuickUpdate.Checked = true;
                rb_IncrementalUpdate.Enabled = true;
                rb_PNCUpdate.Enabled = true;
                collapsibleDatabasePanel.PanelState = PanelStateOptions.Collapsed;
                collapsibleUpdateSettPanel.PanelState = PanelStateOptions.Expanded;
                btn_LocalDB_Test.Image = Localization.Resources.dbTest25x25;
            }
            else
            {
                btn_LocalDB_Test.Image = Localization.Resources.exclamation_mark16x16;
            }
            // Runs after every outcome: the normal title comes back and the database fields can be
            // edited again.
            Text = Localization.Resources.frmUpdate_Title;
            tableLayoutPanel3.Enabled = true;
        }

        /// <summary>
        /// Sets the form text values to the application and web service URL setting values.
        /// </summary>
        private void SetDefaultURLs()
        {
            // Reloads the three URL boxes from ApplicationSettings, dropping any unsaved edits to
            // them.
            txt_RemoteWS_URL.Text = ApplicationSettings.WebServiceUrl;
            txt_FumsManagementUrl.Text = ApplicationSettings.FumsManagementUrl;
            txt_AutoUpdate_URL.Text = ApplicationSettings.AutoUpdate_ManifestUrl;

        }

        /// <summary>
        /// Sets the local database text values from the application settings.
        /// </summary>
        private void SetDefaultDBLogin()
        {
            // Reloads the local database fields from ApplicationSettings, dropping unsaved edits.
            txt_LocalDB_DataSource.Text = ApplicationSettings.LocalDB_DataSource;
            txt_LocalDB_InitialCatalog.Text = ApplicationSettings.LocalDB_InitialCatalog;
            txt_LocalDB_UserID.Text = ApplicationSettings.LocalDB_UserID;
            txt_LocalDB_Password.Text = ApplicationSettings.LocalDB_Password;

            // Always ticks the log option, whatever UpdateSettings_EnableLog holds.
            chk_EnableLog.Checked = true;
        }

        /// <summary>
        /// Disables all editable text boxes on the window by locking the read-only property of the boxes.
        /// </summary>
        /// <param name="bLock">True/False to lock the controls.</param>
        private void LockUpdateParameters(bool bLock)
        {
            // Uses ReadOnly rather than Enabled, so locked values can still be selected and
            // copied. The timeouts, the authentication buttons and the update options are not
            // affected.
            txt_RemoteWS_URL.ReadOnly = bLock;
            txt_FumsManagementUrl.ReadOnly = bLock;
            txt_AutoUpdate_URL.ReadOnly = bLock;
            txt_RemoteWS_UserName.ReadOnly = bLock;
            txt_RemoteWS_Password.ReadOnly = bLock;
            txt_LocalDB_DataSource.ReadOnly = bLock;
            txt_LocalDB_InitialCatalog.ReadOnly = bLock;
            txt_LocalDB_Password.ReadOnly = bLock;
            txt_LocalDB_UserID.ReadOnly = bLock;

            // Keeps the status strip lock icon and lockStripItem.Tag in step with the fields just
            // locked or unlocked.
            if (bLock)
            {
                LockStatusStrip();
            }
            else
            {
                UnlockStatusStrip();
            }
   
        }

        private void UnlockStatusStrip()
        {
            // Tag 0 means unlocked and 1 means locked. unlockWindowToolStripMenuItem_Click and
            // SetTipMessage unbox Tag as int, so it must already be set, as both branches of
            // frmUpdate_Load do.
            lockStripItem.Tag = 0;
            lockStripItem.Checked = false;
            toolStripDropDownbtnLock.BackgroundImage = global::SidekickPC.Localization.Resources.lock_opened;
        }

        private void LockStatusStrip()
        {
            // Marks the window as locked; SetTipMessage shows its warning balloon only in this
            // state.
            lockStripItem.Tag = 1;
            lockStripItem.Checked = true;
            toolStripDropDownbtnLock.BackgroundImage = global::SidekickPC.Localization.Resources._lock;
        }

        /// <summary>
        /// Tests the connectivity of the remote web service.
        /// </summary>
        /// <param name="sender">Object sending this event.</param>
        /// <param name="e">Standard event arguments.</param>
        private void btn_RemoteWS_Test_Click(object sender, EventArgs e)
        {

            // ValidateChildren raises the URL Validating handlers. Settings are saved only when
            // every one of them passes, but the ping below runs either way.
            if (this.ValidateChildren())
                SaveChanges();
            // The DbUpdater is only used for Ping here. It gets bgwUpdate, null event arguments
            // and logging turned on.
            DbUpdater TestWebService = new DbUpdater(bgwUpdate, null, true);

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Ping reports failure by throwing. The catch turns the exception into a readable
                // message and marks the button.
                TestWebService.Ping();               
                btn_RemoteWS_Test.Image = Localization.Resources.testConnect25x25;
                MessageBox.Show(Localization.Resources.frmUpdate_msgRemoteWSOK, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                // ExceptionTranslator.Translate supplies the text that GetErrorMessage combines
                // with the exception details.
                string sMessage = Program.Diagnostic.GetErrorMessage(Sytavio.RENBETIX.Sidekick.SidekickPC.ExceptionTranslator.Translate(ex), ex);               
                btn_RemoteWS_Test.Image = Localization.Resources.exclamation_mark16x16;
                MessageBox.Show(sMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);               
            }
            finally
            {
                // Restores the cursor on success and on failure alike.
                Cursor.Current = Cursors.Default;
            }
        }

        private void btn_FumsManagementUrl_Click(object sender, EventArgs e)
        {
            // Same validate-then-save step as the web service test, so the ping can run with the
            // latest values.
            if (this.ValidateChildren())
                SaveChanges();

            Cursor.Current = Cursors.WaitCursor;

            // This Ping reports failure through result.Success instead of an exception, so there
            // is no catch block.
            var api = new FumsManagementService();
            var result = api.Ping();

            if (result.Success)
            {
                btn_FumsManagementUrl.Image = Localization.Resources.testConnect25x25;
                MessageBox.Show(Localization.Resources.FumsManagementConnectionOK, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }
            else
            {
                btn_FumsManagementUrl.Image = Localization.Resources.exclamation_mark16x16;
                MessageBox.Show(Localization.Resources.FumsManagementConnectionError, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);      
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Tests local database connectivity.
        /// </summary>
        /// <param name="sender">Object sending this event.</param>
        /// <param name="e">Standard event arguments.</param>
        private void btn_LocalDB_Test_Click(object sender, EventArgs e)
        {
            // Saves valid edits first. The connection itself is built from the text boxes, so
            // unsaved values are tested as well.
            if (this.ValidateChildren())
                SaveChanges();
            // The button shows the warning image while the test runs and changes back only when
            // Open succeeds.
            btn_LocalDB_Test.Image = Localization.Resources.exclamation_mark16x16; //change color until OK
            this.Cursor = Cursors.WaitCursor;
            // Builds the connection from the current field values; see GetLocalConnection for
            // which of them are used.
            LocalDBConnection dbC = GetLocalConnection();
            SqlConnection cnDB = dbC.Connection;
            try
            {
                // Open waits at most the connection timeout before throwing. On success the main
                // window's notification bar is also hidden.
                cnDB.Open();
                MessageBox.Show(Localization.Resources.frmUpdate_msgLocalDBOK, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                ((MainForm)MdiParent).notificationbar.Visible = false;
                // The database image changes back only after a successful open.
                btn_LocalDB_Test.Image = Localization.Resources.dbTest25x25; //Change to OK
            }
            catch (Exception ex)
            {
                // The localised database error text is combined with the exception details.
                string sMessage = Program.Diagnostic.GetErrorMessage(global::SidekickPC.Localization.Resources.frmUpdate_msgLocalDBError, ex);
                MessageBox.Show(sMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Closes the connection when it is open and then disposes it, whether or not Open
                // succeeded.
                if (cnDB.State != System.Data.ConnectionState.Closed)
                    cnDB.Close();
                if (cnDB != null)
                    cnDB.Dispose();
            }
            // The form's own cursor is reset after the finally block has run.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Builds a local database connection from the values entered on the form.
        /// </summary>
        /// <returns>The local database connection.</returns>
        private LocalDBConnection GetLocalConnection()
        {
            // Only the connection timeout is passed to the connection. The command timeout is
            // saved to settings but not used here.
            return new LocalDBConnection(txt_LocalDB_InitialCatalog.Text, txt_LocalDB_DataSource.Text,
                num_LocalDB_ConnnectionTimeout.Value, rb_LocalDB_WinAuth.Checked,
                txt_LocalDB_UserID.Text, txt_LocalDB_Password.Text);
        }

        /// <summary>
        /// Starts an asynchronous update.
        /// </summary>
        /// <param name="sender">Object sending this event.</param>
        /// <param name="e">Standard event arguments.</param>
        private void btn_StartUpdate_Click(object sender, EventArgs e)
        {
            
            // The Start button also acts as the Cancel button: it starts an update when bgwUpdate
            // is idle and otherwise cancels whatever is running.
            if (!bgwUpdate.IsBusy)
            {
                // The caption switches to Cancel before any checks. Every early exit below and in
                // StartUpdate switches it back, and the completion handler does the same after a
                // run.
                btn_StartUpdate.Text = Localization.Resources.frmUpdate_btn_CancelUpdate;
                // Clears the MistyRose failure colour left by a previous run.
                txt_Result.BackColor = Color.White;
                // Only a failed save stops the start. When validation fails, the short-circuit
                // skips the save and the update goes ahead with whatever settings were last
                // stored.
                if (this.ValidateChildren() && !SaveChanges())
                {
                    btn_StartUpdate.Text = Localization.Resources.frmUpdate_btn_StartUpdate;
                    return;
                }
                // Disables OK, Apply and Cancel, plus the main window's Internet settings and
                // License manager menus. The completion handler or an early exit re-enables them.
                EnableControls(false);
                //Add new cache policy
                System.Net.Cache.HttpRequestCachePolicy hrcp = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);
                // Sets the process-wide default cache policy for HttpWebRequest to NoCacheNoStore,
                // so the manifest and service calls from here on skip the local HTTP cache. Every
                // later request in the process is affected.
                System.Net.HttpWebRequest.DefaultCachePolicy = hrcp;

                //Check .NET version
                if (IsNETF2SP2Istalled())
                {
                    //Check for new version; the updater is shared, so the previous check's
                    // handlers are detached first
                    if (AutoUpdateProcess != null)
                        AutoUpdateProcess.Dispose();
                    // A new checker is created for each start, so flags from a previous download
                    // attempt do not carry over.
                    AutoUpdateProcess = new AutoUpdateWorker();
                    if (AutoUpdateProcess != null)
                    {

                        try
                        {
                            // If the check throws, the error is shown, bSkipDatabaseUpdate is set
                            // so the database update below is skipped, and the controls and Start
                            // caption are restored straight away.
                            AutoUpdateProcess.CheckForUpdates();
                        }
                        catch (Exception autoUpdateException)
                        {
                            MessageBox.Show(ExceptionTranslator.Translate(autoUpdateException),
                                            Application.ProductName,
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                            AutoUpdateProcess.bSkipDatabaseUpdate = true;
                            EnableControlsThreadSafe();
                            btn_StartUpdate.Text = Localization.Resources.frmUpdate_btn_StartUpdate;
                        }
                        //Do Database Update
                        if (AutoUpdateProcess.bSkipDatabaseUpdate == false)
                        {
                            // The trimmed credentials are written to settings just before the
                            // update starts, even when the save above was skipped.
                            ApplicationSettings.UserName = txt_RemoteWS_UserName.Text.Trim();
                            ApplicationSettings.Password = txt_RemoteWS_Password.Text.Trim();
                            StartUpdate();
                        }
                    }
                }
                else
                {
                    //Database Update
                    StartUpdate();
                }                
            }
            else
            {
                // Cancel any running process.
                if (CancelAutoUpdate(true))
                {
                    // Cancels in a chain: first the auto-update download, then bgwUpdate, then
                    // bgwUploadLog. Each step returns true when there is nothing to cancel, so
                    // answering No to any prompt stops the chain there.
                    if (CancelUpdate(true))
                        CancelUploadLog(true);
                }

            }
        }

        /// <summary>
        /// Ascertains if Sidiekick has a valid license for update.
        /// </summary>
        /// <returns>True if license is valid.</returns>
        private bool IsLicensed()
        {
            // Starts as true and becomes false only when CheckLicenseStatus throws.
            bool bLicensed = true;
            try
            {
                LicenseHelper license = new LicenseHelper();
                // An invalid license is reported by throwing. The exception message is shown as a
                // warning, and the caller restores the controls.
                license.CheckLicenseStatus(true);
            }
            catch (Exception ex)
            {
                bLicensed = false;
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return bLicensed;
        }

        /// <summary>
        /// Checks that .NET Framework 2.0 SP2 is installed on older Windows versions.
        /// </summary>
        /// <returns>True if the runtime is installed or the check is not needed.</returns>
        
        private static bool IsNETF2SP2Istalled()
        {
            // Returns true without looking when the OS major version is above 5. On version 5 or
            // lower, the installed CLR versions are inspected.
            bool isInstalled = true;            
            if (Environment.OSVersion.Version.Major <= 5)
            {
                string[] versions = DotNetVersion.GetInstalledCLRVersions();
                foreach (string version in versions)
                {
                    // The fourth group captures the build number after 2.0.50727. For example,
                    // version 2.0.50727.1433 gives 1433, which is below 3053, so a warning is
                    // shown and false is returned; 2.0.50727.3053 passes.
                    Regex rx = new Regex(@"(2).(0).(50727).([0-9]{1,5})");
                    Match ma = rx.Match(version);
                    if (ma.Success == true)
                    {
                        if (Convert.ToInt32(ma.Groups[4].Value) < 3053)
                        {
                            MessageBox.Show(Localization.Resources.NET2SP2NotInstalled, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            isInstalled = false;
                            // Stops at the first version that fails, so the warning appears only
                            // once.
                            break;
                        }
                    }
                }
            }
            return isInstalled;

        }
        
        /// <summary>
        /// Used to lock controls during a long running process.
        /// </summary>
        /// <param name="enabled">True to enable/unlock controls, false to lock controls.</param>
        private void EnableControls(bool enabled)
        {
            // Only the dialog buttons and two menus of the parent window change. The Start button
            // stays enabled so it can act as Cancel.
            btn_OK.Enabled = enabled;
            btnApply.Enabled = enabled;
            btn_Cancel.Enabled = enabled;
            // The Internet settings and License manager menus are only touched when the parent is
            // a MainForm.
            if (this.MdiParent != null && this.MdiParent is MainForm)
            {
                ((MainForm)(this.MdiParent)).menuItemInternetSettings.Enabled = enabled;
                ((MainForm)(this.MdiParent)).menuItemLicenseManager.Enabled = enabled;
            }
        }
        
        /// <summary>
        /// Used to control the interface in a thread safe manner if called by another thread (unlock after asynchronous process).
        /// </summary>
        public void EnableControlsThreadSafe()
        {
            // Version of EnableControls(true) for other threads. The delegate runs through
            // UIThreadMarshaler, and any exception from EnableControls is caught and shown in a
            // message box instead of reaching the caller.
            UIThreadMarshaler marshaler = new UIThreadMarshaler(this);
            marshaler.ExecuteWithoutHandle(new MethodInvoker(delegate
            {
                try
                {
                    EnableControls(true);
                }
                catch (Exception ex)
                {
                    string sMessage = Program.Diagnostic.GetErrorMessage("An exception occurred in invoke code.", ex);
                    MessageBox.Show(sMessage, Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }));
        }

        /// <summary>
        /// Used to control the interface in a thread safe manner if called by another thread (lock for asynchronous process).
        /// </summary>
        public void DisableControlsThreadSafe()
        {
            // Counterpart of EnableControlsThreadSafe that locks the same buttons and menus.
            UIThreadMarshaler marshaler = new UIThreadMarshaler(this);
            marshaler.ExecuteWithoutHandle(new MethodInvoker(delegate
            {
                try
                {
                    EnableControls(false);
                }
                catch (Exception ex)
                {
                    string sMessage = Program.Diagnostic.GetErrorMessage("An exception occurred in invoke code.", ex);
                    MessageBox.Show(sMessage, Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }));
        }

        /// <summary>
        /// Starts the asynchronous update for the local database.
        /// </summary>
        private void StartUpdate()
        {
            int updateType;
            // Argument bag for bgwUpdate. It holds "updateType" and "bLog", plus "pncList" for PNC
            // updates. DoWork reads the first two, and the DbUpdater it creates receives the whole
            // DoWorkEventArgs.
            ListDictionary args = new ListDictionary();

            // UploadLog is checked first in GetUpdateType, so it takes priority if it is selected.
            updateType = GetUpdateType();
            
            args.Add("updateType", updateType);
            if (updateType == (int)Sytavio.RENBETIX.Sidekick.Common.Settings.
                Constants.DBUpdateType.PNC)
            {
                // Every early return re-enables the controls and restores the Start text, as the
                // completion handler does not run for them.
                if (txt_PNCList.Text.Length == 0)
                {
                    // An empty PNC list stops the start before anything is cleared on screen.
                    MessageBox.Show(Localization.Resources.frmUpdate_msgPNCListEmpty, Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    EnableControls(true);
                    btn_StartUpdate.Text = Localization.Resources.frmUpdate_btn_StartUpdate;
                    return;
                }
                // Semicolons, hyphens and slashes all become commas before the split. For example,
                // "123456789; 987654321/111222333" becomes three entries. Line breaks are not
                // separators, so two codes on separate lines form one long entry, which fails the
                // length check.
                string pncList = txt_PNCList.Text.Replace(';', ',');
                pncList = pncList.Replace('-', ',');
                pncList = pncList.Replace('/', ',');
                string[] pncs = pncList.Split(',');
                string spncs = "";
                foreach (string pnc in pncs)
                {
                    string s = pnc.Trim();
                    // Every entry must be exactly nine characters after trimming. Empty entries
                    // pass and leave empty slots, so "123456789,,987654321" is passed on as it is.
                    if (s.Length != 9 && s.Length >0)
                    {
                        MessageBox.Show(Localization.Resources.frmUpdate_msgInvalidPNCList, Application.ProductName,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        EnableControls(true);
                        btn_StartUpdate.Text = Localization.Resources.frmUpdate_btn_StartUpdate;
                        return;
                    }
                    else
                        spncs += s + ",";
                }
                // TrimEnd removes every trailing comma, including those left by trailing empty
                // entries.
                if (spncs.EndsWith(","))
                    spncs = spncs.TrimEnd(',');
                args.Add("pncList", spncs);
            }
            
            
            
            // The log choice is read from the checkbox, not from the saved setting.
            args.Add("bLog", chk_EnableLog.Checked);
            // The progress display is cleared before the credential and license checks. An early
            // exit below therefore leaves it blank.
            lbl_TimeElapsedValue.Text = "00h:00m:00s";
            lbl_TimeLeftValue.Text = "00h:00m:00s";
            newProgressBar1.Value = 0;
            lbl_FeedBackMsg1.Text = string.Empty;
            lbl_FeedBackMsg2.Text = string.Empty;
            txt_Result.Text = string.Empty;

            // Both web service credentials must be non-empty. The same check is used when the form
            // loads.
            if (!IsValidWebServiceLogin())
            {
                MessageBox.Show(Localization.Resources.SK_EnterCredentials, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                EnableControls(true);
                btn_StartUpdate.Text = Localization.Resources.frmUpdate_btn_StartUpdate;
                return;
            }
            // IsLicensed shows its own warning when it fails. The else branch only has to restore
            // the controls and the Start caption.
            bool bLicensed = true;
            bLicensed = IsLicensed();            
            // A license failure has already shown its message in IsLicensed; here the controls
            // are unlocked and the Start text restored.
            if (bLicensed && !bgwUpdate.IsBusy)
                bgwUpdate.RunWorkerAsync(args);
            else
            {
                EnableControls(true);
                btn_StartUpdate.Text = Localization.Resources.frmUpdate_btn_StartUpdate;
            }
        }

        /// <summary>
        /// Cancels any asynchronous processes.
        /// </summary>
        /// <param name="sender">Object sending this event.</param>
        /// <param name="e">Standard event arguments.</param>
        private void btn_CancelUpdate_Click(object sender, EventArgs e)
        {
            // Calls all three cancel methods one after another, each with its own confirmation
            // prompt. Unlike the Start button's chain, a No answer does not stop the later calls.
            CancelAutoUpdate(true);
            CancelUpdate(true);
            CancelUploadLog(true);
        }

        /// <summary>
        /// Cancels the thread worker updating the database
        /// </summary>
        /// <param name="askForConfirmation">True if you want to ask the user for confirmation before
        /// proceeding with the cancel operation, false to continue the operation without a prompt and confirmation.</param>
        private bool CancelUpdate(bool askForConfirmation)
        {
            // Returns true when the worker is idle or the user confirms, and false only when the
            // user answers No.
            bool bOk = true;
            
            if (bgwUpdate.IsBusy)
            {
                DialogResult result = DialogResult.Yes;
                if (askForConfirmation)
                {
                    result = MessageBox.Show(Localization.Resources.frmUpdate_msgCancelUpdate, Application.ProductName,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                }


                // CancelAsync only sets CancellationPending. The DbUpdater running in DoWork has
                // to notice it, and RunWorkerCompleted still runs afterwards.
                if (result == DialogResult.Yes)
                    bgwUpdate.CancelAsync();
                else
                    bOk = false;
            }
            return bOk;
        }

        /// <summary>
        /// Same contract as CancelUpdate, applied to bgwUploadLog and using the same confirmation
        /// text.
        /// </summary>
        private bool CancelUploadLog(bool askForConfirmation)
        {
            bool bOk = true;
            
            if (bgwUploadLog.IsBusy)
            {
                DialogResult result = DialogResult.Yes;
                if (askForConfirmation)
                {
                    result = MessageBox.Show(Localization.Resources.frmUpdate_msgCancelUpdate, Application.ProductName,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                }


                if (result == DialogResult.Yes)
                    bgwUploadLog.CancelAsync();
                else
                    bOk = false;
            }
            return bOk;
        }


        /// <summary>
        /// Closes the update panel.
        /// </summary>
        /// <param name="sender">Object sending this event.</param>
        /// <param name="e">Standard event args.</param>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {

            // The designer gives this button DialogResult.Ignore, which FormClosing reads to close
            // without saving or asking.
            Close();
        }

        /// <summary>
        /// Closes the update panel.
        /// </summary>
        /// <param name="sender">Object sending this event.</param>
        /// <param name="e">Standard event args.</param>
        private void btn_OK_Click(object sender, EventArgs e)
        {
            // The designer gives this button DialogResult.OK, so FormClosing saves without asking.
            Close();
        }

        /// <summary>
        /// Ensures the form closes cleanely and there are no outstanding worker threads.
        /// </summary>
        /// <param name="sender">Object sending this event.</param>
        /// <param name="e">Standard event args.</param>
        private void frmUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Another handler has already refused the close, so nothing is cancelled or saved.
            if (e.Cancel)
                return;

            // When the whole main window is closing, the decision is passed to
            // MainForm.HandleChildClosing.
            if (e.CloseReason == CloseReason.MdiFormClosing)
            {
                ((MainForm)this.MdiParent).HandleChildClosing(this, e);
            }
            else
            {
                // When the program is already confirmed to close, everything is cancelled without
                // prompts. BackgroundWorker posts its completion back to this UI thread, so the
                // loops pump messages with DoEvents; without that, IsBusy would never become
                // false.
                if (Program.programCloseConfirm)
                {                    
                    // The auto-update download is cancelled first, so its timer and download stop
                    // before waiting on the workers.
                    CancelAutoUpdate(false);
                    CancelUpdate(false);
                    // Wait for Worker to Exit
                    while (bgwUpdate.IsBusy == true)
                        Application.DoEvents();

                    // The upload worker is cancelled only after bgwUpdate has stopped.
                    CancelUploadLog(false);
                    // Wait for Worker to Exit
                    while (bgwUploadLog.IsBusy == true)
                        Application.DoEvents();
                }
                else
                {
                    // Same chain with prompts: a No at any step leaves bCancelOk false, and the
                    // close is refused below.
                    DialogResult result;
                    bool bCancelOk = CancelAutoUpdate(true);
                    if (bCancelOk)
                    {
                        bCancelOk = CancelUpdate(true);
                        if (bCancelOk)
                        {
                            // Wait for Worker to Exit
                            while (bgwUpdate.IsBusy == true)
                                Application.DoEvents();

                            bCancelOk = CancelUploadLog(true);
                            if (bCancelOk)
                            {
                                // Wait for Worker to Exit
                                while (bgwUploadLog.IsBusy == true)
                                    Application.DoEvents();
                            }
                        }
                    }

                    if (!bCancelOk)
                    {
                        // Refusing the close keeps the window open with its workers still running.
                        e.Cancel = true;
                        return;
                    }
                    
                    // DialogResult records which button started the close. Ignore comes from
                    // Cancel and discards changes. OK comes from OK or Apply and saves without
                    // asking. Any other value, such as closing through the title bar, asks first.
                    result = DialogResult;

                    if (result == DialogResult.Ignore)
                    {
                        // Do Nothing
                    }
                    else
                    {
                        bool bOk = true;
                        if (result != DialogResult.OK)
                        {
                            // Asks only when a field differs from the stored settings. With no
                            // differences it returns false and nothing is saved.
                            bOk = AskUserToSaveChanges();
                        }

                        if (bOk)
                        {
                            // When validation or the save fails, the close is refused so the user
                            // can correct the values.
                            if (this.ValidateChildren())
                            {
                                if (!SaveChanges())
                                {
                                    e.Cancel = true;
                                }
                            }
                            else
                            {
                                e.Cancel = true;
                            }
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Saves the changed values to the application settings.
        /// </summary>
        private bool SaveChanges()
        {
            // Copies every field into ApplicationSettings. Local database values and credentials
            // are trimmed, but the URLs and the PNC list are stored as typed.
            bool bOk = true;
            try
            {
                ApplicationSettings.WebServiceUrl = txt_RemoteWS_URL.Text;
                // The timeouts come from NumericUpDown decimals with no decimal places, so the
                // conversion to int keeps their value.
                ApplicationSettings.WebServiceTimeout = Convert.ToInt32(num_RemoteWS_Timeout.Value);
                ApplicationSettings.FumsManagementUrl = txt_FumsManagementUrl.Text;

                ApplicationSettings.LocalDB_DataSource = txt_LocalDB_DataSource.Text.Trim();
                ApplicationSettings.LocalDB_InitialCatalog = txt_LocalDB_InitialCatalog.Text.Trim();
                ApplicationSettings.LocalDB_IntegratedSecurity = rb_LocalDB_WinAuth.Checked;
                ApplicationSettings.LocalDB_Password = txt_LocalDB_Password.Text.Trim();
                ApplicationSettings.LocalDB_UserID = txt_LocalDB_UserID.Text.Trim();
                ApplicationSettings.LocalDB_ConnectionTimeout = Convert.ToInt32(num_LocalDB_ConnnectionTimeout.Value);
                ApplicationSettings.LocalDB_CommandTimeout = Convert.ToInt32(num_LocalDB_CommandTimeout.Value);

                // Stores the currently selected radio button, including UploadLog, or NotDefined
                // when none is selected.
                ApplicationSettings.UpdateSettings_UpdateType = GetUpdateType();
                ApplicationSettings.UpdateSettings_PNCList = txt_PNCList.Text; 
                ApplicationSettings.UpdateSettings_EnableLog = chk_EnableLog.Checked;

                ApplicationSettings.UserName = txt_RemoteWS_UserName.Text.Trim();
                ApplicationSettings.Password = txt_RemoteWS_Password.Text.Trim();
                ApplicationSettings.AutoUpdate_ManifestUrl = txt_AutoUpdate_URL.Text;
                bOk = true;
            }
            catch (Exception ex)
            {
                // Any exception from a settings setter is shown, and false is returned so callers
                // can refuse to close or start.
                string sMessage = Program.Diagnostic.GetErrorMessage("", ex);
                MessageBox.Show(sMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                bOk = false;
            }

            return bOk;
        }

        private bool AskUserToSaveChanges()
        {
            // Returns true only when something differs and the user answers Yes.
            bool bOk = false;
            DialogResult result = DialogResult.No;
            // Compares the raw text, while SaveChanges stores trimmed values. A trailing space in
            // a local database field or a credential therefore always counts as a change.
            if (ApplicationSettings.WebServiceUrl != txt_RemoteWS_URL.Text
                || ApplicationSettings.WebServiceTimeout != num_RemoteWS_Timeout.Value
                || ApplicationSettings.FumsManagementUrl != txt_FumsManagementUrl.Text

                || ApplicationSettings.AutoUpdate_ManifestUrl != txt_AutoUpdate_URL.Text

                || ApplicationSettings.LocalDB_DataSource != txt_LocalDB_DataSource.Text
                || ApplicationSettings.LocalDB_InitialCatalog != txt_LocalDB_InitialCatalog.Text
                || ApplicationSettings.LocalDB_IntegratedSecurity != rb_LocalDB_WinAuth.Checked
                || ApplicationSettings.LocalDB_Password != txt_LocalDB_Password.Text
                || ApplicationSettings.LocalDB_UserID != txt_LocalDB_UserID.Text
                || ApplicationSettings.LocalDB_ConnectionTimeout != num_LocalDB_ConnnectionTimeout.Value
                || ApplicationSettings.LocalDB_CommandTimeout != num_LocalDB_CommandTimeout.Value
                || ApplicationSettings.UpdateSettings_EnableLog != chk_EnableLog.Checked
                || ApplicationSettings.UpdateSettings_PNCList != txt_PNCList.Text
                || ApplicationSettings.UpdateSettings_UpdateType != GetUpdateType()
                || ApplicationSettings.UserName != txt_RemoteWS_UserName.Text
                || ApplicationSettings.Password != txt_RemoteWS_Password.Text)
            {
                // Yes means FormClosing should validate and save; No closes without saving.
                result = MessageBox.Show(Localization.Resources.Global_SaveMessage, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                    bOk = true;
            }

            return bOk;
        }

        private int GetUpdateType()
        {
            // The radio buttons share panel2, so at most one is checked. The order only matters if
            // that ever changes.
            if (rb_UploadLog.Checked)
                return (int)Sytavio.RENBETIX.Sidekick.Common.Settings.Constants.DBUpdateType.UploadLog;
            else if (rb_PNCUpdate.Checked)
                return (int)Sytavio.RENBETIX.Sidekick.Common.Settings.Constants.DBUpdateType.PNC;
            else if (rb_IncrementalUpdate.Checked)
                return (int)Sytavio.RENBETIX.Sidekick.Common.Settings.Constants.DBUpdateType.Incremental;
            else if (rb_QuickUpdate.Checked)
                return (int)Sytavio.RENBETIX.Sidekick.Common.Settings.Constants.DBUpdateType.Quick;
            // Returned when none of the four buttons is checked, for example after loading a
            // stored UploadLog type.
            return (int)Sytavio.RENBETIX.Sidekick.Common.Settings.Constants.DBUpdateType.NotDefined;
        }

        /// <summary>
        /// Handles loading and performing the database update process in a seperate asynchronous worker thread.
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="e">Standard event arguments.</param>
        private void bgwUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
            // Program.Diagnostic.SetCulture().  Used to invoke Microsoft best practices for proper CultureInfo setting in each thread;
            // See: http://msdn.microsoft.com/en-us/library/hz33dd3d.aspx
            Program.Diagnostic.SetCulture();
            // The DbUpdater created below gets this worker so it can report progress and check for
            // cancellation.
            BackgroundWorker worker = sender as BackgroundWorker;
            
            // Returns false without running the updater in three cases: no auto-update checker
            // exists, a mandatory newer version was found, or the download failed. UpdateError is
            // not touched in any of them.
            if (AutoUpdateProcess == null)
                e.Result = false;
            else if (AutoUpdateProcess.currentManifest != null && AutoUpdateProcess.currentManifest.Mandatory == true && AutoUpdateProcess.autoUpdateNewerVersion == true)
                e.Result = false;
            else if (AutoUpdateProcess.autoUpdateDownloadError == true)
                e.Result = false;
            else
            {
                // The keys read here must match the ones StartUpdate writes.
                ListDictionary arguments = (ListDictionary) e.Argument;
                int updateType = Convert.ToInt32(arguments["updateType"]);
                bUpdateLogEnabled = Convert.ToBoolean(arguments["bLog"]);

                // Passed as the timer's state object; SetElapsedTime ignores it.
                AutoResetEvent autoEvent = new AutoResetEvent(false);
                // Environment.TickCount is in milliseconds, so dividing by 1000d gives seconds
                // with a fractional part.
                dOldTime = Environment.TickCount / 1000d;
                dExpiredTime = 0;

                System.Threading.TimerCallback timerDelegate = new System.Threading.TimerCallback(SetElapsedTime);
                // A due time of 0 makes the first tick fire at once, then every 1000 ms on a
                // thread-pool thread, until the completion handler disposes the timer.
                stateTimer = new System.Threading.Timer(timerDelegate, autoEvent, 0, 1000);


                // Receives the worker and the event arguments, so it can report progress, react to
                // CancelAsync and read the argument dictionary.
                DbUpdater LTM_Updater = new DbUpdater(worker, e, bUpdateLogEnabled);
                // Runs the whole update on this worker thread and calls ReportProgress for each
                // step. It returns true on success.
                bool bOk = LTM_Updater.Invoke(updateType, new Sytavio.ClientDbUpdater.LocalDBUpdater.ReportingDelegate(ReportProgress));

                // Copied before returning, so the completion handler can show it on the UI thread.
                UpdateError = LTM_Updater.ErrorMessage;
                e.Result = bOk;
            }
        } 

        // This event handler updates the interface;
        private void ReportProgress(double procSize, long totalSize, Sytavio.ClientDbUpdater.UpdateSteps message1, string message2, string message3, BackgroundWorker worker)
        {
            // Runs on the worker thread. It only builds strings and posts them through
            // worker.ReportProgress, which delivers them to bgwUpdate_ProgressChanged on the UI
            // thread.
            int percent = 0;
            StringCollection messages = new StringCollection();
            
            // Integer percent of bytes processed. For example, 536870912 of 2147483648 bytes gives
            // 25. A zero size on either side leaves 0.
            if (procSize > 0 && totalSize > 0)
                percent = (int)(100 * procSize / totalSize);

            // Replaces the message3 argument. For the example above it reads "25 % Complete
            // (512.00 MB / 2.00 GB)".
            message3 = string.Format("{0} % Complete ({1} / {2})", (int)percent, CalcFileSize((long)procSize), CalcFileSize(totalSize));
            ResxLookup translator = new ResxLookup();
            // The translated step text. For the chunk-size step it is used as a format string,
            // with message2 filling its {0} placeholder.
            string message1Translated = translator.TranslateUpdateSteps(message1);
            // Message ID and Version Translation Processing
            string message1Translated2 = translator.TranslateUpdateSteps(message1);
            // For the chunk-size step the translated text is a format string and message2 is put
            // into its {0}.
            if(message1 == Sytavio.ClientDbUpdater.UpdateSteps.Chunk_size)
                    message1Translated2 = string.Format(message1Translated, message2);
            // The order step, detail, summary must match the indexes 0, 1 and 2 that
            // bgwUpdate_ProgressChanged reads.
            messages.Add(message1Translated2);
            messages.Add(message2);
            messages.Add(message3);

            // A percent above 100, which happens when procSize exceeds totalSize, is dropped
            // instead of reported.
            if (percent <= 100)
                worker.ReportProgress(percent, messages);
        }
        
        private string CalcFileSize(long numBytes)
        {
            // Units are tried from largest to smallest, and max shrinks by 1024 at each step.
            string[] sizes = { "GB", "MB", "KB", "Bytes" };
            long max = (long)Math.Pow(1024, sizes.Length - 1);
            foreach (string sz in sizes)
            {
                // Picks the first unit that numBytes strictly exceeds. For example, 1048577 gives
                // "1.00 MB", while exactly 1024 falls through to "1024.00 Bytes". Values of 0 and
                // 1 match no unit and give "0 Bytes".
                if (numBytes > max)
                    return string.Format("{0:0.00} {1}", decimal.Divide(numBytes, max), sz);
                max = max / 1024;
            }
            return "0 Bytes";
        }

        private void DisplayProgress(double percentDone, string sFeedbackMsg1, string sFeedbackMsg2, string sFeedbackMsg3)
        {
            // An empty message keeps the previous label text instead of clearing it.
            if (!string.IsNullOrEmpty(sFeedbackMsg1))
                lbl_FeedBackMsg1.Text = (sFeedbackMsg1);
            if (!string.IsNullOrEmpty(sFeedbackMsg2))
                lbl_FeedBackMsg2.Text = sFeedbackMsg2;
            // At 0 percent no estimate is possible, so the time-left label is reset.
            if (percentDone == 0)
                lbl_TimeLeftValue.Text = "00h:00m:00s";

            if (percentDone >= 0 && percentDone <= 100)
            {
                { 
                    // The percent arrives from e.ProgressPercentage, so the cast keeps its value.
                    newProgressBar1.Value = (int)percentDone;
                }
                { 
                    // Shows text such as "37 %" next to the bar.
                    lbl_PercentDone.Text = percentDone.ToString() + " %";
                }

                if (!string.IsNullOrEmpty(sFeedbackMsg1))
                {
                    // Keeps the step name, so reports without one still show it in the parent
                    // caption.
                    sFeedbackMsg1Bak = sFeedbackMsg1;
                }
                // The parent window's caption shows the step name followed by the byte summary.
                UpdateMainTitle(string.Format("{0} {1}", sFeedbackMsg1Bak, sFeedbackMsg3));
            }

            // The estimate starts at 1 percent, so the division below never divides by zero.
            if (percentDone >= 1 && percentDone <= 100)
            {
                // Show estimated remaining time
                double percentStep = percentDone - dOldPercent;

                
                // Assumes a steady rate: remaining time = elapsed * (100 - p) / p. For example,
                // 120 s elapsed at 25 % gives 120 * 75 / 25 = 360 s, shown as "00h:06m:00s".
                double dLeftTime =  dExpiredTime * (100 - percentDone) / percentDone;

                dOldPercent = percentDone;
                // Percents are integers here, so any change of 1 or more refreshes the estimate.
                // Repeated reports at the same percent leave it unchanged.
                if (percentStep >= 0.2 || percentStep <= -0.2)
                    lbl_TimeLeftValue.Text = GetTimeString(dLeftTime);
                
            }

        }

        /// <summary>
        /// Writes the MDI parent's caption. DisplayProgress, which calls it, runs on the UI thread
        /// through ProgressChanged.
        /// </summary>
        private void UpdateMainTitle(String message)
        {
            if (((MainForm)MdiParent).InvokeRequired)
            {
                UpdateMainTitle(message);
            }
            else
            {
                ((MainForm)MdiParent).Text = message;
            }
        }
            

        private void bgwUpdate_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread, so controls can be updated directly.
            double currentProgress = (double)e.ProgressPercentage;
            string feedbackMessage1 = string.Empty;
            string feedbackMessage2 = string.Empty;
            string feedbackMessage3 = string.Empty;
            // A report without a StringCollection, such as a bare percent, leaves the three
            // messages empty, so only the bar and percent change.
            if (e.UserState != null)
            {
                // The StringCollection built in ReportProgress holds exactly three entries: step,
                // detail and summary.
                StringCollection msgCollection = (StringCollection)e.UserState;
                feedbackMessage1 = msgCollection[0];
                feedbackMessage2 = msgCollection[1];
                feedbackMessage3 = msgCollection[2];
            }
            // Update progress bar and message for the End user.
            DisplayProgress(currentProgress, feedbackMessage1, feedbackMessage2, feedbackMessage3);
        }

        private void bgwUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Stops the elapsed-time timer before the labels are reset. A tick after this point
            // would overwrite them.
            if (stateTimer != null)
                stateTimer.Dispose();
            if (e.Error != null)
            {
                // An exception thrown out of DoWork is shown in txt_Result, and the parent caption
                // becomes ERROR.
                lbl_FeedBackMsg1.Text = @"ERROR";
                lbl_FeedBackMsg2.Text = string.Empty;
                txt_Result.Text = e.Error.Message;
                ((MainForm)MdiParent).Text = "ERROR";
            }
            else if (e.Cancelled)
            {
                // Next, handle the case where the user canceled 
                // the operation.
                // Note that due to a race condition in 
                // the DoWork event handler, the Cancelled
                // flag may not have been set, even though
                // CancelAsync was called.
                lbl_FeedBackMsg1.Text = Localization.Resources.frmUpdate_msgUpdateCanceled;
                // The cancelled branch resets the bar and percent as well as the messages.
                lbl_FeedBackMsg2.Text = string.Empty;
                txt_Result.Text = string.Empty;
                lbl_PercentDone.Text = "0%";
                newProgressBar1.Value = 0;
                ((MainForm)MdiParent).Text = Localization.Resources.frmUpdate_msgUpdateCanceled;
            }
            else if ((bool)e.Result == false)
            {
                // A false result with a download error leaves the labels unchanged here. A false
                // result with no AutoUpdateProcess shows nothing at all.
                if (AutoUpdateProcess != null)
                {
                    if (AutoUpdateProcess.autoUpdateDownloadError == false)
                    {
                        lbl_FeedBackMsg1.Text = @"ERROR";
                        lbl_FeedBackMsg2.Text = string.Empty;
                        txt_Result.Text = UpdateError;
                        // MistyRose marks the failure. btn_StartUpdate_Click sets the colour back
                        // to White on the next start.
                        txt_Result.BackColor = Color.MistyRose;
                        ((MainForm)MdiParent).Text = "ERROR";
                    }
                }
            }
            else
            {
                // Success: the bar is full, and any text the updater left in ErrorMessage is still
                // shown in txt_Result.
                lbl_FeedBackMsg1.Text = Localization.Resources.frmUpdate_msgUpdateOK;
                ((MainForm)MdiParent).Text = Localization.Resources.frmUpdate_msgUpdateOK;
                lbl_FeedBackMsg2.Text = string.Empty;
                lbl_PercentDone.Text = "100 %";
                newProgressBar1.Value = 100;
                txt_Result.Text = UpdateError;

                try
                {
                    // After an update, the database is checked again. If it is still empty, only
                    // Quick stays available, because Incremental and PNC are disabled.
                    DatabaseChecker localDBChecker = new DatabaseChecker();
                    // Local DB empty case
                    if (localDBChecker.IsEmpty())
                    {
                        rb_QuickUpdate.Checked = true;
                        rb_IncrementalUpdate.Enabled = false;
                        rb_PNCUpdate.Enabled = false;
                    }
                    else
                    {
                        rb_IncrementalUpdate.Enabled = true;
                        rb_PNCUpdate.Enabled = true;
                        ((MainForm)MdiParent).UpdateMainUINotificationBar(string.Format("({0})|({1})", Localization.Resources.frmMain_EmptyDatabase, Localization.Resources.frmMain_UpdateExpired));
                        // Refreshes the last-update label from ApplicationSettings.LastUpdateDate,
                        // using the same format and culture as on load.
                        lbl_LastUpdateValue.Text = ApplicationSettings.LastUpdateDate.ToString
                            ("ddd d MMM yyyy hh:mm:ss tt", CultureInfo.CreateSpecificCulture(ApplicationSettings.Program_LanguageID));
                    }
                        
                }
                catch(Exception ex)
                {
                    string sMessage = Program.Diagnostic.GetErrorMessage("", ex);
                    MessageBox.Show(sMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Every outcome ends here: the Start caption, the controls and the time-left label are
            // restored.
            btn_StartUpdate.Text = Localization.Resources.frmUpdate_btn_StartUpdate;
            EnableControls(true);
            lbl_TimeLeftValue.Text = "00h:00m:00s";
        }

        /// <summary>
        /// Thread safe UI update methods.
        /// </summary>
        /// <typeparam name="T">Values being passed back to the interface.</typeparam>
        /// <param name="whichControl">Control being updated.</param>
        /// <param name="value">Value being updated.</param>
        public void UpdateUIItemThreadSafe<T>(Control whichControl, T value)
        {
            // Called from the timer thread through DisplayElapsedTime. When the control needs
            // marshalling, the same call is repeated on the form's thread with Invoke, which
            // blocks the calling thread until it finishes. The type checks then run in order, and
            // the first matching one wins.
            try
            {
                if (whichControl.InvokeRequired)
                {
                    // Invoke needs a typed delegate, which UpdateDisplayValueDelegate<T> provides
                    // for this generic method.
                    Invoke(new UpdateDisplayValueDelegate<T>(UpdateUIItemThreadSafe), new object[] { whichControl, value });
                }

                else if (whichControl is Label)
                {
                    ((Label)whichControl).Text = Convert.ToString(value);
                }
                else if (whichControl is TextBox)
                {
                    ((TextBox)whichControl).Text = Convert.ToString(value);
                }
                else if (whichControl is ProgressBar)
                {
                    ((ProgressBar)whichControl).Value = Convert.ToInt32(value);
                }
                else if (whichControl is GroupBox)
                {
                    ((GroupBox)whichControl).Enabled = Convert.ToBoolean(value);
                }
                else if (whichControl is Button)
                {
                    ((Button)whichControl).Enabled = Convert.ToBoolean(value);
                }
                else if (whichControl is Form)
                {
                    ((Form)whichControl).Text = Convert.ToString(value);
                }
                else if (whichControl is CollapsiblePanel)
                {
                    ((CollapsiblePanel)whichControl).PanelTitle = Convert.ToString(value);
                }
            }
            catch (Exception)
            {
            }
        }

        private delegate void DisplayElapsedTimeCallback(string TimeInString);

        /// <summary>
        /// Matches UpdateUIItemThreadSafe's signature so the method can re-invoke itself on the UI
        /// thread.
        /// </summary>
        private delegate void UpdateDisplayValueDelegate<T>(Control control, T value);

        /// <summary>
        /// Function that sets the value of how long the update process has been running.  Implemented as thread safe.
        /// </summary>
        /// <param name="TimeInString">Time in string format 00:00:00 (hours, minutes, seconds)</param>
        public void DisplayElapsedTime(string TimeInString)
        {
            // Safe to call from any thread, because UpdateUIItemThreadSafe marshals to the UI
            // thread.
            UpdateUIItemThreadSafe<string>(lbl_TimeElapsedValue, TimeInString);
        }

        /// <summary>
        /// Timer callback on a thread-pool thread. It adds the wall time since the previous tick to
        /// dExpiredTime. For example, ticks at 10.0 s and 11.0 s add 1.0 s.
        /// </summary>
        public void SetElapsedTime(Object stateInfo)
        {
            double dOld, dNew;
            dNew = Environment.TickCount / 1000d;
            dOld = dNew - dOldTime;
            dExpiredTime += dOld;
            dOldTime = dNew;
            // The label is updated through the thread-aware path, because this callback never runs
            // on the UI thread.
            DisplayElapsedTime(GetTimeString(dExpiredTime));
        }

        private string GetTimeString(double dTotalTime)
        {
            // Splits seconds into hours, minutes and seconds. For example, 3725.4 gives 1 h, 2 min
            // and 5 s, shown as "01h:02m:05s". D2 pads to two digits, and hours above 99 simply
            // print more digits.
            int iHour = (int)Math.Floor(dTotalTime / 3600);
            int iMinute = (int)Math.Floor((dTotalTime - iHour * 3600) / 60);
            int iSecond = (int)Math.Floor((dTotalTime - iHour * 3600) % 60); 
            return (iHour.ToString("D2") + "h:" + iMinute.ToString("D2") + "m:" + iSecond.ToString("D2") + "s");
        }

        private void rb_LocalDB_SQLAuth_CheckedChanged(object sender, EventArgs e)
        {
            // Reacts only when this button becomes checked. The two authentication buttons exclude
            // each other, so one of the two handlers fires on every switch.
            if (rb_LocalDB_SQLAuth.Checked)
            {
                txt_LocalDB_UserID.Enabled = true;
                txt_LocalDB_Password.Enabled = true;
            }
        }

        private void rb_LocalDB_WinAuth_CheckedChanged(object sender, EventArgs e)
        {
            // Windows authentication needs no user name or password, so both boxes are disabled.
            if (rb_LocalDB_WinAuth.Checked)
            {
                txt_LocalDB_UserID.Enabled = false;
                txt_LocalDB_Password.Enabled = false;
            }
        }

        private void linkProxyServer_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The dialog is shown modally with this form as owner and disposed afterwards, because
            // ShowDialog does not dispose the form it shows.
            frmProxy dlgFrmProxy = new frmProxy();
            dlgFrmProxy.ShowDialog(this);
            dlgFrmProxy.Dispose();
        }

        public static bool ValidateServerCertificate(
                object sender,
                System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                System.Security.Cryptography.X509Certificates.X509Chain chain,
                System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // Accepts a server certificate only when there were no SSL policy errors.
            // GetWebRequest installs this as the process-wide callback.
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        private void rb_PNCUpdate_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for the button being checked and for the one being cleared, so
            // the bold style is set or removed either way.
            HighlighteRadioButton((RadioButton)sender);
            if (rb_PNCUpdate.Checked)
                txt_PNCList.Enabled = true;
            else
                txt_PNCList.Enabled = false;
        }

        private void HighlighteRadioButton(RadioButton rdb)
        {
            // Builds a new Font from the current one in the requested style; the previous Font
            // object is not disposed here.
            if (rdb.Checked)
                rdb.Font = new Font(rdb.Font, FontStyle.Bold);
            else
                rdb.Font = new Font(rdb.Font, FontStyle.Regular);
        }

        private string GetProgrammingLogFile(DateTime lastUpdateDate)
        {
            // Exports the current user's ProgrammingLog rows newer than lastUpdateDate to XML and
            // zips that file. It returns the zip path, and exceptions reach the caller after the
            // connection is closed.
            string zipFile;
            LocalDBConnection dbC = GetLocalConnection();
            SqlConnection cnLocal = dbC.Connection;
            string ZipDir = Program.supportFilesFolder;
            try
            {
                cnLocal.Open();
                SqlCommand cmdLocal = new SqlCommand();
                cmdLocal.Connection = cnLocal;
                cmdLocal.CommandType = CommandType.Text;
                // Parameters keep the user name and date out of the SQL text. The user name comes
                // from the saved settings, not from the text box.
                cmdLocal.CommandText = "SELECT * FROM ProgrammingLog WHERE UserName=@UserName AND EventDate > @LastUpdateDate";
                cmdLocal.Parameters.Add("@UserName", SqlDbType.NVarChar, 256).Value = ApplicationSettings.UserName;
                cmdLocal.Parameters.Add("@LastUpdateDate", SqlDbType.DateTime).Value = lastUpdateDate;
                SqlDataAdapter da = new SqlDataAdapter(cmdLocal);
                FastZip ZipTemp = new FastZip();
                // The DataSet name becomes the XML root element. Only the ProgrammingLog table is
                // filled into it.
                using (DataSet ds = new DataSet("Sidekick")) //only append ProgrammingLog table into xml
                {
                    da.Fill(ds, "ProgrammingLog");

                    var fileName = Path.Combine(ZipDir, "ProgrammingLog.xml");
                    // Writes the XML to Program.supportFilesFolder, replacing any earlier export
                    // of the same name.
                    ds.WriteXml(fileName);
                    zipFile = Path.Combine(ZipDir, "ProgrammingLog.zip");
                    // FastZip adds the files in ZipDir that match the filter, without recursing
                    // into subfolders, to ProgrammingLog.zip in the same folder.
                    ZipTemp.CreateZip(zipFile, ZipDir, false, "ProgrammingLog.xml");
                }
            }
            finally
            {
                // Closes the connection on success and on failure.
                if (cnLocal != null && cnLocal.State != ConnectionState.Closed)
                    cnLocal.Close();
            }
            return zipFile;
        }




        private void frmUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Puts back the parent caption saved on load, which progress messages had overwritten,
            // and re-enables the language menu.
            if (this.MdiParent != null && this.MdiParent is MainForm)
            {
                ((MainForm)this.MdiParent).Text = this.MainTitle;
                ((MainForm)MdiParent).menuItemLanguage.Enabled = true;

                LicenseHelper lh = new LicenseHelper();
                DatabaseChecker dbChecker = new DatabaseChecker();
                // The main feature menus are enabled only when the license has not expired, the
                // maximum time without an update has not passed, and the local database is not
                // empty.
                if (!lh.IsExpired && !dbChecker.IsMaximumNoUpdateTimeExpired() && !dbChecker.IsEmpty())
                {
                    ((MainForm)this.MdiParent).menuItemStartPage.Enabled = true;
                    ((MainForm)this.MdiParent).menuItemCommunication.Enabled = true;
                    ((MainForm)this.MdiParent).menuItemUtility.Enabled = true;
                    ((MainForm)this.MdiParent).menuItemBoardInformation.Enabled = true;
                }
                else
                {
                    ((MainForm)this.MdiParent).menuItemStartPage.Enabled = false;
                    ((MainForm)this.MdiParent).menuItemCommunication.Enabled = false;
                    ((MainForm)this.MdiParent).menuItemUtility.Enabled = false;
                    ((MainForm)this.MdiParent).menuItemBoardInformation.Enabled = false;
                }
            }

            // Releases the last auto-update checker. btn_StartUpdate_Click disposes earlier ones
            // before replacing them.
            if (AutoUpdateProcess != null)
                AutoUpdateProcess.Dispose();
        }

        // Used to Ask User Permission or Show Message from different thread
        public DialogResult SafeThreadMessageBox(string baseMessage, MessageBoxButtons buttons)
        {
            // Stays OK unless the delegate has run by the time ExecuteWithoutHandle returns. After
            // showing the message, the MDI parent is repainted.
            DialogResult result = DialogResult.OK;
            UIThreadMarshaler marshaler = new UIThreadMarshaler(this);
            marshaler.ExecuteWithoutHandle(new MethodInvoker(delegate
            {
                result = MessageBox.Show(baseMessage, Application.ProductName, buttons);
                if (MdiParent != null && MdiParent is MainForm)
                {
                    MdiParent.Refresh();
                }
            }));
            return result;
        }

        private bool CancelAutoUpdate(bool askForConfirmation)
        {
            // Acts only while an applicable manifest is downloading, with no error and no
            // completed download. In every other case it returns true without doing anything.
            bool bOk = true;
            // Is updating, but not completed
            if (AutoUpdateProcess != null && AutoUpdateProcess.currentManifest != null
                && AutoUpdateProcess.currentManifest.Apply == true
                && AutoUpdateProcess.bDownloadCompleted == false && AutoUpdateProcess.autoUpdateDownloadError == false)
            {
                DialogResult result = DialogResult.Yes;
                // When the download has already been cancelled, it is cancelled again without
                // asking.
                if (askForConfirmation && !AutoUpdateProcess.autoUpdateDownloadCancelled)
                {
                    result = MessageBox.Show(Localization.Resources.frmUpdate_msgCancelUpdate, Application.ProductName,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                }


                if (result == DialogResult.Yes)
                {
                    // Sets the flags before CancelDownload, so code reading them during the cancel
                    // sees the cancelled state.
                    AutoUpdateProcess.autoUpdateDownloadCancelled = true;
                    AutoUpdateProcess.autoUpdateDownloadError = false;
                    AutoUpdateProcess.updater.CancelDownload(AutoUpdateProcess.currentManifest);
                    // Resets the same labels and bar as a cancelled database update, including
                    // both time labels.
                    lbl_FeedBackMsg1.Text = Localization.Resources.frmUpdate_msgUpdateCanceled;
                    lbl_FeedBackMsg2.Text = string.Empty;
                    txt_Result.Text = string.Empty;
                    lbl_PercentDone.Text = "0%";
                    newProgressBar1.Value = 0;
                    lbl_TimeLeftValue.Text = "00h:00m:00s";
                    lbl_TimeElapsedValue.Text = "00h:00m:00s";
                    if (AutoUpdateProcess.stateTimer != null)
                    {
                        // Stops the timer before disposing it and clears both references, so later
                        // cancels skip this block.
                        AutoUpdateProcess.stateTimer.Change(Timeout.Infinite, Timeout.Infinite);
                        AutoUpdateProcess.stateTimer.Dispose();
                        AutoUpdateProcess.stateTimer = null;                        
                        AutoUpdateProcess.timerDelegate = null;
                    }
                    // The auto-update path does not pass through bgwUpdate_RunWorkerCompleted, so
                    // the controls are re-enabled here.
                    EnableControls(true);
                }
                else
                    bOk = false;
            }
            return bOk;
        }

        private void btn_AutoUpdate_Test_Click(object sender, EventArgs e)
        {
            // Tests the URL as typed, without validating or saving it first.
            System.Net.HttpWebResponse webResponse = null;

            try
            {
                // GetWebRequest also installs the certificate callback for the whole process.
                System.Net.WebRequest webRequest = GetWebRequest(txt_AutoUpdate_URL.Text);

                
                //If new version is not available throw a WebException naturally
                webResponse = (System.Net.HttpWebResponse)webRequest.GetResponse();                
                // HttpWebRequest.GetResponse throws WebException for error status codes, so
                // reaching this line means the manifest URL answered successfully.
                MessageBox.Show(Localization.Resources.frmUpdate_msgAutoUpdateOK, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                btn_AutoUpdate_Test.Image = Localization.Resources.testConnect25x25;
                
            }
            catch (Exception ex)
            {
                string sMessage = Program.Diagnostic.GetErrorMessage(Localization.Resources.frmUpdate_msgAutoUpdateError, ex);
                MessageBox.Show(sMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On any failure the button gets the exclamation image until a later test
                // succeeds.
                btn_AutoUpdate_Test.Image = Localization.Resources.exclamation_mark16x16;
            }
            finally
            {
                // Closing the response frees its connection; the response is null when GetResponse
                // threw.
                if (webResponse != null)
                    webResponse.Close();
            }
            
        }

        private System.Net.WebRequest GetWebRequest(string url)
        {
            // WebRequest.Create chooses the request type from the URL scheme.
            System.Net.WebRequest webRequest = System.Net.WebRequest.Create(url);
            // ServicePointManager.ServerCertificateValidationCallback is global, so this
            // assignment applies to every later HTTPS connection in the process, not only this
            // request.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(ValidateServerCertificate);
            return webRequest;
        }

        /// <summary>
        /// Web Server URL Validation
        /// </summary>
        private void txt_RemoteWS_URL_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The form's AutoValidate is EnablePreventFocusChange, so cancelling here keeps focus
            // in the box until the URL is valid.
            TextBox txt = sender as TextBox;
            if (!IsValidURL(txt.Text))
                e.Cancel = true;
        }

        /// <summary>
        /// FU Management Service URL Validation
        /// </summary>
        private void txt_FumsManagementUrl_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Same rule as the web service URL: an invalid value keeps the focus in the box.
            TextBox txt = sender as TextBox;
            if (!IsValidURL(txt.Text))
                e.Cancel = true;
        }

        private void txt_AutoUpdate_URL_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Same rule for the manifest URL.
            TextBox txt = sender as TextBox;
            if (!IsValidURL(txt.Text))
                e.Cancel = true;
        }

        private bool IsValidURL(string url)
        {
            // Accepts only the https scheme in lower case (the optional slash also lets a single
            // slash through). The host must use lower-case letters, digits, dots and hyphens,
            // followed by a 2 to 6 character suffix of letters or dots. An optional path may use
            // word characters, spaces, dots, hyphens and slashes. Ports, query strings and
            // upper-case hosts fail.
            Regex rx = new Regex(@"^https://?([\da-z\.-]+)\.([a-z\.]{2,6})([\/\w \.-]*)\/?$");
            if (!rx.IsMatch(url))
            {
                // Text starting with "https" gets the invalid-URL message; anything else,
                // including an empty box, gets the protocol message. Each failed validation shows
                // a dialog.
                MessageBox.Show(url.StartsWith("https") ? Localization.Resources.frmUpdate_msgInvalidUrl : Localization.Resources.frmUpdate_msgInvalidUrlProtocol, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        private bool IsValidWebServiceLogin()
        {
            bool bOk = true;
            // Compares against the empty string, so only a completely empty box fails. A box
            // holding only spaces counts as filled in.
            if (string.Compare(txt_RemoteWS_UserName.Text,string.Empty,StringComparison.OrdinalIgnoreCase)==0 || string.Compare(txt_RemoteWS_Password.Text,string.Empty,StringComparison.OrdinalIgnoreCase)==0)
            {
                bOk = false;
            }
            return bOk;
        }

        private void btnLockParam_Click(object sender, EventArgs e)
        {
            
        }

        private void unlockWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Tag 0 means unlocked, so a click locks the fields; any other value unlocks them.
            // LockUpdateParameters also updates the icon and the Tag.
            if ((int)lockStripItem.Tag == 0)
            {
                LockUpdateParameters(true);
                LockStatusStrip();
            }
            else
            {
                LockUpdateParameters(false);
                UnlockStatusStrip();
            }
        }

        private void num_RemoteWS_Timeout_KeyUp(object sender, KeyEventArgs e)
        {
           
        }

        private void num_RemoteWS_Timeout_ValueChanged(object sender, EventArgs e)
        {
            int i;
            // Parses the displayed Text, not Value. Text that is not a whole number resets Value
            // to the Minimum of 100.
            if (!int.TryParse(num_RemoteWS_Timeout.Text, out i))
            {
                num_RemoteWS_Timeout.Value = num_RemoteWS_Timeout.Minimum;
                return;
            }
            // Out-of-range text is replaced by the nearest limit. For example, typing 1500 becomes
            // 1000, and 50 becomes 100.
            if (i > num_RemoteWS_Timeout.Maximum)
                num_RemoteWS_Timeout.Text = num_RemoteWS_Timeout.Maximum.ToString();
            if (i < num_RemoteWS_Timeout.Minimum)
                num_RemoteWS_Timeout.Text = num_RemoteWS_Timeout.Minimum.ToString();
        }

        /// <summary>
        /// Stretches a picture box image while the mouse is over it; pb_img_MouseLeave centres it
        /// again.
        /// </summary>
        private void pb_img_MouseEnter(object sender, EventArgs e)
        {
            (sender as PictureBox).SizeMode = PictureBoxSizeMode.StretchImage;
        }

        private void pb_img_MouseLeave(object sender, EventArgs e)
        {
            (sender as PictureBox).SizeMode = PictureBoxSizeMode.CenterImage;
        }

        private void txt_RemoteWS_UserName_KeyDown(object sender, KeyEventArgs e)
        {
            // Shared by the settings text boxes: typing into a locked field shows the lock
            // warning.
            SetTipMessage(sender);
        }

        private void SetTipMessage(object sender)
        {
            // Acts only when the window is locked (Tag 1). The balloon tooltip is attached to the
            // control that received the key and appears when the pointer rests on it.
            if ((int)lockStripItem.Tag == 1)
            {
                toolTip1.IsBalloon = true;
                toolTip1.ToolTipTitle = Localization.Resources.frmUpdate_ToolStrip;
                toolTip1.ToolTipIcon = ToolTipIcon.Warning;
                toolTip1.SetToolTip((Control)sender, Localization.Resources.LockToolTip);
            }
        }

        private void txt_RemoteWS_Password_KeyDown(object sender, KeyEventArgs e)
        {
            SetTipMessage(sender);
        }

        private void txt_RemoteWS_URL_KeyDown(object sender, KeyEventArgs e)
        {
            SetTipMessage(sender);
        }

        private void txt_FUMS_URL_KeyDown(object sender, KeyEventArgs e)
        {
            SetTipMessage(sender);
        }

        private void txt_AutoUpdate_URL_KeyDown(object sender, KeyEventArgs e)
        {
            SetTipMessage(sender);
        }

        private void txt_LocalDB_DataSource_KeyDown(object sender, KeyEventArgs e)
        {
            SetTipMessage(sender);
        }

        private void txt_LocalDB_InitialCatalog_KeyDown(object sender, KeyEventArgs e)
        {
            SetTipMessage(sender);
        }

        private void txt_LocalDB_UserID_KeyDown(object sender, KeyEventArgs e)
        {
            SetTipMessage(sender);
        }

        private void txt_LocalDB_Password_KeyDown(object sender, KeyEventArgs e)
        {
            SetTipMessage(sender);
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // Disables the whole layout while validating and saving, so no other click gets in.
            // Nothing is saved when validation fails, and the result of SaveChanges is ignored.
            tableLayoutPanel4.Enabled = false;
            if (this.ValidateChildren())
            {
                SaveChanges();
            }
            tableLayoutPanel4.Enabled = true;
        }
    }
}
