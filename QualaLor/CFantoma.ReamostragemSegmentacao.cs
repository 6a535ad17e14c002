/*
 * Resamples, rotates and segments CFantoma volumes of byte voxels addressed by slice, row and
 * column. Several entry points read their parameters from a FormaCLF form or a file dialog and
 * then hand off to a core overload. Resampling maps each output voxel back to one input voxel: it
 * divides the output index by the output-to-input size ratio, truncates, and clamps to the last
 * valid index. Some overloads then replace that voxel with a statistic or a random draw over its
 * neighbourhood. Rotation projects the input corners forward to find a bounding box, then fills
 * that box by inverse mapping. Segmentation sets voxels to grey levels, or to 0 and 255, using
 * thresholds, single bits or per-slice statistics.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace QualaLor
{
    public partial class CFantoma
    {
        /// <summary>
        /// Builds a volume from a series of BMP files, one file per input slice, scaling rows,
        /// columns and slice count by the same form factor. Each output slice loads one input
        /// image, resamples it in XY to the scaled size and adds it to the volume. Only
        /// XYZSemDeformacaoX is handled; any other type returns null after the first image has
        /// already been read. Progress is written to the form's caption.
        /// </summary>
        public static CFantoma ReamostragemXYZ_FclfR(System.Windows.Forms.Form forma, EnumTipoReamostragem enumvalor, FormaCLF fclf, string[] strsNomesArquivosEntradaBMP)
        {
            // The single form value is the scale factor shared by all three axes.
            double dbl0 = fclf.ToDouble();
            string strExtensao = System.IO.Path.GetExtension(strsNomesArquivosEntradaBMP[0]);
            // The first file fixes the in-plane size for every slice, and its extension is the one
            // every other file name must contain.
            System.Drawing.Bitmap bmp = CPID.ToBitmap(strsNomesArquivosEntradaBMP[0]);
            int intLinhas = bmp.Width;                     // Linhas = Width.
            int intColunas = bmp.Height;                   // Colunas = Height.
            int intFatias = strsNomesArquivosEntradaBMP.Length;
            int intLinhasSaida = 0, intColunasSaida = 0, intFatiasSaida = 0;

            if (enumvalor == EnumTipoReamostragem.XYZSemDeformacaoX)
            {
                intLinhasSaida = (int)(dbl0 * intLinhas);                // OBS: Linhas = Width.
                intColunasSaida = (int)(dbl0 * intColunas);                // OBS: Colunas = Height.
                // The products are truncated: a factor of 1.5 with 7 files gives (int)10.5 = 10
                // output slices.
                intFatiasSaida = (int)(dbl0 * intFatias);                // Fatias = Imagem.
            }
            else
                return null;

            /* OBS Importante: Linhas_SGI = Width_BMP e Colunas_SGI = Height_BMP. */

            CFantoma fanSaida = new CFantoma(intFatiasSaida, intColunasSaida, intLinhasSaida);

            try
            {
                System.Drawing.Bitmap bmpReamostradoXY;
                // System.Drawing.Size takes width first, so each resampled bitmap is
                // intLinhasSaida wide and intColunasSaida high, matching the Linhas = Width
                // mapping above.
                System.Drawing.Size sizeReamostragemXY = new System.Drawing.Size(intLinhasSaida, intColunasSaida);
                int intIndiceImagemEntrada;



                for (int intFatiaSaida = 0; intFatiaSaida < fanSaida.Fatias; intFatiaSaida++)
                {
                    // Dividing the output slice by the factor picks the source file. With factor
                    // 2, slices 0 and 1 use file 0 and slices 2 and 3 use file 1. With a factor
                    // below 1, some files are never read.
                    intIndiceImagemEntrada = (int)(intFatiaSaida / dbl0);
                    // A slice whose computed file index lies past the last file is skipped and
                    // keeps its constructed contents.
                    if (intIndiceImagemEntrada < intFatias)
                    {
                        // The test is Contains, so a name holding the extension anywhere passes. A
                        // file without it throws, which ends the loop and leaves the later slices
                        // unfilled.
                        if (strsNomesArquivosEntradaBMP[intIndiceImagemEntrada].Contains(strExtensao))
                        {
                            forma.Text = string.Format("Adicionando a {0}a de {1} fatias...", intFatiaSaida + 1, fanSaida.Fatias);
                            bmp = CPID.ToBitmap(strsNomesArquivosEntradaBMP[intIndiceImagemEntrada]);
                            bmpReamostradoXY = CPID.ReamostragemXY(sizeReamostragemXY, bmp);
                            CMatematica.Adicao((uint)intFatiaSaida, bmpReamostradoXY, fanSaida);

                            // Both bitmaps are released on every slice, so only one input image
                            // and its resampled copy are held at a time.
                            CPID.LiberaEAnula(bmp, bmpReamostradoXY);
                        }
                        else
                            throw new System.Exception("Há arquivo que não é imagem na coleção selecionada!!!");
                    }
                }
            }
            catch (System.Exception e)
            {
                // After the message, the partly filled volume is still returned rather than null.
                System.Windows.Forms.MessageBox.Show(e.Message);
            }

            return fanSaida;
        }

        /// <summary>
        /// Only XYZManual is accepted. The form's three values become the output size and go
        /// straight to the nearest-neighbour overload; any other type gives null.
        /// </summary>
        public static CFantoma ReamostragemXYZ_FclfPt3(EnumTipoReamostragem enumReamostragem, FormaCLF fclf, CFantoma fanEntrada)
        {
            System.Windows.Media.Media3D.Point3D ptr3dSaida = fclf.ToPoint3D();
            System.Windows.Media.Media3D.Point3D ponto3d;
            ponto3d = new System.Windows.Media.Media3D.Point3D();

            if (enumReamostragem == EnumTipoReamostragem.XYZManual)
                ponto3d = ptr3dSaida;
            else
                return null;

            return ReamostragemXYZ(ponto3d, fanEntrada);
        }

        /// <summary>
        /// Nearest-neighbour resampling into a volume sized from ptr3dSaida. For each axis, ratio =
        /// output size / input size, and output index n reads input index floor(n / ratio), clamped
        /// to the last input index. Example: 10 input rows resampled to 25 give ratio 2.5, so
        /// output row 24 gives 9.6, which truncates to row 9. Rows 0 and 1 both read input row 0.
        /// </summary>
        public static CFantoma ReamostragemXYZ(System.Windows.Media.Media3D.Point3D ptr3dSaida, CFantoma fanEntrada)
        {
            CFantoma fanSaida = null;
            try
            {
                fanSaida = new CFantoma(ptr3dSaida);
                // The exception text treats a null buffer as an output too large for byte storage.
                // The throw is caught below, so the caller receives this volume with its null
                // buffer rather than null.
                if (fanSaida.Buf1D == null)
                    throw new System.Exception("Fantoma de saída muito grande para armazenar em byte!!!");

                uint idxLinhas, idxColunas, idxFatias;
                uint idxVoxelSaida, idxVoxelEntrada;
                // Multiplying by 1f makes the division floating point. The ratio is formed in
                // float precision and only then widened to double.
                double dblRazaoLinhas = fanSaida.Linhas * 1f / fanEntrada.Linhas;
                double dblRazaoColunas = fanSaida.Colunas * 1f / fanEntrada.Colunas;
                double dblRazaoFatias = fanSaida.Fatias * 1f / fanEntrada.Fatias;

                for (uint fatia = 0; fatia < fanSaida.Fatias; fatia++)
                {
                    idxFatias = (uint)(fatia / dblRazaoFatias);
                    // The clamp keeps a truncated index that lands on or past the input size
                    // inside the volume.
                    idxFatias = idxFatias < fanEntrada.Fatias ? idxFatias : fanEntrada.Fatias - 1;
                    for (uint linha = 0; linha < fanSaida.Linhas; linha++)
                    {
                        idxLinhas = (uint)(linha / dblRazaoLinhas);
                        idxLinhas = idxLinhas < fanEntrada.Linhas ? idxLinhas : fanEntrada.Linhas - 1;
                        for (uint coluna = 0; coluna < fanSaida.Colunas; coluna++)
                        {
                            idxColunas = (uint)(coluna / dblRazaoColunas);
                            idxColunas = idxColunas < fanEntrada.Colunas ? idxColunas : fanEntrada.Colunas - 1;
                            // VoxelAtual turns (slice, row, column) into the flat index used by
                            // the indexer, each volume using its own dimensions.
                            idxVoxelEntrada = fanEntrada.VoxelAtual(idxFatias, idxLinhas, idxColunas);

                            idxVoxelSaida = fanSaida.VoxelAtual(fatia, linha, coluna);

                            fanSaida[idxVoxelSaida] = fanEntrada[idxVoxelEntrada];
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // Any failure is reported in a message box, and whatever output exists is
                // returned.
                System.Windows.MessageBox.Show(e.Message);
            }

            return fanSaida;
        }

        /// <summary>
        /// Runs the same resampling and then names the result, so a later write uses
        /// strNomeArquivoSaida.
        /// </summary>
        public static CFantoma ReamostragemXYZ(System.Windows.Media.Media3D.Point3D ptr3dSaida, string strNomeArquivoSaida, CFantoma fanEntrada)
        {
            CFantoma fanSaida = ReamostragemXYZ(ptr3dSaida, fanEntrada);
            fanSaida.Nome = strNomeArquivoSaida;

            return fanSaida;
        }

        /// <summary>
        /// The output column count is the form value truncated to an integer. Rows and slices scale
        /// by the ratio value / input columns, so proportions are kept. Example: 128 input columns
        /// and value 64 give ratio 0.5, so 100 rows become 50 and 40 slices become 20.
        /// </summary>
        public static CFantoma ReamostragemXYZ_FuncoesEstatisticas_FclfR_Crb(FormaCLF fclf, ColecaoRadioButton crb, CFantoma fanEntrada)
        {
            uint fclfUint = (uint)fclf.ToDouble();
            float fclfFloat = (float)fclfUint / fanEntrada.Colunas;
            Szi3D ptr3diSzSaida = new Szi3D(fclfUint, (uint)(fclfFloat * fanEntrada.Linhas), (uint)(fclfFloat * fanEntrada.Fatias));
            // The five statistics must follow the order of the radio button legends, because the
            // index of the selected legend picks the function at the same position.
            fdToByte_Array3DByte[] vtAFdtb = new fdToByte_Array3DByte[] { CEstatistica.Media, CEstatistica.Moda, CEstatistica.Minimo, CEstatistica.Mediana, CEstatistica.Maximo };
            fdToByte_Array3DByte fdtb = null;

            // Legends are compared by exact string match; when nothing matches, fdtb stays null.
            for (int idx = 0; idx < crb.listaStrLegendasRadioButton.Count; idx++)
                if (crb.listaStrLegendasRadioButton[idx].Equals(crb.strLegendaRadioButton))
                {
                    fdtb = vtAFdtb[idx];
                    break;
                }

            return ReamostragemXYZ(fanEntrada, ptr3diSzSaida, fdtb);
        }

        /// <summary>
        /// For every output voxel, finds the nearest input voxel as the Point3D overload does. It
        /// then cuts the neighbourhood around that voxel given by
        /// ConstantesRENVOTRA.ptr3dVizinhanca3x3x3 and stores what ff3d computes from that block.
        /// The ratios are computed before the try, so only failures inside the loops are caught and
        /// shown.
        /// </summary>
        public static CFantoma ReamostragemXYZ(CFantoma fanEntrada, Szi3D size3dSaida, fdToByte_Array3DByte ff3d)
        {
            CFantoma fanSaida = new CFantoma(size3dSaida);
            int i, j, k;
            uint voxelSaida;

            double dblRazaoLinhas = fanSaida.Linhas * 1f / fanEntrada.Linhas;
            double dblRazaoColunas = fanSaida.Colunas * 1f / fanEntrada.Colunas;
            double dblRazaoFatias = fanSaida.Fatias * 1f / fanEntrada.Fatias;

            try
            {
                for (int fatia = 0; fatia < fanSaida.Fatias; fatia++)
                {
                    k = (int)(fatia / dblRazaoFatias);
                    k = k < fanEntrada.Fatias ? k : (int)fanEntrada.Fatias - 1;
                    for (int linha = 0; linha < fanSaida.Linhas; linha++)
                    {
                        i = (int)(linha / dblRazaoLinhas);
                        i = i < fanEntrada.Linhas ? i : (int)fanEntrada.Linhas - 1;
                        for (int coluna = 0; coluna < fanSaida.Colunas; coluna++)
                        {
                            j = (int)(coluna / dblRazaoColunas);
                            j = j < fanEntrada.Colunas ? j : (int)fanEntrada.Colunas - 1;
                            voxelSaida = fanSaida.VoxelAtual(fatia, linha, coluna);

                            // CortaMtb3d receives slice, row and column in that order, followed by
                            // the neighbourhood size.
                            byte[,,] vtRetirado = fanEntrada.CortaMtb3d(k, i, j, ConstantesRENVOTRA.ptr3dVizinhanca3x3x3);

                            fanSaida[voxelSaida] = ff3d(vtRetirado);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                System.Windows.MessageBox.Show(e.Message);
            }

            return fanSaida;
        }

        /// <summary>
        /// Resamples by drawing each output voxel at random from the neighbourhood of its nearest
        /// input voxel. Only fdpUniforme is handled: the draw is uniform over the integers from the
        /// neighbourhood minimum to its maximum, both included. Any other distribution shows a
        /// message and returns null.
        /// </summary>
        public static CFantoma ReamostragemXYZ(EnumFDP enumfdp, System.Windows.Media.Media3D.Point3D ptr3dSaida, CFantoma fanEntrada)
        {
            CFantoma fanSaida = new CFantoma(ptr3dSaida);

            try
            {
                int intLinha, intColuna, intFatia;
                double dblRazaoLinhas = fanSaida.Linhas * 1f / fanEntrada.Linhas;
                double dblRazaoColunas = fanSaida.Colunas * 1f / fanEntrada.Colunas;
                double dblRazaoFatias = fanSaida.Fatias * 1f / fanEntrada.Fatias;

                if (enumfdp == EnumFDP.fdpUniforme)
                {
                    // These last valid indices are the clamp targets for each axis.
                    int maxIntFatiaEntrada = (int)fanEntrada.Fatias - 1;
                    int maxIntLinhaEntrada = (int)fanEntrada.Linhas - 1;
                    int maxIntColunaEntrada = (int)fanEntrada.Colunas - 1;
                    byte[] vtVoxelRetirado;


                    for (int fatia = 0; fatia < fanSaida.Fatias; fatia++)
                    {
                        intFatia = (int)(fatia / dblRazaoFatias);
                        intFatia = intFatia < fanEntrada.Fatias ? intFatia : maxIntFatiaEntrada;
                        for (int linha = 0; linha < fanSaida.Linhas; linha++)
                        {
                            intLinha = (int)(linha / dblRazaoLinhas);
                            intLinha = intLinha < fanEntrada.Linhas ? intLinha : maxIntLinhaEntrada;
                            for (int coluna = 0; coluna < fanSaida.Colunas; coluna++)
                            {
                                intColuna = (int)(coluna / dblRazaoColunas);
                                intColuna = intColuna < fanEntrada.Colunas ? intColuna : maxIntColunaEntrada;
                                vtVoxelRetirado = CConverte.ToArray1DByte(fanEntrada.CortaMtb3d(intFatia, intLinha, intColuna, ConstantesRENVOTRA.ptr3dVizinhanca3x3x3));
                                // The + 1 lets the maximum be drawn when Next treats its upper
                                // bound as exclusive, as System.Random.Next does. For a block with
                                // minimum 10 and maximum 12 the draw is 10, 11 or 12, and a block
                                // of equal values always yields that value.
                                fanSaida[fatia, linha, coluna] = (byte)CGNA.randNativo.Next(CEstatistica.Minimo(vtVoxelRetirado), CEstatistica.Maximo(vtVoxelRetirado) + 1);
                            }
                        }
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Função ainda não implementada!");
                    return null;
                }
            }
            catch (System.Exception e)
            {
                System.Windows.MessageBox.Show(e.Message);
            }

            return fanSaida;
        }

        /// <summary>
        /// Uses the same nearest-voxel scheme, but each output voxel becomes a central-tendency
        /// measure of the neighbourhood, with the byte function chosen by
        /// enumMedidaTendenciaEntrada.
        /// </summary>
        public static CFantoma ReamostragemXYZ(EnumMedidasTendencia enumMedidaTendenciaEntrada, System.Windows.Media.Media3D.Point3D ptr3dSaida, CFantoma fanEntrada)
        {
            CFantoma fanSaida = new CFantoma(ptr3dSaida);

            try
            {
                int intLinha, intColuna, intFatia;
                double dblRazaoLinhas = fanSaida.Linhas * 1f / fanEntrada.Linhas;
                double dblRazaoColunas = fanSaida.Colunas * 1f / fanEntrada.Colunas;
                double dblRazaoFatias = fanSaida.Fatias * 1f / fanEntrada.Fatias;
                CEstatistica cestat = new CEstatistica();
                byte[] vtVoxelRetirado;
                fdToByte_Array1DByte funcByte = null;

                // The enum is searched among the keys of sortListParametrosReaisDePosicao, and the
                // delegate is taken at the same position in sortListParametrosByteDePosicao. Both
                // sorted lists must therefore hold the same keys in the same order. If the enum is
                // not found, funcByte stays null.
                for (int idx = 0; idx < cestat.sortListParametrosReaisDePosicao.Count; idx++)
                    if (cestat.sortListParametrosReaisDePosicao.Keys[idx] == enumMedidaTendenciaEntrada)
                    {
                        funcByte = cestat.sortListParametrosByteDePosicao.Values[idx];
                        break;
                    }

                int maxIntFatiaEntrada = (int)fanEntrada.Fatias - 1;
                int maxIntLinhaEntrada = (int)fanEntrada.Linhas - 1;
                int maxIntColunaEntrada = (int)fanEntrada.Colunas - 1;

                for (int fatia = 0; fatia < fanSaida.Fatias; fatia++)
                {
                    intFatia = (int)(fatia / dblRazaoFatias);
                    intFatia = intFatia < fanEntrada.Fatias ? intFatia : maxIntFatiaEntrada;
                    for (int linha = 0; linha < fanSaida.Linhas; linha++)
                    {
                        intLinha = (int)(linha / dblRazaoLinhas);
                        intLinha = intLinha < fanEntrada.Linhas ? intLinha : maxIntLinhaEntrada;
                        for (int coluna = 0; coluna < fanSaida.Colunas; coluna++)
                        {
                            intColuna = (int)(coluna / dblRazaoColunas);
                            intColuna = intColuna < fanEntrada.Colunas ? intColuna : maxIntColunaEntrada;
                            vtVoxelRetirado = CConverte.ToArray1DByte(fanEntrada.CortaMtb3d(intFatia, intLinha, intColuna, ConstantesRENVOTRA.ptr3dVizinhanca3x3x3));
                            fanSaida[fatia, linha, coluna] = funcByte(vtVoxelRetirado);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                System.Windows.MessageBox.Show(e.Message);
            }

            return fanSaida;
        }

        /// <summary>
        /// Loads a volume through the dialog, resamples it and writes every output slice as an
        /// image file in the SGI file's folder, then asks whether to close the application. The
        /// form's value becomes the output X size, Y and Z scale by value / input columns, and
        /// fclf[1] is the base name. Example: 256 columns, 128 rows and 60 slices with value 512
        /// give ratio 2, so the output point is (512, 256, 120).
        /// </summary>
        public static void ReamostragemXYZ_FclfRStr(System.Windows.Forms.Form forma, EnumTipoReamostragem enumvalor, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpenSGI)
        {
            // The caption is saved so it can be restored after the progress messages overwrite it.
            string strTeste = forma.Text;
            CFantoma ftmReamostrado;

            ftmReamostrado = ToCFantomaEntrada(forma, dlgOpenSGI);
            double dbl0 = fclf.ToDouble();
            string strNomeBase = fclf[1];
            string strDirSaida = System.IO.Path.GetDirectoryName(dlgOpenSGI.FileName);
            // The path is built with a backslash separator; the writer appends the slice number
            // and the extension.
            string strArqSaida = string.Format("{0}\\{1}", strDirSaida, strNomeBase);
            /* OBS Importante: Linhas_SGI = Width_BMP e Colunas_SGI = Height_BMP. */

            double dblRazao;
            System.Windows.Media.Media3D.Point3D ptr3dSaida;
            ptr3dSaida = new System.Windows.Media.Media3D.Point3D();

            if (enumvalor == EnumTipoReamostragem.XYZSemDeformacaoX)
            {
                dblRazao = dbl0 / ftmReamostrado.Colunas;
                ptr3dSaida = new System.Windows.Media.Media3D.Point3D(dbl0, dblRazao * ftmReamostrado.Linhas, dblRazao * ftmReamostrado.Fatias);
            }
            else
                return;

            // Writes the files directly from the input volume, with no resampled CFantoma kept in
            // memory.
            ReamostragemXYZ(forma, ptr3dSaida, strArqSaida, ftmReamostrado);
            // Receives the caption saved at the start and the loaded volume once all images are
            // written.
            LiberaObjetoVoltaLegedaCursorPadroes(forma, strTeste, ftmReamostrado);

            CControles.FechaAplicativoWF("As imagens JPEG foram salvas na mesma pasta da pilha SGI.\nDeseja fechar o programa?", CControles.strMensagemBoxFim);
        }

        /// <summary>
        /// Writes resampled slices straight to image files. X gives the bitmap width, Y its height
        /// and Z the number of files. A bitmap x position maps to an input column through the ratio
        /// width / columns, and a y position to an input row through the ratio height / rows, each
        /// truncated and clamped as in the other resampling methods. The grey voxel value is copied
        /// into all three colour channels.
        /// </summary>
        public static void ReamostragemXYZ(System.Windows.Forms.Form forma, System.Windows.Media.Media3D.Point3D ptr3dSaida, string strNomeArquivoBaseSaida, CFantoma fanEntrada)
        {
            string strExt = "." + CIO.dicionarioFormatoImagem[EnumImageFormat.jpg];
            uint voxelAtual;
            int intLinhaSaida = (int)ptr3dSaida.X;
            int intColunaSaida = (int)ptr3dSaida.Y;
            int intFatiaSaida = (int)ptr3dSaida.Z;
            // The row ratio uses the bitmap height and the column ratio the width, because the
            // loop below takes y as the input row and x as the input column.
            double razaoLinhas = intColunaSaida * 1f / fanEntrada.Linhas;
            double razaoColunas = intLinhaSaida * 1f / fanEntrada.Colunas;
            double razaoFatias = intFatiaSaida * 1f / fanEntrada.Fatias;
            string strNomeArquivoSaida;
            // The zero-padding width equals the digit count of the slice total: 120 slices give D3
            // and names ending 001 to 120.
            string strD_n = string.Format("D{0}", intFatiaSaida.ToString().Length);

            int i, j, k;
            // One bitmap is reused for every slice. Each pass sets every pixel before saving, so
            // nothing needs clearing between slices.
            System.Drawing.Bitmap bmpSaida = new System.Drawing.Bitmap(intLinhaSaida, intColunaSaida);
            byte byteR, byteG, byteB;

            for (uint ftIdx = 0; ftIdx < intFatiaSaida; ftIdx++)
            {
                k = (int)(ftIdx / razaoFatias);
                k = k < fanEntrada.Fatias ? k : (int)fanEntrada.Fatias - 1;
                // A single index walks the slice row by row; with width 4, ijIdx 9 is y = 2, x =
                // 1.
                for (int ijIdx = 0; ijIdx < intColunaSaida * intLinhaSaida; ijIdx++)
                {
                    i = ijIdx / intLinhaSaida;
                    j = ijIdx % intLinhaSaida;

                    i = (int)(i / razaoLinhas);
                    i = i < fanEntrada.Linhas ? i : (int)fanEntrada.Linhas - 1;
                    j = (int)(j / razaoColunas);
                    j = j < fanEntrada.Colunas ? j : (int)fanEntrada.Colunas - 1;

                    voxelAtual = fanEntrada.VoxelAtual(k, i, j);
                    byteR = byteG = byteB = fanEntrada[voxelAtual];
                    bmpSaida.SetPixel(ijIdx % intLinhaSaida, ijIdx / intLinhaSaida, System.Drawing.Color.FromArgb(byteR, byteG, byteB));
                }
                // Files are numbered from 1, so the first slice is saved with suffix 1 padded to
                // the width above.
                strNomeArquivoSaida = strNomeArquivoBaseSaida + (ftIdx + 1).ToString(strD_n) + strExt;
                bmpSaida.Save(strNomeArquivoSaida);
                forma.Text = string.Format("Salvas {0} de {1} imagens JPG...", ftIdx + 1, intFatiaSaida);
            }
        }

        /// <summary>
        /// Rotates a volume by theta (the Width of sizerThetaPhi) and phi (the Height), both in
        /// degrees, about the centre of an output of size sizei3dCLFSaida. First the eight corners
        /// of the input box are rotated forward to find the box they span, clipped to the output.
        /// Then each voxel of that box is rotated back to an input position and copied if it falls
        /// inside the input. Output voxels outside the mapped region keep the constructor's value.
        /// </summary>
        public static CFantoma Rotacao(System.Drawing.SizeF sizerThetaPhi, Szi3D sizei3dCLFSaida, CFantoma fanEntrada)
        {
            CFantoma fanSaida = new CFantoma(sizei3dCLFSaida);
            int intFatiasEntrada = (int)fanEntrada.Fatias;
            int intLinhasEntrada = (int)fanEntrada.Linhas;
            int intColunasEntrada = (int)fanEntrada.Colunas;
            int intFatiasSaida = (int)fanSaida.Fatias;
            int intLinhasSaida = (int)fanSaida.Linhas;
            int intColunasSaida = (int)fanSaida.Colunas;
            int intHalfColunasSaida = (int)fanSaida.Colunas / 2;
            int intHalfLinhasSaida = (int)fanSaida.Linhas / 2;
            int intHalfFatiasSaida = (int)fanSaida.Fatias / 2;
            // dblSenTheta first holds theta in radians and is replaced by its sine once the cosine
            // has been taken; dblSenPhi is handled the same way.
            double dblSenTheta = sizerThetaPhi.Width * (System.Math.PI / 180d);
            double dblCosTheta = System.Math.Cos(dblSenTheta);
            dblSenTheta = System.Math.Sin(dblSenTheta);
            double dblSenPhi = sizerThetaPhi.Height * (System.Math.PI / 180d);
            double dblCosPhi = System.Math.Cos(dblSenPhi);
            dblSenPhi = System.Math.Sin(dblSenPhi);
            // Stepping by size minus intDL makes the scan below touch only the first and last
            // index on each axis.
            const int intDL = 1;

            // These products are reused by both mappings. As computed here, dblCosThetaSenPhi =
            // sinθ·cosφ, dblCosThetaCosPhi = cosθ·cosφ, dblSenThetaSenPhi = sinθ·sinφ and
            // dblSenThetaCosPhi = cosθ·sinφ.
            double dblCosThetaSenPhi = dblSenTheta * dblCosPhi;
            double dblCosThetaCosPhi = dblCosTheta * dblCosPhi;
            double dblSenThetaSenPhi = dblSenTheta * dblSenPhi;
            double dblSenThetaCosPhi = dblCosTheta * dblSenPhi;

            /* OBS: Linhas são paralelas ao eixo X.
             *      Colunas são paralelas ao eixo Y.
             */
            int fatia;
            int linha;
            int coluna;

            int minIntColunaEntrada = 0;
            int maxIntColunaEntrada = (int)fanEntrada.Colunas;
            int minIntLinhaEntrada = 0;
            int maxIntLinhaEntrada = (int)fanEntrada.Linhas;
            int minIntFatiaEntrada = 0;
            int maxIntFatiaEntrada = (int)fanEntrada.Fatias;
            int deltaFatia = intFatiasEntrada - minIntFatiaEntrada;
            int deltaLinha = intLinhasEntrada - minIntLinhaEntrada;
            int deltaColuna = intColunasEntrada - minIntColunaEntrada;


            /* OBS: (minColunaSaida, minLinhaSaida, minFatiaSaida) é o vértice
             *      inferior-esquerdo-trás do paralelepípedo.
             *
             * OBS: (maxColunaSaida, maxLinhaSaida, maxFatiaSaida) é o vértice
             *      superior-direito-frente do paralelepípedo. ESTES DOIS
             *      PONTOS DEFINEM COMPLETAMENTE AS DIMENSÕES DO
             *      PARALELEPÍPEDO!!!
             */

            int minIntColunaSaida = int.MaxValue;
            int maxIntColunaSaida = int.MinValue;
            int minIntLinhaSaida = int.MaxValue;
            int maxIntLinhaSaida = int.MinValue;
            int minIntFatiaSaida = int.MaxValue;
            int maxIntFatiaSaida = int.MinValue;
            int cxS;
            int cyS;
            int cz;

            // A step of max(1, n − 1) visits indices 0 and n − 1, so the three loops reach the
            // eight corners. For n = 100 these are 0 and 99, for n = 2 the step of 1 gives 0 and
            // 1, and for n = 1 only 0.
            for (fatia = minIntFatiaEntrada; fatia < maxIntFatiaEntrada; fatia += System.Math.Max(1, deltaFatia - intDL))
            {
                for (linha = minIntLinhaEntrada; linha < maxIntLinhaEntrada; linha += System.Math.Max(1, deltaLinha - intDL))
                {
                    for (coluna = minIntColunaEntrada; coluna < maxIntColunaEntrada; coluna += System.Math.Max(1, deltaColuna - intDL))
                    {
                        // Input corners are measured from the output half sizes, so input and
                        // output share the same centre shift. Adding 0.5 before the integer cast
                        // rounds non-negative results to the nearest index.
                        cxS = intHalfColunasSaida + (int)((coluna - intHalfColunasSaida) * dblCosTheta +
                                (linha - intHalfLinhasSaida) * dblSenTheta + 0.5);
                        cyS = intHalfLinhasSaida + (int)(-(coluna - intHalfColunasSaida) * dblCosThetaSenPhi +
                                (linha - intHalfLinhasSaida) * dblCosThetaCosPhi + (fatia - intHalfFatiasSaida) * dblSenPhi + 0.5);
                        cz = intHalfFatiasSaida + (int)((coluna - intHalfColunasSaida) * dblSenThetaSenPhi -
                                (linha - intHalfLinhasSaida) * dblSenThetaCosPhi + (fatia - intHalfFatiasSaida) * dblCosPhi + 0.5);

                        if (cxS < minIntColunaSaida) minIntColunaSaida = cxS;
                        if (cxS > maxIntColunaSaida) maxIntColunaSaida = cxS;
                        if (cyS < minIntLinhaSaida) minIntLinhaSaida = cyS;
                        if (cyS > maxIntLinhaSaida) maxIntLinhaSaida = cyS;
                        if (cz < minIntFatiaSaida) minIntFatiaSaida = cz;
                        if (cz > maxIntFatiaSaida) maxIntFatiaSaida = cz;
                    }
                }
            }

            // Clipping keeps the box inside the output volume, so corners rotated outside it
            // cannot enlarge the region that is filled.
            if (minIntColunaSaida < 0) minIntColunaSaida = 0;
            if (maxIntColunaSaida >= intColunasSaida) maxIntColunaSaida = intColunasSaida - 1;
            if (minIntLinhaSaida < 0) minIntLinhaSaida = 0;
            if (maxIntLinhaSaida >= intLinhasSaida) maxIntLinhaSaida = intLinhasSaida - 1;
            if (minIntFatiaSaida < 0) minIntFatiaSaida = 0;
            if (maxIntFatiaSaida >= intFatiasSaida) maxIntFatiaSaida = intFatiasSaida - 1;

            // The bounds are inclusive, hence the + 1: a box from 3 to 10 spans 8 voxels.
            int deltaColunaSaida = maxIntColunaSaida - minIntColunaSaida + 1;
            int deltaLinhaSaida = maxIntLinhaSaida - minIntLinhaSaida + 1;
            int deltaFatiaSaida = maxIntFatiaSaida - minIntFatiaSaida + 1;

            // The extra 0.5 on each centre makes the integer casts in the inverse mapping round
            // rather than truncate for non-negative positions.
            double dblIntHalfColunaSaida = intHalfColunasSaida + 0.5f;
            double dblIntHalfLinhaSaida = intHalfLinhasSaida + 0.5f;
            double dblIntHalfFatiaSaida = intHalfFatiasSaida + 0.5f;

            cz = minIntFatiaSaida;
            uint voxelAtualSaida, voxelAtualEntrada;
            // cz advances together with f, holding the output slice currently being filled.
            for (int f = 0; f < deltaFatiaSaida; f++, cz++)
            {
                for (int l = 0; l < deltaLinhaSaida; l++)
                {
                    // The input slice depends only on the output slice and row, so it is computed
                    // once per row, and the whole row is skipped when it falls outside the input.
                    fatia = (int)(dblIntHalfFatiaSaida + (minIntFatiaSaida - intHalfFatiasSaida + f) * dblCosPhi +
                                  (minIntLinhaSaida - intHalfLinhasSaida + l) * dblSenPhi);
                    if (fatia < minIntFatiaEntrada ||
                        fatia >= maxIntFatiaEntrada) continue;
                    cyS = minIntLinhaSaida + l;
                    for (int n = 0; n < deltaColunaSaida; n++)
                    {
                        // The inverse rotation gives the input column and then the input row. Each
                        // is checked before use, so an output voxel with any coordinate outside
                        // the input is left untouched.
                        coluna = (int)(dblIntHalfColunaSaida + (minIntFatiaSaida - intHalfFatiasSaida + f) * dblSenThetaSenPhi -
                                       (minIntLinhaSaida - intHalfLinhasSaida + l) * dblCosThetaSenPhi +
                                       (minIntColunaSaida - intHalfColunasSaida + n) * dblCosTheta);
                        if (coluna < minIntColunaEntrada ||
                            coluna >= maxIntColunaEntrada) continue;
                        linha = (int)(dblIntHalfLinhaSaida - (minIntFatiaSaida - intHalfFatiasSaida + f) * dblSenThetaCosPhi +
                                      (minIntLinhaSaida - intHalfLinhasSaida + l) * dblCosThetaCosPhi +
                                      (minIntColunaSaida - intHalfColunasSaida + n) * dblSenTheta);
                        if (linha < minIntLinhaEntrada ||
                            linha >= maxIntLinhaEntrada) continue;
                        cxS = minIntColunaSaida + n;
                        // The input index is built in slice, row, column order, and the output
                        // index from (cz, cyS, cxS), where cyS is the output row and cxS the
                        // output column.
                        voxelAtualEntrada = fanEntrada.VoxelAtual(fatia, linha, coluna);
                        voxelAtualSaida = fanSaida.VoxelAtual(cz, cyS, cxS);
                        fanSaida[voxelAtualSaida] = fanEntrada[voxelAtualEntrada];
                    }
                }
            }

            return fanSaida;
        }

        /// <summary>
        /// Rotates into a cube. The edge starts as the column count, raised to the row count if
        /// that is larger, or otherwise to the slice count if that is larger. For a non-cubic input
        /// the edge becomes the integer part of the input diagonal. Example: 100 × 100 × 50 gives
        /// √22500 = 150, a cube of edge 150.
        /// </summary>
        public static CFantoma RotacaoVelha(System.Drawing.SizeF sizerThetaPhi, CFantoma fanEntrada)
        {
            uint raioCLFSaida = fanEntrada.Colunas;
            if (raioCLFSaida < fanEntrada.Linhas) raioCLFSaida = fanEntrada.Linhas;
            else if (raioCLFSaida < fanEntrada.Fatias) raioCLFSaida = fanEntrada.Fatias;

            if (fanEntrada.Colunas != fanEntrada.Linhas ||
                fanEntrada.Colunas != fanEntrada.Fatias ||
                fanEntrada.Fatias != fanEntrada.Linhas)

            {
                uint diagonalCLFEntrada = (uint)(System.Math.Sqrt(System.Math.Pow(fanEntrada.Colunas, 2d) +
                                                                  System.Math.Pow(fanEntrada.Linhas, 2d) +
                                                                  System.Math.Pow(fanEntrada.Fatias, 2d)));
                raioCLFSaida += diagonalCLFEntrada - raioCLFSaida; // Para não dar erro no for que converte o cubo de entrada no cubo de saída!!!
            }

            return Rotacao(sizerThetaPhi, new Szi3D(raioCLFSaida, raioCLFSaida, raioCLFSaida), fanEntrada);
        }

        /// <summary>
        /// Applies ToCFantoma with the first form value and turns the result with
        /// EnumRotacoes.YHorario90. It then applies ToCFantoma with the second value, turns back
        /// with YAnti90 and crops the result.
        /// </summary>
        public static CFantoma Rotacao_FclPt2(FormaCLF fclf, CFantoma fanEntrada)
        {
            System.Windows.Point pt2 = fclf.ToPointWPF();
            double valor0 = pt2.X;
            double valor1 = pt2.Y;

            CFantoma fanT = ToCFantoma(EnumVisualBMP.TrueColor, valor0, fanEntrada);
            CFantoma fanTR = new CFantoma(fanT, EnumRotacoes.YHorario90);
            fanTR = ToCFantoma(EnumVisualBMP.TrueColor, valor1, fanTR);
            fanTR = new CFantoma(fanTR, EnumRotacoes.YAnti90);
            // The grey level kept is the first voxel value, in flat index order, that differs from
            // voxel 0. paralelepipedo.ToParalelepipedo gives the box holding that value, and
            // CortaVolume cuts it out.
            byte modaOrgao = fanTR[0];
            int i = 1;
            while (i < fanTR.NVoxels && fanTR[i] == modaOrgao) i++;
            modaOrgao = fanTR[i];
            paralelepipedo ptr6d = paralelepipedo.ToParalelepipedo(modaOrgao, fanTR);
            return CortaVolume(ptr6d, fanTR);
        }

        /// <summary>
        /// Splits one SGI volume into eight binary SGI files, one per bit of the byte voxels. Each
        /// file name is the input name after CString.StrSubtracao removes the extension, followed
        /// by an underscore, the file number from 1 to 8, and the extension again.
        /// </summary>
        public static void SegmentacaoBit(System.Windows.Forms.Form forma, string strInicio, string strFim, System.Windows.Forms.OpenFileDialog dlgOpenSGI)
        {
            const int intNumArquivos = 8;           // Obs: número de bits do tipo byte.
            string strTeste = forma.Text;
            // The wait cursor is set before the load and stays until the cleanup call at the end.
            CControles.AtualizaJanelaEFixaCursorEspera(forma);


            // Abre e calcula a segmentação de apenas um arqiuivo SGI.
            string strExtensao = System.IO.Path.GetExtension(dlgOpenSGI.FileName);
            string strNomeBase = CString.StrSubtracao(dlgOpenSGI.FileName, strExtensao) + "_";


            CFantoma ftmSubEntrada = ToCFantomaEntrada(forma, dlgOpenSGI, strInicio);

            CFantoma ftmSubSaida;

            for (int num = 0; num < intNumArquivos; num++)
            {
                forma.Text = string.Format("{0} Gerando e Salvando {1} de {2} Arquivos SGI", forma.Text, num + 1, intNumArquivos);
                // The loop counter is passed as the bit index 0 to 7, while the file number
                // written into the name is num + 1.
                ftmSubSaida = SegmentacaoBit(num, ftmSubEntrada);

                ftmSubSaida.Nome = strNomeBase + (num + 1).ToString() + strExtensao;
                CIO.WriteSGI(ftmSubSaida);
            }

            LiberaObjetoVoltaLegedaCursorPadroes(forma, strTeste, ftmSubEntrada);
            CControles.FechaAplicativoWF(strFim, CControles.strMensagemBoxFim);
        }

        /// <summary>
        /// Produces a binary mask of one bit: a voxel becomes 255 where CPID.GetBit reports that
        /// bit set and 0 otherwise. valor0 is truncated to an int bit index.
        /// </summary>
        public static CFantoma SegmentacaoBit(double valor0, CFantoma fanEntrada)
        {
            int intbit = (int)valor0;
            CFantoma fanSaida = new CFantoma(fanEntrada.Size);


            for (uint voxel = 0; voxel < fanEntrada.NVoxels; voxel++)
                fanSaida[voxel] = CPID.GetBit(fanEntrada[voxel], intbit) ? byte.MaxValue : byte.MinValue;

            return fanSaida;
        }

        /// <summary>
        /// The form value counts from 1, so entering 1 selects bit index 0 and entering 8 selects
        /// bit index 7.
        /// </summary>
        public static CFantoma SegmentacaoBit_FclfR(FormaCLF fclf, CFantoma fanEntrada)
        {
            return SegmentacaoBit(fclf.ToDouble() - 1, fanEntrada);
        }

        /// <summary>
        /// Each voxel tests its own randomly drawn bit index, 0 to 7 when the bound 8 is exclusive
        /// as in System.Random.Next. The mask therefore mixes bit planes, and repeated runs give
        /// different results.
        /// </summary>
        public static CFantoma SegmentacaoBit_MC(CFantoma fanEntrada)
        {
            CFantoma fanSaida = new CFantoma(fanEntrada.Size);
            int i;

            for (uint voxel = 0; voxel < fanEntrada.NVoxels; voxel++)
            {
                i = CGNA.randNativo.Next(0, 8);
                fanSaida[voxel] = CPID.GetBit(fanEntrada[voxel], i) ? byte.MaxValue : byte.MinValue;
            }

            return fanSaida;
        }

        /// <summary>
        /// Thresholds should rise. A voxel takes the grey level of the first threshold it does not
        /// exceed, and those levels are spread evenly from 0 to 255 (a single threshold gives 255).
        /// A voxel above every threshold keeps the constructor's value.
        /// </summary>
        public static CFantoma SegmentacaoLimiar(FormaCLF fclf, CFantoma fanEntrada)
        {
            // The thresholds come from the form's first text box.
            double[] vtLimiares = fclf.ToArray1DR_TextBox(0);
            CFantoma fanSaida = new CFantoma(fanEntrada.Size);

            try
            {
                byte[] vt = new byte[vtLimiares.Length];

                int indice = 0;
                for (; indice < vt.Length; indice++)
                    vt[indice] = (byte)(vt.Length == 1 ? 255 : indice * 255 / (vt.Length - 1));

                for (uint idxVoxel = 0; idxVoxel < fanSaida.NVoxels; idxVoxel++)
                {
                    indice = 0;
                    for (; indice < vt.Length; indice++)
                        if (fanEntrada[idxVoxel] <= (byte)vtLimiares[indice])
                        {
                            fanSaida[idxVoxel] = vt[indice];
                            break;
                        }
                }
            }
            catch (System.Exception e)
            {
                System.Windows.MessageBox.Show(e.Message);
            }

            return fanSaida;
        }

        /// <summary>
        /// Searches for a threshold that brings the share of 255 voxels down to the form's
        /// percentage or below, either per slice (b3D false) or once for the whole volume. In the
        /// per-slice case each slice is thresholded at 1, 2, 3 and so on until its share reaches
        /// the target, and the results are stacked. In the volume case the candidate thresholds
        /// come from ContaVoxels. Thresholds and shares are reported in the caption.
        /// </summary>
        public static CFantoma SegmentacaoLimiarSGI_FclfR(System.Windows.Forms.Form forma, bool b3D, FormaCLF fclf, CFantoma fanEntrada)
        {
            CFantoma fanSaida = null;
            double dblPercentual;
            double dblValor0 = fclf.ToDouble();
            int contObjeto0, limiar, numVoxelsTotal;
            uint fatia;
            double dblPercentualTotal;
            int intLimiarTotal;
            System.Drawing.Bitmap bmp, bmpSaida;
            System.Drawing.Point[] vtPt2d;


            if (!b3D)
            {
                // In the per-slice case numVoxelsTotal counts one slice only, because the share is
                // measured per slice.
                numVoxelsTotal = (int)(fanEntrada.Linhas * fanEntrada.Colunas);

                dblPercentualTotal = 0;
                intLimiarTotal = 0;

                fanSaida = new CFantoma(fanEntrada.Size);

                for (fatia = 0; fatia < fanEntrada.Fatias; fatia++)
                {
                    bmp = CPID.ToBitmap(EnumVisualBMP.Monochromatic, (int)fatia, fanEntrada);

                    // Starting at 100 forces at least one pass unless the target is 100 or more;
                    // in that case the bitmap created just below is what gets added.
                    dblPercentual = 100;

                    limiar = 1;
                    bmpSaida = CPID.ToBitmap(bmp.Size);
                    while (dblPercentual > dblValor0)
                    {
                        bmpSaida.Dispose();
                        bmpSaida = CPID.SegmentacaoLimiarBMP(limiar, bmp);
                        contObjeto0 = CEstatistica.ContaCT(byte.MaxValue, bmpSaida);
                        // The arithmetic is integer, so the share is truncated to a whole percent
                        // before the comparison: 1499 of 10000 voxels counts as 14.
                        dblPercentual = 100 * contObjeto0 / numVoxelsTotal;
                        // limiar is incremented after each attempt, so on exit it is one above the
                        // threshold that produced bmpSaida, and that is the value summed and
                        // displayed.
                        limiar++;
                    }

                    intLimiarTotal += limiar;
                    dblPercentualTotal += dblPercentual;
                    forma.Text = string.Format("Resultado da imagem {0}: Limiar = {1}, Percentual = {2}% / {3}%", fatia + 1, limiar, dblPercentual, dblValor0);
                    CMatematica.Adicao((uint)fatia, bmpSaida, fanSaida);
                    bmpSaida.Dispose();
                    bmp.Dispose();
                }
                // The mean threshold is an integer quotient of the summed thresholds by the slice
                // count, while the mean percentage is a double.
                forma.Text = string.Format("A pilha SGI de imagens com limiar médio igual a {0}\ne percentual médio igual a {1}% foi criada.\nDeseja salvá-la?",
                                            intLimiarTotal / fanSaida.Fatias, dblPercentualTotal / fanSaida.Fatias);
            }
            else
            {
                numVoxelsTotal = (int)fanEntrada.NVoxels;
                fatia = 0;
                // Candidate thresholds are the X values of the points from ContaVoxels, taken in
                // array order and raised to at least 1. The loop stops at the first candidate that
                // meets the target or after the last one, keeping the last attempt.
                vtPt2d = ContaVoxels(fanEntrada);
                do
                {
                    limiar = System.Math.Max(1, vtPt2d[fatia].X);

                    fanSaida = SegmentacaoLimiarSGI(limiar, fanEntrada);
                    contObjeto0 = CEstatistica.ContaCT(byte.MaxValue, fanSaida);
                    // Here the division is done in double, so the share keeps its fraction.
                    dblPercentual = 100 * contObjeto0 / (double)numVoxelsTotal;
                    // fatia counts cycles here. The pre-increment makes the caption start at 1 and
                    // lets the loop test compare the number of candidates tried.
                    forma.Text = string.Format("Resultado do {0}º ciclo: Limiar = {1}, Percentual = {2}% / {3}%",
                                               ++fatia, limiar, dblPercentual.ToString("F2"), dblValor0);
                } while (dblPercentual > dblValor0 && fatia < vtPt2d.Length);

                forma.Text = string.Format("A pilha SGI de imagens com limiar igual a {0}\ne percentual igual a {1}% foi criada.",
                                           limiar, dblPercentual.ToString("F2"));
            }

            return fanSaida;
        }

        /// <summary>
        /// Binary threshold: voxels below (byte)nctLimiar become 0 and all others 255, so a
        /// threshold of 0 makes every voxel 255.
        /// </summary>
        public static CFantoma SegmentacaoLimiarSGI(double nctLimiar, CFantoma fanEntrada)
        {
            CFantoma fanSaida = new CFantoma(fanEntrada.Size);

            try
            {
                for (uint idxVoxel = 0; idxVoxel < fanSaida.NVoxels; idxVoxel++)
                {
                    if (fanEntrada[idxVoxel] < (byte)nctLimiar)
                        fanSaida[idxVoxel] = byte.MinValue;
                    else
                        fanSaida[idxVoxel] = byte.MaxValue;
                }
            }
            catch (System.Exception e)
            {
                System.Windows.MessageBox.Show(e.Message);
            }

            return fanSaida;
        }

        /// <summary>
        /// Passes the form value unchanged as the threshold.
        /// </summary>
        public static CFantoma SegmentacaoLimiarSGI_FlcfR(FormaCLF fclf, CFantoma fanEntrada)
        {
            return SegmentacaoLimiarSGI(fclf.ToDouble(), fanEntrada);
        }

        /// <summary>
        /// Runs the 2D CPID.SegmentacaoQIsing_FclfRCrbInt slice by slice along three orientations
        /// and fuses the results per voxel. The first pass uses the input slices as they are. The
        /// other two first swap axes with TrocarColunasPorFatias or TrocarColunasPorLinhas, segment
        /// each slice, then apply the same swap again. The fusion reads all three volumes at the
        /// same flat index, so it depends on that second swap restoring the input layout.
        /// </summary>
        public static CFantoma SegmentacaoQIsing_FclfRCrbStrInt(FormaCLF fclf, bool bComDispersao, ColecaoRadioButton crb, string strMedidaTendencia, CFantoma fanEntrada)
        {
            CFantoma ftmIsingDeIntensidade = new CFantoma(fanEntrada);
            CFantoma ftmIsingAxial = new CFantoma(fanEntrada.Size);
            System.Drawing.Bitmap bmpIntensidade, bmpIsing;

            for (int i = 0; i < ftmIsingAxial.Fatias; i++)
            {
                bmpIntensidade = CPID.ToBitmap(i, ftmIsingDeIntensidade);
                bmpIsing = CPID.SegmentacaoQIsing_FclfRCrbInt(fclf, bComDispersao, crb, bmpIntensidade);
                Adiciona((uint)i, bmpIsing, ftmIsingAxial);
            }



            ftmIsingDeIntensidade = TrocarColunasPorFatias(fanEntrada);
            CFantoma ftmIsingCoronal = new CFantoma(ftmIsingDeIntensidade.Size);

            for (int i = 0; i < ftmIsingCoronal.Fatias; i++)
            {
                bmpIntensidade = CPID.ToBitmap(i, ftmIsingDeIntensidade);
                bmpIsing = CPID.SegmentacaoQIsing_FclfRCrbInt(fclf, bComDispersao, crb, bmpIntensidade);
                Adiciona((uint)i, bmpIsing, ftmIsingCoronal);
            }

            ftmIsingCoronal = TrocarColunasPorFatias(ftmIsingCoronal);


            ftmIsingDeIntensidade = TrocarColunasPorLinhas(fanEntrada);
            CFantoma ftmIsingSagital = new CFantoma(ftmIsingDeIntensidade.Size);


            for (int i = 0; i < ftmIsingSagital.Fatias; i++)
            {
                bmpIntensidade = CPID.ToBitmap(i, ftmIsingDeIntensidade);
                bmpIsing = CPID.SegmentacaoQIsing_FclfRCrbInt(fclf, bComDispersao, crb, bmpIntensidade);
                Adiciona((uint)i, bmpIsing, ftmIsingSagital);
            }

            ftmIsingSagital = TrocarColunasPorLinhas(ftmIsingSagital);

            EnumMedidasTendencia enumMedidasTendencia = EnumMedidasTendencia.Máximo;
            fdToR_3R fdHome = null;

            // strMedidaTendencia is matched against the display texts in
            // dicionarioEnumMedidasTendencia. If nothing matches, fdHome stays null, and a matched
            // member other than the four named ones falls through to Moda.
            for (int idx = 0; idx < CEstatistica.vtEnumMedidasTendencia.Length; idx++)
                if (CEstatistica.dicionarioEnumMedidasTendencia[CEstatistica.vtEnumMedidasTendencia[idx]] == strMedidaTendencia)
                {
                    enumMedidasTendencia = CEstatistica.vtEnumMedidasTendencia[idx];
                    if (enumMedidasTendencia == EnumMedidasTendencia.Máximo)
                        fdHome = new fdToR_3R(CEstatistica.Maximo);
                    else if (enumMedidasTendencia == EnumMedidasTendencia.Média)
                        fdHome = new fdToR_3R(CEstatistica.Media);
                    else if (enumMedidasTendencia == EnumMedidasTendencia.Mediana)
                        fdHome = new fdToR_3R(CEstatistica.Mediana);
                    else if (enumMedidasTendencia == EnumMedidasTendencia.Mínimo)
                        fdHome = new fdToR_3R(CEstatistica.Minimo);
                    else
                        fdHome = new fdToR_3R(CEstatistica.Moda);
                    break;
                }

            CFantoma ftmIsingHome = new CFantoma(fanEntrada.Size);
            for (int i = 0; i < ftmIsingHome.NVoxels; i++)
                ftmIsingHome[i] = (byte)fdHome(ftmIsingAxial[i], ftmIsingCoronal[i], ftmIsingSagital[i]);


            return ftmIsingHome;
        }

        /// <summary>
        /// Per-slice binary threshold: each slice uses its own mean, median or mode from
        /// CEstatistica, with voxels below it set to 0 and the rest to 255. Any other measure
        /// throws, and the catch returns the volume as constructed. Example: a slice mean of 87.6
        /// casts to 87, so a voxel of 86 becomes 0 and one of 87 becomes 255.
        /// </summary>
        public static CFantoma SegmentacaoLimiar(EnumMedidasTendencia enumMediaMedianaModa, CFantoma fanEntrada)
        {
            CFantoma fanSaida = new CFantoma(fanEntrada.Size);

            try
            {
                // This array is replaced by the result of whichever statistic call is chosen
                // below.
                double[] vtLimarPorFatia = new double[fanSaida.Fatias];

                if (enumMediaMedianaModa == EnumMedidasTendencia.Média)
                    vtLimarPorFatia = CEstatistica.Medias(fanEntrada);
                else if (enumMediaMedianaModa == EnumMedidasTendencia.Mediana)
                    vtLimarPorFatia = CEstatistica.Medianas(fanEntrada);
                else if (enumMediaMedianaModa == EnumMedidasTendencia.Moda)
                    vtLimarPorFatia = CEstatistica.Modas(fanEntrada);
                else
                    throw new System.Exception("Erro!!!");


                for (uint f = 0; f < fanSaida.Fatias; f++)
                {
                    for (uint i = 0; i < fanSaida.Linhas; i++)
                    {
                        for (uint j = 0; j < fanSaida.Colunas; j++)
                        {
                            if (fanEntrada[f,i,j] < (byte)vtLimarPorFatia[f])
                                fanSaida[f,i,j] = byte.MinValue;
                            else
                                fanSaida[f,i,j] = byte.MaxValue;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                System.Windows.MessageBox.Show(e.Message);
            }
            return fanSaida;
        }

        /// <summary>
        /// Two-label threshold, inclusive at the threshold. With idLimiar 100 and labels 0 and 1, a
        /// voxel of 100 gets 0 and one of 101 gets 1.
        /// </summary>
        public static CFantoma SegmentacaoLimiar(byte idLimiar, byte idABaixoOuIgualLimiar, byte idAcimaLimiar, CFantoma fanEntrada)
        {
            CFantoma fanSaida = new CFantoma(fanEntrada.Size);

            try
            {
                for (uint idxVoxel = 0; idxVoxel < fanSaida.NVoxels; idxVoxel++)
                {
                    if (fanEntrada[idxVoxel] <= idLimiar)
                        fanSaida[idxVoxel] = idABaixoOuIgualLimiar;
                    else
                        fanSaida[idxVoxel] = idAcimaLimiar;
                }
            }
            catch (System.Exception e)
            {
                System.Windows.MessageBox.Show(e.Message);
            }
            return fanSaida;
        }

        /// <summary>
        /// Sets every pixel to the grey nct, row by row, with one SetPixel call per pixel.
        /// </summary>
        public static void Preenche(System.Drawing.Bitmap bmp, byte nct)
        {
            for (int i = 0; i < bmp.Height; i++)
            {
                for (int j = 0; j < bmp.Width; j++)
                    bmp.SetPixel(j, i, System.Drawing.Color.FromArgb(nct, nct, nct));
            }
        }

        /// <summary>
        /// Reads the organ, hole and background grey levels from the X, Y and Z of the form point,
        /// each cast to byte. It finds the box holding the organ level and passes everything, with
        /// fd, to the overload of the same name.
        /// </summary>
        public static CFantoma PreencheBuracosInternosExternos1Orgao_FclfPt3(FormaCLF fclf, CFantoma fanEntrada, fdToByte_Array1DRParSgi fd)
        {
            System.Windows.Media.Media3D.Point3D ptr3dCorOrgao = fclf.ToPoint3D();
            byte corOrgao = (byte)ptr3dCorOrgao.X;
            byte corBurado = (byte)ptr3dCorOrgao.Y;
            byte corFundo = (byte)ptr3dCorOrgao.Z;
            paralelepipedo ptr6dOrgaoFundoNoPreenchido = paralelepipedo.ToParalelepipedo(corOrgao, fanEntrada);

            return PreencheBuracosInternosExternos1Orgao_FclfPt3(corOrgao, corBurado, corFundo, ptr6dOrgaoFundoNoPreenchido, fanEntrada, fd);
        }
    }
}
