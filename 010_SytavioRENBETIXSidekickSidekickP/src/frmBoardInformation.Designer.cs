namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    partial class frmBoardInformation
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
            this.lblSubtitle = new System.Windows.Forms.Label();
            this.grpSearch = new System.Windows.Forms.GroupBox();
            this.rdbBoardCode = new System.Windows.Forms.RadioButton();
            this.rdbPncElc = new System.Windows.Forms.RadioButton();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.grpWhereUsed = new System.Windows.Forms.GroupBox();
            this.lvWhereUsed = new System.Windows.Forms.ListView();
            this.picBoard = new System.Windows.Forms.PictureBox();
            this.grpSearch.SuspendLayout();
            this.grpWhereUsed.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSubtitle
            // 
            this.lblSubtitle.Location = new System.Drawing.Point(12, 9);
            this.lblSubtitle.Name = "lblSubtitle";
            this.lblSubtitle.Size = new System.Drawing.Size(560, 20);
            this.lblSubtitle.TabIndex = 0;
            // 
            // grpSearch
            // 
            this.grpSearch.Location = new System.Drawing.Point(12, 32);
            this.grpSearch.Name = "grpSearch";
            this.grpSearch.Size = new System.Drawing.Size(560, 80);
            this.grpSearch.TabIndex = 1;
            // 
            // rdbBoardCode
            // 
            this.rdbBoardCode.Location = new System.Drawing.Point(12, 20);
            this.rdbBoardCode.Name = "rdbBoardCode";
            this.rdbBoardCode.Size = new System.Drawing.Size(200, 20);
            this.rdbBoardCode.TabIndex = 2;
            // 
            // rdbPncElc
            // 
            this.rdbPncElc.Location = new System.Drawing.Point(220, 20);
            this.rdbPncElc.Name = "rdbPncElc";
            this.rdbPncElc.Size = new System.Drawing.Size(200, 20);
            this.rdbPncElc.TabIndex = 3;
            // 
            // txtCode
            // 
            this.txtCode.Location = new System.Drawing.Point(12, 48);
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(400, 20);
            this.txtCode.TabIndex = 4;
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(420, 46);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(120, 23);
            this.btnSearch.TabIndex = 5;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // grpWhereUsed
            // 
            this.grpWhereUsed.Location = new System.Drawing.Point(12, 118);
            this.grpWhereUsed.Name = "grpWhereUsed";
            this.grpWhereUsed.Size = new System.Drawing.Size(560, 240);
            this.grpWhereUsed.TabIndex = 6;
            // 
            // lvWhereUsed
            // 
            this.lvWhereUsed.Location = new System.Drawing.Point(8, 18);
            this.lvWhereUsed.Name = "lvWhereUsed";
            this.lvWhereUsed.Size = new System.Drawing.Size(544, 214);
            this.lvWhereUsed.TabIndex = 7;
            // 
            // picBoard
            // 
            this.picBoard.Location = new System.Drawing.Point(580, 32);
            this.picBoard.Name = "picBoard";
            this.picBoard.Size = new System.Drawing.Size(200, 200);
            this.picBoard.TabIndex = 8;
            this.rdbBoardCode.Checked = true;
            this.lvWhereUsed.FullRowSelect = true;
            this.lvWhereUsed.View = System.Windows.Forms.View.Details;
            this.picBoard.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.Controls.Add(this.lblSubtitle);
            this.Controls.Add(this.grpSearch);
            this.grpSearch.Controls.Add(this.rdbBoardCode);
            this.grpSearch.Controls.Add(this.rdbPncElc);
            this.grpSearch.Controls.Add(this.txtCode);
            this.grpSearch.Controls.Add(this.btnSearch);
            this.Controls.Add(this.grpWhereUsed);
            this.grpWhereUsed.Controls.Add(this.lvWhereUsed);
            this.Controls.Add(this.picBoard);
            // 
            // frmBoardInformation
            // 
            this.AcceptButton = this.btnSearch;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 370);
            this.Name = "frmBoardInformation";
            this.grpSearch.ResumeLayout(false);
            this.grpSearch.PerformLayout();
            this.grpWhereUsed.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblSubtitle;
        private System.Windows.Forms.GroupBox grpSearch;
        private System.Windows.Forms.RadioButton rdbBoardCode;
        private System.Windows.Forms.RadioButton rdbPncElc;
        private System.Windows.Forms.TextBox txtCode;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.GroupBox grpWhereUsed;
        private System.Windows.Forms.ListView lvWhereUsed;
        private System.Windows.Forms.PictureBox picBoard;
    }
}
