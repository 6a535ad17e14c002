// Stand-in for AForge.Imaging.RGB (AForge.NET): a colour's red, green and blue components.
using System.Drawing;

namespace AForge.Imaging
{
    public class RGB
    {
        public byte Red;
        public byte Green;
        public byte Blue;

        public RGB(Color color)
        {
            Red = color.R;
            Green = color.G;
            Blue = color.B;
        }
    }
}
