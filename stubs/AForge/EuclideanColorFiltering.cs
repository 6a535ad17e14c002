// Stand-in for AForge.Imaging.Filters.EuclideanColorFiltering (AForge.NET): keeps the pixels whose
// colour lies within the radius (Euclidean distance in RGB) of the centre colour and fills the
// rest with black.
using System.Drawing;

namespace AForge.Imaging.Filters
{
    public class EuclideanColorFiltering : IFilter
    {
        private readonly RGB center;
        private readonly short radius;
        private readonly RGB fillColor = new RGB(Color.Black);

        public EuclideanColorFiltering(RGB center, short radius)
        {
            this.center = center;
            this.radius = radius;
        }

        public Bitmap Apply(Bitmap image)
        {
            Bitmap fonte = PixelBuffer.AsColour(image);
            PixelBuffer buf = PixelBuffer.Read(fonte);
            int r2 = radius * radius;
            for (int y = 0; y < buf.Height; y++)
            {
                int i = y * buf.Stride;
                for (int x = 0; x < buf.Width; x++, i += buf.BytesPerPixel)
                {
                    int dr = buf.Data[i + 2] - center.Red;
                    int dg = buf.Data[i + 1] - center.Green;
                    int db = buf.Data[i] - center.Blue;
                    bool dentro = dr * dr + dg * dg + db * db <= r2;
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
