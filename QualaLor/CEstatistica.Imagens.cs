using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Point = System.Windows.Point;

namespace QualaLor
{
    public partial class CEstatistica
    {
        #region Mínimos e máximos
        /// <summary>
        /// (minimum, maximum) of the voxels.
        /// </summary>
        public static Point Ptr2dMinMax(CFantoma fan)
        {
            double min = double.MaxValue, max = double.MinValue;
            for (uint v = 0; v < fan.NVoxels; v++) { min = Math.Min(min, fan[v]); max = Math.Max(max, fan[v]); }
            return new Point(min, max);
        }
        /// <summary>
        /// (minimum, maximum) of the voxels of slice fatia.
        /// </summary>
        public static Point Ptr2dMinMax(uint fatia, CFantoma fan)
        {
            double min = double.MaxValue, max = double.MinValue;
            for (int l = 0; l < fan.Linhas; l++)
                for (int c = 0; c < fan.Colunas; c++)
                {
                    double v = fan[fatia, (uint)l, (uint)c];
                    min = Math.Min(min, v); max = Math.Max(max, v);
                }
            return new Point(min, max);
        }
        /// <summary>
        /// (minimum, maximum) of the grey levels of the image.
        /// </summary>
        public static Point Ptr2dMinMax(Bitmap bmp)
        {
            double min = double.MaxValue, max = double.MinValue;
            for (int i = 0; i < bmp.Height; i++)
                for (int j = 0; j < bmp.Width; j++)
                {
                    double v = CConverteWF.ToByte(bmp.GetPixel(j, i));
                    min = Math.Min(min, v); max = Math.Max(max, v);
                }
            return new Point(min, max);
        }
        /// <summary>
        /// Box holding every voxel with id (location = smallest column, row, slice; sizes inclusive).
        /// </summary>
        public static paralelepipedo ptMinMaxID(CFantoma fan, int id) => new paralelepipedo(fan, (byte)id);
        public static paralelepipedo ptMinMax3D(byte id, CFantoma fan) => new paralelepipedo(fan, id);
        /// <summary>
        /// Rectangle holding every pixel of grey level id; empty when there is none.
        /// </summary>
        public static Rectangle ptMinMaxID(Bitmap bmp, int id) => CaixaEnvolvente(cor => CConverteWF.ToByte(cor) == id, bmp);
        /// <summary>
        /// Rectangle holding every pixel that differs from the background (grey level idFundo or colour
        /// corFundo); the whole image when every pixel is background.
        /// </summary>
        public static Rectangle ptMinSize2D(int idFundo, Bitmap bmp) => ptMinSize2D(cor => CConverteWF.ToByte(cor) != idFundo, bmp);
        public static Rectangle ptMinSize2D(System.Drawing.Color corFundo, Bitmap bmp) => ptMinSize2D(cor => cor.ToArgb() != corFundo.ToArgb(), bmp);
        private static Rectangle ptMinSize2D(Func<System.Drawing.Color, bool> fEObjeto, Bitmap bmp)
        {
            Rectangle ret = CaixaEnvolvente(fEObjeto, bmp);
            return ret.IsEmpty ? new Rectangle(0, 0, bmp.Width, bmp.Height) : ret;
        }
        /// <summary>
        /// Rectangle holding every pixel accepted by fEObjeto; empty when there is none.
        /// </summary>
        private static Rectangle CaixaEnvolvente(Func<System.Drawing.Color, bool> fEObjeto, Bitmap bmp)
        {
            int xMin = int.MaxValue, yMin = int.MaxValue, xMax = -1, yMax = -1;
            for (int i = 0; i < bmp.Height; i++)
                for (int j = 0; j < bmp.Width; j++)
                    if (fEObjeto(bmp.GetPixel(j, i)))
                    {
                        xMin = Math.Min(xMin, j); yMin = Math.Min(yMin, i); xMax = Math.Max(xMax, j); yMax = Math.Max(yMax, i);
                    }
            return xMax < 0 ? Rectangle.Empty : new Rectangle(xMin, yMin, xMax - xMin + 1, yMax - yMin + 1);
        }
        /// <summary>
        /// [0] = smallest and [1] = largest X, Y, Z of the lines that start (after blanks) with strChave, the
        /// three numbers after it read as coordinates: the "vertex" lines of an ASCII STL.
        /// </summary>
        public static Point3D[] ptMinMax3D(string strChave, char cSeparador, List<string> listaLinhas)
        {
            Point3D ptrMin = new Point3D(double.MaxValue, double.MaxValue, double.MaxValue);
            Point3D ptrMax = new Point3D(double.MinValue, double.MinValue, double.MinValue);
            foreach (string strLinha in listaLinhas)
            {
                string[] vtstr = strLinha.Trim().Split(new char[] { cSeparador }, StringSplitOptions.RemoveEmptyEntries);
                if (vtstr.Length < 4 || !vtstr[0].Equals(strChave)) continue;
                double x = CConverteMistas.ToDouble(vtstr[1]), y = CConverteMistas.ToDouble(vtstr[2]), z = CConverteMistas.ToDouble(vtstr[3]);
                ptrMin = new Point3D(Math.Min(ptrMin.X, x), Math.Min(ptrMin.Y, y), Math.Min(ptrMin.Z, z));
                ptrMax = new Point3D(Math.Max(ptrMax.X, x), Math.Max(ptrMax.Y, y), Math.Max(ptrMax.Z, z));
            }
            return new Point3D[] { ptrMin, ptrMax };
        }
        /// <summary>
        /// The point of smallest (largest) X when bX, else of smallest (largest) Y; the first one on ties.
        /// </summary>
        public static Point PontoMinimo(PointCollection colecaoPtr2d, bool bX) => PontoExtremo(colecaoPtr2d, bX, -1);
        public static Point PontoMaximo(PointCollection colecaoPtr2d, bool bX) => PontoExtremo(colecaoPtr2d, bX, 1);
        private static Point PontoExtremo(PointCollection colecaoPtr2d, bool bX, int sinal)
        {
            Point ptrExtremo = colecaoPtr2d[0];
            foreach (Point ptr in colecaoPtr2d)
                if (sinal * ((bX ? ptr.X : ptr.Y) - (bX ? ptrExtremo.X : ptrExtremo.Y)) > 0) ptrExtremo = ptr;
            return ptrExtremo;
        }
        /// <summary>
        /// (fParametro of all X, fParametro of all Y): with Math.Min the lower-left corner of the points,
        /// with Math.Max the upper-right.
        /// </summary>
        public static Point ParametroPosicao(PointCollection colecaoPtr2d, Func<double, double, double> fParametro)
            => ParametroPosicao(new PointCollection[] { colecaoPtr2d }, fParametro);
        public static Point ParametroPosicao(PointCollection[] vtColecoesPtr2d, Func<double, double, double> fParametro)
        {
            bool bPrimeiro = true;
            Point ptrSaida = new Point();
            foreach (PointCollection colecao in vtColecoesPtr2d)
                foreach (Point ptr in colecao)
                {
                    ptrSaida = bPrimeiro ? ptr : new Point(fParametro(ptrSaida.X, ptr.X), fParametro(ptrSaida.Y, ptr.Y));
                    bPrimeiro = false;
                }
            return ptrSaida;
        }
        /// <summary>
        /// Largest (smallest) X when bX, else Y, over the point collections, as CPointCollection.Maximo and
        /// Minimo; bSomentePositivos takes the smallest value above zero (logarithmic axes).
        /// </summary>
        public static double Maximo(PointCollection colecao, bool bX) => new CPointCollection(colecao).Maximo(bX);
        public static double Minimo(PointCollection colecao, bool bX) => new CPointCollection(colecao).Minimo(bX);
        public static double Maximo(PointCollection colecao1, PointCollection colecao2, bool bX)
            => CPointCollection.Maximo(new CPointCollection(colecao1), new CPointCollection(colecao2), bX);
        public static double Maximo(PointCollection colecao1, PointCollection colecao2, PointCollection colecao3, bool bX)
            => CPointCollection.Maximo(new CPointCollection(colecao1), new CPointCollection(colecao2), new CPointCollection(colecao3), bX);
        public static double Minimo(PointCollection colecao, bool bX, bool bSomentePositivos) => new CPointCollection(colecao).Minimo(bX, bSomentePositivos);
        public static double Minimo(PointCollection colecao1, PointCollection colecao2, bool bX, bool bSomentePositivos)
            => CPointCollection.Minimo(new CPointCollection(colecao1), new CPointCollection(colecao2), bX, bSomentePositivos);
        public static double Minimo(PointCollection colecao1, PointCollection colecao2, PointCollection colecao3, bool bX, bool bSomentePositivos)
            => CPointCollection.Minimo(new CPointCollection(colecao1), new CPointCollection(colecao2), new CPointCollection(colecao3), bX, bSomentePositivos);
        public static double Maximo(PointCollection[] vtColecoes, bool bX) => CPointCollection.Maximo(Array.ConvertAll(vtColecoes, c => new CPointCollection(c)), bX);
        public static double Minimo(PointCollection[] vtColecoes, bool bX, bool bSomentePositivos) => CPointCollection.Minimo(Array.ConvertAll(vtColecoes, c => new CPointCollection(c)), bX, bSomentePositivos);
        /// <summary>
        /// (largest X, largest Y) of the points.
        /// </summary>
        public static Point Maximo(PointCollection colecaoPtr2d) => ParametroPosicao(colecaoPtr2d, Math.Max);
        #endregion Mínimos e máximos

