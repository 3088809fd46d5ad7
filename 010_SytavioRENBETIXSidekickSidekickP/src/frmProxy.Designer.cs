namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    partial class frmProxy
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
            this.grpConnectionSettings = new System.Windows.Forms.GroupBox();
            this.grpCustomProxySettings = new System.Windows.Forms.GroupBox();
            this.rbDefaultProxy = new System.Windows.Forms.RadioButton();
            this.rbCustomProxy = new System.Windows.Forms.RadioButton();
            this.rbNoProxy = new System.Windows.Forms.RadioButton();
            this.lblAddress = new System.Windows.Forms.Label();
            this.txtAddress = new System.Windows.Forms.TextBox();
            this.lblSample = new System.Windows.Forms.Label();
            this.rbDefaultCredentials = new System.Windows.Forms.RadioButton();
            this.rbCustomCredentials = new System.Windows.Forms.RadioButton();
            this.lblDomain = new System.Windows.Forms.Label();
            this.txtDomain = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpConnectionSettings.SuspendLayout();
            this.grpCustomProxySettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpConnectionSettings
            // 
            this.grpConnectionSettings.Location = new System.Drawing.Point(12, 12);
            this.grpConnectionSettings.Name = "grpConnectionSettings";
            this.grpConnectionSettings.Size = new System.Drawing.Size(380, 100);
            this.grpConnectionSettings.TabIndex = 0;
            this.grpConnectionSettings.Controls.Add(this.rbDefaultProxy);
            this.grpConnectionSettings.Controls.Add(this.rbCustomProxy);
            this.grpConnectionSettings.Controls.Add(this.rbNoProxy);
            // 
            // grpCustomProxySettings
            // 
            this.grpCustomProxySettings.Location = new System.Drawing.Point(12, 120);
            this.grpCustomProxySettings.Name = "grpCustomProxySettings";
            this.grpCustomProxySettings.Size = new System.Drawing.Size(380, 215);
            this.grpCustomProxySettings.TabIndex = 1;
            this.grpCustomProxySettings.Controls.Add(this.lblAddress);
            this.grpCustomProxySettings.Controls.Add(this.txtAddress);
            this.grpCustomProxySettings.Controls.Add(this.lblSample);
            this.grpCustomProxySettings.Controls.Add(this.rbDefaultCredentials);
            this.grpCustomProxySettings.Controls.Add(this.rbCustomCredentials);
            this.grpCustomProxySettings.Controls.Add(this.lblDomain);
            this.grpCustomProxySettings.Controls.Add(this.txtDomain);
            this.grpCustomProxySettings.Controls.Add(this.lblUserName);
            this.grpCustomProxySettings.Controls.Add(this.txtUserName);
            this.grpCustomProxySettings.Controls.Add(this.lblPassword);
            this.grpCustomProxySettings.Controls.Add(this.txtPassword);
            // 
            // rbDefaultProxy
            // 
            this.rbDefaultProxy.Location = new System.Drawing.Point(15, 20);
            this.rbDefaultProxy.Name = "rbDefaultProxy";
            this.rbDefaultProxy.Size = new System.Drawing.Size(350, 20);
            this.rbDefaultProxy.TabIndex = 2;
            this.rbDefaultProxy.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rbCustomProxy
            // 
            this.rbCustomProxy.Location = new System.Drawing.Point(15, 45);
            this.rbCustomProxy.Name = "rbCustomProxy";
            this.rbCustomProxy.Size = new System.Drawing.Size(350, 20);
            this.rbCustomProxy.TabIndex = 3;
            this.rbCustomProxy.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rbNoProxy
            // 
            this.rbNoProxy.Location = new System.Drawing.Point(15, 70);
            this.rbNoProxy.Name = "rbNoProxy";
            this.rbNoProxy.Size = new System.Drawing.Size(350, 20);
            this.rbNoProxy.TabIndex = 4;
            this.rbNoProxy.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // lblAddress
            // 
            this.lblAddress.Location = new System.Drawing.Point(15, 25);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(90, 20);
            this.lblAddress.TabIndex = 5;
            // 
            // txtAddress
            // 
            this.txtAddress.Location = new System.Drawing.Point(110, 22);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(250, 20);
            this.txtAddress.TabIndex = 6;
            // 
            // lblSample
            // 
            this.lblSample.Location = new System.Drawing.Point(110, 45);
            this.lblSample.Name = "lblSample";
            this.lblSample.Size = new System.Drawing.Size(260, 20);
            this.lblSample.TabIndex = 7;
            // 
            // rbDefaultCredentials
            // 
            this.rbDefaultCredentials.Location = new System.Drawing.Point(15, 70);
            this.rbDefaultCredentials.Name = "rbDefaultCredentials";
            this.rbDefaultCredentials.Size = new System.Drawing.Size(350, 20);
            this.rbDefaultCredentials.TabIndex = 8;
            this.rbDefaultCredentials.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rbCustomCredentials
            // 
            this.rbCustomCredentials.Location = new System.Drawing.Point(15, 95);
            this.rbCustomCredentials.Name = "rbCustomCredentials";
            this.rbCustomCredentials.Size = new System.Drawing.Size(350, 20);
            this.rbCustomCredentials.TabIndex = 9;
            this.rbCustomCredentials.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // lblDomain
            // 
            this.lblDomain.Location = new System.Drawing.Point(15, 125);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(90, 20);
            this.lblDomain.TabIndex = 10;
            // 
            // txtDomain
            // 
            this.txtDomain.Location = new System.Drawing.Point(110, 122);
            this.txtDomain.Name = "txtDomain";
            this.txtDomain.Size = new System.Drawing.Size(250, 20);
            this.txtDomain.TabIndex = 11;
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new System.Drawing.Point(15, 150);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(90, 20);
            this.lblUserName.TabIndex = 12;
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(110, 147);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(250, 20);
            this.txtUserName.TabIndex = 13;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(15, 175);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(90, 20);
            this.lblPassword.TabIndex = 14;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(110, 172);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(250, 20);
            this.txtPassword.TabIndex = 15;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(236, 345);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 16;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(317, 345);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 17;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmProxy
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 380);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpCustomProxySettings);
            this.Controls.Add(this.grpConnectionSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProxy";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.grpConnectionSettings.ResumeLayout(false);
            this.grpCustomProxySettings.ResumeLayout(false);
            this.grpCustomProxySettings.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox grpConnectionSettings;
        private System.Windows.Forms.GroupBox grpCustomProxySettings;
        private System.Windows.Forms.RadioButton rbDefaultProxy;
        private System.Windows.Forms.RadioButton rbCustomProxy;
        private System.Windows.Forms.RadioButton rbNoProxy;
        private System.Windows.Forms.Label lblAddress;
        private System.Windows.Forms.TextBox txtAddress;
        private System.Windows.Forms.Label lblSample;
        private System.Windows.Forms.RadioButton rbDefaultCredentials;
        private System.Windows.Forms.RadioButton rbCustomCredentials;
        private System.Windows.Forms.Label lblDomain;
        private System.Windows.Forms.TextBox txtDomain;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
