namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    partial class frmUpdate
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUpdate));
            this.bgwUpdate = new System.ComponentModel.BackgroundWorker();
            this.bgwUploadLog = new System.ComponentModel.BackgroundWorker();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btnApply = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_OK = new System.Windows.Forms.Button();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.lbl_LastUpdate = new System.Windows.Forms.ToolStripStatusLabel();
            this.lbl_LastUpdateValue = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripDropDownbtnLock = new System.Windows.Forms.ToolStripDropDownButton();
            this.lockStripItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel5 = new System.Windows.Forms.Panel();
            this.collapsibleUpdateSettPanel = new TaltaTia.CollapsiblePanel.CollapsiblePanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbl_FeedBackMsg1 = new System.Windows.Forms.Label();
            this.txt_Result = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rb_UploadLog = new System.Windows.Forms.RadioButton();
            this.lblChooseUpdate = new System.Windows.Forms.Label();
            this.txt_PNCList = new System.Windows.Forms.TextBox();
            this.lbl_PNCList = new System.Windows.Forms.Label();
            this.rb_PNCUpdate = new System.Windows.Forms.RadioButton();
            this.rb_IncrementalUpdate = new System.Windows.Forms.RadioButton();
            this.rb_QuickUpdate = new System.Windows.Forms.RadioButton();
            this.chk_EnableLog = new System.Windows.Forms.CheckBox();
            this.newProgressBar1 = new Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl.NewProgressBar();
            this.lbl_PercentDone = new System.Windows.Forms.Label();
            this.btn_StartUpdate = new System.Windows.Forms.Button();
            this.lbl_FeedBackMsg2 = new System.Windows.Forms.Label();
            this.lbl_TimeElapsedValue = new System.Windows.Forms.Label();
            this.lbl_TimeLeftValue = new System.Windows.Forms.Label();
            this.lbl_TimeElapsed = new System.Windows.Forms.Label();
            this.lbl_TimeLeft = new System.Windows.Forms.Label();
            this.collapsibleDatabasePanel = new TaltaTia.CollapsiblePanel.CollapsiblePanel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.lbl_LocalDB_CmdTimeout = new System.Windows.Forms.Label();
            this.lbl_LocalDB_CnTimeout = new System.Windows.Forms.Label();
            this.txt_LocalDB_Password = new System.Windows.Forms.TextBox();
            this.num_LocalDB_CommandTimeout = new System.Windows.Forms.NumericUpDown();
            this.lbl_LocalDB_DataSource = new System.Windows.Forms.Label();
            this.num_LocalDB_ConnnectionTimeout = new System.Windows.Forms.NumericUpDown();
            this.txt_LocalDB_DataSource = new System.Windows.Forms.TextBox();
            this.txt_LocalDB_InitialCatalog = new System.Windows.Forms.TextBox();
            this.txt_LocalDB_UserID = new System.Windows.Forms.TextBox();
            this.lbl_LocalDB_IntialCatalog = new System.Windows.Forms.Label();
            this.rb_LocalDB_SQLAuth = new System.Windows.Forms.RadioButton();
            this.rb_LocalDB_WinAuth = new System.Windows.Forms.RadioButton();
            this.btn_LocalDB_Test = new System.Windows.Forms.Button();
            this.lbl_LocalDB_Password = new System.Windows.Forms.Label();
            this.lbl_LocalDB_UserID = new System.Windows.Forms.Label();
            this.collapsibleWebConnectPanel = new TaltaTia.CollapsiblePanel.CollapsiblePanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.txt_FumsManagementUrl = new System.Windows.Forms.TextBox();
            this.btn_FumsManagementUrl = new System.Windows.Forms.Button();
            this.lbl_FumsManagementUrl = new System.Windows.Forms.Label();
            this.FieldUnitsManagementServiceLabel = new System.Windows.Forms.Label();
            this.AutoUpdateLabel = new System.Windows.Forms.Label();
            this.num_RemoteWS_Timeout = new System.Windows.Forms.NumericUpDown();
            this.lbl_RemoteWS_UserName = new System.Windows.Forms.Label();
            this.lbl_AutoUpdate_URL = new System.Windows.Forms.Label();
            this.txt_AutoUpdate_URL = new System.Windows.Forms.TextBox();
            this.lbl_RemoteWS_URL = new System.Windows.Forms.Label();
            this.lbl_RemoteWS_Password = new System.Windows.Forms.Label();
            this.txt_RemoteWS_URL = new System.Windows.Forms.TextBox();
            this.btn_RemoteWS_Test = new System.Windows.Forms.Button();
            this.btn_AutoUpdate_Test = new System.Windows.Forms.Button();
            this.txt_RemoteWS_Password = new Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl.PlaceholderTextBox();
            this.lbl_RemoteWS_Timeout = new System.Windows.Forms.Label();
            this.WebServiceLabel = new System.Windows.Forms.Label();
            this.txt_RemoteWS_UserName = new Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl.PlaceholderTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblUserValue = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipConnection = new System.Windows.Forms.ToolTip(this.components);
            this.bgwSQLConnectionChecker = new System.ComponentModel.BackgroundWorker();
            this.panel4.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.panel5.SuspendLayout();
            this.collapsibleUpdateSettPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.collapsibleDatabasePanel.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_LocalDB_CommandTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_LocalDB_ConnnectionTimeout)).BeginInit();
            this.collapsibleWebConnectPanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_RemoteWS_Timeout)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bgwUpdate
            // 
            this.bgwUpdate.WorkerReportsProgress = true;
            this.bgwUpdate.WorkerSupportsCancellation = true;
            this.bgwUpdate.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwUpdate_DoWork);
            this.bgwUpdate.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwUpdate_ProgressChanged);
            this.bgwUpdate.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwUpdate_RunWorkerCompleted);
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.SystemColors.Control;
            this.panel4.Controls.Add(this.btnApply);
            this.panel4.Controls.Add(this.btn_Cancel);
            this.panel4.Controls.Add(this.btn_OK);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(3, 374);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(723, 42);
            this.panel4.TabIndex = 22;
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.CausesValidation = false;
            this.btnApply.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnApply.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnApply.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnApply.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnApply.Location = new System.Drawing.Point(446, 6);
            this.btnApply.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 32);
            this.btnApply.TabIndex = 29;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.btn_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Cancel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_Cancel.Location = new System.Drawing.Point(639, 6);
            this.btn_Cancel.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 32);
            this.btn_Cancel.TabIndex = 28;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.CausesValidation = false;
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_OK.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_OK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_OK.Location = new System.Drawing.Point(560, 6);
            this.btn_OK.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 32);
            this.btn_OK.TabIndex = 27;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.statusStrip, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.panel4, 0, 3);
            this.tableLayoutPanel4.Controls.Add(this.panel5, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 4;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(729, 419);
            this.tableLayoutPanel4.TabIndex = 34;
            // 
            // statusStrip
            // 
            this.statusStrip.AutoSize = false;
            this.statusStrip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(42)))), ((int)(((byte)(83)))));
            this.statusStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lbl_LastUpdate,
            this.lbl_LastUpdateValue,
            this.toolStripDropDownbtnLock});
            this.statusStrip.Location = new System.Drawing.Point(0, 10);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.ShowItemToolTips = true;
            this.statusStrip.Size = new System.Drawing.Size(729, 30);
            this.statusStrip.SizingGrip = false;
            this.statusStrip.TabIndex = 35;
            this.statusStrip.Text = "statusStrip1";
            // 
            // lbl_LastUpdate
            // 
            this.lbl_LastUpdate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.lbl_LastUpdate.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_LastUpdate.ForeColor = System.Drawing.Color.White;
            this.lbl_LastUpdate.Name = "lbl_LastUpdate";
            this.lbl_LastUpdate.Size = new System.Drawing.Size(222, 25);
            this.lbl_LastUpdate.Text = "Last Update Date (server date):";
            this.lbl_LastUpdate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_LastUpdateValue
            // 
            this.lbl_LastUpdateValue.AutoSize = false;
            this.lbl_LastUpdateValue.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.lbl_LastUpdateValue.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_LastUpdateValue.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.lbl_LastUpdateValue.Name = "lbl_LastUpdateValue";
            this.lbl_LastUpdateValue.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.lbl_LastUpdateValue.Size = new System.Drawing.Size(412, 25);
            this.lbl_LastUpdateValue.Spring = true;
            this.lbl_LastUpdateValue.Text = "01/01/2000 00:00:00 PM";
            this.lbl_LastUpdateValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // toolStripDropDownbtnLock
            // 
            this.toolStripDropDownbtnLock.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripDropDownbtnLock.AutoSize = false;
            this.toolStripDropDownbtnLock.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(42)))), ((int)(((byte)(83)))));
            this.toolStripDropDownbtnLock.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.toolStripDropDownbtnLock.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownbtnLock.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lockStripItem});
            this.toolStripDropDownbtnLock.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolStripDropDownbtnLock.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolStripDropDownbtnLock.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStripDropDownbtnLock.Margin = new System.Windows.Forms.Padding(50, 2, 0, 0);
            this.toolStripDropDownbtnLock.Name = "toolStripDropDownbtnLock";
            this.toolStripDropDownbtnLock.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripDropDownbtnLock.Size = new System.Drawing.Size(30, 28);
            // 
            // lockStripItem
            // 
            this.lockStripItem.Name = "lockStripItem";
            this.lockStripItem.Size = new System.Drawing.Size(156, 22);
            this.lockStripItem.Text = "Unlock window";
            this.lockStripItem.Click += new System.EventHandler(this.unlockWindowToolStripMenuItem_Click);
            // 
            // panel5
            // 
            this.panel5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel5.AutoScroll = true;
            this.panel5.Controls.Add(this.collapsibleUpdateSettPanel);
            this.panel5.Controls.Add(this.collapsibleDatabasePanel);
            this.panel5.Controls.Add(this.collapsibleWebConnectPanel);
            this.panel5.Location = new System.Drawing.Point(3, 43);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(723, 325);
            this.panel5.TabIndex = 31;
            // 
            // collapsibleUpdateSettPanel
            // 
            this.collapsibleUpdateSettPanel._MouseHoverTitlePanelGradientEndingColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(42)))), ((int)(((byte)(83)))));
            this.collapsibleUpdateSettPanel._MouseHoverTitlePanelStartingColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(42)))), ((int)(((byte)(83)))));
            this.collapsibleUpdateSettPanel.Controls.Add(this.tableLayoutPanel1);
            this.collapsibleUpdateSettPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.collapsibleUpdateSettPanel.ExpandedHeight = 521;
            this.collapsibleUpdateSettPanel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.collapsibleUpdateSettPanel.Location = new System.Drawing.Point(0, 655);
            this.collapsibleUpdateSettPanel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.collapsibleUpdateSettPanel.Name = "collapsibleUpdateSettPanel";
            this.collapsibleUpdateSettPanel.NextPanel = null;
            this.collapsibleUpdateSettPanel.PanelFont = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.collapsibleUpdateSettPanel.PanelImage = null;
            this.collapsibleUpdateSettPanel.PanelTitle = "Panel title";
            this.collapsibleUpdateSettPanel.Size = new System.Drawing.Size(706, 583);
            this.collapsibleUpdateSettPanel.TabIndex = 39;
            this.collapsibleUpdateSettPanel.TitlePanelGradientEndingColor = System.Drawing.Color.Black;
            this.collapsibleUpdateSettPanel.TitlePanelGradientStartingColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(42)))), ((int)(((byte)(83)))));
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.Window;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35.95872F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 72F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.02064F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.02064F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 198F));
            this.tableLayoutPanel1.Controls.Add(this.lbl_FeedBackMsg1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txt_Result, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.newProgressBar1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbl_PercentDone, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.btn_StartUpdate, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.lbl_FeedBackMsg2, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lbl_TimeElapsedValue, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.lbl_TimeLeftValue, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.lbl_TimeElapsed, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.lbl_TimeLeft, 2, 4);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 74);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 7;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 64F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 49F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 56F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 512F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(706, 522);
            this.tableLayoutPanel1.TabIndex = 30;
            // 
            // lbl_FeedBackMsg1
            // 
            this.lbl_FeedBackMsg1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_FeedBackMsg1.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lbl_FeedBackMsg1, 4);
            this.lbl_FeedBackMsg1.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_FeedBackMsg1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lbl_FeedBackMsg1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_FeedBackMsg1.Location = new System.Drawing.Point(156, 17);
            this.lbl_FeedBackMsg1.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_FeedBackMsg1.MinimumSize = new System.Drawing.Size(100, 30);
            this.lbl_FeedBackMsg1.Name = "lbl_FeedBackMsg1";
            this.lbl_FeedBackMsg1.Size = new System.Drawing.Size(550, 30);
            this.lbl_FeedBackMsg1.TabIndex = 30;
            this.lbl_FeedBackMsg1.Tag = "";
            this.lbl_FeedBackMsg1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txt_Result
            // 
            this.txt_Result.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_Result.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.SetColumnSpan(this.txt_Result, 4);
            this.txt_Result.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txt_Result.Location = new System.Drawing.Point(158, 276);
            this.txt_Result.Margin = new System.Windows.Forms.Padding(2, 8, 2, 8);
            this.txt_Result.Multiline = true;
            this.txt_Result.Name = "txt_Result";
            this.txt_Result.ReadOnly = true;
            this.txt_Result.Size = new System.Drawing.Size(546, 225);
            this.txt_Result.TabIndex = 0;
            this.txt_Result.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel2.Controls.Add(this.rb_UploadLog);
            this.panel2.Controls.Add(this.lblChooseUpdate);
            this.panel2.Controls.Add(this.txt_PNCList);
            this.panel2.Controls.Add(this.lbl_PNCList);
            this.panel2.Controls.Add(this.rb_PNCUpdate);
            this.panel2.Controls.Add(this.rb_IncrementalUpdate);
            this.panel2.Controls.Add(this.rb_QuickUpdate);
            this.panel2.Controls.Add(this.chk_EnableLog);
            this.panel2.Location = new System.Drawing.Point(3, 8);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.panel2.Name = "panel2";
            this.tableLayoutPanel1.SetRowSpan(this.panel2, 7);
            this.panel2.Size = new System.Drawing.Size(150, 502);
            this.panel2.TabIndex = 28;
            // 
            // rb_UploadLog
            // 
            this.rb_UploadLog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_UploadLog.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rb_UploadLog.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.rb_UploadLog.Location = new System.Drawing.Point(5, 59);
            this.rb_UploadLog.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.rb_UploadLog.Name = "rb_UploadLog";
            this.rb_UploadLog.Size = new System.Drawing.Size(133, 32);
            this.rb_UploadLog.TabIndex = 31;
            this.rb_UploadLog.Text = "UPLOAD LOG";
            this.rb_UploadLog.UseVisualStyleBackColor = true;
            // 
            // lblChooseUpdate
            // 
            this.lblChooseUpdate.AutoSize = true;
            this.lblChooseUpdate.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblChooseUpdate.Location = new System.Drawing.Point(2, 101);
            this.lblChooseUpdate.Name = "lblChooseUpdate";
            this.lblChooseUpdate.Size = new System.Drawing.Size(115, 13);
            this.lblChooseUpdate.TabIndex = 30;
            this.lblChooseUpdate.Text = "Choose Your Update:";
            // 
            // txt_PNCList
            // 
            this.txt_PNCList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_PNCList.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txt_PNCList.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_PNCList.Location = new System.Drawing.Point(8, 289);
            this.txt_PNCList.Margin = new System.Windows.Forms.Padding(2, 8, 2, 8);
            this.txt_PNCList.MaxLength = 200;
            this.txt_PNCList.Multiline = true;
            this.txt_PNCList.Name = "txt_PNCList";
            this.txt_PNCList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_PNCList.Size = new System.Drawing.Size(138, 181);
            this.txt_PNCList.TabIndex = 23;
            // 
            // lbl_PNCList
            // 
            this.lbl_PNCList.AutoSize = true;
            this.lbl_PNCList.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lbl_PNCList.Location = new System.Drawing.Point(6, 261);
            this.lbl_PNCList.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbl_PNCList.Name = "lbl_PNCList";
            this.lbl_PNCList.Size = new System.Drawing.Size(51, 13);
            this.lbl_PNCList.TabIndex = 0;
            this.lbl_PNCList.Text = "PNC List:";
            // 
            // rb_PNCUpdate
            // 
            this.rb_PNCUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_PNCUpdate.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rb_PNCUpdate.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.rb_PNCUpdate.Location = new System.Drawing.Point(6, 206);
            this.rb_PNCUpdate.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.rb_PNCUpdate.Name = "rb_PNCUpdate";
            this.rb_PNCUpdate.Size = new System.Drawing.Size(130, 41);
            this.rb_PNCUpdate.TabIndex = 22;
            this.rb_PNCUpdate.Text = "PNC";
            this.rb_PNCUpdate.UseVisualStyleBackColor = true;
            this.rb_PNCUpdate.CheckedChanged += new System.EventHandler(this.rb_PNCUpdate_CheckedChanged);
            // 
            // rb_IncrementalUpdate
            // 
            this.rb_IncrementalUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_IncrementalUpdate.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rb_IncrementalUpdate.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.rb_IncrementalUpdate.Location = new System.Drawing.Point(6, 162);
            this.rb_IncrementalUpdate.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.rb_IncrementalUpdate.Name = "rb_IncrementalUpdate";
            this.rb_IncrementalUpdate.Size = new System.Drawing.Size(131, 39);
            this.rb_IncrementalUpdate.TabIndex = 21;
            this.rb_IncrementalUpdate.Text = "INCREMENTAL";
            this.rb_IncrementalUpdate.UseVisualStyleBackColor = true;
            // 
            // rb_QuickUpdate
            // 
            this.rb_QuickUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rb_QuickUpdate.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rb_QuickUpdate.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.rb_QuickUpdate.Location = new System.Drawing.Point(6, 118);
            this.rb_QuickUpdate.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.rb_QuickUpdate.Name = "rb_QuickUpdate";
            this.rb_QuickUpdate.Size = new System.Drawing.Size(142, 41);
            this.rb_QuickUpdate.TabIndex = 29;
            this.rb_QuickUpdate.Text = "QUICK";
            this.rb_QuickUpdate.UseVisualStyleBackColor = true;
            // 
            // chk_EnableLog
            // 
            this.chk_EnableLog.AutoSize = true;
            this.chk_EnableLog.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chk_EnableLog.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.chk_EnableLog.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chk_EnableLog.Location = new System.Drawing.Point(6, 30);
            this.chk_EnableLog.Margin = new System.Windows.Forms.Padding(2, 8, 2, 8);
            this.chk_EnableLog.Name = "chk_EnableLog";
            this.chk_EnableLog.Size = new System.Drawing.Size(92, 21);
            this.chk_EnableLog.TabIndex = 24;
            this.chk_EnableLog.Text = "Enable Log";
            this.chk_EnableLog.UseVisualStyleBackColor = true;
            // 
            // newProgressBar1
            // 
            this.newProgressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.newProgressBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(196)))), ((int)(((byte)(12)))));
            this.tableLayoutPanel1.SetColumnSpan(this.newProgressBar1, 3);
            this.newProgressBar1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(196)))), ((int)(((byte)(12)))));
            this.newProgressBar1.Location = new System.Drawing.Point(206, 72);
            this.newProgressBar1.Margin = new System.Windows.Forms.Padding(50, 8, 0, 8);
            this.newProgressBar1.Name = "newProgressBar1";
            this.newProgressBar1.Size = new System.Drawing.Size(300, 22);
            this.newProgressBar1.TabIndex = 29;
            // 
            // lbl_PercentDone
            // 
            this.lbl_PercentDone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_PercentDone.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_PercentDone.Location = new System.Drawing.Point(508, 64);
            this.lbl_PercentDone.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbl_PercentDone.Name = "lbl_PercentDone";
            this.lbl_PercentDone.Size = new System.Drawing.Size(196, 40);
            this.lbl_PercentDone.TabIndex = 0;
            this.lbl_PercentDone.Text = "0%";
            this.lbl_PercentDone.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_StartUpdate
            // 
            this.btn_StartUpdate.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btn_StartUpdate.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btn_StartUpdate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.tableLayoutPanel1.SetColumnSpan(this.btn_StartUpdate, 2);
            this.btn_StartUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_StartUpdate.FlatAppearance.BorderSize = 0;
            this.btn_StartUpdate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Silver;
            this.btn_StartUpdate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btn_StartUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_StartUpdate.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_StartUpdate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_StartUpdate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_StartUpdate.Location = new System.Drawing.Point(304, 220);
            this.btn_StartUpdate.Margin = new System.Windows.Forms.Padding(2, 8, 2, 8);
            this.btn_StartUpdate.Name = "btn_StartUpdate";
            this.btn_StartUpdate.Size = new System.Drawing.Size(126, 40);
            this.btn_StartUpdate.TabIndex = 25;
            this.btn_StartUpdate.Text = "Start";
            this.btn_StartUpdate.UseVisualStyleBackColor = false;
            this.btn_StartUpdate.Click += new System.EventHandler(this.btn_StartUpdate_Click);
            // 
            // lbl_FeedBackMsg2
            // 
            this.lbl_FeedBackMsg2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.lbl_FeedBackMsg2, 4);
            this.lbl_FeedBackMsg2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lbl_FeedBackMsg2.Location = new System.Drawing.Point(158, 110);
            this.lbl_FeedBackMsg2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbl_FeedBackMsg2.Name = "lbl_FeedBackMsg2";
            this.lbl_FeedBackMsg2.Size = new System.Drawing.Size(546, 46);
            this.lbl_FeedBackMsg2.TabIndex = 0;
            this.lbl_FeedBackMsg2.Text = "message2";
            this.lbl_FeedBackMsg2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbl_TimeElapsedValue
            // 
            this.lbl_TimeElapsedValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbl_TimeElapsedValue.AutoSize = true;
            this.lbl_TimeElapsedValue.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lbl_TimeElapsedValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_TimeElapsedValue.Location = new System.Drawing.Point(367, 159);
            this.lbl_TimeElapsedValue.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_TimeElapsedValue.MinimumSize = new System.Drawing.Size(100, 30);
            this.lbl_TimeElapsedValue.Name = "lbl_TimeElapsedValue";
            this.lbl_TimeElapsedValue.Size = new System.Drawing.Size(100, 30);
            this.lbl_TimeElapsedValue.TabIndex = 0;
            this.lbl_TimeElapsedValue.Tag = "";
            this.lbl_TimeElapsedValue.Text = "00:00:00";
            this.lbl_TimeElapsedValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_TimeLeftValue
            // 
            this.lbl_TimeLeftValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbl_TimeLeftValue.AutoSize = true;
            this.lbl_TimeLeftValue.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lbl_TimeLeftValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_TimeLeftValue.Location = new System.Drawing.Point(367, 188);
            this.lbl_TimeLeftValue.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_TimeLeftValue.MinimumSize = new System.Drawing.Size(100, 30);
            this.lbl_TimeLeftValue.Name = "lbl_TimeLeftValue";
            this.lbl_TimeLeftValue.Size = new System.Drawing.Size(100, 30);
            this.lbl_TimeLeftValue.TabIndex = 0;
            this.lbl_TimeLeftValue.Tag = "";
            this.lbl_TimeLeftValue.Text = "00:00:00";
            this.lbl_TimeLeftValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_TimeElapsed
            // 
            this.lbl_TimeElapsed.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbl_TimeElapsed.AutoSize = true;
            this.lbl_TimeElapsed.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lbl_TimeElapsed.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_TimeElapsed.Location = new System.Drawing.Point(267, 159);
            this.lbl_TimeElapsed.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_TimeElapsed.MinimumSize = new System.Drawing.Size(100, 30);
            this.lbl_TimeElapsed.Name = "lbl_TimeElapsed";
            this.lbl_TimeElapsed.Size = new System.Drawing.Size(100, 30);
            this.lbl_TimeElapsed.TabIndex = 0;
            this.lbl_TimeElapsed.Tag = "";
            this.lbl_TimeElapsed.Text = "Time Elapsed";
            this.lbl_TimeElapsed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbl_TimeLeft
            // 
            this.lbl_TimeLeft.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbl_TimeLeft.AutoSize = true;
            this.lbl_TimeLeft.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lbl_TimeLeft.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_TimeLeft.Location = new System.Drawing.Point(267, 188);
            this.lbl_TimeLeft.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_TimeLeft.MinimumSize = new System.Drawing.Size(100, 30);
            this.lbl_TimeLeft.Name = "lbl_TimeLeft";
            this.lbl_TimeLeft.Size = new System.Drawing.Size(100, 30);
            this.lbl_TimeLeft.TabIndex = 0;
            this.lbl_TimeLeft.Tag = "";
            this.lbl_TimeLeft.Text = "Time Left";
            this.lbl_TimeLeft.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // collapsibleDatabasePanel
            // 
            this.collapsibleDatabasePanel._MouseHoverTitlePanelGradientEndingColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(42)))), ((int)(((byte)(83)))));
            this.collapsibleDatabasePanel._MouseHoverTitlePanelStartingColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(42)))), ((int)(((byte)(83)))));
            this.collapsibleDatabasePanel.Controls.Add(this.groupBox2);
            this.collapsibleDatabasePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.collapsibleDatabasePanel.ExpandedHeight = 260;
            this.collapsibleDatabasePanel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.collapsibleDatabasePanel.Location = new System.Drawing.Point(0, 333);
            this.collapsibleDatabasePanel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.collapsibleDatabasePanel.Name = "collapsibleDatabasePanel";
            this.collapsibleDatabasePanel.NextPanel = null;
            this.collapsibleDatabasePanel.PanelFont = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.collapsibleDatabasePanel.PanelImage = null;
            this.collapsibleDatabasePanel.PanelTitle = "Panel title";
            this.collapsibleDatabasePanel.Size = new System.Drawing.Size(706, 322);
            this.collapsibleDatabasePanel.TabIndex = 38;
            this.collapsibleDatabasePanel.TitlePanelGradientEndingColor = System.Drawing.Color.Black;
            this.collapsibleDatabasePanel.TitlePanelGradientStartingColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(42)))), ((int)(((byte)(83)))));
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tableLayoutPanel3);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.groupBox2.Size = new System.Drawing.Size(706, 322);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.ColumnCount = 4;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 39.11565F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60.88435F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 177F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 179F));
            this.tableLayoutPanel3.Controls.Add(this.lbl_LocalDB_CmdTimeout, 2, 1);
            this.tableLayoutPanel3.Controls.Add(this.lbl_LocalDB_CnTimeout, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.txt_LocalDB_Password, 1, 5);
            this.tableLayoutPanel3.Controls.Add(this.num_LocalDB_CommandTimeout, 3, 1);
            this.tableLayoutPanel3.Controls.Add(this.lbl_LocalDB_DataSource, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.num_LocalDB_ConnnectionTimeout, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this.txt_LocalDB_DataSource, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.txt_LocalDB_InitialCatalog, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.txt_LocalDB_UserID, 1, 4);
            this.tableLayoutPanel3.Controls.Add(this.lbl_LocalDB_IntialCatalog, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.rb_LocalDB_SQLAuth, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.rb_LocalDB_WinAuth, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.btn_LocalDB_Test, 3, 4);
            this.tableLayoutPanel3.Controls.Add(this.lbl_LocalDB_Password, 0, 5);
            this.tableLayoutPanel3.Controls.Add(this.lbl_LocalDB_UserID, 0, 4);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(7, 78);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 6;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.90595F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.25572F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.02564F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 13.46154F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17.94872F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 18.58974F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(700, 247);
            this.tableLayoutPanel3.TabIndex = 20;
            // 
            // lbl_LocalDB_CmdTimeout
            // 
            this.lbl_LocalDB_CmdTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_LocalDB_CmdTimeout.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_LocalDB_CmdTimeout.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_LocalDB_CmdTimeout.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_LocalDB_CmdTimeout.Location = new System.Drawing.Point(364, 42);
            this.lbl_LocalDB_CmdTimeout.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbl_LocalDB_CmdTimeout.Name = "lbl_LocalDB_CmdTimeout";
            this.lbl_LocalDB_CmdTimeout.Size = new System.Drawing.Size(154, 40);
            this.lbl_LocalDB_CmdTimeout.TabIndex = 0;
            this.lbl_LocalDB_CmdTimeout.Text = "Command Timeout:";
            this.lbl_LocalDB_CmdTimeout.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbl_LocalDB_CnTimeout
            // 
            this.lbl_LocalDB_CnTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_LocalDB_CnTimeout.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_LocalDB_CnTimeout.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_LocalDB_CnTimeout.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_LocalDB_CnTimeout.Location = new System.Drawing.Point(364, 0);
            this.lbl_LocalDB_CnTimeout.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbl_LocalDB_CnTimeout.Name = "lbl_LocalDB_CnTimeout";
            this.lbl_LocalDB_CnTimeout.Size = new System.Drawing.Size(154, 42);
            this.lbl_LocalDB_CnTimeout.TabIndex = 0;
            this.lbl_LocalDB_CnTimeout.Text = "Connection Timeout:";
            this.lbl_LocalDB_CnTimeout.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txt_LocalDB_Password
            // 
            this.txt_LocalDB_Password.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txt_LocalDB_Password.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_LocalDB_Password.Location = new System.Drawing.Point(136, 211);
            this.txt_LocalDB_Password.Margin = new System.Windows.Forms.Padding(2, 8, 2, 8);
            this.txt_LocalDB_Password.Name = "txt_LocalDB_Password";
            this.txt_LocalDB_Password.Size = new System.Drawing.Size(138, 22);
            this.txt_LocalDB_Password.TabIndex = 15;
            this.txt_LocalDB_Password.UseSystemPasswordChar = true;
            this.txt_LocalDB_Password.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_LocalDB_Password_KeyDown);
            // 
            // num_LocalDB_CommandTimeout
            // 
            this.num_LocalDB_CommandTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.num_LocalDB_CommandTimeout.Increment = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.num_LocalDB_CommandTimeout.Location = new System.Drawing.Point(652, 50);
            this.num_LocalDB_CommandTimeout.Margin = new System.Windows.Forms.Padding(3, 8, 6, 8);
            this.num_LocalDB_CommandTimeout.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.num_LocalDB_CommandTimeout.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.num_LocalDB_CommandTimeout.Name = "num_LocalDB_CommandTimeout";
            this.num_LocalDB_CommandTimeout.Size = new System.Drawing.Size(42, 22);
            this.num_LocalDB_CommandTimeout.TabIndex = 17;
            this.num_LocalDB_CommandTimeout.Value = new decimal(new int[] {
            180,
            0,
            0,
            0});
            // 
            // lbl_LocalDB_DataSource
            // 
            this.lbl_LocalDB_DataSource.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_LocalDB_DataSource.AutoSize = true;
            this.lbl_LocalDB_DataSource.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_LocalDB_DataSource.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_LocalDB_DataSource.Location = new System.Drawing.Point(2, 12);
            this.lbl_LocalDB_DataSource.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbl_LocalDB_DataSource.Name = "lbl_LocalDB_DataSource";
            this.lbl_LocalDB_DataSource.Size = new System.Drawing.Size(130, 17);
            this.lbl_LocalDB_DataSource.TabIndex = 0;
            this.lbl_LocalDB_DataSource.Text = "Server:";
            // 
            // num_LocalDB_ConnnectionTimeout
            // 
            this.num_LocalDB_ConnnectionTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.num_LocalDB_ConnnectionTimeout.Increment = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.num_LocalDB_ConnnectionTimeout.Location = new System.Drawing.Point(652, 8);
            this.num_LocalDB_ConnnectionTimeout.Margin = new System.Windows.Forms.Padding(3, 8, 6, 8);
            this.num_LocalDB_ConnnectionTimeout.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.num_LocalDB_ConnnectionTimeout.Minimum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.num_LocalDB_ConnnectionTimeout.Name = "num_LocalDB_ConnnectionTimeout";
            this.num_LocalDB_ConnnectionTimeout.Size = new System.Drawing.Size(42, 22);
            this.num_LocalDB_ConnnectionTimeout.TabIndex = 16;
            this.num_LocalDB_ConnnectionTimeout.Value = new decimal(new int[] {
            180,
            0,
            0,
            0});
            // 
            // txt_LocalDB_DataSource
            // 
            this.txt_LocalDB_DataSource.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txt_LocalDB_DataSource.AutoCompleteCustomSource.AddRange(new string[] {
            "(local)\\SQLEXPRESS",
            "(localDB)\\.\\Sidekick"});
            this.txt_LocalDB_DataSource.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txt_LocalDB_DataSource.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.txt_LocalDB_DataSource.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_LocalDB_DataSource.Location = new System.Drawing.Point(136, 10);
            this.txt_LocalDB_DataSource.Margin = new System.Windows.Forms.Padding(2, 8, 2, 8);
            this.txt_LocalDB_DataSource.Name = "txt_LocalDB_DataSource";
            this.txt_LocalDB_DataSource.Size = new System.Drawing.Size(137, 22);
            this.txt_LocalDB_DataSource.TabIndex = 10;
            this.txt_LocalDB_DataSource.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_LocalDB_DataSource_KeyDown);
            // 
            // txt_LocalDB_InitialCatalog
            // 
            this.txt_LocalDB_InitialCatalog.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txt_LocalDB_InitialCatalog.AutoCompleteCustomSource.AddRange(new string[] {
            "SidekickPC"});
            this.txt_LocalDB_InitialCatalog.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txt_LocalDB_InitialCatalog.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.txt_LocalDB_InitialCatalog.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_LocalDB_InitialCatalog.Location = new System.Drawing.Point(136, 51);
            this.txt_LocalDB_InitialCatalog.Margin = new System.Windows.Forms.Padding(2, 8, 2, 8);
            this.txt_LocalDB_InitialCatalog.Name = "txt_LocalDB_InitialCatalog";
            this.txt_LocalDB_InitialCatalog.Size = new System.Drawing.Size(138, 22);
            this.txt_LocalDB_InitialCatalog.TabIndex = 11;
            this.txt_LocalDB_InitialCatalog.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_LocalDB_InitialCatalog_KeyDown);
            // 
            // txt_LocalDB_UserID
            // 
            this.txt_LocalDB_UserID.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txt_LocalDB_UserID.AutoCompleteCustomSource.AddRange(new string[] {
            "SidekickPCUser"});
            this.txt_LocalDB_UserID.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txt_LocalDB_UserID.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.txt_LocalDB_UserID.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_LocalDB_UserID.Location = new System.Drawing.Point(136, 165);
            this.txt_LocalDB_UserID.Margin = new System.Windows.Forms.Padding(2, 8, 2, 8);
            this.txt_LocalDB_UserID.Name = "txt_LocalDB_UserID";
            this.txt_LocalDB_UserID.Size = new System.Drawing.Size(138, 22);
            this.txt_LocalDB_UserID.TabIndex = 14;
            this.txt_LocalDB_UserID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_LocalDB_UserID_KeyDown);
            // 
            // lbl_LocalDB_IntialCatalog
            // 
            this.lbl_LocalDB_IntialCatalog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_LocalDB_IntialCatalog.AutoSize = true;
            this.lbl_LocalDB_IntialCatalog.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_LocalDB_IntialCatalog.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_LocalDB_IntialCatalog.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_LocalDB_IntialCatalog.Location = new System.Drawing.Point(2, 53);
            this.lbl_LocalDB_IntialCatalog.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbl_LocalDB_IntialCatalog.Name = "lbl_LocalDB_IntialCatalog";
            this.lbl_LocalDB_IntialCatalog.Size = new System.Drawing.Size(130, 17);
            this.lbl_LocalDB_IntialCatalog.TabIndex = 0;
            this.lbl_LocalDB_IntialCatalog.Text = "Database:";
            // 
            // rb_LocalDB_SQLAuth
            // 
            this.rb_LocalDB_SQLAuth.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rb_LocalDB_SQLAuth.AutoSize = true;
            this.tableLayoutPanel3.SetColumnSpan(this.rb_LocalDB_SQLAuth, 2);
            this.rb_LocalDB_SQLAuth.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rb_LocalDB_SQLAuth.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rb_LocalDB_SQLAuth.Location = new System.Drawing.Point(20, 129);
            this.rb_LocalDB_SQLAuth.Margin = new System.Windows.Forms.Padding(20, 8, 2, 8);
            this.rb_LocalDB_SQLAuth.Name = "rb_LocalDB_SQLAuth";
            this.rb_LocalDB_SQLAuth.Size = new System.Drawing.Size(229, 17);
            this.rb_LocalDB_SQLAuth.TabIndex = 13;
            this.rb_LocalDB_SQLAuth.TabStop = true;
            this.rb_LocalDB_SQLAuth.Text = "Use a specific user name and password:";
            this.rb_LocalDB_SQLAuth.UseVisualStyleBackColor = true;
            this.rb_LocalDB_SQLAuth.CheckedChanged += new System.EventHandler(this.rb_LocalDB_SQLAuth_CheckedChanged);
            // 
            // rb_LocalDB_WinAuth
            // 
            this.rb_LocalDB_WinAuth.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rb_LocalDB_WinAuth.AutoSize = true;
            this.tableLayoutPanel3.SetColumnSpan(this.rb_LocalDB_WinAuth, 2);
            this.rb_LocalDB_WinAuth.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rb_LocalDB_WinAuth.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rb_LocalDB_WinAuth.Location = new System.Drawing.Point(20, 93);
            this.rb_LocalDB_WinAuth.Margin = new System.Windows.Forms.Padding(20, 8, 2, 8);
            this.rb_LocalDB_WinAuth.Name = "rb_LocalDB_WinAuth";
            this.rb_LocalDB_WinAuth.Size = new System.Drawing.Size(212, 17);
            this.rb_LocalDB_WinAuth.TabIndex = 12;
            this.rb_LocalDB_WinAuth.TabStop = true;
            this.rb_LocalDB_WinAuth.Text = "Use Windows NT Integrated Security";
            this.rb_LocalDB_WinAuth.UseVisualStyleBackColor = true;
            this.rb_LocalDB_WinAuth.CheckedChanged += new System.EventHandler(this.rb_LocalDB_WinAuth_CheckedChanged);
            // 
            // btn_LocalDB_Test
            // 
            this.btn_LocalDB_Test.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btn_LocalDB_Test.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(103)))), ((int)(((byte)(141)))), ((int)(((byte)(108)))));
            this.btn_LocalDB_Test.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_LocalDB_Test.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_LocalDB_Test.FlatAppearance.BorderSize = 0;
            this.btn_LocalDB_Test.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(104)))), ((int)(((byte)(104)))));
            this.btn_LocalDB_Test.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(104)))), ((int)(((byte)(104)))));
            this.btn_LocalDB_Test.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_LocalDB_Test.Location = new System.Drawing.Point(662, 186);
            this.btn_LocalDB_Test.Margin = new System.Windows.Forms.Padding(3, 8, 10, 8);
            this.btn_LocalDB_Test.Name = "btn_LocalDB_Test";
            this.tableLayoutPanel3.SetRowSpan(this.btn_LocalDB_Test, 2);
            this.btn_LocalDB_Test.Size = new System.Drawing.Size(28, 28);
            this.btn_LocalDB_Test.TabIndex = 20;
            this.btn_LocalDB_Test.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_LocalDB_Test.UseVisualStyleBackColor = false;
            this.btn_LocalDB_Test.Click += new System.EventHandler(this.btn_LocalDB_Test_Click);
            // 
            // lbl_LocalDB_Password
            // 
            this.lbl_LocalDB_Password.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_LocalDB_Password.AutoSize = true;
            this.lbl_LocalDB_Password.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_LocalDB_Password.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_LocalDB_Password.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_LocalDB_Password.Location = new System.Drawing.Point(20, 216);
            this.lbl_LocalDB_Password.Margin = new System.Windows.Forms.Padding(20, 0, 2, 0);
            this.lbl_LocalDB_Password.Name = "lbl_LocalDB_Password";
            this.lbl_LocalDB_Password.Size = new System.Drawing.Size(112, 13);
            this.lbl_LocalDB_Password.TabIndex = 0;
            this.lbl_LocalDB_Password.Text = "Password:";
            this.lbl_LocalDB_Password.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbl_LocalDB_UserID
            // 
            this.lbl_LocalDB_UserID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_LocalDB_UserID.AutoSize = true;
            this.lbl_LocalDB_UserID.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_LocalDB_UserID.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_LocalDB_UserID.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_LocalDB_UserID.Location = new System.Drawing.Point(20, 169);
            this.lbl_LocalDB_UserID.Margin = new System.Windows.Forms.Padding(20, 0, 2, 0);
            this.lbl_LocalDB_UserID.Name = "lbl_LocalDB_UserID";
            this.lbl_LocalDB_UserID.Size = new System.Drawing.Size(112, 13);
            this.lbl_LocalDB_UserID.TabIndex = 0;
            this.lbl_LocalDB_UserID.Text = "User Name:";
            this.lbl_LocalDB_UserID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // collapsibleWebConnectPanel
            // 
            this.collapsibleWebConnectPanel._MouseHoverTitlePanelGradientEndingColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(42)))), ((int)(((byte)(83)))));
            this.collapsibleWebConnectPanel._MouseHoverTitlePanelStartingColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(42)))), ((int)(((byte)(83)))));
            this.collapsibleWebConnectPanel.Controls.Add(this.groupBox1);
            this.collapsibleWebConnectPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.collapsibleWebConnectPanel.ExpandedHeight = 271;
            this.collapsibleWebConnectPanel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.collapsibleWebConnectPanel.Location = new System.Drawing.Point(0, 0);
            this.collapsibleWebConnectPanel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.collapsibleWebConnectPanel.Name = "collapsibleWebConnectPanel";
            this.collapsibleWebConnectPanel.NextPanel = null;
            this.collapsibleWebConnectPanel.PanelFont = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.collapsibleWebConnectPanel.PanelImage = null;
            this.collapsibleWebConnectPanel.PanelTitle = "Panel title";
            this.collapsibleWebConnectPanel.Size = new System.Drawing.Size(706, 333);
            this.collapsibleWebConnectPanel.TabIndex = 37;
            this.collapsibleWebConnectPanel.TitlePanelGradientEndingColor = System.Drawing.Color.Black;
            this.collapsibleWebConnectPanel.TitlePanelGradientStartingColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(42)))), ((int)(((byte)(83)))));
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel2);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.groupBox1.Size = new System.Drawing.Size(706, 333);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.ColumnCount = 4;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 38.48684F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 61.51316F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 173F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 173F));
            this.tableLayoutPanel2.Controls.Add(this.txt_FumsManagementUrl, 1, 5);
            this.tableLayoutPanel2.Controls.Add(this.btn_FumsManagementUrl, 3, 5);
            this.tableLayoutPanel2.Controls.Add(this.lbl_FumsManagementUrl, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.FieldUnitsManagementServiceLabel, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.AutoUpdateLabel, 0, 6);
            this.tableLayoutPanel2.Controls.Add(this.num_RemoteWS_Timeout, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.lbl_RemoteWS_UserName, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.lbl_AutoUpdate_URL, 0, 7);
            this.tableLayoutPanel2.Controls.Add(this.txt_AutoUpdate_URL, 1, 7);
            this.tableLayoutPanel2.Controls.Add(this.lbl_RemoteWS_URL, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.lbl_RemoteWS_Password, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.txt_RemoteWS_URL, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.btn_RemoteWS_Test, 3, 3);
            this.tableLayoutPanel2.Controls.Add(this.btn_AutoUpdate_Test, 3, 7);
            this.tableLayoutPanel2.Controls.Add(this.txt_RemoteWS_Password, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.lbl_RemoteWS_Timeout, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.WebServiceLabel, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.txt_RemoteWS_UserName, 1, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 78);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 8;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17.41236F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10.51997F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 18.35379F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.975829F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.32408F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10.25653F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17.15744F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(706, 255);
            this.tableLayoutPanel2.TabIndex = 21;
            // 
            // txt_FumsManagementUrl
            // 
            this.txt_FumsManagementUrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_FumsManagementUrl.AutoCompleteCustomSource.AddRange(new string[] {
            "https://fums.example"});
            this.txt_FumsManagementUrl.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txt_FumsManagementUrl.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.tableLayoutPanel2.SetColumnSpan(this.txt_FumsManagementUrl, 2);
            this.txt_FumsManagementUrl.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_FumsManagementUrl.Location = new System.Drawing.Point(140, 165);
            this.txt_FumsManagementUrl.Margin = new System.Windows.Forms.Padding(2, 8, 2, 8);
            this.txt_FumsManagementUrl.Name = "txt_FumsManagementUrl";
            this.txt_FumsManagementUrl.Size = new System.Drawing.Size(390, 22);
            this.txt_FumsManagementUrl.TabIndex = 26;
            this.txt_FumsManagementUrl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_FUMS_URL_KeyDown);
            this.txt_FumsManagementUrl.Validating += new System.ComponentModel.CancelEventHandler(this.txt_FumsManagementUrl_Validating);
            // 
            // btn_FumsManagementUrl
            // 
            this.btn_FumsManagementUrl.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btn_FumsManagementUrl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(103)))), ((int)(((byte)(141)))), ((int)(((byte)(108)))));
            this.btn_FumsManagementUrl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_FumsManagementUrl.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_FumsManagementUrl.FlatAppearance.BorderSize = 0;
            this.btn_FumsManagementUrl.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(104)))), ((int)(((byte)(104)))));
            this.btn_FumsManagementUrl.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(104)))), ((int)(((byte)(104)))));
            this.btn_FumsManagementUrl.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_FumsManagementUrl.Location = new System.Drawing.Point(668, 160);
            this.btn_FumsManagementUrl.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.btn_FumsManagementUrl.Name = "btn_FumsManagementUrl";
            this.btn_FumsManagementUrl.Size = new System.Drawing.Size(28, 28);
            this.btn_FumsManagementUrl.TabIndex = 22;
            this.btn_FumsManagementUrl.UseVisualStyleBackColor = false;
            this.btn_FumsManagementUrl.Click += new System.EventHandler(this.btn_FumsManagementUrl_Click);
            // 
            // lbl_FumsManagementUrl
            // 
            this.lbl_FumsManagementUrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_FumsManagementUrl.AutoSize = true;
            this.lbl_FumsManagementUrl.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_FumsManagementUrl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_FumsManagementUrl.Location = new System.Drawing.Point(2, 168);
            this.lbl_FumsManagementUrl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbl_FumsManagementUrl.Name = "lbl_FumsManagementUrl";
            this.lbl_FumsManagementUrl.Size = new System.Drawing.Size(134, 13);
            this.lbl_FumsManagementUrl.TabIndex = 22;
            this.lbl_FumsManagementUrl.Text = "Service URL:";
            this.lbl_FumsManagementUrl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FieldUnitsManagementServiceLabel
            // 
            this.FieldUnitsManagementServiceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.FieldUnitsManagementServiceLabel.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.FieldUnitsManagementServiceLabel, 2);
            this.FieldUnitsManagementServiceLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FieldUnitsManagementServiceLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FieldUnitsManagementServiceLabel.Location = new System.Drawing.Point(3, 137);
            this.FieldUnitsManagementServiceLabel.Name = "FieldUnitsManagementServiceLabel";
            this.FieldUnitsManagementServiceLabel.Size = new System.Drawing.Size(230, 20);
            this.FieldUnitsManagementServiceLabel.TabIndex = 25;
            this.FieldUnitsManagementServiceLabel.Text = "Field Units Management Service";
            // 
            // AutoUpdateLabel
            // 
            this.AutoUpdateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.AutoUpdateLabel.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.AutoUpdateLabel, 2);
            this.AutoUpdateLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AutoUpdateLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.AutoUpdateLabel.Location = new System.Drawing.Point(3, 194);
            this.AutoUpdateLabel.Name = "AutoUpdateLabel";
            this.AutoUpdateLabel.Size = new System.Drawing.Size(160, 20);
            this.AutoUpdateLabel.TabIndex = 20;
            this.AutoUpdateLabel.Text = "Software Auto Update";
            // 
            // num_RemoteWS_Timeout
            // 
            this.num_RemoteWS_Timeout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.num_RemoteWS_Timeout.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.num_RemoteWS_Timeout.Location = new System.Drawing.Point(649, 8);
            this.num_RemoteWS_Timeout.Margin = new System.Windows.Forms.Padding(3, 8, 6, 8);
            this.num_RemoteWS_Timeout.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.num_RemoteWS_Timeout.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.num_RemoteWS_Timeout.Name = "num_RemoteWS_Timeout";
            this.num_RemoteWS_Timeout.Size = new System.Drawing.Size(51, 22);
            this.num_RemoteWS_Timeout.TabIndex = 5;
            this.num_RemoteWS_Timeout.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.num_RemoteWS_Timeout.ValueChanged += new System.EventHandler(this.num_RemoteWS_Timeout_ValueChanged);
            this.num_RemoteWS_Timeout.KeyUp += new System.Windows.Forms.KeyEventHandler(this.num_RemoteWS_Timeout_KeyUp);
            // 
            // lbl_RemoteWS_UserName
            // 
            this.lbl_RemoteWS_UserName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_RemoteWS_UserName.AutoSize = true;
            this.lbl_RemoteWS_UserName.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_RemoteWS_UserName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_RemoteWS_UserName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_RemoteWS_UserName.Location = new System.Drawing.Point(2, 9);
            this.lbl_RemoteWS_UserName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbl_RemoteWS_UserName.Name = "lbl_RemoteWS_UserName";
            this.lbl_RemoteWS_UserName.Size = new System.Drawing.Size(134, 17);
            this.lbl_RemoteWS_UserName.TabIndex = 15;
            this.lbl_RemoteWS_UserName.Text = "User Name:";
            // 
            // lbl_AutoUpdate_URL
            // 
            this.lbl_AutoUpdate_URL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_AutoUpdate_URL.AutoSize = true;
            this.lbl_AutoUpdate_URL.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_AutoUpdate_URL.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_AutoUpdate_URL.Location = new System.Drawing.Point(2, 228);
            this.lbl_AutoUpdate_URL.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbl_AutoUpdate_URL.Name = "lbl_AutoUpdate_URL";
            this.lbl_AutoUpdate_URL.Size = new System.Drawing.Size(134, 13);
            this.lbl_AutoUpdate_URL.TabIndex = 18;
            this.lbl_AutoUpdate_URL.Text = "Update URL:";
            this.lbl_AutoUpdate_URL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txt_AutoUpdate_URL
            // 
            this.txt_AutoUpdate_URL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_AutoUpdate_URL.AutoCompleteCustomSource.AddRange(new string[] {
            "https://sidekick.example/SidekickPortal/media/SidekickPCUpgrade/manifest.xml"});
            this.txt_AutoUpdate_URL.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txt_AutoUpdate_URL.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.tableLayoutPanel2.SetColumnSpan(this.txt_AutoUpdate_URL, 2);
            this.txt_AutoUpdate_URL.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_AutoUpdate_URL.Location = new System.Drawing.Point(140, 223);
            this.txt_AutoUpdate_URL.Margin = new System.Windows.Forms.Padding(2, 8, 2, 8);
            this.txt_AutoUpdate_URL.Name = "txt_AutoUpdate_URL";
            this.txt_AutoUpdate_URL.Size = new System.Drawing.Size(390, 22);
            this.txt_AutoUpdate_URL.TabIndex = 7;
            this.txt_AutoUpdate_URL.Text = "https://sidekick.example/SidekickPortal/media/SidekickPCUpgrade/manifest.xm" +
    "l";
            this.txt_AutoUpdate_URL.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_AutoUpdate_URL_KeyDown);
            this.txt_AutoUpdate_URL.Validating += new System.ComponentModel.CancelEventHandler(this.txt_AutoUpdate_URL_Validating);
            // 
            // lbl_RemoteWS_URL
            // 
            this.lbl_RemoteWS_URL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_RemoteWS_URL.AutoSize = true;
            this.lbl_RemoteWS_URL.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_RemoteWS_URL.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_RemoteWS_URL.Location = new System.Drawing.Point(2, 109);
            this.lbl_RemoteWS_URL.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbl_RemoteWS_URL.Name = "lbl_RemoteWS_URL";
            this.lbl_RemoteWS_URL.Size = new System.Drawing.Size(134, 13);
            this.lbl_RemoteWS_URL.TabIndex = 0;
            this.lbl_RemoteWS_URL.Text = "Service URL:";
            this.lbl_RemoteWS_URL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_RemoteWS_Password
            // 
            this.lbl_RemoteWS_Password.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_RemoteWS_Password.AutoSize = true;
            this.lbl_RemoteWS_Password.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_RemoteWS_Password.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_RemoteWS_Password.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_RemoteWS_Password.Location = new System.Drawing.Point(2, 45);
            this.lbl_RemoteWS_Password.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbl_RemoteWS_Password.Name = "lbl_RemoteWS_Password";
            this.lbl_RemoteWS_Password.Size = new System.Drawing.Size(134, 17);
            this.lbl_RemoteWS_Password.TabIndex = 14;
            this.lbl_RemoteWS_Password.Text = "Password:";
            // 
            // txt_RemoteWS_URL
            // 
            this.txt_RemoteWS_URL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_RemoteWS_URL.AutoCompleteCustomSource.AddRange(new string[] {
            "https://sidekick.example/SidekickService2/SidekickService.asmx"});
            this.txt_RemoteWS_URL.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txt_RemoteWS_URL.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.tableLayoutPanel2.SetColumnSpan(this.txt_RemoteWS_URL, 2);
            this.txt_RemoteWS_URL.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_RemoteWS_URL.Location = new System.Drawing.Point(140, 105);
            this.txt_RemoteWS_URL.Margin = new System.Windows.Forms.Padding(2, 8, 2, 8);
            this.txt_RemoteWS_URL.Name = "txt_RemoteWS_URL";
            this.txt_RemoteWS_URL.Size = new System.Drawing.Size(390, 22);
            this.txt_RemoteWS_URL.TabIndex = 1;
            this.txt_RemoteWS_URL.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_RemoteWS_URL_KeyDown);
            this.txt_RemoteWS_URL.Validating += new System.ComponentModel.CancelEventHandler(this.txt_RemoteWS_URL_Validating);
            // 
            // btn_RemoteWS_Test
            // 
            this.btn_RemoteWS_Test.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btn_RemoteWS_Test.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(103)))), ((int)(((byte)(141)))), ((int)(((byte)(108)))));
            this.btn_RemoteWS_Test.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_RemoteWS_Test.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_RemoteWS_Test.FlatAppearance.BorderSize = 0;
            this.btn_RemoteWS_Test.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(104)))), ((int)(((byte)(104)))));
            this.btn_RemoteWS_Test.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(104)))), ((int)(((byte)(104)))));
            this.btn_RemoteWS_Test.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_RemoteWS_Test.Location = new System.Drawing.Point(668, 102);
            this.btn_RemoteWS_Test.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.btn_RemoteWS_Test.Name = "btn_RemoteWS_Test";
            this.btn_RemoteWS_Test.Size = new System.Drawing.Size(28, 28);
            this.btn_RemoteWS_Test.TabIndex = 21;
            this.btn_RemoteWS_Test.UseVisualStyleBackColor = false;
            this.btn_RemoteWS_Test.Click += new System.EventHandler(this.btn_RemoteWS_Test_Click);
            // 
            // btn_AutoUpdate_Test
            // 
            this.btn_AutoUpdate_Test.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btn_AutoUpdate_Test.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(103)))), ((int)(((byte)(141)))), ((int)(((byte)(108)))));
            this.btn_AutoUpdate_Test.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_AutoUpdate_Test.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_AutoUpdate_Test.FlatAppearance.BorderSize = 0;
            this.btn_AutoUpdate_Test.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(104)))), ((int)(((byte)(104)))));
            this.btn_AutoUpdate_Test.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(104)))), ((int)(((byte)(104)))));
            this.btn_AutoUpdate_Test.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_AutoUpdate_Test.Location = new System.Drawing.Point(668, 220);
            this.btn_AutoUpdate_Test.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.btn_AutoUpdate_Test.Name = "btn_AutoUpdate_Test";
            this.btn_AutoUpdate_Test.Size = new System.Drawing.Size(28, 28);
            this.btn_AutoUpdate_Test.TabIndex = 22;
            this.btn_AutoUpdate_Test.UseVisualStyleBackColor = false;
            this.btn_AutoUpdate_Test.Click += new System.EventHandler(this.btn_AutoUpdate_Test_Click);
            // 
            // txt_RemoteWS_Password
            // 
            this.txt_RemoteWS_Password.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txt_RemoteWS_Password.BorderColor = System.Drawing.Color.Empty;
            this.txt_RemoteWS_Password.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Italic);
            this.txt_RemoteWS_Password.ForeColor = System.Drawing.Color.LightCoral;
            this.txt_RemoteWS_Password.Location = new System.Drawing.Point(141, 43);
            this.txt_RemoteWS_Password.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.txt_RemoteWS_Password.Name = "txt_RemoteWS_Password";
            this.txt_RemoteWS_Password.PlaceholderForeColor = System.Drawing.Color.LightCoral;
            this.txt_RemoteWS_Password.Size = new System.Drawing.Size(163, 22);
            this.txt_RemoteWS_Password.TabIndex = 24;
            this.txt_RemoteWS_Password.UseSystemPasswordChar = true;
            // 
            // lbl_RemoteWS_Timeout
            // 
            this.lbl_RemoteWS_Timeout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_RemoteWS_Timeout.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_RemoteWS_Timeout.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_RemoteWS_Timeout.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbl_RemoteWS_Timeout.Location = new System.Drawing.Point(401, 2);
            this.lbl_RemoteWS_Timeout.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbl_RemoteWS_Timeout.Name = "lbl_RemoteWS_Timeout";
            this.lbl_RemoteWS_Timeout.Size = new System.Drawing.Size(129, 30);
            this.lbl_RemoteWS_Timeout.TabIndex = 13;
            this.lbl_RemoteWS_Timeout.Text = "Response Timeout:";
            this.lbl_RemoteWS_Timeout.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // WebServiceLabel
            // 
            this.WebServiceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.WebServiceLabel.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.WebServiceLabel, 2);
            this.WebServiceLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WebServiceLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.WebServiceLabel.Location = new System.Drawing.Point(3, 76);
            this.WebServiceLabel.Name = "WebServiceLabel";
            this.WebServiceLabel.Size = new System.Drawing.Size(94, 20);
            this.WebServiceLabel.TabIndex = 19;
            this.WebServiceLabel.Text = "Web Service";
            // 
            // txt_RemoteWS_UserName
            // 
            this.txt_RemoteWS_UserName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txt_RemoteWS_UserName.BorderColor = System.Drawing.Color.Empty;
            this.txt_RemoteWS_UserName.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Italic);
            this.txt_RemoteWS_UserName.ForeColor = System.Drawing.Color.LightCoral;
            this.txt_RemoteWS_UserName.Location = new System.Drawing.Point(141, 8);
            this.txt_RemoteWS_UserName.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.txt_RemoteWS_UserName.Name = "txt_RemoteWS_UserName";
            this.txt_RemoteWS_UserName.PlaceholderForeColor = System.Drawing.Color.LightCoral;
            this.txt_RemoteWS_UserName.Size = new System.Drawing.Size(163, 22);
            this.txt_RemoteWS_UserName.TabIndex = 23;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblUserValue);
            this.panel1.Controls.Add(this.lblUser);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(723, 4);
            this.panel1.TabIndex = 34;
            // 
            // lblUserValue
            // 
            this.lblUserValue.AutoSize = true;
            this.lblUserValue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblUserValue.Location = new System.Drawing.Point(519, 0);
            this.lblUserValue.Name = "lblUserValue";
            this.lblUserValue.Size = new System.Drawing.Size(38, 13);
            this.lblUserValue.TabIndex = 1;
            this.lblUserValue.Text = "label2";
            this.lblUserValue.Visible = false;
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblUser.Location = new System.Drawing.Point(476, 0);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(33, 13);
            this.lblUser.TabIndex = 0;
            this.lblUser.Text = "User:";
            this.lblUser.Visible = false;
            // 
            // bgwSQLConnectionChecker
            // 
            this.bgwSQLConnectionChecker.WorkerReportsProgress = true;
            this.bgwSQLConnectionChecker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwSQLConnectionChecker_DoWork);
            this.bgwSQLConnectionChecker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwSQLConnectionChecker_ProgressChanged);
            this.bgwSQLConnectionChecker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwSQLConnectionChecker_RunWorkerCompleted);
            // 
            // frmUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(729, 419);
            this.Controls.Add(this.tableLayoutPanel4);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 450);
            this.Name = "frmUpdate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmUpdate_FormClosed);
            this.Load += new System.EventHandler(this.frmUpdate_Load);
            this.panel4.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.collapsibleUpdateSettPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.collapsibleDatabasePanel.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_LocalDB_CommandTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_LocalDB_ConnnectionTimeout)).EndInit();
            this.collapsibleWebConnectPanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_RemoteWS_Timeout)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.CheckBox chk_EnableLog;
        private System.Windows.Forms.Label lbl_TimeElapsedValue;
        private System.Windows.Forms.Label lbl_TimeElapsed;
        private System.Windows.Forms.Label lbl_TimeLeft;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_StartUpdate;
        private System.Windows.Forms.NumericUpDown num_LocalDB_CommandTimeout;
        private System.Windows.Forms.Label lbl_LocalDB_CmdTimeout;
        private System.Windows.Forms.Label lbl_LocalDB_CnTimeout;
        private System.Windows.Forms.NumericUpDown num_LocalDB_ConnnectionTimeout;
        private System.Windows.Forms.TextBox txt_LocalDB_DataSource;
        private System.Windows.Forms.TextBox txt_LocalDB_InitialCatalog;
        private System.Windows.Forms.Label lbl_LocalDB_DataSource;
        private System.Windows.Forms.TextBox txt_LocalDB_Password;
        private System.Windows.Forms.Label lbl_LocalDB_IntialCatalog;
        private System.Windows.Forms.TextBox txt_LocalDB_UserID;
        private System.Windows.Forms.RadioButton rb_LocalDB_WinAuth;
        private System.Windows.Forms.Label lbl_LocalDB_Password;
        private System.Windows.Forms.RadioButton rb_LocalDB_SQLAuth;
        private System.Windows.Forms.Label lbl_LocalDB_UserID;
        private System.Windows.Forms.TextBox txt_RemoteWS_URL;
        private System.Windows.Forms.Label lbl_RemoteWS_URL;
        private System.Windows.Forms.RadioButton rb_PNCUpdate;
        private System.Windows.Forms.RadioButton rb_IncrementalUpdate;
        private System.Windows.Forms.Label lbl_PNCList;
        private System.Windows.Forms.TextBox txt_PNCList;
        private System.ComponentModel.BackgroundWorker bgwUpdate;
        private System.ComponentModel.BackgroundWorker bgwUploadLog;
        private System.Windows.Forms.NumericUpDown num_RemoteWS_Timeout;
        private System.Windows.Forms.Label lbl_RemoteWS_Timeout;
        private System.Windows.Forms.Label lbl_RemoteWS_UserName;
        private System.Windows.Forms.Label lbl_RemoteWS_Password;
        private System.Windows.Forms.Label lbl_AutoUpdate_URL;
        public System.Windows.Forms.TextBox txt_AutoUpdate_URL;
        public System.Windows.Forms.Label lbl_TimeLeftValue;
        public System.Windows.Forms.Label lbl_PercentDone;
        public System.Windows.Forms.Label lbl_FeedBackMsg2;
        public System.Windows.Forms.TextBox txt_Result;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblUserValue;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel lbl_LastUpdate;
        private System.Windows.Forms.ToolStripStatusLabel lbl_LastUpdateValue;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownbtnLock;
        private System.Windows.Forms.ToolStripMenuItem lockStripItem;
        private System.Windows.Forms.ToolTip toolTipConnection;
        private System.Windows.Forms.Label AutoUpdateLabel;
        private System.Windows.Forms.Label WebServiceLabel;
        private TaltaTia.CollapsiblePanel.CollapsiblePanel collapsibleWebConnectPanel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rb_QuickUpdate;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label lblChooseUpdate;
        private System.Windows.Forms.Button btn_RemoteWS_Test;
        private System.Windows.Forms.Button btn_LocalDB_Test;
        private System.Windows.Forms.Button btn_AutoUpdate_Test;
        private Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl.PlaceholderTextBox txt_RemoteWS_UserName;
        private Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl.PlaceholderTextBox txt_RemoteWS_Password;
        private System.ComponentModel.BackgroundWorker bgwSQLConnectionChecker;
        public Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl.NewProgressBar newProgressBar1;
        private System.Windows.Forms.RadioButton rb_UploadLog;
        private System.Windows.Forms.Label lbl_FeedBackMsg1;
        private TaltaTia.CollapsiblePanel.CollapsiblePanel collapsibleDatabasePanel;
        public TaltaTia.CollapsiblePanel.CollapsiblePanel collapsibleUpdateSettPanel;
        private System.Windows.Forms.Label lbl_FumsManagementUrl;
        private System.Windows.Forms.Label FieldUnitsManagementServiceLabel;
        private System.Windows.Forms.Button btn_FumsManagementUrl;
        private System.Windows.Forms.TextBox txt_FumsManagementUrl;
        

    }
}
