namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    partial class frmVerify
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
            this.chkAdditionalVerify = new System.Windows.Forms.CheckBox();
            this.lblCoverage = new System.Windows.Forms.Label();
            this.txtCoverage = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // chkAdditionalVerify
            // 
            this.chkAdditionalVerify.AutoSize = true;
            this.chkAdditionalVerify.Location = new System.Drawing.Point(16, 16);
            this.chkAdditionalVerify.Name = "chkAdditionalVerify";
            this.chkAdditionalVerify.Size = new System.Drawing.Size(200, 17);
            this.chkAdditionalVerify.TabIndex = 0;
            this.chkAdditionalVerify.CheckedChanged += new System.EventHandler(this.chkAdditionalVerify_CheckedChanged);
            // 
            // lblCoverage
            // 
            this.lblCoverage.AutoSize = true;
            this.lblCoverage.Location = new System.Drawing.Point(32, 48);
            this.lblCoverage.Name = "lblCoverage";
            this.lblCoverage.Size = new System.Drawing.Size(120, 13);
            this.lblCoverage.TabIndex = 1;
            // 
            // txtCoverage
            // 
            this.txtCoverage.Location = new System.Drawing.Point(180, 45);
            this.txtCoverage.MaxLength = 3;
            this.txtCoverage.Name = "txtCoverage";
            this.txtCoverage.Size = new System.Drawing.Size(50, 20);
            this.txtCoverage.TabIndex = 2;
            this.txtCoverage.Validating += new System.ComponentModel.CancelEventHandler(this.txtCoverage_Validating);
            this.txtCoverage.Validated += new System.EventHandler(this.txtCoverage_Validated);
            // 
            // btnOK
            // 
            this.btnOK.CausesValidation = false;
            this.btnOK.Location = new System.Drawing.Point(104, 84);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 3;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.CausesValidation = false;
            this.btnCancel.Location = new System.Drawing.Point(185, 84);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // frmVerify
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(276, 121);
            this.Controls.Add(this.chkAdditionalVerify);
            this.Controls.Add(this.lblCoverage);
            this.Controls.Add(this.txtCoverage);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmVerify";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.frmVerify_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.CheckBox chkAdditionalVerify;
        private System.Windows.Forms.Label lblCoverage;
        private System.Windows.Forms.TextBox txtCoverage;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ErrorProvider errorProvider1;
    }
}
