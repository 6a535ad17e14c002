/*
 * Holds an ordered list of WPF Point4D values and offers static helpers that build points from
 * Size pairs, Point3D values, text boxes or table rows, and turn points back into strings, rows
 * and tables. The instance methods walk the list in order and wrap each point as a row, either a
 * CLinhaWF for a CTabelaMista or a CLinhaWPF4 for WPF display. ObtemTabelaDeFrequencias builds a
 * histogram in which each point holds a class's lower bound, upper bound, count and density.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    public class CListPoint4D : List<Point4D>
    {
        public static string ToString(Point4D ptr4dEntrada, char cSeparador)
        {
            // The empty string after X makes the first + a string concatenation; without it the
            // double and the char would be added numerically.
            return ptr4dEntrada.X + "" + cSeparador + ptr4dEntrada.Y + cSeparador + "" + ptr4dEntrada.Z + cSeparador + "" + ptr4dEntrada.W;
        }
        public static Size ToSizeWPF(Point4D ptr4d, int nLargura, int nAltura)
        {
            double[] valores = CConverteWPF.ToArray1DR(ptr4d);
            // nLargura and nAltura are indices into the array, so they choose which components
            // become width and height. An out-of-range index throws, and the WPF Size constructor
            // rejects negative values.
            return new Size(valores[nLargura], valores[nAltura]);
        }
        public static CLinhaWF ToCLinhaWF(Point4D ptr4dEntrada)
        {
            return new CLinhaWF(ptr4dEntrada.X.ToString(), ptr4dEntrada.Y.ToString(), ptr4dEntrada.Z.ToString(), ptr4dEntrada.W.ToString());
        }
        public static Point4D ToPoint4D(Size szr2dXY, Size szr2dZW)
        {
            return new Point4D(szr2dXY.Width, szr2dXY.Height, szr2dZW.Width, szr2dZW.Height);
        }
        public static Point4D ToPoint4D(TextBox textBoxX, double y, TextBox textBoxZ, double w)
        {
            // X and Z are parsed from the text boxes, while y and w pass through unchanged.
            return new Point4D(CConverteWF.ToDouble(textBoxX), y, CConverteWF.ToDouble(textBoxZ), w);
        }
        public static Point4D ToPoint4D(double x, Point3D ptr3dyzw)
        {
            // The 3D point's components shift into Y, Z and W, and x fills the first slot.
            return new Point4D(x, ptr3dyzw.X, ptr3dyzw.Y, ptr3dyzw.Z);
        }
        public static Point4D ToPoint4D(double x, TextBox textBoxY, double z, TextBox textBoxW)
        {
            return new Point4D(x, CConverteWF.ToDouble(textBoxY), z, CConverteWF.ToDouble(textBoxW));
        }
        public static Point4D ToPoint4D(TextBox textBoxX, TextBox textBoxY, TextBox textBoxZ, TextBox textBoxW)
        {
            return new Point4D(CConverteWF.ToDouble(textBoxX), CConverteWF.ToDouble(textBoxY), CConverteWF.ToDouble(textBoxZ), CConverteWF.ToDouble(textBoxW));
        }

        public ArrayList ToArrayList()
        {
            // Each point becomes one CLinhaWF row, kept in list order.
            ArrayList lista = new ArrayList(Count);
            for (int i = 0; i < Count; i++)
            {
                lista.Add(ToCLinhaWF(this[i]));
            }
            return lista;
        }
        public CTabelaMista ToCTabelaWF()
        {
            return new CTabelaMista(this.ToArrayList());
        }
        public static CListPoint4D ToCListPoint4D(ArrayList lista, int nColunaXYZW0, char cSeparador)
        {
            CListPoint4D pts4d = new CListPoint4D();
            CLinhaWF linhaCorrente;
            for (int i = 0; i < lista.Count; i++)
            {
                // Every entry must be a CLinhaWF, because `as` gives null for any other type and
                // the next line then fails.
                linhaCorrente = lista[i] as CLinhaWF;
                pts4d.Add(linhaCorrente.ToPoint4D(nColunaXYZW0, cSeparador));
            }
            return pts4d;
        }
        public static void ObtemDadosControlesTextBox(CForm forma, Control.ControlCollection controlCollection, out double valor1, out double valor2, out double valor3, out double valor4)
        {
            // If the form's check returns true, no value is read and the method throws, asking the
            // user to fill in all input boxes.
            if (forma.ChecaLimpezaControlesText(controlCollection))
                throw new Exception("Preencha todas as caixas de texto de entrada!!!");

            SortedList<int, double> slistaValores = forma.ObtemIndicesEValoresTextBox(controlCollection, 4);

            // A SortedList gives its values in ascending key order, so valor1..valor4 follow the
            // sorted indices. At least four entries are needed.
            valor1 = slistaValores.Values[0];
            valor2 = slistaValores.Values[1];
            valor3 = slistaValores.Values[2];
            valor4 = slistaValores.Values[3];
        }
        public static CListPoint4D ObtemTabelaDeFrequencias(double[] vtrOcorrencias, double valorMin, double valorMax, double intervaloDeClasse)
        {
            List<double> vbreaks = new List<double>();

            // intervaloDeClasse must be positive for this loop to end. With min 0, max 10 and
            // interval 3, the breaks are 0,3,6,9,10, so the last class is narrower.
            double valCorrente = valorMin;

            while (valCorrente < valorMax)
            {
                vbreaks.Add(valCorrente);
                valCorrente += intervaloDeClasse;
            }
            vbreaks.Add(valorMax);
            // If valorMin >= valorMax, only valorMax is stored, there are no classes and the
            // result is empty.
            int[] vfreqs = new int[vbreaks.Count - 1];
            int n = vtrOcorrencias.Length;

            for (int i = 0; i < n; i++)
            {
                valCorrente = vtrOcorrencias[i];
                for (int j = 0; j < vfreqs.Length; j++)
                {
                    // Classes are half-open [inf, sup), except the last, which also takes valorMax.
                    // A value outside the range is not counted in any class.
                    if (valCorrente >= vbreaks[j] && (valCorrente < vbreaks[j + 1] || (j == vfreqs.Length - 1 && valCorrente == vbreaks[j + 1])))
                    {
                        vfreqs[j]++;
                        break;
                    }
                }
            }
            CListPoint4D pts4d = new CListPoint4D();
            double valBreakInf, valBreakSup;
            double frequencia, frequenciaRelativa;

            for (int i = 0; i < vfreqs.Length; i++)
            {
                valBreakInf = vbreaks[i];
                valBreakSup = vbreaks[i + 1];
                frequencia = vfreqs[i];
                // The count is divided by the interval width times the number of samples, which
                // gives a density. For example, 4 of 20 values with interval 5 gives 0.04. The
                // narrower last class still uses the full interval, and with no samples the result
                // is NaN.
                frequenciaRelativa = frequencia / (intervaloDeClasse * n);
                pts4d.Add(new Point4D(valBreakInf, valBreakSup, frequencia, frequenciaRelativa));
            }
            return pts4d;
        }
        public List<CLinhaWPF4> TabulacaoListaXY1Y2Y3_WPF(DimensionNames4D szs4dFormatosXYZW)
        {
            List<CLinhaWPF4> olistCTabela4 = new List<CLinhaWPF4>();
            for (int i = 0; i < this.Count; i++)
            {
                // X fills Energia and Y, Z and W fill FDA1 to FDA3, each formatted with its own
                // format string.
                olistCTabela4.Add(new CLinhaWPF4
                {
                    Energia = this[i].X.ToString(szs4dFormatosXYZW.STRX),
                    FDA1 = this[i].Y.ToString(szs4dFormatosXYZW.STRY),
                    FDA2 = this[i].Z.ToString(szs4dFormatosXYZW.STRZ),
                    FDA3 = this[i].W.ToString(szs4dFormatosXYZW.STRW)
                });
            }
            return olistCTabela4;
        }
        public static Point4D ToPoint4D(Point3D ptr3dXYZ, double w)
        {
            return new Point4D(ptr3dXYZ.X, ptr3dXYZ.Y, ptr3dXYZ.Z, w);
        }
        public CTabelaMista ToCTabelaWF_Fn(int ncd1, int ncd2, int ncd3, int ncd4)
        {
            CTabelaMista tbEntrada = new CTabelaMista(this.Count, 4);
            // The loop runs to the table's NLinhas and indexes this list with the same i, so
            // NLinhas must not exceed Count.
            for (int i = 0; i < tbEntrada.NLinhas; i++)
            {
                tbEntrada.Add(CStringWPF.ToCLinhaWF_Fn(this[i], ncd1, ncd2, ncd3, ncd4));
            }
            return tbEntrada;
        }
    }
}
