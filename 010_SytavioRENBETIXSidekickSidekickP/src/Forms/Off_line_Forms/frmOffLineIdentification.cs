/*
 * A search screen for the main window. It shows a search box, two detail lists and a clickable
 * "Tests and Alarms" label. At load it scales its size to the screen, and it closes the search
 * popup whenever the form moves, loses focus or closes. Closing it while other IOffLine forms are
 * open asks for confirmation and then closes those others. Once no IOffLine form is left, it shows
 * or focuses frmStart. The label click detects service data from Program.firmware into
 * Program.serviceDataName, then opens or focuses the single frmOffLineTestsAndAlarms.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl;
using Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource;
using Sytavio.Sidekick.Diagnostics.Protocols;
using Sytavio.RENBETIX.Sidekick.Common;
using Sytavio.Sidekick.Diagnostics;
using Sytavio.ClientDbUpdater;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SidekickPC.Localization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.Forms.Off_line_Forms
{
    /// <summary>
    /// This form is part of the Main MDI Window while the symbol located on the top right of the Form is visibl.
    /// This form displays Product Information & Corresponding List of Tests & Alarm screen.
    /// In as much as this form is seen only when the  symbol is clicked.
    /// This form does not have any previous or next forms associated.
    /// If the form is not Opened before , this form will open the corresponding screen when clicked
    /// and display the selected product details.
    /// Similarly,if the screen is opened already and if this button is clicked it will just refresh the content 
    /// in the form with the latest view .
    /// </summary>
    [ViewModel(true)]
    public class frmOffLineIdentification : Form, IOffLine
    {
        /// <summary>
        /// Container that owns toolTip1, so disposing it in Dispose also releases the tooltip.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsPhysicalMemoryReferenceTableAdapters.PhysicalMemoryReferenceTableAdapter physicalMemoryReferenceTableAdapter;
        private Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsServiceData dsServiceData;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        public Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsBillOfMaterialTableAdapters.BillOfMaterialTableAdapter billOfMaterialTableAdapter;
        public Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsFPrep_Configuration_InfoTableAdapters.FPrep_Configuration_InfoTableAdapter fPrep_Configuration_InfoTableAdapter;
        public System.Windows.Forms.TableLayoutPanel tableLayoutPanelBody;
        private Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl.MultiColumComboBox searchBox;
        private Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl.FlickerFreeListView listViewApplianceInfo;
        private System.Windows.Forms.Label lblTitle;
        private Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl.FlickerFreeListView listViewBoardInfo;
        public System.Windows.Forms.Label lblSearch;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblTestAlarm;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true, and the finalizer path
            // skips them.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds a seven-row table. Row 0 holds lblSearch, row 1 lblTitle, row 2 searchBox, row 3
        /// listViewApplianceInfo, row 5 listViewBoardInfo and row 6 the panel with lblTestAlarm.
        /// Row 4 is an empty 12 px spacer. The fixed rows take 58, 22, 40, 12 and 50 px, and rows 3
        /// and 5 split the rest about 1:2 (33.67% to 66.33%).
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOffLineIdentification));
            this.tableLayoutPanelBody = new System.Windows.Forms.TableLayoutPanel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblSearch = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblTestAlarm = new System.Windows.Forms.Label();
            this.billOfMaterialTableAdapter = new Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsBillOfMaterialTableAdapters.BillOfMaterialTableAdapter();
            this.physicalMemoryReferenceTableAdapter = new Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsPhysicalMemoryReferenceTableAdapters.PhysicalMemoryReferenceTableAdapter();
            this.dsServiceData = new Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsServiceData();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.fPrep_Configuration_InfoTableAdapter = new Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsFPrep_Configuration_InfoTableAdapters.FPrep_Configuration_InfoTableAdapter();
            this.listViewApplianceInfo = new Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl.FlickerFreeListView();
            this.searchBox = new Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl.MultiColumComboBox();
            this.listViewBoardInfo = new Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl.FlickerFreeListView();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.tableLayoutPanelBody.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsServiceData)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanelBody
            // 
            this.tableLayoutPanelBody.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanelBody.ColumnCount = 2;
            this.tableLayoutPanelBody.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 63.63636F));
            this.tableLayoutPanelBody.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 36.36364F));
            this.tableLayoutPanelBody.Controls.Add(this.listViewApplianceInfo, 0, 3);
            this.tableLayoutPanelBody.Controls.Add(this.searchBox, 0, 2);
            this.tableLayoutPanelBody.Controls.Add(this.lblTitle, 0, 1);
            this.tableLayoutPanelBody.Controls.Add(this.listViewBoardInfo, 0, 5);
            this.tableLayoutPanelBody.Controls.Add(this.lblSearch, 0, 0);
            this.tableLayoutPanelBody.Controls.Add(this.panel1, 0, 6);
            this.tableLayoutPanelBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelBody.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelBody.Name = "tableLayoutPanelBody";
            this.tableLayoutPanelBody.RowCount = 7;
            this.tableLayoutPanelBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 58F));
            this.tableLayoutPanelBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanelBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.67347F));
            this.tableLayoutPanelBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.tableLayoutPanelBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66.32653F));
            this.tableLayoutPanelBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanelBody.Size = new System.Drawing.Size(494, 500);
            this.tableLayoutPanelBody.TabIndex = 11;
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Segoe UI Semilight", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblTitle.Location = new System.Drawing.Point(7, 58);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(7, 0, 3, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(193, 22);
            this.lblTitle.TabIndex = 11;
            this.lblTitle.Text = "Appliance Information";
            // 
            // lblSearch
            // 
            this.lblSearch.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSearch.AutoSize = true;
            this.tableLayoutPanelBody.SetColumnSpan(this.lblSearch, 2);
            this.lblSearch.Font = new System.Drawing.Font("Segoe UI Semilight", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSearch.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblSearch.Location = new System.Drawing.Point(3, 9);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new System.Drawing.Size(101, 40);
            this.lblSearch.TabIndex = 15;
            this.lblSearch.Text = "Search";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tableLayoutPanelBody.SetColumnSpan(this.panel1, 2);
            this.panel1.Controls.Add(this.lblTestAlarm);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 452);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(488, 45);
            this.panel1.TabIndex = 16;
            // 
            // lblTestAlarm
            // 
            this.lblTestAlarm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTestAlarm.AutoSize = true;
            this.lblTestAlarm.Font = new System.Drawing.Font("Segoe UI Semilight", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTestAlarm.Location = new System.Drawing.Point(321, 10);
            this.lblTestAlarm.Name = "lblTestAlarm";
            this.lblTestAlarm.Size = new System.Drawing.Size(149, 25);
            this.lblTestAlarm.TabIndex = 0;
            this.lblTestAlarm.Text = "Tests and Alarms";
            this.lblTestAlarm.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblTestAlarm.Click += new System.EventHandler(this.labelTestAndAlarms_Click);
            this.lblTestAlarm.MouseLeave += new System.EventHandler(this.ButtonMouseLeave);
            this.lblTestAlarm.MouseHover += new System.EventHandler(this.ButtonMouseHover);
            // 
            // billOfMaterialTableAdapter
            // 
            this.billOfMaterialTableAdapter.ClearBeforeFill = true;
            // 
            // physicalMemoryReferenceTableAdapter
            // 
            this.physicalMemoryReferenceTableAdapter.ClearBeforeFill = true;
            // 
            // dsServiceData
            // 
            this.dsServiceData.DataSetName = "dsServiceData";
            this.dsServiceData.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // fPrep_Configuration_InfoTableAdapter
            // 
            this.fPrep_Configuration_InfoTableAdapter.ClearBeforeFill = true;
            // 
            // listViewApplianceInfo
            // 
            this.listViewApplianceInfo.AllowColumnReorder = true;
            this.listViewApplianceInfo.AutoScroll = false;
            this.tableLayoutPanelBody.SetColumnSpan(this.listViewApplianceInfo, 2);
            this.listViewApplianceInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewApplianceInfo.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewApplianceInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.listViewApplianceInfo.GridLines = true;
            this.listViewApplianceInfo.HideSelection = false;
            this.listViewApplianceInfo.Location = new System.Drawing.Point(3, 123);
            this.listViewApplianceInfo.Name = "listViewApplianceInfo";
            this.listViewApplianceInfo.Size = new System.Drawing.Size(488, 101);
            this.listViewApplianceInfo.TabIndex = 1;
            this.listViewApplianceInfo.TabStop = false;
            this.listViewApplianceInfo.UseCompatibleStateImageBehavior = false;
            this.listViewApplianceInfo.View = System.Windows.Forms.View.Details;
            // 
            // searchBox
            // 
            this.searchBox.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.searchBox.BackColorEven = System.Drawing.Color.White;
            this.searchBox.BackColorOdd = System.Drawing.Color.White;
            this.searchBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.searchBox.ColumnWidth = null;
            this.searchBox.DataSource = null;
            this.searchBox.DisplayColumnNo = 1;
            this.searchBox.DropDownHeight = 200;
            this.searchBox.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.searchBox.GridLine = Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl.MultiColumComboBox.GridLines.None;
            this.searchBox.IsItalics = true;
            this.searchBox.Location = new System.Drawing.Point(4, 85);
            this.searchBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.searchBox.Name = "searchBox";
            this.searchBox.PlaceholderForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.searchBox.PlaceHolderText = "<Type to search>";
            this.searchBox.SelectedItem = null;
            this.searchBox.ShowHeader = false;
            this.searchBox.Size = new System.Drawing.Size(278, 29);
            this.searchBox.SourceDataHeader = null;
            this.searchBox.SourceDataString = null;
            this.searchBox.TabIndex = 0;
            this.searchBox.ValueColumnNo = 0;
            // 
            // listViewBoardInfo
            // 
            this.listViewBoardInfo.AllowColumnReorder = true;
            this.listViewBoardInfo.AutoScroll = false;
            this.tableLayoutPanelBody.SetColumnSpan(this.listViewBoardInfo, 2);
            this.listViewBoardInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewBoardInfo.Font = new System.Drawing.Font("Segoe UI Semilight", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewBoardInfo.Location = new System.Drawing.Point(3, 242);
            this.listViewBoardInfo.Name = "listViewBoardInfo";
            this.listViewBoardInfo.Size = new System.Drawing.Size(488, 204);
            this.listViewBoardInfo.TabIndex = 12;
            this.listViewBoardInfo.UseCompatibleStateImageBehavior = false;
            this.listViewBoardInfo.View = System.Windows.Forms.View.Details;
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.HeaderText = "";
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.ReadOnly = true;
            this.dataGridViewImageColumn1.Width = 50;
            // 
            // frmOffLineIdentification
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(494, 500);
            this.Controls.Add(this.tableLayoutPanelBody);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(450, 450);
            this.Name = "frmOffLineIdentification";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmOffLineIdentification_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmOffLineIdentification_FormClosed);
            this.tableLayoutPanelBody.ResumeLayout(false);
            this.tableLayoutPanelBody.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsServiceData)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public frmOffLineIdentification()
        {
            // InitializeLabel must run after InitializeComponent, because it overwrites the
            // designer texts with localized resources.
            InitializeComponent();
            InitializeLabel();
            // The search popup is closed when the form moves or loses focus, so it is not left
            // open.
            LocationChanged += (sender, args) => { searchBox.PopupClose(); };
            LostFocus += (sender, args) => { searchBox.PopupClose(); };
        }
        /// <summary>
        /// Method to initailize application labels
        /// </summary>        
        private void InitializeLabel()
        {
            this.Text = "SidekickPC";
            lblSearch.Text = Resources.Global_Search;
            lblTitle.Text = Resources.frmStart_ApplianceInfoButton;
            lblTestAlarm.Text = Resources.frmOffLineIdentification_buttonTestAndAlarms;
        }

        #region Method
        /// <summary>
        ///  OnLoad Method
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            Rectangle workingArea = Screen.GetWorkingArea(this);
            // The size is scaled against a 1440x900 reference working area. For example, a 500 px
            // wide form on a 1920 px wide area gives a ratio of 1.333, so the width becomes
            // (int)666.6 = 666.
            float widthRatio = workingArea.Width / 1440f;
            float heightRatio = Screen.GetWorkingArea(this).Height / 900f;

            this.Width = (int)(this.Width * widthRatio);
            this.Height = (int)(this.Height * heightRatio);

            // The base OnLoad runs after resizing, so Load handlers see the scaled size.
            base.OnLoad(e);
        }
        #endregion
        /// <summary>Event handler.</summary>
        private void frmOffLineIdentification_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Navigation back to the start screen happens only when no IOffLine form is counted
            // and Program.programCloseConfirm is false.
            if ((Application.OpenForms.OfType<IOffLine>().Count() <= 0) && (Program.programCloseConfirm == false))
            {
                if ((!Application.OpenForms.OfType<frmStart>().Any()))
                {
                    // The new start form joins the same MDI parent as this form.
                    var frm = new frmStart()
                    {
                        MdiParent = this.MdiParent
                    };
                    frm.Show();
                }
                else
                {
                    // LastOrDefault cannot be null here, because Any() just returned true.
                    Application.OpenForms.OfType<frmStart>().LastOrDefault().Focus();
                }
            }
        }

        /// <summary>Event handler.</summary>
        private void frmOffLineIdentification_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The popup is closed first on every close path, including one that is later
            // cancelled.
            searchBox.PopupClose();
            // When the MDI parent itself is closing, the decision passes to
            // MainForm.HandleChildClosing and the confirmation below is skipped.
            if (e.CloseReason == CloseReason.MdiFormClosing)
            {
                var parent = (MainForm)this.MdiParent;
                parent.HandleChildClosing(this, e);
                return;
            }
            // With two or more IOffLine forms open (this one included), the user must confirm. OK
            // closes every other IOffLine child, and Cancel keeps them all open.
            if((Application.OpenForms.OfType<IOffLine>().Count() >= 2))
            {
                DialogResult dialogResult = DialogResult.OK;
                dialogResult = MessageBox.Show(Resources.frmIdentification_CloseMessage, Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
                else
                {
                    foreach (Form f in ((MainForm)MdiParent).MdiChildren)
                    {
                        // Siblings are told apart by Name, so an IOffLine child with the same Name
                        // as this form is not closed.
                        if ((f.Name != this.Name) && (f is IOffLine))
                        {
                            f.Close();
                        }
                    }
                }
                return;
            }

            // This is the only IOffLine form left, so the close goes ahead.
            e.Cancel = false;
        }

        #region Event Handlers
        /// <summary>This button is used to access the corresponding test and alarm screen.</summary>
        private void labelTestAndAlarms_Click(object sender, EventArgs e)
        {
            try
            {
                // Service data detection runs on every click, even when the tests form already
                // exists, so Program.serviceDataName is refreshed before it is focused.
                PlatformDetector platform = new PlatformDetector(Program.firmware);
                ServiceDataDetector serviceData = new ServiceDataDetector();
                ArrayList test = platform.getList();
                serviceData.get(test, Program.firmware);
                Program.serviceDataName = serviceData.ServiceDataFound;
                if (!(Application.OpenForms.OfType<frmOffLineTestsAndAlarms>()).Any())
                {
                   // The wait cursor covers only the creation and showing of the new form.
                   this.Cursor = Cursors.WaitCursor;
                   var frm = new frmOffLineTestsAndAlarms()
                    {
                       MdiParent = Application.OpenForms.OfType<MainForm>().Last()
                    };
                   
                    
                    frm.Show();
                    this.Cursor = Cursors.Default;
                }
                else
                {
                    Application.OpenForms.OfType<frmOffLineTestsAndAlarms>().LastOrDefault().Focus();
                }
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception carrying only the original message.
                throw new Exception(ex.Message);
            }
        }
        /// <summary>Event handler for mouse cursor hover.</summary>
        private void ButtonMouseHover(object sender, EventArgs e)// Change the color of labels to orange when hover of the mouse 
        {
            // The hover colour is the same orange (255,128,0) used for the appliance list text.
            Color orange = Color.FromArgb(255, 128, 0);
            if (sender == lblTestAlarm)
                lblTestAlarm.ForeColor = orange;
        }
        /// <summary>Event handler for mouse cursor leave from lables.</summary>
        private void ButtonMouseLeave(object sender, EventArgs e)// Change the color of labels to Grey when mouse is moved out of its control
        {
            // On leave the label returns to the system text colour.
            Color greyFont = SystemColors.ControlText;
            if (sender == lblTestAlarm)
                lblTestAlarm.ForeColor = greyFont;

        }
        #endregion
    }
}
