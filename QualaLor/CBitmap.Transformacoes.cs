using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    public partial class CBitmap
    {
        #region Tabelas
        /// <summary>
        /// Ascending labels of the 19 logical mask operations of CFantomaSGI.Mascaras3D (menu ids 11 to 29):
        /// 0-2 one axis mask, 3-5 AND of two, 6-8 OR of two, 9-14 three-term chains, 15-16 five-step chains,
        /// 17 AND of three, 18 OR of three.
        /// </summary>
        public static int[] vtiRotulosMascarasLogicas_AND_OR = { 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29 };
        /// <summary>
        /// Captions of the id swap operations, the same as CPID.strsNomesOperacoesTroca.
        /// </summary>
        public static string[] strsNomesOperacoesTroca => CPID.strsNomesOperacoesTroca;
        /// <summary>
        /// Monte Carlo conditions of TrocaMCRadioButton, the same as CPID.strsNomesOperacoesTrocaMC.
        /// </summary>
        public static string[] strsNomesOperacoesTrocaMC => CPID.strsNomesOperacoesTrocaMC;
        #endregion Tabelas

        #region Salvar e visualizar (as rotinas de CIO sobre Bmp)
        public void SalvaImagem() => CIO.SalvaImagem(Bmp);
        public void SalvaImagem(EnumImageFormat enumFormatoImagem) => CIO.SalvaImagem(Bmp, enumFormatoImagem);
        /// <summary>
        /// Saves every image of the list under its key (the full file name).
        /// </summary>
        public static void SalvaImagens(SortedList<string, CBitmap> listaNomeCBitmap)
        {
            foreach (KeyValuePair<string, CBitmap> par in listaNomeCBitmap) par.Value.Save(par.Key);
        }
        /// <summary>
        /// Saves vtCBitmap[0..2] as "&lt;base&gt;_RGB&lt;ext&gt;", "_HSI", "_CMY".
        /// </summary>
        public static void SalvaImagem_IntensidadesAjustadas_RGB_HSI_CMY(string strNomeBaseSaida, string strExt, CBitmap[] vtCBitmap)
            => CIO.SalvaImagem_IntensidadesAjustadas_RGB_HSI_CMY(strNomeBaseSaida, strExt, Array.ConvertAll(vtCBitmap, c => c.Bmp));
        public void SalvaVisualizaImagem(Icon icone, EnumVisualBMP enumVisual) => CIO.SalvaVisualizaImagem(icone, Bmp, enumVisual);
        /// <summary>
        /// Saves the image as strNomeCompletoArquivo and shows the file.
        /// </summary>
        public void SalvaVisualizaImagem(Icon icone, EnumVisualBMP enumVisual, string strNomeCompletoArquivo)
        {
            Save(strNomeCompletoArquivo);
            new VisualizarBMP(icone, strNomeCompletoArquivo, enumVisual).Show();
        }
        public void SalvaVisualizaImagemTrueColor(Icon icone, Point ptiLocalizacaoTela) => CIO.SalvaVisualizaImagemTrueColor(icone, Bmp, ptiLocalizacaoTela);
        public void SalvaVisualizaImagemTrueColor(Icon icone, Point ptiLocalizacaoTela, EnumImageFormat enumFormatoImagem)
            => CIO.SalvaVisualizaImagemTrueColor(icone, Bmp, ptiLocalizacaoTela, enumFormatoImagem);
        public void SalvaVisualizaImagemTrueColor(Icon icone, FormStartPosition posicaoInicialDaJanela)
            => CIO.SalvaVisualizaImagemTrueColor(icone, Bmp, posicaoInicialDaJanela);
        public void SalvaVisualizaImagemTrueColor(Icon icone, FormStartPosition posicaoInicialDaJanela, EnumImageFormat enumFormatoImagem)
            => CIO.SalvaVisualizaImagemTrueColor(icone, Bmp, posicaoInicialDaJanela, enumFormatoImagem);
        public void SalvaVisualizaImagemTrueColor(Icon icone, EnumImageFormat enumFormatoImagem, FormStartPosition posicaoInicialDaJanela)
            => CIO.SalvaVisualizaImagemTrueColor(icone, Bmp, posicaoInicialDaJanela, enumFormatoImagem);
        /// <summary>
        /// Asks strMensagem (Yes/No); on Yes saves through the dialog in the format given and shows the file.
        /// </summary>
        public void SalvaVisualizaImagemTrueColor(Icon icone, FormStartPosition posicaoInicialDaJanela, EnumImageFormat enumFormatoImagem, string strMensagem)
            => CIO.SalvaVisualizaImagemTrueColor(icone, Bmp, posicaoInicialDaJanela, enumFormatoImagem, strMensagem);
        /// <summary>
        /// Saves the image as strNomeCompletoArquivo in formatoImagem and shows the file.
        /// </summary>
        public void SalvaVisualizaImagemTrueColor_Str(Icon icone, FormStartPosition posicaoInicialDaJanela,
            System.Drawing.Imaging.ImageFormat formatoImagem, string strNomeCompletoArquivo)
        {
            Save(strNomeCompletoArquivo, formatoImagem);
            new VisualizarBMP(icone, strNomeCompletoArquivo, posicaoInicialDaJanela, EnumVisualBMP.TrueColor, true).Show();
        }
        /// <summary>
        /// Restores the caption strPadrao and the cursor of forma, then asks strFim and saves and shows the image.
        /// </summary>
        public void RestabeleceSalvaVisualizaImagemTrueColor(CForm forma, FormStartPosition posicaoInicialDaJanela,
            EnumImageFormat enumFormatoImagem, string strPadrao, string strFim)
        {
            forma.RestabeleceLegendaCursorPadroes(strPadrao);
            SalvaVisualizaImagemTrueColor(forma.Icon, posicaoInicialDaJanela, enumFormatoImagem, strFim);
        }
        #endregion Salvar e visualizar

        #region Eventos do mouse
        /// <summary>
        /// Writes in labelNCT the value under the mouse of this image drawn at pti2dExibe: RGBA for TrueColor,
        /// the index in vtCoresSistema for SystemColorTable, the grey level otherwise.
        /// </summary>
        public void Evento(Label labelNCT, MouseEventArgs e, Point pti2dExibe, VtCores vtCoresSistema, EnumVisualBMP enumVisual)
        {
            int x = e.X - pti2dExibe.X, y = e.Y - pti2dExibe.Y;
            if (x < 0 || x >= Width || y < 0 || y >= Height) { labelNCT.Text = string.Empty; return; }
            Color cor = this[x, y];
            if (enumVisual == EnumVisualBMP.TrueColor)
                labelNCT.Text = string.Format("(R, G, B, A) = ({0}, {1}, {2}, {3})   (x, y) = ({4}, {5})", cor.R, cor.G, cor.B, cor.A, x, y);
            else if (enumVisual == EnumVisualBMP.SystemColorTable && vtCoresSistema != null)
            {
                int k = 0;
                for (int i = 0; i < vtCoresSistema.Length; i++)
                    if (cor == vtCoresSistema[i]) { k = i; break; }
                labelNCT.Text = string.Format("nct = {0}   (x, y) = ({1}, {2})", k, x, y);
            }
            else labelNCT.Text = string.Format("nct = {0}   (x, y) = ({1}, {2})", CConverteWF.ToByte(cor), x, y);
        }
        public void EvenToCFantomaRGB(Label labelNCT, MouseEventArgs e, Point pti2dExibe) => CControles.EvenToCFantomaRGB(labelNCT, e, pti2dExibe, Bmp);
        #endregion Eventos do mouse

        #region Geometria: adição, moldura, contorno, centralização, reamostragem
        public static bool RetDesenhado(Rectangle ret) => CPID.RetDesenhado(ret);
        /// <summary>
        /// Pastes cbmpMenor onto cbmpMaior, its top-left corner at pti2dLocalizacao, in a new image.
        /// </summary>
        public static CBitmap Adiciona(Point pti2dLocalizacao, CBitmap cbmpMaior, CBitmap cbmpMenor)
            => new CBitmap(CPID.Adiciona(pti2dLocalizacao, cbmpMaior.Bmp, cbmpMenor.Bmp));
        /// <summary>
        /// Copies cbmpEntrada into cbmpDestino (in place) from its top-left corner; what falls outside is cut.
        /// </summary>
        public static void Adicao(CBitmap cbmpEntrada, CBitmap cbmpDestino)
        {
            for (int i = 0; i < Math.Min(cbmpEntrada.Height, cbmpDestino.Height); i++)
                for (int j = 0; j < Math.Min(cbmpEntrada.Width, cbmpDestino.Width); j++)
                    cbmpDestino[j, i] = cbmpEntrada[j, i];
        }
        /// <summary>
        /// A copy of the image with the rectangle retROI filled with the grey tone nID.
        /// </summary>
        public CBitmap Adicao(Rectangle retROI, int nID)
        {
            CBitmap cbmpSaida = Clone();
            Color cor = Color.FromArgb(nID, nID, nID);
            Rectangle ret = Rectangle.Intersect(retROI, new Rectangle(0, 0, Width, Height));
            for (int i = ret.Top; i < ret.Bottom; i++)
                for (int j = ret.Left; j < ret.Right; j++)
                    cbmpSaida[j, i] = cor;
            return cbmpSaida;
        }
        /// <summary>
        /// Writes the image into slice fatiaAtual of the stack (non-black pixels become true in a binary stack);
        /// false, with a message, when the slice does not exist or the sizes differ.
        /// </summary>
        public bool Adicao(int fatiaAtual, CFantomaBin fanbinSaida)
        {
            if (!CabeNaFatia(fatiaAtual, fanbinSaida.Colunas, fanbinSaida.Linhas, fanbinSaida.Fatias)) return false;
            for (int i = 0; i < Height; i++)
                for (int j = 0; j < Width; j++)
                    fanbinSaida[fatiaAtual, i, j] = CConverteWF.ToByte(this[j, i]) != 0;
            return true;
        }
        public bool Adicao(int fatiaAtual, CFantomaRGB fanrgbSaida)
        {
            if (!CabeNaFatia(fatiaAtual, fanrgbSaida.Colunas, fanrgbSaida.Linhas, fanrgbSaida.Fatias)) return false;
            for (int i = 0; i < Height; i++)
                for (int j = 0; j < Width; j++)
                    fanrgbSaida[fatiaAtual, i, j] = new RgbColor(this[j, i]);
            return true;
        }
        private bool CabeNaFatia(int fatiaAtual, int colunas, int linhas, int fatias)
        {
            if (fatiaAtual < 0 || fatiaAtual >= fatias || Width != colunas || Height != linhas)
            {
                MessageBox.Show("A imagem não cabe na fatia indicada da pilha!!!");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Centres this image in cbmpMoldura (in place): the part of cbmpMoldura around it becomes black,
        /// and what does not fit is cut.
        /// </summary>
        public void AdicaoMoldura(CBitmap cbmpMoldura)
        {
            int x0 = (cbmpMoldura.Width - Width) / 2, y0 = (cbmpMoldura.Height - Height) / 2;
            for (int i = 0; i < cbmpMoldura.Height; i++)
                for (int j = 0; j < cbmpMoldura.Width; j++)
                {
                    int x = j - x0, y = i - y0;
                    cbmpMoldura[j, i] = (x >= 0 && x < Width && y >= 0 && y < Height) ? this[x, y] : Color.Black;
                }
        }
        /// <summary>
        /// A new image nDelta pixels larger on each side, the border filled with the grey tone idFundo.
        /// </summary>
        public CBitmap AdicionaContorno(int nDelta, byte idFundo) => AdicionaMoldura(nDelta, nDelta, nDelta, nDelta, idFundo);
        /// <summary>
        /// Fills the whole image (in place) with the grey tone idCor.
        /// </summary>
        public void Preenche(byte idCor)
        {
            using (Graphics g = Graphics.FromImage(Bmp)) g.Clear(Color.FromArgb(idCor, idCor, idCor));
        }
        /// <summary>
        /// Moves the content (the pixels other than the top-left background) to the middle.
        /// </summary>
        public CBitmap Centraliza() => new CBitmap(CPID.Centraliza(Bmp));
        public CBitmap Centraliza(Color corFundo, Size sizeiSaida) => new CBitmap(CPID.Centraliza(corFundo, sizeiSaida, Bmp));
        /// <summary>
        /// Moves the content (the pixels other than the grey tone idFundo) to the middle.
        /// </summary>
        public CBitmap CentralizaBMP(byte idFundo) => new CBitmap(CPID.Centraliza(Color.FromArgb(idFundo, idFundo, idFundo), Bmp));
        public CBitmap ReamostragemXY(Size sizeSaida) => new CBitmap(CPID.ReamostragemXY(sizeSaida, Bmp));
        public CBitmap Mascara2D(double valor) => new CBitmap(CPID.Mascara2D(valor, Bmp));
        #endregion Geometria

        #region Segmentação, ajustes de ids e estatística
        public CBitmap SegmentacaoLimiarBMP(double nctLimiar) => new CBitmap(CPID.SegmentacaoLimiarBMP(nctLimiar, Bmp));
        public CBitmap AjustaIdsApagandoExtremos_MC(byte idAtual, int contagemDesejada) => new CBitmap(CPID.AjustaIdsApagandoExtremos_MC(Bmp.Clone() as Bitmap, idAtual, contagemDesejada));
        public CBitmap ApagaId255Viz5Decrescente(byte id255) => new CBitmap(CPID.ApagaId255Viz5Decrescente(Bmp, id255));
        public CBitmap ApagaId0Viz5Decrescente(byte id255) => new CBitmap(CPID.ApagaId0Viz5Decrescente(Bmp, id255));
        public CBitmap EstatisticaHistograma(SizeF sizeViz, double E, Point3D ptr3dk) => new CBitmap(CPID.EstatisticaHistograma(sizeViz, E, ptr3dk, Bmp));
        public CBitmap EqualizacaoHistogramaIntensidade() => new CBitmap(CPID.EqualizacaoHistogramaIntensidade(Bmp));
        public CBitmap EqualizacaoHistogramaSaturacao(double[,] mtr2dSaturacao) => new CBitmap(CPID.EqualizacaoHistogramaSaturacao(mtr2dSaturacao, Bmp));
        /// <summary>
        /// Pixel-by-pixel difference cbmpe - cbmpd, negative results saturated at 0.
        /// </summary>
        public static CBitmap Subtracao(CBitmap cbmpe, CBitmap cbmpd) => SubTracaoPAPSaturacao(cbmpe, cbmpd);
        /// <summary>
        /// Replaces random pixels of idRetirado by idColocado, nTrocas of them, following the rule chosen
        /// among CPID.strsNomesOperacoesTrocaMC (see CPID.TrocaMCRadioButton).
        /// </summary>
        public CBitmap TrocaMCRadioButton(byte idRetirado, byte idColocado, int nTrocas, string strLegendaRadioButton)
            => new CBitmap(CPID.TrocaMCRadioButton(idRetirado, idColocado, nTrocas, Bmp, strLegendaRadioButton));
        public CBitmap TrocaMCRadioButton(byte idRetirado, byte idColocado, string strLegendaRadioButton)
            => new CBitmap(CPID.TrocaMCRadioButton(idRetirado, idColocado, Bmp, strLegendaRadioButton));
        #endregion Segmentação

        #region Transformações de tons de cinza
        /// <summary>
        /// Grey image whose tone at each pixel is fTom(tone of this image).
        /// </summary>
        private CBitmap TransformaTons(Func<byte, double> fTom)
        {
            CBitmap cbmpSaida = new CBitmap(Width, Height);
            for (int i = 0; i < Height; i++)
                for (int j = 0; j < Width; j++)
                {
                    int s = (int)Math.Round(Math.Max(0, Math.Min(255, fTom(ToByte(j, i)))));
                    cbmpSaida[j, i] = Color.FromArgb(s, s, s);
                }
            return cbmpSaida;
        }
        /// <summary>
        /// Stretches the values linearly onto 0..255 (see the CBitmap(MatrixR) constructor).
        /// </summary>
        public static CBitmap TransLinear(MatrixR mtr2d) => new CBitmap(mtr2d);
        public static CBitmap TransLinear(double[,] mtr2d) => new CBitmap(new MatrixR(mtr2d));
        /// <summary>
        /// "Linear (Interpolação)": the tones from minimum to maximum stretched onto 0..255.
        /// </summary>
        public CBitmap TransLinear() => TransLinear(ToArray2DR());
        /// <summary>
        /// "Linear (Deslocamento para xmin = 0)": s = r - rmin.
        /// </summary>
        public CBitmap TransLinear0()
        {
            double rMin = 255;
            for (int i = 0; i < Height; i++) for (int j = 0; j < Width; j++) rMin = Math.Min(rMin, ToByte(j, i));
            return TransformaTons(r => r - rMin);
        }
        /// <summary>
        /// "Log (Saturação)": s = c ln(1 + r), saturated at 255.
        /// </summary>
        public CBitmap TransLogSaturacao(double c) => TransformaTons(r => c * Math.Log(1 + r));
        /// <summary>
        /// "Log + Linear": s = c ln(1 + r), then stretched onto 0..255.
        /// </summary>
        public CBitmap TransLogLinear(double c) => TransLinear(MapeiaTons(r => c * Math.Log(1 + r)));
        /// <summary>
        /// "Inversa do Log (Exp) + Linear": s = exp(r / c) - 1, the inverse of r = c ln(1 + s), then
        /// stretched onto 0..255.
        /// </summary>
        public CBitmap TransExp(double c) => TransLinear(MapeiaTons(r => Math.Exp(r / c) - 1));
        /// <summary>
        /// "Potencial (Claro / Escuro)": s = 255 c (r / 255)^γ, saturated at 255.
        /// </summary>
        public CBitmap TransPotencial(double c, double gama) => TransformaTons(r => 255 * c * Math.Pow(r / 255.0, gama));
        private double[,] MapeiaTons(Func<byte, double> fTom)
        {
            double[,] mtr = new double[Height, Width];
            for (int i = 0; i < Height; i++) for (int j = 0; j < Width; j++) mtr[i, j] = fTom(ToByte(j, i));
            return mtr;
        }
        /// <summary>
        /// "Três Funções Lineares": the lines (0, 0)-(r1, s1), (r1, s1)-(r2, s2) and (r2, s2)-(255, 255), with the
        /// points read as rows of mtr2dPontos: {{r1, s1}, {r2, s2}}.
        /// </summary>
        public CBitmap Trans3FLinear(double[,] mtr2dPontos)
        {
            System.Windows.Point ptrInicial = new System.Windows.Point(mtr2dPontos[0, 0], mtr2dPontos[0, 1]);
            System.Windows.Point ptrFinal = new System.Windows.Point(mtr2dPontos[1, 0], mtr2dPontos[1, 1]);
            return TransformaTons(r => CConverteWPF.ToByte_3FuncoesLineares(ptrInicial, ptrFinal, r));
        }
        /// <summary>
        /// "Destacando Intervalo de Tons de Cinza": tones from ptrA.X to ptrB.X become sTopo; the others become
        /// ptrA.Y (sBase) with iFlagFuncao 1, or keep their tone with iFlagFuncao 2.
        /// </summary>
        public CBitmap Trans2FatiasCT(PointF ptrA, PointF ptrB, float sTopo, int iFlagFuncao)
            => TransformaTons(r => (r >= ptrA.X && r <= ptrB.X) ? sTopo : (iFlagFuncao == 1 ? ptrA.Y : r));
        /// <summary>
        /// "Planos de bits": the bit plane nPlano (0 = least significant) as a binary image (0 or 255).
        /// </summary>
        public CBitmap TransPlanoBits(byte nPlano) => TransformaTons(r => ((r >> nPlano) & 1) == 1 ? 255 : 0);
        /// <summary>
        /// "Zerar Planos de bits &lt;= n": the bit planes 0..nPlano set to zero.
        /// </summary>
        public CBitmap TransZerarNPlanosBits(byte nPlano) => TransformaTons(r => nPlano >= 7 ? 0 : r & ~((1 << (nPlano + 1)) - 1));
        /// <summary>
        /// The intensity scaled by the factor k of the form, done in the three colour models (Gonzalez and
        /// Woods): [0] RGB, s = k r; [1] HSI, I' = k I; [2] CMY, s = k r + (1 - k) on the normalized C, M, Y.
        /// </summary>
        public CBitmap[] AjustaIntensidade_FclfR(FormaCLF fclf)
        {
            double k = fclf.ToDouble();
            CBitmap cbmpRGB = new CBitmap(Width, Height), cbmpCMY = new CBitmap(Width, Height);
            for (int i = 0; i < Height; i++)
                for (int j = 0; j < Width; j++)
                {
                    Color cor = this[j, i];
                    cbmpRGB[j, i] = Color.FromArgb(Satura(k * cor.R), Satura(k * cor.G), Satura(k * cor.B));
                    cbmpCMY[j, i] = Color.FromArgb(255 - Satura(k * (255 - cor.R) + (1 - k) * 255),
                        255 - Satura(k * (255 - cor.G) + (1 - k) * 255), 255 - Satura(k * (255 - cor.B) + (1 - k) * 255));
                }
            CBitmap[] vtHSI = CriaImagensComponentesHSI();
            CBitmap cbmpI = vtHSI[2].TransformaTons(r => k * r);
            CBitmap cbmpHSI = new CBitmap(CPID.ToBitmap_HSI(vtHSI[0].Bmp, vtHSI[1].Bmp, cbmpI.Bmp));
            return new CBitmap[] { cbmpRGB, cbmpHSI, cbmpCMY };
        }
        private static int Satura(double valor) => (int)Math.Round(Math.Max(0, Math.Min(255, valor)));
        #endregion Transformações

        #region Operações chamadas pelos menus do DIP
        /// <summary>
        /// Saves the R, G and B component images as "&lt;name&gt;_R&lt;ext&gt;", "_G", "_B" beside strNomeCompletoSaida (as
        /// CForm.SalvaImagem_ComponentesHSI).
        /// </summary>
        public static void SalvaImagem_ComponentesRGB(string strNomeCompletoSaida, CBitmap[] vtBitmapRGB)
        {
            string strExtensao = System.IO.Path.GetExtension(strNomeCompletoSaida);
            string strNomeCompletoPrefixo = CStringWF.StrSubtracao(strNomeCompletoSaida, strExtensao);
            vtBitmapRGB[0].Save(string.Format("{0}_R{1}", strNomeCompletoPrefixo, strExtensao));
            vtBitmapRGB[1].Save(string.Format("{0}_G{1}", strNomeCompletoPrefixo, strExtensao));
            vtBitmapRGB[2].Save(string.Format("{0}_B{1}", strNomeCompletoPrefixo, strExtensao));
        }
        /// <summary>
        /// Histogram equalization of the grey image (CPID.EqualizacaoHistograma).
        /// </summary>
        public static CBitmap EqualizacaoHistograma(CBitmap cbmpEntrada) => new CBitmap(CPID.EqualizacaoHistograma(cbmpEntrada.Bmp));
        /// <summary>
        /// Pixel-by-pixel sum of the grey levels of the images (all of the first image's size), stretched linearly
        /// onto 0..255.
        /// </summary>
        public static CBitmap AdicaoIntensidades(string[] strsNomesArquivosBMP)
        {
            CBitmap cbmpPrimeira = new CBitmap(strsNomesArquivosBMP[0]);
            double[,] mtrSoma = new double[cbmpPrimeira.Height, cbmpPrimeira.Width];
            cbmpPrimeira.Dispose();
            foreach (string strNome in strsNomesArquivosBMP)
            {
                CBitmap cbmp = new CBitmap(strNome);
                if (cbmp.Width != mtrSoma.GetLength(1) || cbmp.Height != mtrSoma.GetLength(0))
                    throw new Exception("As imagens devem ter as mesmas dimensões!!!");
                for (int i = 0; i < cbmp.Height; i++)
                    for (int j = 0; j < cbmp.Width; j++) mtrSoma[i, j] += cbmp.ToByte(j, i);
                cbmp.Dispose();
            }
            return TransLinear(mtrSoma);
        }
        /// <summary>
        /// Power transformation s = c r^γ (r and s from 0 to 1, c and γ from the form) on the CMYK component chosen
        /// in the radio buttons (C, M, Y or K, in the order of RgbColor.strsNomesComponentesCMYK) of the image in
        /// strNomeCompletoArquivoBMP; the other components are kept.
        /// </summary>
        public static CBitmap TransPotencialCMYK_FclfCrb(FormaCLF fclf, ColecaoRadioButton crb, string strNomeCompletoArquivoBMP)
        {
            System.Windows.Point ptrCGama = fclf.ToPointWPF();
            int iComponente = crb.tagRadioButton;
            CBitmap cbmpEntrada = new CBitmap(strNomeCompletoArquivoBMP);
            CBitmap cbmpSaida = new CBitmap(cbmpEntrada.Width, cbmpEntrada.Height);
            for (int i = 0; i < cbmpEntrada.Height; i++)
                for (int j = 0; j < cbmpEntrada.Width; j++)
                {
                    byte[] cmyk = RgbColor.ToArray1DByte_CMYK(cbmpEntrada[j, i]);
                    double r = cmyk[iComponente] / 255.0;
                    cmyk[iComponente] = (byte)Satura(255 * ptrCGama.X * Math.Pow(r, ptrCGama.Y));
                    double max = 255 - cmyk[3];
                    cbmpSaida[j, i] = Color.FromArgb(Satura(max * (1 - cmyk[0] / 255.0)), Satura(max * (1 - cmyk[1] / 255.0)), Satura(max * (1 - cmyk[2] / 255.0)));
                }
            cbmpEntrada.Dispose();
            return cbmpSaida;
        }
        #endregion Operações chamadas pelos menus do DIP
    }
}
