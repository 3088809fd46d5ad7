using Sytavio.RENBETIX.Sidekick.SRecords;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
  partial class frmLabel
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.CheckBox chkEnable;
    private System.Windows.Forms.TextBox txtLabels;
    private System.Windows.Forms.Label lblLabels;
    private System.Windows.Forms.Label lblLayoutFile;
    private System.Windows.Forms.TextBox txtLayoutFile;
    private System.Windows.Forms.OpenFileDialog openLayoutFile;
    private System.Windows.Forms.RadioButton rbPrint2;
    private System.Windows.Forms.RadioButton rbPrint1;
    private System.Windows.Forms.RadioButton rbDesigner3;
    private System.Windows.Forms.RadioButton rbDesigner2;
    private System.Windows.Forms.RadioButton rbDesigner1;
    private System.Windows.Forms.ErrorProvider errorProvider1;
    private System.Windows.Forms.OpenFileDialog openFileDialog1;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Label lblPrintSection;
    private System.Windows.Forms.Label lblSettingsSection;
    private System.Windows.Forms.GroupBox grpDesigner;
    private System.Windows.Forms.GroupBox grpPrintOptions;
    private System.Windows.Forms.Button btnLayoutFile;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.TableLayoutPanel tblDesigner;
    private System.Windows.Forms.TableLayoutPanel tblPrintOptions;
    private cCMateLabel CMateLabel;
    private System.Windows.Forms.Button btnDesigner;
    private System.Windows.Forms.Button btnPrint;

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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLabel));
      this.chkEnable = new System.Windows.Forms.CheckBox();
      this.txtLabels = new System.Windows.Forms.TextBox();
      this.lblLabels = new System.Windows.Forms.Label();
      this.lblLayoutFile = new System.Windows.Forms.Label();
      this.txtLayoutFile = new System.Windows.Forms.TextBox();
      this.openLayoutFile = new System.Windows.Forms.OpenFileDialog();
      this.rbPrint2 = new System.Windows.Forms.RadioButton();
      this.rbPrint1 = new System.Windows.Forms.RadioButton();
      this.rbDesigner3 = new System.Windows.Forms.RadioButton();
      this.rbDesigner2 = new System.Windows.Forms.RadioButton();
      this.rbDesigner1 = new System.Windows.Forms.RadioButton();
      this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
      this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.panel1 = new System.Windows.Forms.Panel();
      this.btnOK = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.lblPrintSection = new System.Windows.Forms.Label();
      this.lblSettingsSection = new System.Windows.Forms.Label();
      this.grpDesigner = new System.Windows.Forms.GroupBox();
      this.tblDesigner = new System.Windows.Forms.TableLayoutPanel();
      this.grpPrintOptions = new System.Windows.Forms.GroupBox();
      this.tblPrintOptions = new System.Windows.Forms.TableLayoutPanel();
      this.btnLayoutFile = new System.Windows.Forms.Button();
      this.btnDesigner = new System.Windows.Forms.Button();
      this.btnPrint = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
      this.tableLayoutPanel1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.grpDesigner.SuspendLayout();
      this.tblDesigner.SuspendLayout();
      this.grpPrintOptions.SuspendLayout();
      this.tblPrintOptions.SuspendLayout();
      this.SuspendLayout();
      // 
      // chkEnable
      // 
      this.chkEnable.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
      this.chkEnable.Font = new System.Drawing.Font("Segoe UI Semilight", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.chkEnable.Location = new System.Drawing.Point(10, 25);
      this.chkEnable.Margin = new System.Windows.Forms.Padding(10, 3, 2, 3);
      this.chkEnable.Name = "chkEnable";
      this.tableLayoutPanel1.SetRowSpan(this.chkEnable, 2);
      this.chkEnable.Size = new System.Drawing.Size(155, 96);
      this.chkEnable.TabIndex = 0;
      this.chkEnable.Text = "Print Barcode Labels";
      this.chkEnable.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      this.chkEnable.UseVisualStyleBackColor = true;
      this.chkEnable.CheckedChanged += new System.EventHandler(this.chkEnable_CheckedChanged);
      // 
      // txtLabels
      // 
      this.txtLabels.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.txtLabels.Location = new System.Drawing.Point(282, 79);
      this.txtLabels.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
      this.txtLabels.Name = "txtLabels";
      this.txtLabels.Size = new System.Drawing.Size(34, 22);
      this.txtLabels.TabIndex = 2;
      this.txtLabels.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.keyFilter_KeyPress);
      this.txtLabels.Validating += new System.ComponentModel.CancelEventHandler(this.txtLabels_Validating);
      this.txtLabels.Validated += new System.EventHandler(this.txtLabels_Validated);
      // 
      // lblLabels
      // 
      this.lblLabels.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.lblLabels.AutoSize = true;
      this.lblLabels.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblLabels.Location = new System.Drawing.Point(169, 73);
      this.lblLabels.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
      this.lblLabels.Name = "lblLabels";
      this.lblLabels.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
      this.lblLabels.Size = new System.Drawing.Size(109, 34);
      this.lblLabels.TabIndex = 1;
      this.lblLabels.Text = "Labels for each Service Kit:";
      this.lblLabels.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblLayoutFile
      // 
      this.lblLayoutFile.AutoSize = true;
      this.lblLayoutFile.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lblLayoutFile.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblLayoutFile.Location = new System.Drawing.Point(177, 230);
      this.lblLayoutFile.Margin = new System.Windows.Forms.Padding(10, 0, 2, 0);
      this.lblLayoutFile.Name = "lblLayoutFile";
      this.lblLayoutFile.Size = new System.Drawing.Size(101, 27);
      this.lblLayoutFile.TabIndex = 7;
      this.lblLayoutFile.Text = "Layout File:";
      this.lblLayoutFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // txtLayoutFile
      // 
      this.txtLayoutFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.txtLayoutFile.AutoCompleteCustomSource.AddRange(new string[] {
            "C:\\Sytavio\\SidekickPC\\Sample Labels\\SidekickPC.lbl"});
      this.txtLayoutFile.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
      this.txtLayoutFile.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
      this.txtLayoutFile.Location = new System.Drawing.Point(282, 233);
      this.txtLayoutFile.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
      this.txtLayoutFile.Name = "txtLayoutFile";
      this.txtLayoutFile.ReadOnly = true;
      this.txtLayoutFile.Size = new System.Drawing.Size(236, 22);
      this.txtLayoutFile.TabIndex = 8;
      this.txtLayoutFile.Validating += new System.ComponentModel.CancelEventHandler(this.txtLayoutFile_Validating);
      this.txtLayoutFile.Validated += new System.EventHandler(this.txtLayoutFile_Validated);
      this.txtLayoutFile.TextChanged += new System.EventHandler(this.txtLayoutFile_TextChanged);
      // 
      // rbPrint2
      // 
      this.rbPrint2.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.rbPrint2.AutoSize = true;
      this.rbPrint2.Location = new System.Drawing.Point(2, 24);
      this.rbPrint2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
      this.rbPrint2.Name = "rbPrint2";
      this.rbPrint2.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
      this.rbPrint2.Size = new System.Drawing.Size(113, 15);
      this.rbPrint2.TabIndex = 1;
      this.rbPrint2.TabStop = true;
      this.rbPrint2.Text = "Send To Printer";
      this.rbPrint2.UseVisualStyleBackColor = true;
      // 
      // rbPrint1
      // 
      this.rbPrint1.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.rbPrint1.AutoSize = true;
      this.rbPrint1.Location = new System.Drawing.Point(2, 3);
      this.rbPrint1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
      this.rbPrint1.Name = "rbPrint1";
      this.rbPrint1.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
      this.rbPrint1.Size = new System.Drawing.Size(101, 15);
      this.rbPrint1.TabIndex = 0;
      this.rbPrint1.TabStop = true;
      this.rbPrint1.Text = "Preview Only";
      this.rbPrint1.UseVisualStyleBackColor = true;
      // 
      // rbDesigner3
      // 
      this.rbDesigner3.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.rbDesigner3.AutoSize = true;
      this.rbDesigner3.Location = new System.Drawing.Point(2, 47);
      this.rbDesigner3.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
      this.rbDesigner3.Name = "rbDesigner3";
      this.rbDesigner3.Padding = new System.Windows.Forms.Padding(17, 0, 0, 0);
      this.rbDesigner3.Size = new System.Drawing.Size(101, 15);
      this.rbDesigner3.TabIndex = 2;
      this.rbDesigner3.TabStop = true;
      this.rbDesigner3.Text = "1/1000 Inch";
      this.rbDesigner3.UseVisualStyleBackColor = true;
      // 
      // rbDesigner2
      // 
      this.rbDesigner2.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.rbDesigner2.AutoSize = true;
      this.rbDesigner2.Location = new System.Drawing.Point(2, 26);
      this.rbDesigner2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
      this.rbDesigner2.Name = "rbDesigner2";
      this.rbDesigner2.Padding = new System.Windows.Forms.Padding(17, 0, 0, 0);
      this.rbDesigner2.Size = new System.Drawing.Size(95, 15);
      this.rbDesigner2.TabIndex = 1;
      this.rbDesigner2.TabStop = true;
      this.rbDesigner2.Text = "1/100 Inch";
      this.rbDesigner2.UseVisualStyleBackColor = true;
      // 
      // rbDesigner1
      // 
      this.rbDesigner1.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.rbDesigner1.AutoSize = true;
      this.rbDesigner1.Location = new System.Drawing.Point(2, 3);
      this.rbDesigner1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
      this.rbDesigner1.Name = "rbDesigner1";
      this.rbDesigner1.Padding = new System.Windows.Forms.Padding(17, 0, 0, 0);
      this.rbDesigner1.Size = new System.Drawing.Size(118, 17);
      this.rbDesigner1.TabIndex = 0;
      this.rbDesigner1.TabStop = true;
      this.rbDesigner1.Text = "1/10 Millimeter";
      this.rbDesigner1.UseVisualStyleBackColor = true;
      // 
      // errorProvider1
      // 
      this.errorProvider1.ContainerControl = this;
      // 
      // openFileDialog1
      // 
      this.openFileDialog1.FileName = "openFileDialog1";
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 4;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 113F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 47.79271F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.00192F));
      this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 7);
      this.tableLayoutPanel1.Controls.Add(this.lblPrintSection, 1, 1);
      this.tableLayoutPanel1.Controls.Add(this.lblSettingsSection, 1, 4);
      this.tableLayoutPanel1.Controls.Add(this.lblLayoutFile, 1, 5);
      this.tableLayoutPanel1.Controls.Add(this.txtLayoutFile, 2, 5);
      this.tableLayoutPanel1.Controls.Add(this.grpDesigner, 1, 6);
      this.tableLayoutPanel1.Controls.Add(this.grpPrintOptions, 1, 3);
      this.tableLayoutPanel1.Controls.Add(this.btnLayoutFile, 3, 5);
      this.tableLayoutPanel1.Controls.Add(this.chkEnable, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.btnDesigner, 3, 2);
      this.tableLayoutPanel1.Controls.Add(this.lblLabels, 1, 2);
      this.tableLayoutPanel1.Controls.Add(this.txtLabels, 2, 2);
      this.tableLayoutPanel1.Controls.Add(this.btnPrint, 3, 3);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 8;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 23.67098F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 23.01346F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.51618F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.093289F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 32.7061F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(616, 402);
      this.tableLayoutPanel1.TabIndex = 13;
      this.tableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel1_Paint);
      // 
      // panel1
      // 
      this.panel1.BackColor = System.Drawing.SystemColors.Control;
      this.tableLayoutPanel1.SetColumnSpan(this.panel1, 4);
      this.panel1.Controls.Add(this.btnOK);
      this.panel1.Controls.Add(this.btnCancel);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(3, 359);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(610, 40);
      this.panel1.TabIndex = 1;
      // 
      // btnOK
      // 
      this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOK.CausesValidation = false;
      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnOK.Location = new System.Drawing.Point(450, 10);
      this.btnOK.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(75, 23);
      this.btnOK.TabIndex = 10;
      this.btnOK.Text = "OK";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.CausesValidation = false;
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Ignore;
      this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnCancel.Location = new System.Drawing.Point(529, 10);
      this.btnCancel.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 11;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // lblPrintSection
      // 
      this.lblPrintSection.AutoSize = true;
      this.lblPrintSection.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(103)))), ((int)(((byte)(141)))), ((int)(((byte)(108)))));
      this.tableLayoutPanel1.SetColumnSpan(this.lblPrintSection, 3);
      this.lblPrintSection.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lblPrintSection.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblPrintSection.ForeColor = System.Drawing.Color.White;
      this.lblPrintSection.Location = new System.Drawing.Point(167, 27);
      this.lblPrintSection.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
      this.lblPrintSection.Name = "lblPrintSection";
      this.lblPrintSection.Padding = new System.Windows.Forms.Padding(5, 3, 0, 0);
      this.lblPrintSection.Size = new System.Drawing.Size(449, 28);
      this.lblPrintSection.TabIndex = 15;
      this.lblPrintSection.Text = "Print";
      // 
      // lblSettingsSection
      // 
      this.lblSettingsSection.AutoSize = true;
      this.lblSettingsSection.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(10)))), ((int)(((byte)(65)))));
      this.tableLayoutPanel1.SetColumnSpan(this.lblSettingsSection, 3);
      this.lblSettingsSection.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lblSettingsSection.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblSettingsSection.ForeColor = System.Drawing.Color.White;
      this.lblSettingsSection.Location = new System.Drawing.Point(167, 200);
      this.lblSettingsSection.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
      this.lblSettingsSection.Name = "lblSettingsSection";
      this.lblSettingsSection.Padding = new System.Windows.Forms.Padding(5, 3, 0, 0);
      this.lblSettingsSection.Size = new System.Drawing.Size(449, 30);
      this.lblSettingsSection.TabIndex = 14;
      this.lblSettingsSection.Text = "Settings";
      // 
      // grpDesigner
      // 
      this.grpDesigner.BackColor = System.Drawing.Color.Transparent;
      this.tableLayoutPanel1.SetColumnSpan(this.grpDesigner, 3);
      this.grpDesigner.Controls.Add(this.tblDesigner);
      this.grpDesigner.Dock = System.Windows.Forms.DockStyle.Fill;
      this.grpDesigner.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.grpDesigner.Location = new System.Drawing.Point(170, 267);
      this.grpDesigner.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
      this.grpDesigner.Name = "grpDesigner";
      this.grpDesigner.Size = new System.Drawing.Size(443, 86);
      this.grpDesigner.TabIndex = 21;
      this.grpDesigner.TabStop = false;
      this.grpDesigner.Text = "Designer Options";
      // 
      // tblDesigner
      // 
      this.tblDesigner.ColumnCount = 1;
      this.tblDesigner.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tblDesigner.Controls.Add(this.rbDesigner1, 0, 0);
      this.tblDesigner.Controls.Add(this.rbDesigner3, 0, 2);
      this.tblDesigner.Controls.Add(this.rbDesigner2, 0, 1);
      this.tblDesigner.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tblDesigner.Location = new System.Drawing.Point(3, 18);
      this.tblDesigner.Name = "tblDesigner";
      this.tblDesigner.RowCount = 3;
      this.tblDesigner.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35.29412F));
      this.tblDesigner.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 32.35294F));
      this.tblDesigner.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 31.57895F));
      this.tblDesigner.Size = new System.Drawing.Size(437, 65);
      this.tblDesigner.TabIndex = 3;
      // 
      // grpPrintOptions
      // 
      this.tableLayoutPanel1.SetColumnSpan(this.grpPrintOptions, 2);
      this.grpPrintOptions.Controls.Add(this.tblPrintOptions);
      this.grpPrintOptions.Dock = System.Windows.Forms.DockStyle.Fill;
      this.grpPrintOptions.Location = new System.Drawing.Point(170, 129);
      this.grpPrintOptions.Name = "grpPrintOptions";
      this.grpPrintOptions.Size = new System.Drawing.Size(347, 63);
      this.grpPrintOptions.TabIndex = 22;
      this.grpPrintOptions.TabStop = false;
      this.grpPrintOptions.Text = "Sample Print Options";
      // 
      // tblPrintOptions
      // 
      this.tblPrintOptions.ColumnCount = 1;
      this.tblPrintOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tblPrintOptions.Controls.Add(this.rbPrint1, 0, 0);
      this.tblPrintOptions.Controls.Add(this.rbPrint2, 0, 1);
      this.tblPrintOptions.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tblPrintOptions.Location = new System.Drawing.Point(3, 18);
      this.tblPrintOptions.Name = "tblPrintOptions";
      this.tblPrintOptions.RowCount = 2;
      this.tblPrintOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 52.38095F));
      this.tblPrintOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 47.61905F));
      this.tblPrintOptions.Size = new System.Drawing.Size(341, 42);
      this.tblPrintOptions.TabIndex = 2;
      // 
      // btnLayoutFile
      // 
      this.btnLayoutFile.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.btnLayoutFile.CausesValidation = false;
      this.btnLayoutFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnLayoutFile.Location = new System.Drawing.Point(522, 233);
      this.btnLayoutFile.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
      this.btnLayoutFile.Name = "btnLayoutFile";
      this.btnLayoutFile.Size = new System.Drawing.Size(34, 21);
      this.btnLayoutFile.TabIndex = 9;
      this.btnLayoutFile.Text = "...";
      this.btnLayoutFile.UseVisualStyleBackColor = true;
      this.btnLayoutFile.Click += new System.EventHandler(this.btnLayoutFile_Click);
      // 
      // btnDesigner
      // 
      this.btnDesigner.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(103)))), ((int)(((byte)(141)))), ((int)(((byte)(108)))));
      this.btnDesigner.Cursor = System.Windows.Forms.Cursors.Hand;
      this.btnDesigner.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnDesigner.ForeColor = System.Drawing.Color.White;
      this.btnDesigner.Location = new System.Drawing.Point(523, 58);
      this.btnDesigner.Name = "btnDesigner";
      this.btnDesigner.Size = new System.Drawing.Size(74, 65);
      this.btnDesigner.TabIndex = 23;
      this.btnDesigner.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.btnDesigner.UseVisualStyleBackColor = false;
      this.btnDesigner.Click += new System.EventHandler(this.btnDesigner_Click);
      // 
      // btnPrint
      // 
      this.btnPrint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(121)))), ((int)(((byte)(183)))), ((int)(((byte)(125)))));
      this.btnPrint.Cursor = System.Windows.Forms.Cursors.Hand;
      this.btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnPrint.ForeColor = System.Drawing.Color.White;
      this.btnPrint.Location = new System.Drawing.Point(523, 129);
      this.btnPrint.Name = "btnPrint";
      this.btnPrint.Size = new System.Drawing.Size(74, 60);
      this.btnPrint.TabIndex = 24;
      this.btnPrint.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.btnPrint.UseVisualStyleBackColor = false;
      this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
      // 
      // frmLabel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSize = true;
      this.BackColor = System.Drawing.Color.White;
      this.CausesValidation = false;
      this.ClientSize = new System.Drawing.Size(616, 402);
      this.Controls.Add(this.tableLayoutPanel1);
      this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
      this.MaximizeBox = false;
      this.MinimumSize = new System.Drawing.Size(460, 440);
      this.Name = "frmLabel";
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Text = "Label Options";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLabel_FormClosing);
      this.Load += new System.EventHandler(this.frmLabel_Load);
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.grpDesigner.ResumeLayout(false);
      this.tblDesigner.ResumeLayout(false);
      this.tblDesigner.PerformLayout();
      this.grpPrintOptions.ResumeLayout(false);
      this.tblPrintOptions.ResumeLayout(false);
      this.tblPrintOptions.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion



  }
}
