/*
 * Turns a grayscale picture into a color one by reading each pixel as a byte level and choosing
 * its color in one of four ways: direct lookup in a 256-entry table, equal-width intervals between
 * the picture's lowest and highest level, a list of exact level-to-color pairs with a fallback
 * color, or three per-channel functions of the level. The _FclfR and _ModuloSeno entry points fill
 * a Planilha sheet with starting values, show it as a dialog and go on only when its bCalcular
 * flag is set. The _PlhPoint3DCollection methods read the edited rows back and hand the colors to
 * the painting methods.
 */
using AForge;
using AForge.Imaging;
using AForge.Imaging.Filters;

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Windows.Media.Media3D;
using System.Windows;

namespace QualaLor
{
    public partial class CPID
    {
        public static Bitmap ImagemMapeadaComCoresArcoIris(string strDadosSobreArcoIris, Bitmap bmpEntrada)
        {
            // The text is reduced to single spaces and split into lines before
            // CRGB.Tabela256CoresArcoIris builds the table; the loop indexes it with a byte, so
            // all 256 positions are expected to be present.
            var liStrArcoIrisTxtDocsCoresHexRGB = CString.ToListString(CString.StrComApenasUmEspaco(strDadosSobreArcoIris), CString.cProximaLinha);
            var liColorArcoIris = CRGB.Tabela256CoresArcoIris(liStrArcoIrisTxtDocsCoresHexRGB, CString.cEspacoBranco);

            var bmpOut = ToBitmap(bmpEntrada.Size);
            byte idof;
            for (int i = 0; i < bmpOut.Height; i++)
            {
                for (int j = 0; j < bmpOut.Width; j++)
                {
                    // CConverte.ToByte reduces the pixel color to one level, which picks the table
                    // entry directly: level 0 gets the first color, level 255 the last.
                    idof = CConverte.ToByte(bmpEntrada.GetPixel(j, i));
                    bmpOut.SetPixel(j, i, liColorArcoIris[idof]);
                }
            }
            // The input goes to LiberaEAnula only after the loop has finished reading it; any
            // reordering must keep this after the last GetPixel.
            LiberaEAnula(bmpEntrada);
            return bmpOut;
        }

        /// <summary>
        /// Prepares nLim + 1 rows, one per interval, each with a random color from
        /// CRGB.TabelaCoresSistema; Next(0, 256) returns 0..255, so that table needs at least 256
        /// entries. If the dialog ends without bCalcular set, fd is never called and null is
        /// returned.
        /// </summary>
        public static Bitmap ImagemPseudocolorida_FclfR(Form forma, FormaCLF fclf, Bitmap bmpEntrada, fdToBmp_PlhBmp fd)
        {
            int nLim = (int)fclf.ToDouble();
            var liPlhBmp = new ArrayList(nLim + 1);
            var liIdCor_a_Cor = CRGB.TabelaCoresSistema();
            Bitmap bmpPseudocolorida = null;
            int iCor;
            for (int i = 0; i <= nLim; i++)
            {
                iCor = CGNA.randNativo.Next(0, 256);
                liPlhBmp.Add(new CLinhaWF(string.Format("Cor para o {0}o Intervalo", i + 1), liIdCor_a_Cor[iCor].R.ToString(), liIdCor_a_Cor[iCor].G.ToString(), liIdCor_a_Cor[iCor].B.ToString()));
            }
            var plh = new Planilha(forma.Icon, liPlhBmp, forma.Text, new string[] { "", "", "", "" }, new int[] { 40, 20, 20, 20 });
            plh.ShowDialog();
            if (plh.bCalcular)
                bmpPseudocolorida = fd(plh, bmpEntrada);
            return bmpPseudocolorida;
        }
        /// <summary>
        /// The palette comes from columns 2, 3 and 4 of every output row, so the color count equals
        /// the number of rows in plh.listaSaida.
        /// </summary>
        public static Bitmap ImagemPseudocolorida_PlhPoint3DCollection(Planilha plh, Bitmap bmpEntrada)
        {
            vtCores vtPseudoCores = new vtCores(CConverte.ToPoint3DCollection(plh.listaSaida, 2, 3, 4));
            return ImagemPseudocolorida(vtPseudoCores, bmpEntrada); 
        }

