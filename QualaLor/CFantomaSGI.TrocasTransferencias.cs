/*
 * Remaps voxel intensities of a 3D label volume to 0–255 and relabels ids in it: it swaps
 * background reachable from outside, transfers or merges ids between two volumes, and applies
 * neighbour-count rules. The indexer is always read as [slice, row, column]. Helpers take either
 * (column, row, slice) or, for the ContaVizinhos family, (row, column, slice). Most methods work
 * on a Clone and return it. The region-limited background swaps and the flood fill change this
 * volume in place, and Une2SGIs writes into its first argument. The _Fclf and _Plh wrappers only
 * unpack parameters from a FormaCLF or Planilha and call the core method.
 */
using ArquivosDeDados;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    public partial class CFantomaSGI : CFantomaBASE
    {
        public CFantomaSGI TransformacaoCTMultiplicacaoInterpolacao(double coef, DoubleFromTwoDoubles fd)
        {
            // The result starts as a fresh volume of the same Size, and only nonzero source voxels
            // are written into it.
            CFantomaSGI fan = new CFantomaSGI(this.Size);
            try
            {
                // min and max span every voxel, including zero voxels that are never written. A
                // voxel of 0 gives 0 here, so when any zero voxel exists the range starts at or
                // below 0.
                double min = double.MaxValue;
                double max = double.MinValue;
                double[] vetor1D = new double[this.NVoxels];
                for (int i = 0; i < this.NVoxels; i++)
                {
                    // Each value is the voxel times fd(coef, voxel). For example, with fd
                    // returning 2, voxels 0, 10 and 20 become 0, 20 and 40, so min is 0 and max is
                    // 40.
                    vetor1D[i] = this[i] * fd(coef, this[i]);
                    min = Math.Min(min, vetor1D[i]);
                    max = Math.Max(max, vetor1D[i]);
                }
                // The two points pair the lowest computed value with 0 and the highest with 255,
                // and InterpolacaoLinear places each value between them.
                Point ptr2dMinMin = new Point(min, 0);
                Point ptr2dMaxMax = new Point(max, 255);
                for (int i = 0; i < this.NVoxels; i++) if (this[i] != 0) fan[i] = (byte)CMatematica.InterpolacaoLinear(vetor1D[i], ptr2dMinMin, ptr2dMaxMax);
            }
            catch(Exception ex)
            {
                // On any exception the message is shown and the volume is returned as filled so
                // far, so callers get a result rather than an exception.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            return fan;
        }

        /// <summary>
        /// Works like the multiplying version, but the value is fd(coef1, coef2, voxel) alone,
        /// without multiplying by the voxel. A zero voxel therefore adds fd(coef1, coef2, 0) to the
        /// min/max range even though it is not written.
        /// </summary>
        public CFantomaSGI TransformacaoCTInterpolacao(double coef1, double coef2, DoubleFromThreeDoubles fd)
        {
            CFantomaSGI fan = new CFantomaSGI(this.Size);
            try
            {
                double min = double.MaxValue;
                double max = double.MinValue;
                double[] vetor1D = new double[this.NVoxels];
                for (int i = 0; i < this.NVoxels; i++)
                {
                    vetor1D[i] = fd(coef1, coef2, this[i]);
                    min = Math.Min(min, vetor1D[i]);
                    max = Math.Max(max, vetor1D[i]);
                }
                Point ptr2dMinMin = new Point(min, 0);
                Point ptr2dMaxMax = new Point(max, 255);
                for (int i = 0; i < this.NVoxels; i++) if (this[i] != 0) fan[i] = (byte)CMatematica.InterpolacaoLinear(vetor1D[i], ptr2dMinMin, ptr2dMaxMax);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            return fan;
        }
        /// <summary>
        /// The point's X, Y and Z are passed in that order as coef1, coef2 and coef3, and
        /// CMatematica.FuncaoSegundoGrau is the function handed on.
        /// </summary>
        public CFantomaSGI TransformacaoCTInterpolacao(Point3D ptr3d123, DoubleFromFourDoubles fd) { return this.TransformacaoCTInterpolacao(ptr3d123.X, ptr3d123.Y, ptr3d123.Z, new DoubleFromFourDoubles(CMatematica.FuncaoSegundoGrau)); }

        /// <summary>
        /// Same two-pass remap with a four-argument function of three coefficients and the voxel
        /// value; the value range is taken over all voxels.
        /// </summary>
        public CFantomaSGI TransformacaoCTInterpolacao(double coef1, double coef2, double coef3, DoubleFromFourDoubles fd)
        {
            CFantomaSGI fan = new CFantomaSGI(this.Size);
            try
            {
                double min = double.MaxValue;
                double max = double.MinValue;
                double[] vetor1D = new double[this.NVoxels];
                for (int i = 0; i < this.NVoxels; i++)
                {
                    vetor1D[i] = fd(coef1, coef2, coef3, this[i]);
                    min = Math.Min(min, vetor1D[i]);
                    max = Math.Max(max, vetor1D[i]);
                }
                Point ptr2dMinMin = new Point(min, 0);
                Point ptr2dMaxMax = new Point(max, 255);
                for (int i = 0; i < this.NVoxels; i++) if (this[i] != 0) fan[i] = (byte)CMatematica.InterpolacaoLinear(vetor1D[i], ptr2dMinMin, ptr2dMaxMax);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            return fan;
        }

        /// <summary>
        /// The form is turned into a Point3D whose components become the three coefficients of the
        /// second-degree function.
        /// </summary>
        public CFantomaSGI TransParabolica_Fclf(FormaCLF fclf) { return this.TransformacaoCTInterpolacao(fclf.ToPoint3D(), new DoubleFromFourDoubles(CMatematica.FuncaoSegundoGrau)); }

        /// <summary>
        /// Repeats the two-limit piecewise remap, each pass working on the previous pass's output.
        /// The loop goes on while the histogram of the result has more than NMaxIDsFundo + 1
        /// entries and more than 2 entries. At that point the limits are narrowed to just inside
        /// the histogram entries at positions 1 and Length − 2.
        /// </summary>
        public CFantomaSGI Trans3FLinear_FclfPlh(FormaCLF fclf, Planilha plh)
        {
            int NMaxIDsFundo = fclf.ToInt();
            CPointCollection colecaoPtr2dLimites_Xr_Ys = CPointCollection.ToCPointCollection(plh.listaSaida);
            System.Drawing.Point[] vtHistograma;
            byte mD, MD;
            CFantomaSGI fantomaBruto = this.Clone();
            CFantomaSGI fantomaRetorno;
            while (true)
            {
                // The first pass uses the spreadsheet's limits; later passes use the narrowed pair
                // built below.
                fantomaRetorno = fantomaBruto.Trans3FLinear(colecaoPtr2dLimites_Xr_Ys);
                vtHistograma = fantomaRetorno.ContaVoxels(false);
                if (vtHistograma.Length > NMaxIDsFundo + 1 && vtHistograma.Length > 2)
                {
                    // Example: histogram X values 0, 3, 50, 200 and 255 with NMaxIDsFundo = 2. The
                    // length 5 exceeds 3, so mD = 4 and MD = 199, and the next pass maps 4 to 0
                    // and 199 to 255.
                    mD = (byte)(vtHistograma[1].X + 1);
                    MD = (byte)(vtHistograma[vtHistograma.Length - 2].X - 1);
                    // When the narrowed limits cross or meet, narrowing cannot go further and the
                    // loop ends with the current result.
                    if (MD > mD)
                    {
                        fantomaBruto = fantomaRetorno.Clone();
                        colecaoPtr2dLimites_Xr_Ys.Clear(); colecaoPtr2dLimites_Xr_Ys.Add(new Point(mD, 0)); colecaoPtr2dLimites_Xr_Ys.Add(new Point(MD, 255));
                        continue;
                    }
                }
                // Reached when the histogram is already short enough or the limits collapsed;
                // fantomaRetorno then holds the last pass.
                break;
            }
            return fantomaRetorno;
        }

        /// <summary>
        /// Only the first two points of the collection are read, so it must hold at least two. Each
        /// voxel is converted to float and mapped to a byte by CConverteWPF.ToByte_3FuncoesLineares
        /// using those two points.
        /// </summary>
        public CFantomaSGI Trans3FLinear(CPointCollection colecaoPtr2dLimites_Xr_Ys)
        {
            Point ptr2dl1 = colecaoPtr2dLimites_Xr_Ys[0];
            Point ptr2dl2 = colecaoPtr2dLimites_Xr_Ys[1];
            float xb;
            CFantomaSGI fanRetorno = new CFantomaSGI(Size);
            for (int i = 0; i < fanRetorno.NVoxels; i++)
            {
                xb = Convert.ToSingle(this[i]);
                fanRetorno[i] = CConverteWPF.ToByte_3FuncoesLineares(ptr2dl1, ptr2dl2, xb);
            }
            return fanRetorno;
        }

        /// <summary>
        /// A single pass with the spreadsheet's limits, without the narrowing loop of
        /// Trans3FLinear_FclfPlh.
        /// </summary>
        public CFantomaSGI Trans3FLinear_Plh(Planilha plh) { return this.Trans3FLinear(CPointCollection.ToCPointCollection(plh.listaSaida)); }

        /// <summary>
        /// A recursive 26-neighbour flood fill. The voxel order is always [slice, row, column],
        /// while the seed is given as column, row, slice. A seed outside the box is dropped before
        /// the voxel is indexed. Each accepted voxel equal to idFundoVelho is relabelled, and then
        /// all 26 neighbours are tried as seeds.
        /// </summary>
        public void TrocaRegiao3D_FloodFill(byte idFundoVelho, byte idFundoNovo, byte idContorno, List<byte> listByte_IDsVizinhosExternos, int jcolunaSemente, int ilinhaSemente, int kfatiaSemente, int Cmin, int Lmin, int Fmin, int CmaxExclusivo, int LmaxExclusivo, int FmaxExclusivo)
        {
            // The Point3D is built as (column, row, slice), matching the X, Y, Z order the VOI
            // check receives.
            bool ePt3DInterno_Voi = this.EPoint3DInternoOuFronteira27_Voi(new Point3D(jcolunaSemente, ilinhaSemente, kfatiaSemente), Cmin, Lmin, Fmin, CmaxExclusivo, LmaxExclusivo, FmaxExclusivo);
            if (!ePt3DInterno_Voi) return;
            if (this[kfatiaSemente, ilinhaSemente, jcolunaSemente] == idFundoVelho)
            {
                bool podeTroca = this.PodeAdicionarFundoExterno(idFundoVelho, idContorno, listByte_IDsVizinhosExternos, jcolunaSemente, ilinhaSemente, kfatiaSemente, Cmin, Lmin, Fmin, CmaxExclusivo, LmaxExclusivo, FmaxExclusivo);
                // A voxel that cannot change ends the fill there; one changed here no longer holds
                // idFundoVelho, so it is not expanded again.
                if (!podeTroca) return;
                this[kfatiaSemente, ilinhaSemente, jcolunaSemente] = idFundoNovo;
                // offSet 1 walks the 3×3×3 block around the seed; the centre is skipped by the
                // condition in the inner loop.
                int offSet = 1;
                for (int k = kfatiaSemente - offSet; k <= kfatiaSemente + offSet; k++)
                {
                    for (int il = ilinhaSemente - offSet; il <= ilinhaSemente + offSet; il++)
                    {
                        for (int j = jcolunaSemente - offSet; j <= jcolunaSemente + offSet; j++) if (k != kfatiaSemente || il != ilinhaSemente || j != jcolunaSemente) TrocaRegiao3D_FloodFill(idFundoVelho, idFundoNovo, idContorno, listByte_IDsVizinhosExternos, j, il, k, Cmin, Lmin, Fmin, CmaxExclusivo, LmaxExclusivo, FmaxExclusivo);
                    }
                }
            }
        }

        /// <summary>
        /// The form point gives the old background id in X and the new one in Y.
        /// </summary>
        public CFantomaSGI TrocaFundoExterno_Fantoma_RENVOTRA_Fclf(FormaCLF fclf)
        {
            Point ptr2d = fclf.ToPointWPF();
            byte IdFundoVelho = (byte)ptr2d.X;
            byte IdFundoNovo = (byte)ptr2d.Y;
            return this.TrocaFundoExterno_Fantoma_RENVOTRA(IdFundoVelho, IdFundoNovo);
        }

        /// <summary>
        /// Works on a clone. Seeds are added from the faces of the whole volume, and then one
        /// raster pass relabels each voxel that held the old id in the original. The old-id test
        /// uses this, but PodeAdicionarFundoExterno_Fantoma reads the clone. Voxels already
        /// relabelled earlier in the scan therefore count as new-id neighbours for later ones. A
        /// voxel already changed by seeding makes that check return true, so it is simply written
        /// again.
        /// </summary>
        public CFantomaSGI TrocaFundoExterno_Fantoma_RENVOTRA(byte IdFundoVelho, byte IdFundoNovo)
        {
            CFantomaSGI fan = this.Clone();
            fan.AdicionaSementesAPartirDasFaces(IdFundoVelho, IdFundoNovo, new VolumeOfInterest(new Point3D(0, 0, 0), this.Size));
            for (int i = 0; i < fan.Fatias; i++)
            {
                for (int j = 0; j < fan.Linhas; j++)
                {
                    for (int k = 0; k < fan.Colunas; k++) if (this[i, j, k] == IdFundoVelho) if (fan.PodeAdicionarFundoExterno_Fantoma(IdFundoVelho, IdFundoNovo, k, j, i)) fan[i, j, k] = IdFundoNovo;
                }
            }
            return fan;
        }

        /// <summary>
        /// In-place version limited to slices FMinInclusive..FMaxInclusive. For example, 3 to 5
        /// gives a seeding box of full columns and rows with depth 5 − 3 + 1 = 3. Because the scan
        /// writes into this, each change is visible to the voxels scanned after it.
        /// </summary>
        public void TrocaFundoExterno_RegiaoDoFantoma_RENVOTRA(byte IdFundoVelho, byte IdFundoNovo, int FMinInclusive, int FMaxInclusive)
        {
            this.AdicionaSementesAPartirDasFaces(IdFundoVelho, IdFundoNovo, new VolumeOfInterest(new Point3D(0, 0, FMinInclusive), new System.Windows.Media.Media3D.Size3D(this.Colunas, this.Linhas, FMaxInclusive - FMinInclusive + 1)));
            bool podeTroca;
            for (int i = FMinInclusive; i <= FMaxInclusive; i++)
            {
                for (int j = 0; j < this.Linhas; j++)
                {
                    for (int k = 0; k < this.Colunas; k++) if (this[i, j, k] == IdFundoVelho)
                    {
                        podeTroca = this.PodeAdicionarFundoExterno_Fantoma(IdFundoVelho, IdFundoNovo, k, j, i);
                        if (podeTroca) this[i, j, k] = IdFundoNovo;
                    }
                }
            }
        }

        /// <summary>
        /// Repeats full scans of the box until a scan changes nothing. Each change turns an old-id
        /// voxel into the new id and is never undone, so the number of passes is bounded by the
        /// number of voxels in the box.
        /// </summary>
        public void TrocaFundoExterno_Fantoma_RENVOTRA(byte IdFundoVelho, byte IdFundoNovo, VolumeOfInterest voiOrgao)
        {
            this.AdicionaSementesAPartirDasFaces(IdFundoVelho, IdFundoNovo, voiOrgao);
            bool Foi = true;
            while (Foi)
            {
                if (Foi) Foi = false;
                int contaVizinhosNovos, contaVizinhosAntigos;
                for (int i = voiOrgao.Fmin; i < voiOrgao.FmaxExclusivo; i++)
                {
                    for (int j = voiOrgao.Lmin; j < voiOrgao.LmaxExclusivo; j++)
                    {
                        for (int k = voiOrgao.Cmin; k < voiOrgao.CmaxExclusivo; k++) if (this[i, j, k] == IdFundoVelho)
                            {
                                // The ContaVizinhos27 arguments are (id, row, column, slice), here
                                // (j, k, i).
                                contaVizinhosNovos = this.ContaVizinhos27(IdFundoNovo, j, k, i);
                                contaVizinhosAntigos = this.ContaVizinhos27(voiOrgao.VoiId, j, k, i);
                                // A voxel changes only if it touches the new id and has more
                                // new-id neighbours than neighbours holding the organ's VoiId. For
                                // example, 3 against 2 changes it, while 2 against 2 does not.
                                if (contaVizinhosNovos > 0 && contaVizinhosNovos > contaVizinhosAntigos) { this[i, j, k] = IdFundoNovo; if (!Foi) Foi = true; }
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Text box 0 gives the old background id, the new id and a temporary id; text box 1 gives
        /// the inclusive slice range.
        /// </summary>
        public CFantomaSGI TrocaIdInternoIgualAIdFundo_Fclf(FormaCLF fclf)
        {
            byte[] vtByte = fclf.ToArray1DByte_TextBox(0);
            byte idFundoVelho = vtByte[0];
            byte idFundoNovo = vtByte[1];
            byte idInternoParaTrocarPorID = vtByte[2];
            int[] vtInt = fclf.ToArray1DInt_TextBox(1);
            int fMinInclusive = vtInt[0];
            int fMaxInclusive = vtInt[1];
            CFantomaSGI fantomaRetornoFinal = this.Clone();
            // The first entry of the ordered id list for the slice range is taken as the volume's
            // background. The given old id must equal it, or an exception is thrown.
            List<byte> listIdOrdenados1 = fantomaRetornoFinal.ObtemListIdsOrdenados(true, fMinInclusive, fMaxInclusive);
            byte idFundoEncontrado = listIdOrdenados1[0];
            if (idFundoVelho != idFundoEncontrado) throw new Exception("O id interno a ser trocado deve ser o mesmo do fundo do fantoma!");
            // Background reachable from the outside is first moved to the temporary id. The old id
            // then survives only on voxels not reached from outside.
            fantomaRetornoFinal.TrocaFundoExterno_RegiaoDoFantoma_RENVOTRA(idFundoEncontrado, idInternoParaTrocarPorID, fMinInclusive, fMaxInclusive);
            // These two swaps give the unreached old-id voxels the new id and then turn the
            // temporary id back into the old background id. Voxels that already held the temporary
            // id in the range also end up as the old id.
            fantomaRetornoFinal.TrocaID(idFundoVelho, idFundoNovo, fMinInclusive, fMaxInclusive);
            fantomaRetornoFinal.TrocaID(idInternoParaTrocarPorID, idFundoVelho, fMinInclusive, fMaxInclusive);
            return fantomaRetornoFinal;
        }

        /// <summary>
        /// Returns true when the voxel holds idFundo and one of its six face neighbours holds
        /// idNovo. Otherwise it falls back to the axis-ray test. A neighbour outside the volume
        /// keeps the value idFundo, so the border never counts as idNovo.
        /// </summary>
        public bool PodeAdicionarFundoExterno_Fantoma(byte idFundo, byte idNovo, int jfundo, int ifundo, int kfundo)
        {
            bool Foi = false;
            if (this[kfundo, ifundo, jfundo] == idFundo)
            {
                byte b1 = idFundo;
                byte b2 = idFundo;
                byte b3 = idFundo;
                byte b4 = idFundo;
                byte b5 = idFundo;
                byte b6 = idFundo;
                if (kfundo > 0) b1 = this[kfundo - 1, ifundo, jfundo];
                if (kfundo < this.Fatias - 1) b2 = this[kfundo + 1, ifundo, jfundo];
                if (jfundo > 0) b3 = this[kfundo, ifundo, jfundo - 1];
                if (jfundo < this.Colunas - 1) b4 = this[kfundo, ifundo, jfundo + 1];
                if (ifundo > 0) b5 = this[kfundo, ifundo - 1, jfundo];
                if (ifundo < this.Linhas - 1) b6 = this[kfundo, ifundo + 1, jfundo];
                if (b1 == idNovo || b2 == idNovo || b3 == idNovo || b4 == idNovo || b5 == idNovo || b6 == idNovo) { if (!Foi) Foi = true; }
            }
            // For a voxel not holding idFundo, EFundoExterno_Fantoma returns true, so the method
            // returns true as well.
            if (!Foi) Foi = this.EFundoExterno_Fantoma(idFundo, jfundo, ifundo, kfundo);
            return Foi;
        }

        /// <summary>
        /// Casts rays from the voxel along +column, −column, +row, −row, +slice and −slice, in that
        /// order. Each ray stops at the first voxel that is not idFundo. A ray that leaves the
        /// volume through background only ends the test, and the later rays are skipped. The result
        /// is false only when all six rays hit something, meaning the voxel is enclosed on every
        /// axis.
        /// </summary>
        public bool EFundoExterno_Fantoma(byte idFundo, int jfundo, int ifundo, int kfundo)
        {
            int c;
            int count = 0;
            if (this[kfundo, ifundo, jfundo] == idFundo)
            {
                for (c = jfundo + 1; c < this.Colunas; c++)
                {
                    if (this[kfundo, ifundo, c] != idFundo)
                    {
                        count++;
                        break;
                    }
                }
                // count equals the number of consecutive rays that hit; reaching 6 requires every
                // ray to hit. For example, hits on both column and both row rays with nothing in
                // +slice stop at 4 and return true.
                if (count == 1)
                {
                    for (c = jfundo - 1; c >= 0; c--)
                    {
                        if (this[kfundo, ifundo, c] != idFundo)
                        {
                            count++;
                            break;
                        }
                    }
                    if (count == 2)
                    {
                        for (c = ifundo + 1; c < this.Linhas; c++)
                        {
                            if (this[kfundo, c, jfundo] != idFundo)
                            {
                                count++;
                                break;
                            }
                        }
                        if (count == 3)
                        {
                            for (c = ifundo - 1; c >= 0; c--)
                            {
                                if (this[kfundo, c, jfundo] != idFundo)
                                {
                                    count++;
                                    break;
                                }
                            }
                            if (count == 4)
                            {
                                for (c = kfundo + 1; c < this.Fatias; c++)
                                {
                                    if (this[c, ifundo, jfundo] != idFundo)
                                    {
                                        count++;
                                        break;
                                    }
                                }
                                if (count == 5)
                                {
                                    for (c = kfundo - 1; c >= 0; c--)
                                    {
                                        if (this[c, ifundo, jfundo] != idFundo)
                                        {
                                            count++;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // A voxel not equal to idFundo never enters the tests, keeps count 0 and returns true.
            return (count == 6) ? false : true;
        }

        /// <summary>
        /// In-place single raster pass over the organ box after seeding from its faces. A voxel is
        /// relabelled when it still holds the old id and PodeAdicionarFundoExterno accepts it, with
        /// the contour id and the list of accepted neighbour ids.
        /// </summary>
        public void TrocaFundoExterno_Contorno3DFechado_RENVOTRA(byte idFundoVelho, byte idFundoNovo, byte idContorno, List<byte> listByte_IDsVizinhosExternos, VolumeOfInterest voiOrgao)
        {
            this.AdicionaSementesAPartirDasFaces(idFundoVelho, idFundoNovo, voiOrgao);
            for (int i = voiOrgao.Fmin; i < voiOrgao.FmaxExclusivo; i++)
            {
                for (int j = voiOrgao.Lmin; j < voiOrgao.LmaxExclusivo; j++)
                {
                    for (int k = voiOrgao.Cmin; k < voiOrgao.CmaxExclusivo; k++) if (this[i, j, k] == idFundoVelho) if (this.PodeAdicionarFundoExterno(idFundoVelho, idContorno, listByte_IDsVizinhosExternos, k, j, i, voiOrgao)) this[i, j, k] = idFundoNovo;
                }
            }
        }

        /// <summary>
        /// Accepts the voxel when it holds idFundo and any of its six face neighbours equals any id
        /// in the list; the search stops at the first match. Face neighbours are bounded by the
        /// whole volume, not by the box, while the fallback ray test uses the box. An empty list
        /// leaves only the ray test.
        /// </summary>
        public bool PodeAdicionarFundoExterno(byte idFundo, byte idContorno, List<byte> listByte_IDsNovos, int jfundo, int ifundo, int kfundo, int Cmin, int Lmin, int Fmin, int CmaxExclusivo, int LmaxExclusivo, int FmaxExclusivo)
        {
            bool Foi = false;
            if (this[kfundo, ifundo, jfundo] == idFundo)
            {
                byte b1 = idFundo;
                byte b2 = idFundo;
                byte b3 = idFundo;
                byte b4 = idFundo;
                byte b5 = idFundo;
                byte b6 = idFundo;
                if (kfundo > 0) b1 = this[kfundo - 1, ifundo, jfundo];
                if (kfundo < this.Fatias - 1) b2 = this[kfundo + 1, ifundo, jfundo];
                if (jfundo > 0) b3 = this[kfundo, ifundo, jfundo - 1];
                if (jfundo < this.Colunas - 1) b4 = this[kfundo, ifundo, jfundo + 1];
                if (ifundo > 0) b5 = this[kfundo, ifundo - 1, jfundo];
                if (ifundo < this.Linhas - 1) b6 = this[kfundo, ifundo + 1, jfundo];
                byte idNovo;
                for (int i = 0; i < listByte_IDsNovos.Count; i++)
                {
                    idNovo = listByte_IDsNovos[i];
                    if (b1 == idNovo || b2 == idNovo || b3 == idNovo || b4 == idNovo || b5 == idNovo || b6 == idNovo) { if (!Foi) { Foi = true; break; } }
                }
            }
            if (!Foi) Foi = this.EFundoExterno(idFundo, idContorno, jfundo, ifundo, kfundo, Cmin, Lmin, Fmin, CmaxExclusivo, LmaxExclusivo, FmaxExclusivo);
            return Foi;
        }

        /// <summary>
        /// Unpacks the box into the six bounds taken by the full overload.
        /// </summary>
        public bool PodeAdicionarFundoExterno(byte idFundo, byte idContorno, List<byte> listByte_IDsNovos, int jfundo, int ifundo, int kfundo, VolumeOfInterest volumeOrgao)
        {
            return this.PodeAdicionarFundoExterno(idFundo, idContorno, listByte_IDsNovos, jfundo, ifundo, kfundo, volumeOrgao.Cmin, volumeOrgao.Lmin, volumeOrgao.Fmin, volumeOrgao.CmaxExclusivo, volumeOrgao.LmaxExclusivo, volumeOrgao.FmaxExclusivo);
        }

        /// <summary>
        /// Compares columns, rows and slices.
        /// </summary>
        public bool TemMesmasDimensoes(CFantomaSGI fansgiEntrada2) { return this.Colunas == fansgiEntrada2.Colunas && this.Linhas == fansgiEntrada2.Linhas && this.Fatias == fansgiEntrada2.Fatias; }

        /// <summary>
        /// Casts six axis rays inside the box and counts those that meet idContorno anywhere along
        /// their length, passing over any other ids. Unlike EFundoExterno_Fantoma, all six rays are
        /// always tested. The result is false when at least four rays meet the contour. For
        /// example, hits on both column and both row rays give 4 and return false, while 3 hits
        /// return true. A voxel not holding idFundo returns true.
        /// </summary>
        public bool EFundoExterno(byte idFundo, byte idContorno, int jfundo, int ifundo, int kfundo, int Cmin, int Lmin, int Fmin, int CmaxExclusivo, int LmaxExclusivo, int FmaxExclusivo)
        {
            int c;
            int count = 0;
            if (this[kfundo, ifundo, jfundo] == idFundo)
            {
                for (c = jfundo + 1; c < CmaxExclusivo; c++)
                {
                    if (this[kfundo, ifundo, c] == idContorno)
                    {
                        count++;
                        break;
                    }
                }
                for (c = jfundo - 1; c >= Cmin; c--)
                {
                    if (this[kfundo, ifundo, c] == idContorno)
                    {
                        count++;
                        break;
                    }
                }
                for (c = ifundo + 1; c < LmaxExclusivo; c++)
                {
                    if (this[kfundo, c, jfundo] == idContorno)
                    {
                        count++;
                        break;
                    }
                }
                for (c = ifundo - 1; c >= Lmin; c--)
                {
                    if (this[kfundo, c, jfundo] == idContorno)
                    {
                        count++;
                        break;
                    }
                }
                for (c = kfundo + 1; c < FmaxExclusivo; c++)
                {
                    if (this[c, ifundo, jfundo] == idContorno)
                    {
                        count++;
                        break;
                    }
                }
                for (c = kfundo - 1; c >= Fmin; c--)
                {
                    if (this[c, ifundo, jfundo] == idContorno)
                    {
                        count++;
                        break;
                    }
                }
            }
            return count > 3 ? false : true;
        }
        
        /// <summary>
        /// The id comes from the form; text box 1 is split on blank spaces into the receptor ids
        /// that may be overwritten.
        /// </summary>
        static public CFantomaSGI TransfereId_FclfRStr(FormaCLF fclf, CFantomaSGI fanReceptor, CFantomaSGI fanDoador)
        {
            byte id = fclf.ToByte();
            byte[] vtbstr = fclf.ToArray1DByte_TextBox(1, CStringMistas.cEspacoBranco);
            return fanReceptor.TransfereId(id, vtbstr, fanDoador);
        }

        /// <summary>
        /// Finds the donor's inclusive bounding box for the id. Every donor voxel with that id is
        /// then copied to the same coordinates in a clone of the receptor. The box is indexed in
        /// both volumes, so it must lie inside the receptor as well.
        /// </summary>
        static public CFantomaSGI TransfereId(byte idNovoTransferido, CFantomaSGI fanReceptor, CFantomaSGI fanDoador)
        {
            int Cmin, Lmin, Fmin;
            int CmaxInclusive, LmaxInclusive, FmaxInclusive;
            fanDoador.ObtemLimitesInclusiveSuperior(idNovoTransferido, out Cmin, out Lmin, out Fmin, out CmaxInclusive, out LmaxInclusive, out FmaxInclusive);
            CFantomaSGI fanVelho_RetornoFinal = fanReceptor.Clone();
            for (int k = Fmin; k <= FmaxInclusive; k++)
            {
                for (int i = Lmin; i <= LmaxInclusive; i++)
                {
                    for (int j = Cmin; j <= CmaxInclusive; j++) if (fanDoador[k, i, j] == idNovoTransferido) fanVelho_RetornoFinal[k, i, j] = idNovoTransferido;
                }
            }
            return fanVelho_RetornoFinal;
        }

        static public CFantomaSGI TransfereId_Fclf(FormaCLF fclf, CFantomaSGI fanReceptor, CFantomaSGI fanDoador)
        {
            byte id = fclf.ToByte();
            return CFantomaSGI.TransfereId(id, fanReceptor, fanDoador);
        }

        /// <summary>
        /// Places the donor's id into a clone of this volume. Positions are shifted from the donor
        /// box origin to the receptor box origin from ObtemVolumeReceptor, keeping a 1:1 offset
        /// inside the box. Only targets that currently hold one of the listed ids are overwritten.
        /// The id test reads this, so the writes to the clone never affect it.
        /// </summary>
        public CFantomaSGI TransfereId(byte idNovoTransferido, byte[] vtbIdsVelhosDoReceptor, CFantomaSGI fanDoador)
        {
            CFantomaSGI fanVelho = this.Clone();
            int Cmin, Lmin, Fmin, CmaxInclusive, LmaxInclusive, FmaxInclusive;
            fanDoador.ObtemLimitesInclusiveSuperior(idNovoTransferido, out Cmin, out Lmin, out Fmin, out CmaxInclusive, out LmaxInclusive, out FmaxInclusive);
            VolumeOfInterest volumeVelho = fanDoador.ObtemVolumeReceptor(Cmin, Lmin, Fmin, CmaxInclusive, LmaxInclusive, FmaxInclusive, fanVelho);
            int c, l, f;
            for (int k = Fmin; k <= FmaxInclusive; k++)
            {
                for (int i = Lmin; i <= LmaxInclusive; i++)
                {
                    for (int j = Cmin; j <= CmaxInclusive; j++) if (fanDoador[k, i, j] == idNovoTransferido)
                        {
                            f = k - Fmin + volumeVelho.Fmin;
                            l = i - Lmin + volumeVelho.Lmin;
                            c = j - Cmin + volumeVelho.Cmin;
                            // Targets at or beyond the receptor's column, row or slice count are
                            // skipped.
                            if (f < Fatias && l < Linhas && c < Colunas)
                            {
                                for (int r = 0; r < vtbIdsVelhosDoReceptor.Length; r++) if (vtbIdsVelhosDoReceptor[r] == this[f, l, c]) { fanVelho[f, l, c] = idNovoTransferido; break; }
                            }
                        }
                }
            }
            return fanVelho;
        }

        /// <summary>
        /// Linear search of the points for the first one whose other coordinate equals the value.
        /// With bX true it matches Y and returns X; otherwise it matches X and returns Y. With no
        /// match it returns 0, which cannot be told apart from a real 0.
        /// </summary>
        static public int ObtemCoordenada(System.Drawing.Point[] vtpti2d, int valorOutraCoordenada, bool bX)
        {
            int valor = 0;
            if (bX)
            {
                for (int i = 0; i < vtpti2d.Length; i++) if (valorOutraCoordenada == vtpti2d[i].Y) { valor = vtpti2d[i].X; break; }
            }
            else
            {
                for (int i = 0; i < vtpti2d.Length; i++) if (valorOutraCoordenada == vtpti2d[i].X) { valor = vtpti2d[i].Y; break; }
            }
            return valor;
        }

        /// <summary>
        /// The sorted list is converted to points by CConverteWF.ToArray1DPointWF and searched the
        /// same way.
        /// </summary>
        static public int ObtemCoordenada(SortedList<byte, int> sortedListByteInt, int valorOutraCoordenada, bool bX)
        {
            System.Drawing.Point[] vtpti = CConverteWF.ToArray1DPointWF(sortedListByteInt);
            return CFantomaSGI.ObtemCoordenada(vtpti, valorOutraCoordenada, bX);
        }

        /// <summary>
        /// Merges the second volume into the first in place and returns the first. Where ids differ
        /// and only the second is nonzero, the second wins. Where both are nonzero, the second wins
        /// only if its id's count in the second volume is nonzero and smaller than the first id's
        /// count in the first volume. For example, id 5 with 1000 voxels against id 7 with 300
        /// gives 7. Counts come from histograms taken before the loop and are not updated as voxels
        /// change.
        /// </summary>
        static public CFantomaSGI Une2SGIs(CFantomaSGI fanEntrada1, CFantomaSGI fanEntrada2)
        {
            System.Drawing.Point[] vtpti2d_idsOrdenados_em_Qtds_find1 = fanEntrada1.ContaVoxels(false);
            System.Drawing.Point[] vtpti2d_idsOrdenados_em_Qtds_find2 = fanEntrada2.ContaVoxels(false);
            int count = 0;
            // count sums every histogram entry of the second volume. The loop stops once that many
            // nonzero voxels of the second volume have been seen, which ends it early only if the
            // histogram leaves out zero voxels.
            for (int i = 0; i < vtpti2d_idsOrdenados_em_Qtds_find2.Length; i++) count += vtpti2d_idsOrdenados_em_Qtds_find2[i].Y;
            byte id1, id2;
            int contaIDs = 0;
            for (int i = 0; i < fanEntrada1.NVoxels; i++)
            {
                id1 = fanEntrada1[i];
                id2 = fanEntrada2[i];
                if (id1 != id2)
                {
                    if (id1 != 0 && id2 != 0)
                    {
                        int qtd1 = CFantomaSGI.ObtemCoordenada(vtpti2d_idsOrdenados_em_Qtds_find1, id1, false);
                        int qtd2 = CFantomaSGI.ObtemCoordenada(vtpti2d_idsOrdenados_em_Qtds_find2, id2, false);
                        if (qtd2 != 0 && qtd2 < qtd1) fanEntrada1[i] = id2;
                    }
                    else if (id2 != 0) fanEntrada1[i] = id2;
                }
                if (id2 != 0)
                {
                    contaIDs++;
                    if (contaIDs == count) break;
                }
            }
            return fanEntrada1;
        }

        /// <summary>
        /// Same merge, but counts for first-volume ids come from the caller's accumulated list. Ids
        /// of the second volume not yet in the list are added with their current counts. Keys
        /// already present keep their earlier counts, so repeated calls keep the first count seen
        /// for each id. An id missing from the list gives 0, so that voxel keeps its first id.
        /// </summary>
        static public CFantomaSGI Une2SGIs(CFantomaSGI fanEntrada1, CFantomaSGI fanEntrada2, ref SortedList<byte, int> sortedListIdsContagens)
        {
            System.Drawing.Point[] vtpti2d_idsOrdenados_em_Qtds_find2 = fanEntrada2.ContaVoxels(false);
            for (int i = 0; i < vtpti2d_idsOrdenados_em_Qtds_find2.Length; i++) if (!CMatematica.ContemChave((byte)vtpti2d_idsOrdenados_em_Qtds_find2[i].X, sortedListIdsContagens)) sortedListIdsContagens.Add((byte)vtpti2d_idsOrdenados_em_Qtds_find2[i].X, vtpti2d_idsOrdenados_em_Qtds_find2[i].Y);
            int count = 0;
            for (int i = 0; i < vtpti2d_idsOrdenados_em_Qtds_find2.Length; i++) count += vtpti2d_idsOrdenados_em_Qtds_find2[i].Y;
            byte id1, id2;
            int contaIDs = 0;
            for (int i = 0; i < fanEntrada1.NVoxels; i++)
            {
                id1 = fanEntrada1[i];
                id2 = fanEntrada2[i];
                if (id1 != id2)
                {
                    if (id1 != 0 && id2 != 0)
                    {
                        int qtd1 = CFantomaSGI.ObtemCoordenada(sortedListIdsContagens, id1, false);
                        int qtd2 = CFantomaSGI.ObtemCoordenada(vtpti2d_idsOrdenados_em_Qtds_find2, id2, false);
                        if (qtd2 != 0 && qtd2 < qtd1) fanEntrada1[i] = id2;
                    }
                    else if (id2 != 0) fanEntrada1[i] = id2;
                }
                if (id2 != 0)
                {
                    contaIDs++;
                    if (contaIDs == count) break;
                }
            }
            return fanEntrada1;
        }

        /// <summary>
        /// Maps the donor's inclusive box into the receptor's grid by per-axis size ratios. For
        /// example, a 100-column donor and a 200-column receptor give a factor of 2. Column 10 then
        /// becomes origin 20, and a box 6 wide becomes (int)12. The sizes are truncated by the int
        /// cast, but the origin is not.
        /// </summary>
        private VolumeOfInterest ObtemVolumeReceptor(int CminDoador, int LminDoador, int FminDoador, int CmaxInclusiveDoador, int LmaxInclusiveDoador, int FmaxInclusiveDoador, CFantomaSGI fanReceptor)
        {
            int c = CmaxInclusiveDoador - CminDoador + 1;
            int l = LmaxInclusiveDoador - LminDoador + 1;
            int f = FmaxInclusiveDoador - FminDoador + 1;
            double fatorColunas = (double)fanReceptor.Colunas / (double)this.Colunas;
            double fatorLinhas = (double)fanReceptor.Linhas / (double)this.Linhas;
            double fatorFatias = (double)fanReceptor.Fatias / (double)this.Fatias;
            Size3D tamVolume = new Size3D((int)(fatorColunas * c), (int)(fatorLinhas * l), (int)(fatorFatias * f));
            Point3D pt3d = new Point3D(fatorColunas * CminDoador, fatorLinhas * LminDoador, fatorFatias * FminDoador);
            return new VolumeOfInterest(pt3d, tamVolume);
        }

        /// <summary>
        /// The form point gives the old id in X and the new id in Y.
        /// </summary>
        public CFantomaSGI ConstroiPele_Fclf(FormaCLF fclf) { return this.ConstroiPele(fclf.ToPointWPF()); }

        /// <summary>
        /// Each old-id voxel of the original with a positive ContaVizinhosQuaisquer7 count becomes
        /// the new id in the clone. Counts are read from this, so new labels do not spread within
        /// the pass. On an exception the message is shown and the clone is returned as it stands.
        /// </summary>
        public CFantomaSGI ConstroiPele(Point ptr2dIDVelhoIDNovo)
        {
            CFantomaSGI fanVelho = this.Clone();
            try
            {
                byte idVelho = (byte)ptr2dIDVelhoIDNovo.X;
                byte idNovo = (byte)ptr2dIDVelhoIDNovo.Y;
                byte vizinhoAtual;
                int contaVizinhos;
                for (int k = 0; k < fanVelho.Fatias; k++)
                {
                    for (int i = 0; i < fanVelho.Linhas; i++)
                    {
                        for (int j = 0; j < fanVelho.Colunas; j++)
                        {
                            vizinhoAtual = this[k, i, j];
                            if (vizinhoAtual == idVelho)
                            {
                                contaVizinhos = this.ContaVizinhosQuaisquer7(i, j, k);
                                if (contaVizinhos > 0) fanVelho[k, i, j] = idNovo;
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { System.Windows.Forms.MessageBox.Show(ex.Message); }
            return fanVelho;
        }

        /// <summary>
        /// Reads id1, id2 and the background id from the form. For a voxel not on a face, finding
        /// the background there in the original turns every id1 in its 3×3×3 block of the clone
        /// into id2. For a face voxel, only the voxel itself is relabelled from id1 to id2.
        /// </summary>
        public CFantomaSGI TrocaContornoSgi_Fclf(FormaCLF fclf)
            {
            CFantomaSGI fanVelho = this.Clone();
            try
                {
                byte id1, id2, idFundo;
                CConverteMistas.ToByte(fclf, out id1, out id2, out idFundo);

                for (int k = 0; k < fanVelho.Fatias; k++)
                    {
                    for (int i = 0; i < fanVelho.Linhas; i++)
                        {
                        for (int j = 0; j < fanVelho.Colunas; j++)
                            {
                            // The ±1 block below is indexed without bounds checks, so it relies on
                            // this face test excluding every border voxel.
                            if (!this.EPoint3DFaces_Fantoma(new Point3D(j, i, k)))
                                {
                                if (idFundo == this[k, i, j])
                                    {
                                    for (int kk = k-1; kk <= k+1; kk++)
                                        {
                                        for (int ii = i-1; ii <= i+1; ii++)
                                            {
                                            for (int jj = j-1; jj <= j+1; jj++) if (id1 == fanVelho[kk, ii, jj]) fanVelho[kk, ii, jj] = id2;
                                            }
                                        }
                                    }
                                }
                            else
                                {
                                if (id1 == fanVelho[k, i, j]) fanVelho[k, i, j] = id2;
                                }
                            }
                        }
                    }
                }
            catch (Exception ex) { System.Windows.Forms.MessageBox.Show(ex.Message); }
            return fanVelho;
            }

        /// <summary>
        /// Returns null unless the caption matches the operation name stored for the tag. Each
        /// old-id voxel of the clone is tested by a rule chosen by the tag. Tags other than 2, 4, 8
        /// and 9 leave the clone unchanged. Counts are read from the clone, so voxels relabelled
        /// earlier in the scan count as new-id neighbours for later ones.
        /// </summary>
        public CFantomaSGI TrocaRadioButton(int tagBotaoMarcado, Point3D ptr3dIDVelhoIDNovoIDReferencia, string strLegendaButtonRadioMarcado)
            {
            byte idVelho = (byte)ptr3dIDVelhoIDNovoIDReferencia.X;
            byte idNovo = (byte)ptr3dIDVelhoIDNovoIDReferencia.Y;
            byte IDRef = (byte)ptr3dIDVelhoIDNovoIDReferencia.Z;
            CFantomaSGI fanNovo = null;
            if (strLegendaButtonRadioMarcado.Equals(CBitmap.strsNomesOperacoesTroca[tagBotaoMarcado]))
                {
                fanNovo = this.Clone();
                int numMaiorQtd1, numMaiorQtd2;
                for (int k = 0; k < fanNovo.Fatias; k++)
                    {
                    for (int i = 0; i < fanNovo.Linhas; i++)
                        {
                        for (int j = 0; j < fanNovo.Colunas; j++) if (fanNovo[k, i, j] == idVelho)
                            {
                            if (tagBotaoMarcado == 2)
                                {
                                numMaiorQtd1 = fanNovo.ContaVizinhos27(IDRef, i, j, k);
                                if (numMaiorQtd1 > 0) fanNovo[k, i, j] = idNovo;
                                }
                            else if (tagBotaoMarcado == 4)
                                {
                                numMaiorQtd1 = fanNovo.ContaVizinhos27(IDRef, i, j, k);
                                // k * i * j == 0 is true when any index is 0, so with the
                                // last-index checks every voxel on the volume's border is
                                // relabelled under tag 4.
                                if (numMaiorQtd1 > 0 || k * i * j == 0 || k == fanNovo.Fatias - 1 || i == fanNovo.Linhas - 1 || j == fanNovo.Colunas - 1) fanNovo[k, i, j] = idNovo;
                                }
                            else if (tagBotaoMarcado == 8)
                                {
                                numMaiorQtd1 = fanNovo.ContaVizinhos9(IDRef, i, j, k);
                                numMaiorQtd2 = fanNovo.ContaVizinhos9(idNovo, i, j, k);
                                // Tag 8 relabels when reference and new-id neighbours from
                                // ContaVizinhos9 together exceed 4.
                                if (numMaiorQtd1 + numMaiorQtd2 > 4) fanNovo[k, i, j] = idNovo;
                                }
                            else if (tagBotaoMarcado == 9)
                                {
                                numMaiorQtd1 = fanNovo.ContaVizinhos27(IDRef, i, j, k);
                                numMaiorQtd2 = fanNovo.ContaVizinhos27(idNovo, i, j, k);
                                // Tag 9 uses the 27-neighbour counts with a threshold of 13. For
                                // example, 10 reference plus 4 new gives 14 and relabels the
                                // voxel.
                                if (numMaiorQtd1 + numMaiorQtd2 > 13) fanNovo[k, i, j] = idNovo;
                                }
                            }
                        }
                    }
                }
            return fanNovo;
            }

        /// <summary>
        /// Returns null unless the caption matches the tag's operation name. An old-id voxel
        /// becomes the new id when either reference id occurs among its 27 neighbours. Counts are
        /// read from this, so changes in the clone do not spread within the pass.
        /// </summary>
        public CFantomaSGI TrocaRadioButton(int tagBotaoMarcado, Point4D ptr4dIDVelhoIDNovoIDRef1IDRef2, string strLegendaButtonRadioMarcado)
            {
            byte idVelho = (byte)ptr4dIDVelhoIDNovoIDRef1IDRef2.X;
            byte idNovo = (byte)ptr4dIDVelhoIDNovoIDRef1IDRef2.Y;
            byte IDRef1 = (byte)ptr4dIDVelhoIDNovoIDRef1IDRef2.Z;
            byte IDRef2 = (byte)ptr4dIDVelhoIDNovoIDRef1IDRef2.W;
            CFantomaSGI fanNovo = null;
            if (strLegendaButtonRadioMarcado.Equals(CBitmap.strsNomesOperacoesTroca[tagBotaoMarcado]))
                {
                fanNovo = this.Clone();
                int num1, num2;
                for (int k = 0; k < fanNovo.Fatias; k++)
                    {
                    for (int i = 0; i < fanNovo.Linhas; i++)
                        {
                        for (int j = 0; j < fanNovo.Colunas; j++) if (fanNovo[k, i, j] == idVelho)
                            {
                            num1 = this.ContaVizinhos27(IDRef1, i, j, k);
                            num2 = this.ContaVizinhos27(IDRef2, i, j, k);
                            if (num1 > 0 || num2 > 0) fanNovo[k, i, j] = idNovo;
                            else if (tagBotaoMarcado == 5)
                                {
                                // Only tag 5 also relabels old-id voxels lying on the volume's
                                // border when neither reference id is near.
                                if (k * i * j == 0 || k == fanNovo.Fatias - 1 || i == fanNovo.Linhas - 1 || j == fanNovo.Colunas - 1) fanNovo[k, i, j] = idNovo;
                                }
                            }
                        }
                    }
                }
            return fanNovo;
            }
        }
    }
