/*
 * Serves as the MDI main window and runs the program's startup. The constructor creates the shared
 * Program objects, opens the data set manager, sets the culture, binds the status strip to
 * Program.currentStatus, localizes the menus and builds the title, leaving the operation menus
 * disabled. On Load the form shows a splash screen, minimizes itself and runs the license, local
 * database and disk space checks on backgroundWorker1. The completion handler closes the splash,
 * reports warnings, enables menus and opens the start page. Closing with children open goes
 * through HandleChildClosing and the shared Program.programCloseConfirm flag.
 */
using System.Reflection;
using System.ComponentModel;
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing;
using System.Diagnostics;
using System.IO;

using Sytavio.Sidekick.Diagnostics;
using Sytavio.RENBETIX.Sidekick.Common;
using System.Text.RegularExpressions;
using SidekickPC.Localization;
using Sytavio.RENBETIX.Sidekick.SidekickPC.Interfaces;
using System.Linq;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Base title built by SetTitleBar; ChangeTitleBar builds on it, and SetTitleBar then
		/// stores the longer title back here.
		/// </summary>
		private string originalTitle = string.Empty;
		#region Methods
		/// <summary>
		/// The order of calls matters: controls exist only after InitializeComponent,
		/// StatusStripBinding creates the Program.currentStatus that LoadMenuLabels writes to, and
		/// LoadMenuLabels must run after SetCulture. The background worker is only wired here;
		/// frmMain_Load starts it.
		/// </summary>
		public MainForm()
			{
			InitializeComponent();
			this.SetStyle(
				ControlStyles.UserPaint |
				ControlStyles.ResizeRedraw |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer, true);
			SetBackGroundColorofMDIForm();
			Program.Diagnostic = new cDiagnostic();
			Program.Test = new Sytavio.RENBETIX.Sidekick.SidekickPC.cTest();
			Program.TroubleShooting = new cTroubleshooting();
			// The shared tables and the adapters on the local database, for every screen after this.
			DataSetManager.Initialize();
			DataSetManager.setConnection();
			if (Program.Diagnostic != null)
				{
				Program.Diagnostic.SetCulture();
				}
			//Status strip
			StatusStripBinding();
			//Load menu labels after culture set
			LoadMenuLabels();
			this.Text = SetTitleBar();
			// These stay disabled until a startup check succeeds and
			// backgroundWorker1_RunWorkerCompleted enables Start Page, Communication, Utility and
			// Update. Board Information is enabled but sits under the disabled Utility menu.
			menuItemStartPage.Enabled = false;
			menuItemCommunication.Enabled = false;
			menuItemUpdate.Enabled = false;
			menuItemUtility.Enabled = false;
			menuItemBoardInformation.Enabled = true;
			SetFormSize();
			// Replaces the startup values StatusStripBinding just set with an empty port and an
			// undefined connection.
			Program.currentStatus.Activity = ActivityTypes.Idle;
			Program.currentStatus.COMPort = string.Empty;
			Program.currentStatus.Connection = StatusTypes.NotDefined;
			// Created in code rather than the designer; DoWork and RunWorkerCompleted carry the
			// startup sequence.
			backgroundWorker1 = new BackgroundWorker();
			backgroundWorker1.DoWork += backgroundWorker1_DoWork;
			backgroundWorker1.RunWorkerCompleted += backgroundWorker1_RunWorkerCompleted;
			backgroundWorker1.WorkerReportsProgress = true;
			backgroundWorker1.WorkerSupportsCancellation = true;
			}

		/// <summary>
		/// Replaces Program.currentStatus with a new Status and binds each label's Text to
		/// ActivityString, COMPort or ConnectionString by property name, with formatting on. Call
		/// it once: a second call would add a second Text binding to each label, which DataBindings
		/// rejects.
		/// </summary>
		private void StatusStripBinding()
			{
			Program.currentStatus = new Status();
			Program.currentStatus.Activity = ActivityTypes.Idle;
			Program.currentStatus.COMPort = "COM";
			Program.currentStatus.Connection = StatusTypes.Disconnected;
			ActivitybindingSource.DataSource = Program.currentStatus;
			bindableToolStripLabel1.DataBindings.Add(new Binding("Text", ActivitybindingSource, "ActivityString", true));
			bindableToolStripLabel2.DataBindings.Add(new Binding("Text", ActivitybindingSource, "COMPort", true));
			bindableToolStripLabel3.DataBindings.Add(new Binding("Text", ActivitybindingSource, "ConnectionString", true));
			DiagnElapsedTimeDisplay.Visible = false;
			TotalMsgDisplay.Visible = false;
			}

		/// <summary>
		/// Appends newPrefix and newFileFolderName to originalTitle and, past 150 characters, cuts
		/// the front of the folder name. Example: a 60-character head and a 120-character folder
		/// give 180, so the folder keeps its last 90 characters behind "...", 153 in all. If the
		/// head alone reaches 150, only originalTitle is returned.
		/// </summary>
		private string ChangeTitleBar(string newPrefix, string newFileFolderName)
			{
			string tempNewTitle = originalTitle + " " + newPrefix;
			string newTitle = tempNewTitle + newFileFolderName;
			if (newTitle.Length > 150)
				{
				int newTitleLength = 150 - tempNewTitle.Length;
				if (newTitleLength > 0)
					{
					string tempString;
					if (newFileFolderName.Length > newTitleLength)
						{
						tempString = "..." + newFileFolderName.Substring(newFileFolderName.Length - newTitleLength, newTitleLength);
						}
					else
						{
						tempString = newFileFolderName;
						}
					newTitle = tempNewTitle + tempString;
					}
				else
					{
					newTitle = originalTitle;
					}
				}
			return newTitle;
			}

		/// <summary>
		/// The MdiClient is the area that hosts MDI children; IsMdiContainer creates it, and it
		/// does not take the form's BackColor, so it is colored here.
		/// </summary>
		private void SetBackGroundColorofMDIForm()
			{
			foreach (Control ctrl in Controls)
				{
				if (ctrl is MdiClient)
					{
					ctrl.BackColor = Color.WhiteSmoke;
					}
				}
			}

		/// <summary>
		/// Builds the title from product name and version, marking web load test mode. In SDF debug
		/// mode it appends the DLL debug folder, labelled invalid when that folder does not exist.
		/// The result is both stored in originalTitle and returned.
		/// </summary>
		private string SetTitleBar()
			{
			if (Program.commandLineOptions.WebLoadTestMode)
				{
				originalTitle = Application.ProductName + " " + Application.ProductVersion + " WEB LOAD TEST MODE";
				}
			else
				{
				originalTitle = Application.ProductName + " " + Application.ProductVersion;
				}
			if (ApplicationSettings.SDFDebug)
				{
				bool isDirExist = false;
				// Any exception during the check counts as a missing folder.
				try
					{
					isDirExist = Directory.Exists(ApplicationSettings.DllDebugFolder);
					}
				catch
					{
					isDirExist = false;
					}

				if (isDirExist)
					{
					originalTitle = ChangeTitleBar(" - SDF Debug Mode - DLL Load Folder: ", ApplicationSettings.DllDebugFolder);
					}
				else
					{
					originalTitle = ChangeTitleBar(" - SDF Debug Mode - INVALID DLL Load Folder: ", ApplicationSettings.DllDebugFolder);
					}
				}
			return originalTitle;
			}

		/// <summary>
		/// Goes through SetControlEnabled so it can be called from any thread.
		/// </summary>
		private void EnableUpdateMenuItem(bool isLicensed)
			{
			SetControlEnabled(menuItemUpdate, isLicensed);
			}
		/// <summary>
		/// Null or empty messages show no box, so a startup check that returns an empty string
		/// raises no dialog.
		/// </summary>
		private void MessageBoxShow(string message, MessageBoxButtons boxbuttons, MessageBoxIcon boxicon)
			{
			if (!string.IsNullOrEmpty(message))
				{
				MessageBox.Show(message, Application.ProductName, boxbuttons, boxicon);
				}
			}

		/// <summary>
		/// Returns an empty string when the drive holding path has at least 5368709120 bytes (5 ×
		/// 1024³) free. Otherwise it returns a localized low-space warning ending in a new line,
		/// with the free space formatted by CalcFileSize. If path is not an existing file, path
		/// itself is returned as the message.
		/// </summary>
		private string CheckDiskSpace(string path)
			{
			string returnMessage = string.Empty;

			if (File.Exists(path))
				{
				DriveInfo drive = new DriveInfo(path);
				if (drive.AvailableFreeSpace < 5368709120)
					{
					returnMessage = string.Format(Resources.LowDiskSpace, drive.VolumeLabel, drive.Name, CalcFileSize(drive.AvailableFreeSpace)) + Environment.NewLine;
					}
				}
			else
				{
				returnMessage = path;
				}
			return returnMessage;
			}

		/// <summary>
		/// Appends both messages to the bar's text, separated by a blank line, and shows the bar.
		/// Calls from another thread are posted with BeginInvoke and return before the bar changes.
		/// Nothing happens when both messages are null or empty. Each shown call installs a new
		/// image list holding the information icon.
		/// </summary>
		public void ShowNotificationBar(string message1, string message2)
			{
			if (notificationbar.InvokeRequired)
				{
				notificationbar.BeginInvoke(new Action<string, string>(ShowNotificationBar), new object[] { message1, message2 });
				return;
				}
			if (!string.IsNullOrEmpty(message1) || !string.IsNullOrEmpty(message2))
				{
				notificationbar.SmallImageList = new ImageList();
				notificationbar.SmallImageList.Images.Add(Resources.Information);
				notificationbar.Text += message1 + Environment.NewLine + Environment.NewLine + message2;
				notificationbar.ImageIndex = 0;
				notificationbar.Show(false);
				}
			}

		/// <summary>
		/// Removes every match of the regular expression pattern, with ^ and $ matching at line
		/// ends, and hides the bar once no non-empty line remains. Literal text with regex
		/// characters needs escaping. Call it on the UI thread, since it does not marshal.
		/// </summary>
		public void UpdateMainUINotificationBar(string pattern)
			{
			if (notificationbar != null)
				{
				string tempText = Regex.Replace(notificationbar.Text, pattern, "", RegexOptions.Multiline);
				notificationbar.Text = tempText;
				string[] lines = tempText.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
				if (lines.Length == 0)
					{
					notificationbar.Visible = false;
					return;
					}
				notificationbar.Show(false);
				}
			}

		/// <summary>
		/// Picks the largest unit the value strictly exceeds, starting at 1024³ and dividing by
		/// 1024 per unit. Example: 1536 fails GB and MB, exceeds 1024 and prints "1.5 KB"; exactly
		/// 1024 prints "1024 Bytes"; 3221225472 prints "3 GB", because ##.# drops a zero fraction;
		/// 0 falls through to "0 Bytes".
		/// </summary>
		private string CalcFileSize(long numBytes)
			{
			string[] sizes = { "GB", "MB", "KB", "Bytes" };
			long maxSize = (long)Math.Pow(1024, sizes.Length - 1);

			foreach (string size in sizes)
				{
				if (numBytes > maxSize)
					{
					return string.Format("{0:##.#} {1}", decimal.Divide(numBytes, maxSize), size);
					}
				maxSize /= 1024;
				}
			return "0 Bytes";
			}

		/// <summary>
		/// Switches Start Page, Communication and the Utility menu together, and can be called from
		/// any thread.
		/// </summary>
		private void EnableOperationMenuItem(bool enable)
			{
			SetControlEnabled(menuItemStartPage, enable);
			SetControlEnabled(menuItemCommunication, enable);
			SetControlEnabled(menuItemUtility, enable);
			}

		/// <summary>
		/// pMenu must be a ToolStripMenuItem, since the cast runs before the thread check. Off the
		/// UI thread the call is repeated through Invoke, which blocks until the UI thread has
		/// applied it.
		/// </summary>
		private void SetControlEnabled(object pMenu, bool bEnable)
			{
			ToolStripMenuItem menu = (ToolStripMenuItem)pMenu;
			if (this.InvokeRequired == true)
				{
				this.Invoke(new MenuEnableDelegate(SetControlEnabled), new object[] { pMenu, bEnable });
				return;
				}
			menu.Enabled = bEnable;
			}

		delegate void MenuEnableDelegate(object pMenu, bool bEnable);

		/// <summary>
		/// Scales the current size by the screen's working area against a 1440×900 reference.
		/// Example: on a 1920×1040 area an 800×730 form becomes 1066×843. On smaller areas the
		/// result cannot go below the designer's MinimumSize.
		/// </summary>
		private void SetFormSize()
			{
			if (this.InvokeRequired)
				{
				this.Invoke(new SetFormSizeInvoker(SetFormSize), (object[])null);
				return;
				}

			float scaleWidth, scaleHeight;

			Rectangle rect = Screen.GetWorkingArea(this);

			scaleWidth = rect.Width / 1440f;
			scaleHeight = Screen.GetWorkingArea(this).Height / 900f;
			this.Height = (int)(this.Height * scaleHeight);
			this.Width = (int)(this.Width * scaleWidth);
			}

		delegate void SetFormSizeInvoker();

		/// <summary>
		/// Runs on a pool thread. SetCulture is called on this thread before any resource strings
		/// are read. Exceptions from StartupConsumingOperation are not caught here and reach the
		/// completion handler as e.Error.
		/// </summary>
		private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
			{
			Program.Diagnostic.SetCulture();
			BackgroundWorker obj = (BackgroundWorker)sender;
			e.Result = StartupConsumingOperation(obj);
			if (obj.CancellationPending)
				{
				e.Cancel = true;
				}
			}

		/// <summary>
		/// Runs the steps in a fixed order: folder rights, license, local database, disk space,
		/// updating the splash text before each check. Each check yields a message that is empty
		/// when there is nothing to report, and all three return in one StartupResultMessage.
		/// </summary>
		private StartupResultMessage StartupConsumingOperation(BackgroundWorker worker)
			{
			//NTFS Rights Adder
			NTFSRightsAdder.AddNTFSRightsToFolder(Program.supportFilesFolder);
			//Check License
			SplashScreen.SetStatus(Resources.SplashScreen_CheckingLicense, false);
			LicenseHelper licenseHelper = new LicenseHelper();
			string licenseMessage = licenseHelper.CheckLicenseStatus(false);
			//Check Local database
			SplashScreen.SetStatus(Resources.SplashScreen_CheckingLocaldb, false);
			DatabaseChecker dbChecker = new DatabaseChecker();
			string localDatabaseMessage = dbChecker.Check();
			//Check Disk Space
			SplashScreen.SetStatus(Resources.SplashScreen_CheckingDisk, false);
			string diskSpaceMessage = string.Empty;
			diskSpaceMessage += CheckDiskSpace(Application.ExecutablePath);
			return new StartupResultMessage() { LicenseMessage = licenseMessage, LocalDatabaseMessage = localDatabaseMessage, DiskSpaceMessage = diskSpaceMessage };
			}

		/// <summary>
		/// Carries the three check messages from the worker thread to
		/// backgroundWorker1_RunWorkerCompleted.
		/// </summary>
		private class StartupResultMessage
			{
			public string LicenseMessage { get; set; }
			public string LocalDatabaseMessage { get; set; }
			public string DiskSpaceMessage { get; set; }
			}

		/// <summary>
		/// Runs on the UI thread, because frmMain_Load started the worker there, and restores the
		/// window minimized behind the splash. A failure leaves the operation menus disabled, with
		/// Update off for a license error and on for a SQL connection error. A cancelled run
		/// changes nothing. On success, license and database warnings appear as boxes in that
		/// order, database and disk messages go to the notification bar, and the menus are enabled.
		/// </summary>
		private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
			{
			SplashScreen.CloseForm();
			this.WindowState = FormWindowState.Maximized;
			 Activate();
			if (e.Error != null)
				{
				if (e.Error is NotLicensedException)
					{
					EnableUpdateMenuItem(false);
					}
				if (e.Error is SqlConnectionException)
					{
					EnableUpdateMenuItem(true);
					}
				EnableOperationMenuItem(false);
				MessageBoxShow(e.Error.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			else if (e.Cancelled)
				{
				// Do nothing
				}
			else
				{
				StartupResultMessage result = (StartupResultMessage)e.Result;
				MessageBoxShow(result.LicenseMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				MessageBoxShow(result.LocalDatabaseMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				ShowNotificationBar(result.LocalDatabaseMessage, result.DiskSpaceMessage);
				EnableUpdateMenuItem(true);
				EnableOperationMenuItem(true);
				FormActivator.Open<frmStart>();
				}
			}
		#endregion

		#region EventHandlers

		/// <summary>
		/// Close raises FormClosing, so frmMain_FormClosing decides whether the exit goes ahead.
		/// </summary>
		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
			{
			Close();
			}

		/// <summary>
		/// Resets the shared status labels to idle before the start page opens.
		/// </summary>
		private void menuItemStartPage_Click(object sender, EventArgs e)
			{
			Program.currentStatus.Update(ActivityTypes.Idle, string.Empty, StatusTypes.NotDefined);
			FormActivator.Open<frmStart>();
			}

		// Hide the Window separator if there are only the standard items in the Window menu
		private void menuItemWindow_DropDownOpening(object sender, EventArgs e)
			{
			// Five is the designer's item count: four commands and the separator. Because
			// menu.MdiWindowListItem points here, the framework appends one entry per open child,
			// so a higher count means children are listed.
			if (menuItemWindow.DropDownItems.Count == 5)
				menuItemWindowSeparator.Visible = false;
			else
				menuItemWindowSeparator.Visible = true;
			}

		private void menuItemCommunication_Click(object sender, EventArgs e)
			{
			// Refused while any form implementing IConfiguration or IDiagnostic is open.
			if (Application.OpenForms.OfType<IConfiguration>().Count() > 0 || Application.OpenForms.OfType<IDiagnostic>().Count() > 0)
				{
				MessageBox.Show(Resources.frmStart_CloseBeforeChangeSpeedWarning, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
				}

			Program.currentStatus.Update(ActivityTypes.Idle, string.Empty, StatusTypes.NotDefined);
			FormActivator.Open<frmComm>();

			}

		private void menuItemLanguage_Click(object sender, EventArgs e)
			{
			// Almost every child form type blocks a language change; a form type not named here
			// can stay open while frmLanguage opens.
			if (Application.OpenForms.OfType<IConfiguration>().Count() > 0 || Application.OpenForms.OfType<IDiagnostic>().Count() > 0
				|| Application.OpenForms.OfType<IOffLine>().Count() > 0 || Application.OpenForms.OfType<frmComm>().Any()
				|| Application.OpenForms.OfType<frmUpdate>().Any() || Application.OpenForms.OfType<frmLicenseManager>().Any()
				|| Application.OpenForms.OfType<frmProxy>().Any() || Application.OpenForms.OfType<frmAbout>().Any()
				|| Application.OpenForms.OfType<frmBoardInformation>().Any())
				{
				MessageBox.Show(Resources.frmStart_CloseBeforeChangeLanguageWarning, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
				}

			Program.currentStatus.Update(ActivityTypes.Idle, string.Empty, StatusTypes.NotDefined);

			FormActivator.Open<frmLanguage>();

			}

		private void menuItemCascade_Click(object sender, EventArgs e)
			{
			LayoutMdi(MdiLayout.Cascade);
			}

		private void menuItemTileHorizontal_Click(object sender, EventArgs e)
			{
			LayoutMdi(MdiLayout.TileHorizontal);
			}

		private void menuItemTileVertical_Click(object sender, EventArgs e)
			{
			LayoutMdi(MdiLayout.TileVertical);
			}

		private void menuItemCloseAll_Click(object sender, EventArgs e)
			{
			// MdiChildren returns a copy of the array, so closing forms does not disturb the loop;
			// each child may still cancel its own close.
			foreach (Form childForm in MdiChildren)
				{
				childForm.Close();
				}
			}

		private void menuItemAbout_Click(object sender, EventArgs e)
			{
			FormActivator.Open<frmAbout>();

			}

		private void menuItemUpdate_Click(object sender, EventArgs e)
			{
			// Blocked by open configuration or diagnostic forms. Otherwise the newest start page
			// is closed and four menu items are disabled before the update form opens.
			if (Application.OpenForms.OfType<IConfiguration>().Count() > 0 || Application.OpenForms.OfType<IDiagnostic>().Count() > 0)
				{
				MessageBox.Show(Resources.frmStart_CloseBeforeUpdate, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
				}
			if (Application.OpenForms.OfType<frmStart>().Any())
				{
				Application.OpenForms.OfType<frmStart>().Last().Close();
				}
			menuItemStartPage.Enabled = false;
			menuItemLanguage.Enabled = false;
			menuItemCommunication.Enabled = false;
			menuItemBoardInformation.Enabled = false;
			FormActivator.Open<frmUpdate>();
			}

		private void menuItemLicenseManager_Click(object sender, EventArgs e)
			{
			// Uses the same configuration and diagnostic check as Update.
			if (Application.OpenForms.OfType<IConfiguration>().Count() > 0 || Application.OpenForms.OfType<IDiagnostic>().Count() > 0)
				{
				MessageBox.Show(Resources.frmStart_CloseBeforeManageLicense, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
				}
			FormActivator.Open<frmLicenseManager>();
			}

		private void menuItemProxySettings_Click(object sender, EventArgs e)
			{
			FormActivator.Open<frmProxy>();
			}

		private void menuItemBoardInformation_Click(object sender, EventArgs e)
			{
			// An open board form is focused rather than opened a second time. Otherwise the SQL
			// connection is tested first, and its error is shown if the test fails. A new form is
			// parented to the last open MainForm and shown by Visualize.
			Cursor = Cursors.WaitCursor;


			//Reactivates Board Information if it is open
			if (Application.OpenForms.OfType<frmBoardInformation>().Any())
				{
				frmBoardInformation brdinfo = Application.OpenForms.OfType<frmBoardInformation>().LastOrDefault();
				brdinfo.Focus();
				}
			else
				{
				DatabaseChecker dbChecker = new DatabaseChecker();
				if (dbChecker.IsSQLConnectionAvailable())
					{
					frmBoardInformation boardInfo = new frmBoardInformation
						{
							MdiParent = Application.OpenForms.OfType<MainForm>().Last()
						};
					boardInfo.Visualize();
					}
				else
					{
					MessageBox.Show(dbChecker.ConnectionError, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			Cursor = Cursors.Default;
			}
		#endregion

		#region Events
		private void frmMain_Load(object sender, EventArgs e)
			{
			// IsBusy keeps a repeated Load from starting the worker twice. The window stays
			// minimized behind the splash until backgroundWorker1_RunWorkerCompleted maximizes it.
			if (!backgroundWorker1.IsBusy)
				{
				SplashScreen.ShowSplashScreen();
				this.WindowState = FormWindowState.Minimized;
				backgroundWorker1.RunWorkerAsync();
				}
			}

		protected override void OnClosed(EventArgs e)
			{
			base.OnClosed(e);
			}
		private void frmMain_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
			{
			// With no children the form closes at once. With children but none active,
			// HandleChildClosing asks for confirmation. With an active child, the close goes ahead
			// only if Program.programCloseConfirm is already true, which HandleChildClosing sets
			// on a Yes answer.
			if (MdiChildren.Count() > 0)
				{
				if (this.ActiveMdiChild == null)
					{
					HandleChildClosing(this, e);
					}
				else
					{
					if (Program.programCloseConfirm == false)
						{
						e.Cancel = true;
						}
					}
				}
			// The exit date is saved only when the close is not cancelled; a failed save is shown
			// but does not stop the close.
			if (!e.Cancel)
				{
				try
					{
                    ApplicationSettings.LastExitDate = DateTime.Now;
					}
				catch (Exception x)
					{
					MessageBox.Show(x.Message);
					}
				}
			}

		private void Main_Layout(object sender, LayoutEventArgs e)
			{
			}
		#endregion

		#region "Procedures"

		/// <summary>
		/// Sets every menu caption from Resources in the culture SetCulture selects, hides the
		/// notification bar and resets the activity. Program.Diagnostic and Program.currentStatus
		/// must already exist, as the constructor ensures before calling it.
		/// </summary>
		public void LoadMenuLabels()
			{
			Program.Diagnostic.SetCulture();

			string tempConfigMenuHeader = Resources.frmMain_Configuration;
			string tempDiagnosticMenuHeader = Resources.frmMain_Diagnostic;

			menuItemFile.Text = Resources.frmMain_MenuItemFile;
			menuItemStartPage.Text = Resources.frmMain_MenuItemStartPage;
			menuItemExit.Text = Resources.frmMain_MenuItemExit;

			menuItemOptions.Text = Resources.frmMain_MenuItemOptions;
			menuItemCommunication.Text = Resources.frmMain_MenuItemCommunication;
			menuItemLanguage.Text = Resources.frmMain_MenuItemLanguage;

			menuItemCommands.Text = Resources.frmMain_MenuItemCommands;
			menuItemUpdate.Text = Resources.frmMain_MenuItemUpdate;
			menuItemLicenseManager.Text = Resources.frmMain_MenuItemLicenseManager;
			menuItemInternetSettings.Text = Resources.frmMain_MenuItemInternetSettings;

			menuItemWindow.Text = Resources.frmMain_MenuItemWindow;
			menuItemCascade.Text = Resources.frmMain_MenuItemCascade;
			menuItemTileHorizontal.Text = Resources.frmMain_MenuItemTileHorizontal;
			menuItemTileVertical.Text = Resources.frmMain_MenuItemTileVertical;
			menuItemCloseAll.Text = Resources.frmMain_MenuItemCloseAll;

			menuItemUtility.Text = Resources.frmMain_MenuItemUtility;
			menuItemBoardInformation.Text = Resources.frmMain_MenuItemBoardInformation;

			menuItemHelp.Text = Resources.frmMain_MenuItemHelp;
			menuItemAbout.Text = Resources.frmMain_MenuItemAbout;
			notificationbar.Visible = false;
			//Status strip
			Program.currentStatus.Activity = ActivityTypes.Idle;
			}

		/// <summary>
		/// Asks Yes/No and stores the answer in Program.programCloseConfirm, which
		/// frmMain_FormClosing also reads. On Yes it stops the current troubleshooting procedure
		/// and test, closes every undisposed MDI child and then this form; on No it cancels e.
		/// Exceptions are shown by type rather than passed on.
		/// </summary>
		public void HandleChildClosing(Form frmChild, System.Windows.Forms.FormClosingEventArgs e)
			{
			try
				{
					if (MessageBox.Show(Resources.Global_CloseMessage, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
					{
						Program.programCloseConfirm = true;
					}
					else
					{
						Program.programCloseConfirm = false;
					}

					if (Program.programCloseConfirm)
						{
						if (Program.TroubleShooting != null)
							{
							Program.TroubleShooting.StopCurrentTroubleshootingProcedure();
							}
						if (Program.Test != null)
							{
							Program.Test.StopCurrentTest();
							}
						// MdiChildren is a copy, so closing children inside the loop does not
						// change the array.
						Form[] formToCheck = MdiChildren;

						if (formToCheck != null && formToCheck.Length > 0)
							{
							for (int i = 0; i < formToCheck.Length; i++)
								{
								Form choseForm = formToCheck[i] as Form;
								if (choseForm != null && choseForm.IsDisposed == false)
									{
									choseForm.Close();
									}
								}
							}
						this.Close();
						}
					else
						{
						e.Cancel = true;
						}
				}
			catch (HostInterfaceException ex)
				{
				MessageBox.Show(ex.Source + Environment.NewLine + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			catch (cDiagnostic.SideKickException skEx)
				{
				MessageBox.Show(skEx.SideKickMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			catch (Exception ex)
				{
				string message = Program.Diagnostic.GetErrorMessage(string.Empty, ex);
				MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			finally
				{
				// Once Yes was answered, this cleanup runs even after an exception above.
				if (Program.programCloseConfirm)
					{
					//Cleanup troubleshooting step images in the Images folder
					string sAppPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
					string sImagesPath = Path.Combine(sAppPath, "Images");
					string sTempPath = Path.Combine(sImagesPath, "TroubleshootingSteps");
					string sDeletePath;
					// For an assembly in folder A this resolves to
					// A\Images\TroubleshootingSteps\StepImages. Only files directly inside it are
					// deleted, not subfolders.
					sDeletePath = sDeletePath = Path.Combine(Path.GetDirectoryName(sTempPath), @"TroubleshootingSteps\StepImages");
					if (Directory.Exists(sDeletePath))
						{
						DirectoryInfo di = new DirectoryInfo(sDeletePath);
						foreach (FileInfo file in di.GetFiles())
							{
							file.Delete();
							}
						}
					}
				}
			}
		#endregion
		}
	}
