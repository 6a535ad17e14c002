/*
 * Converts and reshapes a volume of byte ids laid out as slices, rows and columns (indexed as
 * this[fatia, linha, coluna] or by a flat voxel number from VoxelAtual). It builds such volumes
 * from DICOM series, image files, bitmap lists, numeric arrays and object arrays, and turns them
 * back into per-slice bitmaps, RGB volumes or binary volumes. Other methods return new volumes
 * that are recentred, flipped, padded with walls, reoriented, id-remapped, linearly stretched or
 * filtered voxel by voxel, leaving the source volume unchanged. The last group computes bounding
 * volumes of interest around given ids, from form input or from a spreadsheet.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.IO;
using System.Drawing;
using ArquivosDeDados;
using Point = System.Windows.Point;
using Size = System.Drawing.Size;
using MessageBox = System.Windows.Forms.MessageBox;

namespace QualaLor
{
    public partial class CFantomaSGI : CFantomaBASE
    {
        /// <summary>
        /// Linear search through the list; returns true as soon as idAtual is found, false for an
        /// empty list or no match.
        /// </summary>
        public bool EIdDaLista(List<byte> listaByteIdsAtuais, byte idAtual)
        {
            bool eVisivel = false;
            for(int i = 0; i < listaByteIdsAtuais.Count; i++)
            {
                if(listaByteIdsAtuais[i] == idAtual)
                {
                    eVisivel = true;break;
                }
            }
            return eVisivel;
        }

        /// <summary>
        /// True only when all three dimensions are equal, e.g. 64 x 64 x 64.
        /// </summary>
        public bool ECubico()
        {
            return Colunas == Linhas && Linhas == Fatias;
        }
        //conta o número de zeros na fatia verificando se a fatia eh nula ou nao
        public bool EFatiaDeZeros(int fatia)
        {
            // Starts by assuming the slice is all zeros and clears the flag at the first nonzero
            // voxel.
            bool eZero = true;

            for (int i = 0; i < Linhas; i++) //percorre linhas
            {
                for (int j = 0; j < Colunas; j++)//percorre colunas
                {
                    if (this[fatia, i, j] != 0)
                    {
                        eZero = false;
                        // Setting i to Linhas together with the break leaves both loops, so the
                        // scan stops at the first nonzero voxel.
                        i = Linhas;
                        break;
                    }

                }
            }
            return eZero;
        }

        /// <summary>
        /// True when any two of the three dimensions match: columns with rows, rows with slices, or
        /// slices with columns.
        /// </summary>
        public bool PossuiFacesQuadradas()
        {
            if(Colunas == Linhas || Linhas == Fatias)
            { return true; }
            if(Fatias == Colunas)
            { return true; }
            return false;
        }

        public CFantomaSGI CentralizaSGI(byte idFundo)
        {
            // The output has the same size as the source; the object's bounding box is moved so it
            // sits centred inside it.
            CFantomaSGI fanSaida = new CFantomaSGI(this.Size);
            VolumeOfInterest cvPtMinMaxObj_Fmin_Lmin_Cmin = this.PtMinMax3D(idFundo);
            // Offset at which the bounding box starts in the output: half the spare room on each
            // axis, e.g. 100 columns and a 40-column box give (100-40)/2 = 30.
            Point3D ptr3DIniRecorteFix = new Point3D((int)((fanSaida.Colunas - cvPtMinMaxObj_Fmin_Lmin_Cmin.Colunas) / 2),
                                                      (int)((fanSaida.Linhas - cvPtMinMaxObj_Fmin_Lmin_Cmin.Linhas) / 2),
                                                      (int)((fanSaida.Fatias - cvPtMinMaxObj_Fmin_Lmin_Cmin.Fatias) / 2));

            int voxelAtualFanSaida, fanVelhoj, fanVelhoi, fanVelhok, voxelAtualFanVelho;
            //Alocando os dados na imagem de saida
            for (int nFatias = 0; nFatias < fanSaida.Fatias; nFatias++)
            {
                for (int nLns = 0; nLns < fanSaida.Linhas; nLns++)
                {
                    for (int nCols = 0; nCols < fanSaida.Colunas; nCols++)
                    {
                        voxelAtualFanSaida = fanSaida.VoxelAtual(nFatias, nLns, nCols);
                        // Every output voxel first gets the background id, so anything outside the
                        // copied box stays background.
                        fanSaida[voxelAtualFanSaida] = idFundo;

                        if (nFatias >= ptr3DIniRecorteFix.Z && nLns >= ptr3DIniRecorteFix.Y && nCols >= ptr3DIniRecorteFix.X)
                        {
                            // Maps the output position back to the source: subtract the centring
                            // offset, then add the box's original corner. With offset 30 and
                            // corner 12, output column 30 reads source column 12.
                            fanVelhoj = (int)(nLns - ptr3DIniRecorteFix.Y + cvPtMinMaxObj_Fmin_Lmin_Cmin.PTR3DLocalizacao.Y);
                            fanVelhoi = (int)(nCols - ptr3DIniRecorteFix.X + cvPtMinMaxObj_Fmin_Lmin_Cmin.PTR3DLocalizacao.X);
                            fanVelhok = (int)(nFatias - ptr3DIniRecorteFix.Z + cvPtMinMaxObj_Fmin_Lmin_Cmin.PTR3DLocalizacao.Z);

                            // Only positions that still fall inside the source are copied; the
                            // rest keep the background id.
                            if (fanVelhok < this.Fatias && fanVelhoj < this.Linhas && fanVelhoi < this.Colunas)
                            {
                                voxelAtualFanVelho = this.VoxelAtual(fanVelhok, fanVelhoj, fanVelhoi);
                                fanSaida[voxelAtualFanSaida] = this[voxelAtualFanVelho];
                            }
                        }
                    }
                }
            }
            return fanSaida;
        }

        public CFantomaSGI FantomaInvertidoZ()
        {
            CFantomaSGI fanSaida = new CFantomaSGI(this.Size);
            // Mirrors the slice order: source slice z goes to output slice Fatias-1-z, so with 10
            // slices slice 0 becomes 9 and 9 becomes 0; rows and columns stay in place.
            int fanSaidaFatiaMax = this.Fatias - 1;
            for (int z = fanSaidaFatiaMax; z >= 0; z--)
            {
                for (int y = 0; y < this.Linhas; y++)
                {
                    for (int x = 0; x < this.Colunas; x++)
                    {
                        fanSaida[fanSaidaFatiaMax - z, y, x] = this[z, y, x];
                    }
                }
            }
            return fanSaida;
        }

        public CPointCollection TamanhosClustersMinMaxCLF(byte idCluster)
        {
            // Collects three points, one per axis (columns, rows, slices in that order), each
            // holding the smallest and largest cluster length found along that axis.
            CPointCollection ptr2dMinMaxClusters = new CPointCollection();
            CPointCollection ptr2dLenClusters = this.ContaClusters(idCluster);
            Point ptr2dMinClusters = ptr2dLenClusters.PontoMinimo(true);
            Point ptr2dMaxClusters = ptr2dLenClusters.PontoMaximo(true);
            // Along the columns as stored, PontoMinimo(true) and PontoMaximo(true) supply the
            // minimum and maximum length in their X values.
            ptr2dMinMaxClusters.Add(new Point(ptr2dMinClusters.X, ptr2dMaxClusters.X));

            // Swapping columns and rows lets the same ContaClusters scan measure runs along the
            // rows.
            CFantomaSGI fanLins = this.TrocarColunasPorLinhas();
            ptr2dLenClusters = fanLins.ContaClusters(idCluster);
            ptr2dMinClusters = ptr2dLenClusters.PontoMinimo(true);
            ptr2dMaxClusters = ptr2dLenClusters.PontoMaximo(true);
            ptr2dMinMaxClusters.Add(new Point(ptr2dMinClusters.X, ptr2dMaxClusters.X));

            // Swapping columns and slices makes the same scan measure runs along the slices.
            CFantomaSGI fanFats = this.TrocarColunasPorFatias();
            ptr2dLenClusters = fanFats.ContaClusters(idCluster);
            ptr2dMinClusters = ptr2dLenClusters.PontoMinimo(true);
            ptr2dMaxClusters = ptr2dLenClusters.PontoMaximo(true);
            ptr2dMinMaxClusters.Add(new Point(ptr2dMinClusters.X, ptr2dMaxClusters.X));

            return ptr2dMinMaxClusters;
        }

        public static Point3D CossenosDiretores(Point3D ptr3dProbAcumuladaCLF)
        {
            // Point3D is a struct, so this copy is scaled without touching the argument.
            Point3D ptr3dRetorno = ptr3dProbAcumuladaCLF;
            double dneSoma = ptr3dProbAcumuladaCLF.X + ptr3dProbAcumuladaCLF.Y + ptr3dProbAcumuladaCLF.Z;
            // Rescales the three components so they sum to 1, e.g. (1, 1, 2) becomes (0.25, 0.25,
            // 0.5). Input that already sums to 1 is kept as is.
            if (dneSoma != 1)
            {
                ptr3dRetorno.X = ptr3dRetorno.X / dneSoma;
                ptr3dRetorno.Y = ptr3dRetorno.Y / dneSoma;
                ptr3dRetorno.Z = ptr3dRetorno.Z / dneSoma;
            }
            // The z direction cosine is the square root of the normalised Z component, with a
            // random sign; for Z = 0.5 it is about +0.707 or -0.707.
            double dneSinal = RandomGenerator.Ranu() > 0.5 ? Math.Sqrt(ptr3dRetorno.Z) : -Math.Sqrt(ptr3dRetorno.Z);
            double dneTeta = 2 * Math.PI * RandomGenerator.Ranu();
            // The remaining length sqrt(1 - z^2) is split between x and y by a uniform random
            // angle, so x^2 + y^2 + z^2 = 1. In the example x = 0.707 cos(theta) and y = 0.707
            // sin(theta).
            double dneSqrt1mProbAcum = Math.Sqrt(1 - dneSinal * dneSinal);
            double dneEixoXRaiz = dneSqrt1mProbAcum * Math.Cos(dneTeta);
            double dneEixoYRaiz = dneSqrt1mProbAcum * Math.Sin(dneTeta);
            return new Point3D(dneEixoXRaiz, dneEixoYRaiz, dneSinal);
        }

        public CFantomaSGI ColocaFantomaNumaCaixa(byte idParede, Point3D ptr3dCLFParedes)
        {
            // Each axis grows by twice the wall thickness, one wall on each side; the X, Y and Z
            // of ptr3dCLFParedes are the column, row and slice thicknesses. A 10x10x10 volume with
            // walls (2,2,2) becomes 14x14x14.
            CFantomaSGI fanSaida = new CFantomaSGI(new Size3D((int)(Fatias + 2 * ptr3dCLFParedes.Z), (int)(Linhas + 2 * ptr3dCLFParedes.Y), (int)(Colunas + 2 * ptr3dCLFParedes.X)), idParede);
            int zPar = (int)ptr3dCLFParedes.Z, yPar = (int)ptr3dCLFParedes.Y, xPar = (int)ptr3dCLFParedes.X;
            // Only the interior is written, so the border keeps what the constructor set up with
            // idParede. In the example the source fills indices 2 to 11 on each axis.
            for (int z = zPar; z < fanSaida.Fatias - zPar; z++)
            {
                for (int y = yPar; y < fanSaida.Linhas - yPar; y++)
                {
                    for (int x = xPar; x < fanSaida.Colunas - xPar; x++)
                    {
                        fanSaida[z, y, x] = this[z - zPar, y - yPar, x - xPar];
                    }
                }
            }
            return fanSaida;
        }

        //adicionando 
        // 1- paredes de lados   - y : direita x , up_y,  esquerda -x   down_y , direita x
        // 2- paredes de frente  - z
        // 3- paredes de fundo   + z
        // 4- laterais da frente - x  - manter o padrão do numeroXZ
        // 5- laterais da frente + x  - manter o padrão do numeroXZ
        public CFantomaSGI ColocaFantomaNumaCaixa_Axyz(AdicoesSGIXYZ dados)
        {
            // The six entries are, in order: left columns, right columns, top rows, bottom rows,
            // front slices and back slices. Each X holds a thickness and each Y holds the id used
            // to fill that region.
            CPointCollection vy_byte_XYZ = dados.colecaoPtr2d_XCLF_YIDs;
            int colsEsq = (int)vy_byte_XYZ[0].X, colsDir = (int)vy_byte_XYZ[1].X, lnsCima = (int)vy_byte_XYZ[2].X, lnsBaixo = (int)vy_byte_XYZ[3].X, fatsFrente = (int)vy_byte_XYZ[4].X, fatsFundo = (int)vy_byte_XYZ[5].X;
            int fat = fatsFrente + fatsFundo, lns = lnsCima + lnsBaixo, col = colsEsq + colsDir;
            // The output grows by the two thicknesses on each axis, e.g. 2 left and 3 right
            // columns add 5 columns.
            CFantomaSGI fanSaida = new CFantomaSGI(Fatias + fat, Linhas + lns , Colunas + col);
            byte l_1 = (byte)vy_byte_XYZ[0].Y, l_2 = (byte)vy_byte_XYZ[1].Y, l_3 = (byte)vy_byte_XYZ[2].Y, l_4 = (byte)vy_byte_XYZ[3].Y, l_5 = (byte)vy_byte_XYZ[4].Y, l_6 = (byte)vy_byte_XYZ[5].Y;
            byte voxel = 0;
            for (int z = 0; z < fanSaida.Fatias; z++)
            {
                for (int y = 0; y < fanSaida.Linhas; y++)
                {
                    for (int x = 0; x < fanSaida.Colunas; x++)
                    {
                        // In the front slab every voxel gets the front id, except rows below the
                        // source's row range, which take the bottom id.
                        if(z < fatsFrente) // desprezar os y
                        {
                            voxel = l_5;
                            if (y >= lnsCima + Linhas) voxel = l_4;
                        }
                        else if(z < fatsFrente + Fatias)
                        {
                            // Within the source's slice range the order is top band, then the
                            // source rows framed by left and right bands, then the bottom band.
                            if (y < lnsCima) voxel = l_3;
                            else if(y < lnsCima + Linhas)
                            {
                                // Inside the source rows and columns the voxel is copied with all
                                // three offsets removed, so output (fatsFrente, lnsCima, colsEsq)
                                // reads source (0,0,0).
                                if (x < colsEsq) voxel = l_1;
                                else if(x < colsEsq + Colunas) voxel = this[z - fatsFrente, y - lnsCima, x - colsEsq];
                                else voxel = l_2;
                            }
                            else voxel = l_4;
                        }
                        else
                        {
                            // The back slab works like the front one. Since it is also overridden
                            // by the bottom id, the bottom band runs through the whole depth.
                            voxel = l_6;
                            if (y >= lnsCima + Linhas) voxel = l_4;
                        }
                        fanSaida[z, y, x] = voxel;
                    }
                }
            }
            return fanSaida;
        }

        public void LiberaRestabelecePadraoSalvaFechaAplicativoWF(CForm forma, object objEntrada, string strNomeCompletoArquivoSaidaSGI, string strPadrao, string strFim)
        {
            // Restores the form's default state for the given object before saving the volume to
            // the output file.
            forma.LiberaRestabelecePadrao(strPadrao, objEntrada); //objeto entrada antes da operação
            SalvaSGI(forma, strNomeCompletoArquivoSaidaSGI, strFim);
        }

        public void LiberaRestabelecePadraoSalvaFechaAplicativoWF(CForm forma, List< object > listObj, string strNomeCompletoArquivoSaidaSGI, string strPadrao, string strFim)
        {
            // Same as the single-object overload, but every object in the list is restored, in
            // list order, before the one save.
            for(int i = 0; i < listObj.Count; i++)
            {
                forma.LiberaRestabelecePadrao(strPadrao, listObj[i]); //objeto entrada antes da operação
            }
            SalvaSGI(forma, strNomeCompletoArquivoSaidaSGI, strFim);
        }
        
        public List<CBitmap> ToListCBitmap(EnumVisualBMP enumVisual, double anguloRotacaoBMP)
        {
            List<CBitmap> listCBitmapSaida = new List<CBitmap>();
            // An angle of exactly zero skips rotation and returns the plain per-slice bitmaps.
            if(anguloRotacaoBMP == 0)
            {
                listCBitmapSaida = ToListCBitmap(enumVisual);
            }
            else
            {
                CBitmap bmpNormal;
                for (int nFat = 0; nFat < Fatias; nFat++)
                {
                    bmpNormal = ToCBitmap(enumVisual, nFat);
                    // Each slice is rendered first and then rotated by the same angle, giving one
                    // bitmap per slice in slice order.
                    listCBitmapSaida.Add(bmpNormal.Rotacao(anguloRotacaoBMP));
                }
            }
            return listCBitmapSaida;
        }

        public List<CBitmap> ToListCBitmap(EnumVisualBMP enumVisual)
        {
            List<CBitmap> listCBitmapSaida = new List<CBitmap>();
            for (int nFat = 0; nFat < Fatias; nFat++)
            {
                // One bitmap per slice, index nFat in the list matching slice nFat.
                listCBitmapSaida.Add(ToCBitmap(enumVisual, nFat));
            }
            return listCBitmapSaida;
        }

        public CBitmap ToCBitmap_Fclf(EnumVisualBMP enumVisual, FormaCLF fclf)
        {
            // The slice number comes from the form's value.
            int fatiaAtual = fclf.ToInt();
            return ToCBitmap(enumVisual, fatiaAtual);
        }

        public CBitmap ToCBitmap(EnumVisualBMP enumVisualBMP, int fatia)
        {
            // The bitmap width is the number of columns and its height the number of rows; the
            // bitmap indexer takes (x, y), the reverse of the volume's (row, column) order.
            CBitmap cbmpSaida = new CBitmap(Colunas, Linhas); byte voxel;
            if (enumVisualBMP == EnumVisualBMP.SystemColorTable)
            {
                // With the system colour table each id byte picks an entry from a fixed palette,
                // so different ids show in distinct colours.
                VtCores vtCoresSistema = RgbColor.TabelaCoresSistema();
                for(int y = 0; y < cbmpSaida.Height; y++)
                {
                    for(int x = 0; x < cbmpSaida.Width; x++)
                    {
                        voxel = this[fatia, y, x];
                        cbmpSaida[x, y] = vtCoresSistema[voxel];
                    }
                }
            }
            else
            {
                for (int y = 0; y < cbmpSaida.Height; y++)
                {
                    for (int x = 0; x < cbmpSaida.Width; x++)
                    {
                        voxel = this[fatia, y, x];
                        // Otherwise the id byte is used directly as a grey level in R, G and B,
                        // e.g. id 40 becomes (40, 40, 40).
                        cbmpSaida[x, y] = System.Drawing.Color.FromArgb(voxel, voxel, voxel);
                    }
                }
            }
            return cbmpSaida;
        }

        public CFantomaSGI TrocaListIdsPorListIds(List<byte> listaByteIdsVelhos, List<byte> listaByteIdsNovos)
        {
            // The clone keeps voxels whose id is not in the old list; i is declared outside so one
            // variable serves every inner loop.
            CFantomaSGI fanSaida = this.Clone(); int i; //i deve ser declarado aqui

            // The two lists pair up by position; if their lengths differ, no volume is produced
            // and null is returned.
            if(listaByteIdsVelhos.Count == listaByteIdsNovos.Count)
            {
                for (int nVoxel = 0; nVoxel < this.NVoxels; nVoxel++)
                {
                    for (i = 0; i < listaByteIdsNovos.Count; i++)
                    {
                        // The match is tested against the source, not the output, so swaps cannot
                        // chain. With old [1,2] and new [2,3], a voxel holding 1 becomes 2 and
                        // stays 2. If an old id appears twice, only its first pair is used.
                        if (this[nVoxel] == listaByteIdsVelhos[i])
                        {
                            fanSaida[nVoxel] = listaByteIdsNovos[i];
                            break;
                        }
                    }
                }
            }
            else
            {return null;}
            return fanSaida;
        }

        public CFantomaSGI TrocaArrayIdsPorArrayIds(byte[] vtbIdsVelhos, byte[] vtbIdsNovos)
        {
            // Converts both arrays to lists and applies the same positional remapping, including
            // the null result when the lengths differ.
            return TrocaListIdsPorListIds(CConverteWF.ToListByte(vtbIdsVelhos), CConverteWF.ToListByte(vtbIdsNovos));
        }

        public static CFantomaSGI ToCFantoma_DLGDICOM(OpenFileDialog dlgOpenDICOM)
        {
            // The file picked in the dialog only selects the folder and extension; every file in
            // that folder with the same extension becomes a slice.
            string strNomeDirectory = Path.GetDirectoryName(dlgOpenDICOM.FileName);
            string strExt = CStringMistas.StrExtensaoComAsteriscoEPonto(dlgOpenDICOM.FileName);
            string[] strsNomesArquivos = Directory.GetFiles(strNomeDirectory, strExt);
            // Name order fixes the slice order, because GetFiles gives no guaranteed order.
            Array.Sort(strsNomesArquivos); //adicionado para evitar ordem aleatória de getfiles
            DicomFile iodFatia1 = new DicomFile(strsNomesArquivos[0]);
            CTSliceInfo sliceFat1 = new CTSliceInfo(iodFatia1.XDocument, iodFatia1.FileName);
            // The first file fixes the row and column size used for all slices.
            Bitmap bmpFatia1 = (Bitmap)(CBitmap.ToCBitmap(sliceFat1.GetPixelBufferAsBitmap()));
            CFantomaSGI fanSaida = new CFantomaSGI(strsNomesArquivos.Length, bmpFatia1.Height, bmpFatia1.Width);
            byte[] pixelBuffer; int vg, vr, vb, voxelInt;

            for (int fat = 0; fat < fanSaida.Fatias; fat++)
            {
                iodFatia1 = new DicomFile(strsNomesArquivos[fat]);
                sliceFat1 = new CTSliceInfo(iodFatia1.XDocument, iodFatia1.FileName);
                pixelBuffer = sliceFat1.GetPixelBuffer();
                for (int lns = 0; lns < fanSaida.Linhas; lns++)
                {
                    for (int cols = 0; cols < fanSaida.Colunas; cols++)
                    {
                        // The pixel buffer holds 4 bytes per pixel in row-major order, so pixel
                        // (lns, cols) starts at 4*(lns*Colunas + cols).
                        int voxAtual = lns * fanSaida.Colunas + cols;
                        vg = pixelBuffer[4 * voxAtual];
                        vr = pixelBuffer[4 * voxAtual + 1];
                        vb = pixelBuffer[4 * voxAtual + 2];
                        // The stored voxel is the integer mean of the first three bytes of the
                        // pixel, e.g. 30, 60 and 90 give 60.
                        voxelInt = (vg + vr + vb) / 3;
                        if (voxelInt > 255) voxelInt = 255;
                        else if (voxelInt < 0) voxelInt = 0;
                        fanSaida[fat, lns, cols] = (byte)voxelInt;
                    }
                }
            }

            return fanSaida;
        }

        public static CFantomaSGI ToCFantoma_DICOM_HarshaEtAl2013(CForm forma, string strNomeCompletoArquivoEntradaDICOM)
        {
            forma.AtualizaJanelaEFixaCursorEspera(forma.strExecucao);
            string strNomeDirectory = Path.GetDirectoryName(strNomeCompletoArquivoEntradaDICOM);
            string strExt = CStringMistas.StrExtensaoComAsteriscoEPonto(strNomeCompletoArquivoEntradaDICOM);
            // Unlike the dialog version, this search also goes through subfolders and reports
            // progress in the form's title.
            string[] strsNomesArquivos = Directory.GetFiles(strNomeDirectory, strExt, SearchOption.AllDirectories);
            string strNFormat = CStringMistas.StrDnMax(strsNomesArquivos.Length);
            Array.Sort(strsNomesArquivos); //adicionado para evitar ordem aleatória de getfiles
            int numCols = 0, numLins = 0, n = strsNomesArquivos.Length, iIni = 0;
            Bitmap bmp1;
            // Finds the first file that reads as a bitmap, to get the row and column size; each
            // unreadable file before it lowers the slice count n by one.
            for (int i = 0; i < strsNomesArquivos.Length; i++)
            {
                bmp1 = CBitmap.ReadDicomFileAndCreateBmp(strsNomesArquivos[i]);
                if(bmp1 != null)
                {
                    numLins = bmp1.Height;
                    numCols = bmp1.Width;
                    iIni = i;
                    bmp1.Dispose();
                    break;
                }
                else
                {n--;}
            }
            CFantomaSGI fanSaida = new CFantomaSGI(n, numLins, numCols);
            byte voxel;
            for (int fatia = 0; fatia < fanSaida.Fatias; fatia++)
            {
                // Reads n files starting at the first readable one. A later file that returns null
                // is skipped, and its slice keeps whatever the constructor put there.
                bmp1 = CBitmap.ReadDicomFileAndCreateBmp(strsNomesArquivos[fatia + iIni]);
                if (bmp1 != null)
                {
                    for (int lns = 0; lns < bmp1.Height; lns++)
                    {
                        for (int cols = 0; cols < bmp1.Width; cols++)
                        {
                            voxel = CConverteWF.ToByte(bmp1.GetPixel(cols, lns));
                            // Only nonzero values are written; zero pixels leave the voxel as
                            // created.
                            if (voxel != 0) fanSaida[fatia, lns, cols] = voxel;
                        }
                    }
                    //descarta a imagem.
                    bmp1.Dispose();
                    // The slice number is padded with the format from StrDnMax so the progress
                    // text keeps a steady width.
                    forma.Text = forma.strExecucao + string.Format(" Adicionando {0}ª fatias de {1} na pilha SGI...", (fatia + 1).ToString(strNFormat), n);
                }
            }
            return fanSaida;
        }

        public CFantomaRGB ToCFantomaRGB()
        {
            CFantomaRGB fanSaida = new CFantomaRGB(Size); byte voxel;
            VtCores vtCoresSistema = RgbColor.TabelaCoresSistema();
            for (int z = 0; z < fanSaida.Fatias; z++)
            {
                for (int y = 0; y < fanSaida.Linhas; y++)
                {
                    for (int x = 0; x < fanSaida.Colunas; x++)
                    {
                        voxel = this[z, y, x];
                        // Each id is turned into a colour through the same system palette used by
                        // ToCBitmap, so RGB voxels match the palette bitmaps.
                        fanSaida[z, y, x] = new RgbColor(vtCoresSistema[voxel]);
                    }
                }
            }
            return fanSaida;
        }
        //cria um objeto CFantomaSGI , chamado de cfanSaida, com o mesmo tamanho do array de 3 dimensões de entrada
        public static CFantomaSGI ToCFantomaSGI(double[,,] bufrFLCEntrada)
        {
            // X holds the array's minimum and Y its maximum.
            Point ptr2dMinMax = CEstatistica.Ptr2dMinMax(bufrFLCEntrada);
            CFantomaSGI cfanSaida;
            if (ptr2dMinMax.X != ptr2dMinMax.Y)
            {
                cfanSaida = new CFantomaSGI(bufrFLCEntrada.GetLength(0), bufrFLCEntrada.GetLength(1), bufrFLCEntrada.GetLength(2));
                // Values are mapped linearly along the line through (min, 0) and (max, 255). For
                // min -100 and max 300, the value 100 lies halfway, about 127.5, and the byte cast
                // gives 127.
                Point ptrMin = new Point(ptr2dMinMax.X, 0), ptrMax = new Point(ptr2dMinMax.Y, 255);
                for (int k = 0; k < cfanSaida.Fatias; k++)
                {
                    for (int j = 0; j < cfanSaida.Linhas; j++)
                    {
                        for (int i = 0; i < cfanSaida.Colunas; i++)
                        {
                            cfanSaida[k, j, i] = (byte)CMatematica.InterpolacaoLinear(bufrFLCEntrada[k, j, i], ptrMin, ptrMax);
                        }
                    }
                }
            }
            else
                throw new Exception("O valor máximo e o mínimo do array 3D são iguais!!!");
            return cfanSaida;
        }
        //cria um objeto CFantomaSGI , chamado de cfanSaida, a partir de um arquivo .SGI selecionado no OpenFileDialog dlgOpenSGI
        public static CFantomaSGI ToCFantomaSGI(OpenFileDialog dlgOpenSGI)
        {
            // Loads the volume from the file chosen in the dialog, then releases the dialog, so it
            // must not be used after this call.
            CFantomaSGI cfanSaida = new CFantomaSGI(dlgOpenSGI.FileName);
            CForm.LiberaEAnula(dlgOpenSGI);
            return cfanSaida;
        }
        //cria um novo objeto CFantomaSGI , chamado de cfanCriado,  com dados da lista de arquivos de entrada
        public static CFantomaSGI ToCFantomaSGI(string[] strsNomesArquivosImagensEntrada)
        {
            // The first image fixes the rows and columns, and the number of file names sets the
            // slice count; every later image is read with those sizes.
            CBitmap cbmpLido = new CBitmap(strsNomesArquivosImagensEntrada[0]);
            CFantomaSGI cfanSaida = new CFantomaSGI(strsNomesArquivosImagensEntrada.Length, cbmpLido.Height, cbmpLido.Width);
            CBitmap.LiberaEAnula(cbmpLido); //libera memoria
            for (int k = 0; k < cfanSaida.Fatias; k++)
            {
                cbmpLido = new CBitmap(strsNomesArquivosImagensEntrada[k]);
                for (int j = 0; j < cfanSaida.Linhas; j++)
                {
                    for (int i = 0; i < cfanSaida.Colunas; i++)
                    {
                        // Each pixel is turned into one byte by CConverteWF.ToByte; the bitmap
                        // indexer takes (column, row).
                        cfanSaida[k, j, i] = CConverteWF.ToByte(cbmpLido[i, j]);
                    }
                }
                // Each bitmap is released as soon as its slice is copied, so only one image is
                // held at a time.
                CBitmap.LiberaEAnula(cbmpLido); //libera memoria
            }

            return cfanSaida;
        }

        public static CFantomaSGI ToCFantomaSGI(Size3D szi3dCLF, string[] strsNomesArquivosImagensEntrada)
        {
            // The size comes from the caller, so the array needs at least Fatias names and each
            // image at least Linhas x Colunas pixels.
            CFantomaSGI cfanSaida = new CFantomaSGI(szi3dCLF);
            for (int k = 0; k < cfanSaida.Fatias; k++)
            {
                CBitmap cbmpLido = new CBitmap(strsNomesArquivosImagensEntrada[k]);
                for (int j = 0; j < cfanSaida.Linhas; j++)
                {
                    for (int i = 0; i < cfanSaida.Colunas; i++)
                    {
                        cfanSaida[k, j, i] = CConverteWF.ToByte(cbmpLido[i, j]);
                    }
                }
                CBitmap.LiberaEAnula(cbmpLido); //libera memoria
            }

            return cfanSaida;
        }
        //cria um novo objeto CFantomaSGI , chamado de cfanSaida,  com dados da lista 3D de bitmap de entrada
        public static CFantomaSGI ToCFantomaSGI(List<CBitmap> listCBitmapEntrada)
        {
            // The first bitmap fixes the rows and columns; list position k becomes slice k.
            CFantomaSGI cfanSaida = new CFantomaSGI(listCBitmapEntrada.Count, listCBitmapEntrada[0].Height, listCBitmapEntrada[0].Width);
            for (int k = 0; k < listCBitmapEntrada.Count; k++)
            {
                cfanSaida.Adiciona(k, listCBitmapEntrada[k]);
            }
            return cfanSaida;
        }

        public static CFantomaSGI ToCFantomaSGI_Fclf(FormaCLF fclf, string[] strsNomesArquivosImagensEntrada)
        {
            // The form's three values give the background id and the output slice size, in the
            // layout the private overload below reads.
            return ToCFantomaSGI(fclf.ToPoint3D(), strsNomesArquivosImagensEntrada);
        }
        
        private static CFantomaSGI ToCFantomaSGI(Point3D ptr3dIdFundoSzrSaida, string[] strsNomesArquivosImagensEntrada)
        {
            // Y is the output width and Z the output height; the whole point, X included, is
            // passed on for adjusting images of another size.
            Size szArea = new Size((int)ptr3dIdFundoSzrSaida.Y, (int)ptr3dIdFundoSzrSaida.Z);
            CBitmap cbmpLido, cbmpLidoAjustado;
            string strExt = Path.GetExtension(strsNomesArquivosImagensEntrada[0]);
            // Only names containing the first file's extension become slices, and nFatias counts
            // those files.
            int nFatias = CStringMistas.StrContaArquivos(strsNomesArquivosImagensEntrada, strExt);
            CFantomaSGI cfanSaida = new CFantomaSGI(nFatias, szArea.Height, szArea.Width);
            int kSaida = 0;
            for (int k = 0; k < strsNomesArquivosImagensEntrada.Length; k++)
            {
                if (strsNomesArquivosImagensEntrada[k].Contains(strExt))
                {
                    cbmpLido = new CBitmap(strsNomesArquivosImagensEntrada[k]);
                    // An image that already has the target size is cloned; any other image is
                    // cropped or resampled to fit.
                    cbmpLidoAjustado = szArea == cbmpLido.Size ? cbmpLido.Clone() : new CBitmap(CPID.AjustaCortandoOuReamostrando(ptr3dIdFundoSzrSaida, cbmpLido.Bmp));
                    for (int j = 0; j < cfanSaida.Linhas; j++)
                    {
                        for (int i = 0; i < cfanSaida.Colunas; i++)
                        {
                            // kSaida advances only for accepted files, so the slice count from
                            // StrContaArquivos must match the files this loop accepts; otherwise
                            // an exception reports the position of the file that did not fit.
                            if (kSaida < cfanSaida.Fatias)
                                cfanSaida[kSaida, j, i] = CConverteWF.ToByte(cbmpLidoAjustado[i, j]);
                            else throw new Exception(string.Format("A imagem selecionada na posição {0} não tem dimensões iguais as outras!!!", k + 1));

                        }
                    }
                    CBitmap.LiberaEAnula(cbmpLido, cbmpLidoAjustado); //libera memoria
                    kSaida++;
                }
            }

            return cfanSaida;
        }

        public static CFantomaSGI ToCFantomaSGI(object[] vtObjectEntrada, Size3D sizei3dCLF)
        {
            CFantomaSGI cfanSaida = new CFantomaSGI(sizei3dCLF);
            // The array must hold exactly one value per voxel, in flat voxel order.
            if (vtObjectEntrada.Length == cfanSaida.NVoxels)
            {
                Point ptr2dMaxMin = CEstatistica.Ptr2dMinMax_Obj(vtObjectEntrada);
                if (ptr2dMaxMin.X != ptr2dMaxMin.Y)
                {
                    // Each value is read through its string form and stretched to 0..255 with (v -
                    // min) * 255 / (max - min); with min 10 and max 60, the value 35 gives 127.5,
                    // stored as 127.
                    double difEscala = ptr2dMaxMin.Y - ptr2dMaxMin.X, valDouble;
                    for (int n = 0; n < cfanSaida.NVoxels; n++)
                    {
                        valDouble = CConverteWF.GetValue<double>(vtObjectEntrada[n].ToString());
                        cfanSaida[n] = (byte)((valDouble - ptr2dMaxMin.X) * 255 / difEscala);
                    }
                }
                else
                    throw new DivideByZeroException("Denominador nulo na conversão de byte[] vt para fantoma");
            }
            else
                throw new Exception("O vetor de entrada deve ter o mesmo nº de elementos do fantoma!!!");
            return cfanSaida;
        }

        public CFantomaSGI ToCFantoma_TrocaOrientacaoDeTransversalPara(EnumTipoProjecao enumProjecao)
        {
            Size3D szFanSaida = new Size3D();
            // Coronal output has slices taken from the source rows and rows taken from the source
            // slices, with columns unchanged; any other choice makes slices from columns and
            // columns from rows.
            if(enumProjecao == EnumTipoProjecao.CoronalXZ)
            {
                szFanSaida.Linhas = this.Fatias; szFanSaida.Colunas = this.Colunas; szFanSaida.Fatias = this.Linhas;
            }
            else
            {
                szFanSaida.Linhas = this.Fatias; szFanSaida.Colunas = this.Linhas; szFanSaida.Fatias = this.Colunas;
            }
            CFantomaSGI fanSaida = new CFantomaSGI(szFanSaida);
            int voxelSaida, voxelEntrada;
            for (int z = 0; z < fanSaida.Fatias; z++)
            {
                for (int y = 0; y < fanSaida.Linhas; y++)
                {
                    for (int x = 0; x < fanSaida.Colunas; x++)
                    {
                        voxelSaida = fanSaida.VoxelAtual(z, y, x);
                        // The output voxel (z, y, x) reads the source at (y, z, x) for coronal, or
                        // at (y, x, z) otherwise, so the source slice index always becomes the
                        // output row.
                        if (enumProjecao == EnumTipoProjecao.CoronalXZ) voxelEntrada = this.VoxelAtual(y, z, x);
                        else voxelEntrada = this.VoxelAtual(y, x, z);
                        fanSaida[voxelSaida] = this[voxelEntrada];
                    }
                }
            }
            return fanSaida;
        }

        //método que muda a visão de transversal para sagital ou coronal
        public CFantomaSGI ToCFantomaSGI(EnumTipoProjecao enumTipoDeProjecao, ref CFantomaSGI fanSaida)
        {
            // The new volume is assigned to the ref argument, so the caller's variable and the
            // return value are the same object; the CFantomaSGI(int, int, int) arguments are
            // slices, rows and columns.
            if (enumTipoDeProjecao == EnumTipoProjecao.SagitalYZ) fanSaida = new CFantomaSGI(this.Colunas, this.Fatias, this.Linhas);
            else if (enumTipoDeProjecao == EnumTipoProjecao.CoronalXZ) fanSaida = new CFantomaSGI(this.Linhas, this.Fatias, this.Colunas);
            else fanSaida = new CFantomaSGI(this.Size);
            try
            {
                int voxelVelho, voxelAtualSaida;
                for (int z = 0; z < fanSaida.Fatias; z++)
                {
                    for (int y = 0; y < fanSaida.Linhas; y++)
                    {
                        for (int x = 0; x < fanSaida.Colunas; x++)
                        {
                            // Sagittal reads the source at (y, x, z) and coronal at (y, z, x). Any
                            // other projection throws on the first voxel, and the catch below only
                            // shows the message, so an empty volume of the source size is
                            // returned.
                            if (enumTipoDeProjecao == EnumTipoProjecao.SagitalYZ) voxelVelho = this.VoxelAtual(y, x, z);
                            else if (enumTipoDeProjecao == EnumTipoProjecao.CoronalXZ) voxelVelho = this.VoxelAtual(y, z, x);
                            else throw new ArgumentException("Conversões válidas: 1 = transversal para sagital (YZ)\n2 = transversal para coronal (XZ)");

                            voxelAtualSaida = fanSaida.VoxelAtual(z, y, x);
                            fanSaida[voxelAtualSaida] = this[voxelVelho];
                        }
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }

            return fanSaida;
        }

        public CFantomaSGI ToCFantomaSGI(EnumVisualBMP enumVisual)
        {
            CFantomaSGI fanSaida = new CFantomaSGI(this.Size);
            CBitmap bmpAtual;
            for (int nFat = 0; nFat < Fatias; nFat++)
            {
                // Each slice goes through a bitmap and back via Adiciona, so the result is the
                // volume as the chosen rendering turns it into bytes again.
                bmpAtual = this.ToCBitmap(enumVisual, nFat);
                fanSaida.Adiciona(nFat, bmpAtual);
            }
            return fanSaida;
        }

        public CFantomaSGI ToCFantomaSGI(EnumVisualBMP enumVisual, double anguloRotacaoBMP)
        {
            CFantomaSGI fanSaida;
            if (anguloRotacaoBMP == 0) fanSaida =  ToCFantomaSGI(enumVisual);
            else
            {
                List<CBitmap> listCBits = new List<CBitmap>();
                CBitmap bmp;
                for (int nFat = 0; nFat < Fatias; nFat++)
                {
                    bmp = this.ToCBitmap(enumVisual, nFat);
                    // Rotated slices are collected first and then built into a new volume by the
                    // list constructor.
                    listCBits.Add(bmp.Rotacao(anguloRotacaoBMP));
                }
                fanSaida = new CFantomaSGI(listCBits);
            }
            return fanSaida;
        }

        public CFantomaSGI ToCFantomaSGI_Fclf(FormaCLF fclf, fdToByte_Array3DByte fd)
        {
            // The form gives the neighbourhood size along each axis.
            Point3D ptr3dKxyz = fclf.ToPoint3D();
            CFantomaSGI fanSaida = new CFantomaSGI(this.Size);
            for (int fat = 0; fat < fanSaida.Fatias; fat++)
            {
                for (int lns = 0; lns < fanSaida.Linhas; lns++)
                {
                    for (int cols = 0; cols < fanSaida.Colunas; cols++)
                    {
                        // For every voxel a neighbourhood around it is cut out, and the delegate
                        // reduces it to the single output byte, as in a 3D filter.
                        byte[,,] arrKxyz = this.CortaMtb3d(fat, lns, cols, ptr3dKxyz);
                        fanSaida[fat, lns, cols] = fd.Invoke(arrKxyz);
                    }
                }
            }
            return fanSaida;
        }

        public CFantomaSGI ToCFantomaSGIMaisLinear_Fclf(FormaCLF fclf, fdToByte_Array3DByte fd)
        {
            Point3D ptr3dKxyz = fclf.ToPoint3D();
            CFantomaSGI fanSaida = new CFantomaSGI(this.Size);
            for (int fat = 0; fat < fanSaida.Fatias; fat++)
            {
                for (int lns = 0; lns < fanSaida.Linhas; lns++)
                {
                    for (int cols = 0; cols < fanSaida.Colunas; cols++)
                    {
                        byte[,,] arrKxyz = this.CortaMtb3d(fat, lns, cols, ptr3dKxyz);
                        fanSaida[fat, lns, cols] = fd.Invoke(arrKxyz);
                    }
                }
            }
            // Same filtering as ToCFantomaSGI_Fclf, followed by a linear stretch of the result
            // through Interpolacao.
            return fanSaida.Interpolacao();
        }

        public CFantomaSGI Interpolacao()
        {
            // Minimum and maximum over the whole volume, zero voxels included.
            double dneMin = this.Minimo(); double dneMax = this.Maximo();
            CFantomaSGI fanSaida = new CFantomaSGI(this.Size);
            if (dneMax != dneMin)
            {
                Point ptrMin = new Point(dneMin, 0), ptrMax = new Point(dneMax, 255);
                for (int n = 0; n < fanSaida.NVoxels; n++)
                {
                    byte voxel = this[n];
                    // Nonzero voxels are mapped from [min, max] to [0, 255]; with min 0 and max
                    // 100, the value 50 gives about 127. Zero voxels are not written, so they stay
                    // as created.
                    if (voxel != 0) fanSaida[n] = (byte)CMatematica.InterpolacaoLinear(voxel, ptrMin, ptrMax);
                }
            }
            else fanSaida = this.Clone();
            return fanSaida;
        }

        public CFantomaBIN ToCFantomaBin()
        {
            CFantomaBIN fanSaida = new CFantomaBIN(Size);
            for (int n = 0; n < fanSaida.NVoxels; n++)
            {
                // Every nonzero id becomes true and zero becomes false.
                fanSaida[n] = (this[n] != 0);
            }
            return fanSaida;
        }

        public static CFantomaSGI ToCFantomaEntrada(System.Windows.Window formaWPF, OpenFileDialog dlgOpenSGI)
        {
            // Shows the wait cursor during the load and restores the window's caption and cursor
            // afterwards.
            CControlesWPF.AtualizaJanelaEFixaCursorEspera(formaWPF);
            CFantomaSGI cfanEntrada = ToCFantomaSGI(dlgOpenSGI);
            CControlesWPF.RestabeleceLegendaCursorPadroes(formaWPF);
            return cfanEntrada;
        }
        //converte os id's FCLF do tipo VTI para VOI do tipo ID entrada
        public VolumeOfInterest VoiFromClfVti(FormaCLF fclf)
        {
            // The ids to search for come from the form's first text box.
            int[] vtiIds = fclf.ToArray1DInt_TextBox(0); VolumeOfInterest vtiSaida = new VolumeOfInterest();
            try
            {
                // The minimum corner starts at the volume's dimensions and the maximum at zero, so
                // the first match sets both. With no match they stay reversed.
                Point3D ptrTopo = new Point3D(Colunas, Linhas, Fatias);
                Point3D ptrBase = new Point3D(0, 0, 0);
                int voxel;

                for (int z = 0; z < Fatias; z++)
                {
                    for (int y = 0; y < Linhas; y++)
                    {
                        for (int x = 0; x < Colunas; x++)
                        {
                            voxel = this[z, y, x];
                            for (int i = 0; i < vtiIds.Length; i++)
                            {
                                // A voxel counts if it equals any id in the list; the corners
                                // widen to include it.
                                if (voxel == vtiIds[i])
                                {
                                    ptrTopo = new Point3D(Math.Min(ptrTopo.X, x), Math.Min(ptrTopo.Y, y), Math.Min(ptrTopo.Z, z));
                                    ptrBase = new Point3D(Math.Max(ptrBase.X, x), Math.Max(ptrBase.Y, y), Math.Max(ptrBase.Z, z));

                                }
                            }
                        }
                    }
                }
                vtiSaida = new VolumeOfInterest(ptrTopo, ptrBase);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
            return vtiSaida;
        }

        public VolumeOfInterest VoiFromSheet(Planilha plh)
        {
            // The sheet's first three output rows hold the search box's corner, its size and the
            // organ id, each read from columns 1 to 3 (the id from column 1).
            CLinhaWF ptr3dMinVxlXYZ = plh.listaSaida[0] as CLinhaWF;
            Point3D ptr3dMinVxl = ptr3dMinVxlXYZ.ToPoint3D(1, 2, 3);
            CLinhaWF ptr3dTamVxlXYZ = plh.listaSaida[1] as CLinhaWF;
            Size3D szi3dTamVxl = ptr3dTamVxlXYZ.ToSzi3D(1, 2, 3);
            VolumeOfInterest cvSaida = new VolumeOfInterest(ptr3dMinVxl, szi3dTamVxl);
            CLinhaWF idVxlOrgao = plh.listaSaida[2] as CLinhaWF;
            byte idVxl = (byte)idVxlOrgao.ToDouble(1);
            // The id is then searched for only inside the box read from the sheet.
            return VoiById(idVxl, cvSaida);
        }

        public VolumeOfInterest ToCVoi_FclfByte(FormaCLF fclf)
        {
            VolumeOfInterest voiSaida;
            // Takes one id from the form and bounds it with background id 0.
            byte idVxlEntrada = fclf.ToByte();
            voiSaida = VoiFromIds(idVxlEntrada, 0);
            return voiSaida;
        }
        //converte os id's FCLF do tipo byte para VOI do tipo ID entrada
        public VolumeOfInterest VoiById(byte IdEntrada, VolumeOfInterest volumeID)
        {
            VolumeOfInterest vOut = new VolumeOfInterest();
            try
            {
                // The minimum corner starts at the volume's dimensions and the maximum at zero, so
                // the first match sets both.
                Point3D ptrBase = new Point3D(Colunas, Linhas, Fatias);
                Point3D ptrTopo = new Point3D(0, 0, 0);
                Size3D szi3dOut;

                // Scans only the given volume, with all three upper limits inclusive.
                for (int z = volumeID.Fmin; z <= volumeID.FmaxInclusive; z++)
                {
                    for (int y = volumeID.Lmin; y <= volumeID.LmaxInclusive; y++)
                    {
                        for (int x = volumeID.Cmin; x <= volumeID.CmaxInclusive; x++)
                        {
                            if (this[z, y, x] == IdEntrada)
                            {
                                ptrBase = new Point3D(Math.Min(ptrBase.X, x), Math.Min(ptrBase.Y, y), Math.Min(ptrBase.Z, z));
                                ptrTopo = new Point3D(Math.Max(ptrTopo.X, x), Math.Max(ptrTopo.Y, y), Math.Max(ptrTopo.Z, z));
                            }
                        }
                    }
                }
                // The size is derived from the two corners found, and the result starts at the
                // minimum corner.
                szi3dOut = ToSzi3D(ptrBase, ptrTopo);
                vOut = new VolumeOfInterest(ptrBase, szi3dOut);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
            return vOut;
        }
        //converte os id's FCLF do tipo VOI para VOI do tipo ID entrada

        public VolumeOfInterest VoiFromIds(byte idVoi, byte idFundo)
        {
            VolumeOfInterest vOut = new VolumeOfInterest();
            try
            {
                int fmin, fmax;
                // The slice range comes first from ObtemLimitesInclusiveOrgao_FMin_FMax; only
                // those slices are then scanned for the row and column limits.
                ObtemLimitesInclusiveOrgao_FMin_FMax(idFundo, idVoi, out fmin, out fmax);
                byte voxel;
                int xMin = Colunas, xMax = 0, yMin = Linhas, yMax = 0;
                Point3D ptrTopo, ptrBase; Size3D szi3dOut;
                for (int z = fmin; z <= fmax; z++)
                {
                    for (int y = 0; y < Linhas; y++)
                    {
                        for (int x = 0; x < Colunas; x++)
                        {
                            voxel = this[z, y, x];
                            // A voxel is counted only if it differs from the background and equals
                            // idVoi, so passing the same value for both finds nothing in x and y.
                            if (voxel != idFundo)
                                if (voxel == idVoi)
                                {
                                    xMin = Math.Min(xMin, x);
                                    yMin = Math.Min(yMin, y);
                                    xMax = Math.Max(xMax, x);
                                    yMax = Math.Max(yMax, y);
                                }
                        }
                    }
                }
                ptrTopo = new Point3D(xMin, yMin, fmin);
                ptrBase = new Point3D(xMax, yMax, fmax);
                // The box runs from (xMin, yMin, fmin) to (xMax, yMax, fmax), with size derived
                // from those two corners.
                szi3dOut = new Size3D(ptrTopo, ptrBase);
                vOut = new VolumeOfInterest(ptrTopo, szi3dOut);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
            return vOut;
        }

        public VolumeOfInterest VoiFromCorners(Point3D ptr3dLocalizacaoInicial, Point3D ptr3dLocalizacaoFinal)
        {
            // Both corners are inclusive, so each axis spans final minus initial plus one voxels,
            // e.g. X from 2 to 5 gives 4.
            Size3D szi3dID = new Size3D((int)(ptr3dLocalizacaoFinal.X - ptr3dLocalizacaoInicial.X + 1),
                                           (int)(ptr3dLocalizacaoFinal.Y - ptr3dLocalizacaoInicial.Y + 1),
                                           (int)(ptr3dLocalizacaoFinal.Z - ptr3dLocalizacaoInicial.Z + 1));
            return new VolumeOfInterest(ptr3dLocalizacaoInicial, szi3dID);
        }

    }
}
