namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    partial class frmConfiguration
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConfiguration));
            this.menuMain_Sep0 = new System.Windows.Forms.ToolStripSeparator();
            this.lblMemo = new System.Windows.Forms.Label();
            this.cmbUserCode = new System.Windows.Forms.ComboBox();
            this.pnlInstructionsDisplay = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.SpareCode = new System.Windows.Forms.Label();
            this.lblPercentDone = new System.Windows.Forms.Label();
            this.Operator = new System.Windows.Forms.Label();
            this.lblConnect = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.panel5 = new System.Windows.Forms.Panel();
            this.lblItemValue = new System.Windows.Forms.Label();
            this.lblItem = new System.Windows.Forms.Label();
            this.lblOperation = new System.Windows.Forms.Label();
            this.newProgressBar1 = new Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl.NewProgressBar();
            this.pbExtraInfo = new System.Windows.Forms.PictureBox();
            this.lblExtraInfo = new System.Windows.Forms.Label();
            this.stripExtraInfo = new System.Windows.Forms.Panel();
            this.pnlUserCodeInsertion = new System.Windows.Forms.Panel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.statusLabel0 = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.bgwProgramming = new System.ComponentModel.BackgroundWorker();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlQuantityInsertion = new ScrollablePanelApp.ScrollablePanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblQuantity = new System.Windows.Forms.Label();
            this.lblsparePartCode = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblOperator = new System.Windows.Forms.Label();
            this.cmbSparePartCode = new System.Windows.Forms.ComboBox();
            this.cmbOperator = new System.Windows.Forms.ComboBox();
            this.lblImages = new System.Windows.Forms.Label();
            this.updQuantity = new System.Windows.Forms.NumericUpDown();
            this.AdapterImagePanel2 = new PicturePanel();
            this.lblAdapterValue = new System.Windows.Forms.Label();
            this.lblNakedBoardValue = new System.Windows.Forms.Label();
            this.BoardImagePanel2 = new PicturePanel();
            this.toolStripResult = new System.Windows.Forms.ToolStrip();
            this.lblLastResult = new System.Windows.Forms.ToolStripTextBox();
            this.btnCopyResult = new System.Windows.Forms.ToolStripButton();
            this.menu_Main = new System.Windows.Forms.MenuStrip();
            this.menuItem_File = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_FileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_OptionsVerify = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_OptionsProgrammingLog = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_OptionsBarcode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItem_OptionsVerifyOnly = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_PrintExtendedInformation = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStripMain = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel5 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel6 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.serviceDataTableAdapter = new Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsServiceDataTableAdapters.ServiceDataTableAdapter();
            this.physicalMemoryReferenceTableAdapter = new Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsPhysicalMemoryReferenceTableAdapters.PhysicalMemoryReferenceTableAdapter();
            this.commandTableAdapter = new Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsCommandTableAdapters.CommandTableAdapter();
            this.toolTipCopy = new System.Windows.Forms.ToolTip(this.components);
            this.pnlInstructionsDisplay.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbExtraInfo)).BeginInit();
            this.pnlUserCodeInsertion.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlQuantityInsertion.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updQuantity)).BeginInit();
            this.toolStripResult.SuspendLayout();
            this.menu_Main.SuspendLayout();
            this.statusStripMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuMain_Sep0
            // 
            this.menuMain_Sep0.Name = "menuMain_Sep0";
            this.menuMain_Sep0.Size = new System.Drawing.Size(213, 6);
            // 
            // lblMemo
            // 
            this.lblMemo.BackColor = System.Drawing.Color.White;
            this.lblMemo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMemo.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMemo.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblMemo.Location = new System.Drawing.Point(0, 0);
            this.lblMemo.Margin = new System.Windows.Forms.Padding(0);
            this.lblMemo.Name = "lblMemo";
            this.lblMemo.Size = new System.Drawing.Size(629, 69);
            this.lblMemo.TabIndex = 0;
            this.lblMemo.Text = resources.GetString("lblMemo.Text");
            this.lblMemo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbUserCode
            // 
            this.cmbUserCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.cmbUserCode.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.cmbUserCode.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbUserCode.FormattingEnabled = true;
            this.cmbUserCode.Location = new System.Drawing.Point(165, 72);
            this.cmbUserCode.Name = "cmbUserCode";
            this.cmbUserCode.Size = new System.Drawing.Size(298, 38);
            this.cmbUserCode.TabIndex = 0;
            this.cmbUserCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbUserCode_KeyDown);
            // 
            // pnlInstructionsDisplay
            // 
            this.pnlInstructionsDisplay.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlInstructionsDisplay.Controls.Add(this.tableLayoutPanel3);
            this.pnlInstructionsDisplay.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlInstructionsDisplay.Location = new System.Drawing.Point(0, 323);
            this.pnlInstructionsDisplay.Name = "pnlInstructionsDisplay";
            this.pnlInstructionsDisplay.Size = new System.Drawing.Size(594, 209);
            this.pnlInstructionsDisplay.TabIndex = 3;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel3.ColumnCount = 4;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 54.77179F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45.22821F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel3.Controls.Add(this.SpareCode, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.lblPercentDone, 3, 4);
            this.tableLayoutPanel3.Controls.Add(this.Operator, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.lblConnect, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.btnOK, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.panel5, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.lblOperation, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.newProgressBar1, 0, 4);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 6;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 47F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(594, 206);
            this.tableLayoutPanel3.TabIndex = 7;
            // 
            // SpareCode
            // 
            this.SpareCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.SpareCode.AutoSize = true;
            this.tableLayoutPanel3.SetColumnSpan(this.SpareCode, 2);
            this.SpareCode.Font = new System.Drawing.Font("Segoe UI Semibold", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SpareCode.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SpareCode.Location = new System.Drawing.Point(324, 13);
            this.SpareCode.Name = "SpareCode";
            this.SpareCode.Size = new System.Drawing.Size(267, 20);
            this.SpareCode.TabIndex = 1;
            this.SpareCode.Text = "Spare Part Code:";
            this.SpareCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPercentDone
            // 
            this.lblPercentDone.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblPercentDone.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPercentDone.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(183)))), ((int)(((byte)(39)))), ((int)(((byte)(73)))));
            this.lblPercentDone.Location = new System.Drawing.Point(506, 151);
            this.lblPercentDone.Name = "lblPercentDone";
            this.lblPercentDone.Size = new System.Drawing.Size(52, 24);
            this.lblPercentDone.TabIndex = 6;
            this.lblPercentDone.Text = "10 %";
            this.lblPercentDone.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Operator
            // 
            this.Operator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.Operator.AutoSize = true;
            this.Operator.Font = new System.Drawing.Font("Segoe UI Semibold", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Operator.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.Operator.Location = new System.Drawing.Point(3, 13);
            this.Operator.Name = "Operator";
            this.Operator.Size = new System.Drawing.Size(215, 20);
            this.Operator.TabIndex = 0;
            this.Operator.Text = "Operator\'s Name:";
            this.Operator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblConnect
            // 
            this.lblConnect.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel3.SetColumnSpan(this.lblConnect, 4);
            this.lblConnect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblConnect.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblConnect.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblConnect.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblConnect.Location = new System.Drawing.Point(3, 47);
            this.lblConnect.Name = "lblConnect";
            this.lblConnect.Size = new System.Drawing.Size(588, 32);
            this.lblConnect.TabIndex = 0;
            this.lblConnect.Text = "Connect the naked board to the PC by means of the adapter. Power on the naked board. Press the OK button to start the configuration or the ESC key to abort it.";
            this.lblConnect.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOK.AutoSize = true;
            this.btnOK.BackColor = System.Drawing.Color.White;
            this.btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOK.Location = new System.Drawing.Point(228, 82);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 38);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnOK.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnOK_KeyDown);
            // 
            // panel5
            // 
            this.panel5.AutoSize = true;
            this.panel5.Controls.Add(this.lblItemValue);
            this.panel5.Controls.Add(this.lblItem);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.panel5.Location = new System.Drawing.Point(3, 82);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(215, 38);
            this.panel5.TabIndex = 4;
            // 
            // lblItemValue
            // 
            this.lblItemValue.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblItemValue.AutoSize = true;
            this.lblItemValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblItemValue.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblItemValue.Location = new System.Drawing.Point(154, 12);
            this.lblItemValue.Name = "lblItemValue";
            this.lblItemValue.Size = new System.Drawing.Size(36, 18);
            this.lblItemValue.TabIndex = 2;
            this.lblItemValue.Text = "1 / 2";
            // 
            // lblItem
            // 
            this.lblItem.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblItem.AutoSize = true;
            this.lblItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblItem.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblItem.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblItem.Location = new System.Drawing.Point(91, 11);
            this.lblItem.Name = "lblItem";
            this.lblItem.Size = new System.Drawing.Size(45, 20);
            this.lblItem.TabIndex = 1;
            this.lblItem.Text = "Item:";
            // 
            // lblOperation
            // 
            this.tableLayoutPanel3.SetColumnSpan(this.lblOperation, 4);
            this.lblOperation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOperation.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOperation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(183)))), ((int)(((byte)(39)))), ((int)(((byte)(73)))));
            this.lblOperation.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblOperation.Location = new System.Drawing.Point(3, 123);
            this.lblOperation.Name = "lblOperation";
            this.lblOperation.Size = new System.Drawing.Size(588, 24);
            this.lblOperation.TabIndex = 4;
            this.lblOperation.Text = "Board configuration in progress...";
            this.lblOperation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // newProgressBar1
            // 
            this.newProgressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.newProgressBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(196)))), ((int)(((byte)(12)))));
            this.tableLayoutPanel3.SetColumnSpan(this.newProgressBar1, 3);
            this.newProgressBar1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(196)))), ((int)(((byte)(12)))));
            this.newProgressBar1.Location = new System.Drawing.Point(70, 150);
            this.newProgressBar1.Margin = new System.Windows.Forms.Padding(70, 3, 3, 3);
            this.newProgressBar1.Name = "newProgressBar1";
            this.newProgressBar1.Size = new System.Drawing.Size(430, 21);
            this.newProgressBar1.TabIndex = 7;
            // 
            // pbExtraInfo
            // 
            this.pbExtraInfo.BackColor = System.Drawing.Color.Transparent;
            this.pbExtraInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbExtraInfo.Location = new System.Drawing.Point(32, 29);
            this.pbExtraInfo.Name = "pbExtraInfo";
            this.pbExtraInfo.Size = new System.Drawing.Size(50, 52);
            this.pbExtraInfo.TabIndex = 8;
            this.pbExtraInfo.TabStop = false;
            // 
            // lblExtraInfo
            // 
            this.lblExtraInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblExtraInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblExtraInfo.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExtraInfo.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.lblExtraInfo.Location = new System.Drawing.Point(88, 26);
            this.lblExtraInfo.Name = "lblExtraInfo";
            this.lblExtraInfo.Size = new System.Drawing.Size(532, 66);
            this.lblExtraInfo.TabIndex = 9;
            // 
            // stripExtraInfo
            // 
            this.stripExtraInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.stripExtraInfo.BackColor = System.Drawing.Color.White;
            this.stripExtraInfo.Location = new System.Drawing.Point(0, 26);
            this.stripExtraInfo.Name = "stripExtraInfo";
            this.stripExtraInfo.Size = new System.Drawing.Size(26, 61);
            this.stripExtraInfo.TabIndex = 7;
            // 
            // pnlUserCodeInsertion
            // 
            this.pnlUserCodeInsertion.Controls.Add(this.tableLayoutPanel4);
            this.pnlUserCodeInsertion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlUserCodeInsertion.Location = new System.Drawing.Point(0, 23);
            this.pnlUserCodeInsertion.Margin = new System.Windows.Forms.Padding(0);
            this.pnlUserCodeInsertion.Name = "pnlUserCodeInsertion";
            this.pnlUserCodeInsertion.Size = new System.Drawing.Size(629, 112);
            this.pnlUserCodeInsertion.TabIndex = 1;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.Controls.Add(this.cmbUserCode, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.lblMemo, 0, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 62.4F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 37.6F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(629, 112);
            this.tableLayoutPanel4.TabIndex = 3;
            // 
            // statusLabel0
            // 
            this.statusLabel0.AutoSize = false;
            this.statusLabel0.Name = "statusLabel0";
            this.statusLabel0.Size = new System.Drawing.Size(220, 26);
            this.statusLabel0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // statusLabel1
            // 
            this.statusLabel1.AutoSize = false;
            this.statusLabel1.Name = "statusLabel1";
            this.statusLabel1.Size = new System.Drawing.Size(200, 26);
            this.statusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // statusLabel2
            // 
            this.statusLabel2.AutoSize = false;
            this.statusLabel2.Name = "statusLabel2";
            this.statusLabel2.Size = new System.Drawing.Size(210, 26);
            this.statusLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bgwProgramming
            // 
            this.bgwProgramming.WorkerReportsProgress = true;
            this.bgwProgramming.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwProgramming_DoWork);
            this.bgwProgramming.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwProgramming_ProgressChanged);
            this.bgwProgramming.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwProgramming_RunWorkerCompleted);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.splitContainer1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.menu_Main, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.statusStripMain, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.pnlUserCodeInsertion, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 21.12403F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 78.87597F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 19F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 19F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(629, 578);
            this.tableLayoutPanel1.TabIndex = 6;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 138);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.panel2);
            this.splitContainer1.Panel2.Controls.Add(this.toolStripResult);
            this.splitContainer1.Panel2.Controls.Add(this.pbExtraInfo);
            this.splitContainer1.Panel2.Controls.Add(this.lblExtraInfo);
            this.splitContainer1.Panel2.Controls.Add(this.stripExtraInfo);
            this.splitContainer1.Size = new System.Drawing.Size(623, 412);
            this.splitContainer1.SplitterDistance = 316;
            this.splitContainer1.TabIndex = 7;
            this.splitContainer1.TabStop = false;
            this.splitContainer1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.splitContainer1_KeyDown);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.AutoScroll = true;
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.pnlInstructionsDisplay);
            this.panel2.Controls.Add(this.pnlQuantityInsertion);
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(611, 310);
            this.panel2.TabIndex = 5;
            // 
            // pnlQuantityInsertion
            // 
            this.pnlQuantityInsertion.BackColor = System.Drawing.SystemColors.Control;
            this.pnlQuantityInsertion.Controls.Add(this.tableLayoutPanel2);
            this.pnlQuantityInsertion.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlQuantityInsertion.FixedHeight = 387;
            this.pnlQuantityInsertion.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlQuantityInsertion.HeaderBackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.pnlQuantityInsertion.HeaderBackgroundImage = null;
            this.pnlQuantityInsertion.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlQuantityInsertion.HeaderForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(183)))), ((int)(((byte)(39)))), ((int)(((byte)(73)))));
            this.pnlQuantityInsertion.HeaderHeight = 100;
            this.pnlQuantityInsertion.HeaderImage = null;
            this.pnlQuantityInsertion.HeaderImageWidth = 21;
            this.pnlQuantityInsertion.HeaderText = "";
            this.pnlQuantityInsertion.HeaderTextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.pnlQuantityInsertion.Location = new System.Drawing.Point(0, 0);
            this.pnlQuantityInsertion.Name = "pnlQuantityInsertion";
            this.pnlQuantityInsertion.Scrollable = true;
            this.pnlQuantityInsertion.ScrollInterval = 2;
            this.pnlQuantityInsertion.Size = new System.Drawing.Size(594, 323);
            this.pnlQuantityInsertion.TabIndex = 16;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel2.ColumnCount = 5;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 26.742F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 22.22222F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 53F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.96234F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.07345F));
            this.tableLayoutPanel2.Controls.Add(this.lblQuantity, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.lblsparePartCode, 3, 4);
            this.tableLayoutPanel2.Controls.Add(this.panel3, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblOperator, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.cmbSparePartCode, 3, 5);
            this.tableLayoutPanel2.Controls.Add(this.cmbOperator, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.lblImages, 4, 3);
            this.tableLayoutPanel2.Controls.Add(this.updQuantity, 2, 3);
            this.tableLayoutPanel2.Controls.Add(this.AdapterImagePanel2, 4, 1);
            this.tableLayoutPanel2.Controls.Add(this.lblAdapterValue, 3, 1);
            this.tableLayoutPanel2.Controls.Add(this.lblNakedBoardValue, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.BoardImagePanel2, 1, 1);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 6;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 114F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(595, 3993);
            this.tableLayoutPanel2.TabIndex = 18;
            // 
            // lblQuantity
            // 
            this.lblQuantity.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel2.SetColumnSpan(this.lblQuantity, 5);
            this.lblQuantity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblQuantity.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblQuantity.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblQuantity.Location = new System.Drawing.Point(3, 214);
            this.lblQuantity.Name = "lblQuantity";
            this.lblQuantity.Size = new System.Drawing.Size(589, 30);
            this.lblQuantity.TabIndex = 7;
            this.lblQuantity.Text = "Specify the quantity of boards you want to configure. Press ENTER to go on, ESC to abort.";
            this.lblQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblsparePartCode
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.lblsparePartCode, 2);
            this.lblsparePartCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblsparePartCode.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblsparePartCode.Location = new System.Drawing.Point(320, 277);
            this.lblsparePartCode.Name = "lblsparePartCode";
            this.lblsparePartCode.Size = new System.Drawing.Size(272, 16);
            this.lblsparePartCode.TabIndex = 12;
            this.lblsparePartCode.Text = "Spare Part Code:";
            this.lblsparePartCode.Visible = false;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(264, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(53, 100);
            this.panel3.TabIndex = 20;
            // 
            // lblOperator
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.lblOperator, 2);
            this.lblOperator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOperator.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblOperator.Location = new System.Drawing.Point(3, 277);
            this.lblOperator.Name = "lblOperator";
            this.lblOperator.Size = new System.Drawing.Size(258, 16);
            this.lblOperator.TabIndex = 11;
            this.lblOperator.Text = "Operator\'s Name:";
            this.lblOperator.Visible = false;
            // 
            // cmbSparePartCode
            // 
            this.cmbSparePartCode.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cmbSparePartCode.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.tableLayoutPanel2.SetColumnSpan(this.cmbSparePartCode, 2);
            this.cmbSparePartCode.Font = new System.Drawing.Font("Arial", 16F);
            this.cmbSparePartCode.FormattingEnabled = true;
            this.cmbSparePartCode.Location = new System.Drawing.Point(356, 296);
            this.cmbSparePartCode.MaxLength = 15;
            this.cmbSparePartCode.Name = "cmbSparePartCode";
            this.cmbSparePartCode.Size = new System.Drawing.Size(199, 32);
            this.cmbSparePartCode.TabIndex = 10;
            this.cmbSparePartCode.Visible = false;
            this.cmbSparePartCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbSparePartCode_KeyDown);
            // 
            // cmbOperator
            // 
            this.cmbOperator.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cmbOperator.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.tableLayoutPanel2.SetColumnSpan(this.cmbOperator, 2);
            this.cmbOperator.Font = new System.Drawing.Font("Arial", 16F);
            this.cmbOperator.FormattingEnabled = true;
            this.cmbOperator.Location = new System.Drawing.Point(29, 296);
            this.cmbOperator.MaxLength = 15;
            this.cmbOperator.Name = "cmbOperator";
            this.cmbOperator.Size = new System.Drawing.Size(205, 32);
            this.cmbOperator.TabIndex = 9;
            this.cmbOperator.Visible = false;
            this.cmbOperator.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbOperator_KeyDown);
            // 
            // lblImages
            // 
            this.lblImages.Location = new System.Drawing.Point(428, 244);
            this.lblImages.Name = "lblImages";
            this.lblImages.Size = new System.Drawing.Size(1, 1);
            this.lblImages.TabIndex = 0;
            this.lblImages.Text = "You need the following naked board and adapter:";
            this.lblImages.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // updQuantity
            // 
            this.updQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.updQuantity.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.updQuantity.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.updQuantity.Location = new System.Drawing.Point(267, 247);
            this.updQuantity.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.updQuantity.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.updQuantity.Name = "updQuantity";
            this.updQuantity.Size = new System.Drawing.Size(47, 26);
            this.updQuantity.TabIndex = 8;
            this.updQuantity.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.updQuantity.KeyDown += new System.Windows.Forms.KeyEventHandler(this.updQuantity_KeyDown);
            // 
            // AdapterImagePanel2
            // 
            this.AdapterImagePanel2.BackColor = System.Drawing.Color.Transparent;
            this.AdapterImagePanel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.AdapterImagePanel2.Location = new System.Drawing.Point(428, 103);
            this.AdapterImagePanel2.Name = "AdapterImagePanel2";
            this.AdapterImagePanel2.Size = new System.Drawing.Size(134, 108);
            this.AdapterImagePanel2.TabIndex = 5;
            // 
            // lblAdapterValue
            // 
            this.lblAdapterValue.BackColor = System.Drawing.Color.White;
            this.lblAdapterValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdapterValue.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.lblAdapterValue.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblAdapterValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAdapterValue.Location = new System.Drawing.Point(317, 100);
            this.lblAdapterValue.Margin = new System.Windows.Forms.Padding(0);
            this.lblAdapterValue.Name = "lblAdapterValue";
            this.lblAdapterValue.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.lblAdapterValue.Size = new System.Drawing.Size(106, 111);
            this.lblAdapterValue.TabIndex = 4;
            this.lblAdapterValue.Text = "XYZ";
            this.lblAdapterValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblNakedBoardValue
            // 
            this.lblNakedBoardValue.BackColor = System.Drawing.Color.White;
            this.lblNakedBoardValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNakedBoardValue.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.lblNakedBoardValue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblNakedBoardValue.Location = new System.Drawing.Point(0, 100);
            this.lblNakedBoardValue.Margin = new System.Windows.Forms.Padding(0);
            this.lblNakedBoardValue.Name = "lblNakedBoardValue";
            this.lblNakedBoardValue.Padding = new System.Windows.Forms.Padding(3, 0, 0, 5);
            this.lblNakedBoardValue.Size = new System.Drawing.Size(142, 114);
            this.lblNakedBoardValue.TabIndex = 2;
            this.lblNakedBoardValue.Text = "ABC";
            this.lblNakedBoardValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // BoardImagePanel2
            // 
            this.BoardImagePanel2.BackColor = System.Drawing.Color.Transparent;
            this.BoardImagePanel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.tableLayoutPanel2.SetColumnSpan(this.BoardImagePanel2, 2);
            this.BoardImagePanel2.Location = new System.Drawing.Point(147, 103);
            this.BoardImagePanel2.Name = "BoardImagePanel2";
            this.BoardImagePanel2.Size = new System.Drawing.Size(126, 108);
            this.BoardImagePanel2.TabIndex = 3;
            // 
            // toolStripResult
            // 
            this.toolStripResult.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripResult.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblLastResult,
            this.btnCopyResult});
            this.toolStripResult.Location = new System.Drawing.Point(0, 0);
            this.toolStripResult.Name = "toolStripResult";
            this.toolStripResult.Size = new System.Drawing.Size(623, 25);
            this.toolStripResult.TabIndex = 13;
            this.toolStripResult.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripResult_ItemClicked);
            this.toolStripResult.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toolStripResult_KeyDown);
            // 
            // lblLastResult
            // 
            this.lblLastResult.BackColor = System.Drawing.SystemColors.Control;
            this.lblLastResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblLastResult.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLastResult.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblLastResult.Name = "lblLastResult";
            this.lblLastResult.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.lblLastResult.Size = new System.Drawing.Size(200, 25);
            this.lblLastResult.Text = "Last Programming Result";
            // 
            // btnCopyResult
            // 
            this.btnCopyResult.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnCopyResult.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnCopyResult.Image = ((System.Drawing.Image)(resources.GetObject("btnCopyResult.Image")));
            this.btnCopyResult.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCopyResult.Name = "btnCopyResult";
            this.btnCopyResult.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.btnCopyResult.Size = new System.Drawing.Size(23, 22);
            this.btnCopyResult.Text = "toolStripButton1";
            // 
            // menu_Main
            // 
            this.menu_Main.AllowMerge = false;
            this.menu_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_File,
            this.menuItem_Options});
            this.menu_Main.Location = new System.Drawing.Point(0, 0);
            this.menu_Main.Name = "menu_Main";
            this.menu_Main.Padding = new System.Windows.Forms.Padding(6, 1, 0, 1);
            this.menu_Main.Size = new System.Drawing.Size(629, 23);
            this.menu_Main.TabIndex = 12;
            // 
            // menuItem_File
            // 
            this.menuItem_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_FileExit});
            this.menuItem_File.Name = "menuItem_File";
            this.menuItem_File.Size = new System.Drawing.Size(37, 21);
            this.menuItem_File.Text = "&File";
            // 
            // menuItem_FileExit
            // 
            this.menuItem_FileExit.Name = "menuItem_FileExit";
            this.menuItem_FileExit.Size = new System.Drawing.Size(92, 22);
            this.menuItem_FileExit.Text = "E&xit";
            this.menuItem_FileExit.Click += new System.EventHandler(this.menuItem_FileExit_Click);
            // 
            // menuItem_Options
            // 
            this.menuItem_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_OptionsVerify,
            this.menuItem_OptionsProgrammingLog,
            this.menuItem_OptionsBarcode,
            this.toolStripSeparator3,
            this.menuItem_OptionsVerifyOnly,
            this.menuItem_PrintExtendedInformation});
            this.menuItem_Options.Name = "menuItem_Options";
            this.menuItem_Options.Size = new System.Drawing.Size(61, 21);
            this.menuItem_Options.Text = "Options";
            // 
            // menuItem_OptionsVerify
            // 
            this.menuItem_OptionsVerify.Enabled = false;
            this.menuItem_OptionsVerify.Name = "menuItem_OptionsVerify";
            this.menuItem_OptionsVerify.Size = new System.Drawing.Size(216, 22);
            this.menuItem_OptionsVerify.Text = "Additional &Verify";
            this.menuItem_OptionsVerify.Click += new System.EventHandler(this.menuItem_OptionsVerify_Click);
            // 
            // menuItem_OptionsProgrammingLog
            // 
            this.menuItem_OptionsProgrammingLog.Name = "menuItem_OptionsProgrammingLog";
            this.menuItem_OptionsProgrammingLog.Size = new System.Drawing.Size(216, 22);
            this.menuItem_OptionsProgrammingLog.Text = "&Programming Log";
            this.menuItem_OptionsProgrammingLog.Click += new System.EventHandler(this.menuItem_OptionsProgrammingLog_Click);
            // 
            // menuItem_OptionsBarcode
            // 
            this.menuItem_OptionsBarcode.Name = "menuItem_OptionsBarcode";
            this.menuItem_OptionsBarcode.Size = new System.Drawing.Size(216, 22);
            this.menuItem_OptionsBarcode.Text = "&Barcode Label";
            this.menuItem_OptionsBarcode.Click += new System.EventHandler(this.menuItem_OptionsBarcode_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(213, 6);
            // 
            // menuItem_OptionsVerifyOnly
            // 
            this.menuItem_OptionsVerifyOnly.Name = "menuItem_OptionsVerifyOnly";
            this.menuItem_OptionsVerifyOnly.Size = new System.Drawing.Size(216, 22);
            this.menuItem_OptionsVerifyOnly.Text = "Verify &Only";
            this.menuItem_OptionsVerifyOnly.Click += new System.EventHandler(this.menuItem_OptionsVerifyOnly_Click);
            // 
            // menuItem_PrintExtendedInformation
            // 
            this.menuItem_PrintExtendedInformation.Name = "menuItem_PrintExtendedInformation";
            this.menuItem_PrintExtendedInformation.Size = new System.Drawing.Size(216, 22);
            this.menuItem_PrintExtendedInformation.Text = "Print Extended Information";
            this.menuItem_PrintExtendedInformation.Click += new System.EventHandler(this.menuItem_PrintExtendedInformation_Click);
            // 
            // statusStripMain
            // 
            this.statusStripMain.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel4,
            this.toolStripStatusLabel5,
            this.toolStripStatusLabel6});
            this.statusStripMain.Location = new System.Drawing.Point(0, 556);
            this.statusStripMain.Name = "statusStripMain";
            this.statusStripMain.Padding = new System.Windows.Forms.Padding(2, 0, 14, 0);
            this.statusStripMain.Size = new System.Drawing.Size(629, 22);
            this.statusStripMain.SizingGrip = false;
            this.statusStripMain.TabIndex = 11;
            this.statusStripMain.Text = "statusStripMain";
            // 
            // toolStripStatusLabel4
            // 
            this.toolStripStatusLabel4.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripStatusLabel4.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            this.toolStripStatusLabel4.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripStatusLabel4.Size = new System.Drawing.Size(204, 17);
            this.toolStripStatusLabel4.Spring = true;
            this.toolStripStatusLabel4.Text = "Initialization complete:";
            this.toolStripStatusLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel5
            // 
            this.toolStripStatusLabel5.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripStatusLabel5.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.toolStripStatusLabel5.Name = "toolStripStatusLabel5";
            this.toolStripStatusLabel5.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripStatusLabel5.Size = new System.Drawing.Size(204, 17);
            this.toolStripStatusLabel5.Spring = true;
            this.toolStripStatusLabel5.Text = "Service Kit Code Definition";
            // 
            // toolStripStatusLabel6
            // 
            this.toolStripStatusLabel6.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripStatusLabel6.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.toolStripStatusLabel6.Name = "toolStripStatusLabel6";
            this.toolStripStatusLabel6.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripStatusLabel6.Size = new System.Drawing.Size(204, 17);
            this.toolStripStatusLabel6.Spring = true;
            this.toolStripStatusLabel6.Text = "Normal Mode";
            this.toolStripStatusLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(213, 6);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.AutoSize = false;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(220, 15);
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.AutoSize = false;
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(200, 15);
            this.toolStripStatusLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.AutoSize = false;
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(210, 15);
            this.toolStripStatusLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(37, 22);
            this.toolStripMenuItem1.Text = "&File";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(92, 22);
            this.toolStripMenuItem2.Text = "E&xit";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(213, 6);
            // 
            // serviceDataTableAdapter
            // 
            this.serviceDataTableAdapter.ClearBeforeFill = true;
            // 
            // physicalMemoryReferenceTableAdapter
            // 
            this.physicalMemoryReferenceTableAdapter.ClearBeforeFill = true;
            // 
            // commandTableAdapter
            // 
            this.commandTableAdapter.ClearBeforeFill = true;
            // 
            // frmConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(629, 578);
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 467);
            this.Name = "frmConfiguration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "SidekickPC";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmConfiguration_FormClosing);
            this.Load += new System.EventHandler(this.frmConfiguration_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmConfiguration_KeyDown);
            this.pnlInstructionsDisplay.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbExtraInfo)).EndInit();
            this.pnlUserCodeInsertion.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.pnlQuantityInsertion.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.updQuantity)).EndInit();
            this.toolStripResult.ResumeLayout(false);
            this.toolStripResult.PerformLayout();
            this.menu_Main.ResumeLayout(false);
            this.menu_Main.PerformLayout();
            this.statusStripMain.ResumeLayout(false);
            this.statusStripMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblMemo;
        private System.Windows.Forms.ComboBox cmbUserCode;
        private System.Windows.Forms.Panel pnlInstructionsDisplay;
        private System.Windows.Forms.Label lblImages;
        private System.Windows.Forms.NumericUpDown updQuantity;
        private System.Windows.Forms.Label lblQuantity;
        private System.Windows.Forms.Label lblConnect;
        private System.Windows.Forms.Label lblOperation;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblItem;
        private System.Windows.Forms.Label lblPercentDone;
        private System.Windows.Forms.Label lblItemValue;
        private System.Windows.Forms.Label lblAdapterValue;
        private System.Windows.Forms.Label lblNakedBoardValue;
        private System.Windows.Forms.Panel pnlUserCodeInsertion;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel0;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel1;
        private System.Windows.Forms.ToolStripSeparator menuMain_Sep0;
        private System.ComponentModel.BackgroundWorker bgwProgramming;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel2;
        private Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsServiceDataTableAdapters.ServiceDataTableAdapter serviceDataTableAdapter;
        private Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsPhysicalMemoryReferenceTableAdapters.PhysicalMemoryReferenceTableAdapter physicalMemoryReferenceTableAdapter;
        private Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsCommandTableAdapters.CommandTableAdapter commandTableAdapter;
        private System.Windows.Forms.ComboBox cmbSparePartCode;
        private System.Windows.Forms.ComboBox cmbOperator;
        private System.Windows.Forms.Label lblsparePartCode;
        private System.Windows.Forms.Label lblOperator;
        private ScrollablePanelApp.ScrollablePanel pnlQuantityInsertion;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label SpareCode;
        private System.Windows.Forms.Label Operator;
        private System.Windows.Forms.Panel stripExtraInfo;
        private System.Windows.Forms.PictureBox pbExtraInfo;
        private System.Windows.Forms.Label lblExtraInfo;
        private System.Windows.Forms.ToolTip toolTipCopy;
        private System.Windows.Forms.StatusStrip statusStripMain;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel4;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel5;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel6;
        private System.Windows.Forms.MenuStrip menu_Main;
        private System.Windows.Forms.ToolStripMenuItem menuItem_File;
        private System.Windows.Forms.ToolStripMenuItem menuItem_FileExit;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Options;
        private System.Windows.Forms.ToolStripMenuItem menuItem_OptionsVerify;
        private System.Windows.Forms.ToolStripMenuItem menuItem_OptionsProgrammingLog;
        private System.Windows.Forms.ToolStripMenuItem menuItem_OptionsBarcode;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem menuItem_OptionsVerifyOnly;
        private System.Windows.Forms.ToolStripMenuItem menuItem_PrintExtendedInformation;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private PicturePanel BoardImagePanel2;
        private PicturePanel AdapterImagePanel2;
        private System.Windows.Forms.ToolStrip toolStripResult;
        private System.Windows.Forms.ToolStripTextBox lblLastResult;
        private System.Windows.Forms.ToolStripButton btnCopyResult;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl.NewProgressBar newProgressBar1;
    }
}
