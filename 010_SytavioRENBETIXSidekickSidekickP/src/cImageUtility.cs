namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    using System;
    using System.Drawing;

    internal class cImageUtility
    {

        /// <summary>
        /// fit image to size provided maintaining the image ratio
        /// </summary>
        /// <param name="originalImage">original image</param>
        /// <param name="desiredSize">desired size</param>
        /// <returns></returns>
        public static Image fitImage(Image originalImage, Size desiredSize)
        {
            // Fits the image inside desiredSize keeping its aspect ratio; an image already within
            // both bounds is returned as is, so callers cannot assume a new instance to dispose
            // separately.
            if (originalImage == null)
            {
                throw new ArgumentNullException("originalImage");
            }

            if (desiredSize.Width <= 0)
            {
                throw new ArgumentOutOfRangeException("desiredSize.Width");
            }

            if (desiredSize.Height <= 0)
            {
                throw new ArgumentOutOfRangeException("desiredSize.Height");
            }

            int origWidth = originalImage.Width;
            int origHeight = originalImage.Height;
            // Only shrinking happens here; a smaller image is never enlarged.
            if (origWidth > desiredSize.Width || origHeight > desiredSize.Height)
            {
                return resizeImage(originalImage, desiredSize);
            }

            return originalImage;
        }

        /// <summary>
        /// Resize an image
        /// </summary>
        /// <param name="imgToResize">Image to resize</param>
        /// <param name="size">size of the new image</param>
        /// <returns></returns>
        public static Image resizeImage(Image imgToResize, Size size)
        {
            int imgWidth = imgToResize.Width;
            int imgHeight = imgToResize.Height;
          
            float finalRatio = 0;
            float hRatio = 0;
            float wRatio = 0;

            // The smaller of the two ratios is used so neither side exceeds the target, e.g.
            // 400x200 into 100x100 gives ratios 0.25 and 0.5, scale 0.25, result 100x50.
            wRatio = (float)size.Width / (float)imgWidth;
            hRatio = (float)size.Height / (float)imgHeight;
            if (hRatio < wRatio)
            {
                finalRatio = hRatio;
            }
            else
            {
                finalRatio = wRatio;
            }

            //Will keep the image ratio maintained.
            int width = (int)(imgWidth * finalRatio);
            int height = (int)(imgHeight * finalRatio);

            return GetImage(imgToResize, width, height);
        }

        /// <summary>
        /// Draw the image at the given size
        /// </summary>
        /// <param name="imgToResize">Image to resize</param>
        /// <param name="destWidth">width of the new image</param>
        /// <param name="destHeight">heith of the new image</param>
        /// <returns></returns>
        private static Image GetImage(Image imgToResize, int destWidth, int destHeight)
        {
            Bitmap newImage = null;

            // When either dimension truncated to 0 no bitmap is created and the method returns
            // null.
            if (destWidth > 0 && destHeight > 0)
            {
                newImage = new Bitmap(destWidth, destHeight);
                Graphics g = Graphics.FromImage(newImage);
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
                g.Dispose();
            } 
            
            return (Image)newImage;
        }

    }
}
