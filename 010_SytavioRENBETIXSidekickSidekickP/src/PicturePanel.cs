/*
 * Shows one picture taken from the first row of a DataTable's "Image" column, scaled to the
 * panel's current size, or a not-available placeholder when there is none. The unscaled picture is
 * kept in originalImage. The BackgroundImage setter and OnResize both rebuild the displayed image
 * from it with cImageUtility.resizeImage, so the shown copy follows each size change.
 */
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SidekickPC.Localization;
using System.Data;
using Image = System.Drawing.Image;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public class PicturePanel : System.Windows.Forms.Panel
    {
        #region controls' variables

        /// <summary>
        ///   Required designer variable.
        /// </summary>
        private IContainer components = null;

        #endregion

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        /// <param name = "disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        ///   Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MyCustomPanel
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "MyCustomPanel";
            this.Size = new System.Drawing.Size(177, 187);
            this.ResumeLayout(false);

        }

        #endregion Designer generated code
        /// <summary>
        /// DoubleBuffered reduces flicker while the scaled background is redrawn. The AutoScroll
        /// set here reaches the base, but the override below always reports false.
        /// </summary>
        public PicturePanel()
        {
            InitializeComponent();
            DoubleBuffered = true;
            AutoScroll = true;
            BackgroundImageLayout = ImageLayout.Center;
        }

        /// <summary>
        /// Makes the panel visible. When the second flag is set, it stores the placeholder resource
        /// as the original and shows it through the scaling setter.
        /// </summary>
        private void SetImagePanelControlsVisibility(bool PictureBoxVisible, bool labelImageNotAvailableVisible)
        {
            Visible = true;
            if (labelImageNotAvailableVisible)
            {
                originalImage = Resources.photo_not_available;
                BackgroundImage = originalImage;
            }
        }

        public void SetImage(DataTable dtImage)
        {

            // A picture is read only when the table exists, has a row, and that row's Image cell
            // is not DBNull; every other case shows the placeholder.
            if (dtImage != null && dtImage.Rows.Count > 0 && dtImage.Rows[0]["Image"] != System.DBNull.Value)
            {
                // The stream stays open for the image's lifetime, as GDI+ reads from it on later draws.
                MemoryStream memoryStream = new MemoryStream((byte[])dtImage.Rows[0]["Image"]);
                {
                    originalImage = Image.FromStream(memoryStream);

                    // With a zero width or height the picture is stored in originalImage but not
                    // yet shown.
                    if (Width > 0 && Height > 0)
                    {
                        BackgroundImage = originalImage;
                    }
                }
            }
            else
            {
                SetImagePanelControlsVisibility(false, true);
            }
        }

        #region Image
        private Image originalImage;

        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            // The assigned value is not displayed itself: the base image is always a copy of
            // originalImage scaled to the panel size, and value only sets AutoScrollMinSize.
            // Assigning null therefore still shows the scaled original when one exists.
            set
            {
                System.Drawing.Size size = new System.Drawing.Size(this.Width, this.Height);
                if (originalImage != null)
                {
                    base.BackgroundImage = cImageUtility.resizeImage(originalImage, size);

                }

                if (value != null)
                {
                    this.AutoScrollMinSize = value.Size;
                }
            }
        }

        public override bool AutoScroll { get { return false; } set { base.AutoScroll = value; } }
        #endregion

        protected override void OnResize(System.EventArgs eventargs)
        {
            base.OnResize(eventargs);

            if (BackgroundImage != null && Width > 0 && Height > 0)
            {
                // Scaling starts from originalImage rather than from the current background, so
                // repeated resizes never rescale an already scaled copy.
                BackgroundImage = cImageUtility.resizeImage(originalImage, new System.Drawing.Size(this.Width, this.Height));
            }
        }
    }
}
