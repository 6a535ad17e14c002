using System;
using System.Drawing;

namespace QualaLor
{
    public partial class CBitmap
    {
        #region Reamostragem, quantização e adições (menus Reamostragens, Quantizações e Adições do DIP)
        /// <summary>
        /// Resampling without deformation: the form's first value is the new width (XYSemDeformacaoX)
        /// or the new height (XYSemDeformacaoY), and the other side keeps the proportion (CPID.ReamostragemXY_FclfR).
        /// Other kinds give null.
        /// </summary>
        public CBitmap ReamostragemXY_FclfR(EnumTipoReamostragem enumReamostragem, FormaCLF fclf)
        {
            Bitmap bmpSaida = CPID.ReamostragemXY_FclfR(enumReamostragem, fclf, Bmp);
            return bmpSaida == null ? null : new CBitmap(bmpSaida);
        }
        /// <summary>
        /// Grey-level quantization: the form's first value is the number of grey levels of the output
        /// (CPID.Quantizacao_FclfR).
        /// </summary>
        public CBitmap Quantizacao_FclfR(FormaCLF fclf) => new CBitmap(CPID.Quantizacao_FclfR(fclf, Bmp));
        /// <summary>
        /// Frame: the form gives the columns added on the left and on the right (field 0), the rows
        /// added above and below (field 1), both separated by a space, and the grey tone of the frame (field 2).
        /// </summary>
        public CBitmap AdicionaMoldura_Fclf(FormaCLF fclf)
        {
            int[] vtiColunas = fclf.ToArray1DInt_TextBox(0);
            int[] vtiLinhas = fclf.ToArray1DInt_TextBox(1);
            return AdicionaMoldura(vtiColunas[0], vtiColunas[1], vtiLinhas[0], vtiLinhas[1], fclf.ToByte(2));
        }
        /// <summary>
        /// A new image with nColunasEsquerda + nColunasDireita more columns and nLinhasAcima + nLinhasAbaixo
        /// more rows; the added pixels get the grey tone idMoldura and the image keeps its pixels.
        /// </summary>
        public CBitmap AdicionaMoldura(int nColunasEsquerda, int nColunasDireita, int nLinhasAcima, int nLinhasAbaixo, byte idMoldura)
        {
            if (nColunasEsquerda < 0 || nColunasDireita < 0 || nLinhasAcima < 0 || nLinhasAbaixo < 0)
                throw new Exception("O nº de linhas e de colunas adicionadas não pode ser negativo!");
            CBitmap cbmpSaida = new CBitmap(idMoldura, new Size(Width + nColunasEsquerda + nColunasDireita, Height + nLinhasAcima + nLinhasAbaixo));
            for (int i = 0; i < Height; i++)
                for (int j = 0; j < Width; j++)
                    cbmpSaida[j + nColunasEsquerda, i + nLinhasAcima] = this[j, i];
            return cbmpSaida;
        }
        /// <summary>
        /// Joins the images, in the order of the names, side by side in one output image: its width is the
        /// sum of the widths, its height the largest height, and what no image covers stays black.
        /// </summary>
        public static CBitmap AdicionaImagens(string[] strsNomesCompletosArquivosEntradaBMP)
        {
            CBitmap[] vtcbmp = new CBitmap[strsNomesCompletosArquivosEntradaBMP.Length];
            int largura = 0, altura = 0;
            for (int n = 0; n < vtcbmp.Length; n++)
            {
                vtcbmp[n] = new CBitmap(strsNomesCompletosArquivosEntradaBMP[n]);
                largura += vtcbmp[n].Width;
                altura = Math.Max(altura, vtcbmp[n].Height);
            }
            CBitmap cbmpSaida = new CBitmap((byte)0, new Size(largura, altura));
            int x0 = 0;
            for (int n = 0; n < vtcbmp.Length; n++)
            {
                for (int i = 0; i < vtcbmp[n].Height; i++)
                    for (int j = 0; j < vtcbmp[n].Width; j++)
                        cbmpSaida[x0 + j, i] = vtcbmp[n][j, i];
                x0 += vtcbmp[n].Width;
                LiberaEAnula(vtcbmp[n]);
            }
            return cbmpSaida;
        }
        #endregion
    }
}
