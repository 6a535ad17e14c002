/*
 * Performs arithmetic, statistics and filtering on a CBitmap, mostly treating each pixel as a
 * single grey level read through ToByte or CConverteWF. The two-image operations (sum,
 * subtraction, multiplication, division) first require equal dimensions, then combine matching
 * pixels into a new grey image. The dispatchers pick the variant from the left image's
 * ENUMOPMatematicas. The neighbourhood filters cut a window around each pixel with CortaMtr2d,
 * reduce it with a CEstatistica function and write the result into a separate output image.
 * PolimentoJuntasModa is the exception: it reads and writes the same clone. Rotation, bounding
 * rectangles, min/max grey levels and colour statistics complete the set.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;

using AForge.Imaging.Filters;

using ArquivosDeDados;

using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using Image = System.Drawing.Image;

namespace QualaLor
{
    //referência://www.codeproject.com/Articles/1689/Arithmetic-Operation-on-Bitmap-pixel

    public partial class CBitmap
    {
        /// <summary>
        /// Averages the chromaticity fractions (component / (R+G+B)) of the pixels where the
        /// selected component's fraction is above the normalised threshold and the other two are
        /// below it, then rescales that average to 0..255. Example: threshold 128 gives 0.502;
        /// pixel (200,50,50) has fractions 0.667, 0.167, 0.167, so it counts when red is selected.
        /// </summary>
        public RgbColor ObtemPixelComponenteMaximaRGB_FclfCrb(FormaCLF fclf, ColecaoRadioButton crb)
        {
            string strComponente = crb.strLegendaRadioButton;
            // The threshold comes in on the 0..255 scale; it is turned into a fraction at the next
            // step, so it can be compared with the chromaticity fractions, which lie in 0..1.
            double limiar = fclf.ToDouble();
            Color cor;
            byte r, g, b;
            double soma;
            double somaR = 0d;
            double somaG = 0d;
            double somaB = 0d;
            double fracaoR, fracaoG, fracaoB;
            double limiarNormalizado = limiar / 255d;

            for (int lin = 0; lin < Height; lin++)
            {
                for (int col = 0; col < Width; col++)
                {
                    cor = this[col, lin];
                    r = cor.R;
                    g = cor.G;
                    b = cor.B;
                    // soma is a double, so the three divisions below are floating point. For a
                    // black pixel soma is 0 and the fractions become NaN; every comparison with
                    // NaN is false, so such a pixel never enters the sums.
                    soma = r + g + b;
                    fracaoR = r / soma;
                    fracaoG = g / soma;
                    fracaoB = b / soma;

                    // A pixel is considered only if some component stands out above the threshold.
                    // Each inner branch then demands that the two other fractions stay below it,
                    // so the selected component is the one that stands out.
                    if (fracaoR > limiarNormalizado || fracaoG > limiarNormalizado || fracaoB > limiarNormalizado)
                    {
                        // The name taken from the radio button is compared with the three entries
                        // of strsNomesComponentesRGB. Entry 0 requires G and B below the
                        // threshold, entry 1 requires R and B, and entry 2 requires G and R. A
                        // name matching none of them accumulates nothing.
                        if (strComponente.Equals(RgbColor.strsNomesComponentesRGB[0]))
                        {
                            if (fracaoG < limiarNormalizado && fracaoB < limiarNormalizado)
                            {
                                somaR += fracaoR;
                                somaG += fracaoG;
                                somaB += fracaoB;
                            }
                        }
                        else if (strComponente.Equals(RgbColor.strsNomesComponentesRGB[1]))
                        {
                            if (fracaoR < limiarNormalizado && fracaoB < limiarNormalizado)
                            {
                                somaR += fracaoR;
                                somaG += fracaoG;
                                somaB += fracaoB;
                            }
                        }
                        else if (strComponente.Equals(RgbColor.strsNomesComponentesRGB[2]))
                        {
                            if (fracaoG < limiarNormalizado && fracaoR < limiarNormalizado)
                            {
                                somaR += fracaoR;
                                somaG += fracaoG;
                                somaB += fracaoB;
                            }
                        }
                    }
                }
            }

            // Each sum is divided by the total of the three and multiplied by 255, so the returned
            // colour keeps the average proportions. Example: sums 10, 2.5, 2.5 give 170, 42, 42
            // after the byte casts truncate.
            soma = somaR + somaG + somaB;
            r = (byte)(somaR * 255d / soma);
            g = (byte)(somaG * 255d / soma);
            b = (byte)(somaB * 255d / soma);
            return new RgbColor(r, g, b);
        }

        /// <summary>
        /// Estimates the background grey level as the mean of the four corner pixels, cast to byte.
        /// Example: corners 0, 0, 0 and 255 average 63.75, which becomes 63.
        /// </summary>
        public byte ObtemIdFundo()
        {
            int idSuperiorEsquerdo = CConverteWF.ToByte(this[0, 0]);
            int idInferiorEsquerdo = CConverteWF.ToByte(this[0, Height - 1]);
            int idSuperiorDireito = CConverteWF.ToByte(this[Width - 1, 0]);
            int idInferiorDireito = CConverteWF.ToByte(this[Width - 1, Height - 1]);
            double[] idsCantos = new double[] { idSuperiorEsquerdo, idInferiorEsquerdo, idSuperiorDireito, idInferiorDireito };
            return (byte)CEstatistica.Media(idsCantos);
        }

        /// <summary>
        /// Scans row by row and returns the first non-zero grey level found; for an all-zero image
        /// the loop ends and 0 is returned.
        /// </summary>
        public byte ObtemIdNaoNuloImagemMonocromaticaBinaria()
        {
            byte id = 0;
            for (int lin = 0; lin < Height; lin++)
            {
                for (int col = 0; col < Width; col++)
                {
                    id = ToByte(col, lin);
                    if (id != 0)
                        return id;
                }
            }
            return id;
        }

        /// <summary>
        /// Loads the files in array order and stops at the first image that has a non-zero grey
        /// level. Returns 0 if the array is empty or every image is all zero.
        /// </summary>
        public static byte ObtemIdNaoNuloImagensMonocromaticasBinarias(string[] strsNomesArquivosBMP)
        {
            byte id = 0;
            CBitmap cbmp;
            for (int i = 0; i < strsNomesArquivosBMP.Length; i++)
            {
                cbmp = new CBitmap(strsNomesArquivosBMP[i]);
                id = cbmp.ObtemIdNaoNuloImagemMonocromaticaBinaria();
                if (id != 0)
                    break;
            }
            return id;
        }

        public static EnumFacesVoi ObtemUmaFaceCVoi()
        {
            // Random.Next excludes its upper bound, so face is 1 to 6 inclusive before the cast to
            // EnumFacesVoi.
            int face = RandomGenerator.randNativo.Next(1, 7);
            return (EnumFacesVoi)face;
        }

        /// <summary>
        /// Measures the horizontal runs of consecutive pixels equal to idClusters and returns the
        /// shortest run in X and the longest in Y. Example: the row 0 5 5 0 5 with id 5 gives runs
        /// of 2 and 1, so (1, 2). With no matching pixel the result stays (int.MaxValue,
        /// int.MinValue).
        /// </summary>
        public Point ObtemTamClusterHorizontalMinMax(byte idClusters)
        {
            Point ptiTamMinMax = new Point(int.MaxValue, int.MinValue);
            byte id;
            int tamCluster;
            int lin = 0;
            int col = 0;
            while (lin < Height)
            {
                while (col < Width)
                {
                    id = ToByte(col, lin);
                    if (id == idClusters)
                    {
                        tamCluster = 0;
                        while (id == idClusters)
                        {
                            tamCluster++;
                            col++;
                            // Reaching the end of a row closes the current run, because the break
                            // leaves the run loop, so runs never join across rows. On the last row
                            // col is left equal to Width, which ends both outer loops.
                            if (col == Width)
                            {
                                lin++;
                                if (lin < Height)
                                    col = 0;
                                break;
                            }
                            id = ToByte(col, lin);
                        }
                        // Only completed runs reach this point; each one narrows the minimum and
                        // widens the maximum.
                        ptiTamMinMax = new Point(Math.Min(ptiTamMinMax.X, tamCluster), Math.Max(ptiTamMinMax.Y, tamCluster));
                    }
                    else
                    {
                        // A non-matching pixel just advances the cursor, wrapping to the next row
                        // at the end of a row in the same way as the run loop.
                        col++;
                        if (col == Width)
                        {
                            lin++;
                            if (lin < Height)
                                col = 0;
                        }
                    }
                }
            }
            return ptiTamMinMax;
        }

        /// <summary>
        /// The operation mode is read from the left image only. If that mode is not one of the two
        /// sum variants, null is returned.
        /// </summary>
        public static CBitmap SomaPixelAPixel(CBitmap cbmpe, CBitmap cbmpd)
        {
            CBitmap cbmpSaida = null;
            if (cbmpe.ENUMOPMatematicas == EnumOperacoesMatematicas.SomaInterpolacao)
                cbmpSaida = SomaPAPInterpolacao(cbmpe, cbmpd);
            else if (cbmpe.ENUMOPMatematicas == EnumOperacoesMatematicas.SomaSaturacao)
                cbmpSaida = SomaPAPSaturacao(cbmpe, cbmpd);
            return cbmpSaida;
        }

        /// <summary>
        /// Chooses among the interpolation, modulus and saturation subtractions from the left
        /// image's mode; any other mode returns null.
        /// </summary>
        public static CBitmap SubtracaoPixelAPixel(CBitmap cbmpe, CBitmap cbmpd)
        {
            CBitmap cbmpSaida = null;
            if (cbmpe.ENUMOPMatematicas == EnumOperacoesMatematicas.SubtracaoInterpolacao)
                cbmpSaida = SubTracaoPAPInterpolacao(cbmpe, cbmpd);
            else if (cbmpe.ENUMOPMatematicas == EnumOperacoesMatematicas.SubtracaoModulo)
                cbmpSaida = SubTracaoPAPModulo(cbmpe, cbmpd);
            else if (cbmpe.ENUMOPMatematicas == EnumOperacoesMatematicas.SubtracaoSaturacao)
                cbmpSaida = SubTracaoPAPSaturacao(cbmpe, cbmpd);
            return cbmpSaida;
        }

        /// <summary>
        /// Chooses between linear and logarithmic rescaling of the product; any other mode returns
        /// null.
        /// </summary>
        public static CBitmap MultiplicacaoPixelAPixel(CBitmap cbmpe, CBitmap cbmpd)
        {
            CBitmap cbmpSaida = null;
            if (cbmpe.ENUMOPMatematicas == EnumOperacoesMatematicas.MultiplicacaoInterpolacao)
                cbmpSaida = MultiplicacaoPAPInterpolacao(cbmpe, cbmpd);
            else if (cbmpe.ENUMOPMatematicas == EnumOperacoesMatematicas.MultiplicacaoInterpolacaoLN)
                cbmpSaida = MultiplicacaoPAPInterpolacaoLN(cbmpe, cbmpd);
            return cbmpSaida;
        }

        /// <summary>
        /// Integer division of the grey levels truncates, and a zero divisor is replaced by 1, so
        /// the left value passes through unchanged. Example: 200/3 gives 66, and 200/0 gives 200.
        /// </summary>
        public static CBitmap DivisaoPAPSaturacao(CBitmap cbmpe, CBitmap cbmpd)
        {
            if (!cbmpe.TemMesmasDimensoes(cbmpd))
                throw new ArgumentException("As imagens devem ter dimensões iguais!!!");

            CBitmap cbmpSaida = new CBitmap((byte)0, cbmpe.Size);
            int nct, nctEsquerda, nctDireita;
            for (int lin = 0; lin < cbmpe.Height; lin++)
            {
                for (int col = 0; col < cbmpe.Width; col++)
                {
                    nctEsquerda = CConverteWF.ToInt(cbmpe[col, lin]);
                    nctDireita = CConverteWF.ToInt(cbmpd[col, lin]);
                    if (nctDireita == 0)
                        nctDireita = 1;
                    nct = nctEsquerda / nctDireita;
                    // With both grey levels in 0..255 and the divisor at least 1, the quotient
                    // cannot exceed 255; the cap only bounds it for Color.FromArgb.
                    if (nct > 255)
                        nct = 255;
                    cbmpSaida[col, lin] = Color.FromArgb(nct, nct, nct);
                }
            }
            return cbmpSaida;
        }

        /// <summary>
        /// The sum of two grey levels ranges over 0..510.
        /// </summary>
        public static CBitmap SomaPAPInterpolacao(CBitmap cbmpe, CBitmap cbmpd)
        {
            if (!cbmpe.TemMesmasDimensoes(cbmpd))
                throw new ArgumentException("As imagens devem ter dimensões iguais!!!");

            CBitmap cbmpSaida = new CBitmap((byte)0, cbmpe.Size);
            System.Windows.Point ptrInicio = new System.Windows.Point(0d, 0d);
            // The points (0,0) and (510,255) span the sum range on X and the grey range on Y. A
            // sum of 300 sits at Y = 150 on that line, so the whole range is compressed rather
            // than clipped.
            System.Windows.Point ptrFim = new System.Windows.Point(510d, 255d);
            int nct;
            for (int lin = 0; lin < cbmpe.Height; lin++)
            {
                for (int col = 0; col < cbmpe.Width; col++)
                {
                    nct = CConverteWF.ToInt(cbmpe[col, lin]) + CConverteWF.ToInt(cbmpd[col, lin]);
                    nct = (int)CMatematica.InterpolacaoLinear((double)nct, ptrInicio, ptrFim);
                    cbmpSaida[col, lin] = Color.FromArgb(nct, nct, nct);
                }
            }
            return cbmpSaida;
        }

        /// <summary>
        /// Adds the grey levels and clips at 255, so any sum of 255 or more becomes white. Example:
        /// 200 + 100 gives 255.
        /// </summary>
        public static CBitmap SomaPAPSaturacao(CBitmap cbmpe, CBitmap cbmpd)
        {
            if (!cbmpe.TemMesmasDimensoes(cbmpd))
                throw new ArgumentException("As imagens devem ter dimensões iguais!!!");

            CBitmap cbmpSaida = new CBitmap((byte)0, cbmpe.Size);
            int nct;
            for (int lin = 0; lin < cbmpe.Height; lin++)
            {
                for (int col = 0; col < cbmpe.Width; col++)
                {
                    nct = CConverteWF.ToInt(cbmpe[col, lin]) + CConverteWF.ToInt(cbmpd[col, lin]);
                    if (nct > 255)
                        nct = 255;
                    cbmpSaida[col, lin] = Color.FromArgb(nct, nct, nct);
                }
            }
            return cbmpSaida;
        }

        /// <summary>
        /// The difference ranges over -255..255 and is placed on the line from (-255,0) to
        /// (255,255). A zero difference sits at Y = 127.5 there, so equal pixels come out mid-grey.
        /// </summary>
        public static CBitmap SubTracaoPAPInterpolacao(CBitmap cbmpe, CBitmap cbmpd)
        {
            if (!cbmpe.TemMesmasDimensoes(cbmpd))
                throw new ArgumentException("As imagens devem ter dimensões iguais!!!");

            CBitmap cbmpSaida = new CBitmap((byte)0, cbmpe.Size);
            System.Windows.Point ptrInicio = new System.Windows.Point(-255d, 0d);
            System.Windows.Point ptrFim = new System.Windows.Point(255d, 255d);
            int nct;
            for (int lin = 0; lin < cbmpe.Height; lin++)
            {
                for (int col = 0; col < cbmpe.Width; col++)
                {
                    nct = CConverteWF.ToInt(cbmpe[col, lin]) - CConverteWF.ToInt(cbmpd[col, lin]);
                    nct = (int)CMatematica.InterpolacaoLinear((double)nct, ptrInicio, ptrFim);
                    cbmpSaida[col, lin] = Color.FromArgb(nct, nct, nct);
                }
            }
            return cbmpSaida;
        }

        /// <summary>
        /// Negative differences clip to 0 and positive ones keep their value. Example: 50 - 100
        /// gives 0, and 100 - 50 gives 50.
        /// </summary>
        public static CBitmap SubTracaoPAPSaturacao(CBitmap cbmpe, CBitmap cbmpd)
        {
            if (!cbmpe.TemMesmasDimensoes(cbmpd))
                throw new ArgumentException("As imagens devem ter dimensões iguais!!!");

            CBitmap cbmpSaida = new CBitmap((byte)0, cbmpe.Size);
            int nct;
            for (int lin = 0; lin < cbmpe.Height; lin++)
            {
                for (int col = 0; col < cbmpe.Width; col++)
                {
                    nct = CConverteWF.ToInt(cbmpe[col, lin]) - CConverteWF.ToInt(cbmpd[col, lin]);
                    if (nct < 0)
                        nct = 0;
                    else if (nct > 255)
                        nct = 255;
                    cbmpSaida[col, lin] = Color.FromArgb(nct, nct, nct);
                }
            }
            return cbmpSaida;
        }

        /// <summary>
        /// The absolute difference of two values in 0..255 is itself in 0..255, so no clipping is
        /// needed. Example: 50 and 100 give 50.
        /// </summary>
        public static CBitmap SubTracaoPAPModulo(CBitmap cbmpe, CBitmap cbmpd)
        {
            if (!cbmpe.TemMesmasDimensoes(cbmpd))
                throw new ArgumentException("As imagens devem ter dimensões iguais!!!");

            CBitmap cbmpSaida = new CBitmap((byte)0, cbmpe.Size);
            int nct;
            for (int lin = 0; lin < cbmpe.Height; lin++)
            {
                for (int col = 0; col < cbmpe.Width; col++)
                {
                    nct = Math.Abs(CConverteWF.ToInt(cbmpe[col, lin]) - CConverteWF.ToInt(cbmpd[col, lin]));
                    cbmpSaida[col, lin] = Color.FromArgb(nct, nct, nct);
                }
            }
            return cbmpSaida;
        }

        /// <summary>
        /// The product of two grey levels ranges over 0..65025 (255 squared) and is placed on the
        /// line to (65025,255). Example: 128 × 128 = 16384 sits at about 64.25, so mid-tones come
        /// out dark.
        /// </summary>
        public static CBitmap MultiplicacaoPAPInterpolacao(CBitmap cbmpe, CBitmap cbmpd)
        {
            if (!cbmpe.TemMesmasDimensoes(cbmpd))
                throw new ArgumentException("As imagens devem ter dimensões iguais!!!");

            CBitmap cbmpSaida = new CBitmap((byte)0, cbmpe.Size);
            System.Windows.Point ptrInicio = new System.Windows.Point(0d, 0d);
            System.Windows.Point ptrFim = new System.Windows.Point(Math.Pow(255d, 2d), 255d);
            int nct;
            for (int lin = 0; lin < cbmpe.Height; lin++)
            {
                for (int col = 0; col < cbmpe.Width; col++)
                {
                    nct = CConverteWF.ToInt(cbmpe[col, lin]) * CConverteWF.ToInt(cbmpd[col, lin]);
                    nct = (int)CMatematica.InterpolacaoLinear((double)nct, ptrInicio, ptrFim);
                    cbmpSaida[col, lin] = Color.FromArgb(nct, nct, nct);
                }
            }
            return cbmpSaida;
        }

        /// <summary>
        /// Rescales the natural logarithm of 1 + product instead of the product itself. The + 1
        /// keeps the logarithm defined for a product of 0, which maps to 0.
        /// </summary>
        public static CBitmap MultiplicacaoPAPInterpolacaoLN(CBitmap cbmpe, CBitmap cbmpd)
        {
            if (!cbmpe.TemMesmasDimensoes(cbmpd))
                throw new ArgumentException("As imagens devem ter dimensões iguais!!!");

            CBitmap cbmpSaida = new CBitmap((byte)0, cbmpe.Size);
            System.Windows.Point ptrInicio = new System.Windows.Point(0d, 0d);
            // The line ends at ln(65026) ≈ 11.08. Example: 128 × 128 gives ln(16385) ≈ 9.70, which
            // sits at about 223, so the logarithm lifts mid-tones that the linear variant darkens.
            System.Windows.Point ptrFim = new System.Windows.Point(Math.Log(Math.Pow(255d, 2d) + 1d), 255d);
            int nct;
            for (int lin = 0; lin < cbmpe.Height; lin++)
            {
                for (int col = 0; col < cbmpe.Width; col++)
                {
                    nct = CConverteWF.ToInt(cbmpe[col, lin]) * CConverteWF.ToInt(cbmpd[col, lin]);
                    nct = (int)CMatematica.InterpolacaoLinear(Math.Log((double)(1 + nct)), ptrInicio, ptrFim);
                    cbmpSaida[col, lin] = Color.FromArgb(nct, nct, nct);
                }
            }
            return cbmpSaida;
        }

        /// <summary>
        /// Inverts each grey level. Example: 30 becomes 225 and 255 becomes 0.
        /// </summary>
        public CBitmap Negativo()
        {
            int nct;
            CBitmap cbmpSaida = new CBitmap(Size);
            for (int lin = 0; lin < cbmpSaida.Height; lin++)
            {
                for (int col = 0; col < cbmpSaida.Width; col++)
                {
                    nct = 255 - ToByte(col, lin);
                    cbmpSaida[col, lin] = Color.FromArgb(nct, nct, nct);
                }
            }
            return cbmpSaida;
        }

        /// <summary>
        /// The mask size comes from fclf. Each of the R, G and B component images is smoothed
        /// independently with the arithmetic mean over that mask, and the three results are
        /// recombined into one colour image.
        /// </summary>
        public CBitmap PolimentoMediaAritmeticaRGB_FclfPt2(FormaCLF fclf)
        {
            System.Windows.Point ptrMascara = fclf.ToPointWPF();
            CBitmap[] cbmpsComponentes = this.CriaImagensComponentesRGB();
            CBitmap cbmpR = cbmpsComponentes[0].Media(EnumMedidasTendenciaCentral.MediaAritmetica, ptrMascara);
            CBitmap cbmpG = cbmpsComponentes[1].Media(EnumMedidasTendenciaCentral.MediaAritmetica, ptrMascara);
            CBitmap cbmpB = cbmpsComponentes[2].Media(EnumMedidasTendenciaCentral.MediaAritmetica, ptrMascara);
            return ToCBitmap_RGB(false, cbmpR, cbmpG, cbmpB);
        }

        /// <summary>
        /// Only the intensity component (index 2) is smoothed; hue and saturation are passed
        /// through unchanged to ToCBitmap_HSI.
        /// </summary>
        public CBitmap PolimentoMediaAritmeticaHSI_FclfPt2(FormaCLF fclf)
        {
            System.Windows.Point ptrMascara = fclf.ToPointWPF();
            CBitmap[] cbmpsComponentes = this.CriaImagensComponentesHSI();
            CBitmap cbmpI = cbmpsComponentes[2].Media(EnumMedidasTendenciaCentral.MediaAritmetica, ptrMascara);
            return ToCBitmap_HSI(cbmpsComponentes[0], cbmpsComponentes[1], cbmpI);
        }

        /// <summary>
        /// For every pixel, the neighbourhood of size ptr2dViz cut by CortaMtr2d is reduced by
        /// MedidaTendencia_Imagem. The value is then cast to byte and written as grey into a new
        /// image, so later windows still read the original pixels.
        /// </summary>
        public CBitmap PolimentoImagem_MedidaTendencia(EnumMedidasTendencia enumMTSelecionada, byte idMin, byte idMax, System.Windows.Point ptr2dViz)
        {
            CBitmap cbmpSaida = new CBitmap(Size);
            double[,] mtr2dVizinhanca;
            byte nct;
            for (int lin = 0; lin < cbmpSaida.Height; lin++)
            {
                for (int col = 0; col < cbmpSaida.Width; col++)
                {
                    mtr2dVizinhanca = CortaMtr2d(col, lin, ptr2dViz);
                    nct = (byte)MedidaTendencia_Imagem(enumMTSelecionada, idMin, idMax, mtr2dVizinhanca);
                    cbmpSaida[col, lin] = Color.FromArgb(nct, nct, nct);
                }
            }
            return cbmpSaida;
        }

        public static CBitmap PolimentoImagem_MedidaTendencia(EnumMedidasTendencia enumMTSelecionada, byte idMin, byte idMax, int fatiaAtual, CFantomaSGI fanEntrada, System.Windows.Point ptr2dViz)
        {
            // Converts slice fatiaAtual of the phantom into a bitmap first, then applies the
            // instance filter to that slice.
            CBitmap cbmpFatia = ToCBitmap(fatiaAtual, fanEntrada);
            return cbmpFatia.PolimentoImagem_MedidaTendencia(enumMTSelecionada, idMin, idMax, ptr2dViz);
        }

        /// <summary>
        /// Returns the selected statistic of the window unchanged, except for Média, which
        /// binarises: a mean below the midpoint gives idMin and any other mean gives idMax. Any
        /// other enum value throws.
        /// </summary>
        public static double MedidaTendencia_Imagem(EnumMedidasTendencia enumMTSelecionada, byte idMin, byte idMax, double[,] mtr2dEntrada)
        {
            double medida;
            if (enumMTSelecionada == EnumMedidasTendencia.Máximo)
                medida = CEstatistica.Maximo(mtr2dEntrada);
            else if (enumMTSelecionada == EnumMedidasTendencia.Média)
            {
                medida = CEstatistica.Media(mtr2dEntrada);
                // (idMin + idMax) / 2 is integer division; adding 0.5 and casting back to byte
                // keeps the truncated value. Example: 0 and 255 give 127.
                byte idMeio = (byte)((idMin + idMax) / 2 + 0.5);
                medida = medida < idMeio ? idMin : idMax;
            }
            else if (enumMTSelecionada == EnumMedidasTendencia.Mediana)
                medida = CEstatistica.Mediana(mtr2dEntrada);
            else if (enumMTSelecionada == EnumMedidasTendencia.Mínimo)
                medida = CEstatistica.Minimo(mtr2dEntrada);
            else if (enumMTSelecionada == EnumMedidasTendencia.Moda)
                medida = CEstatistica.Moda(mtr2dEntrada);
            else
                throw new Exception("Medida de tendência ainda não implementada!!!");
            return medida;
        }

        /// <summary>
        /// Works on a clone and touches only pixels near the image border or a tile joint,
        /// replacing every pixel in the ptr2dViz window around such a pixel with the mode of its
        /// own window. Because reads and writes use the same clone, later windows see values
        /// already replaced, so the row-major order affects the result.
        /// </summary>
        public CBitmap PolimentoJuntasModa(Size szi2dLadrilho, System.Windows.Point ptr2dViz)
        {
            CBitmap cbmpSaida = Clone();
            double[,] mtr2dVizinhanca;
            byte nct;
            int meiaLargura = (int)(ptr2dViz.X / 2d);
            int meiaAltura = (int)(ptr2dViz.Y / 2d);
            for (int lin = 0; lin < cbmpSaida.Height; lin++)
            {
                for (int col = 0; col < cbmpSaida.Width; col++)
                {
                    // lin * col == 0 holds on the first row or first column. lin % tile height ==
                    // 0 marks a horizontal joint; example: tile height 16 gives rows 0, 16, 32 and
                    // so on. Tile sizes must be non-zero, or the modulus throws
                    // DivideByZeroException.
                    bool ehBordaOuJuntaHorizontal = lin * col == 0 || lin == cbmpSaida.Height - 1 || col == cbmpSaida.Width - 1 || lin % szi2dLadrilho.Height == 0;
                    if (ehBordaOuJuntaHorizontal || col % szi2dLadrilho.Width == 0)
                    {
                        for (int linViz = lin - meiaAltura; linViz <= lin + meiaAltura; linViz++)
                        {
                            for (int colViz = col - meiaLargura; colViz <= col + meiaLargura; colViz++)
                            {
                                // Window positions that fall outside the image are skipped; only
                                // in-range pixels are recomputed.
                                if (linViz >= 0 && colViz >= 0 && linViz < cbmpSaida.Height && colViz < cbmpSaida.Width)
                                {
                                    mtr2dVizinhanca = cbmpSaida.CortaMtr2d(colViz, linViz, ptr2dViz);
                                    nct = (byte)CEstatistica.Moda(mtr2dVizinhanca);
                                    cbmpSaida[colViz, linViz] = Color.FromArgb(nct, nct, nct);
                                }
                            }
                        }
                    }
                }
            }
            return cbmpSaida;
        }

        /// <summary>
        /// Rotates by inverse mapping. Each output offset (col, lin) from the output centre is
        /// rotated to find a source offset from the input centre; that source pixel is copied if
        /// both positions are in bounds. Every output pixel is therefore either filled from the
        /// source or keeps the fill colour, which is the input's top-left pixel.
        /// </summary>
        public CBitmap Rotacao(double theta, Size sizeiSaida)
        {
            CBitmap cbmpSaida = new CBitmap(this[0, 0], sizeiSaida);
            Point ptiCentroEntrada = new Point(Width / 2, Height / 2);
            Point ptiCentroSaida = new Point(cbmpSaida.Width / 2, cbmpSaida.Height / 2);
            Point ptiMin = new Point(0, 0);
            // The input size converted to a Point serves as the exclusive upper bound for source
            // coordinates.
            Point ptiMax = (Point)Size;
            double thetaRadiano = CConverteWF.ParaRadiano(theta);
            double cosseno = Math.Cos(thetaRadiano);
            double seno = Math.Sin(thetaRadiano);
            // raio is half the input diagonal, so the scanned square covers every offset that can
            // map back into the input. Example: 100×60 gives sqrt(50² + 30²) ≈ 58.3.
            int raio = CConverteWF.ToInt(Math.Sqrt(Math.Pow((double)((ptiMax.X - ptiMin.X) / 2), 2d) + Math.Pow((double)((ptiMax.Y - ptiMin.Y) / 2), 2d)));
            int linEntrada, colEntrada, linSaida, colSaida;
            for (int lin = -raio; lin < raio; lin++)
            {
                for (int col = -raio; col < raio; col++)
                {
                    // The int casts truncate toward zero, which amounts to nearest-lower sampling
                    // with no interpolation.
                    linEntrada = (int)(col * seno + lin * cosseno) + ptiCentroEntrada.Y;
                    colEntrada = (int)(col * cosseno - lin * seno) + ptiCentroEntrada.X;
                    linSaida = lin + ptiCentroSaida.Y;
                    colSaida = col + ptiCentroSaida.X;
                    if (linEntrada >= ptiMin.Y && linEntrada < ptiMax.Y && colEntrada >= ptiMin.X && colEntrada < ptiMax.X
                        && linSaida >= 0 && linSaida < cbmpSaida.Height && colSaida >= 0 && colSaida < cbmpSaida.Width)
                        cbmpSaida[colSaida, linSaida] = this[colEntrada, linEntrada];
                }
            }
            return cbmpSaida;
        }

        /// <summary>
        /// Copies the Image into a new Bitmap, rotates it with the instance overload and returns
        /// the resulting Bitmap.
        /// </summary>
        public static Image RotateImage(double rotationAngle, Image imagemEntrada)
        {
            CBitmap cbmpEntrada = new CBitmap(new Bitmap(imagemEntrada));
            return cbmpEntrada.RotateImage(rotationAngle).Bmp;
        }

        /// <summary>
        /// First centres the image on a square canvas whose side is its diagonal, filled with the
        /// top-left pixel's colour, so no corner is cut off by the rotation. Example: 300×400 gives
        /// a 500×500 canvas. GDI+ then draws the canvas rotated by rotationAngle degrees, and the
        /// result is passed through the parameterless Centraliza.
        /// </summary>
        public CBitmap RotateImage(double rotationAngle)
        {
            int diagonal = CConverteWF.ToInt(Math.Sqrt(Math.Pow((double)Width, 2d) + Math.Pow((double)Height, 2d)));
            Color corFundo = this[0, 0];
            CBitmap cbmpCentralizado = Centraliza(corFundo, new Size(diagonal, diagonal));
            CBitmap cbmpSaida = new CBitmap(corFundo, cbmpCentralizado.Size);
            Graphics grafico = Graphics.FromImage(cbmpSaida.Bmp);
            // GDI+ prepends each transform, so points are moved by the negative centre first, then
            // rotated, then moved back; this makes the rotation turn about the canvas centre
            // instead of the top-left corner.
            grafico.TranslateTransform(cbmpSaida.Width / 2f, cbmpSaida.Height / 2f);
            grafico.RotateTransform((float)rotationAngle);
            grafico.TranslateTransform(-(float)cbmpSaida.Width / 2f, -(float)cbmpSaida.Height / 2f);
            grafico.InterpolationMode = InterpolationMode.HighQualityBicubic;
            grafico.DrawImage(cbmpCentralizado.Bmp, new Point(0, 0));
            // The Graphics object is released before the bitmap it draws on is used further.
            grafico.Dispose();
            return cbmpSaida.Centraliza();
        }

        public CBitmap Rotacao(double theta)
        {
            // The output is a square whose side is the larger input dimension, and the rotated
            // image is centred in it.
            int lado = Width > Height ? Width : Height;
            return Rotacao(theta, new Size(lado, lado));
        }

        /// <summary>
        /// Reads the angle from fclf and rotates onto the default square output.
        /// </summary>
        public CBitmap Rotacao_Fclf(FormaCLF fclf)
        {
            double theta = fclf.ToDouble();
            return Rotacao(theta);
        }

        /// <summary>
        /// Scans for pixels with grey level nctProcurado. The Location of the returned Rectangle
        /// holds the smallest column and row found, and its Size holds the largest column and row,
        /// not extents. Example: matches at (3,5) and (7,9) give Rectangle(3, 5, 7, 9). With no
        /// match the result is (Width, Height, 0, 0).
        /// </summary>
        public Rectangle PtiMinMaxNCT(int nctProcurado)
        {
            Point ptiMin = new Point(Width, Height);
            Size sziMax = new Size(0, 0);
            int nct;
            for (int lin = 0; lin < Height; lin++)
            {
                for (int col = 0; col < Width; col++)
                {
                    nct = ToByte(col, lin);
                    if (nct == nctProcurado)
                    {
                        ptiMin.X = Math.Min(col, ptiMin.X);
                        ptiMin.Y = Math.Min(lin, ptiMin.Y);
                        sziMax.Width = Math.Max(col, sziMax.Width);
                        sziMax.Height = Math.Max(lin, sziMax.Height);
                    }
                }
            }
            return new Rectangle(ptiMin, sziMax);
        }

        public Point PtiMinMax() => CPointCollection.ToPointWF(PtrMinMax());

        /// <summary>
        /// X collects the minimum and Y the maximum grey level over the image. For an image with no
        /// pixels they stay double.MaxValue and double.MinValue.
        /// </summary>
        public System.Windows.Point PtrMinMax()
        {
            byte nct;
            System.Windows.Point ptrMinMax = new System.Windows.Point(double.MaxValue, double.MinValue);
            for (int lin = 0; lin < Height; lin++)
            {
                for (int col = 0; col < Width; col++)
                {
                    nct = ToByte(col, lin);
                    ptrMinMax.X = Math.Min((double)nct, ptrMinMax.X);
                    ptrMinMax.Y = Math.Max((double)nct, ptrMinMax.Y);
                }
            }
            return ptrMinMax;
        }

        /// <summary>
        /// X is the minimum, Z the maximum and Y their midpoint by integer division. Example: 10
        /// and 255 give Y = 132.
        /// </summary>
        public Point3D Ptr3dMinMedMax()
        {
            Point ptiMinMax = PtiMinMax();
            return new Point3D((double)ptiMinMax.X, (double)((ptiMinMax.X + ptiMinMax.Y) / 2), (double)ptiMinMax.Y);
        }

        /// <summary>
        /// Finds the bounding rectangle of pixels whose grey level differs from idFundoImagem.
        /// During the scan, Width and Height temporarily hold the largest column and row.
        /// </summary>
        public Rectangle ObtemRetanguloWF(int idFundoImagem)
        {
            Rectangle retangulo = new Rectangle(int.MaxValue, int.MaxValue, 0, 0);
            int id;
            for (int lin = 0; lin < Height; lin++)
            {
                for (int col = 0; col < Width; col++)
                {
                    id = ToByte(col, lin);
                    if (id != idFundoImagem)
                        retangulo = new Rectangle(new Point(Math.Min(retangulo.X, col), Math.Min(retangulo.Y, lin)), new Size(Math.Max(retangulo.Width, col), Math.Max(retangulo.Height, lin)));
                }
            }
            // Turns the largest coordinates into inclusive extents. Example: minimum (2,3) and
            // maximum (5,7) give Width 5 - 2 + 1 = 4 and Height 7 - 3 + 1 = 5.
            retangulo.Width -= retangulo.X - 1;
            retangulo.Height -= retangulo.Y - 1;
            return retangulo;
        }

        /// <summary>
        /// Produces a local standard deviation map. For each pixel, the mask window is clipped to
        /// the image, copied into a small grey CBitmap and measured with the parameterless
        /// DesvioPadraoMedida; the result is truncated to int and written as grey.
        /// </summary>
        public CBitmap DesvioPadraoMedida(FormaCLF fclf)
        {
            System.Windows.Point ptrMascara = fclf.ToPointWPF();
            CBitmap cbmpSaida = new CBitmap(Size);
            int nct, desvio, linInicio, linFim, colInicio, colFim;
            int meiaLargura = (int)(ptrMascara.X / 2d);
            int meiaAltura = (int)(ptrMascara.Y / 2d);
            CBitmap cbmpVizinhanca;
            for (int lin = 0; lin < cbmpSaida.Height; lin++)
            {
                for (int col = 0; col < cbmpSaida.Width; col++)
                {
                    // Clipping shrinks the window at the borders. Example: a 3×3 mask at (0,0)
                    // covers only the 2×2 block from (0,0) to (1,1).
                    linInicio = lin - meiaAltura;
                    if (linInicio < 0)
                        linInicio = 0;
                    linFim = lin + meiaAltura;
                    if (linFim > cbmpSaida.Height - 1)
                        linFim = cbmpSaida.Height - 1;
                    colInicio = col - meiaLargura;
                    if (colInicio < 0)
                        colInicio = 0;
                    colFim = col + meiaLargura;
                    if (colFim > cbmpSaida.Width - 1)
                        colFim = cbmpSaida.Width - 1;

                    cbmpVizinhanca = new CBitmap(colFim - colInicio + 1, linFim - linInicio + 1);
                    for (int linViz = linInicio; linViz <= linFim; linViz++)
                    {
                        for (int colViz = colInicio; colViz <= colFim; colViz++)
                        {
                            nct = CConverteWF.ToByte(this[colViz, linViz]);
                            // The window is copied with coordinates relative to its top-left
                            // corner, so the small bitmap starts at (0,0).
                            cbmpVizinhanca[colViz - colInicio, linViz - linInicio] = Color.FromArgb(nct, nct, nct);
                        }
                    }
                    desvio = (int)cbmpVizinhanca.DesvioPadraoMedida();
                    cbmpSaida[col, lin] = Color.FromArgb(desvio, desvio, desvio);
                }
            }
            return cbmpSaida;
        }

        /// <summary>
        /// Computes the standard deviation of each colour channel over the whole image, capping
        /// each one at 255.
        /// </summary>
        public Point3D DesviosPadroesMedidasRGB()
        {
            double[] componenteR = ToArray1DR_CompenenteRGB(EnumRGBA.R);
            double[] componenteG = ToArray1DR_CompenenteRGB(EnumRGBA.G);
            double[] componenteB = ToArray1DR_CompenenteRGB(EnumRGBA.B);
            double desvioR = CEstatistica.DesvioPadraoMedida(componenteR);
            double desvioG = CEstatistica.DesvioPadraoMedida(componenteG);
            double desvioB = CEstatistica.DesvioPadraoMedida(componenteB);
            return new Point3D(Math.Min(255d, desvioR), Math.Min(255d, desvioG), Math.Min(255d, desvioB));
        }

        /// <summary>
        /// Returns the sample standard deviation of the grey levels around MediaR, dividing the sum
        /// of squares by N - 1. Example: two pixels 0 and 255 have mean 127.5 and give sqrt(2 ×
        /// 127.5²) ≈ 180.3.
        /// </summary>
        public double DesvioPadraoMedida()
        {
            double media = MediaR();
            double nct;
            double somaQuadrados = 0d;
            for (int lin = 0; lin < Bmp.Height; lin++)
            {
                for (int col = 0; col < Bmp.Width; col++)
                {
                    nct = ToByte(col, lin);
                    somaQuadrados += Math.Pow(nct - media, 2d);
                }
            }
            // The divisor is an int and the sum of squares is a double, so the division is
            // floating point.
            somaQuadrados /= Bmp.Height * Bmp.Width - 1;
            return Math.Sqrt(somaQuadrados);
        }

        /// <summary>
        /// fclf supplies the mask size in X and Y and the number of passes in Z. The median filter
        /// is applied that many times, each pass on the previous pass's output. With zero or fewer
        /// passes the loop never runs and null is returned.
        /// </summary>
        public CBitmap Mediana_FclfPt2Int(FormaCLF fclf)
        {
            CBitmap cbmpEntrada = Clone();
            Point3D ptr3dParametros = fclf.ToPoint3D();
            System.Windows.Point ptrMascara = new System.Windows.Point(ptr3dParametros.X, ptr3dParametros.Y);
            int numIteracoes = (int)ptr3dParametros.Z;
            CBitmap cbmpSaida = null;
            for (int i = 0; i < numIteracoes; i++)
            {
                // The first pass filters the clone of this image; later passes filter a clone of
                // the previous result.
                if (i > 0)
                    cbmpEntrada = cbmpSaida.Clone();
                cbmpSaida = cbmpEntrada.ToCBitmap_FclfPt2(ptrMascara, new fdToR_Array2DR(CEstatistica.Mediana));
            }
            return cbmpSaida;
        }

        /// <summary>
        /// Minimum filter: the mask is built from the fclf column and row dimensions, and each
        /// window is reduced with CEstatistica.Minimo.
        /// </summary>
        public CBitmap Minimo_FclfPt2(FormaCLF fclf)
        {
            CBitmap cbmpEntrada = Clone();
            System.Windows.Point ptrMascara = CPointCollection.ToPointWPF(fclf, EnumNomesDimensoesFantoma.Colunas, EnumNomesDimensoesFantoma.Linhas);
            CBitmap cbmpSaida = cbmpEntrada.ToCBitmap_FclfPt2(ptrMascara, new fdToR_Array2DR(CEstatistica.Minimo));
            return cbmpSaida;
        }

        /// <summary>
        /// Maximum filter with the same mask construction as Minimo_FclfPt2, reducing each window
        /// with CEstatistica.Maximo.
        /// </summary>
        public CBitmap Maximo_FclfPt2(FormaCLF fclf)
        {
            CBitmap cbmpEntrada = Clone();
            System.Windows.Point ptrMascara = CPointCollection.ToPointWPF(fclf, EnumNomesDimensoesFantoma.Colunas, EnumNomesDimensoesFantoma.Linhas);
            CBitmap cbmpSaida = cbmpEntrada.ToCBitmap_FclfPt2(ptrMascara, new fdToR_Array2DR(CEstatistica.Maximo));
            return cbmpSaida;
        }

        /// <summary>
        /// Uses the AForge Median filter on a bitmap loaded from the file. The filter order comes
        /// from fclf and must be odd; an even order throws before any filtering.
        /// </summary>
        public static CBitmap Mediana_FclfInt(FormaCLF fclf, string strNomeCompletoArquivoEntradaBMP)
        {
            Bitmap bmpEntrada = new Bitmap(strNomeCompletoArquivoEntradaBMP);
            int ordemFiltro = fclf.ToInt();
            CBitmap cbmpSaida;
            if (ordemFiltro % 2 != 0)
            {
                Median filtroMediana = new Median(ordemFiltro);
                Bitmap bmpSaida = filtroMediana.Apply(bmpEntrada);
                cbmpSaida = new CBitmap(bmpSaida);
            }
            else
                throw new Exception("A ordem do filtro dever ser ímpar!");
            return cbmpSaida;
        }

        /// <summary>
        /// Alpha-trimmed mean. alfa values are discarded out of an X×Y mask, and that fraction is
        /// rescaled to the size of each window CortaMtr2d actually returns. Example: a 5×5 mask
        /// with alfa 4 gives 0.16; a window of 15 values discards (int)2.4 = 2.
        /// </summary>
        public CBitmap MediaAlfaTrimmed_FclfPt3(FormaCLF fclf)
        {
            CBitmap cbmpSaida = new CBitmap(Size);
            Point3D ptr3dParametros = fclf.ToPoint3D();
            System.Windows.Point ptrMascara = CPointCollection.ToPointWPF(ptr3dParametros, 1, 2);
            int nct, numDescartados;
            int alfa = (int)ptr3dParametros.Z;
            int numElementosMascara = (int)(ptr3dParametros.X * ptr3dParametros.Y);
            double fracaoDescartada = (double)alfa / (double)numElementosMascara;
            double[,] mtr2dVizinhanca;
            int altura = cbmpSaida.Height;
            int largura = cbmpSaida.Width;
            for (int lin = 0; lin < altura; lin++)
            {
                for (int col = 0; col < largura; col++)
                {
                    mtr2dVizinhanca = CortaMtr2d(col, lin, ptrMascara);
                    numDescartados = (int)(fracaoDescartada * mtr2dVizinhanca.Length);
                    nct = (int)CEstatistica.Media(numDescartados, mtr2dVizinhanca);
                    cbmpSaida[col, lin] = Color.FromArgb(nct, nct, nct);
                }
            }
            return cbmpSaida;
        }

        public double MediaR() => CEstatistica.Media(ToArray1DR());

        public int Minimo() => ToArray1DInt().Min();

        /// <summary>
        /// Truncates the real mean toward zero.
        /// </summary>
        public int MediaInt() => (int)MediaR();

        public int Mediana() => CEstatistica.Mediana(ToArray1DByte());

        public int Moda() => CEstatistica.Moda(ToArray1DByte());

        /// <summary>
        /// Both branches use the variable-mask border mode. The contraharmonic case is delegated
        /// with order 1; the other measures go through MediaInterpolada.
        /// </summary>
        public CBitmap Media(EnumMedidasTendenciaCentral enumMTCSelecionada, System.Windows.Point ptr2dMascara)
        {
            CBitmap cbmpSaida = enumMTCSelecionada == EnumMedidasTendenciaCentral.MediaContraHarmonica
                ? MediaContraHarmonica(EnumAlgoritmoContorno.MascaraVariavel, 1d, ptr2dMascara)
                : MediaInterpolada(enumMTCSelecionada, EnumAlgoritmoContorno.MascaraVariavel, ptr2dMascara);
            return cbmpSaida;
        }

        /// <summary>
        /// Writes each window's selected mean into a new 24-bit RGB image. With SaidaMenor or
        /// SaidaMaior only pixels whose full mask fits inside the image are computed, and the
        /// border strip keeps the new image's initial value; example: a 5×5 mask leaves 2 pixels on
        /// each side.
        /// </summary>
        public CBitmap MediaInterpolada(EnumMedidasTendenciaCentral enumMTCSelecionada, EnumAlgoritmoContorno enumAlgoritmoContorno, System.Windows.Point ptr2dMascara)
        {
            CBitmap cbmpSaida = new CBitmap(Size, PixelFormat.Format24bppRgb);
            double[,] mtr2dVizinhanca;
            int meiaLargura = (int)(ptr2dMascara.X / 2d);
            int meiaAltura = (int)(ptr2dMascara.Y / 2d);
            try
            {
                double media = MediaR();
                // An image whose mean is 0 is rejected here. The exception is caught below, shown
                // in a message box, and the still-empty output is returned instead of propagating.
                if (media == 0d)
                    throw new Exception("Função CEstatistica.Media:\nA imagem contém apenas nct = 0!!!");

                int linInicio = 0;
                int linFim = Height;
                int colInicio = 0;
                int colFim = Width;
                if (enumAlgoritmoContorno == EnumAlgoritmoContorno.SaidaMenor || enumAlgoritmoContorno == EnumAlgoritmoContorno.SaidaMaior)
                {
                    linInicio = meiaAltura;
                    colInicio = meiaLargura;
                    linFim = Height - meiaAltura;
                    colFim = Width - meiaLargura;
                }

                for (int lin = linInicio; lin < linFim; lin++)
                {
                    for (int col = colInicio; col < colFim; col++)
                    {
                        mtr2dVizinhanca = CortaMtr2d(col, lin, ptr2dMascara);
                        double valor;
                        if (enumMTCSelecionada == EnumMedidasTendenciaCentral.MediaAritmetica)
                            valor = CEstatistica.Media(mtr2dVizinhanca);
                        else if (enumMTCSelecionada == EnumMedidasTendenciaCentral.MediaGeometrica)
                            valor = CEstatistica.MediaGeometrica(mtr2dVizinhanca);
                        else if (enumMTCSelecionada == EnumMedidasTendenciaCentral.MediaHarmonica)
                            valor = CEstatistica.MediaHarmonica(mtr2dVizinhanca);
                        else if (enumMTCSelecionada == EnumMedidasTendenciaCentral.MediaContraHarmonica)
                            valor = CEstatistica.MediaContraHarmonica(1d, mtr2dVizinhanca);
                        else
                            return null;

                        // The byte cast truncates the mean; no clipping is applied before it.
                        byte nct = (byte)valor;
                        cbmpSaida[col, lin] = Color.FromArgb(nct, nct, nct);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return cbmpSaida;
        }

        /// <summary>
        /// Same traversal and error handling as MediaInterpolada, but always with the
        /// contraharmonic mean of the given order. It clips each value to 0..255 before writing,
        /// since that mean can leave the grey range.
        /// </summary>
        public CBitmap MediaContraHarmonica(EnumAlgoritmoContorno enumAlgoritmoContorno, double ordemFiltro, System.Windows.Point ptr2dMascara)
        {
            CBitmap cbmpSaida = new CBitmap(Size, PixelFormat.Format24bppRgb);
            double[,] mtr2dVizinhanca;
            int meiaLargura = (int)(ptr2dMascara.X / 2d);
            int meiaAltura = (int)(ptr2dMascara.Y / 2d);
            try
            {
                double media = MediaR();
                if (media == 0d)
                    throw new Exception("Função CEstatistica.MediaContraHarmonica:\nA imagem contém apenas nct = 0!!!");

                int linInicio = 0;
                int linFim = Height;
                int colInicio = 0;
                int colFim = Width;
                if (enumAlgoritmoContorno == EnumAlgoritmoContorno.SaidaMenor || enumAlgoritmoContorno == EnumAlgoritmoContorno.SaidaMaior)
                {
                    linInicio = meiaAltura;
                    colInicio = meiaLargura;
                    linFim = Height - meiaAltura;
                    colFim = Width - meiaLargura;
                }

                for (int lin = linInicio; lin < linFim; lin++)
                {
                    for (int col = colInicio; col < colFim; col++)
                    {
                        mtr2dVizinhanca = CortaMtr2d(col, lin, ptr2dMascara);
                        int nct = (int)CEstatistica.MediaContraHarmonica(ordemFiltro, mtr2dVizinhanca);
                        if (nct < 0)
                            nct = 0;
                        else if (nct > 255)
                            nct = 255;
                        cbmpSaida[col, lin] = Color.FromArgb(nct, nct, nct);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return cbmpSaida;
        }
    }
}
