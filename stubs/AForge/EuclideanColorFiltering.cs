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

        public EuclideanColorFiltering(RGB center, short radius)
        {
            this.center = center;
            this.radius = radius;
        }

        public Bitmap Apply(Bitmap image)
        {
            int r2 = radius * radius;
            return PixelBuffer.BlackensOutside(image, (r, g, b) =>
                (r - center.Red) * (r - center.Red) + (g - center.Green) * (g - center.Green) + (b - center.Blue) * (b - center.Blue) <= r2);
        }
    }
}
