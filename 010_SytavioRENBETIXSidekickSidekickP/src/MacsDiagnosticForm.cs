/*
 * A modal WinForms dialog that runs board detection through an IMacsDiagnosticViewModel on a
 * BackgroundWorker and shows the results in a tree with three roots. The constructor binds the
 * board checklist to Boards.Info minus a few excluded IDs. Visualize then calls Setup to wire
 * handlers and create a fresh worker, hooks the log list to ListViewStreamWriter, and calls Start.
 * Start hands the checked board IDs to the view model and launches the worker. The view model
 * reports progress through NotifyCompletion, which marshals progress bar, title and tree updates
 * to the UI thread. When a run completes, the form either launches the next operation the view
 * model reports or reveals the Next button.
 */
namespace Sytavio.RENBETIX.Sidekick.SidekickPC {
    using Sytavio.RENBETIX.Sidekick.Common;
    using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;
    using Sytavio.Sidekick.Diagnostics.Utilities;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation;
    using Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl;
    using global::SidekickPC.Localization;

    public class MacsDiagnosticForm : Form {
        /// <summary>
        /// Signature of UpdateControl, so that UpdateTreeView can pass it to Control.Invoke with
        /// the report as its single argument.
        /// </summary>
        public delegate void UpdateTreeViewCallback(BoardReport report);

        private IContainer components;
        /// <summary>
        /// InitializeComponent creates one worker and Setup replaces it with a new instance. Only
        /// the Setup instance has the RunWorkerCompleted handler, so any handler wiring must target
        /// that one.
        /// </summary>
        public BackgroundWorker DetectionWorker;
        private TableLayoutPanel tableLayoutPanel1;
        private TreeView treeViewBoards;
        private Button buttonNext;
        private ImageList imageListDetection;
        private ImageList imageListCancelButt;
        private LogListView macsMessagesListView;
        private Label lblDescription;
        private GroupBox gBBoardId;
        private CheckedListBox checkedListBoardId;
        private CheckBox checkBoxAll;
        private Button buttonCancel;
        private SplitContainer splitContainer1;
        private NewProgressBar progressBar;

        private ToolTip toolTip;
        /// <summary>
        /// Index of the checklist item whose tooltip is showing. It is -1 when the last lookup
        /// found no item under the pointer.
        /// </summary>
        private int ttIndex;

        /// <summary>
        /// This is a deferred query over the live CheckedItems collection, so each Contains call
        /// re-reads the current check marks.
        /// </summary>
        private IEnumerable<BoardId> BoardsToExamine;



