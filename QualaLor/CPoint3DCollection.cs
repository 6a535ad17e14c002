using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using Point = System.Windows.Point;

namespace QualaLor
{
    /// <summary>
    /// Collection of 3D points (X, Y, Z = columns, rows, slices, or three columns of a table),
    /// with the conversions to and from Point3D used across the suite.
    /// </summary>
    public class CPoint3DCollection : List<Point3D>
    {
        public CPoint3DCollection() { }

        public CPoint3DCollection(IEnumerable<Point3D> pontos) : base(pontos) { }

        #region Criação
        public static CPoint3DCollection[] CriaInicializaArray1D_CPoint3DCollection(int n)
        {
            CPoint3DCollection[] vt = new CPoint3DCollection[n];
            for (int i = 0; i < n; i++) vt[i] = new CPoint3DCollection();
            return vt;
        }

        /// <summary>
        /// The collections joined in order.
        /// </summary>
        public static CPoint3DCollection ToCPoint3DCollection(IEnumerable<CPoint3DCollection> colecoes)
            => new CPoint3DCollection(colecoes.SelectMany(c => c));

        /// <summary>
        /// Rows of a Planilha (CLinhaWF): X, Y and Z from the given cells (0-based).
        /// </summary>
        public static CPoint3DCollection ToCPoint3DCollection(ArrayList listaLinhas, int nColunaX0, int nColunaY0, int nColunaZ0)
        {
            CPoint3DCollection colecao = new CPoint3DCollection();
            foreach (object linha in listaLinhas)
            {
                CLinhaWF linhaWF = (CLinhaWF)linha;
                colecao.Add(new Point3D(CConverteMistas.ToDouble(linhaWF[nColunaX0]),
                                        CConverteMistas.ToDouble(linhaWF[nColunaY0]),
                                        CConverteMistas.ToDouble(linhaWF[nColunaZ0])));
            }
            return colecao;
        }

        /// <summary>
        /// One point per non-empty line of a text file, each line read by ToPoint3D(linha,
        /// cSeparador).
        /// </summary>
        public static CPoint3DCollection ConverteArquivoTXTParaCPoint3DCollection(char cSeparador, string strNomeCompletoArquivoTXT)
        {
            CPoint3DCollection colecao = new CPoint3DCollection();
            foreach (string linha in System.IO.File.ReadAllLines(strNomeCompletoArquivoTXT))
                if (!string.IsNullOrWhiteSpace(linha))
                    colecao.Add(ToPoint3D(linha, cSeparador));
            return colecao;
        }
        #endregion

        #region Conversões para Point3D
        public static Point3D ToPoint3D(Szi3D szi3d) => new Point3D(szi3d.Colunas, szi3d.Linhas, szi3d.Fatias);

        /// <summary>
        /// The size scaled by fator on every axis.
        /// </summary>
        public static Point3D ToPoint3D(double fator, Szi3D szi3d) => new Point3D(fator * szi3d.Colunas, fator * szi3d.Linhas, fator * szi3d.Fatias);

        public static Point3D ToPoint3D(Vector3D vtr3d) => new Point3D(vtr3d.X, vtr3d.Y, vtr3d.Z);

        /// <summary>
        /// The three texts as numbers (columns, rows, slices); an empty text reads 0.
        /// </summary>
        public static Point3D ToPoint3D(CSzs3D szs3) => ToPoint3D(szs3.STRColunas, szs3.STRLinhas, szs3.STRFatias);

        /// <summary>
        /// The three texts as numbers; an empty text reads 0.
        /// </summary>
        public static Point3D ToPoint3D(string strX, string strY, string strZ) => new Point3D(ToDouble(strX), ToDouble(strY), ToDouble(strZ));

        private static double ToDouble(string str) => string.IsNullOrWhiteSpace(str) ? 0.0 : CConverteMistas.ToDouble(str);

        /// <summary>
        /// The three text boxes of the form (columns, rows, slices); an empty box reads 0.
        /// </summary>
        public static Point3D ToPoint3D(FormaCLF fclf) => ToPoint3D(fclf.textBoxColunas.Text, fclf.textBoxLinhas.Text, fclf.textBoxFatias.Text);

