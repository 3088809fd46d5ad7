/*
 * Walks the user through a troubleshooting procedure one step at a time, showing each step's
 * instructions and images as a local HTML page in an embedded browser. The constructor loads the
 * procedure's first step from the shared step tables in Program. SetTroubleshootingProcedure then
 * writes the step images and page to disk, sets the buttons from the step's next-step targets,
 * pushes the step onto stepList and, when online, runs the step's turn-on command if one exists.
 * The Yes, No and Previous handlers first run the current step's turn-off command, then look up
 * the next or earlier step and render it in the same way. Program's current procedure, current
 * step and troubleshooting flag are shared state that this form sets on entry and clears when it
 * closes.
 */
namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    using Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource;
    using Sytavio.Sidekick.Diagnostics.Protocols;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;
    using global::SidekickPC.Localization;
    using Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsTroubleshootingStepTableAdapters;

    /// <summary>
    /// The form is COM-visible because SetTroubleshootingProcedure hands it to the browser as
    /// ObjectForScripting, and WinForms requires that object to be COM-visible.
    /// </summary>
    [ComVisible(true)]
    public class TroubleshootingProcedureStepForm : Form, IDiagnostic, IOffLine
    {       
        #region Fields

        private PictureBox pictureBoxImage;
        private PictureBox pictureBoxDetailedImage;
        /// <summary>
        /// Folder Images\TroubleshootingSteps beside the assembly; TroubleShootingStep.htm is
        /// written here, and StepImages is a subfolder of it.
        /// </summary>
        private string troubleShootingSteps;

        private IContainer components;
        private dsTroubleshootingStep dsTroubleshootingStep;
        private BindingSource troubleshootingStepBindingSource;
        private TroubleshootingStepTableAdapter troubleshootingStepTableAdapter;
        private WebBrowser webBrowserInstructions;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private Label lblTroubleshootingStep;
        private Button btnYes;
        private Button btnNo;
        private Button btnPrevious;
        private Button btnAbort;

        /// <summary>
        /// Next-step targets of the step on screen, copied from its row; an empty string means that
        /// branch has no target.
        /// </summary>
        private string currentNextStepYes = "";
        private string currentNextStepNo = "";

        /// <summary>
        /// Folder that receives the step image files; both SetupImagesDirectory and
        /// SetTroubleshootingProcedure assign it.
        /// </summary>
        private string imagesPath = "";

        /// <summary>
        /// One history entry per rendered step: the step's name and its two targets at the time it
        /// was shown.
        /// </summary>
        public struct Step
        {
            public string parent;
            public string yesChild;
            public string noChild;

            public Step(string p, string y, string n)
            {
                parent = p;
                yesChild = y;
                noChild = n;
            }
        }
        /// <summary>
        /// Path of steps shown so far, in order; rendering appends to it and buttonPrevious_Click
        /// removes from its end.
        /// </summary>
        System.Collections.ArrayList stepList=new System.Collections.ArrayList();

        #endregion Fields

        /// <summary>
        /// ServiceData is stored in Program.serviceDataName and later becomes part of the key used
        /// to find the next step. Any exception is shown in a message box instead of being thrown,
        /// so the form is still created; the lines after the failing call are then skipped.
        /// </summary>
        public TroubleshootingProcedureStepForm(string ServiceData)
        {
            try
            {
                // Controls must exist before LoadFirstStep writes to the label, buttons and
                // browser.
                InitializeComponent();

                LoadFirstStep();

                InitializeLabel();

                // carregar figuras com memoria
                btnYes.Image     = Resources.sign48x48;
                btnAbort.Image   = Resources.abort42x42;
                btnPrevious.Image= Resources.arrows42x42;
                btnNo.Image      = Resources.delete42x42;

                // Marks a procedure as running; frmTroubleshootingProcedureStep_FormClosed clears
                // this flag again.
                Program.isTroubleshooting = true;
                Program.serviceDataName = ServiceData;
                this.DialogResult = DialogResult.Ignore;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region Local Methods

        /// <summary>
        /// Fills the header label with the procedure display name and sets the four button captions
        /// from localized resources.
        /// </summary>
        void InitializeLabel()
        {
            lblTroubleshootingStep.Text = Program.currentTroubleshootingProcedureDisplayName;

            btnAbort.Text = Resources.frmProcedureStep_Abort;
            btnPrevious.Text = Resources.frmProcedureStep_Previous;
            btnYes.Text = Resources.frmProcedureStep_Yes;
            btnNo.Text = Resources.frmProcedureStep_No;
        }
        

        /// <summary>
        /// Finds the first step of Program.currentTroubleshootingProcedure and renders it. Throws
        /// SideKickException unless exactly one row matches.
        /// </summary>
        public void LoadFirstStep()
        {
            // Makes sure the StepImages folder and Image.htm exist before any step writes into
            // them.
            SetupImagesDirectory();

            string applicationFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string path = Path.Combine(applicationFilePath, "Images");

            troubleShootingSteps = Path.Combine(path, @"TroubleshootingSteps");

            DataRow dr;

            // Works on a copy so the RowFilter set below doesn't change the default view of the
            // shared table.
            dsTroubleshootingProcedureStep.TroubleshootingProcedureStepDataTable dt = (dsTroubleshootingProcedureStep.TroubleshootingProcedureStepDataTable)Program.dtTroubleshootingProcedureStep.Copy();

            DataView dv;
            dv = dt.DefaultView;

            // Single quotes are doubled to keep the name a valid filter literal, so a procedure
            // named A'B is filtered as 'A''B'.
            dv.RowFilter = "ProcedureName = '" + Program.currentTroubleshootingProcedure.Replace("'", "''") + "' and FirstStep = 1";

            // Zero matches and more than one first step both end in the exception below.
            if (dv.Count == 1)
            {
                dr = dv[0].Row;

                // Set before rendering, because SetTroubleshootingProcedure names the image files
                // after the current step.
                Program.currentTroubleshootingStep = dr["StepName"].ToString();
                lblTroubleshootingStep.Text = Program.currentTroubleshootingProcedureDisplayName;

                SetTroubleshootingProcedure(dr);
            }
            else
            {
                throw new cDiagnostic.SideKickException("First step for selected procedure not found!");
            }
        }
        /// <summary>
        /// Renders step dr. It looks up the step's display data in Program.dtTroubleshootingStep by
        /// StepName, writes the images and HTML page, sets the buttons and next-step targets,
        /// records the step in stepList and, when online, runs the step's turn-on command. Callers
        /// set Program.currentTroubleshootingStep to the step's name first, because the file names
        /// use it. Throws SideKickException if the step has no display row.
        /// </summary>
        private void SetTroubleshootingProcedure(DataRow dr)
        {
            try
            {
                string image = string.Empty;
                string detailedImage = string.Empty;
                
                // Define the image root path.
                imagesPath = Path.Combine(Path.GetDirectoryName(troubleShootingSteps), "TroubleshootingSteps\\StepImages");
                
                // FindByStepName is the typed table's key lookup and returns null when no row has
                // that name.
                dsTroubleshootingStep.TroubleshootingStepRow rowStep = Program.dtTroubleshootingStep.FindByStepName(dr["StepName"].ToString());

                if (rowStep != null)
                {
                    // Adjust the form title: Step Title - Procedure Name
                    this.Text = rowStep.DialogTitle + " - " + Program.currentTroubleshootingProcedureDisplayName;

                    #region Create the Small Image

                    // The bytes are decoded and saved as <step>_originalSmallImage.jpg, then
                    // redrawn at their own size into _smallImage.jpg, which the Image.htm link
                    // opens. That copy is redrawn again at 150 by 150 into _resizedSmallImage.jpg,
                    // which is the image shown inline.
                    if (rowStep.Image != null)
                    {
                        // Verify if there is a Thumb Nail Image ( not null and byte[] lenght > 0 ), and save the file under "StepImages" subfolder of the Troubleshooting Procedures Root Folder.
                        using (MemoryStream ms = new MemoryStream(rowStep.Image))
                        {
                            // An empty array gives an empty stream, which Image.FromStream can't
                            // decode, so the image is skipped and its table cell stays empty.
                            if (ms.Length > 0)
                            {
                                using (Image preImage = Image.FromStream(ms))
                                {
                                    preImage.Save(Path.Combine(imagesPath, Program.currentTroubleshootingStep + "_originalSmallImage.jpg"));

                                    // To ensure that the ThumbNail Image has its original size ( width and height ), we create a new image bitmap
                                    ImageManagement.FixedSize(Path.Combine(imagesPath, Program.currentTroubleshootingStep + "_originalSmallImage.jpg"), Path.Combine(imagesPath, Program.currentTroubleshootingStep + "_smallImage.jpg"),  preImage.Width, preImage.Height, Color.White, 96, 96);
                                    
                                    // Without consider the width and heigth from the Image, we resize the original image to can fit aligned with instructions for user
                                    ImageManagement.FixedSize(Path.Combine(imagesPath, Program.currentTroubleshootingStep + "_smallImage.jpg"), Path.Combine(imagesPath, Program.currentTroubleshootingStep + "_resizedSmallImage.jpg"), 150, 150, Color.White, 96, 96);

                                    string imageName = "StepImages\\" + Program.currentTroubleshootingStep + "_resizedSmallImage.jpg";
                                    string bckButtonLabel = Resources.frmProcedureStep_Previous;

                                    // Image.htm reads ImageUrl and BackButtonLabel from this query
                                    // string and puts StepImages\ in front of ImageUrl. The src is
                                    // relative to the page folder, so it also resolves into
                                    // StepImages.
                                    image = "<a href=\"Image.htm?BackButtonLabel=" + bckButtonLabel + "&ImageUrl="+ Program.currentTroubleshootingStep + "_smallImage.jpg\"><img border=\"0\" id=\"smallImage\"  src=\"" + imageName + "\"/></a>";
                                }
                            }
                        }
                    }

                    #endregion

                    #region Create the Bigger Image

                    // Verify if there is a DetailedImage ( not null and byte[] lenght > 0 ) and save the file to the path under "StepImages" subfolder of the Troubleshooting Procedures Root Folder.
                    if (rowStep.DetailedImage != null)
                    {
                        // Same pipeline as the small image, but with a 300 by 300 inline copy;
                        // here both redraws read from the _originalDetailedImage.jpg file.
                        using (MemoryStream ms = new MemoryStream(rowStep.DetailedImage))
                        {
                            if (ms.Length > 0)
                            {
                                using (Image preImage = Image.FromStream(ms))
                                {
                                    preImage.Save(Path.Combine(imagesPath, Program.currentTroubleshootingStep + "_originalDetailedImage.jpg"));
                                    ImageManagement.FixedSize(Path.Combine(imagesPath, Program.currentTroubleshootingStep + "_originalDetailedImage.jpg"), Path.Combine(imagesPath, Program.currentTroubleshootingStep + "_detailedImage.jpg"), preImage.Width, preImage.Height, Color.White, 96, 96);
                                    
                                    // Without consider the width and heigth from the Image, we resize the original image to can fit aligned with instructions for user
                                    ImageManagement.FixedSize(Path.Combine(imagesPath, Program.currentTroubleshootingStep + "_originalDetailedImage.jpg"), Path.Combine(imagesPath, Program.currentTroubleshootingStep + "_resizedDetailedImage.jpg"), 300, 300, Color.White, 96, 96);

                                    string imageName = "StepImages\\" + Program.currentTroubleshootingStep + "_resizedDetailedImage.jpg";
                                    string bckButtonLabel = Resources.frmProcedureStep_Previous;

                                    detailedImage = "<a href=\"Image.htm?BackButtonLabel=" + bckButtonLabel + "&ImageUrl=" + Program.currentTroubleshootingStep + "_detailedImage.jpg\"><img border=\"0\" id=\"detailedImage\"  src=\"" + imageName + "\"/></a>";
                                }
                            }
                        }
                    }
                    #endregion
                   
                    // Generate the HTML File with Normal/Resized Images on "Troubleshooting Step Form"
                    string S =
                     @"
				<meta http-equiv=""Content-Type"" content=""text/html; charset=utf-8"" >
				<table>
            <tr>
                <td>" + image +
                @"
                </td>
                <td>
                </td>
                <td>" + detailedImage +
                @"
                </td>
            </tr>
            <tr>
                <td>
                </td>
                <td>
                </td>
                <td>
                </td>
            </tr>
            <tr>
                <td colspan='3'>
                    <div>" + rowStep.Instructions +
                 @"</div>
                </td>
            </tr>
        </table>";
                    
                   
                    // Written next to Image.htm so that the relative StepImages links resolve. The
                    // back link in Image.htm differs from this name only in case and reaches the
                    // same file on the case-insensitive Windows file system. FileMode.Create
                    // replaces the previous step's page, and the UTF-8 writer matches the charset
                    // the page declares.
                    string f = Path.Combine(troubleShootingSteps, @"TroubleShootingStep.htm");
                    FileStream fs = new FileStream(f, FileMode.Create);
                    StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                    sw.Write(S);
                    sw.Close();

                    webBrowserInstructions.Url = new Uri(@"file:///" + Path.Combine(troubleShootingSteps, @"TroubleShootingStep.htm"));
                    // Turning off file drop, the context menu and browser shortcuts keeps a
                    // dropped file or a browser key from replacing or acting on the page.
                    webBrowserInstructions.AllowWebBrowserDrop = false;
                    webBrowserInstructions.IsWebBrowserContextMenuEnabled = false;
                    webBrowserInstructions.WebBrowserShortcutsEnabled = false;
                    // Exposes this form to page script as window.external.
                    webBrowserInstructions.ObjectForScripting = this;

                    // buton previous
                    if (Convert.ToBoolean(dr["FirstStep"]))
                    {
                        // The first step has nothing to go back to, so Previous is hidden there.
                        btnPrevious.Visible = false;
                    }
                    else
                    {
                        btnPrevious.Visible = true;
                    }
                    // The buttons follow the targets: no target gives Finish with No hidden, both
                    // targets give Yes and No, and one target gives Continue. A DBNull column
                    // prints as an empty string, so it counts as missing. For example, NextStepYes
                    // 'S2' with an empty NextStepNo shows Continue, and buttonYes_Click then goes
                    // to S2.
                    if (string.IsNullOrEmpty(dr["NextStepYes"].ToString()) && string.IsNullOrEmpty(dr["NextStepNo"].ToString()))
                    {
                        //se nao existe step yes e no........ o botao de yes está com o valor de finish
                        btnYes.Text = Resources.frmProcedureStep_Finish;
                        btnNo.Visible = false;
                    }
                    else
                        if (!string.IsNullOrEmpty(dr["NextStepYes"].ToString()) && !string.IsNullOrEmpty(dr["NextStepNo"].ToString()))
                        {
                            btnYes.Text = Resources.frmProcedureStep_Yes;
                            btnNo.Visible = true;
                        }
                        else
                        {
                            // Only Yes is shown here, as Continue; buttonYes_Click follows
                            // whichever target is set.
                            btnYes.Text = Resources.frmProcedureStep_Continue;
                            btnNo.Visible = false;
                        }

                    // Kept for the button handlers, which move to these steps.
                    currentNextStepYes = dr["NextStepYes"].ToString();
                    currentNextStepNo = dr["NextStepNo"].ToString();

                    //adiciona o steps na colecion
                    Step auxStep;
                    // Each rendered step is appended here, so stepList records the path taken;
                    // buttonPrevious_Click trims it.
                    auxStep.parent = Program.currentTroubleshootingStep;
                    auxStep.yesChild = currentNextStepYes;
                    auxStep.noChild = currentNextStepNo;
                    stepList.Add(auxStep);

                    // Offline, step commands are not run.
                    if (!Program.isOffLine)
                    {
                        // Only the first command row for the StepTurnOn event is run, and a DBNull
                        // ParameterValue is sent as 0.
                        DataSet ds = Program.TroubleShooting.GetTroubleshootingStepCommandByStepEventName(Program.currentTroubleshootingStep, IHostInterface.EventType.StepTurnOn);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            DataRow dr1 = ds.Tables[0].Rows[0];

                            double commandParameter = 0;
                            if (dr1["ParameterValue"] != System.DBNull.Value)
                                commandParameter = Convert.ToDouble(dr1["ParameterValue"]);

                            Program.TroubleShooting.RunCommand(dr1["CommandName"].ToString(), IHostInterface.EventType.StepTurnOn, IHostInterface.EventType.StepTurnOn, commandParameter);
                        }
                    }
                }
                else
                    throw new cDiagnostic.SideKickException("Step for selected procedure not found!");
            }
            catch (Exception)
            {
                // Rethrown unchanged; the constructor and the button handlers catch it and show
                // its message.
                throw;
            }
        }

        /// <summary>
        /// Shows the picture box image in a modal frmImagesZoom and disposes the dialog once it
        /// closes.
        /// </summary>
        private void pictureBoxDetailedImage_Click(object sender, EventArgs e)
        {
            frmImagesZoom frm = new frmImagesZoom();

            frm.bmp = pictureBoxDetailedImage.Image;

            frm.ShowDialog(this);
            frm.Dispose();
        }

        /// <summary>
        /// Same as pictureBoxDetailedImage_Click, for the small image.
        /// </summary>
        private void pictureBoxImage_Click(object sender, EventArgs e)
        {
            frmImagesZoom frm = new frmImagesZoom();

            frm.bmp = pictureBoxImage.Image;

            frm.ShowDialog(this);
            frm.Dispose();
        }

        #endregion Local Methods

        #region override
        /// <summary>
        /// Scales the form size by the working area relative to 1440 by 900. For example, a width
        /// of 650 on a 1920-pixel-wide working area becomes 650 × 1.333 = 866.67, truncated to 866.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            float widthRatio, heightRatio;

            Rectangle workingRectangle = Screen.GetWorkingArea(this);
            widthRatio = (float)((float)workingRectangle.Width / (float)1440);
            heightRatio = (float)((float)(Screen.GetWorkingArea(this).Height) / (float)900);
            this.Width = (int)((float)this.Width * (float)(widthRatio));
            this.Height = (int)((float)this.Height * (float)(heightRatio));

            // The form is brought to the front and focused before the base OnLoad raises the Load
            // event.
            this.BringToFront();
            this.Select();

            base.OnLoad(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region events raisers

        /// <summary>
        /// Clears the shared Program state so that other code no longer sees a procedure in
        /// progress.
        /// </summary>
        private void frmTroubleshootingProcedureStep_FormClosed(object sender, FormClosedEventArgs e)
        {
            Program.currentTroubleshootingProcedure = "";
            Program.currentTroubleshootingStep = "";             

            Program.isTroubleshooting = false;
        }
        /// <summary>
        /// Stops the running procedure when Program.TroubleShooting exists, then lets
        /// Program.Diagnostic decide; a false answer cancels the close. Errors are only shown and
        /// don't cancel, so after an error the form still closes.
        /// </summary>
        private void frmTroubleshootingProcedureStep_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (Program.TroubleShooting != null)
                {
                    Program.TroubleShooting.StopCurrentTroubleshootingProcedure();
                }

                if (Program.Diagnostic.OnClosingMdiChildForm() == false)
                {
                    e.Cancel = true;
                }
            }
            catch (HostInterfaceException err)
            {
                MessageBox.Show(err.Source + Environment.NewLine + err.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (cDiagnostic.SideKickException err)
            {
                MessageBox.Show(err.SideKickMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception err)
            {
                string errMsg = Program.Diagnostic.GetErrorMessage("", err);
                MessageBox.Show(errMsg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Runs the current step's turn-off command, then renders the No target. An empty target
        /// leaves the form as it is, and a target with no row in the procedure table shows a
        /// warning.
        /// </summary>
        private void buttonNo_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                if (!Program.isOffLine)
                {
                    DataSet ds = Program.TroubleShooting.GetTroubleshootingStepCommandByStepEventName(Program.currentTroubleshootingStep, IHostInterface.EventType.StepTurnOff);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        double commandParameter = 0;
                        DataRow dr = ds.Tables[0].Rows[0];
                        if (dr["ParameterValue"] != System.DBNull.Value)
                            commandParameter = Convert.ToDouble(dr["ParameterValue"]);

                        Program.TroubleShooting.RunCommand(dr["CommandName"].ToString(), IHostInterface.EventType.StepTurnOff, IHostInterface.EventType.StepTurnOff, commandParameter);
                    }
                }

                // Set before the lookup, because SetTroubleshootingProcedure names the image files
                // after the current step.
                Program.currentTroubleshootingStep = currentNextStepNo;

                if (Program.currentTroubleshootingStep != "")
                {
                    // The lookup is keyed by service data name, procedure and step, so only steps
                    // of this service data and procedure match.
                    dsTroubleshootingProcedureStep.TroubleshootingProcedureStepRow dr = Program.dtTroubleshootingProcedureStep.FindByServiceDataNameProcedureNameStepName(Program.serviceDataName, Program.currentTroubleshootingProcedure, Program.currentTroubleshootingStep);

                    if (dr != null)
                    {
                        SetTroubleshootingProcedure(dr);

                    }
                    else
                    {
                        MessageBox.Show(Resources.frmTroubleShootingProcedureStep_NextStepNotFound, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Works like buttonNo_Click, but follows the Yes target and falls back to the No target;
        /// for example, Yes empty and No 'S4' goes to S4. With no target at all it closes the form,
        /// which is how Finish ends the procedure.
        /// </summary>
        private void buttonYes_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                if (!Program.isOffLine)
                {
                    DataSet ds = Program.TroubleShooting.GetTroubleshootingStepCommandByStepEventName(Program.currentTroubleshootingStep, IHostInterface.EventType.StepTurnOff);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        double commandParameter = 0;
                        DataRow dr = ds.Tables[0].Rows[0];
                        if (dr["ParameterValue"] != System.DBNull.Value)
                            commandParameter = Convert.ToDouble(dr["ParameterValue"]);

                        Program.TroubleShooting.RunCommand(dr["CommandName"].ToString(), IHostInterface.EventType.StepTurnOff, IHostInterface.EventType.StepTurnOff, commandParameter);
                    }
                }
                

                // With only a No target, Continue follows it; with neither target this is the
                // Finish step, which closes the form below.
                Program.currentTroubleshootingStep = currentNextStepYes != "" ? currentNextStepYes : currentNextStepNo;

                if (Program.currentTroubleshootingStep != "")
                {
                    dsTroubleshootingProcedureStep.TroubleshootingProcedureStepRow dr = Program.dtTroubleshootingProcedureStep.FindByServiceDataNameProcedureNameStepName(Program.serviceDataName, Program.currentTroubleshootingProcedure, Program.currentTroubleshootingStep);

                    if (dr != null)
                    {
                        SetTroubleshootingProcedure(dr);
                    }
                    else
                    {
                        MessageBox.Show(Resources.frmTroubleShootingProcedureStep_NextStepNotFound, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    this.Close();
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Stops the procedure and closes the form; FormClosing then runs its own stop call and the
        /// Program.Diagnostic check.
        /// </summary>
        private void buttonAbort_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            if (Program.TroubleShooting != null)
            {
                Program.TroubleShooting.StopCurrentTroubleshootingProcedure();
            }

            this.Close();
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Runs the current step's turn-off command, then re-renders the step before it from
        /// stepList. With one entry or fewer, which is the first step, it closes the form.
        /// </summary>
        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                if (!Program.isOffLine)
                {
                    DataSet ds = Program.TroubleShooting.GetTroubleshootingStepCommandByStepEventName(Program.currentTroubleshootingStep, IHostInterface.EventType.StepTurnOff);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        double commandParameter = 0;
                        DataRow dr = ds.Tables[0].Rows[0];
                        if (dr["ParameterValue"] != System.DBNull.Value)
                            commandParameter = Convert.ToDouble(dr["ParameterValue"]);

                        Program.TroubleShooting.RunCommand(dr["CommandName"].ToString(), IHostInterface.EventType.StepTurnOff, IHostInterface.EventType.StepTurnOff, commandParameter);
                    }
                }

                //vai recuperar o dado anterior na lista
                if (stepList.Count > 1)
                {
                    // Example: with stepList [A, B, C] and C on screen, parentInfo is B. C and B
                    // are removed, leaving [A], and rendering B appends it again to give [A, B].
                    string parentInfo = ((TroubleshootingProcedureStepForm.Step)stepList[stepList.Count - 2]).parent;

                    int idx = stepList.Count;
                    stepList.RemoveAt(idx - 1);
                    stepList.RemoveAt(idx - 2);


                    Program.currentTroubleshootingStep = parentInfo;

                    dsTroubleshootingProcedureStep.TroubleshootingProcedureStepRow dr = Program.dtTroubleshootingProcedureStep.FindByServiceDataNameProcedureNameStepName(Program.serviceDataName, Program.currentTroubleshootingProcedure, parentInfo);

                    if (dr != null)
                    {
                        SetTroubleshootingProcedure(dr);
                    }
                }
                else
                {
                    this.Close();
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        #endregion events raisers

        /// <summary>
        /// Method used to create the root directory the Troubleshooting images and the relative html settings.
        /// 
        /// </summary>
        private void SetupImagesDirectory()
        {
            imagesPath = Application.StartupPath + @"\Images\TroubleshootingSteps\StepImages";

            if (!Directory.Exists(imagesPath))
            {
              Directory.CreateDirectory(imagesPath);
            }
            
            // Image.htm is used by Diagnostic Steps to display larger step image!
            string filePath = Application.StartupPath + @"\Images\TroubleshootingSteps\Image.htm";

            // The file is written only when missing, so an existing Image.htm is kept as it is
            // even if the text below changes.
            if (!File.Exists(filePath))
            {
                // The script reads the query string: GetAttributeValue splits it at & and =,
                // compares names ignoring case and spaces, and returns the value, or undefined
                // when the name is absent. For ?BackButtonLabel=Back&ImageUrl=S1_smallImage.jpg
                // the image src becomes StepImages\S1_smallImage.jpg and the back link reads Back.
                string textToAdd = @"
<!DOCTYPE HTML PUBLIC ""-//W3C//DTD HTML 4.0 Transitional//EN"">
<html>
<head>
   <title></title>
<script language=""javascript"" type=""text/jscript"">
    function OnLoad()
    {
        document.getElementById(""bigImage"").src = ""StepImages\\"" + GetQueryStringValue(""ImageUrl"");
        document.getElementById(""hypBack"").innerText = GetQueryStringValue(""BackButtonLabel"");
    }
function GetQueryStringValue(varName) {
        return GetAttributeValue(window.location.search.substring(1), varName, '&', '=');
        }
        
        
		function GetAttributeValue(attribList, attribName, firstDelim, secondDelim) {
         var attribNameLowerCase = attribName.toLowerCase();
         if (attribList) {
          var attribArr = attribList.split(firstDelim);
          for (var i = 0, loopCnt = attribArr.length; i < loopCnt; i++) {
           var nameValueArr = attribArr[i].split(secondDelim);
           for (var j = 0, loopCnt2 = nameValueArr.length; j < loopCnt2; j++) {
            if (nameValueArr[0].toLowerCase().replace(/\s/g, '') ==
                    attribNameLowerCase && loopCnt2 > 1) {
             return nameValueArr[1];
            }
           }
          }
         }
        } 
    </script>
</head>
<body onload=""OnLoad();"">
    <table>
        <tr>
            <td>
                <a href=""TroubleshootingStep.htm"" id=""hypBack"" style=""font-weight: bold; font-size: 16px; color:Navy; font-style: normal; font-family: Arial; background-color: white""></a></td>
        </tr>
        <tr>
            <td>
                <img id=""bigImage"" src="""" alt="""" /></td>
        </tr>
    </table>
</body>
</html>
";
                StreamWriter sw = File.CreateText(filePath);
                sw.Write(textToAdd);
                sw.Close();
            }
        }
        /// <summary>
        /// While the pointer is over the picture box, the image is stretched to fill it; on leave
        /// it is centered again at its own size.
        /// </summary>
        private void pb_img_MouseEnter(object sender, EventArgs e)
        {
            ((PictureBox)sender).SizeMode = PictureBoxSizeMode.StretchImage;
        }
        private void pb_img_MouseLeave(object sender, EventArgs e)
        {
            ((PictureBox)sender).SizeMode = PictureBoxSizeMode.CenterImage;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the layout: a four-row table holding the 31-pixel header label, a 9-pixel spacer,
        /// the browser filling the remaining space and a 78-pixel button bar. In the button bar,
        /// Abort, Previous, No and Yes sit in fixed columns between percentage columns. It also
        /// wires the button clicks and the FormClosing and FormClosed handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TroubleshootingProcedureStepForm));
            this.troubleshootingStepBindingSource = new BindingSource(this.components);
            this.dsTroubleshootingStep = new Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsTroubleshootingStep();
            this.troubleshootingStepTableAdapter = new TroubleshootingStepTableAdapter();
            this.webBrowserInstructions = new WebBrowser();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.lblTroubleshootingStep = new Label();
            this.btnYes = new Button();
            this.btnNo = new Button();
            this.btnPrevious = new Button();
            this.btnAbort = new Button();
            ((ISupportInitialize)(this.troubleshootingStepBindingSource)).BeginInit();
            ((ISupportInitialize)(this.dsTroubleshootingStep)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // troubleshootingStepBindingSource
            // 
            this.troubleshootingStepBindingSource.DataMember = "TroubleshootingStep";
            this.troubleshootingStepBindingSource.DataSource = this.dsTroubleshootingStep;
            // 
            // dsTroubleshootingStep
            // 
            this.dsTroubleshootingStep.DataSetName = "dsTroubleshootingStep";
            this.dsTroubleshootingStep.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
            // 
            // troubleshootingStepTableAdapter
            // 
            this.troubleshootingStepTableAdapter.ClearBeforeFill = true;
            // 
            // webBrowserInstructions
            // 
            this.webBrowserInstructions.Dock = DockStyle.Fill;
            this.webBrowserInstructions.Location = new Point(3, 43);
            this.webBrowserInstructions.MinimumSize = new Size(20, 20);
            this.webBrowserInstructions.Name = "webBrowserInstructions";
            this.webBrowserInstructions.Size = new Size(623, 483);
            this.webBrowserInstructions.TabIndex = 4;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.webBrowserInstructions, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblTroubleshootingStep, 0, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 9F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 78F));
            this.tableLayoutPanel1.Size = new Size(629, 607);
            this.tableLayoutPanel1.TabIndex = 10;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.BackColor = Color.White;
            this.tableLayoutPanel2.ColumnCount = 7;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33332F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33334F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 75F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33334F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Controls.Add(this.btnYes, 5, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnNo, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnPrevious, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnAbort, 1, 0);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(3, 532);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new Size(623, 72);
            this.tableLayoutPanel2.TabIndex = 10;
            // 
            // lblTroubleshootingStep
            // 
            this.lblTroubleshootingStep.AutoSize = true;
            this.lblTroubleshootingStep.Dock = DockStyle.Bottom;
            this.lblTroubleshootingStep.Font = new Font("Segoe UI Semilight", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblTroubleshootingStep.ForeColor = Color.DarkOrange;
            this.lblTroubleshootingStep.Location = new Point(3, 6);
            this.lblTroubleshootingStep.Name = "lblTroubleshootingStep";
            this.lblTroubleshootingStep.Size = new Size(623, 25);
            this.lblTroubleshootingStep.TabIndex = 11;
            // 
            // btnYes
            // 
            this.btnYes.BackColor = Color.FromArgb(121, 183, 125);
            this.btnYes.FlatStyle = FlatStyle.Flat;
            this.btnYes.ForeColor = Color.White;
            this.btnYes.ImageAlign = ContentAlignment.TopCenter;
            this.btnYes.Location = new Point(437, 3);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new Size(69, 65);
            this.btnYes.TabIndex = 5;
            this.btnYes.TextAlign = ContentAlignment.BottomCenter;
            this.btnYes.UseVisualStyleBackColor = false;
            this.btnYes.Click += new EventHandler(this.buttonYes_Click);
            // 
            // btnNo
            // 
            this.btnNo.BackColor = Color.FromArgb(183, 39, 73);
            this.btnNo.FlatStyle = FlatStyle.Flat;
            this.btnNo.ForeColor = Color.White;
            this.btnNo.ImageAlign = ContentAlignment.TopCenter;
            this.btnNo.Location = new Point(367, 3);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new Size(64, 65);
            this.btnNo.TabIndex = 6;
            this.btnNo.TextAlign = ContentAlignment.BottomCenter;
            this.btnNo.UseVisualStyleBackColor = false;
            this.btnNo.Click += new EventHandler(this.buttonNo_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.BackColor = Color.FromArgb(140, 140, 140);
            this.btnPrevious.FlatStyle = FlatStyle.Flat;
            this.btnPrevious.ForeColor = Color.White;
            this.btnPrevious.ImageAlign = ContentAlignment.TopCenter;
            this.btnPrevious.Location = new Point(185, 3);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new Size(64, 65);
            this.btnPrevious.TabIndex = 7;
            this.btnPrevious.TextAlign = ContentAlignment.BottomCenter;
            this.btnPrevious.UseVisualStyleBackColor = false;
            this.btnPrevious.Click += new EventHandler(this.buttonPrevious_Click);
            // 
            // btnAbort
            // 
            this.btnAbort.BackColor = Color.FromArgb(232, 120, 41);
            this.btnAbort.FlatStyle = FlatStyle.Flat;
            this.btnAbort.ForeColor = Color.White;
            this.btnAbort.ImageAlign = ContentAlignment.TopCenter;
            this.btnAbort.Location = new Point(115, 3);
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.Size = new Size(64, 65);
            this.btnAbort.TabIndex = 8;
            this.btnAbort.TextAlign = ContentAlignment.BottomCenter;
            this.btnAbort.UseVisualStyleBackColor = false;
            this.btnAbort.Click += new EventHandler(this.buttonAbort_Click);
            // 
            // TroubleshootingProcedureStepForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(629, 607);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = Color.Navy;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(400, 400);
            this.Name = "TroubleshootingProcedureStepForm";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "frmTroubleshootingProcedureStep";
            this.FormClosing += new FormClosingEventHandler(this.frmTroubleshootingProcedureStep_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.frmTroubleshootingProcedureStep_FormClosed);
            ((ISupportInitialize)(this.troubleshootingStepBindingSource)).EndInit();
            ((ISupportInitialize)(this.dsTroubleshootingStep)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
