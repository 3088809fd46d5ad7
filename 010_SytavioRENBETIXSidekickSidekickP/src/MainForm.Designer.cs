using System;
namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
	partial class MainForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)

			{
			if (disposing && (components != null))
				{
				components.Dispose();
				}
			base.Dispose(disposing);
			}

		#region Windows Form Designer generated code

		///         <summary>
		/// Required method for Designer support
		///         - do not modify the contents of this method with the code editor.
		///         </summary>
		private void InitializeComponent()
			{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.menuItemFile = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemStartPage = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemExit = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemOptions = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemCommunication = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemLanguage = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemWindow = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemCascade = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemTileHorizontal = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemTileVertical = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemCloseAll = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemWindowSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.menu = new System.Windows.Forms.MenuStrip();
			this.menuItemCommands = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemUpdate = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemLicenseManager = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemInternetSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemUtility = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemBoardInformation = new System.Windows.Forms.ToolStripMenuItem();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.statusStripDiagn = new System.Windows.Forms.StatusStrip();
			this.TotalMsgDisplay = new System.Windows.Forms.ToolStripStatusLabel();
			this.DiagnElapsedTimeDisplay = new System.Windows.Forms.ToolStripStatusLabel();
			this.ActivitybindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.bindableToolStripLabel1 = new Sytavio.RENBETIX.Sidekick.SidekickPC.BindableToolStripLabel();
			this.bindableToolStripLabel2 = new Sytavio.RENBETIX.Sidekick.SidekickPC.BindableToolStripLabel();
			this.bindableToolStripLabel3 = new Sytavio.RENBETIX.Sidekick.SidekickPC.BindableToolStripLabel();
			this.notificationbar = new WinComponents.Controls.NotificationBar();
			this.menu.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.statusStripDiagn.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ActivitybindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// menuItemFile
			// 
			this.menuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemStartPage,
            this.menuItemExit});
			this.menuItemFile.Name = "menuItemFile";
			this.menuItemFile.Size = new System.Drawing.Size(37, 20);
			this.menuItemFile.Text = "&File";
			this.menuItemFile.ToolTipText = "File";
			// 
			// menuItemStartPage
			// 
			this.menuItemStartPage.Enabled = false;
			this.menuItemStartPage.Name = "menuItemStartPage";
			this.menuItemStartPage.Size = new System.Drawing.Size(127, 22);
			this.menuItemStartPage.Text = "&Start Page";
			this.menuItemStartPage.ToolTipText = "Start Page";
			this.menuItemStartPage.Click += new System.EventHandler(this.menuItemStartPage_Click);
			// 
			// menuItemExit
			// 
			this.menuItemExit.Name = "menuItemExit";
			this.menuItemExit.Size = new System.Drawing.Size(127, 22);
			this.menuItemExit.Text = "E&xit";
			this.menuItemExit.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// menuItemOptions
			// 
			this.menuItemOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemCommunication,
            this.menuItemLanguage});
			this.menuItemOptions.Name = "menuItemOptions";
			this.menuItemOptions.Size = new System.Drawing.Size(61, 20);
			this.menuItemOptions.Text = "&Options";
			this.menuItemOptions.ToolTipText = "Options";
			// 
			// menuItemCommunication
			// 
			this.menuItemCommunication.Enabled = false;
			this.menuItemCommunication.Name = "menuItemCommunication";
			this.menuItemCommunication.Size = new System.Drawing.Size(161, 22);
			this.menuItemCommunication.Text = "&Communication";
			this.menuItemCommunication.ToolTipText = "Communication";
			this.menuItemCommunication.Click += new System.EventHandler(this.menuItemCommunication_Click);
			// 
			// menuItemLanguage
			// 
			this.menuItemLanguage.Name = "menuItemLanguage";
			this.menuItemLanguage.Size = new System.Drawing.Size(161, 22);
			this.menuItemLanguage.Text = "&Language";
			this.menuItemLanguage.ToolTipText = "Language";
			this.menuItemLanguage.Click += new System.EventHandler(this.menuItemLanguage_Click);
			// 
			// menuItemWindow
			// 
			this.menuItemWindow.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemCascade,
            this.menuItemTileHorizontal,
            this.menuItemTileVertical,
            this.menuItemCloseAll,
            this.menuItemWindowSeparator});
			this.menuItemWindow.Name = "menuItemWindow";
			this.menuItemWindow.Size = new System.Drawing.Size(63, 20);
			this.menuItemWindow.Text = "&Window";
			this.menuItemWindow.ToolTipText = "Window";
			this.menuItemWindow.DropDownOpening += new System.EventHandler(this.menuItemWindow_DropDownOpening);
			// 
			// menuItemCascade
			// 
			this.menuItemCascade.Name = "menuItemCascade";
			this.menuItemCascade.Size = new System.Drawing.Size(151, 22);
			this.menuItemCascade.Text = "Cascade";
			this.menuItemCascade.ToolTipText = "&Cascade";
			this.menuItemCascade.Click += new System.EventHandler(this.menuItemCascade_Click);
			// 
			// menuItemTileHorizontal
			// 
			this.menuItemTileHorizontal.Name = "menuItemTileHorizontal";
			this.menuItemTileHorizontal.Size = new System.Drawing.Size(151, 22);
			this.menuItemTileHorizontal.Text = "Tile Horizontal";
			this.menuItemTileHorizontal.ToolTipText = "Tile &Horizontal";
			this.menuItemTileHorizontal.Click += new System.EventHandler(this.menuItemTileHorizontal_Click);
			// 
			// menuItemTileVertical
			// 
			this.menuItemTileVertical.Name = "menuItemTileVertical";
			this.menuItemTileVertical.Size = new System.Drawing.Size(151, 22);
			this.menuItemTileVertical.Text = "Tile Vertical";
			this.menuItemTileVertical.ToolTipText = "Tile &Vertical";
			this.menuItemTileVertical.Click += new System.EventHandler(this.menuItemTileVertical_Click);
			// 
			// menuItemCloseAll
			// 
			this.menuItemCloseAll.Name = "menuItemCloseAll";
			this.menuItemCloseAll.Size = new System.Drawing.Size(151, 22);
			this.menuItemCloseAll.Text = "Close All";
			this.menuItemCloseAll.ToolTipText = "Close &All";
			this.menuItemCloseAll.Click += new System.EventHandler(this.menuItemCloseAll_Click);
			// 
			// menuItemWindowSeparator
			// 
			this.menuItemWindowSeparator.Name = "menuItemWindowSeparator";
			this.menuItemWindowSeparator.Size = new System.Drawing.Size(148, 6);
			// 
			// menuItemHelp
			// 
			this.menuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemAbout});
			this.menuItemHelp.Name = "menuItemHelp";
			this.menuItemHelp.Size = new System.Drawing.Size(44, 20);
			this.menuItemHelp.Text = "&Help";
			this.menuItemHelp.ToolTipText = "Help";
			// 
			// menuItemAbout
			// 
			this.menuItemAbout.Name = "menuItemAbout";
			this.menuItemAbout.Size = new System.Drawing.Size(107, 22);
			this.menuItemAbout.Text = "&About";
			this.menuItemAbout.ToolTipText = "About";
			this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
			// 
			// menu
			// 
			this.menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemFile,
            this.menuItemOptions,
            this.menuItemCommands,
            this.menuItemWindow,
            this.menuItemUtility,
            this.menuItemHelp});
			this.menu.Location = new System.Drawing.Point(0, 0);
			this.menu.MdiWindowListItem = this.menuItemWindow;
			this.menu.Name = "menu";
			this.menu.Size = new System.Drawing.Size(784, 24);
			this.menu.TabIndex = 1;
			this.menu.Text = "Main Menu";
			// 
			// menuItemCommands
			// 
			this.menuItemCommands.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemUpdate,
            this.menuItemLicenseManager,
            this.menuItemInternetSettings});
			this.menuItemCommands.Name = "menuItemCommands";
			this.menuItemCommands.Size = new System.Drawing.Size(81, 20);
			this.menuItemCommands.Text = "&Commands";
			// 
			// menuItemUpdate
			// 
			this.menuItemUpdate.Enabled = false;
			this.menuItemUpdate.Name = "menuItemUpdate";
			this.menuItemUpdate.Size = new System.Drawing.Size(163, 22);
			this.menuItemUpdate.Text = "Update";
			this.menuItemUpdate.Click += new System.EventHandler(this.menuItemUpdate_Click);
			// 
			// menuItemLicenseManager
			// 
			this.menuItemLicenseManager.Name = "menuItemLicenseManager";
			this.menuItemLicenseManager.Size = new System.Drawing.Size(163, 22);
			this.menuItemLicenseManager.Text = "License Manager";
			this.menuItemLicenseManager.Click += new System.EventHandler(this.menuItemLicenseManager_Click);
			// 
			// menuItemInternetSettings
			// 
			this.menuItemInternetSettings.Name = "menuItemInternetSettings";
			this.menuItemInternetSettings.Size = new System.Drawing.Size(163, 22);
			this.menuItemInternetSettings.Text = "Internet Settings";
			this.menuItemInternetSettings.Click += new System.EventHandler(this.menuItemProxySettings_Click);
			// 
			// menuItemUtility
			// 
			this.menuItemUtility.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemBoardInformation});
			this.menuItemUtility.Name = "menuItemUtility";
			this.menuItemUtility.Size = new System.Drawing.Size(50, 20);
			this.menuItemUtility.Text = "Utility";
			// 
			// menuItemBoardInformation
			// 
			this.menuItemBoardInformation.Name = "menuItemBoardInformation";
			this.menuItemBoardInformation.Size = new System.Drawing.Size(171, 22);
			this.menuItemBoardInformation.Text = "Board Information";
			this.menuItemBoardInformation.Click += new System.EventHandler(this.menuItemBoardInformation_Click);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.statusStripDiagn);
			this.tableLayoutPanel1.Controls.Add(this.statusStrip1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 648);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 48.64864F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 51.35135F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(784, 44);
			this.tableLayoutPanel1.TabIndex = 5;
            // 
            // statusStripDiagn
            // 
            this.statusStripDiagn.BackColor = System.Drawing.SystemColors.Control;
			this.statusStripDiagn.GripMargin = new System.Windows.Forms.Padding(0);
			this.statusStripDiagn.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TotalMsgDisplay,
            this.DiagnElapsedTimeDisplay});
			this.statusStripDiagn.Location = new System.Drawing.Point(0, 0);
			this.statusStripDiagn.Name = "statusStripDiagn";
			this.statusStripDiagn.ShowItemToolTips = true;
			this.statusStripDiagn.Size = new System.Drawing.Size(784, 21);
			this.statusStripDiagn.TabIndex = 6;
			this.statusStripDiagn.Text = "statusStrip1";
			// 
			// TotalMsgDisplay
			// 
			this.TotalMsgDisplay.AutoSize = false;
			this.TotalMsgDisplay.Font = new System.Drawing.Font("Segoe UI Semilight", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.TotalMsgDisplay.Name = "TotalMsgDisplay";
			this.TotalMsgDisplay.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
			this.TotalMsgDisplay.Size = new System.Drawing.Size(385, 16);
			this.TotalMsgDisplay.Spring = true;
			this.TotalMsgDisplay.Text = "Total msg";
			this.TotalMsgDisplay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// DiagnElapsedTimeDisplay
			// 
			this.DiagnElapsedTimeDisplay.AutoSize = false;
			this.DiagnElapsedTimeDisplay.DoubleClickEnabled = true;
			this.DiagnElapsedTimeDisplay.Font = new System.Drawing.Font("Segoe UI Semilight", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.DiagnElapsedTimeDisplay.Name = "DiagnElapsedTimeDisplay";
			this.DiagnElapsedTimeDisplay.Size = new System.Drawing.Size(384, 16);
			this.DiagnElapsedTimeDisplay.Text = "00:00:00";
			this.DiagnElapsedTimeDisplay.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// statusStrip1
			// 
			this.statusStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.statusStrip1.Font = new System.Drawing.Font("Segoe UI Semilight", 12F);
			this.statusStrip1.GripMargin = new System.Windows.Forms.Padding(0);
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bindableToolStripLabel1,
            this.bindableToolStripLabel2,
            this.bindableToolStripLabel3});
			this.statusStrip1.Location = new System.Drawing.Point(0, 21);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(784, 23);
			this.statusStrip1.TabIndex = 7;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// bindableToolStripLabel1
			// 
			this.bindableToolStripLabel1.AutoSize = false;
			this.bindableToolStripLabel1.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bindableToolStripLabel1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.bindableToolStripLabel1.Name = "bindableToolStripLabel1";
			this.bindableToolStripLabel1.Size = new System.Drawing.Size(403, 18);
			this.bindableToolStripLabel1.Spring = true;
			this.bindableToolStripLabel1.Text = "bindableToolStripLabel1";
			this.bindableToolStripLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// bindableToolStripLabel2
			// 
			this.bindableToolStripLabel2.AutoSize = false;
			this.bindableToolStripLabel2.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bindableToolStripLabel2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.bindableToolStripLabel2.Name = "bindableToolStripLabel2";
			this.bindableToolStripLabel2.Size = new System.Drawing.Size(200, 18);
			this.bindableToolStripLabel2.Text = "bindableToolStripLabel2";
			this.bindableToolStripLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// bindableToolStripLabel3
			// 
			this.bindableToolStripLabel3.AutoSize = false;
			this.bindableToolStripLabel3.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.bindableToolStripLabel3.Name = "bindableToolStripLabel3";
			this.bindableToolStripLabel3.Size = new System.Drawing.Size(135, 18);
			this.bindableToolStripLabel3.Text = "bindableToolStripLabel3";
			this.bindableToolStripLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// notificationbar
			// 
			this.notificationbar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.notificationbar.BackColor = System.Drawing.SystemColors.ControlLight;
			this.notificationbar.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.notificationbar.ForeColor = System.Drawing.Color.DarkGray;
			this.notificationbar.Location = new System.Drawing.Point(577, 27);
			this.notificationbar.Name = "notificationbar";
			this.notificationbar.Size = new System.Drawing.Size(207, 621);
			this.notificationbar.SmallImageList = null;
			this.notificationbar.TabIndex = 7;
			this.notificationbar.Visible = false;
			// 
			// ActivitybindingSource
			// 
			this.ActivitybindingSource.DataSource = typeof(Sytavio.RENBETIX.Sidekick.SidekickPC.Status);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.ClientSize = new System.Drawing.Size(784, 692);
			this.Controls.Add(this.notificationbar);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.menu);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.MainMenuStrip = this.menu;
			this.MinimumSize = new System.Drawing.Size(800, 730);
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SidekickPC";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.menu.ResumeLayout(false);
			this.menu.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.statusStripDiagn.ResumeLayout(false);
			this.statusStripDiagn.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ActivitybindingSource)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

			}
		#endregion
		public System.Windows.Forms.ToolStripMenuItem menuItemFile;
		public System.Windows.Forms.ToolStripMenuItem menuItemExit;
		public System.Windows.Forms.ToolStripMenuItem menuItemOptions;
		public System.Windows.Forms.ToolStripMenuItem menuItemCommunication;
		public System.Windows.Forms.ToolStripMenuItem menuItemLanguage;
		public System.Windows.Forms.ToolStripMenuItem menuItemWindow;
		public System.Windows.Forms.ToolStripMenuItem menuItemCascade;
		public System.Windows.Forms.ToolStripMenuItem menuItemTileHorizontal;
		public System.Windows.Forms.ToolStripMenuItem menuItemTileVertical;
		public System.Windows.Forms.ToolStripMenuItem menuItemCloseAll;
		public System.Windows.Forms.ToolStripSeparator menuItemWindowSeparator;
		public System.Windows.Forms.ToolStripMenuItem menuItemHelp;
		public System.Windows.Forms.ToolStripMenuItem menuItemAbout;
		public System.Windows.Forms.MenuStrip menu;
		public System.Windows.Forms.ToolStripMenuItem menuItemStartPage;
		private System.Windows.Forms.ToolStripMenuItem menuItemCommands;
		public System.Windows.Forms.ToolStripMenuItem menuItemUpdate;
		public System.Windows.Forms.ToolStripMenuItem menuItemLicenseManager;
		public System.Windows.Forms.ToolStripMenuItem menuItemInternetSettings;
		public System.Windows.Forms.ToolStripMenuItem menuItemBoardInformation;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		public System.Windows.Forms.StatusStrip statusStripDiagn;
		public System.Windows.Forms.ToolStripStatusLabel DiagnElapsedTimeDisplay;
		private System.Windows.Forms.BindingSource ActivitybindingSource;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private BindableToolStripLabel bindableToolStripLabel1;
		private BindableToolStripLabel bindableToolStripLabel2;
		private BindableToolStripLabel bindableToolStripLabel3;
		public System.Windows.Forms.ToolStripStatusLabel TotalMsgDisplay;
		public System.Windows.Forms.ToolStripMenuItem menuItemUtility;
		public WinComponents.Controls.NotificationBar notificationbar;
		private System.ComponentModel.BackgroundWorker backgroundWorker1;
		#endregion
		}

	}