        /// <summary>
        /// Three values typed in one text box of the form (0-based), separated by cSeparador.
        /// </summary>
        public static Point3D ToPoint3D(FormaCLF fclf, int nTextBox0, char cSeparador)
        {
            System.Windows.Forms.TextBox[] textBoxes = { fclf.textBoxColunas, fclf.textBoxLinhas, fclf.textBoxFatias };
            return ToPoint3D(textBoxes[nTextBox0].Text, cSeparador);
        }

        /// <summary>
        /// The first three values of the text split at cSeparador.
        /// </summary>
        public static Point3D ToPoint3D(string strXYZ, char cSeparador) => ToPoint3D(strXYZ, cSeparador, 0, 1, 2);

        /// <summary>
        /// Three values of the text split at cSeparador, taken from the given parts (0-based).
        /// </summary>
        public static Point3D ToPoint3D(string strLinha, char cSeparador, int nParteX0, int nParteY0, int nParteZ0)
            => ToPoint3D(strLinha.Trim().Split(new[] { cSeparador }, StringSplitOptions.RemoveEmptyEntries), nParteX0, nParteY0, nParteZ0);

        /// <summary>
        /// Three elements of the array (0-based) as numbers.
        /// </summary>
        public static Point3D ToPoint3D(string[] strs, int nX0, int nY0, int nZ0)
            => new Point3D(CConverteMistas.ToDouble(strs[nX0]), CConverteMistas.ToDouble(strs[nY0]), CConverteMistas.ToDouble(strs[nZ0]));

        /// <summary>
        /// Three coordinates of a 4D point chosen by position (0 is X, 1 Y, 2 Z, 3 W).
        /// </summary>
        public static Point3D ToPoint3D(Point4D ptr4d, int nX0, int nY0, int nZ0)
        {
            double[] xyzw = { ptr4d.X, ptr4d.Y, ptr4d.Z, ptr4d.W };
            return new Point3D(xyzw[nX0], xyzw[nY0], xyzw[nZ0]);
        }

        /// <summary>
        /// The three text boxes (WPF) as numbers.
        /// </summary>
        public static Point3D ToPoint3D(System.Windows.Controls.TextBox textBoxX, System.Windows.Controls.TextBox textBoxY, System.Windows.Controls.TextBox textBoxZ)
            => ToPoint3D(textBoxX.Text, textBoxY.Text, textBoxZ.Text);

        public static Vector3D ToVector3D(Point3D ptr3d) => new Vector3D(ptr3d.X, ptr3d.Y, ptr3d.Z);

        /// <summary>
        /// Coordinates truncated to integers.
        /// </summary>
        public static void ToInt(Point3D ptr3d, out int x, out int y, out int z)
        {
            x = (int)ptr3d.X;
            y = (int)ptr3d.Y;
            z = (int)ptr3d.Z;
        }

        public static Point3D Soma(Point3D ptr3d1, Point3D ptr3d2) => new Point3D(ptr3d1.X + ptr3d2.X, ptr3d1.Y + ptr3d2.Y, ptr3d1.Z + ptr3d2.Z);

        /// <summary>
        /// The larger of each coordinate.
        /// </summary>
        public static Point3D MaximoPtr3d(Point3D ptr3d1, Point3D ptr3d2)
            => new Point3D(Math.Max(ptr3d1.X, ptr3d2.X), Math.Max(ptr3d1.Y, ptr3d2.Y), Math.Max(ptr3d1.Z, ptr3d2.Z));

        /// <summary>
        /// The smaller of each coordinate.
        /// </summary>
        public static Point3D MinimoPtr3d(Point3D ptr3d1, Point3D ptr3d2)
            => new Point3D(Math.Min(ptr3d1.X, ptr3d2.X), Math.Min(ptr3d1.Y, ptr3d2.Y), Math.Min(ptr3d1.Z, ptr3d2.Z));
        #endregion

