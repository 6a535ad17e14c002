/*
 * Holds the part of CFantomaSGI that turns a byte voxel volume, addressed by slice, row and column
 * through VoxelAtual and the indexer, into other images and volumes. Seccao samples the voxels on
 * a plane into a bitmap, Projecao paints a colour projection, and IniciaProjecaoMedia works out
 * ranges for a rotated projection. Quantizacao_Fclf reduces the grey levels. Most resampling
 * overloads only compute a target size and delegate to ReamostragemXYZ(Point3D), a
 * nearest-neighbour copy, while the statistical overloads replace each voxel by a function of its
 * 3×3×3 neighbourhood. Many methods catch exceptions, show the message in a MessageBox and still
 * return their partly built output.
 */
namespace QualaLor
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Media.Media3D;
    using System.Windows.Forms;

    public partial class CFantomaSGI : CFantomaBASE
    {
        #region Auxiliar

        #endregion Auxiliar
        
        /// <summary>
        /// Reads four CLinhaWF entries: [0] box origin, [1] box size (columns, rows, slices), [2]
        /// plane normal and [3] a point on the plane. For each pixel it solves the plane equation
        /// for one coordinate and copies that voxel, or writes black when the solved coordinate
        /// leaves the box. It returns a rectangle grown around the pixels that did hit data.
        /// </summary>
        public Rectangle Seccao(ArrayList listaEntrada, Size szi2dSaida, out CBitmap cbmpSaida)
        {
            // The bitmap size comes from the caller, and box cells beyond it are skipped, not
            // resized for.
            cbmpSaida = new CBitmap(szi2dSaida);
            CLinhaWF lnwf;

            // Normal: a, b, c
            lnwf = listaEntrada[2] as CLinhaWF;
            // Read from fields 1, 2 and 3 of the line; the normal need not be unit length, since
            // only ratios of its components are used below.
            Point3D pt3Normal = lnwf.ObtemPoint3DdeCLinhaWF(1, 2, 3);
            // Ponto do plano
            lnwf = listaEntrada[3] as CLinhaWF;
            Point3D pt3Ponto = lnwf.ObtemPoint3DdeCLinhaWF(1, 2, 3);
            double a = pt3Normal.X;
            double b = pt3Normal.Y;
            double c = pt3Normal.Z;
            // d makes the plane a·x + b·y + c·z + d = 0 pass through pt3Ponto; e.g. normal (0,0,1)
            // and point (0,0,5) give d = -5, the plane z = 5.
            double d = -(a * pt3Ponto.X + b * pt3Ponto.Y + c * pt3Ponto.Z);
            // x,y,z
            lnwf = listaEntrada[0] as CLinhaWF;
            Point3D pt3Posicao = lnwf.ToPoint3D(1, 2, 3);
            // Ponto Inicial
            lnwf = listaEntrada[1] as CLinhaWF;
            Szi3D szi3D = lnwf.ToSzi3D(1, 2, 3);
            // Ponto Final
            Point3D pt3Posicao2 = new Point3D((int)(pt3Posicao.X + szi3D.Colunas), (int)(pt3Posicao.Y + szi3D.Linhas), (int)(pt3Posicao.Z + szi3D.Fatias));
            // Starts at the box's end corner with zero size; the Min/Max updates below pull it
            // toward the image-space pixels that hit data.
            Rectangle retComDados= new Rectangle(new Point((int)pt3Posicao2.X, (int)pt3Posicao2.Y), new Size(0,0));

            int colFantoma, fatFantoma, linFantoma;
            int linImagemInicial = 0, colImagemInicial;
            int intVoxel;
            // The first nonzero component of the normal, in the order c, b, a, picks the solved
            // axis; a zero normal ends in ArgumentException. Here z = -(a·x + b·y + d)/c, rows
            // follow Y and columns follow X. With normal (0,0,1) and d = -5, vsx = vsy = 0 and vs
            // = -5, so every pixel reads slice 5.
            if (c != 0)
            {
                double vsx = a / c;
                double vsy = b / c;
                double vs = d / c;

                for (linFantoma = (int)pt3Posicao.Y; linFantoma < pt3Posicao2.Y; linFantoma++)
                {
                    for (colFantoma = (int)pt3Posicao.X, colImagemInicial = 0; colFantoma < pt3Posicao2.X; colFantoma++, colImagemInicial++)
                    {
                        // The solved slice is rounded to an int by CConverteMistas.ToInt before
                        // the range test.
                        fatFantoma = CConverteMistas.ToInt(-vsx * colFantoma - vsy * linFantoma - vs);
                        // continue still advances both counters, so pixel positions stay tied to
                        // box positions even when the bitmap is too small.
                        if (linImagemInicial >= cbmpSaida.Height || colImagemInicial >= cbmpSaida.Width)
                            continue;
                        // Voxels outside the box's slice range are painted black and do not widen
                        // the returned rectangle.
                        if (fatFantoma < pt3Posicao.Z || fatFantoma >= pt3Posicao2.Z)
                        {
                            cbmpSaida[colImagemInicial, linImagemInicial] = Color.FromArgb(0, 0, 0);
                            continue;
                        }

                        // Once the rectangle has width, its right edge is kept as the larger of
                        // the old right and this column + 1; width is then recomputed from the
                        // possibly moved X.
                        int intDireita = (retComDados.Width > 0) ? Math.Max(retComDados.Right, colImagemInicial + 1) : colImagemInicial + 1;
                        retComDados.X =Math.Min(retComDados.X, colImagemInicial);
                        retComDados.Y = Math.Min(retComDados.Y, linImagemInicial);
                        retComDados.Width = intDireita - retComDados.X;
                        retComDados.Height = Math.Max(retComDados.Height, linImagemInicial + 1 - retComDados.Y);

                        // The byte is copied to R, G and B, giving a grey pixel.
                        intVoxel = this[VoxelAtual(fatFantoma, linFantoma, colFantoma)];
                        cbmpSaida[colImagemInicial, linImagemInicial] = Color.FromArgb(intVoxel, intVoxel, intVoxel);
                    }
                    // One output row per phantom row, advanced after the whole row, including
                    // skipped cells.
                    linImagemInicial++;
                }
            }
            else if (b != 0)
            {
                // Reached when c is 0, so the plane is parallel to the Z axis: y = -(a·x + d)/b,
                // rows follow slices and columns follow X. With normal (0,1,0) and point y = 3,
                // every pixel reads row 3.
                double vsx = a / b;
                double vs = d / b;
                for (fatFantoma = (int)pt3Posicao.Z; fatFantoma < pt3Posicao2.Z; fatFantoma++)
                {
                    for (colFantoma = (int)pt3Posicao.X, colImagemInicial = 0; colFantoma < pt3Posicao2.X; colFantoma++, colImagemInicial++)
                    {

                        linFantoma = CConverteMistas.ToInt(-vsx * colFantoma - vs);
                        if (linImagemInicial >= cbmpSaida.Height || colImagemInicial >= cbmpSaida.Width)
                            continue;
                        if (linFantoma < pt3Posicao.Y || linFantoma >= pt3Posicao2.Y)
                        {
                            cbmpSaida[colImagemInicial, linImagemInicial] = Color.FromArgb(0, 0, 0);
                            continue;
                        }

                        retComDados.X = Math.Min(retComDados.X, colImagemInicial);
                        retComDados.Y = Math.Min(retComDados.Y, linImagemInicial);
                        retComDados.Width = Math.Max(retComDados.Width, colImagemInicial + 1 - retComDados.X);
                        retComDados.Height = Math.Max(retComDados.Height, linImagemInicial + 1 - retComDados.Y);

                        intVoxel = this[VoxelAtual(fatFantoma, linFantoma, colFantoma)];
                        cbmpSaida[colImagemInicial, linImagemInicial] = Color.FromArgb(intVoxel, intVoxel, intVoxel);

                    }
                    linImagemInicial++;
                }
            }
            else if (a != 0)
            {
                // Reached when b and c are 0: x = -(b·y + d)/a, here just -d/a, rows follow slices
                // and columns follow Y.
                double vsy = b / a;
                double vs = d / a;
                for (fatFantoma = (int)pt3Posicao.Z; fatFantoma < pt3Posicao2.Z; fatFantoma++)
                {
                    for (linFantoma = (int)pt3Posicao.Y, colImagemInicial = 0; linFantoma < pt3Posicao2.Y; linFantoma++, colImagemInicial++)
                    {

                        colFantoma = CConverteMistas.ToInt(-vsy * linFantoma - vs);
                        if (linImagemInicial >= cbmpSaida.Height || colImagemInicial >= cbmpSaida.Width)
                            continue;
                        if (colFantoma < pt3Posicao.X || colFantoma >= pt3Posicao2.X)
                        {
                            cbmpSaida[colImagemInicial, linImagemInicial] = Color.FromArgb(0, 0, 0);
                            continue;
                        }

                        retComDados.X = Math.Min(retComDados.X, colImagemInicial);
                        retComDados.Y = Math.Min(retComDados.Y, linImagemInicial);
                        retComDados.Width = Math.Max(retComDados.Width, colImagemInicial + 1 - retComDados.X);
                        retComDados.Height = Math.Max(retComDados.Height, linImagemInicial + 1 - retComDados.Y);

                        intVoxel = this[VoxelAtual(fatFantoma, linFantoma, colFantoma)];
                        cbmpSaida[colImagemInicial, linImagemInicial] = Color.FromArgb(intVoxel, intVoxel, intVoxel);

                    }
                    linImagemInicial++;
                }
            }
            else
                throw new ArgumentException("Problemas com a normal!!!");
            return retComDados;
        }

        #region Projeção
        /// <summary>
        /// Paints a colour projection along rows (frontal) or columns (lateral) onto an image whose
        /// height is the slice count. A pixel takes the system colour of the first value in vt, in
        /// vt order, found anywhere along its ray. Otherwise it keeps the background. When the kind
        /// is neither frontal nor lateral, null is returned, but only if vt is not empty; with an
        /// empty vt the filled background comes back.
        /// </summary>
        public CBitmap Projecao(EnumProjecaoDeImagem enumProjecaoImagemCorFundo, VetorDados vt)
        {
            // Frontal
            bool bFrontal = (enumProjecaoImagemCorFundo == EnumProjecaoDeImagem.FrontalFundo0 || enumProjecaoImagemCorFundo == EnumProjecaoDeImagem.FrontalFundo255);
            // Lateral
            bool bLateral = (enumProjecaoImagemCorFundo == EnumProjecaoDeImagem.LateralFundo0 || enumProjecaoImagemCorFundo == EnumProjecaoDeImagem.LateralFundo255);
            // Frontal projections collapse the row axis (width Colunas), lateral ones collapse the
            // column axis (width Linhas).
            CBitmap cbmpProjecaoPrincipal = (bFrontal) ? new CBitmap(Colunas, Fatias) : new CBitmap(Linhas, Fatias);
            try
            {
                // Kinds ending in Fundo0 get a 0 background, all others 255.
                int intCorFundo = (enumProjecaoImagemCorFundo == EnumProjecaoDeImagem.FrontalFundo0 || enumProjecaoImagemCorFundo == EnumProjecaoDeImagem.LateralFundo0) ? 0 : 255;
                cbmpProjecaoPrincipal.Preenche((Byte)intCorFundo);
                // The colour table is indexed by the voxel value itself.
                VtCores vtCor = RgbColor.TabelaCoresSistema();
                int v;
                for (int f = 0; f < cbmpProjecaoPrincipal.Height; f++)
                {
                    for (int c = 0; c < cbmpProjecaoPrincipal.Width; c++)
                    {
                        for (int i = 0; i < vt.Length; i++)
                        {
                            if (bFrontal)
                            {
                                for (int l = 0; l < Linhas; l++)
                                {
                                    // VoxelAtual takes slice, row, column in that order; here f is
                                    // the slice and c the image column.
                                    v = this.VoxelAtual(f, l, c);
                                    if (this[v] != vt[i])
                                        continue;
                                    else
                                    {
                                        cbmpProjecaoPrincipal[c, f] = vtCor[vt[i]];
                                        // Setting i past the end also stops the outer value loop
                                        // after the break, so later vt values cannot repaint this
                                        // pixel.
                                        i = vt.Length;
                                        break;
                                    }
                                }
                            }
                            else if (bLateral)
                            {
                                for (int col = 0; col < Colunas; col++)
                                {
                                    v = this.VoxelAtual(f, c, col);
                                    if (this[v] != vt[i])
                                        continue;
                                    else
                                    {
                                        cbmpProjecaoPrincipal[c, f] = vtCor[vt[i]];
                                        i = vt.Length;
                                        break;
                                    }
                                }
                            }
                            else
                                return null;
                        }
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
            // After an exception the bitmap is returned with whatever was already painted.
            return cbmpProjecaoPrincipal;
        }

        /// <summary>
        /// Given a sub-volume of slices [L1,L2), rows [N1,N2) and columns [M1,M2), the angles theta
        /// and phi and an output of N rows by M columns, it fills the ref outputs for a rotated
        /// projection. These are the original bounds and centres, the rotated ranges (xx
        /// horizontal, zz vertical, yy depth) and the first column lllow and last row kkup, all
        /// fitted inside the output.
        /// </summary>
        public void IniciaProjecaoMedia(
                int N, int M, int L1, int N1, int M1, int L2, int N2, int M2,
                double theta, double phi,
                ref int xlow, ref int ylow, ref int zlow, ref int xup, ref int yup, ref int zup,
                ref int xhalf, ref int yhalf, ref int zhalf,
                ref int xxlow, ref int yylow, ref int zzlow, ref int xxrange, ref int yyrange, ref int zzrange,
                ref int kkup, ref int lllow)
        {
            // Cálculos de Sin e Cos
            double costheta = Math.Cos(theta);
            double sintheta = Math.Sin(theta);
            double cosphi = Math.Cos(phi);
            double sinphi = Math.Sin(phi);
            // Cálculos de cálculo estrutural pré-calculados para acelerar e o processamento
            double senoTcosPhi = sintheta * cosphi;
            double cosTcosPhi = costheta * cosphi;
            double senoTsenoPhi = sintheta * sinphi;
            double cosTsenoPhi = costheta * sinphi;
            // Comprimentos
            int deltaL = L2 - L1;
            int deltaN = N2 - N1;
            int deltaM = M2 - M1;
            // Visão central
            int lc = L1 + (deltaL / 2);
            int nc = N1 + (deltaN / 2);
            int mc = M1 + (deltaM / 2);
            // Metade dos eixos principais (x|y)
            int deltaHalfM = M / 2;
            int deltaHalfN = N / 2;
            // Intervalos iniciais
            zlow = L1;
            zup = L2;
            ylow = N1;
            yup = N2;
            xlow = M1;
            xup = M2;
            int zrange = zup - zlow;
            int yrange = yup - ylow;
            int xrange = xup - xlow;
            zhalf = zlow + zrange / 2;
            yhalf = ylow + yrange / 2;
            xhalf = xlow + xrange / 2;

            // Zerar as posições mínimos e máximos em coordenadas de fantoma
            int xrotlow = int.MaxValue, xrotup = int.MinValue;
            int yrotlow = int.MaxValue, yrotup = int.MinValue;
            int zrotlow = int.MaxValue, zrotup = int.MinValue;

            // Calcule o mínimo X, X max, Y, Z mínimos e X máximos, Y máximos e Z máximos em coordenadas fantasmagóricas (reais)
            // O processo é realizado com todos os 8 vértices do Fantoma e o mínimo e máximo dos parâmetros é calculado
            for (int l = zlow; l < zup; l += (zrange - 1))
            {
                for (int n = ylow; n < yup; n += (yrange - 1))
                {
                    for (int m = xlow; m < xup; m += (xrange - 1))
                    {
                        // Eixos principais
                        int xrot = CConverteMistas.ToInt((m) * costheta + (n) * sintheta);
                        int yrot = CConverteMistas.ToInt((-m) * senoTcosPhi + (n) * cosTcosPhi + (l) * sinphi);
                        int zrot = CConverteMistas.ToInt((m) * senoTsenoPhi - (n) * cosTsenoPhi + (l) * cosphi);
                        // Calcula o mínimo e o máximo em relação aos três eixos
                        xrotlow = Math.Min(xrot, xrotlow);
                        xrotup = Math.Max(xrot, xrotup);
                        yrotlow = Math.Min(yrot, yrotlow);
                        yrotup = Math.Max(yrot, yrotup);
                        zrotlow = Math.Min(zrot, zrotlow);
                        zrotup = Math.Max(zrot, zrotup);
                    }
                }
            }

            // Calcula os intervalos de rotação reais
            xxrange = xrotup - xrotlow + 1;
            yyrange = yrotup - yrotlow + 1;
            zzrange = zrotup - zrotlow + 1;

            // A rotated height that fits N is centred on 0, e.g. zzrange = 50 and N = 64 give
            // zzlow = -25; otherwise it is clipped to N starting at -N/2.
            if (zzrange < N)
                zzlow = -(zzrange / 2);
            else
            {
                zzlow = -deltaHalfN;
                zzrange = N;
            }
            if (xxrange < M)
                xxlow = -(xxrange / 2);
            else
            {
                xxlow = -deltaHalfM;
                xxrange = M;
            }
            // The depth range is only centred, never clipped, as it does not land in the output
            // image.
            yylow = -(yyrange / 2);

            // Calcular os centros de volume (em coordenadas da matriz - imagem)
            int yhalfrot = CConverteMistas.ToInt(deltaHalfN - Math.Floor((xhalf - mc) * senoTsenoPhi - (yhalf - nc) * cosTsenoPhi + (zhalf - lc) * cosphi));
            int xhalfrot = CConverteMistas.ToInt(deltaHalfM + Math.Floor((xhalf - mc) * costheta + (yhalf - nc) * sintheta));
            int aux1 = 0;
            int aux2 = 0;
            int aux3 = 0;
            // aux1 is how far the window's top row falls below 0; with N = 64 and zzrange = 50 the
            // top is 32 + 25 - 50 + 1 = 8, so nothing is cut.
            if ((aux2 = yhalfrot + zzrange / 2 - zzrange + 1) < 0)
                aux1 = -aux2;
            else
                aux1 = 0;
            // The bottom row is yhalfrot + zzrange/2 (57 in the example above, so kkup = 56); past
            // N, zzlow moves down by the excess and kkup stops at N - 1.
            if ((aux2 = yhalfrot + zzrange / 2) > N)
            {
                zzlow += (aux2 - N);
                aux3 = aux2 - N;
                kkup = N - 1;
            }
            else
            {
                aux3 = 0;
                kkup = aux2 - 1;
            }
            // The vertical range loses both the top and the bottom overflow.
            zzrange -= (aux1 + aux3);
            // lllow is the window's first output column; when negative, xxlow is shifted right by
            // that amount and lllow is clamped to 0.
            if ((lllow = xhalfrot - xxrange / 2) < 0)
            {
                xxlow -= lllow;
                aux1 = -lllow;
                lllow = 0;
            }
            else
                aux1 = 0;
            // Overflow past the right edge M is counted but only shrinks the range.
            if ((aux2 = xhalfrot - xxrange / 2 + xxrange) > M)
            {
                aux3 = aux2 - M;
            }
            else
            {
                aux3 = 0;
            }
            xxrange -= (aux1 + aux3);
        }

        #endregion Projeção

        #region Quantização
        /// <summary>
        /// Stretches voxel values linearly from [min,max] to [0,255], using one min/max for the
        /// volume (b3D) or one per slice, then snaps each to a band of fclf.ToInt() levels. With 4
        /// levels the edges are 0, 63, 127, 191 and 255. 100 falls in band 1 and becomes (63+127)/2
        /// = 95, band 0 yields 0, and the last band yields 255.
        /// </summary>
        public CFantomaSGI Quantizacao_Fclf(bool b3D, FormaCLF fclf)
        {
            // Número de níveis de cinza na saída
            int intNumNiveisQuantizacao = fclf.ToInt();
            CFantomaSGI fanSaida = new CFantomaSGI(Size);
            int intVoxel, intVoxelAtual;
            byte bPixel = 0;

            // Valores mínimos e máximos da imagem de entrada
            // Obtem mínimo e máximo do fantoma
            System.Windows.Point ptr2_MinMaxEntrada = Ptr2dMinMax();
            // This check uses the whole volume even in per-slice mode, and runs outside the try,
            // so the exception reaches the caller.
            if (ptr2_MinMaxEntrada.X == ptr2_MinMaxEntrada.Y)
                throw new Exception("O fantoma tem um único tom de cinza!");
            // Níveis de quantização
            byte[] niveisQuantizacao = new byte[intNumNiveisQuantizacao + 1];
            // Runs before the try, so a level count of 0 raises DivideByZeroException to the
            // caller.
            for (int niv = 0; niv <= intNumNiveisQuantizacao; niv++)
                niveisQuantizacao[niv] = (byte)(niv * 255 / intNumNiveisQuantizacao);
            // Valores de mínimos e máximos como parâmetros da interpolação
            System.Windows.Point ptrInicialInterpolacao = new System.Windows.Point(ptr2_MinMaxEntrada.X, 0);
            System.Windows.Point ptrFinalInterpolacao = new System.Windows.Point(ptr2_MinMaxEntrada.Y, 255);

            try
            {
                if (!b3D)
                {
                    for (int fat = 0; fat < fanSaida.Fatias; fat++)
                    {
                        // In per-slice mode the slice's own min/max replace the global ones, so
                        // each slice uses the full 0–255 span.
                        ptr2_MinMaxEntrada = CPointCollection.ToPointWPF(PtiMinMax(fat));
                        ptrInicialInterpolacao = new System.Windows.Point(ptr2_MinMaxEntrada.X, 0);
                        ptrFinalInterpolacao = new System.Windows.Point(ptr2_MinMaxEntrada.Y, 255);
                        // Verifica se a imagem é uniforme - Raro mas possível
                        if (ptr2_MinMaxEntrada.X != ptr2_MinMaxEntrada.Y)
                        {
                            for (int lin = 0; lin < fanSaida.Linhas; lin++)
                            {
                                for (int col = 0; col < fanSaida.Colunas; col++)
                                {
                                    intVoxelAtual = this.VoxelAtual(fat, lin, col);
                                    // The last band also takes values equal to its upper edge, so
                                    // 255 is not lost.
                                    intVoxel = (int)CMatematica.InterpolacaoLinear(this[intVoxelAtual], ptrInicialInterpolacao, ptrFinalInterpolacao);
                                    // Encontrar o nível de quantização na qual o voxel incide
                                    for (int niv = 0; niv < intNumNiveisQuantizacao; niv++)
                                        if (intVoxel >= niveisQuantizacao[niv] && (intVoxel < niveisQuantizacao[niv + 1] || niv == intNumNiveisQuantizacao - 1))
                                        {
                                            // Atenção aos extremos imagem muito escura e muito clara
                                            if (niv != 0 && niv < intNumNiveisQuantizacao - 1)
                                                bPixel = (byte)((niveisQuantizacao[niv] + niveisQuantizacao[niv + 1]) / 2);
                                            else if (niv == 0)
                                                bPixel = niveisQuantizacao[niv];
                                            else
                                                bPixel = (byte)(niveisQuantizacao[niv + 1]);

                                            break;
                                        }
                                    // bPixel keeps the previous voxel's value if no band matched.
                                    fanSaida[intVoxelAtual] = bPixel;
                                }
                            }
                        }
                        // Quantização para o caso de imagens uniformes, raro mas possível
                        else
                        {
                            // A uniform slice cannot be stretched, so its voxels are copied
                            // unchanged.
                            for (int lin = 0; lin < fanSaida.Linhas; lin++)
                                for (int col = 0; col < fanSaida.Colunas; col++)
                                {
                                    intVoxelAtual = this.VoxelAtual(fat, lin, col);
                                    fanSaida[intVoxelAtual] = this[intVoxelAtual];
                                }
                        }
                    }
                }
                else
                {
                    for (int fat = 0; fat < fanSaida.Fatias; fat++)
                    {
                        for (int lin = 0; lin < fanSaida.Linhas; lin++)
                        {
                            for (int col = 0; col < fanSaida.Colunas; col++)
                            {
                                intVoxelAtual = this.VoxelAtual(fat, lin, col);
                                intVoxel = (int)CMatematica.InterpolacaoLinear(this[intVoxelAtual], ptrInicialInterpolacao, ptrFinalInterpolacao);
                                // Encontrar o nível de quantização na qual o voxel incide
                                for (int niv = 0; niv < intNumNiveisQuantizacao; niv++)
                                    if (intVoxel >= niveisQuantizacao[niv] && (intVoxel < niveisQuantizacao[niv + 1] || niv == intNumNiveisQuantizacao - 1))
                                    {
                                        // Atenção aos extremos imagem muito escura e muito clara
                                        if (niv != 0 && niv < intNumNiveisQuantizacao - 1)
                                            bPixel = (byte)((niveisQuantizacao[niv] + niveisQuantizacao[niv + 1]) / 2);
                                        else if (niv == 0)
                                            bPixel = niveisQuantizacao[niv];
                                        else
                                            bPixel = (byte)(niveisQuantizacao[niv + 1]);

                                        break;
                                    }
                                fanSaida[intVoxelAtual] = bPixel;
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
            return fanSaida;
        }

        #endregion Quantizacao
        
        #region ReamostragensSemInterpolacao

        /// <summary>
        /// New column and row counts come from fclf as a point; the slice count is kept and the
        /// copy is nearest-neighbour.
        /// </summary>
        public CFantomaSGI ReamostragemXY_FclfPt(FormaCLF fclf)
        {
            System.Windows.Point ptr2 = fclf.ToPointWPF();
            System.Windows.Media.Media3D.Point3D ptr3d = new System.Windows.Media.Media3D.Point3D(ptr2.X, ptr2.Y, this.Fatias);
            return ReamostragemXYZ(ptr3d);
        }

        /// <summary>
        /// fclf holds five integers: first slice, last slice, border at the first slice, border at
        /// the last slice and background value. Each slice in that range is shrunk by twice its
        /// border and padded back with background, so its content tapers. E.g. borders 0 → 20 over
        /// slices 0 → 10 give slice 5 a border of 10, and a 256×256 slice becomes 236×236 plus 10
        /// on each side.
        /// </summary>
        public CFantomaSGI ReamostragemInterpolacaoLinearXY_Fclf(FormaCLF fclf)
        {
            int[] arrIntReamostragemXY = CConverteWF.ToArray1DInt(fclf, 0, CStringMistas.cVirgula);
            int intFatNi = arrIntReamostragemXY[0];
            int intFatNf = arrIntReamostragemXY[1];
            int intFatMi = arrIntReamostragemXY[2];
            int intFatMf = arrIntReamostragemXY[3];
            int intCorFundo = arrIntReamostragemXY[4];
            int intFatDelta;

            // Works on a clone, so slices outside the range are kept as they are.
            CFantomaSGI fanSaida = this.Clone();
            CBitmap cbmp;
            System.Windows.Point ptrInicial = new System.Windows.Point(intFatNi, intFatMi), ptrFinal = new System.Windows.Point(intFatNf, intFatMf);
            int intColBMPSaida, intLinBMPSaida, intReducao;
            for (int fat = intFatNi; fat <= intFatNf; fat++)
            {
                cbmp = CBitmap.ToCBitmap(fat, fanSaida);
                // The border is interpolated between the points (first slice, first border) and
                // (last slice, last border) and truncated to int.
                intFatDelta = (int)CMatematica.InterpolacaoLinear(fat, ptrInicial, ptrFinal);
                intReducao = 2 * intFatDelta;
                intColBMPSaida = cbmp.Width - intReducao;
                intLinBMPSaida = cbmp.Height - intReducao;
                // Reduz em colunas e linhas
                cbmp = cbmp.ReamostragemXY(new Size(intColBMPSaida, intLinBMPSaida));
                // Expande nos dois eixos
                cbmp = cbmp.AdicionaContorno(intFatDelta, (Byte)intCorFundo);
                fanSaida.Adiciona(fat, cbmp);
            }
            return fanSaida;
        }

        /// <summary>
        /// Only XYZManual is handled, using the fclf point as the exact output size; any other kind
        /// returns null.
        /// </summary>
        public CFantomaSGI ReamostragemXYZ_FclfPt3(EnumTipoReamostragem enumReamostragem, FormaCLF fclf)
        {
            System.Windows.Media.Media3D.Point3D ptr3d = fclf.ToPoint3D();
            System.Windows.Media.Media3D.Point3D ptr3dSaida;
            if (enumReamostragem == EnumTipoReamostragem.XYZManual)
                ptr3dSaida = ptr3d;
            else
                return null;

            return ReamostragemXYZ(ptr3dSaida);
        }
        /// <summary>
        /// fclf gives the new size of the selected axis. XYZSemDeformacao scales all three axes by
        /// new size over old, e.g. 256×256×100 with 128 columns gives 128×128×50. Kinds matched by
        /// none of the branches leave the target at the default (0,0,0).
        /// </summary>
        public CFantomaSGI ReamostragemXYZ_Fclf(EnumTipoReamostragem enumReamostragem, EnumNomesDimensoesFantoma enumDimensaoSelecionada, FormaCLF fclf)
        {
            int itNovaDimensao = fclf.ToInt();
            System.Windows.Media.Media3D.Point3D ptr3dSaida = new System.Windows.Media.Media3D.Point3D();
            double fltNovaDimensao;
            if (enumDimensaoSelecionada == EnumNomesDimensoesFantoma.Colunas)
            {
                fltNovaDimensao = (double)itNovaDimensao / this.Colunas;
                if (enumReamostragem == EnumTipoReamostragem.XYZSemDeformacao)
                    ptr3dSaida = new System.Windows.Media.Media3D.Point3D(itNovaDimensao, fltNovaDimensao * this.Linhas, fltNovaDimensao * this.Fatias);
            }
            else if (enumDimensaoSelecionada == EnumNomesDimensoesFantoma.Fatias)
            {
                fltNovaDimensao = (double)itNovaDimensao / this.Fatias;
                if (enumReamostragem == EnumTipoReamostragem.XYZSemDeformacao)
                    ptr3dSaida = new System.Windows.Media.Media3D.Point3D(fltNovaDimensao * this.Colunas, fltNovaDimensao * this.Linhas, itNovaDimensao);
            }
            else
            {
                fltNovaDimensao = (double)itNovaDimensao / this.Linhas;
                if (enumReamostragem == EnumTipoReamostragem.XYZSemDeformacao)
                    ptr3dSaida = new System.Windows.Media.Media3D.Point3D(fltNovaDimensao * this.Colunas, itNovaDimensao, fltNovaDimensao * this.Fatias);
            }

            // These kinds keep the slice count and scale columns and rows by the same factor, the
            // new size over the selected axis. Axial changes only the slice count.
            if (enumReamostragem == EnumTipoReamostragem.XYSemDeformacaoX || enumReamostragem == EnumTipoReamostragem.XYSemDeformacaoY)
                ptr3dSaida = new System.Windows.Media.Media3D.Point3D((enumDimensaoSelecionada == EnumNomesDimensoesFantoma.Colunas) ? itNovaDimensao : fltNovaDimensao * this.Colunas,
                    (enumDimensaoSelecionada == EnumNomesDimensoesFantoma.Linhas) ? itNovaDimensao : fltNovaDimensao * this.Linhas, this.Fatias);
            else if (enumReamostragem == EnumTipoReamostragem.Axial)
                ptr3dSaida = new System.Windows.Media.Media3D.Point3D(this.Colunas, this.Linhas, itNovaDimensao);

            return ReamostragemXYZ(ptr3dSaida);
        }

        /// <summary>
        /// Builds the output path from fclf[1] in the directory of this.Nome, resamples without
        /// distortion by new columns over Colunas, names the result and writes its slices as
        /// images; other kinds return null.
        /// </summary>
        public CFantomaSGI ReamostragemSGIBMPsXYZ_Fclf(EnumTipoReamostragem enumReamostragem, EnumVisualBMP enumVisual, FormaCLF fclf)
        {
            double fltNovaDimensao = fclf.ToDouble();
            string strNomeFanomaSaida = fclf[1];
            string strDiretorio = System.IO.Path.GetDirectoryName(this.Nome);
            string strArquivoFanomaSaida = string.Format("{0}\\{1}", strDiretorio, strNomeFanomaSaida);
            System.Windows.Media.Media3D.Point3D ptr3dSaida;
            if (enumReamostragem == EnumTipoReamostragem.XYZSemDeformacao)
            {
                double fltVS = fltNovaDimensao / this.Colunas;
                ptr3dSaida = new System.Windows.Media.Media3D.Point3D(fltNovaDimensao, fltVS * this.Linhas, fltVS * this.Fatias);
            }
            else
                return null;
            CFantomaSGI fanSaida = ReamostragemXYZ(ptr3dSaida, strArquivoFanomaSaida);
            fanSaida.SalvaImagensBMP(enumVisual, strArquivoFanomaSaida);
            return fanSaida;
        }

        /// <summary>
        /// Writes one file per slice, named base + 1-based slice number formatted with the pattern
        /// from StrDnMax + the png extension from the format dictionary.
        /// </summary>
        public void SalvaImagensBMP(EnumVisualBMP enumVisual, string strNomeArquivoBaseSaida)
        {
            string strNumFatias = CStringMistas.StrDnMax(this.Fatias);
            string strBMP = CForm.dicionarioFormatoImagem[EnumImageFormat.png];
            string strNomeArquivo = strNomeArquivoBaseSaida + "{0}." + strBMP;
            CBitmap cbmpSaida;
            for (int fat = 0; fat < this.Fatias; fat++)
            {
                cbmpSaida = ToCBitmap(enumVisual, fat);
                cbmpSaida.Save(string.Format(strNomeArquivo, (fat + 1).ToString(strNumFatias)));
            }
        }

        /// <summary>
        /// Enlarges in several steps, each resampled from the previous step's result by the
        /// statistic whose name equals STRLinhas. The tendency names are tried first, then the
        /// distribution names; with no match at all, Máximo is used. Shrinking (factor below 1)
        /// throws, and kinds other than XYZSemDeformacao return null.
        /// </summary>
        public CFantomaSGI ReamostragemXYZ(EnumTipoReamostragem enumvalor, AxisLabels3D szs3_ValCLegRadioButton)
        {
            CFantomaSGI fanSaida = null;
            double delta = szs3_ValCLegRadioButton.ToDouble() / this.Colunas;
            if (delta < 1)
                throw new Exception(
                    "A função ReamostraXYZ(int tagParametroPosicaoSelecionado, CFantoma fanE, CFantoma fanS)\ndeve ser usada somente para ampliações!"
                    );

            if (enumvalor == EnumTipoReamostragem.XYZSemDeformacao)
            {
                // Testa se a função nao é uma função de medidas de Tendência
                EnumMedidasTendencia enumMedidaTendencia = EnumMedidasTendencia.Máximo;
                for (int mt = 0; mt < CEstatistica.vtEnumMedidasTendencia.Length; mt++)
                    if (CEstatistica.dicionarioEnumMedidasTendencia[CEstatistica.vtEnumMedidasTendencia[mt]] == szs3_ValCLegRadioButton.STRLinhas)
                    {
                        enumMedidaTendencia = CEstatistica.vtEnumMedidasTendencia[mt];
                        break;
                    }
                // Testa se a função não é uma função de Media mais ruido
                DistributionFamily enumfdp = DistributionFamily.fdpUniforme;
                bool bMedidaTendencia = true;
                if (enumMedidaTendencia == EnumMedidasTendencia.Máximo)
                {
                    for (int fdp = 0; fdp < CEstatistica.vtEnumFDP.Length; fdp++)
                        if (CEstatistica.dicionarioEnumFDP[CEstatistica.vtEnumFDP[fdp]] == szs3_ValCLegRadioButton.STRLinhas)
                        {
                            enumfdp = CEstatistica.vtEnumFDP[fdp];
                            bMedidaTendencia = false;
                            break;
                        }
                }

                // Steps of a quarter of the growth: delta = 3 gives delta2 = 0.5, steps at 1.5 and
                // 2.0, then the final 3.0, all measured from this volume's size.
                double delta2 = (delta - 1) / 4;
                double a = 1 + delta2;
                // Ampliação em etapas: poupa espaço mas é demorada
                CFantomaSGI fanTemp = this.Clone();
                while (a < delta - delta2)
                {
                    Point3D ptr3dSaida = new Point3D(a * this.Colunas, a * this.Linhas, a * this.Fatias);
                    fanSaida = (bMedidaTendencia) ? fanTemp.ReamostragemXYZ(enumMedidaTendencia, ptr3dSaida) : fanTemp.ReamostragemXYZ(enumfdp, ptr3dSaida);
                    // A null from a step, e.g. a distribution that is not implemented, ends the
                    // whole chain with null.
                    if (fanSaida == null)
                        return null;
                    fanTemp = fanSaida.Clone();
                    a += delta2;
                }
                Point3D ptr3dSaida2 = new Point3D(delta * this.Colunas, delta * this.Linhas, delta * this.Fatias);
                fanSaida = (bMedidaTendencia) ? fanTemp.ReamostragemXYZ(enumMedidaTendencia, ptr3dSaida2) : fanTemp.ReamostragemXYZ(enumfdp, ptr3dSaida2);
            }
            return fanSaida;
        }


        /// <summary>
        /// Converts the integer size to a Point3D and uses the nearest-neighbour copy.
        /// </summary>
        public CFantomaSGI ReamostragemXYZ(Szi3D szi3dSaida)
        {
            return ReamostragemXYZ(CPoint3DCollection.ToPoint3D(szi3dSaida));
        }

        /// <summary>
        /// Nearest-neighbour resampling: each output index is divided by out/in and truncated, then
        /// clamped to the last input index. E.g. 100 columns to 250 gives a factor of 2.5, so
        /// output column 7 reads input column 2.
        /// </summary>
        public CFantomaSGI ReamostragemXYZ(System.Windows.Media.Media3D.Point3D ptr3dSaida)
        {
            CFantomaSGI fanSaida = null;
            try
            {
                fanSaida = new CFantomaSGI(ptr3dSaida);
                // A null buffer means the size could not be allocated; the exception is caught
                // below, and the buffer-less volume is returned, not null.
                if (fanSaida.Buf1D == null)
                    throw new Exception("Fantoma de saída muito grande para armazenar em byte!!!");

                int intLin, intCol, intFat, intVoxelEntrada, intVoxelSaida;
                double fatorLin = 1.0f * fanSaida.Linhas / this.Linhas;
                double fatorCol = 1.0f * fanSaida.Colunas / this.Colunas;
                double fatorFat = 1.0f * fanSaida.Fatias / this.Fatias;
                for (int fat = 0; fat < fanSaida.Fatias; fat++)
                {
                    intFat = (int)(fat / fatorFat);
                    if (intFat >= this.Fatias)
                        intFat = this.Fatias - 1;
                    for (int lin = 0; lin < fanSaida.Linhas; lin++)
                    {
                        intLin = (int)(lin / fatorLin);
                        if (intLin >= this.Linhas)
                            intLin = this.Linhas - 1;
                        for (int col = 0; col < fanSaida.Colunas; col++)
                        {
                            intCol = (int)(col / fatorCol);
                            if (intCol >= this.Colunas)
                                intCol = this.Colunas - 1;
                            intVoxelEntrada = this.VoxelAtual(intFat, intLin, intCol);
                            intVoxelSaida = fanSaida.VoxelAtual(fat, lin, col);
                            fanSaida[intVoxelSaida] = this[intVoxelEntrada];
                        }
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
            return fanSaida;
        }
        /// <summary>
        /// Same copy, with the result's Nome set to the given path.
        /// </summary>
        public CFantomaSGI ReamostragemXYZ(System.Windows.Media.Media3D.Point3D ptr3dSaida, string strNomeArquivoSaida)
        {
            CFantomaSGI fanSaida = ReamostragemXYZ(ptr3dSaida);
            fanSaida.Nome = strNomeArquivoSaida;
            return fanSaida;
        }
        #endregion ReamostragensSemInterpolacao

        #region ReamostragensSemInterpolacaoFilstros
        /// <summary>
        /// fclf gives the new column count; rows and slices are scaled by the same factor and
        /// truncated. The statistic is picked by the position of the selected legend in the legend
        /// list, so that list must follow the order of fff3d. With no match ff3d stays null and the
        /// failure surfaces as a MessageBox.
        /// </summary>
        public CFantomaSGI ReamostragemXYZ_FuncoesEstatisticas_FclfCrb(FormaCLF fclf, ColecaoRadioButton crb)
        {
            int intDimensao = fclf.ToInt();
            float fltFator = (float)(intDimensao) / this.Colunas;
            Szi3D szi3dSaida = new Szi3D(intDimensao, (int)(fltFator * this.Linhas), (int)(fltFator * this.Fatias));

            fdToByte_Array3DByte[] fff3d = { 
                CEstatistica.Media,
                CEstatistica.ModaByte,
                CEstatistica.Minimo,
                CEstatistica.Mediana,
                CEstatistica.Maximo };

            fdToByte_Array3DByte ff3d = null;
            for (int i = 0; i < crb.listaStrLegendasRadioButton.Count; i++)
                if (crb.listaStrLegendasRadioButton[i].Equals(crb.strLegendaRadioButton))
                {
                    ff3d = fff3d[i];
                    break;
                }

            return ReamostragemXYZ(szi3dSaida, ff3d);
        }

        /// <summary>
        /// Each output voxel maps to its nearest input voxel as in the plain copy. It then gets the
        /// byte that ff3d computes from the 3×3×3 block CortaMtb3d cuts around that voxel, so an
        /// enlargement also smooths or filters.
        /// </summary>
        public CFantomaSGI ReamostragemXYZ(Szi3D szi3dSaida, fdToByte_Array3DByte ff3d)
        {
            CFantomaSGI fanSaida = new CFantomaSGI(szi3dSaida);
            int intLin, intCol, intFat, intVoxelSaida;
            float fatorLin = 1.0f * fanSaida.Linhas / this.Linhas;
            float fatorCol = 1.0f * fanSaida.Colunas / this.Colunas;
            float fatorFat = 1.0f * fanSaida.Fatias / this.Fatias;
            try
            {
                for (int fat = 0; fat < fanSaida.Fatias; fat++)
                {
                    intFat = (int)(fat / fatorFat);
                    if (intFat >= this.Fatias)
                        intFat = this.Fatias - 1;
                    for (int lin = 0; lin < fanSaida.Linhas; lin++)
                    {
                        intLin = (int)(lin / fatorLin);
                        if (intLin >= this.Linhas)
                            intLin = this.Linhas - 1;
                        for (int col = 0; col < fanSaida.Colunas; col++)
                        {
                            intCol = (int)(col / fatorCol);
                            if (intCol >= this.Colunas)
                                intCol = this.Colunas - 1;
                            intVoxelSaida = fanSaida.VoxelAtual(fat, lin, col);
                            byte[,,] btin3d = this.CortaMtb3d(intFat, intLin, intCol, ConstantesRENVOTRA.ptr3dVizinhanca3x3x3);
                            fanSaida[intVoxelSaida] = ff3d.Invoke(btin3d);
                        }
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
            return fanSaida;
        }

        #endregion ReamostragensSemInterpolacaoFilstros

        #region ReamostragensInterpoladasNivel2

        /// <summary>
        /// For the uniform family, each output voxel is a random byte between the minimum and
        /// maximum of its source's 3×3×3 neighbourhood; the +1 makes the maximum reachable, as
        /// Random.Next excludes its upper bound. Other families show a message and return null.
        /// </summary>
        public CFantomaSGI ReamostragemXYZ(DistributionFamily enumfdp, Point3D ptr3dSaida)
        {
            CFantomaSGI fanSaida = new CFantomaSGI(ptr3dSaida);
            try
            {
                int intLin, intCol, intFat;
                double fatorLin = 1.0f * fanSaida.Linhas / this.Linhas;
                double fatorCol = 1.0f * fanSaida.Colunas / this.Colunas;
                double fatorFat = 1.0f * fanSaida.Fatias / this.Fatias;
                if (enumfdp == DistributionFamily.fdpUniforme)
                {
                    byte[] btin1d;

                    #region auxiliares
                    // Last valid slice, row and column, used to clamp mapped indices at the far
                    // edges.
                    int aux1 = Fatias - 1;
                    int aux2 = Linhas - 1;
                    int aux3 = Colunas - 1;
                    #endregion auxiliares

                    for (int fat = 0; fat < fanSaida.Fatias; fat++)
                    {
                        intFat = (int)(fat / fatorFat);
                        if (intFat >= Fatias)
                            intFat = aux1;
                        for (int lin = 0; lin < fanSaida.Linhas; lin++)
                        {
                            intLin = (int)(lin / fatorLin);
                            if (intLin >= Linhas)
                                intLin = aux2;
                            for (int col = 0; col < fanSaida.Colunas; col++)
                            {
                                intCol = (int)(col / fatorCol);
                                if (intCol >= Colunas)
                                    intCol = aux3;
                                btin1d = CConverteWF.ToArray1DByte(CortaMtb3d(intFat, intLin, intCol, ConstantesRENVOTRA.ptr3dVizinhanca3x3x3));
                                fanSaida[fat, lin, col] = (byte)RandomGenerator.randNativo.Next(CEstatistica.Minimo(btin1d), CEstatistica.Maximo(btin1d) + 1);
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Função ainda não implementada!");
                    return null;
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
            return fanSaida;
        }

        /// <summary>
        /// The byte function is taken from sortListParametrosByteDePosicao at the index where
        /// sortListParametrosReaisDePosicao holds the requested measure, so both lists must share
        /// their order. If the measure is absent, ffOut stays null and the loop fails into the
        /// MessageBox.
        /// </summary>
        public CFantomaSGI ReamostragemXYZ(EnumMedidasTendencia enumMedidaTendenciaEntrada, Point3D ptr3dSaida)
        {
            CFantomaSGI fanSaida = new CFantomaSGI(ptr3dSaida);
            try
            {
                int intLin, intCol, intFat;
                double fatorLin = 1.0f * fanSaida.Linhas / Linhas;
                double fatorCol = 1.0f * fanSaida.Colunas / Colunas;
                double fatorFat = 1.0f * fanSaida.Fatias / Fatias;
                CEstatistica ec = new CEstatistica();
                fdToByte_Array1DByte ffOut = null;
                for (int i = 0; i < ec.sortListParametrosReaisDePosicao.Count; i++)
                    if (ec.sortListParametrosReaisDePosicao.Keys[i] == enumMedidaTendenciaEntrada)
                    {
                        ffOut = ec.sortListParametrosByteDePosicao.Values[i];
                        break;
                    }

                #region auxiliar
                int aux1 = Fatias - 1;
                int aux2 = Linhas - 1;
                int aux3 = Colunas - 1;
                byte[] btin1d;
                #endregion auxiliar

                for (int fat = 0; fat < fanSaida.Fatias; fat++)
                {
                    intFat = (int)(fat / fatorFat);
                    if (intFat >= Fatias)
                        intFat = aux1;
                    for (int lin = 0; lin < fanSaida.Linhas; lin++)
                    {
                        intLin = (int)(lin / fatorLin);
                        if (intLin >= Linhas)
                            intLin = aux2;
                        for (int col = 0; col < fanSaida.Colunas; col++)
                        {
                            intCol = (int)(col / fatorCol);
                            if (intCol >= Colunas)
                                intCol = aux3;
                            btin1d = CConverteWF.ToArray1DByte(CortaMtb3d(intFat, intLin, intCol, ConstantesRENVOTRA.ptr3dVizinhanca3x3x3));
                            fanSaida[fat, lin, col] = ffOut(btin1d);
                        }
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
            return fanSaida;
        }


        /// <summary>
        /// Writes a nearest-neighbour resampling straight to JPG files, one per output slice,
        /// without building an output volume; a single bitmap is reused for each slice, and the
        /// form's title reports progress.
        /// </summary>
        public void ReamostragemXYZ(CForm forma, Point3D ptr3dSaida, string strNomeArquivoBaseSaida)
        {
            int linE, colE, fatE, voxSaida;
            Byte bPixel;
            int intColSaida = (int)ptr3dSaida.X;
            int intLinSaida = (int)ptr3dSaida.Y;
            int intFatSaida = (int)ptr3dSaida.Z;
            double fatorLin = 1.0f * intLinSaida / Linhas;
            double fatorCol = 1.0f * intColSaida / Colunas;
            double fatorFat = 1.0f * intFatSaida / Fatias;
            string strJPG = "." + (CForm.dicionarioFormatoImagem[EnumImageFormat.jpg]);
            CBitmap cbmpSaida = new CBitmap(intColSaida, intLinSaida);
            string strNomeArquivo;
            // Numbers are zero-padded to the digit count of the slice total, e.g. 120 slices give
            // "D3" and names ending in 001 to 120.
            string strFormatacaoNomeArquivo = string.Format("D{0}", intFatSaida.ToString().Length);
            for (int fatS = 0; fatS < intFatSaida; fatS++)
            {
                fatE = (int)(fatS / fatorFat);
                if (fatE >= Fatias)
                    fatE = Fatias - 1;
                for (int linS = 0; linS < intLinSaida; linS++)
                {
                    linE = (int)(linS / fatorLin);
                    if (linE >= Linhas)
                        linE = Linhas - 1;
                    for (int colS = 0; colS < intColSaida; colS++)
                    {
                        colE = (int)(colS / fatorCol);
                        if (colE >= Colunas)
                            colE = Colunas - 1;
                        voxSaida = VoxelAtual(fatE, linE, colE);
                        bPixel = this[voxSaida];
                        cbmpSaida[colS, linS] = Color.FromArgb(bPixel, bPixel, bPixel);
                    }
                }
                strNomeArquivo = strNomeArquivoBaseSaida + (fatS + 1).ToString(strFormatacaoNomeArquivo) + strJPG;
                cbmpSaida.Save(strNomeArquivo);
                forma.Text = string.Format("Salvas {0} de {1} imagens JPG...", fatS + 1, intFatSaida);
            }
        }
        #endregion ReamostragensInterpoladasNivel2

    }
}