        /// <summary>
        /// Splits the range between the picture's lowest and highest level into as many equal
        /// intervals as there are colors and paints each pixel with its interval's color. A picture
        /// with one level everywhere has no range to split and returns null.
        /// </summary>
        public static Bitmap ImagemPseudocolorida(vtCores vtPseudoCores, Bitmap bmpEntrada)
        {
            Bitmap bmpPseudocolorida = new Bitmap(bmpEntrada.Width, bmpEntrada.Height);
            var ptr2d_minmax = CEstatistica.Ptr2dMinMax(bmpEntrada);
            if (ptr2d_minmax.X != ptr2d_minmax.Y)
            {
                int nCores = vtPseudoCores.Length;
                // The nCores + 1 boundaries run evenly from minimum to maximum: with minimum 10,
                // maximum 210 and 4 colors they are 10, 60, 110, 160 and 210.
                int[] rgL_Out = new int[nCores + 1];
                for (int l = 0; l < rgL_Out.Length; l++)
                    rgL_Out[l] = (int)((((ptr2d_minmax.Y - ptr2d_minmax.X) * l) / (rgL_Out.Length - 1)) + ptr2d_minmax.X);

                byte idof_i;
                for (int i = 0; i < bmpPseudocolorida.Height; i++)
                {
                    for (int j = 0; j < bmpPseudocolorida.Width; j++)
                    {
                        idof_i = CConverte.ToByte(bmpEntrada.GetPixel(j, i));
                        for (int k = 0; k < nCores; k++)
                        {
                            // Intervals are half-open, so level 75 falls in [60, 110) and gets
                            // color 1; the maximum itself, 210, matches no interval and reaches
                            // the k == nCores - 1 branch, which gives it the last color.
                            if (idof_i >= rgL_Out[k] && idof_i < rgL_Out[k + 1])
                            {
                                bmpPseudocolorida.SetPixel(j, i, vtPseudoCores[k]);
                                break;
                            }
                            else if (k == nCores - 1)
                            {
                                bmpPseudocolorida.SetPixel(j, i, vtPseudoCores[vtPseudoCores.Length - 1]);
                                break;
                            }
                        }

                    }
                }
            }
            else
                return null;
            return bmpPseudocolorida;
        }

        /// <summary>
        /// Like the interval version, but prepares nLim rows each pairing a random level with its
        /// system color, plus a last row whose "-" id marks the fallback color, blue by default,
        /// for every level not listed.
        /// </summary>
        public static Bitmap ImagemPseudocoloridaMapa_FclfR(Form forma, FormaCLF fclf, Bitmap bmpEntrada, fdToBmp_PlhBmp fd)
        {
            int nLim = (int)fclf.ToDouble();
            var liPlhBmp = new ArrayList(nLim + 1);
            var liIdCor_a_Cor = CRGB.TabelaCoresSistema();
            Bitmap bmpPseudocolorida = null;
            int iCor;
            for (int i = 0; i < nLim; i++)
            {
                iCor = CGNA.randNativo.Next(0, 256);
                liPlhBmp.Add(new CLinhaWF(string.Format("{0}o Id Mapeado e sua Cor", i + 1), iCor.ToString(), liIdCor_a_Cor[iCor].R.ToString(), liIdCor_a_Cor[iCor].G.ToString(), liIdCor_a_Cor[iCor].B.ToString()));
            }
            liPlhBmp.Add(new CLinhaWF("Cor para os demais Ids", "-", "0", "0", "255"));
            var plh = new Planilha(forma.Icon, liPlhBmp, new CSzs3D(forma.Text, "Mapeamento de Ids Conhecidos"), new string[] { "", "", "", "", "" }, new int[] { 40, 15, 15, 15, 15 });
            plh.ShowDialog();
            if (plh.bCalcular)
                bmpPseudocolorida = fd(plh,  bmpEntrada);
            return bmpPseudocolorida;
        }
        public static Bitmap ImagemPseudocoloridaMapa_PlhPoint3DCollection(Planilha plh, Bitmap bmpEntrada)
        {
            vtCores vtPseudoCores = new vtCores(CConverte.ToPoint3DCollection(plh.listaSaida, 3, 4, 5));
            // The last row is the fallback and has no id, so ids are read only from the first
            // Length - 1 rows; Convert.ToByte throws for cells that are not whole numbers in
            // 0..255.
            var vtIdsMapeamento = new byte[vtPseudoCores.Length - 1];
            CLinhaWF lwf;
            for (int i = 0; i < vtIdsMapeamento.Length; i++)
            {
                lwf = (CLinhaWF)plh.listaSaida[i];
                vtIdsMapeamento[i] = Convert.ToByte(lwf[1]);
            }
            return ImagemPseudocoloridaMapa(vtIdsMapeamento, vtPseudoCores, bmpEntrada);
        }

