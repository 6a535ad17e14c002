// Stand-in for C1.WPF.C1Chart.Axis (ComponentOne WPF chart): an axis' title, limits, units and log
// base (NaN for a linear axis); AutoMin/AutoMax tell whether the limits come from the data.
namespace C1.WPF.C1Chart
{
    public class Axis
    {
        public object Title { get; set; }

        public double Min { get; set; } = double.NaN;

        public double Max { get; set; } = double.NaN;

        public double MajorUnit { get; set; } = double.NaN;

        public double MinorUnit { get; set; } = double.NaN;

        public double LogBase { get; set; } = double.NaN;

        public bool AutoMin { get; set; } = true;

        public bool AutoMax { get; set; } = true;
    }
}