        #region Contagens e percentuais
        /// <summary>
        /// Number of pixels of grey level id.
        /// </summary>
        public static int ContaCT(byte id, Bitmap bmp)
        {
            int n = 0;
            for (int i = 0; i < bmp.Height; i++)
                for (int j = 0; j < bmp.Width; j++)
                    if (CConverteWF.ToByte(bmp.GetPixel(j, i)) == id) n++;
            return n;
        }
        /// <summary>
        /// Number of voxels with id.
        /// </summary>
        public static int ContaCT(byte id, CFantoma fan)
        {
            int n = 0;
            for (uint v = 0; v < fan.NVoxels; v++) if (fan[v] == id) n++;
            return n;
        }
        /// <summary>
        /// Percentage (0 to 100) of the voxels with id.
        /// </summary>
        public static double Percentual(byte id, CFantoma fan) => PercentualCorrespondenteAValor(ContaCT(id, fan), fan.NVoxels);
        /// <summary>
        /// Percentage (0 to 100) of the voxels equal to bValor.
        /// </summary>
        public static double Percentual(bool bValor, CFantomaBin fanbit)
        {
            int n = 0;
            for (int v = 0; v < fanbit.NVoxels; v++) if (fanbit[v] == bValor) n++;
            return PercentualCorrespondenteAValor(n, fanbit.NVoxels);
        }
        /// <summary>
        /// Cumulative fraction of the voxels (pixels) with grey level up to each of 0..255: 256 points
        /// (level, fraction), the last one 1.
        /// </summary>
        public static PointCollection ContaAcumCT(CFantoma fan)
        {
            double[] vtContagem = new double[256];
            for (uint v = 0; v < fan.NVoxels; v++) vtContagem[fan[v]]++;
            return ContaAcum(vtContagem, fan.NVoxels);
        }
        public static PointCollection ContaAcumCT(Bitmap bmp)
        {
            double[] vtContagem = new double[256];
            for (int i = 0; i < bmp.Height; i++)
                for (int j = 0; j < bmp.Width; j++) vtContagem[CConverteWF.ToByte(bmp.GetPixel(j, i))]++;
            return ContaAcum(vtContagem, bmp.Width * bmp.Height);
        }
        private static PointCollection ContaAcum(double[] vtContagem, double total)
        {
            PointCollection ptrAcum = new PointCollection(vtContagem.Length);
            double acumulado = 0;
            for (int n = 0; n < vtContagem.Length; n++)
            {
                acumulado += vtContagem[n];
                ptrAcum.Add(new Point(n, acumulado / total));
            }
            return ptrAcum;
        }
        #endregion Contagens e percentuais

