namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Data.SqlClient;
    using Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsDiagnosticTestTableAdapters;



    partial class frmOffLineTestsAndAlarms
    {

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private GroupBox groupBoxTestAndAlarms;

        private TableLayoutPanel tableLayoutPanel2;
        private Label labelTest;
        private Label labelTestDescription;
        private ComboBox comboBoxTest;
        private TextBox textBoxTestDescription;


        private TableLayoutPanel tableLayoutPanel3;
        private Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsDiagnosticTestCommandTableAdapters.DiagnosticTestCommandTableAdapter diagnosticTestCommandTableAdapter;
        private Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsTroubleshootingStepTableAdapters.TroubleshootingStepTableAdapter troubleshootingStepTableAdapter;
        private Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsTroubleshootingProcedureStepTableAdapters.TroubleshootingProcedureStepTableAdapter troubleshootingProcedureStepTableAdapter;
        private Label labelAlarm;
        private Label labelAlarmDescription;
        private ComboBox comboBoxAlarms;
        private TextBox textBoxAlarmDescription;
        private Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsEnumerationItemDisplayTableAdapters.EnumerationItemDisplayTableAdapter enumerationItemDisplayTableAdapter;
        private Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsTroubleshootingProcedureTableAdapters.TroubleshootingProcedureTableAdapter troubleshootingProcedureTableAdapter;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOffLineTestsAndAlarms));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxTestAndAlarms = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.textBoxAlarmDescription = new System.Windows.Forms.TextBox();
            this.comboBoxAlarms = new System.Windows.Forms.ComboBox();
            this.comboBoxTest = new System.Windows.Forms.ComboBox();
            this.textBoxTestDescription = new System.Windows.Forms.TextBox();
            this.labelTestDescription = new System.Windows.Forms.Label();
            this.labelAlarmDescription = new System.Windows.Forms.Label();
            this.labelTest = new System.Windows.Forms.Label();
            this.labelAlarm = new System.Windows.Forms.Label();
            this.diagnosticTestCommandTableAdapter = new Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsDiagnosticTestCommandTableAdapters.DiagnosticTestCommandTableAdapter();
            this.troubleshootingStepTableAdapter = new Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsTroubleshootingStepTableAdapters.TroubleshootingStepTableAdapter();
            this.troubleshootingProcedureStepTableAdapter = new Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsTroubleshootingProcedureStepTableAdapters.TroubleshootingProcedureStepTableAdapter();
            this.enumerationItemDisplayTableAdapter = new Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsEnumerationItemDisplayTableAdapters.EnumerationItemDisplayTableAdapter();
            this.troubleshootingProcedureTableAdapter = new Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsTroubleshootingProcedureTableAdapters.TroubleshootingProcedureTableAdapter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblTroubleshoot = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBoxTestAndAlarms.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.groupBoxTestAndAlarms, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 450F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(597, 607);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // groupBoxTestAndAlarms
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.groupBoxTestAndAlarms, 2);
            this.groupBoxTestAndAlarms.Controls.Add(this.tableLayoutPanel2);
            this.groupBoxTestAndAlarms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxTestAndAlarms.Font = new System.Drawing.Font("Segoe UI Semilight", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxTestAndAlarms.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.groupBoxTestAndAlarms.Location = new System.Drawing.Point(3, 20);
            this.groupBoxTestAndAlarms.Margin = new System.Windows.Forms.Padding(3, 20, 3, 3);
            this.groupBoxTestAndAlarms.Name = "groupBoxTestAndAlarms";
            this.groupBoxTestAndAlarms.Size = new System.Drawing.Size(591, 584);
            this.groupBoxTestAndAlarms.TabIndex = 4;
            this.groupBoxTestAndAlarms.TabStop = false;
            this.groupBoxTestAndAlarms.Text = "Tests and Alarms";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 236F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Controls.Add(this.textBoxAlarmDescription, 0, 7);
            this.tableLayoutPanel2.Controls.Add(this.comboBoxAlarms, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.comboBoxTest, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.textBoxTestDescription, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.labelTestDescription, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.labelAlarmDescription, 0, 6);
            this.tableLayoutPanel2.Controls.Add(this.labelTest, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelAlarm, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.panel1, 0, 8);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 35);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 9;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 83F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 55F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(585, 546);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // textBoxAlarmDescription
            // 
            this.textBoxAlarmDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAlarmDescription.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel2.SetColumnSpan(this.textBoxAlarmDescription, 2);
            this.textBoxAlarmDescription.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxAlarmDescription.Location = new System.Drawing.Point(3, 301);
            this.textBoxAlarmDescription.Multiline = true;
            this.textBoxAlarmDescription.Name = "textBoxAlarmDescription";
            this.textBoxAlarmDescription.ReadOnly = true;
            this.textBoxAlarmDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxAlarmDescription.Size = new System.Drawing.Size(579, 128);
            this.textBoxAlarmDescription.TabIndex = 20;
            // 
            // comboBoxAlarms
            // 
            this.comboBoxAlarms.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(this.comboBoxAlarms, 2);
            this.comboBoxAlarms.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxAlarms.FormattingEnabled = true;
            this.comboBoxAlarms.Location = new System.Drawing.Point(3, 235);
            this.comboBoxAlarms.Name = "comboBoxAlarms";
            this.comboBoxAlarms.Size = new System.Drawing.Size(579, 28);
            this.comboBoxAlarms.TabIndex = 18;
            this.comboBoxAlarms.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBoxAlarms_DrawItem);
            this.comboBoxAlarms.SelectionChangeCommitted += new System.EventHandler(this.comboBoxAlarms_SelectionChangeCommitted);
            // 
            // comboBoxTest
            // 
            this.comboBoxTest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(this.comboBoxTest, 2);
            this.comboBoxTest.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxTest.FormattingEnabled = true;
            this.comboBoxTest.Location = new System.Drawing.Point(3, 53);
            this.comboBoxTest.Name = "comboBoxTest";
            this.comboBoxTest.Size = new System.Drawing.Size(579, 28);
            this.comboBoxTest.TabIndex = 15;
            this.comboBoxTest.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTest_SelectionChangeCommitted);
            // 
            // textBoxTestDescription
            // 
            this.textBoxTestDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxTestDescription.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel2.SetColumnSpan(this.textBoxTestDescription, 2);
            this.textBoxTestDescription.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxTestDescription.Location = new System.Drawing.Point(3, 123);
            this.textBoxTestDescription.Multiline = true;
            this.textBoxTestDescription.Name = "textBoxTestDescription";
            this.textBoxTestDescription.ReadOnly = true;
            this.textBoxTestDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxTestDescription.Size = new System.Drawing.Size(579, 77);
            this.textBoxTestDescription.TabIndex = 16;
            // 
            // labelTestDescription
            // 
            this.labelTestDescription.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.labelTestDescription, 2);
            this.labelTestDescription.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.labelTestDescription.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelTestDescription.Location = new System.Drawing.Point(6, 100);
            this.labelTestDescription.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
            this.labelTestDescription.Name = "labelTestDescription";
            this.labelTestDescription.Size = new System.Drawing.Size(124, 20);
            this.labelTestDescription.TabIndex = 14;
            this.labelTestDescription.Text = "Test Description:";
            // 
            // labelAlarmDescription
            // 
            this.labelAlarmDescription.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.labelAlarmDescription, 2);
            this.labelAlarmDescription.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.labelAlarmDescription.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelAlarmDescription.Location = new System.Drawing.Point(6, 275);
            this.labelAlarmDescription.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
            this.labelAlarmDescription.Name = "labelAlarmDescription";
            this.labelAlarmDescription.Size = new System.Drawing.Size(136, 21);
            this.labelAlarmDescription.TabIndex = 19;
            this.labelAlarmDescription.Text = "Alarm description:";
            // 
            // labelTest
            // 
            this.labelTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelTest.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.labelTest, 2);
            this.labelTest.Font = new System.Drawing.Font("Segoe UI", 15.75F);
            this.labelTest.ForeColor = System.Drawing.Color.Black;
            this.labelTest.Location = new System.Drawing.Point(3, 20);
            this.labelTest.Name = "labelTest";
            this.labelTest.Size = new System.Drawing.Size(56, 30);
            this.labelTest.TabIndex = 13;
            this.labelTest.Text = "Test:";
            // 
            // labelAlarm
            // 
            this.labelAlarm.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.labelAlarm, 2);
            this.labelAlarm.Font = new System.Drawing.Font("Segoe UI", 15.75F);
            this.labelAlarm.ForeColor = System.Drawing.Color.Black;
            this.labelAlarm.Location = new System.Drawing.Point(3, 203);
            this.labelAlarm.Name = "labelAlarm";
            this.labelAlarm.Size = new System.Drawing.Size(73, 29);
            this.labelAlarm.TabIndex = 17;
            this.labelAlarm.Text = "Alarm:";
            // 
            // diagnosticTestCommandTableAdapter
            // 
            this.diagnosticTestCommandTableAdapter.ClearBeforeFill = true;
            // 
            // troubleshootingStepTableAdapter
            // 
            this.troubleshootingStepTableAdapter.ClearBeforeFill = true;
            // 
            // troubleshootingProcedureStepTableAdapter
            // 
            this.troubleshootingProcedureStepTableAdapter.ClearBeforeFill = true;
            // 
            // enumerationItemDisplayTableAdapter
            // 
            this.enumerationItemDisplayTableAdapter.ClearBeforeFill = true;
            // 
            // troubleshootingProcedureTableAdapter
            // 
            this.troubleshootingProcedureTableAdapter.ClearBeforeFill = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tableLayoutPanel2.SetColumnSpan(this.panel1, 2);
            this.panel1.Controls.Add(this.lblTroubleshoot);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 494);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(579, 49);
            this.panel1.TabIndex = 22;
            // 
            // lblTroubleshoot
            // 
            this.lblTroubleshoot.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTroubleshoot.AutoSize = true;
            this.lblTroubleshoot.Font = new System.Drawing.Font("Segoe UI Semilight", 14.25F);
            this.lblTroubleshoot.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblTroubleshoot.Location = new System.Drawing.Point(415, 13);
            this.lblTroubleshoot.Name = "lblTroubleshoot";
            this.lblTroubleshoot.Size = new System.Drawing.Size(143, 25);
            this.lblTroubleshoot.TabIndex = 0;
            this.lblTroubleshoot.Text = "Troubleshooting";
            this.lblTroubleshoot.Click += new System.EventHandler(this.buttonTroubleshoot_Click);
            this.lblTroubleshoot.MouseLeave += new System.EventHandler(this.ButtonMouseLeave);
            this.lblTroubleshoot.MouseHover += new System.EventHandler(this.ButtonMouseHover);
            // 
            // frmOffLineTestsAndAlarms
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(597, 607);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(450, 450);
            this.Name = "frmOffLineTestsAndAlarms";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmOffLineTestAndAlarms";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBoxTestAndAlarms.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        private Panel panel1;
        private Label lblTroubleshoot;


    }
}
