/*
 * Extends the voxel phantom CFantomaSGI with operations that cut regions out of it, remove or
 * insert slices, take neighborhood statistics, paint volumes of interest into it and parse text
 * records about volumes and deposited energy. Voxels are addressed as [slice, row, column] or by
 * the linear index from VoxelAtual. Methods that return a phantom start from Clone() or a freshly
 * sized CFantomaSGI, while ApagaTodosMenosID, Adiciona_Moda_Det, Adiciona, AdicaoMoldura and the
 * AdicionaEmFundo/AdicionaSemRestricoes family write into an existing instance. Slice insertion
 * and deletion are built from CortaVolume plus Adicao or AdicaoAxial, and the intermediate pieces
 * are released through CForm.LiberaEAnula.
 */
using ArquivosDeDados;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Media3D;
using WF = System.Windows.Forms;

namespace QualaLor
{
    public partial class CFantomaSGI : CFantomaBASE
    {
        /// <summary>
        /// Copies every voxel in linear index order into a new array of NVoxels bytes, so the
        /// layout matches the order used by this[i] and VoxelAtual.
        /// </summary>
        public byte[] ToArray1DByte()
        {
            byte[] vtiSaida = new byte[NVoxels];
            for (int i = 0; i < NVoxels; i++)
                vtiSaida[i] = this[i];
            return vtiSaida;
        }

        /// <summary>
        /// Copies the block covered by the VOI into a double array indexed [slice, row, column],
        /// shifting each index by the VOI's minimum so the block starts at [0,0,0]; with Fmin 5,
        /// phantom slice 5 lands at array slice 0.
        /// </summary>
        public double[,,] ToArray3DR_ZYX(VolumeOfInterest volumeBlocoEntrada)
        {
            int fatias = volumeBlocoEntrada.Fatias;
            int linhas = volumeBlocoEntrada.Linhas;
            int colunas = volumeBlocoEntrada.Colunas;
            double[,,] vtdFatias = new double[fatias, linhas, colunas];

            for (int k = volumeBlocoEntrada.Fmin; k < volumeBlocoEntrada.FmaxExclusivo; k++)
                for (int i = volumeBlocoEntrada.Lmin; i < volumeBlocoEntrada.LmaxExclusivo; i++)
                    for (int j = volumeBlocoEntrada.Cmin; j < volumeBlocoEntrada.CmaxExclusivo; j++)
                        vtdFatias[k - volumeBlocoEntrada.Fmin, i - volumeBlocoEntrada.Lmin, j - volumeBlocoEntrada.Cmin] = this[k, i, j];

            return vtdFatias;
        }

        /// <summary>
        /// PTR2D é a do novo centro a ser acertado
        /// raioAtual é o novo raio a ser acertado
        /// </summary>
        /// <param name="ptr3dCentroBaseZMenor"></param>
        /// <param name="raioBaseZMenor"></param>
        /// <param name="ptr3dCentroBaseZMaior"></param>
        /// <param name="raioBaseZMaior"></param>
        /// <param name="zAtual"></param>
        /// <param name="ptr2dCentroAtual"></param>
        /// <param name="raioAtual"></param>
        public void ObtemCentroERaioAtuais(Point3D ptr3dCentroBaseZMenor, double raioBaseZMenor,
                                                   Point3D ptr3dCentroBaseZMaior, double raioBaseZMaior,
                                                   int zAtual,
                                                   out Point ptr2dCentroAtual, out double raioAtual)
        {
            // Linear interpolation along Z: c is the fraction of the way from the lower base to
            // the upper one, so with bases at Z 10 and 20 and zAtual 15, c is 0.5. If both bases
            // share a Z, A is zero and the double division gives an infinite or NaN factor.
            double A = ptr3dCentroBaseZMaior.Z - ptr3dCentroBaseZMenor.Z;
            double B = zAtual - ptr3dCentroBaseZMenor.Z;
            double c = B / A;

            // The centre moves along the straight line between the two base centres; with centres
            // (0,0) and (10,20) and c 0.5 the result is (5,10). A zAtual outside the two bases
            // extrapolates past them.
            double ux = ptr3dCentroBaseZMaior.X - ptr3dCentroBaseZMenor.X;
            double x = c * ux + ptr3dCentroBaseZMenor.X;

            double uy = ptr3dCentroBaseZMaior.Y - ptr3dCentroBaseZMenor.Y;
            double y = c * uy + ptr3dCentroBaseZMenor.Y;

            ptr2dCentroAtual = new Point(x, y);

            double ur, vr;

            // The radius follows the same fraction, so radii 4 and 8 at c 0.5 give 6.
            ur = raioBaseZMaior - raioBaseZMenor;
            vr = c * ur;
            raioAtual = vr + raioBaseZMenor;
        }

        /// <summary>
        /// strId0Contagem1Volume2Localizacoes38 é a string de entrada
        /// cSeparador é o separador entre as subpalavras
        /// </summary>
        /// <param name="cSeparador"></param>
        /// <param name="idParaProcura"></param>
        /// <param name="strId0Contagem1Volume2Localizacoes38"></param>
        /// <param name="voiProcurado"></param>
        public bool ObtemVolumeId(char cSeparador, byte idParaProcura, string strId0Contagem1Volume2Localizacoes38, out VolumeOfInterest voiProcurado)
        {
            voiProcurado = new VolumeOfInterest();
            string[] aSubpalavras;
            double dblAtual;
            // Field 0 is the numeric id; when it matches, fields 3, 5 and 7 give the minimum X, Y
            // and Z corner and fields 4, 6 and 8 the maximum, so a matching line needs at least
            // nine fields.
            aSubpalavras = CStringMistas.Split(cSeparador, strId0Contagem1Volume2Localizacoes38);
            if (CStringMistas.EStringNumerica(aSubpalavras[0], out dblAtual))
            {
                // A numeric line carrying another id returns false without reading the remaining
                // fields.
                if (idParaProcura == (byte)dblAtual)
                {
                    Point3D ptr3dLocalizacaoMin = new Point3D(CConverteMistas.ToInt(aSubpalavras[3]), CConverteMistas.ToInt(aSubpalavras[5]), CConverteMistas.ToInt(aSubpalavras[7]));
                    Point3D ptr3dLocalizacaoMax = new Point3D(CConverteMistas.ToInt(aSubpalavras[4]), CConverteMistas.ToInt(aSubpalavras[6]), CConverteMistas.ToInt(aSubpalavras[8]));
                    voiProcurado = VoiFromCorners(ptr3dLocalizacaoMin, ptr3dLocalizacaoMax);
                    return true;
                }
                else
                    return false;
            }
            // A line whose first field is not numeric returns false, and voiProcurado is left
            // as a default VolumeOfInterest.
            return false;
        }

