/*
 * Shows one monitored variable as a live graph inside panelGraph, with a chosen time window, and
 * lets the user print it or save it as an image. On load the form scales itself to the screen,
 * creates the print document, binds the time list and then the filtered variable list, and only
 * then creates the GraphMonitor. Changes in either binding source update SelectedPMR and
 * SelectedTime and push new axis limits to the graph, with lockGraph held true during the update.
 * Printing and exporting switch the graph to a print or export style and always switch it back
 * with SetDisplayStyle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Equin.ApplicationFramework;
using NPlot.Windows;
using NPlot;
using System.ServiceProcess;
using System.Management;

using Sytavio.RENBETIX.Sidekick.SidekickPC;
using System.Drawing.Imaging;
using System.Windows.Forms.Layout;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public partial class GraphForm : Form, IDiagnostic, IGraph
    {
        #region Fields
        /// <summary>
        /// Created in frmGraph_Load; its PrintPage handler draws the graph, so buttonPrint_Click
        /// depends on Load having run.
        /// </summary>
        private System.Drawing.Printing.PrintDocument printDocument;
        /// <summary>
        /// Filtered view over Program.VariablesToMonitored; its rows are ObjectView wrappers, which
        /// is why the current item is unwrapped with .Object before use.
        /// </summary>
        private AggregateBindingListView<MonitoredVariable> itemsView;
        #endregion Fields


        #region Ctor(s)

        public GraphForm()
        {
            // Must come first: InitializeLabels writes to labels that InitializeComponent creates.
            this.InitializeComponent();
            this.InitializeLabels();
        }

        private void InitializeLabels()
        {
            this.labelGraphTime.Text = global::SidekickPC.Localization.Resources.frmGraph_GraphTimeLabel;
            this.groupBoxBoardGraph.Text = global::SidekickPC.Localization.Resources.frmGraph_GraphGroupBox;
            this.labelCurrentValue.Text = global::SidekickPC.Localization.Resources.frmGraph_LabelCurrentValue;
            this.labelVariable.Text = global::SidekickPC.Localization.Resources.frmGraph_LabelVariable;
            this.labelVariableDescription.Text = global::SidekickPC.Localization.Resources.frmGraph_LabelVariableDescription;
        }
        #endregion Ctor(s)


        #region Load/Unload Functions

        /// <summary>
        /// The form is sized for a 1440x900 working area and scaled in proportion; e.g. on
        /// 1920x1080 the factors are 1.333 and 1.2, so 629x607 becomes 838x728.
        /// </summary>
        private void frmGraph_Load(object sender, EventArgs e)
        {
            float resizeFactorW, resizeFactorH;
            Rectangle workingArea = Screen.GetWorkingArea(this);
            resizeFactorW = workingArea.Width / 1440.0f;
            resizeFactorH = Screen.GetWorkingArea(this).Height / 900.0f;
            Width = (int)(Width * resizeFactorW);
            Height = (int)(Height * resizeFactorH);
            
            this.SuspendLayout();

            this.Text = global::SidekickPC.Localization.Resources.frmGraph_Text;

            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.printDocument.PrintPage += this.printDocument_PrintPage;

            // Times are bound before variables because the variable handler also reads
            // graphTimeBindingSource.Current and SelectedTime.Value.
            this.BindTimes();
            this.BindGraphicableVariables();

            // Graph is created last, so binding events raised while binding find Graph null and
            // skip their axis updates.
            this.ActivateGraphMonitoring();

            this.ResumeLayout();

        }

        /// <summary>
        /// Null until ActivateGraphMonitoring runs; both binding handlers check for null before
        /// using it.
        /// </summary>
        private GraphMonitor Graph { get; set; }

        private void ActivateGraphMonitoring()
        {
            this.Graph = new GraphMonitor();
            this.Graph.Setup(this, this.panelGraph);
        }

        
        private void printDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // The plot fills the printer margin bounds, and the output is always a single page.
            this.Graph.DrawPlot(e.Graphics, e.MarginBounds);
            e.HasMorePages = false;
        }

        /// <summary>
        /// Name is the window in minutes and Value the same window in seconds, e.g. "15" gives 15 *
        /// 60.0 = 900 seconds.
        /// </summary>
        private void BindTimes()
        {
            List<GraphTime> times = new List<GraphTime>()
            {
                new GraphTime() { Name=  @"1", Value = 60.0 },
                new GraphTime() { Name = @"5", Value = 300.0 },
                new GraphTime() { Name = @"15", Value = 15 * 60.0 },
                new GraphTime() { Name = @"30", Value = 30 * 60.0 },
                new GraphTime() { Name = @"60", Value = 60 * 60.0 },
                new GraphTime() { Name = @"120", Value = 120 * 60.0 },
                new GraphTime() { Name = @"300", Value = 300 * 60.0 }
            };

            this.graphTimeBindingSource.DataSource = times;
            // Mono's drop-down list selects nothing for a list bound after its DataSource was set.
            this.comboBoxTime.SelectedIndex = this.graphTimeBindingSource.Position;
            // Set directly as well, in case the handler did not run for the first item.
            this.SelectedTime = this.graphTimeBindingSource.Current as GraphTime;
        }

        public MonitoredVariable SelectedPMR { get; set; }
        public GraphTime SelectedTime { get; set; }
        public string SelectedValue { get; set; }

        /// <summary>
        /// Keeps only variables whose ShowMode is Graph and whose RefType is neither a group nor a
        /// generic reference.
        /// </summary>
        public void BindGraphicableVariables()
        {
            this.itemsView = new AggregateBindingListView<MonitoredVariable>();
            this.itemsView.SourceLists.Add(Program.VariablesToMonitored);

            this.itemsView.ApplyFilter(
                    delegate(MonitoredVariable var)
                    {
                        
                        return ((var.ShowMode == IHostInterface.ShowMode.Graph) &&
                                 (var.ShowMode != IHostInterface.ShowMode.ModuleOnly) &&
                                 (var.RefType != IHostInterface.ReferenceType.GroupReference) &&
                                 (var.RefType != IHostInterface.ReferenceType.GenericReference));
                    }
            );

            this.graphVariableBindingSource.DataSource = this.itemsView;
            // When the filter leaves no rows, Current is null and SelectedPMR becomes null, which
            // disables export.
            ObjectView<MonitoredVariable> currentView = this.graphVariableBindingSource.Current as ObjectView<MonitoredVariable>;
            SelectedPMR = currentView != null ? currentView.Object : null;
        }

        #endregion Load/Unload Functions

        #region private Functions
        
     
        /// <summary>
        /// Closing is cancelled only when Program.Diagnostic.OnClosingMdiChildForm returns false;
        /// if it throws, the error is shown and the form still closes, because e.Cancel stays
        /// unset.
        /// </summary>
        private void frmGraph_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (!Program.Diagnostic.OnClosingMdiChildForm())
                {
                    e.Cancel = true;
                }
            }
            catch (HostInterfaceException he)
            {
                MessageBox.Show(he.Source + Environment.NewLine + he.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (cDiagnostic.SideKickException se)
            {
                MessageBox.Show(se.SideKickMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                string message = Program.Diagnostic.GetErrorMessage("", ex);
                MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonPrint_Click(object sender, EventArgs e)
        {
            PrintDialog printDialog = new PrintDialog();
            // Landscape is set on every click, before the dialog copies the page settings.
            this.printDocument.DefaultPageSettings.Landscape = true;
            printDialog.Document = this.printDocument;
           
            if (printDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    Graph.SetPrintStyle(this.SelectedPMR.UniqueName);
                    this.printDocument.Print();
                }
                catch (Exception ex)
                {
                    var message = Program.Diagnostic.GetErrorMessage("", ex);
                    MessageBox.Show(message, Application.ProductName, global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            // Runs whether the dialog was accepted or cancelled, so the graph always returns to
            // the screen style.
            Graph.SetDisplayStyle();
        }

        private void frmGraph_Activated(object sender, EventArgs e)
        {
            // Items[0] is toolStripStatusLabel1, the only item the designer adds to the strip.
            statusStripGraph.Items[0].Text = global::SidekickPC.Localization.Resources.StatusBar_Graph;
        }

        /// <summary>
        /// Does nothing while no variable is selected; the default file name is the display name
        /// followed by "Graph".
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            if (this.SelectedPMR != null)
            {
                string fileName = SelectedPMR.DisplayName + "Graph";

                saveGraphFile.FileName = fileName;
                saveGraphFile.InitialDirectory = Application.StartupPath;

                saveGraphFile.Filter = "BMP (*.bmp)|*.bmp|" +"GIF (*.gif)|*.gif|" +"JPEG (*.jpg)|*.jpg|" +"PNG (*.png)|*.png|" +"TIFF (*.tiff)|*.tiff";

                // The dialog is owned by the last open MainForm; if there is none, LastOrDefault
                // gives null and the dialog opens without an owner.
                var mainForm = Application.OpenForms.OfType<MainForm>().LastOrDefault();

                if (saveGraphFile.ShowDialog(mainForm) == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        // The export style is applied before rendering, so the bitmap carries the
                        // variable's display name. SetDisplayStyle below switches back to the screen style.
                        Graph.SetExportStyle(SelectedPMR.DisplayName);

                        Bitmap bmp = Graph.DrawToBitmap(PixelFormat.Format24bppRgb);

                        // The ImageFormat passed to Save follows the filter chosen in the dialog.
                        ImageFormat[] formats = { ImageFormat.Bmp, ImageFormat.Gif, ImageFormat.Jpeg, ImageFormat.Png, ImageFormat.Tiff };
                        // FilterIndex is 1-based and the array is 0-based, so choosing the third
                        // filter, JPEG, gives index 3 - 1 = 2, which is ImageFormat.Jpeg.
                        bmp.Save(saveGraphFile.FileName, formats[saveGraphFile.FilterIndex - 1]);
                        bmp.Dispose();
                    }
                    catch (Exception ex)
                    {
                        var message = Program.Diagnostic.GetErrorMessage("", ex);
                        MessageBox.Show(message, Application.ProductName, global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
                // Restores the screen style even when the save dialog was cancelled.
                Graph.SetDisplayStyle();
            }
        }

        /// <summary>
        /// Refreshes both selections and sets both axes; when Current is null, SelectedPMR keeps
        /// its previous value.
        /// </summary>
        private void graphVariableBindingSource_CurrentItemChanged(object sender, EventArgs e)
        {
            if (this.graphVariableBindingSource.Current != null)
            {
                this.SelectedPMR = (this.graphVariableBindingSource.Current as ObjectView<MonitoredVariable>).Object;
            }

            if (this.graphTimeBindingSource.Current != null)
            {
                this.SelectedTime = this.graphTimeBindingSource.Current as GraphTime;
            }

            if (Graph != null)
            {
                // lockGraph is held true while the limits change and cleared afterwards, so the
                // two Set calls run as one update.
                Graph.lockGraph = true;
                Graph.SetYLimits(SelectedPMR.UniqueName, SelectedPMR.MinGraphLimit, SelectedPMR.MaxGraphLimit, SelectedPMR.Units);
                Graph.SetXLimits(SelectedTime.Value);
                Graph.lockGraph = false;
            }
        }

        /// <summary>
        /// Only the time window changed, so only the X axis is reset; the Y limits keep the current
        /// variable's values.
        /// </summary>
        private void graphTimeBindingSource_CurrentItemChanged(object sender, EventArgs e)
        {
            this.SelectedTime = this.graphTimeBindingSource.Current as GraphTime;
            if (Graph != null)
            {
                Graph.lockGraph = true;
                Graph.SetXLimits(SelectedTime.Value);
                Graph.lockGraph = false;
            }
        }
        private void pb_img_MouseEnter(object sender, EventArgs e)
        {
            // Stretches the image while the pointer is over the box; pb_img_MouseLeave centers it
            // again.
            PictureBox pb = (PictureBox)sender;
            pb.SizeMode = PictureBoxSizeMode.StretchImage;
        }

        private void pb_img_MouseLeave(object sender, EventArgs e)
        {
            PictureBox pb = (PictureBox)sender;
            pb.SizeMode = PictureBoxSizeMode.CenterImage;
        }

        private void comboBoxVariable_SelectedIndexChanged(object sender, EventArgs e)
        {
           
        
        }

        private static Predicate<MonitoredVariable> hs;
        #endregion private Functions

        /// <summary>
        /// The Print and Export labels act as buttons; hovering turns them orange, the same
        /// 255,128,0 colour as the group box title.
        /// </summary>
        private void ButtonMouseHover(object sender, EventArgs e)
        {
            Color myRgbColor = Color.FromArgb(0xff, 0x80, 0x0);//rgba(255,128,0,255)
            if (sender == this.lblExportToFile)
            {
                this.lblExportToFile.ForeColor = myRgbColor;
            }
            else if (sender == this.lblPrint)
            {
                this.lblPrint.ForeColor = myRgbColor;
            }
        }

        private void ButtonMouseLeave(object sender, EventArgs e)
        {
            // ControlText is the colour the designer gives both labels, so leaving restores their
            // initial look.
            Color myRgbColor = SystemColors.ControlText;
            if (sender == this.lblExportToFile)
            {
                this.lblExportToFile.ForeColor = myRgbColor;
            }
            else if (sender == this.lblPrint)
            {
                this.lblPrint.ForeColor = myRgbColor;
            }
        }
    }
}