        #region Coordenadas
        /// <summary>
        /// Coordinate of a point for a dimension: Colunas is X, Linhas is Y and Fatias is Z.
        /// </summary>
        public static double Coordenada(Point3D ptr3d, EnumNomesDimensoesFantoma dimensao)
        {
            switch (dimensao)
            {
                case EnumNomesDimensoesFantoma.Colunas: return ptr3d.X;
                case EnumNomesDimensoesFantoma.Linhas: return ptr3d.Y;
                case EnumNomesDimensoesFantoma.Fatias: return ptr3d.Z;
                default: throw new ArgumentOutOfRangeException(nameof(dimensao), dimensao, "Dimensão desconhecida!");
            }
        }

        /// <summary>
        /// Two coordinates of every point as a 2D series.
        /// </summary>
        public CPointCollection ToCPointCollection(EnumNomesDimensoesFantoma dimensaoX, EnumNomesDimensoesFantoma dimensaoY)
            => new CPointCollection(this.Select(p => new Point(Coordenada(p, dimensaoX), Coordenada(p, dimensaoY))));

        public double Maximo(EnumNomesDimensoesFantoma dimensao) => this.Max(p => Coordenada(p, dimensao));

        /// <summary>
        /// A copy sorted by one coordinate, ascending (stable for equal values).
        /// </summary>
        public CPoint3DCollection Ordena(EnumNomesDimensoesFantoma dimensao)
            => new CPoint3DCollection(this.OrderBy(p => Coordenada(p, dimensao)));
        #endregion

        #region Tabelas e séries
        /// <summary>
        /// Table rows (CLinhaWF) of X, Y1 = Y and Y2 = Z: X written with STRColunas and both Y
        /// with STRLinhas.
        /// </summary>
        public ArrayList TabulacaoDadosXY1Y2_WF(CSzs2D szs2dFormatosXY)
        {
            ArrayList lista = new ArrayList(Count);
            foreach (Point3D p in this)
                lista.Add(new CLinhaWF(p.X.ToString(szs2dFormatosXY.STRColunas), p.Y.ToString(szs2dFormatosXY.STRLinhas), p.Z.ToString(szs2dFormatosXY.STRLinhas)));
            return lista;
        }

        /// <summary>
        /// Table of X, Y1 = Y and Y2 = Z, each column written with its own format (STRColunas,
        /// STRLinhas, STRFatias).
        /// </summary>
        public CTabelaMista TabulacaoDadosXY1Y2_WF(CSzs3D szs3dFormatosXY1Y2)
        {
            ArrayList lista = new ArrayList(Count);
            foreach (Point3D p in this)
                lista.Add(new CLinhaWF(p.X.ToString(szs3dFormatosXY1Y2.STRColunas), p.Y.ToString(szs3dFormatosXY1Y2.STRLinhas), p.Z.ToString(szs3dFormatosXY1Y2.STRFatias)));
            return new CTabelaMista(lista);
        }

        /// <summary>
        /// Two series over X, expected (X, Y) and observed (X + deslocamentoX, Z); the shift keeps
        /// the bars of the two series side by side in a discrete chart.
        /// </summary>
        public CPointCollection[] ToArrayCPointCollection(double deslocamentoX)
        {
            return new[]
            {
                new CPointCollection(this.Select(p => new Point(p.X, p.Y))),
                new CPointCollection(this.Select(p => new Point(p.X + deslocamentoX, p.Z)))
            };
        }

        /// <summary>
        /// From densities (X, Y, Z) to cumulative values: Y and Z become running sums in the order
        /// of the points, X is kept.
        /// </summary>
        public CPoint3DCollection ToCPoint3DCollection_FDPtoFDA()
        {
            double somaY = 0, somaZ = 0;
            CPoint3DCollection colecao = new CPoint3DCollection();
            foreach (Point3D p in this)
            {
                somaY += p.Y;
                somaZ += p.Z;
                colecao.Add(new Point3D(p.X, somaY, somaZ));
            }
            return colecao;
        }
        #endregion

        #region Mundo e voxels
        /// <summary>
        /// Every point divided by the voxel edge: physical units to voxel units.
        /// </summary>
        public CPoint3DCollection ToCPoint3DCollection_RToPixel(double arestaVoxel)
            => new CPoint3DCollection(this.Select(p => new Point3D(p.X / arestaVoxel, p.Y / arestaVoxel, p.Z / arestaVoxel)));