        /// <summary>
        /// Returns the smallest box enclosing the volumes of every listed id found in the text
        /// lines; each id scans all lines, so an id appearing on several lines widens the box with
        /// each of them.
        /// </summary>
        public VolumeOfInterest ObtemVolumeMaximo(char cSeparador, byte[] vtbIdsParaProcura, CListString listaStringIdsVolsLocalizacoes)
        {
            // The running minimum starts at the point made from Size and the maximum at the
            // origin, so the first match replaces both; if nothing matches, VoiFromCorners
            // receives those two starting points unchanged.
            Point3D ptr3dLocalIni = CPoint3DCollection.ToPoint3D(Size);
            Point3D ptr3dLocalFin = new Point3D(0, 0, 0);
            int ContadorIndInicial = 0;
            // When the first field of the first line is not numeric, that line is treated as a
            // header and skipped.
            string[] aSubpalavrasProcuradas = CStringMistas.Split(cSeparador, listaStringIdsVolsLocalizacoes[0]);
            if (!CStringMistas.EStringNumerica(aSubpalavrasProcuradas[0]))
                ContadorIndInicial = 1;
            byte idParaProcura;
            for (int i = 0; i < vtbIdsParaProcura.Length; i++)
            {
                idParaProcura = vtbIdsParaProcura[i];
                for (int j = 0 + ContadorIndInicial; j < listaStringIdsVolsLocalizacoes.Count; j++)
                {
                    VolumeOfInterest voiAtual;
                    if (ObtemVolumeId(cSeparador, idParaProcura, listaStringIdsVolsLocalizacoes[j], out voiAtual))
                    {
                        // Bounds are merged axis by axis, X from columns, Y from rows and Z from
                        // slices, and the maximum side uses the inclusive ends.
                        ptr3dLocalIni.X = Math.Min(ptr3dLocalIni.X, voiAtual.Cmin); ptr3dLocalFin.X = Math.Max(ptr3dLocalFin.X, voiAtual.CmaxInclusive);
                        ptr3dLocalIni.Y = Math.Min(ptr3dLocalIni.Y, voiAtual.Lmin); ptr3dLocalFin.Y = Math.Max(ptr3dLocalFin.Y, voiAtual.LmaxInclusive);
                        ptr3dLocalIni.Z = Math.Min(ptr3dLocalIni.Z, voiAtual.Fmin); ptr3dLocalFin.Z = Math.Max(ptr3dLocalFin.Z, voiAtual.FmaxInclusive);
                    }
                }
            }
            return VoiFromCorners(ptr3dLocalIni, ptr3dLocalFin);
        }

        /// <summary>
        /// Os dois pontos de entrada podem ser trocados que não há mudança no método
        /// </summary>
        /// <param name="ptr4dCentroBaseRaio1"></param>
        /// <param name="ptr4dCentroBaseRaio2"></param>
        /// <param name="ptr3dCentroBaseZMenor"></param>
        /// <param name="raioBaseZMenor"></param>
        /// <param name="ptr3dCentroBaseZMaior"></param>
        /// <param name="raioBaseZMaior"></param>
        /// <returns></returns>
        public VolumeOfInterest ObtemVolumeMaximo(Point4D ptr4dCentroBaseRaio1, Point4D ptr4dCentroBaseRaio2,
                                                                  out Point3D ptr3dCentroBaseZMenor, out double raioBaseZMenor,
                                                                  out Point3D ptr3dCentroBaseZMaior, out double raioBaseZMaior)
        {
            // Each Point4D carries a base centre in components 0, 1 and 2 and its radius in W.
            ptr3dCentroBaseZMenor = CPoint3DCollection.ToPoint3D(ptr4dCentroBaseRaio1, 0, 1, 2);
            raioBaseZMenor = ptr4dCentroBaseRaio1.W;

            ptr3dCentroBaseZMaior = CPoint3DCollection.ToPoint3D(ptr4dCentroBaseRaio2, 0, 1, 2);
            raioBaseZMaior = ptr4dCentroBaseRaio2.W;

            // After this swap the ZMenor outputs hold the base with the smaller Z, matching the
            // lower-then-upper parameter order of ObtemCentroERaioAtuais.
            if (ptr3dCentroBaseZMenor.Z > ptr3dCentroBaseZMaior.Z)
            {
                ptr3dCentroBaseZMenor = CPoint3DCollection.ToPoint3D(ptr4dCentroBaseRaio2, 0, 1, 2);
                raioBaseZMenor = ptr4dCentroBaseRaio2.W;

                ptr3dCentroBaseZMaior = CPoint3DCollection.ToPoint3D(ptr4dCentroBaseRaio1, 0, 1, 2);
                raioBaseZMaior = ptr4dCentroBaseRaio1.W;
            }

            Point3D ptrLocSaida;
            double dblSziSaida;

            // The XY origin is the smaller of centre minus radius over both bases, clamped at
            // zero; the Z origin is the lower base's slice. With centres at X 20 and 22 and radii
            // 3 and 5, both give 17.
            ptrLocSaida = new Point3D(Math.Max(Math.Min(ptr3dCentroBaseZMenor.X - raioBaseZMenor, ptr3dCentroBaseZMaior.X - raioBaseZMaior), 0),
                                      Math.Max(Math.Min(ptr3dCentroBaseZMenor.Y - raioBaseZMenor, ptr3dCentroBaseZMaior.Y - raioBaseZMaior), 0),
                                      ptr3dCentroBaseZMenor.Z);
            // Width and height come from the larger radius: radii 3 and 5 give 2*5+1 = 11 voxels.
            dblSziSaida = 2 * Math.Max(raioBaseZMaior, raioBaseZMenor) + 1;

            int iSziColunasSaida = (int)dblSziSaida;
            // The width shrinks until the box fits within the column count and is then forced odd;
            // with origin X 17, width 11 and 25 columns it drops to 8 and then to 7.
            while (iSziColunasSaida + ptrLocSaida.X > this.Colunas)
                iSziColunasSaida--;
            if (CMatematica.ENumeroPar(iSziColunasSaida))
                iSziColunasSaida--;

            // Rows get the same fit-then-odd rule against Linhas.
            int iSziLinhasSaida = (int)dblSziSaida;
            while (iSziLinhasSaida + ptrLocSaida.Y > this.Linhas)
                iSziLinhasSaida--;
            if (CMatematica.ENumeroPar(iSziLinhasSaida))
                iSziLinhasSaida--;

            // The slice count spans both bases inclusively: Z 10 to 20 gives 11 slices.
            double dblSziFatiasSaida = ptr3dCentroBaseZMaior.Z - ptr3dCentroBaseZMenor.Z + 1;
            Size3D szi3dSaida = new Size3D((double)iSziColunasSaida, (double)iSziLinhasSaida, dblSziFatiasSaida);

            return new VolumeOfInterest(ptrLocSaida, szi3dSaida);
        }

