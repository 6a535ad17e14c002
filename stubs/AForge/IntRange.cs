// Stand-in for AForge.IntRange (AForge.NET): an inclusive integer range.
namespace AForge
{
    public struct IntRange
    {
        public int Min { get; set; }
        public int Max { get; set; }

        public IntRange(int min, int max)
        {
            Min = min;
            Max = max;
        }

        public bool IsInside(int x) => x >= Min && x <= Max;
    }
}
