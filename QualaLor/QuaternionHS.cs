/*
 * Represents a quaternion as four public doubles, with x, y and z as the vector part and w as the
 * scalar part, and supplies the arithmetic and conversions needed to use it as a 3D rotation.
 * Values come in from an axis and an angle in degrees, from raw components, or from WPF Point4D
 * and Quaternion values. Operators combine them into new instances, except unary plus. Results
 * leave as a 4x4 MatrixHS, as a blend of two rotations through Slerp, or as text. Normalize is the
 * only method that changes an instance in place.
 */
using System;
using System.Windows.Media.Media3D;

namespace QualaLor {
    public class QuaternionHS {

        #region PARAMETROS PUBLICOS

        /// <summary>
        /// X Value
        /// </summary>
        public double x;

        /// <summary>
        /// Y value
        /// </summary>
        public double y;

        /// <summary>
        /// Z value
        /// </summary>
        public double z;

        /// <summary>
        /// W value
        /// </summary>
        public double w;

        #endregion PARAMETROS PUBLICOS

        #region CONSTRUTORES

        /// <summary>
        /// default
        /// </summary>
        public QuaternionHS() {
            // The default is the identity rotation (0,0,0,1), not the zero quaternion, so
            // ToMatrixHS turns it into the identity matrix.
            x = 0;
            y = 0;
            z = 0;
            w = 1;
        }

        /// <summary>
        /// Construtor com eixo e angulo
        /// </summary>
        public QuaternionHS(VectorHS4D vhsAxis, double thetaGraus) {
            VectorHS4D vhsAxisCopia = vhsAxis.Clone();

            // The axis is normalized before use so that the components depend only on its
            // direction; for example, axis (0,0,5) at 90 degrees gives about (0,0,0.7071,0.7071).
            vhsAxisCopia.Normalize();

            // Degrees are converted to radians, and the half angle is used because a quaternion
            // rotates vectors by twice the angle it encodes.
            double thetaRad = thetaGraus * (Math.PI / 180.0);
            double sinHalfTheta = Math.Sin(thetaRad / 2);
            double cosHalfTheta = Math.Cos(thetaRad / 2);

            x = vhsAxisCopia.x * sinHalfTheta;
            y = vhsAxisCopia.y * sinHalfTheta;
            z = vhsAxisCopia.z * sinHalfTheta;
            w = cosHalfTheta;
        }