        /// <summary>
        /// Builds consecutive ids counting up from idInicial, with length |idFinalInclusive -
        /// idInicial| + 1; for 2 and 5 the result is 2, 3, 4, 5.
        /// </summary>
        public int[] VtiIDsInclusiveLimites(int idInicial, int idFinalInclusive)
        {
            int[] vtiSaida = new int[Math.Abs(idFinalInclusive - idInicial) + 1];
            for (int l = 0; l < vtiSaida.Length; l++)
                vtiSaida[l] = idInicial + l;
            return vtiSaida;
        }

        /// <summary>
        /// Works in place: every voxel whose id is not the background, the eraser or the preserved
        /// id becomes idBorracha, so only those three ids remain afterwards.
        /// </summary>
        public void ApagaTodosMenosID(byte IdPreservado, byte idFundo, byte idBorracha)
        {
            for (int i = 0; i < NVoxels; i++)
                if (this[i] != idFundo && this[i] != idBorracha && this[i] != IdPreservado)
                    this[i] = idBorracha;
        }

        /// <summary>
        /// Apaga a(s) fatia(s) na sequência de inteiros de entrada
        /// </summary>
        /// <param name="vetorFatiasApagar"></param>
        public CFantomaSGI ApagaListaDeFatias(VetorDados vetorFatiasApagar)
        {
            // The output has one slice fewer for each entry in the list, whether or not the entry
            // names an existing slice.
            CFantomaSGI fansgiSaida = new CFantomaSGI(Fatias - vetorFatiasApagar.Length, Linhas, Colunas);

            int jSaida = 0;
            bool bContido;
            // Each input slice is kept unless its index appears in the list; kept slices are
            // packed into consecutive output slices in their original order.
            for (int iEntrada = 0; iEntrada < Fatias; iEntrada++)
            {
                bContido = true;
                for (int m = 0; m < vetorFatiasApagar.Length; m++)
                {
                    if (iEntrada == vetorFatiasApagar[m])
                    {
                        bContido = false;
                        break;
                    }
                }
                if (bContido)
                {
                    for (int i = 0; i < Linhas; i++)
                        for (int j = 0; j < Colunas; j++)
                            fansgiSaida[jSaida, i, j] = this[iEntrada, i, j];
                    jSaida++;
                    // The break stops copying once the output is full, which can happen before the
                    // last input slice when the list has duplicates or entries outside the stack,
                    // since those still reduce the output size.
                    if (jSaida == fansgiSaida.Fatias)
                        break;
                }
            }
            return fansgiSaida;
        }

        /// <summary>
        /// Apaga as fatias "pretas" (toda a fatia com um mesmo ID)
        /// </summary>
        public CFantomaSGI ApagaFatiasNulas()
        {
            // The first pass flags slices for which EFatiaDeZeros returns true; the second copies
            // every unflagged slice, in order, into a phantom with that many fewer slices.
            int nFatiasSinalizadasParaApagar = 0;
            List<int> vtiFatiasSinalizadasParaApagar = new System.Collections.Generic.List<int>();
            for (int i = 0; i < Fatias; i++)
            {
                if (EFatiaDeZeros(i))
                {
                    nFatiasSinalizadasParaApagar++;
                    vtiFatiasSinalizadasParaApagar.Add(i);
                }
            }
            CFantomaSGI fansgiSaida = new CFantomaSGI(Fatias - vtiFatiasSinalizadasParaApagar.Count, Linhas, Colunas);

            int iSaida = 0;
            for (int iEntrada = 0; iEntrada < this.Fatias; iEntrada++)
            {
                if (!CMatematica.EElemntoDeList(iEntrada, vtiFatiasSinalizadasParaApagar))
                {
                    for (int i = 0; i < Linhas; i++)
                    {
                        for (int j = 0; j < Colunas; j++)
                            if (iSaida < fansgiSaida.Fatias)
                                fansgiSaida[iSaida, i, j] = this[iEntrada, i, j];
                    }
                    iSaida++;
                }
            }
            return fansgiSaida;
        }

        /// <summary>
        /// Deleta a fatia passada como entrada
        /// </summary>
        public CFantomaSGI DeletaFatia(int fatia0)
        {
            // Removes a slice by cropping everything before it and everything after it and joining
            // the two along the slice axis; with 10 slices and fatia0 3 the pieces hold slices 0
            // to 2 and 4 to 9.
            Size3D szi3d = new Size3D(Colunas, Linhas, fatia0);
            VolumeOfInterest cVOI = new VolumeOfInterest(new Point3D(0, 0, 0), szi3d);
            CFantomaSGI volume1 = CortaVolume(cVOI);

            szi3d = new Size3D(Colunas, Linhas, Fatias - fatia0 - 1);
            cVOI = new VolumeOfInterest(new Point3D(0, 0, fatia0 + 1), szi3d);
            CFantomaSGI volume2 = CortaVolume(cVOI);

            CFantomaSGI fantomaSaida = AdicaoAxial(volume1, volume2);

            // Both intermediate crops are released once AdicaoAxial has produced the joined
            // result.
            CForm.LiberaEAnula(new List<object>() { volume1, volume2 });
            return fantomaSaida;
        }

        /// <summary>
        /// Retorna o volume da contagem de cada órgão em mm3
        /// </summary>
        /// <param name="ptr3d_VoxelMundoXYZ"></param>
        /// <param name="vtiContagens"></param>
        /// <returns></returns>
        public static double[] VolumesOrgaos(Point3D ptr3d_VoxelMundoXYZ, int[] vtiContagens)
        {
            // The voxel volume is the product of the three voxel dimensions: 0.5 by 0.5 by 2 gives
            // 0.5, and a count of 1000 voxels then gives 500.
            double dblVoxelMundoMilim3 = ptr3d_VoxelMundoXYZ.X * ptr3d_VoxelMundoXYZ.Y * ptr3d_VoxelMundoXYZ.Z;
            double[] vtDblVolumes = new double[vtiContagens.Length];
            for (int i = 0; i < vtDblVolumes.Length; i++)
                vtDblVolumes[i] = dblVoxelMundoMilim3 * vtiContagens[i];
            return vtDblVolumes;
        }

        public VolumeOfInterest Volume()
        {
            // A VOI covering the whole phantom from the origin with its full Size.
            return new VolumeOfInterest(new Point3D(0, 0, 0), Size);
        }

