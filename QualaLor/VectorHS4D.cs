/*
 * Represents a four-coordinate vector of doubles whose arithmetic acts on x, y and z while mostly
 * carrying w through unchanged, and uses it for optical ray directions. The dot product, cross
 * product and scaling operators build Reflect, which in turn serves Transmit. Transmit works on
 * normalized copies of its inputs, orients the normal against the ray, and applies Snell's law.
 * When no refracted ray exists, Transmit returns a reflection instead.
 */
using System;

namespace QualaLor
{
    /// <summary>
    /// Vector HS com quatro dimensões; última coordenada associada a quadri-posição.
    /// </summary>
    public class VectorHS4D
    {
        /// <summary>
        /// The constructors set w to 1 unless it is given explicitly, and most operators copy w
        /// from the left operand instead of combining the two values.
        /// </summary>
        public double x, y, z, w;

        public VectorHS4D()
        {
            x = 0;
            y = 0;
            z = 0;
            w = 1;
        }

        public VectorHS4D(VectorHS4D vhs)
        {
            x = vhs.x;
            y = vhs.y;
            z = vhs.z;
            w = vhs.w;
        }

        public VectorHS4D(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            w = 1;
        }

        public VectorHS4D(double x, double y, double z, double w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public VectorHS4D(System.Windows.Media.Media3D.Point4D ptr4d)
        {
            x = ptr4d.X;
            y = ptr4d.Y;
            z = ptr4d.Z;
            w = ptr4d.W;
        }

        public override string ToString()
        {
            return string.Format("({0},{1},{2},{3})", x, y, z, w);
        }

        /// <summary>
        /// Equality is an exact comparison of all four doubles, w included, with no tolerance for
        /// rounding.
        /// </summary>
        public override bool Equals(Object objhs)
        {
            VectorHS4D vhs = objhs as VectorHS4D;
            if ((System.Object)vhs == null)
                return false;

            if (vhs.x == x && vhs.y == y && vhs.z == z && vhs.w == w)
                return true;
            else
                return false;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode() ^ w.GetHashCode();
        }

        public static VectorHS4D operator +(VectorHS4D vhse, VectorHS4D vhsd)
        {
            return new VectorHS4D(vhse.x + vhsd.x, vhse.y + vhsd.y, vhse.z + vhsd.z, vhse.w);
        }

        public static VectorHS4D operator -(VectorHS4D vhse, VectorHS4D vhsd)
        {
            return new VectorHS4D(vhse.x - vhsd.x, vhse.y - vhsd.y, vhse.z - vhsd.z, vhse.w);
        }

        /// <summary>
        /// Dot product over x, y and z only, so w never affects the result.
        /// </summary>
        public static double operator *(VectorHS4D vhse, VectorHS4D vhsd)
        {
            return vhse.x * vhsd.x + vhse.y * vhsd.y + vhse.z * vhsd.z;
        }

        public static VectorHS4D operator *(double valor, VectorHS4D vhsd)
        {
            return new VectorHS4D(valor * vhsd.x, valor * vhsd.y, valor * vhsd.z, vhsd.w);
        }

        public static VectorHS4D operator *(VectorHS4D vhse, double valor)
        {
            return new VectorHS4D(valor * vhse.x, valor * vhse.y, valor * vhse.z, vhse.w);
        }

        /// <summary>
        /// Cross product over x, y and z; for example (1,0,0)^(0,1,0) gives (0,0,1), with w taken
        /// from the left operand.
        /// </summary>
        public static VectorHS4D operator ^(VectorHS4D vhse, VectorHS4D vhsd)
        {
            VectorHS4D vec4d = new VectorHS4D();

            vec4d.x = vhse.y * vhsd.z - vhse.z * vhsd.y;
            vec4d.y = vhse.z * vhsd.x - vhse.x * vhsd.z;
            vec4d.z = vhse.x * vhsd.y - vhse.y * vhsd.x;
            vec4d.w = vhse.w;

            return vec4d;
        }

        /// <summary>
        /// Component-wise product, and the only operator that also multiplies the two w values.
        /// </summary>
        public static VectorHS4D operator %(VectorHS4D vhse, VectorHS4D vhsd)
        {
            VectorHS4D vec4d = new VectorHS4D();

            vec4d.x = vhse.x * vhsd.x;
            vec4d.y = vhse.y * vhsd.y;
            vec4d.z = vhse.z * vhsd.z;
            vec4d.w = vhse.w * vhsd.w;

            return vec4d;
        }

        public static VectorHS4D operator /(VectorHS4D vhse, double valor)
        {
            return new VectorHS4D(vhse.x / valor, vhse.y / valor, vhse.z / valor, vhse.w);
        }

        public static VectorHS4D operator -(VectorHS4D vhs)
        {
            return new VectorHS4D(-vhs.x, -vhs.y, -vhs.z, vhs.w);
        }

        /// <summary>
        /// Returns the same instance rather than a copy, so calling Normalize on the result also
        /// changes the operand.
        /// </summary>
        public static VectorHS4D operator +(VectorHS4D vhs)
        {
            return vhs;
        }

        public VectorHS4D Clone()
        {
            return new VectorHS4D(x, y, z, w);
        }

        public double Norm()
        {
            return Math.Sqrt(x * x + y * y + z * z);
        }

        /// <summary>
        /// Normalizes in place over x, y and z; a zero-length vector is left unchanged instead of
        /// being divided by zero.
        /// </summary>
        public void Normalize()
        {
            double norma = Norm();

            if (norma != 0)
            {
                x = x / norma;
                y = y / norma;
                z = z / norma;
            }
        }

        public static VectorHS4D Reflect(VectorHS4D vhse, VectorHS4D vhsd)
        {
            // Computes 2(a·n)n − a, which mirrors a about n when n has unit length; for a=(1,1,0)
            // and n=(0,1,0) it gives (-1,1,0).
            return 2 * (vhse * vhsd) * vhsd - vhse;
        }

        /// <summary>
        /// Transmite a direção do vector de incidência no eixo ótico, utilizando a Lei de Snell.
        /// Este método não utiliza a simplificação da aproximação paraxial; portanto, considera
        /// todos os ângulos de difração.
        /// </summary>
        /// <param name="vhse">Vector de incidência no eixo ótico</param>
        /// <param name="vhsd">Vector da normal à superfície no ponto de incidência</param>
        /// <param name="valor1">Valor do índice de refração do meio de incidência</param>
        /// <param name="valor2">Valor do índice de refração do meio de transmissão</param>
        public static VectorHS4D Transmit(VectorHS4D vhse, VectorHS4D vhsd, double valor1, double valor2)
        {
            // Cloning keeps the caller's vectors from being normalized in place.
            VectorHS4D ve = vhse.Clone();
            VectorHS4D vd = vhsd.Clone();
            ve.Normalize();
            vd.Normalize();

            double aux;
            double cosangi = vd * ve;
            // A positive cosine means the ray travels along the normal's side, so the normal is
            // flipped to oppose it and the indices are swapped for the reverse crossing.
            if (cosangi > 0)
            {
                vd = -vd;
                aux = valor1;
                valor1 = valor2;
                valor2 = aux;
            }

            aux = valor1 / valor2;
            cosangi = vd * ve;
            // After the flip cosangi is at most zero, so cosangt equals the index ratio times the
            // cosine of the incidence angle.
            double cosangt = -cosangi * aux;
            // Expands to 1 − ratio²(1 − cos²θi), which is cos²θt; for ratio 1.5 and cosθi 0.5 it
            // is −0.6875, so total internal reflection occurs.
            double valtrigono = 1.0 + (cosangt - aux) * (cosangt + aux);

            if (valtrigono < 0)
                return Reflect(-ve, vd);
            else
            {
                valtrigono = Math.Sqrt(valtrigono);
                // Refracted direction ratio·d + (ratio·cosθi − cosθt)·n; at normal incidence
                // (0,0,1) with normal (0,0,-1) and ratio 2/3 it stays (0,0,1).
                VectorHS4D vrefp = aux * ve + (cosangt - valtrigono) * vd;
                vrefp.Normalize();
                return vrefp;
            }
        }
    }
}
