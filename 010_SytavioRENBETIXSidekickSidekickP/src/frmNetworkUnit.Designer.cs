namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
	partial class frmNetworkUnit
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNetworkUnit));
			this.lblPnc = new System.Windows.Forms.Label();
			this.lblElc = new System.Windows.Forms.Label();
			this.lblSn = new System.Windows.Forms.Label();
			this.txtPNC = new System.Windows.Forms.TextBox();
			this.txtELC = new System.Windows.Forms.TextBox();
			this.txtSN = new System.Windows.Forms.TextBox();
			this.btnSerializeWifi = new System.Windows.Forms.Button();
			this.lblELCErr = new System.Windows.Forms.Label();
			this.lblPNCErr = new System.Windows.Forms.Label();
			this.lblSNErr = new System.Windows.Forms.Label();
			this.txtMessages = new System.Windows.Forms.TextBox();
			this.btnAssociate = new System.Windows.Forms.Button();
			this.lblInfo = new System.Windows.Forms.Label();
			this.lblMacSpare = new System.Windows.Forms.Label();
			this.lblMacSpareErr = new System.Windows.Forms.Label();
			this.lblTitle = new System.Windows.Forms.Label();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.btn_GetMacFromAppliance = new System.Windows.Forms.Button();
			this.cmbMacSpare = new System.Windows.Forms.ComboBox();
			this.lblMacOriginal = new System.Windows.Forms.Label();
			this.txtMacOriginal = new System.Windows.Forms.TextBox();
			this.btn_GetApplianceFromMac = new System.Windows.Forms.Button();
			this.lblMacOriginalErr = new System.Windows.Forms.Label();
			this.resultPanel = new System.Windows.Forms.TableLayoutPanel();
			this.resultLabel = new System.Windows.Forms.Label();
			this.btnSerializeCable = new System.Windows.Forms.Button();
			this.toolTipConnection = new System.Windows.Forms.ToolTip(this.components);
			this.backgroundOperations = new System.ComponentModel.BackgroundWorker();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.resultPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblPnc
			// 
			this.lblPnc.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.lblPnc.AutoSize = true;
			this.lblPnc.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.lblPnc.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblPnc.Location = new System.Drawing.Point(3, 68);
			this.lblPnc.MinimumSize = new System.Drawing.Size(200, 0);
			this.lblPnc.Name = "lblPnc";
			this.lblPnc.Size = new System.Drawing.Size(200, 13);
			this.lblPnc.TabIndex = 16;
			this.lblPnc.Text = "PNC:";
			this.lblPnc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblElc
			// 
			this.lblElc.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.lblElc.AutoSize = true;
			this.lblElc.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.lblElc.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblElc.Location = new System.Drawing.Point(3, 98);
			this.lblElc.MinimumSize = new System.Drawing.Size(200, 0);
			this.lblElc.Name = "lblElc";
			this.lblElc.Size = new System.Drawing.Size(200, 13);
			this.lblElc.TabIndex = 18;
			this.lblElc.Text = "ELC:";
			this.lblElc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblSn
			// 
			this.lblSn.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.lblSn.AutoSize = true;
			this.lblSn.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.lblSn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblSn.Location = new System.Drawing.Point(3, 131);
			this.lblSn.MinimumSize = new System.Drawing.Size(200, 0);
			this.lblSn.Name = "lblSn";
			this.lblSn.Size = new System.Drawing.Size(200, 13);
			this.lblSn.TabIndex = 20;
			this.lblSn.Text = "Serial Number:";
			this.lblSn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtPNC
			// 
			this.txtPNC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.txtPNC.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.txtPNC.Location = new System.Drawing.Point(209, 64);
			this.txtPNC.MaxLength = 9;
			this.txtPNC.Name = "txtPNC";
			this.txtPNC.Size = new System.Drawing.Size(194, 22);
			this.txtPNC.TabIndex = 2;
			this.txtPNC.Validating += new System.ComponentModel.CancelEventHandler(this.txtPNC_Validating);
			// 
			// txtELC
			// 
			this.txtELC.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.txtELC.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.txtELC.Location = new System.Drawing.Point(209, 94);
			this.txtELC.MaxLength = 2;
			this.txtELC.Name = "txtELC";
			this.txtELC.Size = new System.Drawing.Size(51, 22);
			this.txtELC.TabIndex = 3;
			this.txtELC.Validated += new System.EventHandler(this.txtELC_Validated);
			// 
			// txtSN
			// 
			this.txtSN.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.txtSN.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.txtSN.Location = new System.Drawing.Point(209, 127);
			this.txtSN.MaxLength = 10;
			this.txtSN.Name = "txtSN";
			this.txtSN.Size = new System.Drawing.Size(194, 22);
			this.txtSN.TabIndex = 4;
			this.txtSN.Validating += new System.ComponentModel.CancelEventHandler(this.txtSN_Validating);
			// 
			// btnSerializeWifi
			// 
			this.btnSerializeWifi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSerializeWifi.AutoEllipsis = true;
			this.btnSerializeWifi.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.btnSerializeWifi.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnSerializeWifi.Enabled = false;
			this.btnSerializeWifi.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSerializeWifi.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.btnSerializeWifi.Location = new System.Drawing.Point(240, 422);
			this.btnSerializeWifi.MaximumSize = new System.Drawing.Size(0, 39);
			this.btnSerializeWifi.MinimumSize = new System.Drawing.Size(0, 39);
			this.btnSerializeWifi.Name = "btnSerializeWifi";
			this.btnSerializeWifi.Size = new System.Drawing.Size(233, 39);
			this.btnSerializeWifi.TabIndex = 6;
			this.btnSerializeWifi.Text = "Serialize Appliance with Wifi";
			this.btnSerializeWifi.UseVisualStyleBackColor = false;
			this.btnSerializeWifi.Click += new System.EventHandler(this.btnSerializeWifi_Click);
			// 
			// lblELCErr
			// 
			this.lblELCErr.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblELCErr.AutoSize = true;
			this.tableLayoutPanel2.SetColumnSpan(this.lblELCErr, 2);
			this.lblELCErr.ForeColor = System.Drawing.Color.Red;
			this.lblELCErr.Location = new System.Drawing.Point(409, 98);
			this.lblELCErr.Name = "lblELCErr";
			this.lblELCErr.Size = new System.Drawing.Size(55, 13);
			this.lblELCErr.TabIndex = 19;
			this.lblELCErr.Text = " lblELCErr";
			this.lblELCErr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPNCErr
			// 
			this.lblPNCErr.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblPNCErr.AutoSize = true;
			this.lblPNCErr.ForeColor = System.Drawing.Color.Red;
			this.lblPNCErr.Location = new System.Drawing.Point(444, 68);
			this.lblPNCErr.Name = "lblPNCErr";
			this.lblPNCErr.Size = new System.Drawing.Size(58, 13);
			this.lblPNCErr.TabIndex = 17;
			this.lblPNCErr.Text = " lblPNCErr";
			this.lblPNCErr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblSNErr
			// 
			this.lblSNErr.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblSNErr.AutoSize = true;
			this.tableLayoutPanel2.SetColumnSpan(this.lblSNErr, 2);
			this.lblSNErr.ForeColor = System.Drawing.Color.Red;
			this.lblSNErr.Location = new System.Drawing.Point(409, 131);
			this.lblSNErr.Name = "lblSNErr";
			this.lblSNErr.Size = new System.Drawing.Size(51, 13);
			this.lblSNErr.TabIndex = 21;
			this.lblSNErr.Text = " lblSNErr";
			this.lblSNErr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtMessages
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.txtMessages, 3);
			this.txtMessages.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtMessages.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.txtMessages.Location = new System.Drawing.Point(8, 467);
			this.txtMessages.MaxLength = 10;
			this.txtMessages.Multiline = true;
			this.txtMessages.Name = "txtMessages";
			this.txtMessages.ReadOnly = true;
			this.txtMessages.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtMessages.Size = new System.Drawing.Size(698, 91);
			this.txtMessages.TabIndex = 22;
			// 
			// btnAssociate
			// 
			this.btnAssociate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAssociate.AutoEllipsis = true;
			this.btnAssociate.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.btnAssociate.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnAssociate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAssociate.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.btnAssociate.Location = new System.Drawing.Point(8, 422);
			this.btnAssociate.MaximumSize = new System.Drawing.Size(0, 39);
			this.btnAssociate.MinimumSize = new System.Drawing.Size(0, 39);
			this.btnAssociate.Name = "btnAssociate";
			this.btnAssociate.Size = new System.Drawing.Size(226, 39);
			this.btnAssociate.TabIndex = 5;
			this.btnAssociate.Text = "Associate Appliance";
			this.btnAssociate.UseVisualStyleBackColor = false;
			this.btnAssociate.Click += new System.EventHandler(this.btnAssociate_Click);
			// 
			// lblInfo
			// 
			this.lblInfo.AutoSize = true;
			this.lblInfo.BackColor = System.Drawing.Color.White;
			this.tableLayoutPanel1.SetColumnSpan(this.lblInfo, 3);
			this.lblInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblInfo.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.lblInfo.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblInfo.Location = new System.Drawing.Point(8, 53);
			this.lblInfo.Margin = new System.Windows.Forms.Padding(3);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(698, 195);
			this.lblInfo.TabIndex = 11;
			this.lblInfo.Text = resources.GetString("lblInfo.Text");
			// 
			// lblMacSpare
			// 
			this.lblMacSpare.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.lblMacSpare.AutoSize = true;
			this.lblMacSpare.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.lblMacSpare.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblMacSpare.Location = new System.Drawing.Point(3, 38);
			this.lblMacSpare.MinimumSize = new System.Drawing.Size(200, 0);
			this.lblMacSpare.Name = "lblMacSpare";
			this.lblMacSpare.Size = new System.Drawing.Size(200, 13);
			this.lblMacSpare.TabIndex = 14;
			this.lblMacSpare.Text = "MAC address spare Network Unit:";
			this.lblMacSpare.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblMacSpareErr
			// 
			this.lblMacSpareErr.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblMacSpareErr.AutoSize = true;
			this.tableLayoutPanel2.SetColumnSpan(this.lblMacSpareErr, 2);
			this.lblMacSpareErr.ForeColor = System.Drawing.Color.Red;
			this.lblMacSpareErr.Location = new System.Drawing.Point(409, 38);
			this.lblMacSpareErr.Name = "lblMacSpareErr";
			this.lblMacSpareErr.Size = new System.Drawing.Size(84, 13);
			this.lblMacSpareErr.TabIndex = 15;
			this.lblMacSpareErr.Text = "lblMacSpareErr";
			this.lblMacSpareErr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTitle
			// 
			this.lblTitle.BackColor = System.Drawing.Color.White;
			this.tableLayoutPanel1.SetColumnSpan(this.lblTitle, 3);
			this.lblTitle.Font = new System.Drawing.Font("Segoe UI", 21.75F);
			this.lblTitle.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblTitle.Location = new System.Drawing.Point(5, 8);
			this.lblTitle.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(657, 39);
			this.lblTitle.TabIndex = 10;
			this.lblTitle.Text = "Network Unit";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
			this.tableLayoutPanel1.Controls.Add(this.lblInfo, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.lblTitle, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.txtMessages, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.resultPanel, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.btnAssociate, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.btnSerializeWifi, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.btnSerializeCable, 2, 3);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(5);
			this.tableLayoutPanel1.RowCount = 6;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(714, 611);
			this.tableLayoutPanel1.TabIndex = 21;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel2.ColumnCount = 4;
			this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel2, 3);
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Controls.Add(this.lblPNCErr, 3, 2);
			this.tableLayoutPanel2.Controls.Add(this.txtSN, 1, 4);
			this.tableLayoutPanel2.Controls.Add(this.lblSn, 0, 4);
			this.tableLayoutPanel2.Controls.Add(this.btn_GetMacFromAppliance, 2, 2);
			this.tableLayoutPanel2.Controls.Add(this.lblElc, 0, 3);
			this.tableLayoutPanel2.Controls.Add(this.cmbMacSpare, 1, 1);
			this.tableLayoutPanel2.Controls.Add(this.txtELC, 1, 3);
			this.tableLayoutPanel2.Controls.Add(this.lblMacOriginal, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.txtMacOriginal, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.lblPnc, 0, 2);
			this.tableLayoutPanel2.Controls.Add(this.btn_GetApplianceFromMac, 2, 0);
			this.tableLayoutPanel2.Controls.Add(this.txtPNC, 1, 2);
			this.tableLayoutPanel2.Controls.Add(this.lblMacOriginalErr, 3, 0);
			this.tableLayoutPanel2.Controls.Add(this.lblMacSpare, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.lblMacSpareErr, 2, 1);
			this.tableLayoutPanel2.Controls.Add(this.lblELCErr, 2, 3);
			this.tableLayoutPanel2.Controls.Add(this.lblSNErr, 2, 4);
			this.tableLayoutPanel2.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(8, 257);
			this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 5;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(698, 156);
			this.tableLayoutPanel2.TabIndex = 24;
			// 
			// btn_GetMacFromAppliance
			// 
			this.btn_GetMacFromAppliance.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_GetMacFromAppliance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(103)))), ((int)(((byte)(141)))), ((int)(((byte)(108)))));
			this.btn_GetMacFromAppliance.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btn_GetMacFromAppliance.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btn_GetMacFromAppliance.FlatAppearance.BorderSize = 0;
			this.btn_GetMacFromAppliance.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(104)))), ((int)(((byte)(104)))));
			this.btn_GetMacFromAppliance.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(104)))), ((int)(((byte)(104)))));
			this.btn_GetMacFromAppliance.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_GetMacFromAppliance.Location = new System.Drawing.Point(406, 60);
			this.btn_GetMacFromAppliance.Margin = new System.Windows.Forms.Padding(0);
			this.btn_GetMacFromAppliance.Name = "btn_GetMacFromAppliance";
			this.btn_GetMacFromAppliance.Size = new System.Drawing.Size(35, 30);
			this.btn_GetMacFromAppliance.TabIndex = 23;
			this.btn_GetMacFromAppliance.UseVisualStyleBackColor = false;
			this.btn_GetMacFromAppliance.Click += new System.EventHandler(this.btn_GetMacFromAppliance_Click);
			// 
			// cmbMacSpare
			// 
			this.cmbMacSpare.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.cmbMacSpare.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.cmbMacSpare.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbMacSpare.FormattingEnabled = true;
			this.cmbMacSpare.Location = new System.Drawing.Point(209, 34);
			this.cmbMacSpare.Name = "cmbMacSpare";
			this.cmbMacSpare.Size = new System.Drawing.Size(194, 21);
			this.cmbMacSpare.TabIndex = 1;
			this.cmbMacSpare.SelectedIndexChanged += new System.EventHandler(this.cmbMacSpare_SelectedIndexChanged);
			// 
			// lblMacOriginal
			// 
			this.lblMacOriginal.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.lblMacOriginal.AutoSize = true;
			this.lblMacOriginal.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.lblMacOriginal.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblMacOriginal.Location = new System.Drawing.Point(3, 8);
			this.lblMacOriginal.MinimumSize = new System.Drawing.Size(200, 0);
			this.lblMacOriginal.Name = "lblMacOriginal";
			this.lblMacOriginal.Size = new System.Drawing.Size(200, 13);
			this.lblMacOriginal.TabIndex = 12;
			this.lblMacOriginal.Text = "MAC address original Network Unit:";
			this.lblMacOriginal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtMacOriginal
			// 
			this.txtMacOriginal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.txtMacOriginal.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.txtMacOriginal.Location = new System.Drawing.Point(209, 4);
			this.txtMacOriginal.MaxLength = 12;
			this.txtMacOriginal.Name = "txtMacOriginal";
			this.txtMacOriginal.Size = new System.Drawing.Size(194, 22);
			this.txtMacOriginal.TabIndex = 0;
			this.txtMacOriginal.Validating += new System.ComponentModel.CancelEventHandler(this.txtMacOriginal_Validating);
			// 
			// btn_GetApplianceFromMac
			// 
			this.btn_GetApplianceFromMac.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_GetApplianceFromMac.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(103)))), ((int)(((byte)(141)))), ((int)(((byte)(108)))));
			this.btn_GetApplianceFromMac.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btn_GetApplianceFromMac.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btn_GetApplianceFromMac.FlatAppearance.BorderSize = 0;
			this.btn_GetApplianceFromMac.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(104)))), ((int)(((byte)(104)))));
			this.btn_GetApplianceFromMac.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(104)))), ((int)(((byte)(104)))));
			this.btn_GetApplianceFromMac.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_GetApplianceFromMac.Location = new System.Drawing.Point(406, 0);
			this.btn_GetApplianceFromMac.Margin = new System.Windows.Forms.Padding(0);
			this.btn_GetApplianceFromMac.Name = "btn_GetApplianceFromMac";
			this.btn_GetApplianceFromMac.Size = new System.Drawing.Size(35, 30);
			this.btn_GetApplianceFromMac.TabIndex = 22;
			this.btn_GetApplianceFromMac.UseVisualStyleBackColor = false;
			this.btn_GetApplianceFromMac.Click += new System.EventHandler(this.btn_GetApplianceFromMac_Click);
			// 
			// lblMacOriginalErr
			// 
			this.lblMacOriginalErr.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblMacOriginalErr.AutoSize = true;
			this.lblMacOriginalErr.ForeColor = System.Drawing.Color.Red;
			this.lblMacOriginalErr.Location = new System.Drawing.Point(444, 8);
			this.lblMacOriginalErr.Name = "lblMacOriginalErr";
			this.lblMacOriginalErr.Size = new System.Drawing.Size(97, 13);
			this.lblMacOriginalErr.TabIndex = 13;
			this.lblMacOriginalErr.Text = "lblMacOriginalErr";
			this.lblMacOriginalErr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// resultPanel
			// 
			this.resultPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.resultPanel.BackColor = System.Drawing.Color.White;
			this.resultPanel.ColumnCount = 1;
			this.tableLayoutPanel1.SetColumnSpan(this.resultPanel, 3);
			this.resultPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.resultPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.resultPanel.Controls.Add(this.resultLabel, 0, 0);
			this.resultPanel.Font = new System.Drawing.Font("Segoe UI", 12F);
			this.resultPanel.ForeColor = System.Drawing.SystemColors.Control;
			this.resultPanel.Location = new System.Drawing.Point(8, 564);
			this.resultPanel.Name = "resultPanel";
			this.resultPanel.RowCount = 1;
			this.resultPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.resultPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
			this.resultPanel.Size = new System.Drawing.Size(698, 39);
			this.resultPanel.TabIndex = 25;
			// 
			// resultLabel
			// 
			this.resultLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.resultLabel.BackColor = System.Drawing.Color.Transparent;
			this.resultLabel.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
			this.resultLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.resultLabel.Location = new System.Drawing.Point(3, 3);
			this.resultLabel.Margin = new System.Windows.Forms.Padding(3);
			this.resultLabel.Name = "resultLabel";
			this.resultLabel.Size = new System.Drawing.Size(692, 33);
			this.resultLabel.TabIndex = 0;
			this.resultLabel.Text = "Please Wait...";
			this.resultLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnSerializeCable
			// 
			this.btnSerializeCable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSerializeCable.AutoEllipsis = true;
			this.btnSerializeCable.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.btnSerializeCable.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnSerializeCable.Enabled = false;
			this.btnSerializeCable.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSerializeCable.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.btnSerializeCable.Location = new System.Drawing.Point(479, 422);
			this.btnSerializeCable.MaximumSize = new System.Drawing.Size(0, 39);
			this.btnSerializeCable.MinimumSize = new System.Drawing.Size(0, 39);
			this.btnSerializeCable.Name = "btnSerializeCable";
			this.btnSerializeCable.Size = new System.Drawing.Size(227, 39);
			this.btnSerializeCable.TabIndex = 23;
			this.btnSerializeCable.Text = "Serialize Appliance with Cable";
			this.btnSerializeCable.UseVisualStyleBackColor = false;
			this.btnSerializeCable.Click += new System.EventHandler(this.btnSerializeCable_Click);
			// 
			// backgroundOperations
			// 
			this.backgroundOperations.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundOperations_DoWork);
			this.backgroundOperations.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundOperations_ProgressChanged);
			this.backgroundOperations.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundOperations_RunWorkerCompleted);
			// 
			// frmNetworkUnit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(714, 611);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(730, 905);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(730, 605);
			this.Name = "frmNetworkUnit";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "SidekickPC";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmNetworkUnit_FormClosing);
			this.Load += new System.EventHandler(this.frmNetworkUnit_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.resultPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private System.Windows.Forms.Label lblPnc;
		private System.Windows.Forms.Label lblElc;
		private System.Windows.Forms.Label lblSn;
		private System.Windows.Forms.TextBox txtPNC;
		private System.Windows.Forms.TextBox txtELC;
		private System.Windows.Forms.TextBox txtSN;
		private System.Windows.Forms.Button btnSerializeWifi;
		private System.Windows.Forms.Label lblELCErr;
		private System.Windows.Forms.Label lblPNCErr;
		private System.Windows.Forms.Label lblSNErr;
		private System.Windows.Forms.Button btnAssociate;
		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.Label lblMacSpare;
		private System.Windows.Forms.Label lblMacSpareErr;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label lblMacOriginal;
		private System.Windows.Forms.TextBox txtMacOriginal;
		private System.Windows.Forms.Label lblMacOriginalErr;
		private System.Windows.Forms.TextBox txtMessages;
		private System.Windows.Forms.Button btn_GetMacFromAppliance;
		private System.Windows.Forms.Button btn_GetApplianceFromMac;
		private System.Windows.Forms.ToolTip toolTipConnection;
		public System.Windows.Forms.ComboBox cmbMacSpare;
		private System.Windows.Forms.Button btnSerializeCable;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.TableLayoutPanel resultPanel;
		private System.Windows.Forms.Label resultLabel;
		private System.ComponentModel.BackgroundWorker backgroundOperations;
	}
}
