using System;
using System.Drawing;
using System.Windows.Forms;
using SidekickPC.Localization;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Shows a troubleshooting step's image enlarged; the image is scaled to the window.
    /// </summary>
    public partial class frmImagesZoom : Form
    {
        public frmImagesZoom()
        {
            InitializeComponent();
            Text = Resources.frmImagesZoom_Title;
        }

        /// <summary>The image to show.</summary>
        public Image bmp
        {
            get { return pictureBoxZoom.Image; }
            set { pictureBoxZoom.Image = value; }
        }

        private void pictureBoxZoom_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
