namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    partial class frmLicenseManager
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
            this.lblLicenseNumber = new System.Windows.Forms.Label();
            this.txtLicenseNumber = new System.Windows.Forms.TextBox();
            this.lblInstallIDCaption = new System.Windows.Forms.Label();
            this.lblInstallID = new System.Windows.Forms.Label();
            this.lblExpirationCaption = new System.Windows.Forms.Label();
            this.lblExpiration = new System.Windows.Forms.Label();
            this.lblActivationSubTitle = new System.Windows.Forms.Label();
            this.btnActivate = new System.Windows.Forms.Button();
            this.btnDeactivate = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.grpDetails = new System.Windows.Forms.GroupBox();
            this.grpActivation = new System.Windows.Forms.GroupBox();
            this.grpDetails.SuspendLayout();
            this.grpActivation.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblLicenseNumber
            // 
            this.lblLicenseNumber.Location = new System.Drawing.Point(12, 25);
            this.lblLicenseNumber.Name = "lblLicenseNumber";
            this.lblLicenseNumber.Size = new System.Drawing.Size(150, 20);
            this.lblLicenseNumber.TabIndex = 0;
            // 
            // txtLicenseNumber
            // 
            this.txtLicenseNumber.Location = new System.Drawing.Point(170, 22);
            this.txtLicenseNumber.Name = "txtLicenseNumber";
            this.txtLicenseNumber.Size = new System.Drawing.Size(250, 20);
            this.txtLicenseNumber.TabIndex = 1;
            // 
            // lblInstallIDCaption
            // 
            this.lblInstallIDCaption.Location = new System.Drawing.Point(12, 52);
            this.lblInstallIDCaption.Name = "lblInstallIDCaption";
            this.lblInstallIDCaption.Size = new System.Drawing.Size(150, 20);
            this.lblInstallIDCaption.TabIndex = 2;
            // 
            // lblInstallID
            // 
            this.lblInstallID.Location = new System.Drawing.Point(170, 52);
            this.lblInstallID.Name = "lblInstallID";
            this.lblInstallID.Size = new System.Drawing.Size(250, 20);
            this.lblInstallID.TabIndex = 3;
            // 
            // lblExpirationCaption
            // 
            this.lblExpirationCaption.Location = new System.Drawing.Point(12, 79);
            this.lblExpirationCaption.Name = "lblExpirationCaption";
            this.lblExpirationCaption.Size = new System.Drawing.Size(150, 20);
            this.lblExpirationCaption.TabIndex = 4;
            // 
            // lblExpiration
            // 
            this.lblExpiration.Location = new System.Drawing.Point(170, 79);
            this.lblExpiration.Name = "lblExpiration";
            this.lblExpiration.Size = new System.Drawing.Size(250, 20);
            this.lblExpiration.TabIndex = 5;
            // 
            // lblActivationSubTitle
            // 
            this.lblActivationSubTitle.Location = new System.Drawing.Point(12, 22);
            this.lblActivationSubTitle.Name = "lblActivationSubTitle";
            this.lblActivationSubTitle.Size = new System.Drawing.Size(408, 32);
            this.lblActivationSubTitle.TabIndex = 6;
            // 
            // btnActivate
            // 
            this.btnActivate.Location = new System.Drawing.Point(214, 60);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new System.Drawing.Size(100, 25);
            this.btnActivate.TabIndex = 7;
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // btnDeactivate
            // 
            this.btnDeactivate.Location = new System.Drawing.Point(320, 60);
            this.btnDeactivate.Name = "btnDeactivate";
            this.btnDeactivate.Size = new System.Drawing.Size(100, 25);
            this.btnDeactivate.TabIndex = 8;
            this.btnDeactivate.Click += new System.EventHandler(this.btnDeactivate_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(12, 230);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(330, 40);
            this.lblStatus.TabIndex = 9;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(357, 240);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 10;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // grpDetails
            // 
            this.grpDetails.Location = new System.Drawing.Point(12, 12);
            this.grpDetails.Name = "grpDetails";
            this.grpDetails.Size = new System.Drawing.Size(432, 110);
            this.grpDetails.TabIndex = 11;
            // 
            // grpActivation
            // 
            this.grpActivation.Location = new System.Drawing.Point(12, 128);
            this.grpActivation.Name = "grpActivation";
            this.grpActivation.Size = new System.Drawing.Size(432, 96);
            this.grpActivation.TabIndex = 12;
            this.grpDetails.Controls.Add(this.lblLicenseNumber);
            this.grpDetails.Controls.Add(this.txtLicenseNumber);
            this.grpDetails.Controls.Add(this.lblInstallIDCaption);
            this.grpDetails.Controls.Add(this.lblInstallID);
            this.grpDetails.Controls.Add(this.lblExpirationCaption);
            this.grpDetails.Controls.Add(this.lblExpiration);
            this.grpActivation.Controls.Add(this.lblActivationSubTitle);
            this.grpActivation.Controls.Add(this.btnActivate);
            this.grpActivation.Controls.Add(this.btnDeactivate);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.grpDetails);
            this.Controls.Add(this.grpActivation);
            // 
            // frmLicenseManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(456, 275);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmLicenseManager";
            this.grpDetails.ResumeLayout(false);
            this.grpActivation.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblLicenseNumber;
        private System.Windows.Forms.TextBox txtLicenseNumber;
        private System.Windows.Forms.Label lblInstallIDCaption;
        private System.Windows.Forms.Label lblInstallID;
        private System.Windows.Forms.Label lblExpirationCaption;
        private System.Windows.Forms.Label lblExpiration;
        private System.Windows.Forms.Label lblActivationSubTitle;
        private System.Windows.Forms.Button btnActivate;
        private System.Windows.Forms.Button btnDeactivate;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.GroupBox grpDetails;
        private System.Windows.Forms.GroupBox grpActivation;
    }
}
