namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    partial class GraphForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphForm));
            this.toolStripStatusCurrentAction = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStripGraph = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBoxBoardGraph = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanelBody = new System.Windows.Forms.TableLayoutPanel();
            this.labelVariable = new System.Windows.Forms.Label();
            this.labelVariableDescription = new System.Windows.Forms.Label();
            this.textBoxVariableDescription = new System.Windows.Forms.TextBox();
            this.graphVariableBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panelCurrentValue = new System.Windows.Forms.Panel();
            this.labelCurrentValue = new System.Windows.Forms.Label();
            this.textBoxCurrentValue = new System.Windows.Forms.TextBox();
            this.panelGraph = new System.Windows.Forms.Panel();
            this.comboBoxVariable = new System.Windows.Forms.ComboBox();
            this.panelGraphTime = new System.Windows.Forms.Panel();
            this.lblExportToFile = new System.Windows.Forms.Label();
            this.labelGraphTime = new System.Windows.Forms.Label();
            this.lblPrint = new System.Windows.Forms.Label();
            this.comboBoxTime = new System.Windows.Forms.ComboBox();
            this.graphTimeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tableLayoutPanelGraph = new System.Windows.Forms.TableLayoutPanel();
            this.saveGraphFile = new System.Windows.Forms.SaveFileDialog();
            this.statusStripGraph.SuspendLayout();
            this.groupBoxBoardGraph.SuspendLayout();
            this.tableLayoutPanelBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.graphVariableBindingSource)).BeginInit();
            this.panelCurrentValue.SuspendLayout();
            this.panelGraphTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.graphTimeBindingSource)).BeginInit();
            this.tableLayoutPanelGraph.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripStatusCurrentAction
            // 
            this.toolStripStatusCurrentAction.Name = "toolStripStatusCurrentAction";
            this.toolStripStatusCurrentAction.Size = new System.Drawing.Size(617, 17);
            this.toolStripStatusCurrentAction.Spring = true;
            this.toolStripStatusCurrentAction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // statusStripGraph
            // 
            this.statusStripGraph.BackColor = System.Drawing.Color.White;
            this.statusStripGraph.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStripGraph.Location = new System.Drawing.Point(0, 581);
            this.statusStripGraph.Name = "statusStripGraph";
            this.statusStripGraph.Size = new System.Drawing.Size(629, 26);
            this.statusStripGraph.TabIndex = 11;
            this.statusStripGraph.Text = "statusStripGraph";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripStatusLabel1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(159, 21);
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            // 
            // groupBoxBoardGraph
            // 
            this.groupBoxBoardGraph.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxBoardGraph.BackColor = System.Drawing.Color.White;
            this.groupBoxBoardGraph.Controls.Add(this.tableLayoutPanelBody);
            this.groupBoxBoardGraph.Font = new System.Drawing.Font("Segoe UI Semilight", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxBoardGraph.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.groupBoxBoardGraph.Location = new System.Drawing.Point(3, 3);
            this.groupBoxBoardGraph.Name = "groupBoxBoardGraph";
            this.groupBoxBoardGraph.Size = new System.Drawing.Size(623, 575);
            this.groupBoxBoardGraph.TabIndex = 31;
            this.groupBoxBoardGraph.TabStop = false;
            this.groupBoxBoardGraph.Text = "Graph";
            // 
            // tableLayoutPanelBody
            // 
            this.tableLayoutPanelBody.ColumnCount = 3;
            this.tableLayoutPanelBody.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 39.54546F));
            this.tableLayoutPanelBody.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60.45454F));
            this.tableLayoutPanelBody.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 142F));
            this.tableLayoutPanelBody.Controls.Add(this.labelVariable, 0, 0);
            this.tableLayoutPanelBody.Controls.Add(this.labelVariableDescription, 0, 1);
            this.tableLayoutPanelBody.Controls.Add(this.textBoxVariableDescription, 1, 1);
            this.tableLayoutPanelBody.Controls.Add(this.panelCurrentValue, 2, 0);
            this.tableLayoutPanelBody.Controls.Add(this.panelGraph, 0, 2);
            this.tableLayoutPanelBody.Controls.Add(this.comboBoxVariable, 1, 0);
            this.tableLayoutPanelBody.Controls.Add(this.panelGraphTime, 0, 3);
            this.tableLayoutPanelBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelBody.Location = new System.Drawing.Point(3, 35);
            this.tableLayoutPanelBody.Name = "tableLayoutPanelBody";
            this.tableLayoutPanelBody.RowCount = 4;
            this.tableLayoutPanelBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.21495F));
            this.tableLayoutPanelBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10.5919F));
            this.tableLayoutPanelBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 67.28972F));
            this.tableLayoutPanelBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10.90343F));
            this.tableLayoutPanelBody.Size = new System.Drawing.Size(617, 537);
            this.tableLayoutPanelBody.TabIndex = 11;
            // 
            // labelVariable
            // 
            this.labelVariable.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelVariable.AutoSize = true;
            this.labelVariable.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelVariable.ForeColor = System.Drawing.Color.Black;
            this.labelVariable.Location = new System.Drawing.Point(3, 21);
            this.labelVariable.Name = "labelVariable";
            this.labelVariable.Size = new System.Drawing.Size(59, 17);
            this.labelVariable.TabIndex = 9;
            this.labelVariable.Text = "Variable:";
            // 
            // labelVariableDescription
            // 
            this.labelVariableDescription.AutoSize = true;
            this.labelVariableDescription.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelVariableDescription.ForeColor = System.Drawing.Color.Black;
            this.labelVariableDescription.Location = new System.Drawing.Point(3, 60);
            this.labelVariableDescription.Name = "labelVariableDescription";
            this.labelVariableDescription.Size = new System.Drawing.Size(129, 17);
            this.labelVariableDescription.TabIndex = 10;
            this.labelVariableDescription.Text = "Variable Description:";
            // 
            // textBoxVariableDescription
            // 
            this.textBoxVariableDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxVariableDescription.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanelBody.SetColumnSpan(this.textBoxVariableDescription, 2);
            this.textBoxVariableDescription.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.graphVariableBindingSource, "Description", true));
            this.textBoxVariableDescription.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxVariableDescription.Location = new System.Drawing.Point(190, 63);
            this.textBoxVariableDescription.Multiline = true;
            this.textBoxVariableDescription.Name = "textBoxVariableDescription";
            this.textBoxVariableDescription.ReadOnly = true;
            this.textBoxVariableDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxVariableDescription.Size = new System.Drawing.Size(424, 40);
            this.textBoxVariableDescription.TabIndex = 12;
            // 
            // graphVariableBindingSource
            // 
            this.graphVariableBindingSource.DataSource = typeof(MonitoredVariable);
            this.graphVariableBindingSource.CurrentItemChanged += new System.EventHandler(this.graphVariableBindingSource_CurrentItemChanged);
            // 
            // panelCurrentValue
            // 
            this.panelCurrentValue.Controls.Add(this.labelCurrentValue);
            this.panelCurrentValue.Controls.Add(this.textBoxCurrentValue);
            this.panelCurrentValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCurrentValue.Location = new System.Drawing.Point(477, 3);
            this.panelCurrentValue.Name = "panelCurrentValue";
            this.panelCurrentValue.Size = new System.Drawing.Size(137, 54);
            this.panelCurrentValue.TabIndex = 18;
            // 
            // labelCurrentValue
            // 
            this.labelCurrentValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelCurrentValue.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCurrentValue.ForeColor = System.Drawing.Color.Black;
            this.labelCurrentValue.Location = new System.Drawing.Point(2, 16);
            this.labelCurrentValue.Margin = new System.Windows.Forms.Padding(1, 0, 3, 0);
            this.labelCurrentValue.Name = "labelCurrentValue";
            this.labelCurrentValue.Size = new System.Drawing.Size(52, 36);
            this.labelCurrentValue.TabIndex = 18;
            this.labelCurrentValue.Text = "Current Value:";
            this.labelCurrentValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxCurrentValue
            // 
            this.textBoxCurrentValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCurrentValue.BackColor = System.Drawing.Color.White;
            this.textBoxCurrentValue.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.graphVariableBindingSource, "DisplayValue", true));
            this.textBoxCurrentValue.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCurrentValue.Location = new System.Drawing.Point(62, 17);
            this.textBoxCurrentValue.Name = "textBoxCurrentValue";
            this.textBoxCurrentValue.ReadOnly = true;
            this.textBoxCurrentValue.Size = new System.Drawing.Size(75, 25);
            this.textBoxCurrentValue.TabIndex = 17;
            this.textBoxCurrentValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // panelGraph
            // 
            this.panelGraph.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanelBody.SetColumnSpan(this.panelGraph, 3);
            this.panelGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelGraph.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelGraph.Location = new System.Drawing.Point(3, 119);
            this.panelGraph.Name = "panelGraph";
            this.panelGraph.Size = new System.Drawing.Size(611, 355);
            this.panelGraph.TabIndex = 20;
            // 
            // comboBoxVariable
            // 
            this.comboBoxVariable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxVariable.DataSource = this.graphVariableBindingSource;
            this.comboBoxVariable.DisplayMember = "DisplayName";
            this.comboBoxVariable.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxVariable.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxVariable.FormattingEnabled = true;
            this.comboBoxVariable.Location = new System.Drawing.Point(190, 17);
            this.comboBoxVariable.Name = "comboBoxVariable";
            this.comboBoxVariable.Size = new System.Drawing.Size(281, 25);
            this.comboBoxVariable.TabIndex = 11;
            this.comboBoxVariable.SelectedIndexChanged += new System.EventHandler(this.comboBoxVariable_SelectedIndexChanged);
            // 
            // panelGraphTime
            // 
            this.panelGraphTime.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tableLayoutPanelBody.SetColumnSpan(this.panelGraphTime, 3);
            this.panelGraphTime.Controls.Add(this.lblExportToFile);
            this.panelGraphTime.Controls.Add(this.labelGraphTime);
            this.panelGraphTime.Controls.Add(this.lblPrint);
            this.panelGraphTime.Controls.Add(this.comboBoxTime);
            this.panelGraphTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelGraphTime.Location = new System.Drawing.Point(3, 480);
            this.panelGraphTime.Name = "panelGraphTime";
            this.panelGraphTime.Size = new System.Drawing.Size(611, 54);
            this.panelGraphTime.TabIndex = 19;
            // 
            // lblExportToFile
            // 
            this.lblExportToFile.AutoSize = true;
            this.lblExportToFile.Font = new System.Drawing.Font("Segoe UI Semilight", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExportToFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblExportToFile.Location = new System.Drawing.Point(136, 11);
            this.lblExportToFile.Name = "lblExportToFile";
            this.lblExportToFile.Size = new System.Drawing.Size(65, 25);
            this.lblExportToFile.TabIndex = 1;
            this.lblExportToFile.Text = "Export";
            this.lblExportToFile.Click += new System.EventHandler(this.btnExport_Click);
            this.lblExportToFile.MouseLeave += new System.EventHandler(this.ButtonMouseLeave);
            this.lblExportToFile.MouseHover += new System.EventHandler(this.ButtonMouseHover);
            // 
            // labelGraphTime
            // 
            this.labelGraphTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelGraphTime.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelGraphTime.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelGraphTime.Location = new System.Drawing.Point(265, 17);
            this.labelGraphTime.Name = "labelGraphTime";
            this.labelGraphTime.Size = new System.Drawing.Size(230, 21);
            this.labelGraphTime.TabIndex = 19;
            this.labelGraphTime.Text = "Graph Time:";
            this.labelGraphTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblPrint
            // 
            this.lblPrint.AutoSize = true;
            this.lblPrint.Font = new System.Drawing.Font("Segoe UI Semilight", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrint.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblPrint.Location = new System.Drawing.Point(22, 11);
            this.lblPrint.Name = "lblPrint";
            this.lblPrint.Size = new System.Drawing.Size(48, 25);
            this.lblPrint.TabIndex = 0;
            this.lblPrint.Text = "Print";
            this.lblPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            this.lblPrint.MouseLeave += new System.EventHandler(this.ButtonMouseLeave);
            this.lblPrint.MouseHover += new System.EventHandler(this.ButtonMouseHover);
            // 
            // comboBoxTime
            // 
            this.comboBoxTime.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxTime.DataSource = this.graphTimeBindingSource;
            this.comboBoxTime.DisplayMember = "Name";
            this.comboBoxTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTime.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxTime.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxTime.FormattingEnabled = true;
            this.comboBoxTime.Location = new System.Drawing.Point(552, 16);
            this.comboBoxTime.Name = "comboBoxTime";
            this.comboBoxTime.Size = new System.Drawing.Size(55, 25);
            this.comboBoxTime.TabIndex = 16;
            // 
            // graphTimeBindingSource
            // 
            this.graphTimeBindingSource.DataSource = typeof(GraphTime);
            this.graphTimeBindingSource.CurrentItemChanged += new System.EventHandler(this.graphTimeBindingSource_CurrentItemChanged);
            // 
            // tableLayoutPanelGraph
            // 
            this.tableLayoutPanelGraph.ColumnCount = 1;
            this.tableLayoutPanelGraph.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelGraph.Controls.Add(this.groupBoxBoardGraph, 0, 0);
            this.tableLayoutPanelGraph.Controls.Add(this.statusStripGraph, 0, 1);
            this.tableLayoutPanelGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelGraph.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelGraph.Name = "tableLayoutPanelGraph";
            this.tableLayoutPanelGraph.RowCount = 2;
            this.tableLayoutPanelGraph.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelGraph.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanelGraph.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelGraph.Size = new System.Drawing.Size(629, 607);
            this.tableLayoutPanelGraph.TabIndex = 2;
            // 
            // GraphForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(629, 607);
            this.Controls.Add(this.tableLayoutPanelGraph);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(450, 450);
            this.Name = "GraphForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmGraph";
            this.Activated += new System.EventHandler(this.frmGraph_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmGraph_FormClosing);
            this.Load += new System.EventHandler(this.frmGraph_Load);
            this.statusStripGraph.ResumeLayout(false);
            this.statusStripGraph.PerformLayout();
            this.groupBoxBoardGraph.ResumeLayout(false);
            this.tableLayoutPanelBody.ResumeLayout(false);
            this.tableLayoutPanelBody.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.graphVariableBindingSource)).EndInit();
            this.panelCurrentValue.ResumeLayout(false);
            this.panelCurrentValue.PerformLayout();
            this.panelGraphTime.ResumeLayout(false);
            this.panelGraphTime.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.graphTimeBindingSource)).EndInit();
            this.tableLayoutPanelGraph.ResumeLayout(false);
            this.tableLayoutPanelGraph.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusCurrentAction;
        private System.Windows.Forms.StatusStrip statusStripGraph;
        private System.Windows.Forms.GroupBox groupBoxBoardGraph;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelBody;
        private System.Windows.Forms.Label labelVariable;
        private System.Windows.Forms.Label labelVariableDescription;
        private System.Windows.Forms.ComboBox comboBoxVariable;
        private System.Windows.Forms.TextBox textBoxVariableDescription;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelGraph;
        private System.Windows.Forms.ComboBox comboBoxTime;
        private System.Windows.Forms.Panel panelCurrentValue;
        private System.Windows.Forms.Label labelCurrentValue;
        private System.Windows.Forms.Panel panelGraphTime;
        private System.Windows.Forms.Label labelGraphTime;
        private System.Windows.Forms.Panel panelGraph;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.SaveFileDialog saveGraphFile;
        private System.Windows.Forms.BindingSource graphVariableBindingSource;
        private System.Windows.Forms.BindingSource graphTimeBindingSource;
        public System.Windows.Forms.TextBox textBoxCurrentValue;
        private System.Windows.Forms.Label lblExportToFile;
        private System.Windows.Forms.Label lblPrint;
    }
}
