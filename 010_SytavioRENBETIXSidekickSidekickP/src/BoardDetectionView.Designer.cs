namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    partial class BoardDetectionView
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
            this.lblBoards = new System.Windows.Forms.Label();
            this.lstBoards = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblBoards
            // 
            this.lblBoards.AutoSize = true;
            this.lblBoards.Location = new System.Drawing.Point(12, 9);
            this.lblBoards.Name = "lblBoards";
            this.lblBoards.TabIndex = 0;
            // 
            // lstBoards
            // 
            this.lstBoards.FormattingEnabled = true;
            this.lstBoards.Location = new System.Drawing.Point(12, 28);
            this.lstBoards.Name = "lstBoards";
            this.lstBoards.Size = new System.Drawing.Size(300, 160);
            this.lstBoards.TabIndex = 1;
            this.lstBoards.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.lstBoards_Format);
            this.lstBoards.DoubleClick += new System.EventHandler(this.lstBoards_DoubleClick);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(156, 198);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(237, 198);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 3;
            // 
            // BoardDetectionView
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(324, 235);
            this.Controls.Add(this.lblBoards);
            this.Controls.Add(this.lstBoards);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BoardDetectionView";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblBoards;
        private System.Windows.Forms.ListBox lstBoards;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