        /// <summary>
        /// Each pixel's level is compared with the ids in order and the first equal id decides the
        /// color, so a duplicated id only ever uses its first row; a level with no match gets the
        /// last color. With an empty id array the inner loop never runs and pixels keep the new
        /// bitmap's initial value.
        /// </summary>
        public static Bitmap ImagemPseudocoloridaMapa(byte[] vtbIdsMapeamento, vtCores vtPseudoCores, Bitmap bmpEntrada)
        {
            Bitmap bmpPseudocolorida = new Bitmap(bmpEntrada.Width, bmpEntrada.Height);
            byte idof_i;

            for (int i = 0; i < bmpPseudocolorida.Height; i++)
            {
                for (int j = 0; j < bmpPseudocolorida.Width; j++)
                {
                    idof_i = CConverte.ToByte(bmpEntrada.GetPixel(j, i));
                    for (int k = 0; k < vtbIdsMapeamento.Length; k++)
                    {
                        if (idof_i == vtbIdsMapeamento[k])
                        {
                            bmpPseudocolorida.SetPixel(j, i, vtPseudoCores[k]);
                            break;
                        }
                        else if (k == vtbIdsMapeamento.Length - 1)
                        {
                            bmpPseudocolorida.SetPixel(j, i, vtPseudoCores[vtPseudoCores.Length - 1]);
                            break;
                        }

                    }
                }
            }
            return bmpPseudocolorida;
        }
        /// <summary>
        /// Asks for amplitude, frequency and phase per channel and colors the picture with
        /// CMatematica.FuncaoModuloSeno; the default rows share amplitude and frequency and differ
        /// only in phase. Closing the sheet without bCalcular returns null.
        /// </summary>
        public static Bitmap ImagemPseudocolorida_ModuloSeno(Form forma, Bitmap bmpEntrada)
        {
            double[,] mtr2d_AFreqFasegraus = null;
            var liPlhBmp = CConverte.ToArrayList(new string[,]
            {
                {"fR (AR, freqR, faseR)","255", "1,76", "0"},
                {"fG (AG, freqG, faseG)","255", "1,76", "-30"},
                {"fB (AB, freqB, faseB)","255", "1,76", "-75"}
            });
            var plh = new Planilha(forma.Icon, liPlhBmp, forma.Text, new string[] { "", "", "", "" });
            plh.ShowDialog();
            if (plh.bCalcular)
            {
                var cprRXoutRYRout = (CLinhaWF)plh.listaSaida[0];
                double A_R = Convert.ToDouble(cprRXoutRYRout[1]);
                double f_R = Convert.ToDouble(cprRXoutRYRout[2]);
                double fase_R = Convert.ToDouble(cprRXoutRYRout[3]);

                cprRXoutRYRout = (CLinhaWF)plh.listaSaida[1];
                double A_G = Convert.ToDouble(cprRXoutRYRout[1]);
                double f_G = Convert.ToDouble(cprRXoutRYRout[2]);
                double fase_G = Convert.ToDouble(cprRXoutRYRout[3]);
                cprRXoutRYRout = (CLinhaWF)plh.listaSaida[2];
                double A_B = Convert.ToDouble(cprRXoutRYRout[1]);
                double f_B = Convert.ToDouble(cprRXoutRYRout[2]);
                double fase_B = Convert.ToDouble(cprRXoutRYRout[3]);

                mtr2d_AFreqFasegraus = new double[,]
                {
                    {
                        A_R, f_R, fase_R },
                    {
                        A_G, f_G, fase_G },
                    {
                        A_B, f_B, fase_B }
                };
            }
            if (mtr2d_AFreqFasegraus == null)
                return null;
            return ImagemPseudocolorida(mtr2d_AFreqFasegraus, CMatematica.FuncaoModuloSeno, bmpEntrada);
        }

        /// <summary>
        /// Each channel is fComponenteRGB applied to the pixel's level with one matrix row: row 0
        /// holds amplitude, frequency and phase for R, row 1 for G, row 2 for B. The double is cast
        /// straight to byte, so the function should return values in 0..255.
        /// </summary>
        public static Bitmap ImagemPseudocolorida(double[,] mtr2d_AFreqFasegraus, fdToR_4R fComponenteRGB, Bitmap bmpEntrada)
        {
            Bitmap bmpPseudocolor = ToBitmap(bmpEntrada.Size);

            double idetn;
            byte R, G, B;
            for (int i = 0; i < bmpPseudocolor.Height; i++)
            {
                for (int j = 0; j < bmpPseudocolor.Width; j++)
                {
                    idetn = CConverte.ToByte(bmpEntrada.GetPixel(j, i));
                    R = (byte)fComponenteRGB(idetn, mtr2d_AFreqFasegraus[0, 0], mtr2d_AFreqFasegraus[0, 1], mtr2d_AFreqFasegraus[0, 2]);
                    G = (byte)fComponenteRGB(idetn, mtr2d_AFreqFasegraus[1, 0], mtr2d_AFreqFasegraus[1, 1], mtr2d_AFreqFasegraus[1, 2]);
                    B = (byte)fComponenteRGB(idetn, mtr2d_AFreqFasegraus[2, 0], mtr2d_AFreqFasegraus[2, 1], mtr2d_AFreqFasegraus[2, 2]);
                    bmpPseudocolor.SetPixel(j, i, Color.FromArgb(R, G, B));
                }
            }

            return bmpPseudocolor;
        }

    }   // fim da classe
}       // fim do namespace