        /// <summary>
        /// Construtor com componentes individuais como argumentos
        /// </summary>
        public QuaternionHS(double x, double y, double z, double w) {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        /// <summary>
        /// Constructor com ponto 4d Media como argumento
        /// </summary>
        public QuaternionHS(Point4D ptr4dMVS) {
            // Point4D and the WPF Quaternion below use the same layout, so components map field to
            // field.
            this.x = ptr4dMVS.X;
            this.y = ptr4dMVS.Y;
            this.z = ptr4dMVS.Z;
            this.w = ptr4dMVS.W;
        }

        /// <summary>
        /// Construtor com parametro System.Windows.Media.Media3D.Quaternion
        /// </summary>
        public QuaternionHS(Quaternion qMVS) {
            this.x = qMVS.X;
            this.y = qMVS.Y;
            this.z = qMVS.Z;
            this.w = qMVS.W;
        }

        #endregion CONSTRUTORES

        #region METODOS SOBRESCRITOS

        public override bool Equals(object objqhs) {
            // Equality compares components exactly, so q and -q are not equal although they
            // describe the same rotation, and neither are values that differ only by rounding.
            QuaternionHS qhsComp = objqhs as QuaternionHS;

            if (qhsComp == null) {
                return false;
            } else if (qhsComp.x == this.x && qhsComp.y == this.y && qhsComp.z == this.z && qhsComp.w == this.w) {
                return true;
            } else {
                return false;
            }
        }

        public override int GetHashCode() {
            return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode() ^ w.GetHashCode();
        }

        #endregion METODOS SOBRESCRITOS

        #region OPERADORES SOBRECARREGADOS

        public static QuaternionHS operator +(QuaternionHS qhse, QuaternionHS qhsd) {
            QuaternionHS qhsReturn = new QuaternionHS(qhse.x + qhsd.x, qhse.y + qhsd.y, qhse.z + qhsd.z, qhse.w + qhsd.w);
            return qhsReturn;
        }

        public static QuaternionHS operator -(QuaternionHS qhse, QuaternionHS qhsd) {
            QuaternionHS qhsReturn = new QuaternionHS(qhse.x - qhsd.x, qhse.y - qhsd.y, qhse.z - qhsd.z, qhse.w - qhsd.w);
            return qhsReturn;
        }

        public static QuaternionHS operator *(QuaternionHS qhse, QuaternionHS qhsd) {
            // This is the Hamilton product: the vector part is cross(e,d) + d.w*e + e.w*d, and the
            // scalar part is e.w*d.w minus the dot product. It is not commutative:
            // (1,0,0,0)*(0,1,0,0) gives (0,0,1,0), while swapping the operands gives (0,0,-1,0).
            QuaternionHS qhsReturn = new QuaternionHS() {
                x = qhse.y * qhsd.z - qhse.z * qhsd.y + qhsd.w * qhse.x + qhse.w * qhsd.x,
                y = qhse.z * qhsd.x - qhse.x * qhsd.z + qhsd.w * qhse.y + qhse.w * qhsd.y,
                z = qhse.x * qhsd.y - qhse.y * qhsd.x + qhsd.w * qhse.z + qhse.w * qhsd.z,
                w = qhse.w * qhsd.w - qhse.x * qhsd.x - qhse.y * qhsd.y - qhse.z * qhsd.z
            };
            return qhsReturn;
        }

        public static QuaternionHS operator +(QuaternionHS qhse, double valor) {
            // A scalar acts as a quaternion with a zero vector part, so adding or subtracting it
            // touches only w.
            QuaternionHS qhsReturn = new QuaternionHS(qhse.x, qhse.y, qhse.z, qhse.w + valor);
            return qhsReturn;
        }

        public static QuaternionHS operator -(QuaternionHS qhse, double valor) {
            QuaternionHS qhsReturn = new QuaternionHS(qhse.x, qhse.y, qhse.z, qhse.w - valor);
            return qhsReturn;
        }

        public static QuaternionHS operator *(QuaternionHS qhse, double valor) {
            QuaternionHS qhsReturn = new QuaternionHS(valor * qhse.x, valor * qhse.y, valor * qhse.z, valor * qhse.w);
            return qhsReturn;
        }

        public static QuaternionHS operator *(double valor, QuaternionHS qhsd) {
            QuaternionHS qhsReturn = new QuaternionHS(qhsd.x * valor, qhsd.y * valor, qhsd.z * valor, qhsd.w * valor);
            return qhsReturn;
        }

        public static QuaternionHS operator +(double valor, QuaternionHS qhsd) {
            QuaternionHS qhsReturn = new QuaternionHS(qhsd.x, qhsd.y, qhsd.z, qhsd.w + valor);
            return qhsReturn;
        }

        public static QuaternionHS operator -(double valor, QuaternionHS qhsd) {
            // This computes valor minus q, so the vector part is negated and w becomes valor - w.
            QuaternionHS qhsReturn = new QuaternionHS(-qhsd.x, -qhsd.y, -qhsd.z, valor - qhsd.w);
            return qhsReturn;
        }

        public static QuaternionHS operator /(QuaternionHS qhse, double valor) {
            QuaternionHS qhsReturn = new QuaternionHS(qhse.x / valor, qhse.y / valor, qhse.z / valor, qhse.w / valor);
            return qhsReturn;
        }

        public static QuaternionHS operator -(QuaternionHS qhse) {
            QuaternionHS qhsReturn = new QuaternionHS(-qhse.x, -qhse.y, -qhse.z, -qhse.w);
            return qhsReturn;
        }

        public static QuaternionHS operator +(QuaternionHS qhse) {
            // Returns the same instance, not a copy, so later writes to the result's public fields
            // also change the operand.
            return qhse;
        }

        #endregion OPERADORES SOBRECARREGADOS

        #region METODOS PUBLICOS

        /// <summary>
        /// Clone the current QuaternionHS
        /// </summary>
        /// <returns>A copy of th QuaternionHS</returns>
        public QuaternionHS Clone() {
            return new QuaternionHS(this.x, this.y, this.z, this.w);
        }

        /// <summary>
        /// Gera a matriz de rotação correspondente a este quaternion
        /// </summary>
        /// <returns>MatrixHS</returns>
        public MatrixHS ToMatrixHS() {
            // norm here is the squared length and s = 2/norm, so a non-unit quaternion still
            // yields a pure rotation because its length cancels. A zero quaternion gives s = 0 and
            // the identity matrix.
            double xx, yy, zz,
                 xy, xz, xw,
                 yz, yw, zw,
                 norm = x * x + y * y + z * z + w * w,
                 s = (norm == 0f) ? 0f : (2 / norm);

            MatrixHS matHS = new MatrixHS();

            // The factor s is folded into the products. xx, yy and zz are squared last because the
            // cross terms need their scaled values first.
            xx = x * (s);
            yy = y * (s);
            zz = z * (s);
            xy = x * (yy);
            xz = x * (zz);
            xw = w * (xx);
            yz = y * (zz);
            yw = w * (yy);
            zw = w * (zz);
            xx = x * (xx);
            yy = y * (yy);
            zz = z * (zz);

            // For 90 degrees about z, (0,0,0.7071,0.7071), s is 2, zw is 1 and zz is 1. So [0,0]
            // is 0, [1,0] is 1, [0,1] is -1, [1,1] is 0 and [2,2] is 1.
            matHS[0, 0] = (1.0 - (yy + zz));
            matHS[1, 0] = (xy + zw);
            matHS[2, 0] = (xz - yw);

            matHS[0, 1] = (xy - zw);
            matHS[1, 1] = (1.0 - (xx + zz));
            matHS[2, 1] = (yz + xw);

            matHS[0, 2] = (xz + yw);
            matHS[1, 2] = (yz - xw);
            matHS[2, 2] = (1.0 - (xx + yy));

            // The fourth row and column are set to 0,0,0,1, so the matrix carries no translation
            // or projection.
            matHS[0, 3] = 0;
            matHS[1, 3] = 0;
            matHS[2, 3] = 0;
            matHS[3, 3] = 1;

            matHS[3, 0] = 0;
            matHS[3, 1] = 0;
            matHS[3, 2] = 0;
            return matHS;
        }

        /// <summary>
        /// Conjugado complexo
        /// </summary>
        /// <returns>O conjugado do QuaternionHS atual</returns>
        public QuaternionHS Conj() {
            // For a unit quaternion, the conjugate is also the inverse rotation.
            return new QuaternionHS(-this.x, -this.y, -this.z, this.w);
        }

        /// <summary>
        /// Spherical Interpolation interpola esfericamente entre dois quaternions
        /// </summary>
        /// <param name="p">Primeiro Quaternion</param>
        /// <param name="q">Segundo quaternion</param>
        /// <param name="t">Parametro de interpolação entre os quaternions</param>
        public static QuaternionHS Slerp(QuaternionHS p, QuaternionHS q, double t) {
            #region REFERENCIAS

            // From http://www.gamedev.net/reference/articles/article1095.asp

            #endregion REFERENCIAS

            // Checa se tem alguma inversão na rotação
            if (p.Dist(q) > p.Dist(-q)) {
                // Since |p-q|² - |p+q|² = -4 p·q, the distance test flips q exactly when p·q < 0.
                // After this step cosom below is never negative, and the blend follows the shorter
                // arc.
                q = -q;
            }

            double a, b;

            // Calc cossine theta
            QuaternionHS r = new QuaternionHS();
            // cosom is the 4D dot product; it is the cosine of the angle between p and q only when
            // both have unit length.
            double cosom = p.x * q.x + p.y * q.y + p.z * q.z + p.w * q.w;
            double epsilon = 0.0000001;

            // Calcula coeficiente (baseado no angulo de diferença e rotação interpolada).
            if (1.0 + cosom > epsilon) {
                // When cosom is within 1e-7 of 1, sinom would be near zero, so linear weights
                // replace the sine ratios.
                if (1.0 - cosom > epsilon) {
                    // Valores comuns
                    double omega = Math.Acos(cosom);
                    double sinom = Math.Sin(omega);
                    // At t = 0, a = 1 and b = 0, which gives p. At t = 1 the result is q. With
                    // cosom = 0 and t = 0.5, omega is π/2 and a = b ≈ 0.7071.
                    a = Math.Sin((1 - t) * omega) / sinom;
                    b = Math.Sin(t * omega) / sinom;
                }
                else {
                    // Quando os quaternions estão muito próximos usamos interpolação linear
                    a = 1 - t;
                    b = t;
                }

                // The blend is not renormalized, so the linear branch can return a quaternion
                // slightly shorter than unit length.
                r.x = a * p.x + b * q.x;
                r.y = a * p.y + b * q.y;
                r.z = a * p.z + b * q.z;
                r.w = a * p.w + b * q.w;
            }
            else {
                // Se os quaternions estão opostos não podemos gerar um caminho nem um eixo
                r.x = -p.y;
                // (-p.y, p.x, -p.w, p.z) is perpendicular to p in 4D because its dot product with
                // p cancels term by term. x, y and z are then blended from p toward it over a
                // quarter turn.
                r.y = p.x;
                r.z = -p.w;
                r.w = p.z;

                a = Math.Sin((1 - t) * Math.PI / 2);
                b = Math.Sin(t * Math.PI / 2);

                r.x = a * p.x + b * r.x;
                r.y = a * p.y + b * r.y;
                r.z = a * p.z + b * r.z;
            }
            return r;
        }

        public double Dist(QuaternionHS qhs) {
            // Distance is the 4D Euclidean length of the difference; Slerp uses it to pick between
            // q and -q.
            return (this - qhs).Norm();
        }

        /// <summary>
        /// Norma do Quaternion
        /// </summary>
        /// <returns>Norma do vetor</returns>
        public double Norm() {
            return Math.Sqrt(x * x + y * y + z * z + w * w);
        }

        /// <summary>
        /// Normaliza os componentes do Quaternion
        /// </summary>
        public void Normalize() {

            double norm = this.Norm();

            // Divides in place, so (0,0,3,4), with norm 5, becomes (0,0,0.6,0.8).
            this.x /= norm;
            this.y /= norm;
            this.z /= norm;
            this.w /= norm;
        }

        /// <summary>
        /// Converte um QuaternionHS para string
        /// </summary>
        /// <returns>string com valores do Quaternions</returns>
        public override string ToString() {
            // Numbers use the current culture's formatting, so the identity prints as (0,0,0,1).
            return $"({x},{y},{z},{w})";
        }
        #endregion METODOS PUBLICOS
    }

}