        /// <summary>
        /// Every point taken from world coordinates to voxel coordinates by the linear maps of
        /// vtptr2d_X01_Y23_Z45 (see CFantomaSGI.InterpolacaoLinear).
        /// </summary>
        public CPoint3DCollection ToCPoint3DCollection_MundoParaVoxel(Point[] vtptr2d_X01_Y23_Z45)
            => new CPoint3DCollection(this.Select(p => CFantomaSGI.InterpolacaoLinear(p, vtptr2d_X01_Y23_Z45)));

        /// <summary>
        /// As ToCPoint3DCollection_MundoParaVoxel(vtptr2d_X01_Y23_Z45), also giving the smallest
        /// (ptr3dMin) and largest (ptr3dMax) coordinates of the mapped points. An empty collection
        /// gives (0, 0, 0) for both.
        /// </summary>
        public CPoint3DCollection ToCPoint3DCollection_MundoParaVoxel(Point[] vtptr2d_X01_Y23_Z45, out Point3D ptr3dMin, out Point3D ptr3dMax)
        {
            CPoint3DCollection colecaoVoxel = ToCPoint3DCollection_MundoParaVoxel(vtptr2d_X01_Y23_Z45);
            ptr3dMin = new Point3D();
            ptr3dMax = new Point3D();
            if (colecaoVoxel.Count > 0)
            {
                ptr3dMin = colecaoVoxel.Aggregate(MinimoPtr3d);
                ptr3dMax = colecaoVoxel.Aggregate(MaximoPtr3d);
            }
            return colecaoVoxel;
        }
        #endregion

        #region Dados físicos
        /// <summary>
        /// From the ICRP 103 table of DadosFantomasVoxels_ICRP103 (X = organ id, Y = tissue weight
        /// wT, Z = density) to (id, wT, density, mass), the mass being the density times the voxel
        /// volume volumeVoxel.
        /// </summary>
        public CListPoint4D ToCListPoint4D_IdWtRoM_ICRP103(float volumeVoxel)
        {
            CListPoint4D lista = new CListPoint4D();
            foreach (Point3D p in this)
                lista.Add(new Point4D(p.X, p.Y, p.Z, p.Z * volumeVoxel));
            return lista;
        }

        /// <summary>
        /// From (energy in MeV, counts, ...) to (energy, counts divided by their total, cumulative
        /// sum of those), in the order of the points; the last Z is 1.
        /// </summary>
        public CPoint3DCollection ObtemColecaoPtr3D_EnergiaMeVContagensNormalizadasAcumuladas()
        {
            double total = this.Sum(p => p.Y);
            double acumulado = 0;
            CPoint3DCollection colecao = new CPoint3DCollection();
            foreach (Point3D p in this)
            {
                double normalizada = p.Y / total;
                acumulado += normalizada;
                colecao.Add(new Point3D(p.X, normalizada, acumulado));
            }
            return colecao;
        }

        /// <summary>
        /// From (energy in MeV, counts, ...) to (energy, counts divided by their total, cumulative
        /// sum of those, counts as read). With bPercentual the normalized and cumulative values are
        /// in percent.
        /// </summary>
        public static Point4D[] ObtemVTPtr4d_EMeVContagensNormalizadas(Point4D[] vtPtr4d_EMeVContagens, bool bPercentual)
        {
            double total = vtPtr4d_EMeVContagens.Sum(p => p.Y);
            double escala = bPercentual ? 100.0 : 1.0;
            double acumulado = 0;
            Point4D[] vtSaida = new Point4D[vtPtr4d_EMeVContagens.Length];
            for (int i = 0; i < vtSaida.Length; i++)
            {
                double normalizada = escala * vtPtr4d_EMeVContagens[i].Y / total;
                acumulado += normalizada;
                vtSaida[i] = new Point4D(vtPtr4d_EMeVContagens[i].X, normalizada, acumulado, vtPtr4d_EMeVContagens[i].Y);
            }
            return vtSaida;
        }
        #endregion
    }
}
