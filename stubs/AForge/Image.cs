// Stand-in for AForge.Imaging.Image (AForge.NET): Clone copies a bitmap into a new pixel format.
using System.Drawing;
using System.Drawing.Imaging;

namespace AForge.Imaging
{
    public static class Image
    {
        /// <summary>
        /// Draws the source into a new bitmap of the requested (non-indexed) format, at the
        /// source's size and resolution.
        /// </summary>
        public static Bitmap Clone(Bitmap source, PixelFormat format)
        {
            Bitmap bmp = new Bitmap(source.Width, source.Height, format);
            if (source.HorizontalResolution > 0 && source.VerticalResolution > 0)
                bmp.SetResolution(source.HorizontalResolution, source.VerticalResolution);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.DrawImage(source, 0, 0, source.Width, source.Height);
            }
            return bmp;
        }
    }
}
