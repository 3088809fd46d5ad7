/*
 * Shows a clickable title button above a content area and switches the control's height between
 * the title alone and the title plus a stored expanded height. Clicking the title runs
 * ToggleState, which resizes, flips the collapsed flag, syncs PanelState and, outside the
 * designer, raises StateChanged. Panels chain through NextPanel: each size or location change
 * moves the next panel directly beneath this one, so a resize cascades down the chain. In the
 * designer, resizing records the expanded height, and moving right or changing width away from the
 * parent's turns FitToParent off.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using SidekickPC.Localization;
using Resources = SidekickPC.Localization.Resources;

namespace TaltaTia.CollapsiblePanel {
	
	/// <summary>
	/// ParentControlDesigner lets child controls be placed on the panel in the designer.
	/// </summary>
	[Category("Containers")]
	[DesignTimeVisible(true)]
	[Description("Visual Studio like Collapsible Panel")]
	[Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(IDesigner))] 
	public class CollapsiblePanel : UserControl {

		/// <summary>
		/// Because the layout handlers are attached after InitializeComponent, its initial 221x177
		/// sizing does not trigger them.
		/// </summary>
		public CollapsiblePanel() {
			InitializeComponent();

			this.Load += CollapsiblePanel_Load;
			this.SizeChanged += CollapsiblePanel_SizeChanged;
			this.LocationChanged += CollapsiblePanel_LocationChanged;
		}

		/// <summary>
		/// Aligns the collapsed flag with the loaded state so the first click toggles the right
		/// way.
		/// </summary>
		private void CollapsiblePanel_Load(object sender, EventArgs e) {
			_isCollapsed = (_panelState == PanelStateOptions.Collapsed);
		}

		private void CollapsiblePanel_SizeChanged(object sender, EventArgs e) {
			// In the designer, a resize while expanded stores the content height (177 high with a
			// 62-high title stores 115); while collapsed the height snaps back to the title
			// height.
			if (this.DesignMode) {
				if (_panelState == PanelStateOptions.Expanded) 
					_expandedHeight = this.Height - titlePanel.Height;
				else
					this.SetBounds(this.Location.X, this.Location.Y, this.Size.Width, this.titlePanel.Height);

				// A width different from the parent's means the panel no longer fills it, so
				// FitToParent is cleared.
				if (this.Parent != null)
					if (this.Parent.Size.Width != this.Size.Width)
						this.FitToParent = false;
			}
			MoveNextPanel();
		}

		private void CollapsiblePanel_LocationChanged(object sender, EventArgs e) {
			if (this.DesignMode)
				if (this.Location.X > 0)
					this.FitToParent = false;
			MoveNextPanel();
		}

		private void ToggleState(object sender, EventArgs e) {

			// Expanding uses title height plus _expandedHeight and collapsing keeps only the
			// title; SetBounds fires SizeChanged, which repositions NextPanel.
			if (_isCollapsed) this.SetBounds(this.Location.X, this.Location.Y, this.Size.Width, titlePanel.Height + _expandedHeight);
			else this.SetBounds(this.Location.X, this.Location.Y, this.Size.Width, titlePanel.Height);

			_isCollapsed = !_isCollapsed;
			if (_isCollapsed)
				_panelState = PanelStateOptions.Collapsed;
			else
				_panelState = PanelStateOptions.Expanded;

			if (false == this.DesignMode)
				if (null != this.StateChanged) this.StateChanged();
		}

		/// <summary>
		/// Keeps the next panel's X and puts its top at this panel's bottom edge; that move fires
		/// its LocationChanged, so the rest of the chain follows.
		/// </summary>
		private void MoveNextPanel() {
			if (this._nextPanel != null) {
				this._nextPanel.Location = new Point(_nextPanel.Location.X, this.Location.Y + this.Size.Height);
			}
		}

		public delegate void DelegateStateChanged();
		[Category("Collapsible Panel")]
		public event DelegateStateChanged StateChanged;

		private PanelStateOptions _panelState = PanelStateOptions.Expanded;
		private Color _mouseHoverTitlePanelGradientStartingColor = Color.White;
		private Color _mouseHoverTitlePanelGradientEndingColor = Color.Gray;
		private Color _titlePanelGradientStartingColor = Color.Gray;
		private Color _titlePanelGradientEndingColor = Color.Black;
		private Color collapsedTitlePanelColor = Color.FromArgb(104, 104, 104);
		/// <summary>
		/// Content height below the title, not counting the title itself.
		/// </summary>
		private int _expandedHeight;
		private Boolean _isCollapsed;
		private Boolean _fitToParent;
		private CollapsiblePanel _nextPanel;

		[DisplayName("Expanded Height")]
		[DefaultValue((int)0)]
		[Category("Collapsible Panel")]
		[Description("Gets or sets the value for user control height when it is expanded")]
		public int ExpandedHeight {
			get {
				return _expandedHeight;
			}
			// Non-positive values are ignored. In the designer an expanded panel is resized and
			// SizeChanged then stores the height; at run time the value is stored directly and
			// used on the next expand.
			set {
				if (value > 0)
					if (this.DesignMode) {
						if (_panelState == PanelStateOptions.Expanded) this.SetBounds(this.Location.X,
																						this.Location.Y,
																						this.Size.Width,
																						titlePanel.Height + value);
					}
					else _expandedHeight = value;
			}
		}

		[Category("Collapsible Panel")]
		[Description("Gets or sets panel title")]
		[DisplayName("Panel Title")]
		public string PanelTitle { get { return titlePanel.Text; } set { titlePanel.Text = value; } }
		[Description("Gets or sets panel image")]
		[DisplayName("Panel Image")]
		[Category("Collapsible Panel")]
		public Image PanelImage { get { return titlePanel.Image; } set { titlePanel.Image = value; } }

		[Category("Collapsible Panel")]
		[DisplayName("Title Panel Font")]
		public Font PanelFont { get { return titlePanel.Font; } set { titlePanel.Font = value; } }

		[Category("Collapsible Panel")]
		[DisplayName("MouseHoverTitlePanelStartingColor")]
		public Color _MouseHoverTitlePanelStartingColor { get { return _mouseHoverTitlePanelGradientStartingColor; } set { _mouseHoverTitlePanelGradientStartingColor = value; } }

		[DisplayName("MouseHoverTitlePanelGradientEndingColor")]
		[Category("Collapsible Panel")]
		public Color _MouseHoverTitlePanelGradientEndingColor { get { return _mouseHoverTitlePanelGradientEndingColor; } set { _mouseHoverTitlePanelGradientEndingColor = value; } }

		[DisplayName("TitlePanelGradientStartingColor")]
		[Category("Collapsible Panel")]
		public Color TitlePanelGradientStartingColor { get { return _titlePanelGradientStartingColor; } set { _titlePanelGradientStartingColor = value; } }

		[DisplayName("TitlePanelGradientEndingColor")]
		[Category("Collapsible Panel")]
		public Color TitlePanelGradientEndingColor { get { return _titlePanelGradientEndingColor; } set { _titlePanelGradientEndingColor = value; } }

		[Category("Collapsible Panel")]
		[DisplayName("Panel State")]
		[DefaultValue(typeof(PanelStateOptions), "Expanded")]
		[Description("Gets or sets current panel state")]
		public PanelStateOptions PanelState {
			get {
				return _panelState;
			}
			set {
				_panelState = value;
				// Set opposite to the requested state because ToggleState flips it: asking for
				// Collapsed sets false, then ToggleState shrinks to the title and flips it to
				// true.
				_isCollapsed = (_panelState != PanelStateOptions.Collapsed);
				ToggleState(null, null);
			}
		}

		[Description("If True, fits the panel to match the parent width")]
		[Category("Collapsible Panel")]
		[DefaultValue(false)]
		[DesignOnly(true)]
		public Boolean FitToParent {
			get { return this._fitToParent; }
			set {
				this._fitToParent = value;
				// Moves to X = 0 and takes the parent's width, then anchors left and right so it
				// keeps stretching; X = 0 also stops LocationChanged from clearing the flag.
				if (this._fitToParent == true) {
					if (this.Parent != null) {
						this.Location = new Point(0, this.Location.Y);
						this.Size = new Size(this.Parent.Size.Width, this.Size.Height);
						this.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
    }
				} else
					this.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			}
		}

		[Description("Gets or sets the panel to be located beneath this panel")]
		[Category("Collapsible Panel")]
		public CollapsiblePanel NextPanel {
			get {
				return _nextPanel;
			}
			set {
				_nextPanel = value;
				MoveNextPanel();
			}
		}

		#region " Painting "
		private void titlePanel_Paint(object sender, PaintEventArgs e) {
			Rectangle rect = new Rectangle(0, 0, titlePanel.Width, titlePanel.Height);
			// A fixed gray when collapsed, the starting colour when expanded, and the hover colour
			// replacing either while the pointer is over the title.
			Color col = (PanelState == PanelStateOptions.Collapsed) ? collapsedTitlePanelColor : this._titlePanelGradientStartingColor;
			SolidBrush brush = new SolidBrush(col);

			if (bMouseHover == true)
				brush = new SolidBrush(_mouseHoverTitlePanelGradientStartingColor);

			e.Graphics.FillRectangle(brush, rect);
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;

			e.Graphics.DrawString(this.PanelTitle, this.PanelFont, Brushes.White, rect, format);

			if (PanelImage != null) {
				e.Graphics.DrawImage(PanelImage, 0, 0, PanelImage.Width, PanelImage.Height);
			}

			// Arrow placed 20 px from the right edge with its top at the title's vertical middle:
			// down when collapsed, up when expanded.
			if (_isCollapsed) e.Graphics.DrawImage(Resources._1319462694_arrow_down, this.Width - 20, titlePanel.Height / 2, Resources._1319462694_arrow_down.Width, Resources._1319462694_arrow_down.Height);
			else e.Graphics.DrawImage(Resources._1319462652_arrow_up, this.Width - 20, titlePanel.Height / 2, Resources._1319462652_arrow_up.Width, Resources._1319462652_arrow_up.Height);

			paint_Border(e);
		}

		#endregion " Painting "

		#region " Paint Border "
		private void paint_Border(PaintEventArgs e) {

			if (e == null) return;
			if (e.Graphics == null) return;

			Pen oDrawingPen = new Pen(this.ForeColor, 1);

			// Minus one because the last pixel column and row are at Width-1 and Height-1.
			Point[] aptBorder = border_Get(0, 0, this.Width - 1, this.Height - 1);
			e.Graphics?.DrawLines(oDrawingPen, aptBorder);
			oDrawingPen.Dispose();
		}
		/// <summary>
		/// Returns 12 points tracing a rectangle with corners cut by one pixel; nWidth and nHeight
		/// act as right and bottom coordinates, then every point is shifted by the left and top
		/// offsets. For a 221x177 control the top edge runs from (1,0) to (219,0).
		/// </summary>
		private Point[] border_Get(int nLeftEdge, int nTopEdge, int nWidth, int nHeight) {

			int nRightEdge = nWidth;
			int nBottomEdge = nHeight;

			Point[] aptBorder = new Point[] { 
				new Point(1,			0), 
				new Point(nRightEdge-1,	0), 
				new Point(nRightEdge-1,	1), 
				new Point(nRightEdge,	1), 
				new Point(nRightEdge,	nBottomEdge-1), 
				new Point(nRightEdge-1,	nBottomEdge-1), 
				new Point(nRightEdge-1,	nBottomEdge), 
				new Point(1,			nBottomEdge), 
				new Point(1,			nBottomEdge-1), 
				new Point(0,			nBottomEdge-1), 
				new Point(0,			1), 
				new Point(1,			1), 
			};

			for (int i = 0; i < aptBorder.Length; i++)
				aptBorder[i].Offset(nLeftEdge, nTopEdge);

			return aptBorder;
		}
		#endregion " Paint Border "

		/// <summary>
		/// Set on enter and hover, cleared on leave; titlePanel_Paint reads it to pick the hover
		/// fill.
		/// </summary>
		Boolean bMouseHover = false;
		private void titlePanel_MouseHover(object sender, EventArgs e) {
			bMouseHover = true;
			this.Invalidate();
		}

		private void titlePanel_MouseLeave(object sender, EventArgs e) {
			bMouseHover = false;
			this.Invalidate();
		}

		private void titlePanel_MouseEnter(object sender, EventArgs e) {
			bMouseHover = true;
			this.Invalidate();
		}

		#region " Component Designer generated code "
		private IContainer components = null;
		private ImageList collapsiblePanelImageList;
		private Button titlePanel;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds a 62-pixel-high title button docked to the top of a 221x177 control, wiring its
		/// click to ToggleState and its paint and pointer events to the handlers above.
		/// </summary>
		private void InitializeComponent() {
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(CollapsiblePanel));
			this.collapsiblePanelImageList = new ImageList(this.components);
			this.titlePanel = new Button();
			this.SuspendLayout();
			// 
			// collapsiblePanelImageList
			// 
			this.collapsiblePanelImageList.ImageStream = ((ImageListStreamer)(resources.GetObject("collapsiblePanelImageList.ImageStream")));
			this.collapsiblePanelImageList.TransparentColor = Color.Transparent;
			this.collapsiblePanelImageList.Images.SetKeyName(0, "ExpandIcon.jpg");
			// 
			// titlePanel
			// 
			this.titlePanel.BackColor = Color.DarkGray;
			this.titlePanel.BackgroundImageLayout = ImageLayout.Stretch;
			this.titlePanel.Cursor = Cursors.Hand;
			this.titlePanel.Dock = DockStyle.Top;
			this.titlePanel.Font = new Font("Segoe UI", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.titlePanel.ForeColor = Color.White;
			this.titlePanel.ImageAlign = ContentAlignment.TopLeft;
			this.titlePanel.Location = new Point(0, 0);
			this.titlePanel.Name = "titlePanel";
			this.titlePanel.Size = new Size(221, 62);
			this.titlePanel.TabIndex = 1;
			this.titlePanel.Text = "button1";
			this.titlePanel.UseVisualStyleBackColor = false;
			this.titlePanel.Click += new EventHandler(this.ToggleState);
			this.titlePanel.Paint += new PaintEventHandler(this.titlePanel_Paint);
			this.titlePanel.MouseEnter += new EventHandler(this.titlePanel_MouseEnter);
			this.titlePanel.MouseLeave += new EventHandler(this.titlePanel_MouseLeave);
			this.titlePanel.MouseHover += new EventHandler(this.titlePanel_MouseHover);
			// 
			// CollapsiblePanel
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.titlePanel);
			this.Name = "CollapsiblePanel";
			this.Size = new Size(221, 177);
			this.ResumeLayout(false);
		}
		#endregion
}
}