        #region Medidas de tendência por fatia e na vizinhança
        /// <summary>
        /// Mean (median, mode) of each slice.
        /// </summary>
        public static double[] Medias(CFantoma fan) => PorFatia(fan, Media);
        public static double[] Medianas(CFantoma fan) => PorFatia(fan, Mediana);
        public static double[] Modas(CFantoma fan) => PorFatia(fan, Moda);
        private static double[] PorFatia(CFantoma fan, Func<double[], double> fMedida)
        {
            double[] vtSaida = new double[fan.Fatias];
            double[] vtFatia = new double[fan.Linhas * fan.Colunas];
            for (int f = 0; f < fan.Fatias; f++)
            {
                for (int n = 0; n < vtFatia.Length; n++) vtFatia[n] = fan.Buf1D[f * vtFatia.Length + n];
                vtSaida[f] = fMedida(vtFatia);
            }
            return vtSaida;
        }
        /// <summary>
        /// The measure of MedidaTendencia_ImagensBinarias on a 2D neighbourhood.
        /// </summary>
        public static double MedidaTendencia_ImagemBinaria(EnumMedidasTendencia enumMTSelecionada, byte idMin, byte idMax, double[,] mtr2dEntrada)
        {
            double[,,] mtr3d = new double[1, mtr2dEntrada.GetLength(0), mtr2dEntrada.GetLength(1)];
            for (int i = 0; i < mtr2dEntrada.GetLength(0); i++)
                for (int j = 0; j < mtr2dEntrada.GetLength(1); j++) mtr3d[0, i, j] = mtr2dEntrada[i, j];
            return MedidaTendencia_ImagensBinarias(enumMTSelecionada, idMin, idMax, mtr3d);
        }
        /// <summary>
        /// The id that occurs most among the 26 neighbours of voxel (f, l, c) other than its own id; its own id
        /// when every neighbour holds it. Ties go to the smaller id.
        /// </summary>
        public static byte VizinhoMaisFrequenteDifIdAtual(int f, int l, int c, CFantoma fan)
        {
            byte idAtual = fan[f, l, c];
            int[] vtContagem = new int[256];
            for (int k = f - 1; k <= f + 1; k++)
                for (int i = l - 1; i <= l + 1; i++)
                    for (int j = c - 1; j <= c + 1; j++)
                        if (k >= 0 && k < fan.Fatias && i >= 0 && i < fan.Linhas && j >= 0 && j < fan.Colunas)
                        {
                            byte id = fan[k, i, j];
                            if (id != idAtual) vtContagem[id]++;
                        }
            byte idSaida = idAtual;
            for (int id = 0; id < 256; id++)
                if (vtContagem[id] > (idSaida == idAtual ? 0 : vtContagem[idSaida])) idSaida = (byte)id;
            return idSaida;
        }
        #endregion Medidas de tendência

