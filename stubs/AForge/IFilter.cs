// Stand-in for AForge.Imaging.Filters.IFilter (AForge.NET): a filter that returns a new image.
using System.Drawing;

namespace AForge.Imaging.Filters
{
    public interface IFilter
    {
        Bitmap Apply(Bitmap image);
    }
}
