// Stand-in for AForge.IntRange (AForge.NET): an inclusive integer range.
namespace AForge
{
    public struct IntRange
    {
        private readonly int min, max;

        public IntRange(int min, int max)
        {
            this.min = min;
            this.max = max;
        }

        public bool IsInside(int x) => x >= min && x <= max;
    }
}