        /// <summary>
        /// Mode of the 2D window around a voxel within one slice, with ptr2dViz giving the window
        /// width and height.
        /// </summary>
        public byte CortaMtByte2d_ObtemModa(int ifatia, int ilinha, int jcoluna, Point ptr2dViz)
        {
            System.Drawing.Size szi = CPointCollection.ToSizeWF(ptr2dViz);
            byte[,] mt = CortaMtByte2d(ifatia, ilinha, jcoluna, szi);
            return CEstatistica.ModaByte(mt);
        }

        public byte[,] CortaMtByte2d(int ifatia, int ilinha, int jcoluna, System.Drawing.Size szi2dViz)
        {
            // Half-sizes use integer division, so a height of 3 spans rows ilinha-1 to ilinha+1
            // and a height of 4 spans ilinha-2 to ilinha+2. The window is clipped at the edges,
            // not padded, so at row 0 with height 3 only rows 0 and 1 are taken.
            int LinhaParaCortar0 = szi2dViz.Height / 2;
            int linhasup = ilinha - LinhaParaCortar0;
            if (linhasup < 0)
                linhasup = 0;
            int linhasinf = ilinha + LinhaParaCortar0;
            if (linhasinf > Linhas - 1)
                linhasinf = Linhas - 1;

            int ColunaParaCortar0 = szi2dViz.Width / 2;
            int colunaesq = jcoluna - ColunaParaCortar0;
            if (colunaesq < 0)
                colunaesq = 0;
            int colunadir = jcoluna + ColunaParaCortar0;
            if (colunadir > Colunas - 1)
                colunadir = Colunas - 1;

            // The result is indexed [row, column] relative to the clipped top-left corner.
            byte[,] vtbSaida = new byte[linhasinf - linhasup + 1, colunadir - colunaesq + 1];

            for (int i = linhasup; i <= linhasinf; i++)
                for (int j = colunaesq; j <= colunadir; j++)
                    vtbSaida[i - linhasup, j - colunaesq] = this[ifatia, i, j];
            return vtbSaida;
        }

        /// <summary>
        /// Converts the neighborhood point to a Size3D and delegates to CortaMtByte3d.
        /// </summary>
        public byte[,,] CortaMtb3d(int kfatia, int ilinha, int jcoluna, Point3D ptr3dViz)
        {
            return CortaMtByte3d(kfatia, ilinha, jcoluna, new Size3D(ptr3dViz));
        }

        /// <summary>
        /// Median of the clipped 3D neighborhood around the voxel, computed by CEstatistica.Mediana
        /// on the cut block.
        /// </summary>
        public double Mediana(int kfatia, int ilinha, int jcoluna, Point3D ptr3dViz)
        {
            byte[,,] mt = CortaMtb3d(kfatia, ilinha, jcoluna, ptr3dViz);
            return CEstatistica.Mediana(mt);
        }

        /// <summary>
        /// Most frequent id in the clipped 3D neighborhood; voxels near an edge use smaller
        /// windows, so their mode draws on fewer samples.
        /// </summary>
        public byte Moda(int kfatia, int ilinha, int jcoluna, Point3D ptr3dViz)
        {
            Size3D szi = new Size3D(ptr3dViz);
            byte[,,] vtbCortado = CortaMtByte3d(kfatia, ilinha, jcoluna, szi);
            return CEstatistica.ModaByte(vtbCortado);
        }

        public byte[,,] CortaMtByte3d(int kfatia, int ilinha, int jcoluna, Size3D szi3dViz)
        {
            // Same clipping rule as CortaMtByte2d, applied to rows, columns and slices.
            int LinhaParaCortar0 = szi3dViz.Linhas / 2;
            int linhasup = ilinha - LinhaParaCortar0;
            if (linhasup < 0)
                linhasup = 0;
            int linhasinf = ilinha + LinhaParaCortar0;
            if (linhasinf > Linhas - 1)
                linhasinf = Linhas - 1;

            int ColunaParaCortar0 = szi3dViz.Colunas / 2;
            int colunaesq = jcoluna - ColunaParaCortar0;
            if (colunaesq < 0)
                colunaesq = 0;
            int colunadir = jcoluna + ColunaParaCortar0;
            if (colunadir > Colunas - 1)
                colunadir = Colunas - 1;

            int FatiaParaCortar0 = szi3dViz.Fatias / 2;
            int fatiaesq = kfatia - FatiaParaCortar0;
            if (fatiaesq < 0)
                fatiaesq = 0;
            int fatiadir = kfatia + FatiaParaCortar0;
            if (fatiadir > Fatias - 1)
                fatiadir = Fatias - 1;

            // Unlike the phantom's own [slice, row, column] order, this block is indexed [row,
            // column, slice].
            byte[,,] vtbSaida = new byte[linhasinf - linhasup + 1, colunadir - colunaesq + 1, fatiadir - fatiaesq + 1];

            for (int k = fatiaesq; k <= fatiadir; k++)
                for (int i = linhasup; i <= linhasinf; i++)
                    for (int j = colunaesq; j <= colunadir; j++)
                        vtbSaida[i - linhasup, j - colunaesq, k - fatiaesq] = this[k, i, j];

            return vtbSaida;
        }

        /// <summary>
        /// Corta o fantoma a partir das bordas do volume onde todos os pixels tem o id na entrada
        /// </summary>
        /// <param name="idContidoVolumeCortado"></param>
        /// <returns></returns>
        public CFantomaSGI CortaFantoma(byte idContidoVolumeCortado)
        {
            // The VOI is built from this phantom and the id; only voxels holding that id are
            // copied, and every other voxel of the cropped phantom keeps the value the new
            // CFantomaSGI starts with.
            VolumeOfInterest cVoi = new VolumeOfInterest(this, idContidoVolumeCortado, false);
            CFantomaSGI fantomaCortado = new CFantomaSGI(cVoi.VoiDimensions);

            for (int i = cVoi.Fmin; i < cVoi.FmaxExclusivo; i++)
                for (int j = cVoi.Lmin; j < cVoi.LmaxExclusivo; j++)
                    for (int k = cVoi.Cmin; k < cVoi.CmaxExclusivo; k++)
                        if (this[i, j, k] == idContidoVolumeCortado)
                            fantomaCortado[i - cVoi.Fmin, j - cVoi.Lmin, k - cVoi.Cmin] = idContidoVolumeCortado;

            return fantomaCortado;
        }

