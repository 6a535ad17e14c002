// Stand-in for AForge.Imaging.Filters.ColorFiltering (AForge.NET): keeps the pixels whose R, G and
// B all lie inside the given ranges and fills the rest with black.
using System.Drawing;

namespace AForge.Imaging.Filters
{
    public class ColorFiltering : IFilter
    {
        private readonly IntRange red, green, blue;
        private readonly RGB fillColor = new RGB(Color.Black);

        public ColorFiltering(IntRange red, IntRange green, IntRange blue)
        {
            this.red = red;
            this.green = green;
            this.blue = blue;
        }

        public Bitmap Apply(Bitmap image)
        {
            Bitmap fonte = PixelBuffer.AsColour(image);
            PixelBuffer buf = PixelBuffer.Read(fonte);
            for (int y = 0; y < buf.Height; y++)
            {
                int i = y * buf.Stride;
                for (int x = 0; x < buf.Width; x++, i += buf.BytesPerPixel)
                {
                    bool dentro = red.IsInside(buf.Data[i + 2]) && green.IsInside(buf.Data[i + 1]) && blue.IsInside(buf.Data[i]);
                    if (!dentro)
                    {
                        buf.Data[i + 2] = fillColor.Red;
                        buf.Data[i + 1] = fillColor.Green;
                        buf.Data[i] = fillColor.Blue;
                    }
                }
            }
            Bitmap saida = buf.ToBitmap(image);
            if (!ReferenceEquals(fonte, image)) fonte.Dispose();
            return saida;
        }
    }
}
