namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    partial class frmProgrammingLog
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
            this.pnlFilter = new System.Windows.Forms.Panel();
            this.lblDbLogDate = new System.Windows.Forms.Label();
            this.lblDbLogStartDate = new System.Windows.Forms.Label();
            this.dtpStartDate = new System.Windows.Forms.DateTimePicker();
            this.lblDbLogEndDate = new System.Windows.Forms.Label();
            this.dtpEndDate = new System.Windows.Forms.DateTimePicker();
            this.lblEventType = new System.Windows.Forms.Label();
            this.cmbEventType = new System.Windows.Forms.ComboBox();
            this.lblServiceKit = new System.Windows.Forms.Label();
            this.txtServiceKit = new System.Windows.Forms.TextBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.dgvLog = new System.Windows.Forms.DataGridView();
            this.pnlPages = new System.Windows.Forms.Panel();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.lblPage = new System.Windows.Forms.Label();
            this.btnNext = new System.Windows.Forms.Button();
            this.pnlFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLog)).BeginInit();
            this.pnlPages.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlFilter
            // 
            this.pnlFilter.Controls.Add(this.lblDbLogDate);
            this.pnlFilter.Controls.Add(this.lblDbLogStartDate);
            this.pnlFilter.Controls.Add(this.dtpStartDate);
            this.pnlFilter.Controls.Add(this.lblDbLogEndDate);
            this.pnlFilter.Controls.Add(this.dtpEndDate);
            this.pnlFilter.Controls.Add(this.lblEventType);
            this.pnlFilter.Controls.Add(this.cmbEventType);
            this.pnlFilter.Controls.Add(this.lblServiceKit);
            this.pnlFilter.Controls.Add(this.txtServiceKit);
            this.pnlFilter.Controls.Add(this.btnSearch);
            this.pnlFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFilter.Name = "pnlFilter";
            this.pnlFilter.Size = new System.Drawing.Size(784, 64);
            this.pnlFilter.TabIndex = 0;
            // 
            // lblDbLogDate
            // 
            this.lblDbLogDate.AutoSize = true;
            this.lblDbLogDate.Location = new System.Drawing.Point(8, 8);
            this.lblDbLogDate.Name = "lblDbLogDate";
            // 
            // lblDbLogStartDate
            // 
            this.lblDbLogStartDate.AutoSize = true;
            this.lblDbLogStartDate.Location = new System.Drawing.Point(8, 36);
            this.lblDbLogStartDate.Name = "lblDbLogStartDate";
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpStartDate.Location = new System.Drawing.Point(80, 32);
            this.dtpStartDate.Name = "dtpStartDate";
            this.dtpStartDate.ShowCheckBox = true;
            this.dtpStartDate.Size = new System.Drawing.Size(110, 20);
            this.dtpStartDate.TabIndex = 0;
            // 
            // lblDbLogEndDate
            // 
            this.lblDbLogEndDate.AutoSize = true;
            this.lblDbLogEndDate.Location = new System.Drawing.Point(200, 36);
            this.lblDbLogEndDate.Name = "lblDbLogEndDate";
            // 
            // dtpEndDate
            // 
            this.dtpEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpEndDate.Location = new System.Drawing.Point(272, 32);
            this.dtpEndDate.Name = "dtpEndDate";
            this.dtpEndDate.ShowCheckBox = true;
            this.dtpEndDate.Size = new System.Drawing.Size(110, 20);
            this.dtpEndDate.TabIndex = 1;
            // 
            // lblEventType
            // 
            this.lblEventType.AutoSize = true;
            this.lblEventType.Location = new System.Drawing.Point(392, 8);
            this.lblEventType.Name = "lblEventType";
            // 
            // cmbEventType
            // 
            this.cmbEventType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEventType.Location = new System.Drawing.Point(392, 32);
            this.cmbEventType.Name = "cmbEventType";
            this.cmbEventType.Size = new System.Drawing.Size(100, 21);
            this.cmbEventType.TabIndex = 2;
            // 
            // lblServiceKit
            // 
            this.lblServiceKit.AutoSize = true;
            this.lblServiceKit.Location = new System.Drawing.Point(504, 8);
            this.lblServiceKit.Name = "lblServiceKit";
            // 
            // txtServiceKit
            // 
            this.txtServiceKit.Location = new System.Drawing.Point(504, 32);
            this.txtServiceKit.Name = "txtServiceKit";
            this.txtServiceKit.Size = new System.Drawing.Size(150, 20);
            this.txtServiceKit.TabIndex = 3;
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(664, 30);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(100, 25);
            this.btnSearch.TabIndex = 4;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // dgvLog
            // 
            this.dgvLog.AllowUserToAddRows = false;
            this.dgvLog.AllowUserToDeleteRows = false;
            this.dgvLog.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvLog.Name = "dgvLog";
            this.dgvLog.ReadOnly = true;
            this.dgvLog.RowHeadersVisible = false;
            this.dgvLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvLog.TabIndex = 1;
            // 
            // pnlPages
            // 
            this.pnlPages.Controls.Add(this.btnPrevious);
            this.pnlPages.Controls.Add(this.lblPage);
            this.pnlPages.Controls.Add(this.btnNext);
            this.pnlPages.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlPages.Name = "pnlPages";
            this.pnlPages.Size = new System.Drawing.Size(784, 36);
            this.pnlPages.TabIndex = 2;
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(8, 6);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(40, 25);
            this.btnPrevious.TabIndex = 0;
            this.btnPrevious.Text = "<";
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // lblPage
            // 
            this.lblPage.AutoSize = true;
            this.lblPage.Location = new System.Drawing.Point(60, 12);
            this.lblPage.Name = "lblPage";
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(120, 6);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(40, 25);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = ">";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // frmProgrammingLog
            // 
            this.ClientSize = new System.Drawing.Size(784, 461);
            this.Controls.Add(this.dgvLog);
            this.Controls.Add(this.pnlFilter);
            this.Controls.Add(this.pnlPages);
            this.Name = "frmProgrammingLog";
            this.Load += new System.EventHandler(this.frmProgrammingLog_Load);
            this.pnlFilter.ResumeLayout(false);
            this.pnlFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLog)).EndInit();
            this.pnlPages.ResumeLayout(false);
            this.pnlPages.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pnlFilter;
        private System.Windows.Forms.Label lblDbLogDate;
        private System.Windows.Forms.Label lblDbLogStartDate;
        private System.Windows.Forms.DateTimePicker dtpStartDate;
        private System.Windows.Forms.Label lblDbLogEndDate;
        private System.Windows.Forms.DateTimePicker dtpEndDate;
        private System.Windows.Forms.Label lblEventType;
        private System.Windows.Forms.ComboBox cmbEventType;
        private System.Windows.Forms.Label lblServiceKit;
        private System.Windows.Forms.TextBox txtServiceKit;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.DataGridView dgvLog;
        private System.Windows.Forms.Panel pnlPages;
        private System.Windows.Forms.Button btnPrevious;
        private System.Windows.Forms.Label lblPage;
        private System.Windows.Forms.Button btnNext;
    }
}
