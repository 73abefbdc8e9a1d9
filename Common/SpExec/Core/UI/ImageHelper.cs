using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SpExec.Core.UI
{
    /// <summary>Image operations of the windows (e.g. scaling images to the screen's DPI).</summary>
    public static class ImageHelper
    {
        /// <summary>A copy of the bitmap with width and height multiplied by the scale factor.</summary>
        public static Bitmap ResizeBitmap(Bitmap bitmap, float scaleFactor)
        {
            int width = Math.Max(1, (int)Math.Round(bitmap.Width * scaleFactor));
            int height = Math.Max(1, (int)Math.Round(bitmap.Height * scaleFactor));
            Bitmap result = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(bitmap, 0, 0, width, height);
            }
            return result;
        }
    }
}
