// Stand-in for AForge.Imaging.Filters.SobelEdgeDetector (AForge.NET): Sobel edge magnitude of an
// 8bpp grey image, |Gx| + |Gy| capped at 255, scaled so the strongest edge is 255.
using System;
using System.Drawing;

namespace AForge.Imaging.Filters
{
    public class SobelEdgeDetector : IFilter
    {
        /// <summary>
        /// The one-pixel border is left black; every inner pixel gets the Sobel magnitude of its
        /// 3x3 neighbourhood, and the result is stretched so its maximum is 255. A colour image is
        /// first converted to grey with the RMY weights.
        /// </summary>
        public Bitmap Apply(Bitmap image)
        {
            Bitmap cinza = PixelBuffer.IsGrey(image) ? image : Grayscale.CommonAlgorithms.RMY.Apply(image);
            PixelBuffer src = PixelBuffer.Read(cinza);
            PixelBuffer dst = src.CloneEmpty();
            int w = src.Width, h = src.Height, st = src.Stride;
            byte[] p = src.Data;
            int max = 0;
            for (int y = 1; y < h - 1; y++)
            {
                for (int x = 1; x < w - 1; x++)
                {
                    int i = y * st + x;
                    int gx = (p[i - st + 1] + 2 * p[i + 1] + p[i + st + 1]) - (p[i - st - 1] + 2 * p[i - 1] + p[i + st - 1]);
                    int gy = (p[i + st - 1] + 2 * p[i + st] + p[i + st + 1]) - (p[i - st - 1] + 2 * p[i - st] + p[i - st + 1]);
                    int g = Math.Min(255, Math.Abs(gx) + Math.Abs(gy));
                    dst.Data[i] = (byte)g;
                    if (g > max) max = g;
                }
            }
            if (max > 0 && max < 255)
            {
                double fator = 255.0 / max;
                for (int y = 1; y < h - 1; y++)
                    for (int x = 1; x < w - 1; x++)
                    {
                        int i = y * st + x;
                        dst.Data[i] = (byte)(dst.Data[i] * fator);
                    }
            }
            if (!ReferenceEquals(cinza, image)) cinza.Dispose();
            return dst.ToBitmap(image);
        }
    }
}
