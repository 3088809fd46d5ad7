/*
 * Scales an image file to fit inside a fixed Width×Height canvas without changing its aspect
 * ratio, centres it on a background of fillColor, and saves the result as a 24-bit JPEG with the
 * given resolution. A single static method does the whole job: load the file, pick one scale
 * factor from the tighter axis, split the spare space on the other axis evenly, draw with bicubic
 * interpolation, then save.
 */
namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    
    public class ImageManagement
    {

        public static void FixedSize(string originalImagePath, string newImagePath, int Width, int Height,
                                     Color fillColor, float hResolution, float vResolution)
        {
            using (Image originalImage = Image.FromFile(originalImagePath))
            {
                int originalImage_w = originalImage.Width;
                int originalImage_h = originalImage.Height;

                int originalImage_x = 0;
                int originalImage_y = 0;

                int paintTo_x = 0;
                int paintTo_y = 0;

                float percentagBased = 0;
                float widthPercentage = 0;
                float heightPercentage = 0;

                // Each ratio is target size over source size, and the smaller one is used so the
                // whole picture fits. For example, a 400×200 source into 100×100 gives 0.25 and
                // 0.5, so 0.25 wins and the drawn image is 100×50.
                widthPercentage = (float)Width / (float)originalImage_w;
                heightPercentage = (float)Height / (float)originalImage_h;
                if (heightPercentage < widthPercentage)
                {
                    percentagBased = heightPercentage;
                    paintTo_x = Convert.ToInt16((Width - (originalImage_w * percentagBased)) / 2);
                }
                else
                {
                    percentagBased = widthPercentage;
                    // Continuing that example, the spare height is split evenly: (100 - 50) / 2 =
                    // 25. When the ratios are equal, this branch runs and the offset is 0.
                    paintTo_y = Convert.ToInt16((Height - (originalImage_h * percentagBased)) / 2);
                }

                // The casts truncate toward zero, so the drawn area can come up a pixel short, and
                // that strip keeps fillColor.
                int paintToImage_w = (int)(originalImage_w * percentagBased);
                int paintToImage_h = (int)(originalImage_h * percentagBased);

                using (Bitmap dstImage = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
                {
                    {
                        dstImage.SetResolution(hResolution, vResolution);

                        Graphics grPhoto = Graphics.FromImage(dstImage);
                        // Clearing first paints the bands that DrawImage leaves uncovered.
                        grPhoto.Clear(fillColor);
                        grPhoto.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                        grPhoto.DrawImage(originalImage
                            , new Rectangle(paintTo_x, paintTo_y, paintToImage_w, paintToImage_h),
                            new Rectangle(originalImage_x, originalImage_y, originalImage_w, originalImage_h),
                            GraphicsUnit.Pixel);

                        grPhoto.Dispose();

                        dstImage.Save(newImagePath, ImageFormat.Jpeg);
                        dstImage.Dispose();
                    }
                }
            }
        }

    }
}
