/*
 * Lets the user browse, without a live device, the diagnostic tests and alarms stored in the local
 * database, and jump from a chosen alarm to its troubleshooting procedures. The constructor points
 * each table adapter at the local database, then fills static Program tables that other forms also
 * read: tests, alarm enumeration items, troubleshooting procedures and steps. Both combo boxes are
 * bound to filtered views of those tables, with an empty placeholder row added to each. Choosing
 * an alarm looks up a procedure whose PMRValue equals the alarm value, records it in CurrentAlarm,
 * recolours the Troubleshooting label and updates any open procedure list. Clicking the label
 * opens either the step form or the list form, depending on how many procedures were loaded.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Sytavio.RENBETIX.Sidekick.Common;
using System.Management;
using System.Data.OleDb;
using System.Data.SqlClient;
using ICSharpCode.SharpZipLib.Zip;
using System.ServiceProcess; 
using Microsoft.ApplicationBlocks.Updater;
using Sytavio.RENBETIX.Sidekick.SidekickPC;
using Localization = SidekickPC.Localization;


namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public partial class frmOffLineTestsAndAlarms : Form, IOffLine
    {
        /// <summary>
        /// Holds the PMR name and value of the procedure matched to the selected alarm;
        /// AssociateTroubleShootingProcedure writes it and the list form receives it when the label
        /// is clicked.
        /// </summary>
        private Alarm CurrentAlarm = new Alarm();


        #region Constructor
        public frmOffLineTestsAndAlarms()
        {
            InitializeComponent();
            
            // Load Labels from the resource files
            InitializeLabels();

            // The alarm table is created here because LoadAlarms fills and binds it below.
            Program.dtEnumerationItemDisplay = new DataSource.dsEnumerationItemDisplay.EnumerationItemDisplayDataTable();
            // Set connection string for TableAdapter at run-time.
            diagnosticTestCommandTableAdapter.SetConnection(new SqlConnection(ApplicationSettings.LocalDB_ConnectionString), null, ApplicationSettings.LocalDB_ConnectionTimeout);
            // Each adapter gets its own SqlConnection built from the same local connection string
            // and timeout.
            troubleshootingProcedureStepTableAdapter.SetConnection(new SqlConnection(ApplicationSettings.LocalDB_ConnectionString), null, ApplicationSettings.LocalDB_ConnectionTimeout);
            troubleshootingStepTableAdapter.SetConnection(new SqlConnection(ApplicationSettings.LocalDB_ConnectionString), null, ApplicationSettings.LocalDB_ConnectionTimeout);
            enumerationItemDisplayTableAdapter.SetConnection(new SqlConnection(ApplicationSettings.LocalDB_ConnectionString), null, ApplicationSettings.LocalDB_ConnectionTimeout);
            troubleshootingProcedureTableAdapter.SetConnection(new SqlConnection(ApplicationSettings.LocalDB_ConnectionString), null, ApplicationSettings.LocalDB_ConnectionTimeout);

            // Fill dataTables
            LoadTests();
            // LoadAlarms ends by calling the alarm selection handler, which checks
            // Program.dtTroubleshootingProcedure for null; that table is only replaced below, so
            // that call skips procedure matching when the table is null, or otherwise matches
            // against whatever table Program already holds.
            LoadAlarms();
            
            string firstProcedureName = null;
            Program.dtTroubleshootingProcedure = new DataSource.dsTroubleshootingProcedure.TroubleshootingProcedureDataTable();
            Program.dtTroubleshootingProcedureStep = new DataSource.dsTroubleshootingProcedureStep.TroubleshootingProcedureStepDataTable();
            Program.dtTroubleshootingStep = new DataSource.dsTroubleshootingStep.TroubleshootingStepDataTable();
            // Procedures are filtered by service data name and language, procedure steps by
            // service data name only, and steps by language only.
            troubleshootingProcedureTableAdapter.Fill(Program.dtTroubleshootingProcedure, Program.serviceDataName,ApplicationSettings.Program_LanguageID);
            troubleshootingProcedureStepTableAdapter.Fill(Program.dtTroubleshootingProcedureStep, Program.serviceDataName);
            troubleshootingStepTableAdapter.Fill(Program.dtTroubleshootingStep, ApplicationSettings.Program_LanguageID);
            // The count is taken twice with the same result; any loaded procedure enables the
            // label and colours it purple, otherwise it is disabled and grey.
            lblTroubleshoot.Enabled = TroubleshootingProceduresCount(out firstProcedureName) > 0 ? true : false;
            lblTroubleshoot.ForeColor = TroubleshootingProceduresCount(out firstProcedureName) > 0 ? Color.FromArgb(119, 42, 83) : Color.LightGray;
        }
        #endregion


        #region Private methods

        /// <summary>
        /// Replaces the designer's literal texts with the localized resource strings, so edits to
        /// label text belong in the resources.
        /// </summary>
        private void InitializeLabels()
        {            
            this.Text = Localization.Resources.frmOffLineTestAndAlarms_Title;
            this.groupBoxTestAndAlarms.Text = Localization.Resources.frmOffLineTestAndAlarms_GroupBoxText;
            this.labelTest.Text = Localization.Resources.frmOffLineTestAndAlarms_labelTest;
            this.labelTestDescription.Text = Localization.Resources.frmOffLineTestAndAlarms_labelTestDescription;
            this.labelAlarm.Text = Localization.Resources.frmOffLineTestAndAlarms_labelAlarm;
            this.labelAlarmDescription.Text = Localization.Resources.frmOffLineTestAndAlarms_labelAlarmDescription;
            this.lblTroubleshoot.Text = Localization.Resources.frmOffLineTestAndAlarms_buttonTroubleshootText;

        }

		
		// Re-size form according to screen resolution in right scale
		protected override void OnLoad(EventArgs e)
        {			
			// Scales the form by the working area relative to a 1440x900 base: on a 1920x1080 area
			// a 600x600 form becomes 800x720; a smaller screen shrinks it the same way.
			System.Drawing.Rectangle workingRectangle = System.Windows.Forms.Screen.GetWorkingArea(this);
			float wFactor, hFactor;
			wFactor=(float)workingRectangle.Width/1440f;
			hFactor=(float)System.Windows.Forms.Screen.GetWorkingArea(this).Height/900f;
			this.Width=(int)(this.Width*wFactor);
			this.Height=(int)(this.Height*hFactor);
			// Resizing happens before base.OnLoad so Load handlers see the final size.
			base.OnLoad(e);
			this.BringToFront();
        }
        #endregion


        #region private methods

        private void LoadAlarms ()
        {            
            // Fills all enumeration items for this service data; the view below keeps only the
            // Alarm-Enum ones.
            enumerationItemDisplayTableAdapter.Fill(Program.dtEnumerationItemDisplay, Program.serviceDataName, ApplicationSettings.Program_LanguageID);

            // The placeholder row has value -1 and an empty code and display name; because an
            // empty ItemCode sorts before non-empty codes, it becomes the first and initially
            // selected alarm.
            DataSource.dsEnumerationItemDisplay.EnumerationItemDisplayRow drNoTest = Program.dtEnumerationItemDisplay.NewEnumerationItemDisplayRow();
            drNoTest.Description = "";
            drNoTest.EnumerationName = "Alarm-Enum";
            drNoTest.ItemCode = "";
            drNoTest.ItemDisplayName = "";
            drNoTest.ItemValue = -1;
            drNoTest.ServiceDataName = Program.serviceDataName;
            Program.dtEnumerationItemDisplay.Rows.Add(drNoTest);

            DataView testView = Program.dtEnumerationItemDisplay.DefaultView;
            testView.RowFilter = "EnumerationName = 'Alarm-Enum'";
            testView.Sort = "ItemCode ASC";
            comboBoxAlarms.ValueMember = "ItemValue";
            comboBoxAlarms.DisplayMember = "ItemDisplayName";

            // ValueMember and DisplayMember are set before DataSource so binding uses them at
            // once; owner drawing then routes painting to comboBoxAlarms_DrawItem.
            comboBoxAlarms.DataSource = testView;
            comboBoxAlarms.DrawMode = DrawMode.OwnerDrawFixed;

            // Runs the selection logic for the initial (placeholder) selection, filling the
            // description box and label colour.
            comboBoxAlarms_SelectionChangeCommitted(comboBoxAlarms, new System.EventArgs());
            // Replaces CurrentAlarm with a fresh Alarm, so values recorded by the call above are
            // discarded and only later user selections fill it.
            this.CurrentAlarm = new Sytavio.RENBETIX.Sidekick.SidekickPC.Alarm();
        }

        private void comboBoxAlarms_DrawItem(object sender, DrawItemEventArgs e)
        {
            
            string itemText = "";
            e.DrawBackground();
            

            // Rows with an empty display name, such as the placeholder, get only their background
            // drawn and appear blank; others show as "code : name".
            DataRowView rowView = comboBoxAlarms.Items[e.Index] as DataRowView;
            if (rowView["ItemDisplayName"].ToString() != "") 
            {
             itemText=rowView["ItemCode"].ToString() + " : " + rowView["ItemDisplayName"].ToString();
            
                e.Graphics.DrawString(itemText, e.Font, new SolidBrush(e.ForeColor), e.Bounds);
            }
        }

        private void LoadTests()
        {
           //  Get Diagnostic Test


            Program.dtDiagnosticTest = new DataSource.dsDiagnosticTest.DiagnosticTestDataTable();
            // Service data and memory reference tables are recreated and their shared adapters
            // connected here, but only the test table is filled in this method.
            Program.dtServiceData = new DataSource.dsServiceData.ServiceDataDataTable();
            Program.dtPhysicalMemoryReference = new DataSource.dsPhysicalMemoryReference.PhysicalMemoryReferenceDataTable();

            //  Set connection string for TableAdapter at run-time.
            DataSetManager.diagnosticTestTableAdapter.SetConnection(new SqlConnection(ApplicationSettings.LocalDB_ConnectionString), null, ApplicationSettings.LocalDB_ConnectionTimeout);
            DataSetManager.serviceDataTableAdapter.SetConnection(new SqlConnection(ApplicationSettings.LocalDB_ConnectionString), null, ApplicationSettings.LocalDB_ConnectionTimeout);
            DataSetManager.physicalMemoryReferenceTableAdapter.SetConnection(new SqlConnection(ApplicationSettings.LocalDB_ConnectionString), null, ApplicationSettings.LocalDB_ConnectionTimeout);

            DataSetManager.diagnosticTestTableAdapter.Fill(Program.dtDiagnosticTest, Program.serviceDataName, ApplicationSettings.Program_LanguageID);

            // Builds a placeholder test whose name and description are the localized "no test
            // selected" text.
            DataSource.dsDiagnosticTest.DiagnosticTestRow drNoTest = Program.dtDiagnosticTest.NewDiagnosticTestRow();
            drNoTest.ServiceDataName = Program.serviceDataName;
            drNoTest.TestName = Localization.Resources.frmMonitor_NoTestSelected;
            drNoTest.Description = Localization.Resources.frmMonitor_NoTestSelected;

            drNoTest.OrderNumber = 0;
            drNoTest.InsertBy = "";
            drNoTest.InsertDate = System.DateTime.Now;
            drNoTest.ModifiedBy = "";
            drNoTest.ModifiedDate = System.DateTime.Now;

            // The table's key is service data name plus test name, so adding the placeholder when
            // a row with that key already exists would raise a constraint error.
            if (Program.dtDiagnosticTest.FindByServiceDataNameTestName(Program.serviceDataName, Localization.Resources.frmMonitor_NoTestSelected) == null)
            {
                Program.dtDiagnosticTest.Rows.Add(drNoTest);
            }

            DataView testView = Program.dtDiagnosticTest.DefaultView;
            // Hides five internal test names from the list; the quote doubling escapes each name
            // for the RowFilter expression syntax.
            testView.RowFilter = "TestName <> '" + "_DEVICE_ATTACH_DETACH".Replace("'", "''") + "' and TestName <> '" + "_SAVE_RESTORE_HISTORY".Replace("'", "''") + "' and TestName <> '" + "_RESET_ALARM".Replace("'", "''") + "' and TestName <> '" + "_REMOTE_IO_CONTROL".Replace("'", "''") + "' and TestName <> '" + "_ALARM_RETRIEVER".Replace("'", "''") + "'";
            testView.Sort = "OrderNumber ASC";
            comboBoxTest.ValueMember = "TestName";
            comboBoxTest.DisplayMember = "TestDisplayName";
            comboBoxTest.DataSource = testView;
            // Selects the placeholder by its TestName value, and the handler call below shows its
            // description.
            comboBoxTest.SelectedValue = Localization.Resources.frmMonitor_NoTestSelected;

            comboBoxTest_SelectionChangeCommitted(comboBoxTest, new EventArgs());

        }

        /// <summary>
        /// Works on a copy so the empty filter never alters the shared table's DefaultView; with no
        /// filter the count is every loaded procedure, and the out value is the first row's
        /// ProcedureName, or null when there are none.
        /// </summary>
        private int TroubleshootingProceduresCount(out string firstProcedureName)
        {
            DataTable ds = Program.dtTroubleshootingProcedure.Copy();
            DataView testView = ds.DefaultView;
            testView.RowFilter = "";
            if (testView.Count >= 1)
            {
                firstProcedureName = testView[0]["ProcedureName"].ToString();
            }
            else
            {
                firstProcedureName = null;
            }
            return testView.Count;
        }


       private void comboBoxTest_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Looks the test up by service data name and the selected TestName; when no row
            // matches, the previous description stays.
            DataSource.dsDiagnosticTest.DiagnosticTestRow dr = Program.dtDiagnosticTest.FindByServiceDataNameTestName(Program.serviceDataName,comboBoxTest.SelectedValue.ToString());

            if (dr != null)
                textBoxTestDescription.Text = dr.Description;
        }

        private void comboBoxAlarms_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // With no procedure list open the label is greyed first;
            // AssociateTroubleShootingProcedure may then turn it purple.
            if (!Application.OpenForms.OfType<TroubleshootingProcedureListForm>().Any())
            {
                lblTroubleshoot.ForeColor = Color.LightGray;
            }
            AssociateTroubleShootingProcedure();
            
        }

        /// <summary>
        /// SelectedValue is cast to int, matching the int ItemValue of the bound rows, and reused
        /// in the PMRValue filter below.
        /// </summary>
        private void AssociateTroubleShootingProcedure()
        {
            
            //Show description
            DataSource.dsEnumerationItemDisplay.EnumerationItemDisplayRow dr =
                Program.dtEnumerationItemDisplay.FindByEnumerationNameItemValueServiceDataName(
                "Alarm-Enum", (int)comboBoxAlarms.SelectedValue, Program.serviceDataName);

            if (dr != null)
                textBoxAlarmDescription.Text = dr.Description;            


            // Only the first matching procedure is recorded; its PMRValue is read back as a
            // double.
            if(Program.dtTroubleshootingProcedure != null)
            {
                DataTable ds = Program.dtTroubleshootingProcedure.Copy();
                // Locate the procedure linked with this alarm value.
                DataView testView = ds.DefaultView;
                testView.RowFilter = "";
                testView.RowFilter = "PMRValue = "+ (int)comboBoxAlarms.SelectedValue;
                if (testView.Count > 0)
                {
                    CurrentAlarm.TroubleshootingPMRname = testView[0]["PMRName"].ToString();
                    CurrentAlarm.TroubleshootingPMRvalue = (double)testView[0]["PMRValue"];
                   
                    // An empty PMR name together with value 0 counts as no linked procedure: the
                    // highlight in the latest open list form is cleared and the label greyed.
                    if (CurrentAlarm.TroubleshootingPMRname == string.Empty &&
                        CurrentAlarm.TroubleshootingPMRvalue == 0)
                    {
                        if (Application.OpenForms.OfType<TroubleshootingProcedureListForm>().Any())
                        {
                            Application.OpenForms.OfType<TroubleshootingProcedureListForm>().Last().CleanRowHighlighted();
                        }
                        lblTroubleshoot.ForeColor = Color.LightGray;
                    }
                    else
                    {
                        // A real PMR link highlights the matching procedure in the most recently
                        // opened list form and colours the label purple.
                        if (Application.OpenForms.OfType<TroubleshootingProcedureListForm>().Any())
                        {
                            //Highlight the troubleshooting procedure corresponding to the current alarm 
                            Application.OpenForms.OfType<TroubleshootingProcedureListForm>().Last().HighlightTroubleshootingProcedureforCurrentAlarm();
                        }
                        lblTroubleshoot.ForeColor = Color.FromArgb(119, 42, 83);
                    }
                }
                else
                {
                    //Remove highlight
                    if (Application.OpenForms.OfType<TroubleshootingProcedureListForm>().Any())
                    {
                        // No procedure has this alarm's value, so any highlight is removed and the
                        // label greyed.
                        Application.OpenForms.OfType<TroubleshootingProcedureListForm>().Last().CleanRowHighlighted();
                    }
                    lblTroubleshoot.ForeColor = Color.LightGray;
                }
            }  
        }

        #endregion

       

        #region Event Handlers
        /// <summary>
        /// Re-runs the alarm association first so CurrentAlarm reflects the current selection
        /// before any form is opened.
        /// </summary>
        private void buttonTroubleshoot_Click(object sender, EventArgs e)
        {
            //Update alarm info and troubleshooting procedure if exists
            AssociateTroubleShootingProcedure();

           try
            {
                string firstProcedureName = null;
                // The count is of all loaded procedures, not just those matching the alarm; zero
                // does nothing.
                int count = TroubleshootingProceduresCount(out firstProcedureName);
                if (count == 1)
                {
                    Program.currentTroubleshootingProcedure = firstProcedureName;
                    // The view has no filter or sort, so its first row is also Rows[0] and the
                    // name and display name come from the same procedure.
                    Program.currentTroubleshootingProcedureDisplayName = Program.dtTroubleshootingProcedure.Rows[0]["ProcedureDisplayName"].ToString();
                    // Check to see if the TroubleshootingProcedureStepForm is already open
                    if (!Application.OpenForms.OfType<TroubleshootingProcedureStepForm>().Any())
                    {
                        TroubleshootingProcedureStepForm frmTroubleshootingProcedureStep = new TroubleshootingProcedureStepForm(Program.serviceDataName);
                        frmTroubleshootingProcedureStep.MdiParent = this.MdiParent;
                        frmTroubleshootingProcedureStep.Show();
                    }
                    else
                    {
                        // An existing step form is focused and restarted at its first step instead
                        // of opening a second one.
                        Application.OpenForms.OfType<TroubleshootingProcedureStepForm>().LastOrDefault().Focus();
                        Application.OpenForms.OfType<TroubleshootingProcedureStepForm>().Last().LoadFirstStep();
                    }
                }
                else if (count > 1)
                {
                    if (!Application.OpenForms.OfType<TroubleshootingProcedureListForm>().Any())
                    {
                        // The list form is created with CurrentAlarm and, once shown, highlighted
                        // or cleared by the same empty-name-and-zero rule used for alarm
                        // selection.
                        TroubleshootingProcedureListForm formtroubleshootingProcedureList = new TroubleshootingProcedureListForm(CurrentAlarm);
                        formtroubleshootingProcedureList.MdiParent = this.MdiParent;
                        formtroubleshootingProcedureList.Show();

                        if (CurrentAlarm.TroubleshootingPMRname == string.Empty &&
                        CurrentAlarm.TroubleshootingPMRvalue == 0)
                        {
                            Application.OpenForms.OfType<TroubleshootingProcedureListForm>().Last().CleanRowHighlighted();
                        }
                        else
                        {
                            //Highlight the troubleshooting procedure corresponding to the current alarm 
                            Application.OpenForms.OfType<TroubleshootingProcedureListForm>().Last().HighlightTroubleshootingProcedureforCurrentAlarm();
                        }
                    }
                    else
                    {
                        // With a list form already open it is only focused; its highlight is kept
                        // current by alarm selection.
                        Application.OpenForms.OfType<TroubleshootingProcedureListForm>().LastOrDefault().Focus();                        
                    }

                }
            }
            catch (Exception ex)
            {
                // Any error while opening or updating these forms is shown in a message box titled
                // with the product name.
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }        
        }

        /// <summary>
        /// Stretches the picture while the pointer is over it and restores centering on leave.
        /// </summary>
        private void pb_img_MouseEnter(object sender, EventArgs e)
        {
            ((PictureBox)sender).SizeMode = PictureBoxSizeMode.StretchImage;
        }

        private void pb_img_MouseLeave(object sender, EventArgs e)
        {
            ((PictureBox)sender).SizeMode = PictureBoxSizeMode.CenterImage;
        }

        private void ButtonMouseHover(object sender, EventArgs e)
        {
            // Hover paints the label orange; leaving restores ControlText, replacing the grey or
            // purple set by alarm selection.
            Color mouseHoverForeColor = Color.FromArgb(255, 128, 0);
            if (sender == this.lblTroubleshoot)
            {
                lblTroubleshoot.ForeColor = mouseHoverForeColor;
            }
        }

        private void ButtonMouseLeave(object sender, EventArgs e)
        {
            Color mouseleaveForeColor = SystemColors.ControlText;
            if (sender == this.lblTroubleshoot)
            {
                lblTroubleshoot.ForeColor = mouseleaveForeColor;
            }
        }

        #endregion
    }

}
