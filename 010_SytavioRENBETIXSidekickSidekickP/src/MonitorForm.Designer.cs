namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    partial class MonitorForm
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
            this.groupBoxMonitor = new System.Windows.Forms.GroupBox();
            this.dataGridViewVariables = new System.Windows.Forms.DataGridView();
            this.columnDisplayName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnDisplayValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnMinValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnMaxValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.variablesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelVariableDescription = new System.Windows.Forms.Label();
            this.textBoxVariableDescription = new System.Windows.Forms.TextBox();
            this.labelTest = new System.Windows.Forms.Label();
            this.comboBoxTest = new System.Windows.Forms.ComboBox();
            this.labelTestDescription = new System.Windows.Forms.Label();
            this.textBoxTestDescription = new System.Windows.Forms.TextBox();
            this.btnStartTest = new System.Windows.Forms.Button();
            this.btnResetAlarm = new System.Windows.Forms.Button();
            this.btnGraph = new System.Windows.Forms.Button();
            this.btnTroubleshoot = new System.Windows.Forms.Button();
            this.labelAlarm = new System.Windows.Forms.Label();
            this.groupBoxMonitor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewVariables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.variablesBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxMonitor
            // 
            this.groupBoxMonitor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxMonitor.Controls.Add(this.dataGridViewVariables);
            this.groupBoxMonitor.Controls.Add(this.labelVariableDescription);
            this.groupBoxMonitor.Controls.Add(this.textBoxVariableDescription);
            this.groupBoxMonitor.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.groupBoxMonitor.Location = new System.Drawing.Point(12, 12);
            this.groupBoxMonitor.Name = "groupBoxMonitor";
            this.groupBoxMonitor.Size = new System.Drawing.Size(600, 440);
            this.groupBoxMonitor.TabIndex = 0;
            this.groupBoxMonitor.TabStop = false;
            // 
            // dataGridViewVariables
            // 
            this.dataGridViewVariables.AllowUserToAddRows = false;
            this.dataGridViewVariables.AllowUserToDeleteRows = false;
            this.dataGridViewVariables.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewVariables.AutoGenerateColumns = false;
            this.dataGridViewVariables.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewVariables.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnDisplayName,
            this.columnDisplayValue,
            this.columnMinValue,
            this.columnMaxValue});
            this.dataGridViewVariables.DataSource = this.variablesBindingSource;
            this.dataGridViewVariables.Location = new System.Drawing.Point(6, 19);
            this.dataGridViewVariables.MultiSelect = false;
            this.dataGridViewVariables.Name = "dataGridViewVariables";
            this.dataGridViewVariables.ReadOnly = true;
            this.dataGridViewVariables.RowHeadersVisible = false;
            this.dataGridViewVariables.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewVariables.Size = new System.Drawing.Size(588, 340);
            this.dataGridViewVariables.TabIndex = 0;
            // 
            // columnDisplayName
            // 
            this.columnDisplayName.DataPropertyName = "DisplayName";
            this.columnDisplayName.FillWeight = 40F;
            this.columnDisplayName.Name = "columnDisplayName";
            this.columnDisplayName.ReadOnly = true;
            // 
            // columnDisplayValue
            // 
            this.columnDisplayValue.DataPropertyName = "DisplayValue";
            this.columnDisplayValue.FillWeight = 30F;
            this.columnDisplayValue.Name = "columnDisplayValue";
            this.columnDisplayValue.ReadOnly = true;
            // 
            // columnMinValue
            // 
            this.columnMinValue.DataPropertyName = "MinValue";
            this.columnMinValue.FillWeight = 15F;
            this.columnMinValue.Name = "columnMinValue";
            this.columnMinValue.ReadOnly = true;
            // 
            // columnMaxValue
            // 
            this.columnMaxValue.DataPropertyName = "MaxValue";
            this.columnMaxValue.FillWeight = 15F;
            this.columnMaxValue.Name = "columnMaxValue";
            this.columnMaxValue.ReadOnly = true;
            // 
            // variablesBindingSource
            // 
            this.variablesBindingSource.CurrentChanged += new System.EventHandler(this.variablesBindingSource_CurrentChanged);
            // 
            // labelVariableDescription
            // 
            this.labelVariableDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelVariableDescription.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelVariableDescription.Location = new System.Drawing.Point(6, 366);
            this.labelVariableDescription.Name = "labelVariableDescription";
            this.labelVariableDescription.Size = new System.Drawing.Size(300, 16);
            this.labelVariableDescription.TabIndex = 1;
            // 
            // textBoxVariableDescription
            // 
            this.textBoxVariableDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxVariableDescription.Location = new System.Drawing.Point(6, 385);
            this.textBoxVariableDescription.Multiline = true;
            this.textBoxVariableDescription.Name = "textBoxVariableDescription";
            this.textBoxVariableDescription.ReadOnly = true;
            this.textBoxVariableDescription.Size = new System.Drawing.Size(588, 48);
            this.textBoxVariableDescription.TabIndex = 2;
            // 
            // labelTest
            // 
            this.labelTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTest.Location = new System.Drawing.Point(625, 18);
            this.labelTest.Name = "labelTest";
            this.labelTest.Size = new System.Drawing.Size(240, 16);
            this.labelTest.TabIndex = 1;
            // 
            // comboBoxTest
            // 
            this.comboBoxTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxTest.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTest.Location = new System.Drawing.Point(625, 37);
            this.comboBoxTest.Name = "comboBoxTest";
            this.comboBoxTest.Size = new System.Drawing.Size(240, 21);
            this.comboBoxTest.TabIndex = 2;
            this.comboBoxTest.SelectedIndexChanged += new System.EventHandler(this.comboBoxTest_SelectedIndexChanged);
            // 
            // labelTestDescription
            // 
            this.labelTestDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTestDescription.Location = new System.Drawing.Point(625, 68);
            this.labelTestDescription.Name = "labelTestDescription";
            this.labelTestDescription.Size = new System.Drawing.Size(240, 16);
            this.labelTestDescription.TabIndex = 3;
            // 
            // textBoxTestDescription
            // 
            this.textBoxTestDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxTestDescription.Location = new System.Drawing.Point(625, 87);
            this.textBoxTestDescription.Multiline = true;
            this.textBoxTestDescription.Name = "textBoxTestDescription";
            this.textBoxTestDescription.ReadOnly = true;
            this.textBoxTestDescription.Size = new System.Drawing.Size(240, 90);
            this.textBoxTestDescription.TabIndex = 4;
            // 
            // btnStartTest
            // 
            this.btnStartTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStartTest.Location = new System.Drawing.Point(625, 187);
            this.btnStartTest.Name = "btnStartTest";
            this.btnStartTest.Size = new System.Drawing.Size(240, 30);
            this.btnStartTest.TabIndex = 5;
            this.btnStartTest.UseVisualStyleBackColor = true;
            this.btnStartTest.Click += new System.EventHandler(this.btnStartTest_Click);
            // 
            // btnResetAlarm
            // 
            this.btnResetAlarm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResetAlarm.Location = new System.Drawing.Point(625, 227);
            this.btnResetAlarm.Name = "btnResetAlarm";
            this.btnResetAlarm.Size = new System.Drawing.Size(240, 30);
            this.btnResetAlarm.TabIndex = 6;
            this.btnResetAlarm.UseVisualStyleBackColor = true;
            this.btnResetAlarm.Click += new System.EventHandler(this.btnResetAlarm_Click);
            // 
            // btnGraph
            // 
            this.btnGraph.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGraph.Location = new System.Drawing.Point(625, 267);
            this.btnGraph.Name = "btnGraph";
            this.btnGraph.Size = new System.Drawing.Size(240, 30);
            this.btnGraph.TabIndex = 7;
            this.btnGraph.UseVisualStyleBackColor = true;
            this.btnGraph.Click += new System.EventHandler(this.btnGraph_Click);
            // 
            // btnTroubleshoot
            // 
            this.btnTroubleshoot.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTroubleshoot.Location = new System.Drawing.Point(625, 307);
            this.btnTroubleshoot.Name = "btnTroubleshoot";
            this.btnTroubleshoot.Size = new System.Drawing.Size(240, 30);
            this.btnTroubleshoot.TabIndex = 8;
            this.btnTroubleshoot.UseVisualStyleBackColor = true;
            this.btnTroubleshoot.Click += new System.EventHandler(this.btnTroubleshoot_Click);
            // 
            // labelAlarm
            // 
            this.labelAlarm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelAlarm.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(42)))), ((int)(((byte)(83)))));
            this.labelAlarm.Location = new System.Drawing.Point(625, 347);
            this.labelAlarm.Name = "labelAlarm";
            this.labelAlarm.Size = new System.Drawing.Size(240, 60);
            this.labelAlarm.TabIndex = 9;
            // 
            // MonitorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(877, 464);
            this.Controls.Add(this.groupBoxMonitor);
            this.Controls.Add(this.labelTest);
            this.Controls.Add(this.comboBoxTest);
            this.Controls.Add(this.labelTestDescription);
            this.Controls.Add(this.textBoxTestDescription);
            this.Controls.Add(this.btnStartTest);
            this.Controls.Add(this.btnResetAlarm);
            this.Controls.Add(this.btnGraph);
            this.Controls.Add(this.btnTroubleshoot);
            this.Controls.Add(this.labelAlarm);
            this.Name = "MonitorForm";
            this.ShowIcon = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MonitorForm_FormClosing);
            this.Load += new System.EventHandler(this.MonitorForm_Load);
            this.groupBoxMonitor.ResumeLayout(false);
            this.groupBoxMonitor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewVariables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.variablesBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxMonitor;
        private System.Windows.Forms.DataGridView dataGridViewVariables;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnDisplayName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnDisplayValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnMinValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnMaxValue;
        private System.Windows.Forms.BindingSource variablesBindingSource;
        private System.Windows.Forms.Label labelVariableDescription;
        private System.Windows.Forms.TextBox textBoxVariableDescription;
        private System.Windows.Forms.Label labelTest;
        private System.Windows.Forms.ComboBox comboBoxTest;
        private System.Windows.Forms.Label labelTestDescription;
        private System.Windows.Forms.TextBox textBoxTestDescription;
        private System.Windows.Forms.Button btnStartTest;
        private System.Windows.Forms.Button btnResetAlarm;
        private System.Windows.Forms.Button btnGraph;
        private System.Windows.Forms.Button btnTroubleshoot;
        private System.Windows.Forms.Label labelAlarm;
    }
}
