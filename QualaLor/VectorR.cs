using System.Collections.Generic;
using System.Linq;

namespace QualaLor
{
    /// <summary>
    /// Real vector used by the linear systems, the least-squares fits and the dose tables.
    /// </summary>
    public class VectorR
    {
        public double[] vector;

        /// <summary>
        /// A vector of n zeros.
        /// </summary>
        public VectorR(int n)
        {
            vector = new double[n];
        }

        public double this[int i]
        {
            get => vector[i];
            set => vector[i] = value;
        }

        public int GetSize() => vector.Length;

        /// <summary>
        /// The values are copied, so later changes to the list do not reach the vector.
        /// </summary>
        public static VectorR ToVectorR(IEnumerable<double> valores)
        {
            double[] vt = valores.ToArray();
            VectorR vtr = new VectorR(vt.Length);
            System.Array.Copy(vt, vtr.vector, vt.Length);
            return vtr;
        }

        /// <summary>
        /// A copy of the elements.
        /// </summary>
        public static double[] ToArray1DR(VectorR vtr) => (double[])vtr.vector.Clone();
    }
}
