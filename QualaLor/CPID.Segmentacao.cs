/*
 * Splits or smooths pictures: gray pictures are divided into classes by one or more thresholds, by
 * a neighborhood agreement test, or by a line-detection convolution stretched to 0..255; color
 * pictures keep only pixels near a reference color, inside a sphere or a box in RGB space, through
 * hand-written loops or AForge.NET filters; smoothing passes replace pixels by a mean, another
 * central measure or the mode of their neighborhood. Entry points taking a FormaCLF read their
 * parameters from it and delegate to overloads taking plain values. The per-pixel loops here read
 * the input and write a new bitmap, except PolimentoJuntasModa, which rewrites its own copy.
 */
using AForge;
using AForge.Imaging;
using AForge.Imaging.Filters;
using System;

using System.Drawing;
using System.Windows.Media.Media3D;
using System.Windows;
using System.Collections.Generic;
using Point = System.Windows.Point;
using Size = System.Drawing.Size;

namespace QualaLor
{
    public partial class CPID
    {
        /// <summary>
        /// Thresholds come from the first text box; class k gets gray k * 255 / (n - 1), so three
        /// thresholds give 0, 127 and 255 and a single one gives 255. A pixel takes the first class
        /// whose threshold is at or above its level, so with ascending thresholds each class covers
        /// the levels above the previous threshold; pixels above every threshold keep the new
        /// bitmap's initial value. Any exception is shown in a message box and the partly filled
        /// bitmap is still returned.
        /// </summary>
        public static Bitmap SegmentacaoLimiares_FclfArray1DR(FormaCLF fclf, Bitmap bmpEntrada)
        {
            double[] vtLimiares = fclf.ToArray1DR_TextBox(0);
            Bitmap bmpOut = new Bitmap(bmpEntrada.Width, bmpEntrada.Height);
            try
            {
                byte[] vtIdsSaida = new byte[vtLimiares.Length];
                for (int k = 0; k < vtIdsSaida.Length; k++)
                    vtIdsSaida[k] = (byte)(vtIdsSaida.Length == 1 ? 255 : k * 255 / (vtIdsSaida.Length - 1));

                byte idorg;
                for (int i = 0; i < bmpEntrada.Height; i++)
                {
                    for (int j = 0; j < bmpEntrada.Width; j++)
                    {
                        idorg = CConverte.ToByte(bmpEntrada.GetPixel(j, i));
                        for (int k = 0; k < vtIdsSaida.Length; k++)
                        {
                            if (idorg <= (byte)vtLimiares[k])
                            {
                                bmpOut.SetPixel(j, i, Color.FromArgb(vtIdsSaida[k], vtIdsSaida[k], vtIdsSaida[k]));
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return bmpOut;
        }

        public static Bitmap SegmentacaoLimiarBMP(FormaCLF fclf, Bitmap bmpEntrada)
        {
            var nctLimiar = fclf.ToDouble();

            return SegmentacaoLimiarBMP(nctLimiar, bmpEntrada);
        }

		/// <summary>
		/// Levels below the threshold, truncated to int, become 0 and all others 255: a threshold
		/// of 127.9 acts as 127, so level 127 turns white.
		/// </summary>
		public static Bitmap SegmentacaoLimiarBMP(double nctLimiar, Bitmap bmpEntrada)
        {
            Bitmap bmpOut = ToBitmap(bmpEntrada.Size);
            int idorg;
            int idof;
            for (int i = 0; i < bmpOut.Height; i++)
            {
                for (int j = 0; j < bmpOut.Width; j++)
                {
                    idorg = CConverte.ToByte(bmpEntrada.GetPixel(j, i));
                    if (idorg < (int)nctLimiar)
                        idof = 0;
                    else
                        idof = 255;
                    bmpOut.SetPixel(j, i, Color.FromArgb(idof, idof, idof));
                }
            }
            
            return bmpOut;
        }
        public static Bitmap SegmentacaoPercentualIdMaxBMP(FormaCLF fclf, Bitmap bmpEntrada)
        {
            var dPc = fclf.ToDouble();
            // Adding 0.5 before SegmentacaoLimiarBMP truncates the limit rounds it to nearest: 50
            // percent of a maximum of 201 is 100.5, which becomes 101.
            double dLim = dPc * CEstatistica.Maximo(bmpEntrada) / 100 + 0.5; 
            return SegmentacaoLimiarBMP( dLim, bmpEntrada);
        }

        public static Bitmap SegmentacaoQIsing_FclfRCrbInt(FormaCLF fclf, bool bComDispersao, ColecaoRadioButton crb, Bitmap bmpEntrada) 
        {
            var dLim = fclf.ToDouble();
            int iTag = crb.tagRadioButton;
            // The threshold and the selected radio button's tag travel together as X and Y of one
            // Point.
            return SegmentacaoQIsing(new Point(dLim, iTag), bComDispersao, bmpEntrada);
        }

        /// <summary>
        /// Each pixel is first split at the threshold into dark or bright, then the neighborhood
        /// test refines it: tag 0 uses the four edge neighbors, any other tag all eight. A dark
        /// pixel whose neighbors agree becomes 0, otherwise 63; a bright one becomes 255 if they
        /// agree, otherwise 191, the byte casts of 0.25 and 0.75 of 255, so the output has at most
        /// four levels.
        /// </summary>
        public static Bitmap SegmentacaoQIsing(Point ptr2dLimiarTag, bool bComDispersao, Bitmap bmpEntrada)
        {
            int nLim = (int)ptr2dLimiarTag.X;
            int iTag = (int)ptr2dLimiarTag.Y;
            int iVizsMax = iTag == 0 ? 4 : 8;
            byte idBrancoMax = 255;
            byte idBriMin = (byte)(0.75 * idBrancoMax);
            byte idPretoMin = 0;
            byte idPretoMax = (byte)(0.25 * idBrancoMax);

            Bitmap bmpOut = ToBitmap(bmpEntrada.Size);
            int whiteblack;
            bool bb;
            byte id8;
            for (int i = 0; i < bmpOut.Height; i++)
            {
                for (int j = 0; j < bmpOut.Width; j++)
                {
                    whiteblack = CConverte.ToByte(bmpEntrada.GetPixel(j, i));
                    if (whiteblack < nLim)
                    {
                        if (iTag == 0)
                            bb = VizinhosOrtogonais(i, j, bComDispersao, bmpEntrada);
                        else
                            bb = Vizinhos(i, j, bComDispersao, bmpEntrada);
                        if (bb)
                            id8 = idPretoMin;
                        else
                            id8 = idPretoMax;
                    }
                    else
                    {
                        if (iTag == 0)
                            bb = VizinhosOrtogonais(i, j, bComDispersao, bmpEntrada);
                        else
                            bb = Vizinhos(i, j, bComDispersao, bmpEntrada);
                        if (bb)
                            id8 = idBrancoMax;
                        else
                            id8 = idBriMin;
                    }

                    bmpOut.SetPixel(j, i, Color.FromArgb(id8, id8, id8));
                }
            }
           
            return bmpOut;
        }

        /// <summary>
        /// Reports whether every existing up, down, left and right neighbor lies within desv of the
        /// pixel's level, clamped to 0..255. Without dispersion desv is 0 and neighbors must equal
        /// the pixel exactly; with it, desv is CEstatistica.DesvioPadraoMedia of the pixel and its
        /// existing neighbors, truncated to int.
        /// </summary>
        public static bool VizinhosOrtogonais(int ilinha, int jcoluna, bool bComDispersao,  Bitmap bmpEntrada)
        {
            int idxij = CConverte.ToByte(bmpEntrada.GetPixel(jcoluna, ilinha));

            // 600 marks a missing neighbor; being above 255 it can never fall inside idmin..idmax,
            // so only the else branch below sees it.
            int semvizinho = 600;
            int v1 = ilinha == 0 ? semvizinho : CConverte.ToByte(bmpEntrada.GetPixel(jcoluna, ilinha - 1)); 
            int v2 = ilinha == bmpEntrada.Height - 1 ? semvizinho : CConverte.ToByte(bmpEntrada.GetPixel(jcoluna, ilinha + 1));
            int v3 = jcoluna == 0 ? semvizinho : CConverte.ToByte(bmpEntrada.GetPixel(jcoluna - 1, ilinha)); 
            int v4 = jcoluna == bmpEntrada.Width - 1 ? semvizinho : CConverte.ToByte(bmpEntrada.GetPixel(jcoluna + 1, ilinha)); 

            int icont = 0;
            int icont_max = 4;
            var rgIdsOrtogonais = new Int32[] { v1, v2, v3, v4 };
            var liDoublesAverificar = new List<double>();

            liDoublesAverificar.Add(idxij);
            for (int i = 0; i < rgIdsOrtogonais.Length; i++)
            {
                if (rgIdsOrtogonais[i] != semvizinho)
                    liDoublesAverificar.Add(rgIdsOrtogonais[i]);
            }
            int desv = bComDispersao ? (int)CEstatistica.DesvioPadraoMedia(liDoublesAverificar.ToArray()) : 0;
            int idmin = Math.Max(0, idxij - desv);
            int idmax = Math.Min(255, idxij + desv);

            // Each missing neighbor lowers icont_max instead of counting as a mismatch, so edge
            // pixels are judged by the neighbors they have: pixel 100 on the top row with desv 5
            // and neighbors 98, 103 and 105 gives icont 3 and icont_max 3, so true. A 1 x 1
            // picture has no neighbors and returns true.
            for (int i = 0; i < rgIdsOrtogonais.Length; i++)
            {
                if (rgIdsOrtogonais[i] >= idmin &&
                    rgIdsOrtogonais[i] <= idmax)
                    icont++;
                else if (rgIdsOrtogonais[i] == semvizinho)
                    icont_max--;
            }

            return icont == icont_max;
        }
        /// <summary>
        /// Same test over all eight neighbors; a diagonal one exists only when both its row and its
        /// column are inside the picture, and the order of the array does not affect the count.
        /// </summary>
        public static bool Vizinhos(int ilinha, int jcoluna, bool bComDispersao, Bitmap bmpEntrada)
        {

            int idxij = CConverte.ToByte(bmpEntrada.GetPixel(jcoluna, ilinha)); 

            int semvizinho = 600;
            int v1 = ilinha == 0 ? semvizinho : CConverte.ToByte(bmpEntrada.GetPixel(jcoluna, ilinha - 1));
            int v2 = ilinha == bmpEntrada.Height - 1 ? semvizinho : CConverte.ToByte(bmpEntrada.GetPixel(jcoluna, ilinha + 1));
            int v3 = jcoluna == 0 ? semvizinho : CConverte.ToByte(bmpEntrada.GetPixel(jcoluna - 1, ilinha));
            int v4 = jcoluna == bmpEntrada.Width - 1 ? semvizinho : CConverte.ToByte(bmpEntrada.GetPixel(jcoluna + 1, ilinha));
            int v5 = (ilinha > 0 && jcoluna > 0) ? CConverte.ToByte(bmpEntrada.GetPixel(jcoluna - 1, ilinha - 1)) : semvizinho;
            int v6 = (ilinha < bmpEntrada.Height - 1 && jcoluna > 0) ? CConverte.ToByte(bmpEntrada.GetPixel(jcoluna - 1, ilinha + 1)) : semvizinho;
            int v7 = (ilinha < bmpEntrada.Height - 1 && jcoluna < bmpEntrada.Width - 1) ? CConverte.ToByte(bmpEntrada.GetPixel(jcoluna + 1, ilinha + 1)) : semvizinho;
            int v8 = (ilinha > 0 && jcoluna <bmpEntrada.Width - 1) ? CConverte.ToByte(bmpEntrada.GetPixel(jcoluna + 1, ilinha - 1)) : semvizinho;

            int icont = 0;
            int icont_max = 8;
            var rgIdsOrtogonaisDiagonais = new Int32[] { v1, v2, v3, v4, v8, v5, v7, v6 };
            var liDoublesAverificar = new List<double>();

            liDoublesAverificar.Add(idxij);
            for (int i = 0; i < rgIdsOrtogonaisDiagonais.Length; i++)
            {
                if (rgIdsOrtogonaisDiagonais[i] != semvizinho)
                    liDoublesAverificar.Add(rgIdsOrtogonaisDiagonais[i]);
            }
            int desv = bComDispersao ? (int)CEstatistica.DesvioPadraoMedia(liDoublesAverificar.ToArray()) : 0;
            int idmin = Math.Max(0, idxij - desv);
            int idmax = Math.Min(255, idxij + desv);

            for (int i = 0; i < rgIdsOrtogonaisDiagonais.Length; i++)
            {
                if (rgIdsOrtogonaisDiagonais[i] >= idmin &&
                    rgIdsOrtogonaisDiagonais[i] <= idmax)
                    icont++;
                else if (rgIdsOrtogonaisDiagonais[i] == semvizinho)
                    icont_max--;
            }

            return icont == icont_max;
        }

        /// <summary>
        /// Convolves every pixel with a 3 x 3 kernel, keeps the absolute response and stretches all
        /// responses to 0..255. Only option 0 fills the kernel, a positive middle row between
        /// negative rows so that horizontal lines respond most; any other value leaves it all zero,
        /// every response is 0 and the result is black.
        /// </summary>
        public static Bitmap SegmentacaoDeteccao(FormaCLF fclf, Bitmap bmpEntrada)
        {
            double dOpI0010T11 = fclf.ToDouble();
            Bitmap bmpDetectada = new Bitmap(bmpEntrada.Width,bmpEntrada.Height);

            int ilinha, jcoluna, i0, i1, j0, j1, k0, k1;
            double[,] mSr = null, mataR = null;
            MatrixR mDt2DtransformadaR2D = new MatrixR(bmpDetectada.Height, bmpDetectada.Width);
            double[,] rgCoefKernel = new double[3, 3];
            if (dOpI0010T11 == 0)
            {
                rgCoefKernel[0, 0] = -1;
                rgCoefKernel[0, 1] = -1;
                rgCoefKernel[0, 2] = -1;
                rgCoefKernel[1, 0] = 2;
                rgCoefKernel[1, 1] = 2;
                rgCoefKernel[1, 2] = 2;
                rgCoefKernel[2, 0] = -1;
                rgCoefKernel[2, 1] = -1;
                rgCoefKernel[2, 2] = -1;
            }
            for (ilinha = 0; ilinha < bmpDetectada.Height; ilinha++)
            {
                for (jcoluna = 0; jcoluna < bmpDetectada.Width; jcoluna++)
                {
                    // At the borders the image window is clipped and the kernel is cut by the same
                    // amount, so both matrices keep the same shape: at row 0, i0 would be -1, so
                    // kernel rows start at k0 = 1 and image rows at 0; at the last row k1 drops to
                    // 1. Columns are handled the same way with j01 and j11.
                    i0 = ilinha - 1; k0 = 0; if (i0 < 0) { k0 -= i0; i0 = 0; }
                    i1 = ilinha + 1; k1 = 2; if (i1 > bmpDetectada.Height - 1) { k1 -= i1 - bmpDetectada.Height + 1; i1 = bmpDetectada.Height - 1; }
                    j0 = jcoluna - 1; int j01 = 0; if (j0 < 0) { j01 -= j0; j0 = 0; }
                    j1 = jcoluna + 1; int j11 = 2; if (j1 > bmpDetectada.Width - 1) { j11 -= j1 - bmpDetectada.Width + 1; j1 = bmpDetectada.Width - 1; }
                    // Transfere sub-regiao do kernel para mSr
                    mSr = new double[k1 - k0 + 1, j11 - j01 + 1];
                    for (int ir = k0; ir <= k1; ir++)   // var i0 é imagem (0..255); var k0 é pixel kernel(0..2)
                    {
                        for (int jr = j01; jr <= j11; jr++)  // var j0 é imagem (0..255); var j00 é pixel kernel(0..2)
                            mSr[ir - k0, jr - j01] = rgCoefKernel[ir, jr];    // recupera pixel do Kernel3x3
                    }
                    // Transfere bloco (sub-región) do Kernel a realçar da imagem de entrada para o mataR
                    mataR = new double[i1 - i0 + 1, j1 - j0 + 1];
                    for (int ir = i0; ir <= i1; ir++)   // var i0 é imagem (0..255); var k0 é pixel kernel(0..2)
                    {
                        for (int jr = j0; jr <= j1; jr++)  // var j0 é imagem (0..255); var j00 é pixel kernel(0..2)
                            mataR[ir - i0, jr - j0] = CConverte.ToByte(bmpEntrada.GetPixel(jr , ir)); // recupera pixel do Kernel3x3
                    }

                    // matriz saída de Transformada 
                    mDt2DtransformadaR2D[ilinha, jcoluna] = Math.Abs(CEstatistica.Convolucao(mSr, mataR));
                }
            }
            // Responses are stretched linearly to 0..255; if all responses are equal there is no
            // line and the picture stays black.
            Point ptListMinMax = CEstatistica.Ptr2dMinMax(mDt2DtransformadaR2D);
            for (ilinha = 0; ilinha < bmpDetectada.Height; ilinha++)
            {
                for (jcoluna = 0; jcoluna < bmpDetectada.Width; jcoluna++)
                {
                    // With responses from 0 to 400, a response of 100 becomes 255 * 100 / 400,
                    // truncated to 63.
                    int idrgb = ptListMinMax.Y > ptListMinMax.X ? (int)(255 * (mDt2DtransformadaR2D[ilinha, jcoluna] - ptListMinMax.X) / (ptListMinMax.Y - ptListMinMax.X)) : 0;
                    bmpDetectada.SetPixel(jcoluna, ilinha, Color.FromArgb(idrgb, idrgb, idrgb));
                }
            }
            return bmpDetectada;
        }

        /// <summary>
        /// The Gonzalez branch keeps a pixel's own color when its Euclidean RGB distance to
        /// corMedia is at most raioEsfera and paints it gray idFundo otherwise. The AForge.NET
        /// branch passes corMedia and the radius, truncated to short, to EuclideanColorFiltering.
        /// Any other enum value returns null.
        /// </summary>
        public static Bitmap SegmentacaoVOIEsfera(Bitmap bmpEntrada, Color corMedia, double raioEsfera, byte idFundo, EnumSegmentacaoImagensColoridas enumTipoSegmentacaoColoridaEsfera)
        {
            Bitmap bmpOut = null;
            if (enumTipoSegmentacaoColoridaEsfera == EnumSegmentacaoImagensColoridas.EsferaDistanciaEuclidianaGonzalez)
            {
                bmpOut = new Bitmap(bmpEntrada.Width, bmpEntrada.Height);
                //Gonzales
                Color corOriginal, corFinal;
                Color corFundo = Color.FromArgb(idFundo, idFundo, idFundo);
                double dist;

                for (int i = 0; i < bmpOut.Height; i++)
                {
                    for (int j = 0; j < bmpOut.Width; j++)
                    {
                        corOriginal = bmpEntrada.GetPixel(j, i);
                        dist = CMatematica.DistanciaEuclidiana(corMedia, corOriginal);
                        corFinal = dist <= raioEsfera ? corOriginal : corFundo;
                        bmpOut.SetPixel(j, i, corFinal);
                    }
                }
            }
            else
            if (enumTipoSegmentacaoColoridaEsfera == EnumSegmentacaoImagensColoridas.EsferaDistanciaEuclidianaAforgeNET)
            {
                //Aforge
                var filter = new EuclideanColorFiltering(new RGB(corMedia), (short)raioEsfera);
                bmpOut = filter.Apply((Bitmap)bmpEntrada);
            }
            return bmpOut;
        }
        /// <summary>
        /// Builds a box of corMedia plus and minus one deviation per channel, clamped to 0..255:
        /// mean R 240 with deviation 30 gives R from 210 to 255. The Gonzalez branch paints a pixel
        /// gray idFundo if any channel falls outside its range and keeps it otherwise; the
        /// AForge.NET branch gives the same ranges to ColorFiltering. Any other enum value returns
        /// null.
        /// </summary>
        public static Bitmap SegmentacaoVOICaixa(Bitmap bmpEntrada, Color corMedia, Point3D ptr3dDesviosPadroesMedidasRGB, byte idFundo, EnumSegmentacaoImagensColoridas enumTipoSegmentacaoColoridaCaixa)
        {
            Bitmap bmpOut = null;
            int Rmin, Gmin, Bmin, Rmax, Gmax, Bmax;
            if (enumTipoSegmentacaoColoridaCaixa == EnumSegmentacaoImagensColoridas.CaixaDesviosPadroesGonzalez)
            {
                Rmin = Math.Max(0, (int)(corMedia.R - ptr3dDesviosPadroesMedidasRGB.X));
                Gmin = Math.Max(0, (int)(corMedia.G - ptr3dDesviosPadroesMedidasRGB.Y));
                Bmin = Math.Max(0, (int)(corMedia.B - ptr3dDesviosPadroesMedidasRGB.Z));

                Rmax = Math.Min(255, (int)(corMedia.R + ptr3dDesviosPadroesMedidasRGB.X));
                Gmax = Math.Min(255, (int)(corMedia.G + ptr3dDesviosPadroesMedidasRGB.Y));
                Bmax = Math.Min(255, (int)(corMedia.B + ptr3dDesviosPadroesMedidasRGB.Z));

                bmpOut = new Bitmap(bmpEntrada.Width, bmpEntrada.Height);
                //Gonzales
                Color corOriginal, corFinal;

                for (int i = 0; i < bmpOut.Height; i++)
                {
                    for (int j = 0; j < bmpOut.Width; j++)
                    {
                        corOriginal = bmpEntrada.GetPixel(j, i);
                        if (corOriginal.R < Rmin || corOriginal.R > Rmax ||
                            corOriginal.G < Gmin || corOriginal.G > Gmax ||
                            corOriginal.B < Bmin || corOriginal.B > Bmax)
                        {
                            corFinal = Color.FromArgb(idFundo, idFundo, idFundo);
                        }
                        else
                        {
                            corFinal = corOriginal;
                        }
                        bmpOut.SetPixel(j, i, corFinal);
                    }
                }
            }
            else
            if (enumTipoSegmentacaoColoridaCaixa == EnumSegmentacaoImagensColoridas.CaixaDesviosPadroesAforgeNET)
            {
                Rmin = Math.Max(0, (int)(corMedia.R - ptr3dDesviosPadroesMedidasRGB.X));
                Gmin = Math.Max(0, (int)(corMedia.G - ptr3dDesviosPadroesMedidasRGB.Y));
                Bmin = Math.Max(0, (int)(corMedia.B - ptr3dDesviosPadroesMedidasRGB.Z));

                Rmax = Math.Min(255, (int)(corMedia.R + ptr3dDesviosPadroesMedidasRGB.X));
                Gmax = Math.Min(255, (int)(corMedia.G + ptr3dDesviosPadroesMedidasRGB.Y));
                Bmax = Math.Min(255, (int)(corMedia.B + ptr3dDesviosPadroesMedidasRGB.Z));

                //Aforge
                var filter = new ColorFiltering(new IntRange(Rmin, Rmax), new IntRange(Gmin, Gmax), new IntRange(Bmin, Bmax));
                bmpOut = filter.Apply((Bitmap)bmpEntrada);
            }
            return bmpOut;
        }
        /// <summary>
        /// Splits the picture into R, G and B bitmaps, averages each with the neighborhood given by
        /// ptr2dViz and joins the three smoothed channels back.
        /// </summary>
        public static Bitmap PolimentoMediaAritmeticaRGB_FclfPt2(FormaCLF fclf, Bitmap bmpEntrada)
        {
            var ptr2dViz = fclf.ToPointWPF();
            Bitmap[] vtBmpFatia3Compontes = CriaImagensComponentesRGB(bmpEntrada);
            Bitmap bmpR = CEstatistica.Media(EnumMedidasTendenciaCentral.MediaAritmetica, ptr2dViz, vtBmpFatia3Compontes[0]);
            Bitmap bmpG = CEstatistica.Media(EnumMedidasTendenciaCentral.MediaAritmetica, ptr2dViz, vtBmpFatia3Compontes[1]);
            Bitmap bmpB = CEstatistica.Media(EnumMedidasTendenciaCentral.MediaAritmetica, ptr2dViz, vtBmpFatia3Compontes[2]);
            
            return ToBitmap_RGB(false, bmpR, bmpG, bmpB);
        }
        /// <summary>
        /// Only the third component, marked I, is averaged; the first two are passed back to
        /// ToBitmap_HSI unchanged.
        /// </summary>
        public static Bitmap PolimentoMediaAritmeticaHSI_FclfPt2(FormaCLF fclf, Bitmap bmpEntrada)
        {
            var ptr2dViz = fclf.ToPointWPF();
            Bitmap[] vtBmpFatiaCompontesHSI = CriaImagensComponentesHSI(bmpEntrada);

            Bitmap bmpI = CEstatistica.Media(EnumMedidasTendenciaCentral.MediaAritmetica, ptr2dViz, vtBmpFatiaCompontesHSI[2]); //I
            return ToBitmap_HSI(vtBmpFatiaCompontesHSI[0], vtBmpFatiaCompontesHSI[1], bmpI);
        }

        /// <summary>
        /// Each output pixel is the chosen measure, from CEstatistica.MedidaTendencia_ImagemBinaria
        /// with idMin and idMax, of the neighborhood CortaMtr2d cuts around it from the input, cast
        /// to byte; CortaMtr2d takes the column before the row.
        /// </summary>
        public static Bitmap PolimentoImagemBinaria_MedidaTendencia(EnumMedidasTendencia enumMTSelecionada, byte idMin, byte idMax, Bitmap bmpEntrada, Point ptr2dViz)
        {
            Bitmap bmpOut = ToBitmap(bmpEntrada.Size);

            double[,] mtrRdot2DtoCentroPlnvizinha;
            byte idof_ij;
            for (int i = 0; i < bmpOut.Height; i++)
            {
                for (int j = 0; j < bmpOut.Width; j++)
                {
                    mtrRdot2DtoCentroPlnvizinha = CortaMtr2d(j, i, ptr2dViz, bmpEntrada);
                    idof_ij = (byte)CEstatistica.MedidaTendencia_ImagemBinaria(enumMTSelecionada, idMin, idMax, mtrRdot2DtoCentroPlnvizinha);
                    bmpOut.SetPixel(j, i, Color.FromArgb(idof_ij, idof_ij, idof_ij));
                }
            }
            return bmpOut;
        }
        /// <summary>
        /// Builds the bitmap for slice fatiaAtual of the phantom and applies the same smoothing to
        /// it.
        /// </summary>
        public static Bitmap PolimentoImagemBinaria_MedidaTendencia(EnumMedidasTendencia enumMTSelecionada, byte idMin, byte idMax, int fatiaAtual, CFantoma fanEntrada, Point ptr2dViz)
        {
            Bitmap bmpEntrada = ToBitmap(fatiaAtual, fanEntrada);
            return PolimentoImagemBinaria_MedidaTendencia(enumMTSelecionada, idMin, idMax, bmpEntrada, ptr2dViz);
        }

        /// <summary>
        /// Smooths only the seams of a tiled picture: a pixel on the picture border (i * j == 0
        /// covers row 0 and column 0) or on a tile grid line, every multiple of the tile height or
        /// width, triggers a pass over the window around it, where each pixel is replaced by the
        /// mode of its own neighborhood. Tile width and height must be nonzero, since they are used
        /// as divisors.
        /// </summary>
        public static Bitmap PolimentoJuntasModa(Bitmap bmpEntrada, Size szi2dLadrilho, Point ptr2dViz)
        {
            // Works on a copy because the modes are read from bmpOut itself: pixels rewritten
            // earlier in row-major order feed the modes computed later, so changing the scan order
            // changes the result.
            Bitmap bmpOut = new Bitmap(bmpEntrada);

            // With a 3 x 3 neighborhood the half-size is 1, so around grid row 32 the rows 31 to
            // 33 are rewritten; pixels farther from any seam are copied unchanged.
            var dtmPtr2DtoCentro = new System.Drawing.Point((int)(ptr2dViz.X / 2), (int)(ptr2dViz.Y / 2));

            double[,] rgR_ij;
            byte idj;

            for (int i = 0; i < bmpOut.Height; i++)
            {
                for (int j = 0; j < bmpOut.Width; j++)
                {
                    if (i*j == 0 || 
                        i == bmpOut.Height - 1 || 
                        j == bmpOut.Width - 1 ||
                        i % szi2dLadrilho.Height == 0 || 
                        j % szi2dLadrilho.Width == 0)
                    {
                        for (int k = i - dtmPtr2DtoCentro.Y; k <= i + dtmPtr2DtoCentro.Y; k++)
                        {
                            for (int l = j - dtmPtr2DtoCentro.X; l <= j + dtmPtr2DtoCentro.X; l++)
                            {
                                // The window is clipped to the picture, so at the borders only its
                                // inside part is rewritten.
                                if (k >= 0 && l >= 0 && k < bmpOut.Height && l < bmpOut.Width)
                                {
                                    rgR_ij = CortaMtr2d(l, k, ptr2dViz, bmpOut);
                                    idj = (byte)CEstatistica.Moda(rgR_ij);
                                    bmpOut.SetPixel(l, k, Color.FromArgb(idj, idj, idj));
                                }
                            }
                        }
                    }
                }
            }
            return bmpOut;
        }
    }   // fim da classe
}       // fim do namespace
