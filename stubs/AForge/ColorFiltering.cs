// Stand-in for AForge.Imaging.Filters.ColorFiltering (AForge.NET): keeps the pixels whose R, G and
// B all lie inside the given ranges and fills the rest with black.
using System.Drawing;

namespace AForge.Imaging.Filters
{
    public class ColorFiltering : IFilter
    {
        private readonly IntRange red, green, blue;

        public ColorFiltering(IntRange red, IntRange green, IntRange blue)
        {
            this.red = red;
            this.green = green;
            this.blue = blue;
        }

        public Bitmap Apply(Bitmap image) =>
            PixelBuffer.BlackensOutside(image, (r, g, b) => red.IsInside(r) && green.IsInside(g) && blue.IsInside(b));
    }
}
