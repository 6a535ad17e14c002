using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    /// <summary>
    /// Colour table: entry i is the colour drawn for identity (grey level or interval) i.
    /// </summary>
    public class VtCores
    {
        private readonly Color[] cores;

        public VtCores(IEnumerable<Color> coresEntrada)
        {
            cores = coresEntrada.ToArray();
        }

        /// <summary>
        /// One colour per point, with X, Y and Z read as R, G and B (0..255, rounded), as typed in
        /// a Planilha.
        /// </summary>
        public VtCores(IEnumerable<Point3D> colecaoPtr3dRGB)
            : this(colecaoPtr3dRGB.Select(p => Color.FromArgb((int)System.Math.Round(p.X), (int)System.Math.Round(p.Y), (int)System.Math.Round(p.Z))))
        {
        }

        public int Length => cores.Length;

        public Color this[int i]
        {
            get => cores[i];
            set => cores[i] = value;
        }
    }
}