        #region Imagens monocromáticas
        private static double[] TonsDeCinza(Bitmap bmp)
        {
            double[] vt = new double[bmp.Width * bmp.Height];
            for (int i = 0; i < bmp.Height; i++)
                for (int j = 0; j < bmp.Width; j++) vt[i * bmp.Width + j] = CConverteWF.ToByte(bmp.GetPixel(j, i));
            return vt;
        }
        /// <summary>
        /// Mean, standard deviation and maximum of the grey levels of the image.
        /// </summary>
        public static double Media(Bitmap bmp) => Media(TonsDeCinza(bmp));
        public static double DesvioPadraoMedida(Bitmap bmp) => DesvioPadraoMedida(TonsDeCinza(bmp));
        public static double Maximo(Bitmap bmp) => Maximo(TonsDeCinza(bmp));
        /// <summary>
        /// Mean filter on a grey image: each pixel gets the arithmetic, geometric or harmonic mean of the window of
        /// ptr2dViz.X columns by ptr2dViz.Y rows around it (clipped at the borders), truncated to a byte, as
        /// Media(EnumMedidasTendenciaCentral, Size3D, CFantomaSGI) does for stacks. Null for other measures.
        /// </summary>
        public static Bitmap Media(EnumMedidasTendenciaCentral enumMTC, Point ptr2dViz, Bitmap bmpEntrada)
        {
            if (enumMTC != EnumMedidasTendenciaCentral.MediaAritmetica && enumMTC != EnumMedidasTendenciaCentral.MediaGeometrica &&
                enumMTC != EnumMedidasTendenciaCentral.MediaHarmonica) return null;
            int meioX = (int)ptr2dViz.X / 2, meioY = (int)ptr2dViz.Y / 2;
            double[] vtTons = TonsDeCinza(bmpEntrada);
            Bitmap bmpSaida = new Bitmap(bmpEntrada.Width, bmpEntrada.Height);
            for (int i = 0; i < bmpEntrada.Height; i++)
                for (int j = 0; j < bmpEntrada.Width; j++)
                {
                    int i0 = Math.Max(0, i - meioY), i1 = Math.Min(bmpEntrada.Height - 1, i + meioY);
                    int j0 = Math.Max(0, j - meioX), j1 = Math.Min(bmpEntrada.Width - 1, j + meioX);
                    double[,,] bufViz = new double[1, i1 - i0 + 1, j1 - j0 + 1];
                    for (int y = i0; y <= i1; y++)
                        for (int x = j0; x <= j1; x++) bufViz[0, y - i0, x - j0] = vtTons[y * bmpEntrada.Width + x];
                    double media = enumMTC == EnumMedidasTendenciaCentral.MediaAritmetica ? Media(bufViz) :
                                   enumMTC == EnumMedidasTendenciaCentral.MediaGeometrica ? MediaGeometrica(bufViz) : MediaHarmonica(bufViz);
                    int tom = (int)Math.Max(0, Math.Min(255, media));
                    bmpSaida.SetPixel(j, i, System.Drawing.Color.FromArgb(tom, tom, tom));
                }
            return bmpSaida;
        }
        #endregion Imagens monocromáticas

