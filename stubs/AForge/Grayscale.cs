// Stand-in for AForge.Imaging.Filters.Grayscale (AForge.NET): colour to 8bpp grey conversion with
// per-channel weights; the result is an 8bpp indexed bitmap with the grey palette.
using System.Drawing;
using System.Drawing.Imaging;

namespace AForge.Imaging.Filters
{
    public class Grayscale : IFilter
    {
        public static class CommonAlgorithms
        {
            /// <summary>R-Y algorithm: weights 0.5, 0.419, 0.081.</summary>
            public static readonly Grayscale RMY = new Grayscale(0.5000, 0.4190, 0.0810);
        }

        private readonly double coefR;
        private readonly double coefG;
        private readonly double coefB;

        public Grayscale(double cr, double cg, double cb)
        {
            coefR = cr;
            coefG = cg;
            coefB = cb;
        }

        /// <summary>
        /// grey = cr*R + cg*G + cb*B for each pixel. An image that is already 8bpp grey is copied.
        /// </summary>
        public Bitmap Apply(Bitmap image)
        {
            if (PixelBuffer.IsGrey(image))
                return PixelBuffer.Read(image).ToBitmap(image);

            Bitmap fonte = PixelBuffer.AsColour(image);
            PixelBuffer src = PixelBuffer.Read(fonte);
            PixelBuffer dst = new PixelBuffer
            {
                Width = src.Width,
                Height = src.Height,
                BytesPerPixel = 1,
                Format = PixelFormat.Format8bppIndexed,
                Stride = (src.Width + 3) & ~3
            };
            dst.Data = new byte[dst.Stride * dst.Height];
            for (int y = 0; y < src.Height; y++)
            {
                int s = y * src.Stride, d = y * dst.Stride;
                for (int x = 0; x < src.Width; x++, s += src.BytesPerPixel, d++)
                {
                    dst.Data[d] = (byte)(coefR * src.Data[s + 2] + coefG * src.Data[s + 1] + coefB * src.Data[s]);
                }
            }
            if (!ReferenceEquals(fonte, image)) fonte.Dispose();
            return dst.ToBitmap(image);
        }
    }
}