        /// <summary>
        /// Corta o fantoma de acordo com a quantidade passada como entrada, corta simetricamente de X e Y ao mesmo tempo
        /// </summary>
        /// <param name="ptr3dLocalizacao"></param>
        /// <returns></returns>
        public CFantomaSGI CortaFantoma(Point3D ptr3dLocalizacao)
        {
            // Each component is a margin removed from both ends of its axis: 100 columns with X 10
            // give 80 columns, and output column 0 reads input column 10.
            int iDiferencaColunas = (int)ptr3dLocalizacao.X;
            int iDiferencaLinhas = (int)ptr3dLocalizacao.Y;
            int iDiferencaFatias = (int)ptr3dLocalizacao.Z;
            CFantomaSGI fantomaSaida = new CFantomaSGI(Fatias - (2 * iDiferencaFatias), Linhas - (2 * iDiferencaLinhas), Colunas - (2 * iDiferencaColunas));

            int idxSaida, idxEntrada;
            for (int kSaida = 0; kSaida < fantomaSaida.Fatias; kSaida++)
                for (int iSaida = 0; iSaida < fantomaSaida.Linhas; iSaida++)
                    for (int jSaida = 0; jSaida < fantomaSaida.Colunas; jSaida++)
                    {
                        // Copying goes through the linear index of each phantom, since the two
                        // have different dimensions.
                        idxSaida = fantomaSaida.VoxelAtual(kSaida, iSaida, jSaida);
                        idxEntrada = VoxelAtual(kSaida + iDiferencaFatias, iSaida + iDiferencaLinhas, jSaida + iDiferencaColunas);
                        fantomaSaida[idxSaida] = this[idxEntrada];
                    }
            return fantomaSaida;
        }

        public CFantomaSGI CortaVolume(Point3D ptr3dInicial, Point3D ptr3dFinalInclusive)
        {
            // Passes the corner pair straight to the VolumeOfInterest constructor and crops to the
            // resulting VOI.
            return CortaVolume(new VolumeOfInterest(ptr3dInicial, ptr3dFinalInclusive));
        }

        public CFantomaSGI CortaVolume(byte idContidoNoVolume)
        {
            // Crops to the VOI that VolumeOfInterest builds from this phantom and the id; unlike
            // CortaFantoma(byte), every id inside the region is copied.
            return CortaVolume(new VolumeOfInterest(this, idContidoNoVolume, false));
        }

        public CFantomaSGI CortaVolume(byte idContidoNoVolume, byte idFundo, byte idBorracha)
        {
            // Crops first and then, on the smaller copy, erases every id other than the kept one,
            // the background and the eraser.
            CFantomaSGI volumeSaida = CortaVolume(idContidoNoVolume);
            volumeSaida.ApagaTodosMenosID(idContidoNoVolume, idFundo, idBorracha);
            return volumeSaida;
        }

