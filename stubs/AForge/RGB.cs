// Stand-in for AForge.Imaging.RGB (AForge.NET): a colour's red, green, blue and alpha components.
using System.Drawing;

namespace AForge.Imaging
{
    public class RGB
    {
        public byte Red;
        public byte Green;
        public byte Blue;
        public byte Alpha;

        public RGB(Color color)
        {
            Red = color.R;
            Green = color.G;
            Blue = color.B;
            Alpha = color.A;
        }
    }
}
