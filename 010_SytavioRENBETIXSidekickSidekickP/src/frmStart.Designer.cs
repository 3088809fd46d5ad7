namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    partial class frmStart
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
            this.lblWelcome = new System.Windows.Forms.Label();
            this.lblCOMPort = new System.Windows.Forms.Label();
            this.cmbCOMPort = new System.Windows.Forms.ComboBox();
            this.grpStart = new System.Windows.Forms.GroupBox();
            this.btnConfiguration = new System.Windows.Forms.Button();
            this.btnDiagnostic = new System.Windows.Forms.Button();
            this.btnDiagnostic4Cooking = new System.Windows.Forms.Button();
            this.btnNetworkUnit = new System.Windows.Forms.Button();
            this.btnApplianceInfo = new System.Windows.Forms.Button();
            this.grpStart.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblWelcome
            // 
            this.lblWelcome.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblWelcome.Location = new System.Drawing.Point(12, 12);
            this.lblWelcome.Name = "lblWelcome";
            this.lblWelcome.Size = new System.Drawing.Size(400, 40);
            this.lblWelcome.TabIndex = 0;
            // 
            // lblCOMPort
            // 
            this.lblCOMPort.AutoSize = true;
            this.lblCOMPort.Location = new System.Drawing.Point(12, 63);
            this.lblCOMPort.Name = "lblCOMPort";
            this.lblCOMPort.TabIndex = 1;
            // 
            // cmbCOMPort
            // 
            this.cmbCOMPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCOMPort.Location = new System.Drawing.Point(232, 60);
            this.cmbCOMPort.Name = "cmbCOMPort";
            this.cmbCOMPort.Size = new System.Drawing.Size(180, 21);
            this.cmbCOMPort.TabIndex = 1;
            // 
            // grpStart
            // 
            this.grpStart.Controls.Add(this.btnConfiguration);
            this.grpStart.Controls.Add(this.btnDiagnostic);
            this.grpStart.Controls.Add(this.btnDiagnostic4Cooking);
            this.grpStart.Controls.Add(this.btnNetworkUnit);
            this.grpStart.Controls.Add(this.btnApplianceInfo);
            this.grpStart.Location = new System.Drawing.Point(12, 95);
            this.grpStart.Name = "grpStart";
            this.grpStart.Size = new System.Drawing.Size(400, 345);
            this.grpStart.TabIndex = 2;
            this.grpStart.TabStop = false;
            // 
            // btnConfiguration
            // 
            this.btnConfiguration.Image = global::SidekickPC.Localization.Resources.config;
            this.btnConfiguration.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnConfiguration.Location = new System.Drawing.Point(20, 30);
            this.btnConfiguration.Name = "btnConfiguration";
            this.btnConfiguration.Size = new System.Drawing.Size(360, 56);
            this.btnConfiguration.TabIndex = 2;
            this.btnConfiguration.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnConfiguration.UseVisualStyleBackColor = true;
            this.btnConfiguration.Click += new System.EventHandler(this.btnConfiguration_Click);
            // 
            // btnDiagnostic
            // 
            this.btnDiagnostic.Image = global::SidekickPC.Localization.Resources.diagnostic;
            this.btnDiagnostic.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDiagnostic.Location = new System.Drawing.Point(20, 92);
            this.btnDiagnostic.Name = "btnDiagnostic";
            this.btnDiagnostic.Size = new System.Drawing.Size(360, 56);
            this.btnDiagnostic.TabIndex = 3;
            this.btnDiagnostic.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDiagnostic.UseVisualStyleBackColor = true;
            this.btnDiagnostic.Click += new System.EventHandler(this.btnDiagnostic_Click);
            // 
            // btnDiagnostic4Cooking
            // 
            this.btnDiagnostic4Cooking.Image = global::SidekickPC.Localization.Resources.ovenDiagn;
            this.btnDiagnostic4Cooking.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDiagnostic4Cooking.Location = new System.Drawing.Point(20, 154);
            this.btnDiagnostic4Cooking.Name = "btnDiagnostic4Cooking";
            this.btnDiagnostic4Cooking.Size = new System.Drawing.Size(360, 56);
            this.btnDiagnostic4Cooking.TabIndex = 4;
            this.btnDiagnostic4Cooking.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDiagnostic4Cooking.UseVisualStyleBackColor = true;
            this.btnDiagnostic4Cooking.Click += new System.EventHandler(this.btnDiagnostic4Cooking_Click);
            // 
            // btnNetworkUnit
            // 
            this.btnNetworkUnit.Image = global::SidekickPC.Localization.Resources.internetsettings;
            this.btnNetworkUnit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNetworkUnit.Location = new System.Drawing.Point(20, 216);
            this.btnNetworkUnit.Name = "btnNetworkUnit";
            this.btnNetworkUnit.Size = new System.Drawing.Size(360, 56);
            this.btnNetworkUnit.TabIndex = 5;
            this.btnNetworkUnit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnNetworkUnit.UseVisualStyleBackColor = true;
            this.btnNetworkUnit.Click += new System.EventHandler(this.btnNetworkUnit_Click);
            // 
            // btnApplianceInfo
            // 
            this.btnApplianceInfo.Image = global::SidekickPC.Localization.Resources.info;
            this.btnApplianceInfo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnApplianceInfo.Location = new System.Drawing.Point(20, 278);
            this.btnApplianceInfo.Name = "btnApplianceInfo";
            this.btnApplianceInfo.Size = new System.Drawing.Size(360, 56);
            this.btnApplianceInfo.TabIndex = 6;
            this.btnApplianceInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnApplianceInfo.UseVisualStyleBackColor = true;
            this.btnApplianceInfo.Click += new System.EventHandler(this.btnApplianceInfo_Click);
            // 
            // frmStart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 452);
            this.Controls.Add(this.grpStart);
            this.Controls.Add(this.cmbCOMPort);
            this.Controls.Add(this.lblCOMPort);
            this.Controls.Add(this.lblWelcome);
            this.Name = "frmStart";
            this.grpStart.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblWelcome;
        private System.Windows.Forms.Label lblCOMPort;
        private System.Windows.Forms.ComboBox cmbCOMPort;
        private System.Windows.Forms.GroupBox grpStart;
        private System.Windows.Forms.Button btnConfiguration;
        private System.Windows.Forms.Button btnDiagnostic;
        private System.Windows.Forms.Button btnDiagnostic4Cooking;
        private System.Windows.Forms.Button btnNetworkUnit;
        private System.Windows.Forms.Button btnApplianceInfo;
    }
}