        public CFantomaSGI CortaVolume(VolumeOfInterest volume)
        {
            CFantomaSGI fansgiEntrada = Clone();
            CFantomaSGI fansgiSaida = new CFantomaSGI(volume.VoiDimensions);

            int jSaida, iSaida;
            try
            {
                int iEntrada, jEntrada, kEntrada;

                for (int kSaida = 0; kSaida < fansgiSaida.Fatias; kSaida++)
                {
                    for (iSaida = 0; iSaida < fansgiSaida.Linhas; iSaida++)
                    {
                        for (jSaida = 0; jSaida < fansgiSaida.Colunas; jSaida++)
                        {
                            // Source indices past the last row, column or slice are clamped to it,
                            // so a VOI reaching beyond the far edges repeats the edge voxels
                            // there.
                            iEntrada = (int)volume.PTR3DLocalizacao.Y + iSaida;
                            if (!(iEntrada < fansgiEntrada.Linhas))
                                iEntrada = fansgiEntrada.Linhas - 1;
                            jEntrada = (int)volume.PTR3DLocalizacao.X + jSaida;
                            if (!(jEntrada < fansgiEntrada.Colunas))
                                jEntrada = fansgiEntrada.Colunas - 1;
                            kEntrada = (int)volume.PTR3DLocalizacao.Z + kSaida;
                            if (!(kEntrada < fansgiEntrada.Fatias))
                                kEntrada = fansgiEntrada.Fatias - 1;
                            fansgiSaida[kSaida, iSaida, jSaida] = fansgiEntrada[kEntrada, iEntrada, jEntrada];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown in a message box and the partly filled output is still
                // returned.
                WF.MessageBox.Show(ex.Message);

            }
            return fansgiSaida;
        }

        /// <summary>
        /// In-place mode filter over the VOI: each voxel takes the mode of its neighborhood.
        /// Because values are overwritten while scanning slices, rows and columns in increasing
        /// order, later neighborhoods already contain filtered voxels, so the result depends on
        /// that order.
        /// </summary>
        public void Adiciona_Moda_Det(Point3D ptr3dVizinhanca, VolumeOfInterest volumeMaisExterno)
        {
            int vztfatia = volumeMaisExterno.Fmin;
            for (int kfatia = vztfatia; kfatia < volumeMaisExterno.FmaxExclusivo; kfatia++)
            {
                int vztlinha = volumeMaisExterno.Lmin;
                for (int ilinha = vztlinha; ilinha < volumeMaisExterno.LmaxExclusivo; ilinha++)
                {
                    int vztcoluna = volumeMaisExterno.Cmin;
                    for (int jcoluna = vztcoluna; jcoluna < volumeMaisExterno.CmaxExclusivo; jcoluna++)
                    {
                        byte b = this.Moda(kfatia, ilinha, jcoluna, ptr3dVizinhanca);
                        if (b != this[kfatia, ilinha, jcoluna])
                            this[kfatia, ilinha, jcoluna] = b;
                    }
                }
            }
        }

        /// <summary>
        /// Mode filter over the whole phantom that reads neighborhoods from this unmodified
        /// instance and writes into a clone, so each voxel's result depends only on the original
        /// values.
        /// </summary>
        public CFantomaSGI AdicionaByte_Moda_Det(Point3D ptr3dVizinhanca, out double percTrueAtual)
        {
            CFantomaSGI FanSaida = Clone();
            byte b = 0;
            for (int kfatia = 0; kfatia < FanSaida.Fatias; kfatia++)
            {
                for (int ilinha = 0; ilinha < FanSaida.Linhas; ilinha++)
                {
                    for (int jcoluna = 0; jcoluna < FanSaida.Colunas; jcoluna++)
                    {
                        b = this.Moda(kfatia, ilinha, jcoluna, ptr3dVizinhanca);
                        if (b != FanSaida[kfatia, ilinha, jcoluna])
                            FanSaida[kfatia, ilinha, jcoluna] = b;
                    }
                }
            }
            // b holds the mode computed for the last voxel visited, so percTrueAtual is the
            // Percentual of that id in the filtered result.
            percTrueAtual = FanSaida.Percentual(b);
            return FanSaida;
        }

        /// <summary>
        /// Adds the id only when EIdDaLista does not already find it, keeping the list free of
        /// duplicates; an empty list takes the id directly.
        /// </summary>
        public void AdicionaIdAListByte(byte idAtual, ref List<byte> listByteIds)
        {
            if (listByteIds.Count == 0)
                listByteIds.Add(idAtual);
            else
            {
                if (!EIdDaLista(listByteIds, idAtual))
                    listByteIds.Add(idAtual);
            }
        }

        /// <summary>
        /// Fills one slice from a bitmap whose indexer takes column then row, converting each pixel
        /// to an id with CConverteWF.ToByte.
        /// </summary>
        public void Adiciona(int FatiaAtual, CBitmap cbmpE)
        {
            for (int i = 0; i < Linhas; i++)
            {
                for (int j = 0; j < Colunas; j++)
                {
                    int idxFatianaPilha = VoxelAtual(FatiaAtual, i, j);
                    this[idxFatianaPilha] = CConverteWF.ToByte(cbmpE[j, i]);
                }
            }
        }

        /// <summary>
        /// The VOI's indexer is relative to its corner, so the mask is read at the offset from
        /// Fmin, Lmin and Cmin while the phantom is written at absolute coordinates; every masked
        /// voxel gets the id, whatever it held.
        /// </summary>
        public void AdicionaSemRestricoes(byte idAdicionado, VolumeOfInterest VOI)
        {
            for (int k = VOI.Fmin; k < VOI.FmaxExclusivo; k++)
                for (int i = VOI.Lmin; i < VOI.LmaxExclusivo; i++)
                    for (int j = VOI.Cmin; j < VOI.CmaxExclusivo; j++)
                        if (VOI[k - VOI.Fmin, i - VOI.Lmin, j - VOI.Cmin])
                            this[k, i, j] = idAdicionado;
        }

        /// <summary>
        /// Like AdicionaSemRestricoes, but only voxels still holding idFundo change, so ids painted
        /// earlier are kept.
        /// </summary>
        public void AdicionaEmFundo(byte idAdicionado, byte idFundo, VolumeOfInterest VOI)
        {
            for (int k = VOI.Fmin; k < VOI.FmaxExclusivo; k++)
                for (int i = VOI.Lmin; i < VOI.LmaxExclusivo; i++)
                    for (int j = VOI.Cmin; j < VOI.CmaxExclusivo; j++)
                        if (VOI[k - VOI.Fmin, i - VOI.Lmin, j - VOI.Cmin] && this[k, i, j] == idFundo)
                            this[k, i, j] = idAdicionado;
        }

        /// <summary>
        /// Same background-only rule, taking the id to paint from the VOI itself.
        /// </summary>
        public void AdicionaEmFundo(byte idFundo, VolumeOfInterest voiAdicionado)
        {
            for (int k = voiAdicionado.Fmin; k < voiAdicionado.FmaxExclusivo; k++)
                for (int i = voiAdicionado.Lmin; i < voiAdicionado.LmaxExclusivo; i++)
                    for (int j = voiAdicionado.Cmin; j < voiAdicionado.CmaxExclusivo; j++)
                        if (voiAdicionado[k - voiAdicionado.Fmin, i - voiAdicionado.Lmin, j - voiAdicionado.Cmin] && this[k, i, j] == idFundo)
                            this[k, i, j] = voiAdicionado.VoiId;
        }

        /// <summary>
        /// Paints the VOIs in list order into a new phantom sized from the first VOI's
        /// FanDimensions; since later VOIs only touch voxels still holding idFundo, an earlier VOI
        /// keeps any overlap it painted. An empty list fails at the [0] lookup.
        /// </summary>
        public static void AdicionaEmFundo(byte idFundo, List<VolumeOfInterest> listaCVOIOrgaos, out CFantomaSGI fansgiSaida)
        {
            fansgiSaida = new CFantomaSGI(listaCVOIOrgaos[0].FanDimensions);
            for (int i = 0; i < listaCVOIOrgaos.Count; i++)
                fansgiSaida.AdicionaEmFundo(idFundo, listaCVOIOrgaos[i]);
        }

        /// <summary>
        /// Scatters seeds by random trials within the VOI. A trial point qualifies when the working
        /// copy holds idVOI there and in every neighbor of the ptrVizinhanca window, and this
        /// phantom holds idOrgao there and in every neighbor of a cube NVoxelsPorSemente wide.
        /// </summary>
        public CFantomaSGI AdicionaSementes(byte idOrgao, byte idVOI, byte idVoxelCentral, byte idSementes,
           int NVoxelsPorSemente, int NVoxelsDeSemente, int NCiclos, Point3D ptrVizinhanca, out int contaCiclos, out int nVoxelsAdicionados, VolumeOfInterest VOI,
           CFantomaSGI fanEntrada)
        {
            CFantomaSGI fansgiSaida = fanEntrada.Clone();

            int x, y, z;
            // With NVoxelsPorSemente 3 the half-length is 1, so each seed is a run of 3 voxels
            // along Z and the cube check needs 3*3*3-1 = 26 matching neighbors.
            int NVoxeisPorSemenInicialNoCentro = NVoxelsPorSemente / 2;
            // Neighbor counts exclude the central voxel, hence the minus one in both targets.
            int NVoxelsNaVizinhacaDoOrgao = (int)((ptrVizinhanca.X * ptrVizinhanca.Y * ptrVizinhanca.Z) - 1);
            int NVoxelsNaVizinhancaDaSemente = (int)(Math.Pow(NVoxelsPorSemente, 3) - 1);
            contaCiclos = 0;
            int j = 0;
            while (j < NVoxelsDeSemente)
            {
                x = CConverteMistas.ToInt(RandomGenerator.Ranu(VOI.Cmin, VOI.CmaxExclusivo));
                y = CConverteMistas.ToInt(RandomGenerator.Ranu(VOI.Lmin, VOI.LmaxExclusivo));
                z = CConverteMistas.ToInt(RandomGenerator.Ranu(VOI.Fmin, VOI.FmaxExclusivo));

                if (fansgiSaida[z, y, x] == idVOI && this[z, y, x] == idOrgao)
                {
                    int NContaSementesVoxelsVizinhos = fansgiSaida.ContaVizinhos(idVOI, y, x, z, ptrVizinhanca);
                    int NContaOrgaoVoxelsVizinhosNaSemente = this.ContaVizinhos(idOrgao, y, x, z, NVoxelsPorSemente);

                    // Written seed voxels no longer hold idVOI unless idSementes or idVoxelCentral
                    // equals it, so later trials next to an existing seed fail the
                    // full-neighborhood test.
                    if (NContaSementesVoxelsVizinhos == NVoxelsNaVizinhacaDoOrgao &&
                        NContaOrgaoVoxelsVizinhosNaSemente == NVoxelsNaVizinhancaDaSemente)
                    {
                        // Writes the seed as a run of slices centred on z, the centre receiving
                        // idVoxelCentral and the rest idSementes; j counts voxels written, so it
                        // can pass NVoxelsDeSemente by up to one seed.
                        for (int s = z - NVoxeisPorSemenInicialNoCentro; s <= z + NVoxeisPorSemenInicialNoCentro; s++)
                        {
                            fansgiSaida[s, y, x] = s == z ? idVoxelCentral : idSementes;
                            j++;
                        }
                    }
                }
                // Every trial counts as a cycle, successful or not; NCiclos caps the trials, and
                // with NCiclos at zero or below only reaching NVoxelsDeSemente ends the loop.
                contaCiclos++;
                if (contaCiclos == NCiclos)
                    break;
            }
            nVoxelsAdicionados = j;
            return fansgiSaida;
        }

        /// <summary>
        /// For each slice, renders it as a monochromatic CBitmap, subtracts the input bitmap with
        /// CBitmap.Subtracao and reads the result back, column then row, into the same slice of a
        /// new phantom of equal size.
        /// </summary>
        public static CFantomaSGI Subtracao(CBitmap cbmpEntrada, CFantomaSGI fansgiEntrada)
        {
            CFantomaSGI fansgiSaida = new CFantomaSGI(fansgiEntrada.Size);
            for (int i = 0; i < fansgiEntrada.Fatias; i++)
            {
                CBitmap cbmpFatiAtual = CBitmap.Subtracao(fansgiEntrada.ToCBitmap(EnumVisualBMP.Monochromatic, i), cbmpEntrada);
                for (int l = 0; l < fansgiSaida.Linhas; l++)
                    for (int t = 0; t < fansgiSaida.Colunas; t++)
                        fansgiSaida[i, l, t] = cbmpFatiAtual.ToByte(t, l);

            }
            return fansgiSaida;
        }

        public bool AdicaoMoldura(CFantomaSGI fanSaidaEmoldurado)
        {
            // The offsets centre this phantom inside the frame using integer division: 10 slices
            // in a 15-slice frame give offset 2, leaving 2 slices before and 3 after.
            Point3D F3SOffSetEmQuantidadeDeFatias = new Point3D((fanSaidaEmoldurado.Colunas - Colunas) / 2,
                (fanSaidaEmoldurado.Linhas - Linhas) / 2,
                (fanSaidaEmoldurado.Fatias - Fatias) / 2);

            // A frame smaller than the image on any axis shows a message and returns false before
            // anything is written.
            if (F3SOffSetEmQuantidadeDeFatias.X < 0)
            {
                WF.MessageBox.Show("A largura da moldura não pode ser menor do que a da imagem a ser ajustada!!!");
                return false;
            }
            else
                if (F3SOffSetEmQuantidadeDeFatias.Y < 0)
            {
                WF.MessageBox.Show("A altura da moldura não pode ser menor do que a da imagem a ser ajustada!!!");
                return false;
            }
            else
                if (F3SOffSetEmQuantidadeDeFatias.Z < 0)
            {
                WF.MessageBox.Show("O nº de fatias da moldura não pode ser menor do que a da imagem a ser ajustada!!!");
                return false;
            }
            // Copies every voxel into the frame at its offset position, modifying the frame passed
            // in directly; the frame's other voxels are left as they were.
            int idxE, idxSaida;
            byte idAtual;
            for (int kEntrada = 0; kEntrada < Fatias; kEntrada++)
                for (int iEntrada = 0; iEntrada < Linhas; iEntrada++)
                    for (int jEntrada = 0; jEntrada < Colunas; jEntrada++)
                    {
                        idxE = VoxelAtual(kEntrada, iEntrada, jEntrada);
                        idAtual = this[idxE];
                        idxSaida = fanSaidaEmoldurado.VoxelAtual(kEntrada + (int)F3SOffSetEmQuantidadeDeFatias.Z,
                            iEntrada + (int)F3SOffSetEmQuantidadeDeFatias.Y,
                            jEntrada + (int)F3SOffSetEmQuantidadeDeFatias.X);
                        fanSaidaEmoldurado[idxSaida] = idAtual;
                    }
            return true;
        }

        /// <summary>
        /// Overwrites one slice of a clone with the image's pixels, converted to ids by
        /// CBitmap.ToByte with column then row; the image is read over the phantom's row and column
        /// counts.
        /// </summary>
        public CFantomaSGI Adicao(int fatia0, System.Drawing.Image imagemEntrada)
        {
            CFantomaSGI fantomaSaida = Clone();

            if (fatia0 >= fantomaSaida.Fatias)
                throw new Exception("A fatia não pode ser inserida em posição maior ou igual ao nº máximo de fatias do fantoma receptor!!!");

            CBitmap cbmpEntrada = new CBitmap(imagemEntrada);
            for (int i = 0; i < fantomaSaida.Linhas; i++)
                for (int j = 0; j < fantomaSaida.Colunas; j++)
                    fantomaSaida[fatia0, i, j] = cbmpEntrada.ToByte(j, i);
            return fantomaSaida;
        }

        /// <summary>
        /// Collapses lines of energy, row, column and slice into one line per run of consecutive
        /// entries at the same voxel, summing their energies. A line with a single field acts as a
        /// separator and emits a four-digit counter instead.
        /// </summary>
        public CListString AdicionaEnergiaPorVoxel(CListString listStrDadosEntrada_E_Voxel)
        {
            int iAtual = 0;
            string[] StrSubEntrada;
            double dblEnergiaAtual, dblEnergiaInicial;
            double dblVLinha, dblVLInicial, dblVColuna, dblVCInicial, dblVFatia, dblVFInicial;
            CListString listStrSaida = new CListString();
            while (iAtual < listStrDadosEntrada_E_Voxel.Count)
            {
                StrSubEntrada = CStringMistas.Split(CStringMistas.cEspacoBranco, listStrDadosEntrada_E_Voxel[iAtual]);
                // The counter is the separator's 1-based line position: a separator at index 0
                // writes 0001.
                if (StrSubEntrada.Length == 1)
                {
                    iAtual++;
                    listStrSaida.Add(iAtual.ToString("D4"));
                }
                else
                {
                    // Each pass of this loop handles one run; when the inner loop stops on a
                    // different voxel, StrSubEntrada already holds that line, so the next pass
                    // starts the new run from it.
                    while (StrSubEntrada.Length != 1 && iAtual < listStrDadosEntrada_E_Voxel.Count)
                    {
                        dblEnergiaInicial = CConverteMistas.ToDouble(StrSubEntrada, 0);
                        dblVLinha = CConverteMistas.ToDouble(StrSubEntrada, 1);
                        dblVColuna = CConverteMistas.ToDouble(StrSubEntrada, 2);
                        dblVFatia = CConverteMistas.ToDouble(StrSubEntrada, 3);
                        dblEnergiaAtual = 0;

                        dblVLInicial = dblVLinha;
                        dblVCInicial = dblVColuna;
                        dblVFInicial = dblVFatia;
                        while (iAtual < listStrDadosEntrada_E_Voxel.Count && dblVLinha == dblVLInicial && dblVColuna == dblVCInicial && dblVFatia == dblVFInicial)
                        {
                            dblEnergiaAtual += dblEnergiaInicial;
                            iAtual++;
                            if (iAtual == listStrDadosEntrada_E_Voxel.Count)
                                break;

                            StrSubEntrada = CStringMistas.Split(CStringMistas.cEspacoBranco, listStrDadosEntrada_E_Voxel[iAtual]);
                            // A separator ends the run without being consumed; the enclosing loop
                            // then exits and the top-level loop handles that line.
                            if (StrSubEntrada.Length == 1)
                                break;
                            dblEnergiaInicial = CConverteMistas.ToDouble(StrSubEntrada, 0);
                            dblVLinha = CConverteMistas.ToInt(StrSubEntrada, 1);
                            dblVColuna = CConverteMistas.ToInt(StrSubEntrada, 2);
                            dblVFatia = CConverteMistas.ToInt(StrSubEntrada, 3);
                        }
                        // Energy is written in E3 exponential notation and each coordinate
                        // right-aligned in four characters.
                        listStrSaida.Add(String.Format("{0} {1,4} {2,4} {3,4}",
                            dblEnergiaAtual.ToString("E3"), dblVLInicial.ToString(CStringMistas.StrFn(0)), dblVCInicial.ToString(CStringMistas.StrFn(0)), dblVFInicial.ToString(CStringMistas.StrFn(0))));
                    }
                }
            }
            return listStrSaida;
        }

        /// <summary>
        /// Inserts a bitmap as a new slice at fatia0, moving that slice and all later ones up by
        /// one; with 10 slices and fatia0 4 the result has 11, with old slices 0 to 3, the bitmap
        /// at 4 and old slices 4 to 9 at 5 to 10.
        /// </summary>
        public CFantomaSGI AdicionarFatia(int fatia0, CBitmap cbmpOrigem)
        {
            if (fatia0 >= Fatias)
                throw new Exception("A fatia não pode ser inserida em posição maior ou igual ao nº máximo de fatias do fantoma receptor!!!");
            if (cbmpOrigem.Width != Colunas)
                throw new Exception("As partes devem ter o mesmo nº de colunas!!!");
            if (cbmpOrigem.Height != Linhas)
                throw new Exception("As partes devem ter o mesmo nº de linhas!!!");

            Size3D szi3d = new Size3D(Colunas, Linhas, fatia0);
            VolumeOfInterest cVOI = new VolumeOfInterest(new Point3D(0, 0, 0), szi3d);
            CFantomaSGI volume1 = CortaVolume(cVOI);
            CFantomaSGI fanSaidaTemporaria = new CFantomaSGI(Fatias + 1, Linhas, Colunas);
            // Slices before fatia0 go into an empty phantom one slice taller; Adicao returns a new
            // clone, so the variable is reassigned each time.
            fanSaidaTemporaria = fanSaidaTemporaria.Adicao(0, volume1);

            byte idCbmp;
            for (int j = 0; j < fanSaidaTemporaria.Linhas; j++)
                for (int i = 0; i < fanSaidaTemporaria.Colunas; i++)
                {
                    idCbmp = CConverteWF.ToByte(cbmpOrigem[i, j]);

                    // Only nonzero pixels are written, so zero pixels leave the inserted slice
                    // with the value the new phantom started with.
                    if (idCbmp != 0)
                        fanSaidaTemporaria[fatia0, j, i] = idCbmp;
                }

            // The remainder, from fatia0 to the end, is copied in starting one slice higher.
            szi3d = new Size3D(Colunas, Linhas, Fatias - fatia0);
            cVOI = new VolumeOfInterest(new Point3D(0, 0, fatia0), szi3d);
            CFantomaSGI volume2 = CortaVolume(cVOI);

            fanSaidaTemporaria = fanSaidaTemporaria.Adicao(fatia0 + 1, volume2);

            CForm.LiberaEAnula(new List<object>() { volume1, volume2 });
            return fanSaidaTemporaria;
        }

        /// <summary>
        /// Copies all slices of fanOrigem into a clone starting at fatiaAtual, reading fanOrigem
        /// over the receiver's row and column counts; a stack that would run past the last slice
        /// throws before any copying.
        /// </summary>
        public CFantomaSGI Adicao(int fatiaAtual, CFantomaSGI fanOrigem)
        {
            CFantomaSGI fantomaSaida = Clone();
            if (fatiaAtual + fanOrigem.Fatias > fantomaSaida.Fatias)
                throw new Exception("Na posição indicada, a pilha de entrada não cabe dentro da de saída");

            for (int k = fatiaAtual; k < fatiaAtual + fanOrigem.Fatias; k++)
                for (int i = 0; i < fantomaSaida.Linhas; i++)
                    for (int j = 0; j < fantomaSaida.Colunas; j++)
                        fantomaSaida[k, i, j] = fanOrigem[k - fatiaAtual, i, j];
            return fantomaSaida;
        }

        /// <summary>
        /// Mirrors the phantom along one axis into a new phantom: column j takes column
        /// Colunas-1-j, and rows likewise; any value other than Colunas or Linhas mirrors the
        /// slices.
        /// </summary>
        public CFantomaSGI InverterDimensao(EnumNomesDimensoesFantoma enumDimASerInvertida)
        {
            CFantomaSGI fantomaSaida = new CFantomaSGI(this.Size);
            if (enumDimASerInvertida == EnumNomesDimensoesFantoma.Colunas)
            {
                for (int k = 0; k < fantomaSaida.Fatias; k++)
                    for (int i = 0; i < fantomaSaida.Linhas; i++)
                        for (int j = 0; j < fantomaSaida.Colunas; j++)
                            fantomaSaida[k, i, j] = this[k, i, fantomaSaida.Colunas - j - 1];
            }
            else if (enumDimASerInvertida == EnumNomesDimensoesFantoma.Linhas)
            {
                for (int k = 0; k < fantomaSaida.Fatias; k++)
                    for (int i = 0; i < fantomaSaida.Linhas; i++)
                        for (int j = 0; j < fantomaSaida.Colunas; j++)
                            fantomaSaida[k, i, j] = this[k, fantomaSaida.Linhas - i - 1, j];
            }
            else
            {
                for (int k = 0; k < fantomaSaida.Fatias; k++)
                    for (int i = 0; i < fantomaSaida.Linhas; i++)
                        for (int j = 0; j < fantomaSaida.Colunas; j++)
                            fantomaSaida[k, i, j] = this[fantomaSaida.Fatias - k - 1, i, j];
            }
            return fantomaSaida;
        }
    }
}
