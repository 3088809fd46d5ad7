namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    partial class TroubleshootingProcedureListForm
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
            this.groupBoxProcedures = new System.Windows.Forms.GroupBox();
            this.listViewProcedures = new System.Windows.Forms.ListView();
            this.columnProcedure = new System.Windows.Forms.ColumnHeader();
            this.columnDescription = new System.Windows.Forms.ColumnHeader();
            this.labelNoProcedures = new System.Windows.Forms.Label();
            this.btnStart = new System.Windows.Forms.Button();
            this.groupBoxProcedures.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxProcedures
            // 
            this.groupBoxProcedures.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxProcedures.Controls.Add(this.labelNoProcedures);
            this.groupBoxProcedures.Controls.Add(this.listViewProcedures);
            this.groupBoxProcedures.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.groupBoxProcedures.Location = new System.Drawing.Point(12, 12);
            this.groupBoxProcedures.Name = "groupBoxProcedures";
            this.groupBoxProcedures.Size = new System.Drawing.Size(560, 300);
            this.groupBoxProcedures.TabIndex = 0;
            this.groupBoxProcedures.TabStop = false;
            // 
            // listViewProcedures
            // 
            this.listViewProcedures.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnProcedure,
            this.columnDescription});
            this.listViewProcedures.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewProcedures.FullRowSelect = true;
            this.listViewProcedures.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewProcedures.HideSelection = false;
            this.listViewProcedures.MultiSelect = false;
            this.listViewProcedures.Name = "listViewProcedures";
            this.listViewProcedures.TabIndex = 0;
            this.listViewProcedures.UseCompatibleStateImageBehavior = false;
            this.listViewProcedures.View = System.Windows.Forms.View.Details;
            this.listViewProcedures.DoubleClick += new System.EventHandler(this.btnStart_Click);
            // 
            // columnProcedure
            // 
            this.columnProcedure.Width = 220;
            // 
            // columnDescription
            // 
            this.columnDescription.Width = 320;
            // 
            // labelNoProcedures
            // 
            this.labelNoProcedures.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelNoProcedures.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelNoProcedures.Name = "labelNoProcedures";
            this.labelNoProcedures.Size = new System.Drawing.Size(554, 20);
            this.labelNoProcedures.TabIndex = 1;
            this.labelNoProcedures.Visible = false;
            // 
            // btnStart
            // 
            this.btnStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStart.Location = new System.Drawing.Point(472, 322);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(100, 30);
            this.btnStart.TabIndex = 1;
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // TroubleshootingProcedureListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 362);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.groupBoxProcedures);
            this.Name = "TroubleshootingProcedureListForm";
            this.ShowIcon = false;
            this.groupBoxProcedures.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxProcedures;
        private System.Windows.Forms.ListView listViewProcedures;
        private System.Windows.Forms.ColumnHeader columnProcedure;
        private System.Windows.Forms.ColumnHeader columnDescription;
        private System.Windows.Forms.Label labelNoProcedures;
        private System.Windows.Forms.Button btnStart;
    }
}