        #region Pilhas CFantoma
        /// <summary>
        /// Largest and smallest voxel of the stack.
        /// </summary>
        public static byte Maximo(CFantoma fan) => Maximo(fan.Buf1D);
        public static byte Minimo(CFantoma fan) => Minimo(fan.Buf1D);
        public static double Minimo(IList<Point3D> vtptr3d, int flagXYZ123)
        {
            double[] vt = new double[vtptr3d.Count];
            for (int i = 0; i < vt.Length; i++) vt[i] = flagXYZ123 == 1 ? vtptr3d[i].X : flagXYZ123 == 2 ? vtptr3d[i].Y : vtptr3d[i].Z;
            return Minimo(vt);
        }
        /// <summary>
        /// Voxel-wise maximum of two stacks of equal size (see Maximo(CFantomaSGI, CFantomaSGI)); null, with a
        /// message, when the sizes differ.
        /// </summary>
        public static CFantoma Maximo(CFantoma fan1, CFantoma fan2)
        {
            if (fan1.Colunas != fan2.Colunas || fan1.Linhas != fan2.Linhas || fan1.Fatias != fan2.Fatias)
            {
                System.Windows.MessageBox.Show("As pilhas de imagens SGI devem ter as mesmas dimensões!!!");
                return null;
            }
            CFantoma fanSaida = new CFantoma(fan1.Size);
            for (uint n = 0; n < fanSaida.NVoxels; n++) fanSaida[n] = Math.Max(fan1[n], fan2[n]);
            return fanSaida;
        }
        /// <summary>
        /// Median filter over the neighbourhood ptr3dViz (columns, rows, slices, clipped at the borders), read from
        /// the stack as it was on entry. bCriarNovaPilha true returns the result in a new stack and leaves fan
        /// unchanged; false writes it into fan, which is returned.
        /// </summary>
        public static CFantoma Mediana(bool bCriarNovaPilha, Point3D ptr3dViz, CFantoma fan)
        {
            CFantoma fanSaida = bCriarNovaPilha ? new CFantoma(fan.Size) : fan;
            byte[] bufEntrada = (byte[])fan.Buf1D.Clone();
            int mc = (int)ptr3dViz.X / 2, ml = (int)ptr3dViz.Y / 2, mf = (int)ptr3dViz.Z / 2;
            int nc = (int)fan.Colunas, nl = (int)fan.Linhas, nf = (int)fan.Fatias;
            List<double> listViz = new List<double>();
            for (int f = 0; f < nf; f++)
                for (int l = 0; l < nl; l++)
                    for (int c = 0; c < nc; c++)
                    {
                        listViz.Clear();
                        for (int k = Math.Max(0, f - mf); k <= Math.Min(nf - 1, f + mf); k++)
                            for (int i = Math.Max(0, l - ml); i <= Math.Min(nl - 1, l + ml); i++)
                                for (int j = Math.Max(0, c - mc); j <= Math.Min(nc - 1, c + mc); j++)
                                    listViz.Add(bufEntrada[(k * nl + i) * nc + j]);
                        fanSaida[(uint)((f * nl + l) * nc + c)] = (byte)Mediana(listViz.ToArray());
                    }
            return fanSaida;
        }
        #endregion Pilhas CFantoma

        #region Clusters de pilhas binárias
        /// <summary>
        /// Normalized cluster probabilities along columns, rows and slices of the voxels equal to bValor (see
        /// CFantomaSGI.ProbalilidadeCLF), with all clusters or with the NPontosMaisFrequentes most frequent ones.
        /// </summary>
        public static Point3D ProbalilidadeCLF(bool bValor, CFantomaBin fanbit)
            => fanbit.ToCFantomaSGI(bValor ? byte.MaxValue : byte.MinValue, bValor ? byte.MinValue : byte.MaxValue).ProbalilidadeCLF(byte.MaxValue);
        public static Point3D ProbalilidadeCLF(bool bValor, int NPontosMaisFrequentes, CFantomaBin fanbit)
            => fanbit.ToCFantomaSGI(bValor ? byte.MaxValue : byte.MinValue, bValor ? byte.MinValue : byte.MaxValue).ProbalilidadeCLF(byte.MaxValue, NPontosMaisFrequentes);
        #endregion Clusters de pilhas binárias
    }
}
