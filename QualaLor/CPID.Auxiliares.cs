using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace QualaLor
{
    public partial class CPID
    {
        #region Liberam e restabelecem
        public static void LiberaEAnula(Image imagem) { if (imagem != null) imagem.Dispose(); }
        public static void LiberaEAnula(Image imagem1, Image imagem2) { LiberaEAnula(imagem1); LiberaEAnula(imagem2); }
        public static void LiberaEAnula(Image[] vtImagens) { if (vtImagens != null) foreach (Image imagem in vtImagens) LiberaEAnula(imagem); }
        /// <summary>
        /// Releases the images, then restores the cursor and the caption strLegendaPadrao of forma.
        /// </summary>
        public static void LiberaObjetoVoltaLegedaCursorPadroes(Form forma, string strLegendaPadrao, Image imagem)
        {
            LiberaEAnula(imagem); CControles.RestabeleceLegendaCursorPadroes(forma, strLegendaPadrao);
        }
        public static void LiberaObjetoVoltaLegedaCursorPadroes(Form forma, string strLegendaPadrao, Image imagem1, Image imagem2)
        {
            LiberaEAnula(imagem1, imagem2); CControles.RestabeleceLegendaCursorPadroes(forma, strLegendaPadrao);
        }
        public static void LiberaObjetoVoltaLegedaCursorPadroes(Form forma, string strLegendaPadrao, Image[] vtImagens)
        {
            LiberaEAnula(vtImagens); CControles.RestabeleceLegendaCursorPadroes(forma, strLegendaPadrao);
        }
        #endregion

        #region Testes e componentes
        /// <summary>
        /// True when the image has exactly two grey levels (as CBitmap.EImagemBinaria).
        /// </summary>
        public static bool EImagemBinaria(Bitmap bmpEntrada) => new CBitmap(bmpEntrada).EImagemBinaria();
        /// <summary>
        /// Tests the image chosen in the dialog.
        /// </summary>
        public static bool EImagemBinaria(FileDialog dlg) => CBitmap.EImagemBinaria(dlg.FileName);
        /// <summary>
        /// Grey images of the R, G and B components.
        /// </summary>
        public static Bitmap[] CriaImagensComponentesRGB(Bitmap bmpEntrada)
            => Array.ConvertAll(new CBitmap(bmpEntrada).CriaImagensComponentesRGB(), c => c.Bmp);
        /// <summary>
        /// Grey images of the H, S and I components (the inputs of ToBitmap_HSI).
        /// </summary>
        public static Bitmap[] CriaImagensComponentesHSI(Bitmap bmpEntrada)
            => Array.ConvertAll(new CBitmap(bmpEntrada).CriaImagensComponentesHSI(), c => c.Bmp);
        #endregion

        #region Transformações de tons de cinza
        /// <summary>
        /// Stretches the values linearly onto the grey tones 0..255 (rows are image lines).
        /// </summary>
        public static Bitmap TransLinear(double[,] mtr2d) => CBitmap.TransLinear(mtr2d).Bmp;
        public static Bitmap TransLinear(MatrixR mtr2d) => CBitmap.TransLinear(mtr2d).Bmp;
        /// <summary>
        /// Three linear functions through (0, 0), (r1, s1), (r2, s2) and (255, 255), the points as rows of
        /// mtr2dPontos (see CBitmap.Trans3FLinear).
        /// </summary>
        public static Bitmap Trans3FLinear(double[,] mtr2dPontos, Bitmap bmpEntrada) => new CBitmap(bmpEntrada).Trans3FLinear(mtr2dPontos).Bmp;
        #endregion

        #region Troca Monte Carlo de ids
        /// <summary>
        /// Replaces one random pixel of idRetirado by idColocado (see the overload with nTrocas).
        /// </summary>
        public static Bitmap TrocaMCRadioButton(byte idRetirado, byte idColocado, Bitmap bmpEntrada, string strLegendaRadioButton)
            => TrocaMCRadioButton(idRetirado, idColocado, 1, bmpEntrada, strLegendaRadioButton);
        /// <summary>
        /// Replaces nTrocas random pixels of idRetirado by idColocado in a copy of the image. The rule is the
        /// position n (0 to 3) of strLegendaRadioButton in strsNomesOperacoesTrocaMC ("0n->n"): a pixel is
        /// taken only when at least n of its four side neighbours already hold idColocado, so 0
        /// ("Inconsistent") takes any pixel and 3 ("Consistent") only pixels inside the region of idColocado.
        /// Fewer pixels are changed when fewer qualify.
        /// </summary>
        public static Bitmap TrocaMCRadioButton(byte idRetirado, byte idColocado, int nTrocas, Bitmap bmpEntrada, string strLegendaRadioButton)
        {
            int nVizinhosMinimo = Array.IndexOf(strsNomesOperacoesTrocaMC, strLegendaRadioButton);
            if (nVizinhosMinimo < 0) throw new Exception("Operação de troca desconhecida: " + strLegendaRadioButton);
            Bitmap bmpSaida = bmpEntrada.Clone() as Bitmap;
            List<Point> listCandidatos = new List<Point>();
            for (int i = 0; i < bmpSaida.Height; i++)
                for (int j = 0; j < bmpSaida.Width; j++)
                    if (CConverteWF.ToByte(bmpSaida.GetPixel(j, i)) == idRetirado &&
                        ContaVizinhosLaterais(idColocado, i, j, bmpSaida) >= nVizinhosMinimo)
                        listCandidatos.Add(new Point(j, i));
            Color corColocada = Color.FromArgb(idColocado, idColocado, idColocado);
            for (int n = 0; n < nTrocas && listCandidatos.Count > 0; n++)
            {
                int k = RandomGenerator.randNativo.Next(0, listCandidatos.Count);
                bmpSaida.SetPixel(listCandidatos[k].X, listCandidatos[k].Y, corColocada);
                listCandidatos.RemoveAt(k);
            }
            return bmpSaida;
        }
        private static int ContaVizinhosLaterais(byte idVizinho, int ilinha, int jcoluna, Bitmap bmp)
        {
            int n = 0;
            int[,] vizinhos = { { -1, 0 }, { 1, 0 }, { 0, -1 }, { 0, 1 } };
            for (int v = 0; v < 4; v++)
            {
                int i = ilinha + vizinhos[v, 0], j = jcoluna + vizinhos[v, 1];
                if (i >= 0 && i < bmp.Height && j >= 0 && j < bmp.Width && CConverteWF.ToByte(bmp.GetPixel(j, i)) == idVizinho) n++;
            }
            return n;
        }
        #endregion
    }
}