        #region Dispose code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Builds a 5-column by 4-row table: title, then progress bar with Cancel/Next, then Select
        /// ALL, then the board list beside a split of tree and log view. The three root nodes are
        /// later addressed by position 0, 1 and 2. Images 0 to 4 in imageListDetection are the
        /// indices used by GetImageIndex and the node updaters.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("List of Boards", 4, 4);
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("List of ANC", 4, 4);
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("SW IDs", 4, 4);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MacsDiagnosticForm));
            this.DetectionWorker = new System.ComponentModel.BackgroundWorker();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.gBBoardId = new System.Windows.Forms.GroupBox();
            this.checkedListBoardId = new System.Windows.Forms.CheckedListBox();
            this.checkBoxAll = new System.Windows.Forms.CheckBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeViewBoards = new System.Windows.Forms.TreeView();
            this.imageListDetection = new System.Windows.Forms.ImageList(this.components);
            this.macsMessagesListView = new Sytavio.RENBETIX.Sidekick.SidekickPC.LogListView();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.progressBar = new Sytavio.RENBETIX.Sidekick.SidekickPC.CustomControl.NewProgressBar();
            this.imageListCancelButt = new System.Windows.Forms.ImageList(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.gBBoardId.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // DetectionWorker
            // 
            this.DetectionWorker.WorkerReportsProgress = true;
            this.DetectionWorker.WorkerSupportsCancellation = true;
            this.DetectionWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.DetectionWorker_DoWork);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 111F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 86F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tableLayoutPanel1.Controls.Add(this.gBBoardId, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxAll, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblDescription, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.splitContainer1, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.buttonNext, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.buttonCancel, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.progressBar, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(913, 519);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // gBBoardId
            // 
            this.gBBoardId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.gBBoardId.Controls.Add(this.checkedListBoardId);
            this.gBBoardId.Font = new System.Drawing.Font("Segoe UI Semilight", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gBBoardId.Location = new System.Drawing.Point(3, 115);
            this.gBBoardId.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.gBBoardId.Name = "gBBoardId";
            this.gBBoardId.Size = new System.Drawing.Size(105, 401);
            this.gBBoardId.TabIndex = 14;
            this.gBBoardId.TabStop = false;
            this.gBBoardId.Text = "BoardID";
            // 
            // checkedListBoardId
            // 
            this.checkedListBoardId.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.checkedListBoardId.CheckOnClick = true;
            this.checkedListBoardId.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkedListBoardId.FormattingEnabled = true;
            this.checkedListBoardId.Location = new System.Drawing.Point(3, 21);
            this.checkedListBoardId.Name = "checkedListBoardId";
            this.checkedListBoardId.Size = new System.Drawing.Size(99, 377);
            this.checkedListBoardId.TabIndex = 0;
            // 
            // checkBoxAll
            // 
            this.checkBoxAll.AutoSize = true;
            this.checkBoxAll.Checked = true;
            this.checkBoxAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tableLayoutPanel1.SetColumnSpan(this.checkBoxAll, 2);
            this.checkBoxAll.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxAll.Location = new System.Drawing.Point(3, 88);
            this.checkBoxAll.Name = "checkBoxAll";
            this.checkBoxAll.Size = new System.Drawing.Size(96, 24);
            this.checkBoxAll.TabIndex = 15;
            this.checkBoxAll.Text = "Select ALL";
            this.checkBoxAll.UseVisualStyleBackColor = true;
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblDescription.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblDescription, 2);
            this.lblDescription.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblDescription.Location = new System.Drawing.Point(3, 10);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(63, 25);
            this.lblDescription.TabIndex = 13;
            this.lblDescription.Text = "label1";
            // 
            // splitContainer1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.splitContainer1, 4);
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(114, 125);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeViewBoards);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.macsMessagesListView);
            this.splitContainer1.Size = new System.Drawing.Size(796, 391);
            this.splitContainer1.SplitterDistance = 507;
            this.splitContainer1.TabIndex = 27;
            // 
            // treeViewBoards
            // 
            this.treeViewBoards.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewBoards.Font = new System.Drawing.Font("Segoe UI Semilight", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeViewBoards.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.treeViewBoards.HideSelection = false;
            this.treeViewBoards.ImageIndex = 0;
            this.treeViewBoards.ImageList = this.imageListDetection;
            this.treeViewBoards.Location = new System.Drawing.Point(0, 0);
            this.treeViewBoards.Name = "treeViewBoards";
            treeNode1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            treeNode1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            treeNode1.ImageIndex = 4;
            treeNode1.Name = "BoardList_Root";
            treeNode1.NodeFont = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            treeNode1.SelectedImageIndex = 4;
            treeNode1.Text = "List of Boards";
            treeNode2.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            treeNode2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            treeNode2.ImageIndex = 4;
            treeNode2.Name = "ANC_List_Root";
            treeNode2.NodeFont = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            treeNode2.SelectedImageIndex = 4;
            treeNode2.Text = "List of ANC";
            treeNode3.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            treeNode3.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            treeNode3.ImageIndex = 4;
            treeNode3.Name = "SWID_List_Root";
            treeNode3.NodeFont = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            treeNode3.SelectedImageIndex = 4;
            treeNode3.Text = "SW IDs";
            this.treeViewBoards.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3});
            this.treeViewBoards.SelectedImageIndex = 0;
            this.treeViewBoards.Size = new System.Drawing.Size(507, 391);
            this.treeViewBoards.TabIndex = 7;
            // 
            // imageListDetection
            // 
            this.imageListDetection.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListDetection.ImageStream")));
            this.imageListDetection.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListDetection.Images.SetKeyName(0, "cancel.png");
            this.imageListDetection.Images.SetKeyName(1, "camera_test.png");
            this.imageListDetection.Images.SetKeyName(2, "vintage-hourglass.png");
            this.imageListDetection.Images.SetKeyName(3, "metacontact_online.png");
            this.imageListDetection.Images.SetKeyName(4, "add.png");
            // 
            // macsMessagesListView
            // 
            this.macsMessagesListView.AllowColumnReorder = true;
            this.macsMessagesListView.AutoScroll = true;
            this.macsMessagesListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.macsMessagesListView.Font = new System.Drawing.Font("Segoe UI Semilight", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.macsMessagesListView.FullRowSelect = true;
            this.macsMessagesListView.HideSelection = false;
            this.macsMessagesListView.Location = new System.Drawing.Point(0, 0);
            this.macsMessagesListView.Name = "macsMessagesListView";
            this.macsMessagesListView.Size = new System.Drawing.Size(285, 391);
            this.macsMessagesListView.TabIndex = 10;
            this.macsMessagesListView.UseCompatibleStateImageBehavior = false;
            this.macsMessagesListView.View = System.Windows.Forms.View.Details;
            // 
            // buttonNext
            // 
            this.buttonNext.BackColor = System.Drawing.SystemColors.Control;
            this.buttonNext.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonNext.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonNext.Location = new System.Drawing.Point(746, 48);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(72, 28);
            this.buttonNext.TabIndex = 8;
            this.buttonNext.Text = ">>";
            this.buttonNext.UseVisualStyleBackColor = false;
            this.buttonNext.Visible = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonCancel.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.buttonCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.buttonCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Font = new System.Drawing.Font("Segoe UI Semilight", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new System.Drawing.Point(659, 48);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(82, 28);
            this.buttonCancel.TabIndex = 26;
            this.buttonCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonCancel.UseVisualStyleBackColor = false;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(196)))), ((int)(((byte)(12)))));
            this.tableLayoutPanel1.SetColumnSpan(this.progressBar, 3);
            this.progressBar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(196)))), ((int)(((byte)(12)))));
            this.progressBar.Location = new System.Drawing.Point(3, 48);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(651, 28);
            this.progressBar.TabIndex = 28;
            // 
            // imageListCancelButt
            // 
            this.imageListCancelButt.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListCancelButt.ImageStream")));
            this.imageListCancelButt.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListCancelButt.Images.SetKeyName(0, "stop.png");
            this.imageListCancelButt.Images.SetKeyName(1, "update-arrows.png");
            // 
            // MacsDiagnosticForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(913, 519);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(500, 500);
            this.Name = "MacsDiagnosticForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MacsDiagnosticForm_FormClosing);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.gBBoardId.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }



        /// <summary>
        /// Must be assigned before Visualize. Start, DoWork, FormClosing and the update methods all
        /// dereference it without a null check.
        /// </summary>
        public IMacsDiagnosticViewModel MacsDiagnosticViewModel { get; set; }

        /// <summary>
        /// Setup must run before Start because it creates the worker that Start launches and
        /// attaches the completion handler. The log subscription is made before Start so that
        /// messages from the first run reach the list. The dialog result comes from ShowDialog;
        /// buttonNext carries DialogResult.OK.
        /// </summary>
        public DialogResult Visualize() {
            Setup();

            ListViewStreamWriter.Instance.Update += new ListViewStreamWriter.UpdateHandler(this.macsMessagesListView.w_Update);

            Start();
            return ShowDialog();
        }

        /// <summary>
        /// Resets the tree and attaches the button, checkbox and tooltip handlers. The Cancel
        /// button aborts or restarts the run, and the Next button ends the dialog.
        /// </summary>
        private void Setup() {
            ResetUI();
            EventHandler cancel = (sender, args) => { DetectionLaunchAbort(); };
            this.buttonCancel.Click -= cancel;
            this.buttonCancel.Click += cancel;

            EventHandler next = (sender, args) => { DetectionEnd(); };
            this.buttonNext.Click -= next;
            this.buttonNext.Click += next;

            EventHandler selectAll_CheckedChanged = (sender, args) => { this.SelectAllBoardId(); };
            this.checkBoxAll.CheckedChanged -= selectAll_CheckedChanged;
            this.checkBoxAll.CheckedChanged += selectAll_CheckedChanged;

            EventHandler boardIdItemCheck_MouseHover = (sender, args) => { this.ShowToolTip(); };
            this.checkedListBoardId.MouseHover -= boardIdItemCheck_MouseHover;
            this.checkedListBoardId.MouseHover += boardIdItemCheck_MouseHover;

            MouseEventHandler boardIdItemCheck_MouseMove = (sender, e) => {
                //se scorre la tendina il tooltip risulterebbe sempre disallineato rispetto l'elemento al passaggio del mouse
                //quindi tolgo quello precedente e ne visualizzo subito uno aggiornato.
                if (ttIndex != checkedListBoardId.IndexFromPoint(e.Location)) {
                    this.ShowToolTip();
                }
            };
            this.checkedListBoardId.MouseMove -= boardIdItemCheck_MouseMove;
            this.checkedListBoardId.MouseMove += boardIdItemCheck_MouseMove;


            // A new context menu is built on every Setup call, with a single Copy entry that acts
            // on the selected node.
            treeViewBoards.ContextMenu = new ContextMenu();

            MenuItem miCopy = new MenuItem("Copy");
            treeViewBoards.ContextMenu.MenuItems.Add(miCopy);
            miCopy.Click += (sender, args) => { CopyResult(); };

            //recupero le stringhe della risorse calde
            treeViewBoards.Nodes[0].Text = Resources.ListOfBoards;
            // Only the first two roots are relocalized; the third root keeps its designer text.
            treeViewBoards.Nodes[1].Text = Resources.ListOfANCs;

            // Only cancellation is enabled, not progress reporting. Progress reaches the UI
            // through the NotifyCompletion callback instead of ReportProgress.
            DetectionWorker = new BackgroundWorker() { WorkerSupportsCancellation = true };
            DetectionWorker.DoWork += new DoWorkEventHandler(DetectionWorker_DoWork);
            DetectionWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(DetectionWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// Converts the screen mouse position to checklist coordinates to find the hovered item.
        /// Items are KeyValuePair&lt;BoardId, Boards&gt; because the DataSource is a list of
        /// Boards.Info entries. The body is the key followed by the encoded MACS address as two
        /// uppercase hex digits; an encoded byte of 10, for example, prints as [0x0A].
        /// </summary>
        private void ShowToolTip() {
            ttIndex = checkedListBoardId.IndexFromPoint(checkedListBoardId.PointToClient(Control.MousePosition));
            if (ttIndex > -1) {

                KeyValuePair<BoardId, Boards> item = (KeyValuePair<BoardId, Boards>)checkedListBoardId.Items[ttIndex];

                toolTip.ToolTipTitle = item.Value.Descr;
                MacsAddressInterpreter inter = new MacsAddressInterpreter();
                byte addrMacs = inter.Encode(IHostInterface.Boards.Info[item.Key].Address);
                toolTip.SetToolTip(checkedListBoardId,
                     $"{item.Key} [{$"0x{addrMacs:X2}"}]");
            }
        }

        /// <summary>
        /// Only items whose SidekickEnabled is true follow the Select ALL state; the others keep
        /// whatever check state they already had.
        /// </summary>
        private void SelectAllBoardId() {
            for (int index = 0; index < checkedListBoardId.Items.Count; index++) {
                if (((KeyValuePair<BoardId, Boards>)checkedListBoardId.Items[index]).Value.SidekickEnabled)
                    checkedListBoardId.SetItemChecked(index, checkBoxAll.Checked);
            }
        }

        /// <summary>
        /// Copies only the selected node's own text, not its children, and does nothing when no
        /// node is selected.
        /// </summary>
        private void CopyResult() {
            if (treeViewBoards.SelectedNode != null)
                Clipboard.SetText(treeViewBoards.SelectedNode.Text);
        }

        /// <summary>
        /// Scales the designer size by the working area relative to 1440x900. A 1920x1080 working
        /// area gives factors 1.333 and 1.2, and the int cast truncates the results.
        /// </summary>
        public MacsDiagnosticForm() {

            InitializeComponent();

            float x = Screen.GetWorkingArea(this).Width / 1440f;
            float y = Screen.GetWorkingArea(this).Height / 900f;

            this.Width = (int)(this.Width * x);
            this.Height = (int)(this.Height * y);

            this.StartPosition = FormStartPosition.CenterScreen;

            //localizzazione
            this.lblDescription.Text = Resources.BoardIdentification;
            this.buttonCancel.ImageList = this.imageListCancelButt;
            this.buttonCancel.ImageIndex = 0;
            this.buttonCancel.Text = Resources.Global_Cancel;
            this.checkBoxAll.Text = Resources.Global_SelectAll;
            this.gBBoardId.Text = Resources.BoardId;

            // These boards never appear in the checklist, so they can never be part of
            // BoardsToExamine.
            List<BoardId> boardIdToExclude = new List<BoardId> { BoardId.PyCdspOsx04, BoardId.ANCAndHw, BoardId.PyCdsp };

            //faticosissima binding location
            this.checkedListBoardId.DataSource = Boards.Info.Where(b => !boardIdToExclude.Contains(b.Key)).ToList();
            // The items stay KeyValuePair objects; only their Key is shown. The casts in
            // ShowToolTip, SelectAllBoardId and Start depend on this item type.
            this.checkedListBoardId.DisplayMember = "Key";
            this.checkedListBoardId.ValueMember = "Key";

            // checkBoxAll starts checked in the designer, so every SidekickEnabled board starts
            // checked. This runs before Setup attaches the CheckedChanged handler.
            this.SelectAllBoardId();

        }

        /// <summary>
        /// Closing is refused while the worker is busy. Otherwise the view model and the worker are
        /// both told to cancel. DetectionEnd and the OK result of buttonNext both pass through
        /// here.
        /// </summary>
        private void MacsDiagnosticForm_FormClosing(object sender, FormClosingEventArgs e) {

            if (this.DetectionWorker.IsBusy) {
                e.Cancel = true;
                MessageBox.Show(Resources.frmLicenseManager_Activating);
            } else {
                this.MacsDiagnosticViewModel.Cancel();
                DetectionWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Clears the previous results, snapshots the checked boards into the view model's setup,
        /// then starts the worker. The setup call must come before DetectionLaunch.
        /// </summary>
        void Start() {
            ResetUI();

            IEnumerable<KeyValuePair<BoardId, Boards>> checkedList = checkedListBoardId.CheckedItems
                .Cast<KeyValuePair<BoardId, Boards>>();

            BoardsToExamine = checkedList
                .Select(b => b.Key);

            MacsDiagnosticViewModel.BoardDetectionSetup(BoardsToExamine);
            DetectionLaunch();
        }

        /// <summary>
        /// Maps each detection state to its localized label. A state missing here makes the indexer
        /// in UpdateChildrenNode throw KeyNotFoundException.
        /// </summary>
        private Dictionary<BoardDetectionState, string> BoardDetectionStateToResx =
    new Dictionary<BoardDetectionState, string> {
            { BoardDetectionState.Absent, Resources.BoardDetectionState_Absent },
            { BoardDetectionState.Detected, Resources.BoardDetectionState_Detected },
            { BoardDetectionState.NotResponding,Resources.BoardDetectionState_NotResponding },
            { BoardDetectionState.NotSidekickEnabled, Resources.BoardDetectionState_NotSKEnabled },
            { BoardDetectionState.ToDetect,Resources.BoardDetectionState_ToDetect } };



        /// <summary>
        /// Restores every root to image 4 and removes its children, so that the next report
        /// rebuilds all nodes from scratch.
        /// </summary>
        private void ResetUI() {
            treeViewBoards.CollapseAll();
            foreach (TreeNode n in treeViewBoards.Nodes) {
                SetNodeImageIndex(n, 4);
                ClearChildrenNode(n);
            }
        }

        /// <summary>
        /// Does nothing while a run is in progress. It is used both for the first run and for
        /// chaining the next operation from the completion handler.
        /// </summary>
        public void DetectionLaunch() {
            if (!DetectionWorker.IsBusy) {
                DetectionWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs on the worker thread. e.Result is read only after Execute returns, and the run
        /// counts as cancelled only if CancelAsync was requested by then, which decides e.Cancelled
        /// in the completion handler.
        /// </summary>
        void DetectionWorker_DoWork(object sender, DoWorkEventArgs e) {
            Program.Diagnostic.SetCulture();
            MacsDiagnosticViewModel.Execute(this.NotifyCompletion);
            e.Result = MacsDiagnosticViewModel.Operation;
            if (DetectionWorker.CancellationPending)
                e.Cancel = true;
        }

        /// <summary>
        /// May be called from the worker thread. Each UI step checks InvokeRequired, and Invoke is
        /// synchronous, so the worker waits until the bar and title are updated. RefreshReport runs
        /// first so that UpdateTreeView reads the latest partial report.
        /// </summary>
        private void NotifyCompletion(byte percentage) {
            MacsDiagnosticViewModel.RefreshReport();
            if (progressBar.InvokeRequired) {
                progressBar.Invoke(new Action(() => UpdateProgressBar(percentage)));
            } else {
                UpdateProgressBar(percentage);
            }
            if (this.InvokeRequired) {
                this.Invoke(new Action(() => this.UpdateTitle(percentage)));
            } else {
                this.UpdateTitle(percentage);
            }
            UpdateTreeView();
        }

        

        /// <summary>
        /// Writes the same string to the form caption and the description label; a percentage of 40
        /// yields "40 % " followed by the localized texts. The return value is not used by the
        /// callers shown.
        /// </summary>
        private string UpdateTitle(byte percentage) {
            return this.Text = lblDescription.Text = $"{percentage} % {Resources.BoardIdentification} {Resources.OperationRunning}, {Resources.frmLicenseManager_Activating}";
        }

        private void UpdateProgressBar(byte percentage) {


            this.progressBar.Value = (int)percentage;
            // Forces the custom bar to repaint with the new value.
            this.progressBar.Invalidate();

        }

        /// <summary>
        /// Raised on the UI thread. After a cancellation the Cancel button switches to image 1 and
        /// start text, so a click restarts the run through DetectionLaunchAbort. Without
        /// cancellation, further operations are chained until IsNextOperation is false, and only
        /// then does Next appear. A final refresh runs in every case.
        /// </summary>
        void DetectionWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {

            if (e.Cancelled) {
                this.Text = lblDescription.Text = Resources.Global_OperationCanceled;
                buttonCancel.ImageIndex = 1;
                buttonCancel.Text = Resources.frmTroubleShootingProcedureList_StartButton;
            } else {

                if (MacsDiagnosticViewModel.IsNextOperation()) {
                    DetectionLaunch();

                } else {
                    buttonNext.Visible = true;
                    this.Text = lblDescription.Text = Resources.Global_ClickNext;
                    buttonCancel.ImageIndex = 1;
                    buttonCancel.Text = Resources.frmTroubleShootingProcedureList_StartButton;
                }
            }
            MacsDiagnosticViewModel.RefreshReport();
            UpdateTreeView();

        }



        /// <summary>
        /// In the Invoke branch, PartialReport is read on the calling thread and then passed to the
        /// UI thread.
        /// </summary>
        private void UpdateTreeView() {
            if (!treeViewBoards.InvokeRequired) {
                UpdateControl(MacsDiagnosticViewModel.PartialReport);
            } else {
                treeViewBoards.Invoke(new UpdateTreeViewCallback(this.UpdateControl), new object[] { MacsDiagnosticViewModel.PartialReport });
            }
        }

        /// <summary>
        /// Root 0 gets the detection states, root 1 the ANC data with the received messages, and
        /// root 2 the software IDs formatted as "Key: pretty-printed value". A null section leaves
        /// its root untouched.
        /// </summary>
        private void UpdateControl(BoardReport report) {
            UpdateChildrenNode(report.DetectionReport == null ? null : report.DetectionReport.Detection, 0);
            UpdateChildrenNode(report.ANCs == null ? null : report.ANCs, report.DetectionReport == null ? null : report.DetectionReport.ReceivedMessages, 1);
            UpdateChildrenNode(report.SwIds == null ? null : report.SwIds
                .Select(kv => $"{kv.Key}: {SoftwareIdPrettyPrinter.PrettyPrint(kv.Value)}")
                .ToList(), 2);
        }

        /// <summary>
        /// Skips boards that were not checked. Each node is keyed by the BoardId string, so
        /// repeated reports update text and image in place instead of adding duplicates. The text
        /// reads like "Id[Descr] =&gt; label".
        /// </summary>
        void UpdateChildrenNode(IDictionary<BoardId, BoardDetectionState> report, int operationIndex) {
            if (report != null) {
                foreach (var bid in report.Keys) {

                    if (!BoardsToExamine.Contains(bid)) { continue; }

                    string key = bid.ToString();
                    int image = GetImageIndex(report[bid]);
                    BoardDetectionState state = report[bid];
                    string txt = $"{bid}[{Boards.Info[bid].Descr}] => {BoardDetectionStateToResx[state]}";

                    if (!treeViewBoards.Nodes[operationIndex].Nodes.ContainsKey(key)) {
                        treeViewBoards.Nodes[operationIndex].Nodes.Add(key, txt, image, image);
                    } else {
                        treeViewBoards.Nodes[operationIndex].Nodes[key].Text = txt;
                        treeViewBoards.Nodes[operationIndex].Nodes[key].ImageIndex = treeViewBoards.Nodes[operationIndex].Nodes[key].SelectedImageIndex = image;
                    }
                }
                treeViewBoards.ExpandAll();
            }
        }

        /// <summary>
        /// Image 1 marks a detected board and image 2 one still to detect. Image 0 covers every
        /// failure state as well as any unlisted value.
        /// </summary>
        private int GetImageIndex(BoardDetectionState boardDetectionState) {
            int value = 0;

            switch (boardDetectionState) {
                case BoardDetectionState.Detected:
                    value = 1;
                    break;
                case BoardDetectionState.NotResponding:
                    value = 0;
                    break;
                case BoardDetectionState.Absent:
                    value = 0;
                    break;
                case BoardDetectionState.NotSidekickEnabled:
                    value = 0;
                    break;
                case BoardDetectionState.ToDetect:
                    value = 2;
                    break;
                default:
                    break;
            }

            return value;
        }

        /// <summary>
        /// ANC nodes always use image 3. receivedmsg must hold an entry for every ANC key, because
        /// its indexer is read for each one. New boards get their child nodes built; existing ones
        /// have their children's text rewritten.
        /// </summary>
        void UpdateChildrenNode(IDictionary<BoardId, BoardAncItem> ancs, IDictionary<BoardId, ANC_READ_reply> receivedmsg, int operationIndex) {

            if (ancs != null) {

                foreach (var bid in ancs.Keys) {

                    string key = bid.ToString();
                    int image = 3;
                    BoardAncItem item = ancs[bid];
                    bool isInduction = IsInduction(bid, receivedmsg[bid]);

                    if (!treeViewBoards.Nodes[operationIndex].Nodes.ContainsKey(key)) {

                        treeViewBoards.Nodes[operationIndex].Nodes.Add(key, key, image, image);
                        AddChildNodes(treeViewBoards.Nodes[operationIndex].Nodes[key], item, image, isInduction);

                    } else if (treeViewBoards.Nodes[operationIndex].Nodes.ContainsKey(key)) {
                        TreeNode node = treeViewBoards.Nodes[operationIndex].Nodes[key];
                        UpdateChildNodes(node, item, isInduction);
                    }
                }
                treeViewBoards.ExpandAll();
            }


        }

        /// <summary>
        /// Non-induction boards get FW, CFG and HWID children. Induction boards get FWCTRL, FWPOWER
        /// and HWID, where the Configuration fields are shown as the power firmware.
        /// </summary>
        static void AddChildNodes(TreeNode n, BoardAncItem anc, int imageIndex, bool isInduction) {

            if (!isInduction) {
                n.Nodes.Add("FW", $"[SW:\"{anc.Firmware}\", NAME:\"{anc.FirmwareName}\"]", imageIndex, imageIndex);
                n.Nodes.Add("CFG", $"[DATA:\"{anc.Configuration}\", NAME:\"{anc.ConfigurationName}\"]", imageIndex, imageIndex);
                n.Nodes.Add("HWID", $"[HWID:\"{anc.HWID}\"]", imageIndex, imageIndex);
            } else {
                n.Nodes.Add("FWCTRL", $"[SW[Control]:\"{anc.Firmware}\", NAME:\"{anc.FirmwareName}\"]", imageIndex, imageIndex);
                n.Nodes.Add("FWPOWER", $"[SW[POWER]:\"{anc.Configuration}\", NAME:\"{anc.ConfigurationName}\"]", imageIndex, imageIndex);
                n.Nodes.Add("HWID", $"[HWID:\"{anc.HWID}\"]", imageIndex, imageIndex);
            }
        }

        /// <summary>
        /// Looks the children up by the keys that AddChildNodes created, so the isInduction value
        /// must match the one used when the node was added.
        /// </summary>
        static void UpdateChildNodes(TreeNode n, BoardAncItem anc, bool isInduction) {

            if (!isInduction) {
                n.Nodes["FW"].Text = $"[SW:\"{anc.Firmware}\", NAME:\"{anc.FirmwareName}\"]";
                n.Nodes["CFG"].Text = $"[DATA:\"{anc.Configuration}\", NAME:\"{anc.ConfigurationName}\"]";
                n.Nodes["HWID"].Text = $"[HWID:\"{anc.HWID}\"]";
            } else {
                n.Nodes["FWCTRL"].Text = $"[SW[Control]:\"{anc.Firmware}\", NAME:\"{anc.FirmwareName}\"]";
                n.Nodes["FWPOWER"].Text = $"[SW[POWER]:\"{anc.Configuration}\", NAME:\"{anc.ConfigurationName}\"]";
                n.Nodes["HWID"].Text = $"[HWID:\"{anc.HWID}\"]";
            }
        }
        /// <summary>
        /// True only when the reply's runtime type is exactly one of the two tiger types; a
        /// subclass of either does not match.
        /// </summary>
        private bool IsInduction(BoardId ID, ANC_READ_reply ancReadReply) {
            bool result = false;
            Type anc_read_type = ancReadReply.GetType();

            if ((anc_read_type == typeof(ANC_READ_reply_tiger))||(anc_read_type == typeof(ANC_READ_reply_tiger_new))) { result = true; }

            return result;
        }
        /// <summary>
        /// Each string is both the key and the text. Existing entries are never updated, only new
        /// ones added. The image is 0 when the text equals "False" and 3 otherwise.
        /// </summary>
        void UpdateChildrenNode(IList<string> list, int index) {
            if (list != null) {
                foreach (object item in list) {
                    string key = item.ToString();
                    if (!treeViewBoards.Nodes[index].Nodes.ContainsKey(key)) {
                        int image = item.ToString() == Boolean.FalseString ? 0 : 3;
                        treeViewBoards.Nodes[index].Nodes.Add(key, key, image, image);
                    }
                }
                treeViewBoards.ExpandAll();
            }
        }

        void ClearChildrenNode(TreeNode node) {
            if (node.Nodes.Count > 0) {
                node.Nodes.Clear();
            }
        }

        void SetNodeImageIndex(TreeNode node, int index) {
            node.SelectedImageIndex = node.ImageIndex = index;
        }

        /// <summary>
        /// The Cancel button has two roles. While running it cancels both the view model and the
        /// worker. When idle it restores the cancel look, image 0, and restarts with the current
        /// selection.
        /// </summary>
        private void DetectionLaunchAbort() {
            if (DetectionWorker.IsBusy) {
                this.MacsDiagnosticViewModel.Cancel();
                DetectionWorker.CancelAsync();
            } else {
                buttonCancel.Text = Resources.Global_Cancel;
                buttonCancel.ImageIndex = 0;
                this.Text = lblDescription.Text = Resources.frmLicenseManager_Activating;
                Start();
            }
        }

        /// <summary>
        /// Next is shown only after the last operation, so the worker is normally idle here. Close
        /// then passes through FormClosing, which cancels again.
        /// </summary>
        private void DetectionEnd() {
            if (!DetectionWorker.IsBusy) {
                this.MacsDiagnosticViewModel.Cancel();
                DetectionWorker.CancelAsync();
            }
            this.Close();
        }
    }
}
