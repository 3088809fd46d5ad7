namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    partial class frmComm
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
            this.lblSerialPort = new System.Windows.Forms.Label();
            this.cmbSerialPort = new System.Windows.Forms.ComboBox();
            this.grpMaximumSpeed = new System.Windows.Forms.GroupBox();
            this.chkMaximizedSpeed = new System.Windows.Forms.CheckBox();
            this.cmbMaximumSpeed = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpMaximumSpeed.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSerialPort
            // 
            this.lblSerialPort.Location = new System.Drawing.Point(12, 15);
            this.lblSerialPort.Name = "lblSerialPort";
            this.lblSerialPort.Size = new System.Drawing.Size(120, 20);
            this.lblSerialPort.TabIndex = 0;
            // 
            // cmbSerialPort
            // 
            this.cmbSerialPort.Location = new System.Drawing.Point(140, 12);
            this.cmbSerialPort.Name = "cmbSerialPort";
            this.cmbSerialPort.Size = new System.Drawing.Size(220, 21);
            this.cmbSerialPort.TabIndex = 1;
            this.cmbSerialPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // grpMaximumSpeed
            // 
            this.grpMaximumSpeed.Location = new System.Drawing.Point(12, 45);
            this.grpMaximumSpeed.Name = "grpMaximumSpeed";
            this.grpMaximumSpeed.Size = new System.Drawing.Size(348, 80);
            this.grpMaximumSpeed.TabIndex = 2;
            this.grpMaximumSpeed.Controls.Add(this.chkMaximizedSpeed);
            this.grpMaximumSpeed.Controls.Add(this.cmbMaximumSpeed);
            // 
            // chkMaximizedSpeed
            // 
            this.chkMaximizedSpeed.Location = new System.Drawing.Point(15, 22);
            this.chkMaximizedSpeed.Name = "chkMaximizedSpeed";
            this.chkMaximizedSpeed.Size = new System.Drawing.Size(300, 20);
            this.chkMaximizedSpeed.TabIndex = 3;
            this.chkMaximizedSpeed.CheckedChanged += new System.EventHandler(this.chkMaximizedSpeed_CheckedChanged);
            // 
            // cmbMaximumSpeed
            // 
            this.cmbMaximumSpeed.Location = new System.Drawing.Point(15, 48);
            this.cmbMaximumSpeed.Name = "cmbMaximumSpeed";
            this.cmbMaximumSpeed.Size = new System.Drawing.Size(150, 21);
            this.cmbMaximumSpeed.TabIndex = 4;
            this.cmbMaximumSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(204, 135);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(285, 135);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmComm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(372, 170);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpMaximumSpeed);
            this.Controls.Add(this.cmbSerialPort);
            this.Controls.Add(this.lblSerialPort);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmComm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.grpMaximumSpeed.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblSerialPort;
        private System.Windows.Forms.ComboBox cmbSerialPort;
        private System.Windows.Forms.GroupBox grpMaximumSpeed;
        private System.Windows.Forms.CheckBox chkMaximizedSpeed;
        private System.Windows.Forms.ComboBox cmbMaximumSpeed;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
