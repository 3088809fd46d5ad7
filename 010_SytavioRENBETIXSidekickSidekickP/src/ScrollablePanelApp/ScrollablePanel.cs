/*
 * Makes a panel with a clickable header strip that collapses it to the header's height or expands
 * it to FixedHeight. The header is tableLayoutPanel1 holding an image box, the title label and an
 * arrow label; most public properties forward directly to these child controls. A click on the
 * title or arrow calls DoScroll, which changes Height step by step by ScrollInterval, pumping
 * messages between steps so each step is drawn, then snaps to the exact target and swaps the arrow
 * icon. Resize keeps the title label as wide as the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using SidekickPC.Localization;
using SidekickPC;

namespace ScrollablePanelApp
{
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
    public partial class ScrollablePanel : UserControl
    {
        private int FixedHeightValue = 150;

        private int ScrollIntervalValue = 2;

        private int HeaderHeightValue = 20;

        private bool ScrollableValue = true;

        public ScrollablePanel()
        {
            InitializeComponent();
            // Painting goes through an off-screen buffer during WM_PAINT, so the many height
            // changes in DoScroll are drawn without a separate erase pass.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public bool Scrollable
        {
            get { return ScrollableValue; }
            set
            {
                ScrollableValue = value;
                // Turning scrolling off removes the hand cursors and the arrow; turning it back on
                // does not restore them here.
                if (!value)
                {
                    lblTop.Cursor = Cursors.Default;
                    arrowLabel.Cursor = Cursors.Default;
                    arrowLabel.Image = null;
                }
            }
        }

        public int ScrollInterval
        {
            get { return ScrollIntervalValue; }
            set { ScrollIntervalValue = value; }
        }

        public int HeaderHeight
        {
            get { return HeaderHeightValue; }
            set 
            { 
                HeaderHeightValue = value;
                // The header strip is resized right away, and DoScroll uses its height as the
                // collapsed height.
                tableLayoutPanel1.Height = HeaderHeightValue;
            }
        }

        public string HeaderText
        {
            get { return lblTop.Text; }
            set { lblTop.Text = value; }
        }

        public ContentAlignment HeaderTextAlign
        {
            get { return lblTop.TextAlign; }
            set { lblTop.TextAlign = value; }
        }

        public Font HeaderFont
        {
            get { return lblTop.Font; }
            set { lblTop.Font = value; }
        }

        public Color HeaderBackColor
        {
            get { return tableLayoutPanel1.BackColor; }
            set { tableLayoutPanel1.BackColor = value; }
        }

        public Color HeaderForeColor
        {
            get { return lblTop.ForeColor; }
            set { lblTop.ForeColor = value; }
        }

        public Image HeaderBackgroundImage
        {
            get { return tableLayoutPanel1.BackgroundImage; }
            set { tableLayoutPanel1.BackgroundImage = value; }
        }

        public Image HeaderImage
        {
            get { return pictureBox1.BackgroundImage; }
            set { pictureBox1.BackgroundImage = value; }
        }

        public int HeaderImageWidth
        {
            get { return pictureBox1.Width; }
            set { pictureBox1.Width = value; }
        }

        public int FixedHeight
        {
            get { return FixedHeightValue; }
            set { FixedHeightValue = value; }
        }

        /// <summary>
        /// Collapses when taller than the header and expands only when exactly at the header's
        /// height; any other height leaves it unchanged. ScrollInterval must be greater than zero
        /// for either loop to end.
        /// </summary>
        public void DoScroll()
        {
            if (Height > tableLayoutPanel1.Height)
            {
                while (Height > tableLayoutPanel1.Height)
                {
                    Application.DoEvents();
                    // With Height 150, header 20 and interval 3, the steps run 147, 144, ... 21,
                    // 18; the loop stops below the header and the line after it snaps Height back
                    // to 20.
                    Height = Height - ScrollIntervalValue;
                }
                arrowLabel.Image = Resources.icon_down;
                Height = tableLayoutPanel1.Height;
            }
            else if (Height == tableLayoutPanel1.Height)
            {
                int currentPanelHeight = FixedHeightValue;
                // The test is <=, so the loop goes past the target: from 20 with interval 2 it
                // stops at 152 and is then set to exactly 150.
                while (Height <= currentPanelHeight)
                {
                    Application.DoEvents();
                    Height = Height + ScrollIntervalValue;
                }
                arrowLabel.Image = Resources.icon_up;
                Height = currentPanelHeight;
            }
        }

        private void ScrollablePanel_Load(object sender, EventArgs e)
        {
            FixedHeightValue = FixedHeight;

            // The header height property may have been set before layout, so the header strip is
            // sized again on load.
            tableLayoutPanel1.Height = HeaderHeightValue;

            if (ScrollableValue)
            {
                // Both tests can hold when Height equals the header height, because that is at
                // most FixedHeight; the second one then wins and shows the down arrow.
                if (Height <= FixedHeightValue)
                    arrowLabel.Image = Resources.icon_up;
                if (Height == HeaderHeightValue)
                    arrowLabel.Image = Resources.icon_down;
            }
        }

        private void lblTop_Click(object sender, EventArgs e)
        {
            if (ScrollableValue)
                DoScroll();
        }

        private void ScrollablePanel_Resize(object sender, EventArgs e)
        {
            SetLabelTop(Width);
        }

        private delegate void SetIntCallback(int width);

        /// <summary>
        /// If called from another thread, it calls itself again on the control's thread through
        /// Invoke; the width applied is the control's current Width, which is what Resize passes
        /// in.
        /// </summary>
        private void SetLabelTop(int width)
        {
            if (lblTop.InvokeRequired)
            {
                SetIntCallback d = new SetIntCallback(SetLabelTop);
                Invoke(d, new object[] { width });
            }
            else
            {
                lblTop.Width = Width;
            }

        }
    }
}
