/*
 * Cuts voxel phantoms into blocks, renders their slices as images, totals voxel counts and
 * bounding boxes per id, and works out voxel grid sizes for meshes, all for the main form. Most
 * public entry points follow one pattern. CriaLegsJan sets the captions, then one or two FormaCLF
 * or Planilha dialogs are shown, and only when every dialog comes back with bCalcular set is a
 * supplied delegate run and its result saved or shown. The shared strPadrao and strFim texts are
 * handed to the restore-and-close helpers when work ends. The list readers and sorters match rows
 * back by their (id, count) pair, so the order they return decides the order of later output.
 */
using ArquivosDeDados;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    public partial class CForm : Form
    {
        /// <summary>
        /// Asks for a block size, loads the SGI stack and checks that the size divides it. It then
        /// asks for a bone id and writes one text file per block into the stack's folder, named
        /// "micro" + id + "_" + block number + the data extension. Example: a 100×100×100 stack
        /// with blocks of 10 gives 10×10×10 = 1000 files numbered from 1. Any exception raised
        /// inside the try, including bad dialog input, ends up in a message box.
        /// </summary>
        public void CriaESalvaMicroCTs(string strNomeCompletoArquivoEntradaSGI)
        {
            FormaCLF dlgIdsDados3D = new FormaCLF(this.Icon, new AxisLabels3D[] { new AxisLabels3D("", "Dimensões dos Voxels na Pilha SGI (em Pixels)"), new AxisLabels3D("Colunas:", "Linhas:", "Fatias:"), new AxisLabels3D("10", "10", "10") });
            dlgIdsDados3D.ShowDialog();

            if (dlgIdsDados3D.bCalcular)
            {   
                // The stack is loaded outside the try block, so an exception while loading is not
                // caught by the message box handler below.
                CFantomaSGI fanEntrada = new CFantomaSGI(strNomeCompletoArquivoEntradaSGI);

                try
                {
                    Point3D ptrDimCubo = dlgIdsDados3D.ToPoint3D();
                    int DimCuboF = (int)ptrDimCubo.Z, DimCuboL = (int)ptrDimCubo.Y, DimCuboC = (int)ptrDimCubo.X;

                    // Example: 120 slices with a block depth of 10 passes, and 125 throws. A zero
                    // block size raises DivideByZeroException on the modulo, which the catch below
                    // also shows.
                    if (fanEntrada.Fatias % DimCuboF != 0 || fanEntrada.Linhas % DimCuboL != 0 || fanEntrada.Colunas % DimCuboC != 0)
                        throw (new Exception("Cada dimensão de voxel deve ser múltiplo da respectiva dimensão da pilha SGI!"));

                    // Blocks per axis. Their product, nmcTotal, is the number of files written and
                    // the figure reported at the end.
                    int nmcFatias = fanEntrada.Fatias / DimCuboF, nmcLinhas = fanEntrada.Linhas / DimCuboL, nmcColunas = fanEntrada.Colunas / DimCuboC;
                    FormaCLF dlgIdOsso = new FormaCLF(this.Icon, new AxisLabels3D("Dosimetria Óssea - Métodos das Micro-CT", "Id do Osso:", "10"));
                    dlgIdOsso.ShowDialog();

                    if (dlgIdOsso.bCalcular)
                    {
                        string strPasta = CStringWF.ObtemNomeCompletoPastaComBarras(strNomeCompletoArquivoEntradaSGI);
                        string strPaciente = "micro" + dlgIdOsso[0] + "_";
                        // strCasas is a numeric format built from nmcTotal. Every file number is
                        // passed through it so all names follow one format.
                        int nmcTotal = nmcFatias * nmcLinhas * nmcColunas; string strCasas = CStringMistas.StrDnMax(nmcTotal);
                        string strExtensao = CStringWF.StrExtensaoComPontoTexto(EnumTextFormat.data);

                        string strArquivoSaida; byte b;

                        int nmc = 1;
                        // The outer loops step a whole block at a time. nmc therefore numbers the
                        // blocks slice first, then row, then column, starting at 1.
                        for (int fatia = 0; fatia < fanEntrada.Fatias; fatia += DimCuboF)
                            for (int linha = 0; linha < fanEntrada.Linhas; linha += DimCuboL)
                                for (int coluna = 0; coluna < fanEntrada.Colunas; coluna += DimCuboC)
                                {
                                    strArquivoSaida = strPasta + strPaciente + nmc.ToString(strCasas) + strExtensao;
                                    StreamWriter swEscritorSaida = CListString.CriaEscritorArquivoTexto(strArquivoSaida);

                                    // The loop variable coluna2 runs to DimCuboF and offsets the
                                    // slice index. linha2 offsets the row, and fatia2 runs to
                                    // DimCuboC and offsets the column. Each text line therefore
                                    // holds one row of DimCuboC values, and a file has DimCuboF ×
                                    // DimCuboL lines.
                                    for (int coluna2 = 0; coluna2 < DimCuboF; coluna2++)
                                        for (int linha2 = 0; linha2 < DimCuboL; linha2++)
                                            for (int fatia2 = 0; fatia2 < DimCuboC; fatia2++)
                                            {
                                                b = fanEntrada[fatia + coluna2, linha + linha2, coluna + fatia2];
                                                // Value 0 is written as 1 and 255 as 2, and every
                                                // other byte is written unchanged.
                                                if (b == 0) b = 1; else if (b == 255) b = 2;

                                                // Each value is right-aligned in a field of width 4.
                                                // Only the last column of a row ends the line.
                                                if (fatia2 < DimCuboC - 1)
                                                    swEscritorSaida.Write(string.Format("{0,4}", b.ToString()));
                                                else
                                                    swEscritorSaida.WriteLine(string.Format("{0,4}", b.ToString()));
                                            }

                                    // Each writer is flushed and closed before the next block
                                    // opens its own file, so only one output file is open at a
                                    // time.
                                    swEscritorSaida.Flush(); swEscritorSaida.Close();
                                    nmc++;
                                }
                        // Reports nmcTotal, which equals the number of loop passes because every
                        // block wrote exactly one file.
                        FechaAplicativoWF(string.Format("{0} arquivos *.data foram salvos.\nDeseja fechar o programa?", nmcTotal));
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
            }
        }

        /// <summary>
        /// Element [0] of the array supplies the captions, and the whole array goes to CriaFclf(21,
        /// …) to build the first dialog. Element [4] builds the second. Only when both dialogs are
        /// confirmed does fde receive them together with a save base name chosen by the user. fdi
        /// is not called here; it is passed on to fde unchanged.
        /// </summary>
        public void CriaProcessaESalvaSGIs(AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor, fdToVoid_2FclfStrFD fde, fdToSgi_Point3DRStr fdi)
        {
            CriaLegsJan(vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor[0]);
            FormaCLF dlgaIdsDadosLabelsD = CriaFclf(21, vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor);
            dlgaIdsDadosLabelsD.ShowDialog();

            if (dlgaIdsDadosLabelsD.bCalcular)
            {
                FormaCLF dlgbIdsDadosLabelsD = new FormaCLF(this.Icon, vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor[4]);
                dlgbIdsDadosLabelsD.ShowDialog();

                if (dlgbIdsDadosLabelsD.bCalcular)
                {
                    fde(dlgaIdsDadosLabelsD, dlgbIdsDadosLabelsD, CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save("Nome-Base para salvar as pilhas SGI de saída..."),
                        fdi);

                    // Runs only after fde returns, so the default captions come back once all
                    // output has been written.
                    RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
                }
                else
                    return;
            }
        }

        /// <summary>
        /// The first dialog takes its layout from ptr3dJanTextBoxLabel and its texts from element
        /// [1]. The spreadsheet shows mts2d_Plh under element [2] with the given column names and
        /// four fixed widths. fd receives both confirmed windows and a user-chosen SGI base name.
        /// </summary>
        public void CriaProcessaESalvaSGIs(Point3D ptr3dJanTextBoxLabel, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0, string[,] mts2d_Plh, string[] strsNomesColunas, fdToVoid_FclfPlhStr fd)
        {
            CriaLegsJan(vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0[0]);
            FormaCLF dlgIdOrgaoBoundsDados3D = new FormaCLF(Icon, ptr3dJanTextBoxLabel, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0[1]);
            dlgIdOrgaoBoundsDados3D.ShowDialog();

            if (dlgIdOrgaoBoundsDados3D.bCalcular)
            {
                Planilha planilhaDados3D = new Planilha(Icon, mts2d_Plh, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor_PlhLegJanTab0[2], strsNomesColunas, new int[] { 20, 20, 20, 40 });
                planilhaDados3D.ShowDialog();

                if (planilhaDados3D.bCalcular)
                {
                    fd(dlgIdOrgaoBoundsDados3D, planilhaDados3D, CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save("Nome-Base para salvar as pilhas SGI de saída..."));
                    RestabelecePadraoFechaAplicativoWF(strPadrao, strFim);
                }
                else
                    return;
            }
        }

        /// <summary>
        /// No dialog is shown here. The producer runs right away, and its bitmap is saved as PNG
        /// and displayed centred on screen.
        /// </summary>
        public void CriaProcessaESalvaBMP(AxisLabels3D szs3_JanExecucaoPadraoFim, BitmapProducer fd)
        {
            CriaLegsJan(szs3_JanExecucaoPadraoFim);

            CBitmap bmpObtido = fd();
            bmpObtido.RestabeleceSalvaVisualizaImagemTrueColor(this, FormStartPosition.CenterScreen, EnumImageFormat.png, strPadrao, strFim);
        }

        /// <summary>
        /// Same as the overload without a dialog, except that the producer runs only when the
        /// dialog built from element [1] is confirmed, and it receives that dialog.
        /// </summary>
        public void CriaProcessaESalvaBMP(AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor, BitmapFromClf fd)
        {
            CriaLegsJan(vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor[0]);
            FormaCLF dlgIdsDados3D = new FormaCLF(Icon, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor[1]);
            dlgIdsDados3D.ShowDialog();

            if (dlgIdsDados3D.bCalcular)
            {
                CBitmap bmpObtido = fd(dlgIdsDados3D);
                bmpObtido.RestabeleceSalvaVisualizaImagemTrueColor(this, FormStartPosition.CenterScreen, EnumImageFormat.png, strPadrao, strFim);
            }
        }

        /// <summary>
        /// Writes one JPEG per slice next to the input, named base_&lt;n&gt;.jpg. n is 1-based and
        /// formatted with StrDnMax(slice count), and the window title shows progress. Each bitmap
        /// is Colunas wide and Linhas high. Enum values other than the two handled here write
        /// nothing.
        /// </summary>
        public void CriaProcessaESalvaBMPs(EnumVisualBMP enumVisual, CFantomaSGI fanEntrada)
        {
            string strNmsColuna = CStringMistas.StrDnMax(fanEntrada.Fatias);
            string STRBase = CStringWF.ObtemNomeBaseCompletoSemExtensao(fanEntrada.Nome);

            CBitmap bmpAtual; byte bDadoAtual; string arquivoImagemJpg;

            if (enumVisual == EnumVisualBMP.SystemColorTable)
            {
                for (int fatia = 0; fatia < fanEntrada.Fatias; fatia++)
                {
                    bmpAtual = new CBitmap(fanEntrada.Colunas, fanEntrada.Linhas);
                    Text = string.Format("Salvando imagem pseudocolorida nº {0} de {1}...", (fatia + 1).ToString(strNmsColuna), fanEntrada.Fatias);
                    // The colour table is fetched again on every slice. Each voxel byte indexes it
                    // directly, so the table must have an entry for every byte value used.
                    VtCores vtc = RgbColor.TabelaCoresSistema();

                    for (int linha = 0; linha < bmpAtual.Height; linha++)
                        for (int coluna = 0; coluna < bmpAtual.Width; coluna++)
                        {
                            bDadoAtual = fanEntrada[fatia, linha, coluna];
                            // Bitmap indexing is [x = column, y = row], while phantom indexing is
                            // [slice, row, column].
                            bmpAtual[coluna, linha] = vtc[bDadoAtual];
                        }

                    arquivoImagemJpg = string.Format("{0}_{1}.jpg", STRBase, (fatia + 1).ToString(strNmsColuna));
                    bmpAtual.Save(arquivoImagemJpg);
                    // Each slice's bitmap is released before the next one is created, so only one
                    // is held at a time.
                    CBitmap.LiberaEAnula(bmpAtual);
                }
            }
            else if (enumVisual == EnumVisualBMP.Monochromatic)
            {
                for (int fatia = 0; fatia < fanEntrada.Fatias; fatia++)
                {
                    bmpAtual = new CBitmap(fanEntrada.Colunas, fanEntrada.Linhas);
                    Text = string.Format("Salvando imagem monocromática nº {0} de {1}...", (fatia + 1).ToString(strNmsColuna), fanEntrada.Fatias);

                    for (int linha = 0; linha < bmpAtual.Height; linha++)
                        for (int coluna = 0; coluna < bmpAtual.Width; coluna++)
                        {
                            bDadoAtual = fanEntrada[fatia, linha, coluna];
                            // A grey level with red, green and blue all equal to the voxel byte.
                            // For example, 128 becomes (128,128,128).
                            bmpAtual[coluna, linha] = Color.FromArgb(bDadoAtual, bDadoAtual, bDadoAtual);
                        }

                    arquivoImagemJpg = string.Format("{0}_{1}.jpg", STRBase, (fatia + 1).ToString(strNmsColuna));
                    bmpAtual.Save(arquivoImagemJpg);
                    CBitmap.LiberaEAnula(bmpAtual);
                }
            }
        }

        /// <summary>
        /// Returns the first key, in dictionary enumeration order, whose description appears
        /// anywhere in the line. Example: if a description is a substring of the header, that key
        /// wins. _3dsMax is returned both when its own description matches and when nothing
        /// matches.
        /// </summary>
        public static EnumSoftwareMalha ObtemEnumSoftwareDeMalha(string strPrimeiraLinha)
        {
            EnumDescripionDictionary<EnumSoftwareMalha> enumDescricaoDicionario = new EnumDescripionDictionary<EnumSoftwareMalha>();

            EnumSoftwareMalha enumSoftware = EnumSoftwareMalha._3dsMax;

            foreach (EnumSoftwareMalha enumSoftwareMalha in enumDescricaoDicionario.Keys)
                if (strPrimeiraLinha.Contains(enumDescricaoDicionario[enumSoftwareMalha]))
                {
                    enumSoftware = enumSoftwareMalha;
                    break;
                }

            return enumSoftware;
        }

        /// <summary>
        /// Same search, but also gives back the matched description after passing it through
        /// StrRemoveEspacosEmBranco. When nothing matches, the empty string goes through that call
        /// instead.
        /// </summary>
        public static EnumSoftwareMalha ObtemEnumEDescricaoSoftwareDeMalha(string strPrimeiraLinha, out string strSoftwareOrigemOBJ)
        {
            EnumDescripionDictionary<EnumSoftwareMalha> enumDescricaoDicionario = new EnumDescripionDictionary<EnumSoftwareMalha>();

            EnumSoftwareMalha enumSoftware = EnumSoftwareMalha._3dsMax;
            strSoftwareOrigemOBJ = string.Empty;

            foreach (EnumSoftwareMalha enumSoftwareMalha in enumDescricaoDicionario.Keys)
                if (strPrimeiraLinha.Contains(enumDescricaoDicionario[enumSoftwareMalha]))
                {
                    enumSoftware = enumSoftwareMalha;
                    strSoftwareOrigemOBJ = enumDescricaoDicionario[enumSoftwareMalha];
                    break;
                }

            strSoftwareOrigemOBJ = CStringMistas.StrRemoveEspacosEmBranco(strSoftwareOrigemOBJ);
            return enumSoftware;
        }

        /// <summary>
        /// Keeps entries with Contagem &gt; 0 in their original order. The input list is not
        /// changed.
        /// </summary>
        public List<VolumeOfInterest> ObtemVolumesOrgaos(List<VolumeOfInterest> listaVoisPossiveis)
        {
            List<VolumeOfInterest> listaVolumesIdAtivo = new List<VolumeOfInterest>();

            VolumeOfInterest voi;

            for (int volume = 0; volume < listaVoisPossiveis.Count; volume++)
            {
                voi = listaVoisPossiveis[volume];
                if (voi.Contagem > 0)
                    listaVolumesIdAtivo.Add(voi);
            }

            return listaVolumesIdAtivo;
        }

        /// <summary>
        /// Row 0 is skipped, and every later row is split on tabs. Field 0 is the id and field 1
        /// the count. Fields 3, 5 and 7 give the minimum corner, and fields 4, 6 and 8 the
        /// inclusive maximum corner. The first row whose id matches wins. When no row matches, the
        /// default VOI is returned. VTBoolDados is sized to NVoxels in both cases.
        /// </summary>
        public VolumeOfInterest ObtemVoi(byte idProcurado, CListString listaStringIdsContagensVolumes)
        {
            VolumeOfInterest voi = new VolumeOfInterest();
            char cSeparador = CStringMistas.cTabulacao;
            string[] vtstrVoi;
            byte idEncontrado;
            int contagemEncontrada;
            Point3D ptrINicial, ptrIFinalInclusive;

            for (int k = 1; k < listaStringIdsContagensVolumes.Count; k++)
            {
                vtstrVoi = CStringMistas.Split(cSeparador, listaStringIdsContagensVolumes[k]);
                idEncontrado = CConverteMistas.ToByte(vtstrVoi[0]);

                if (idEncontrado == idProcurado)
                {
                    contagemEncontrada = CConverteMistas.ToInt(vtstrVoi[1]);
                    ptrINicial = CPoint3DCollection.ToPoint3D(vtstrVoi, 3, 5, 7);
                    ptrIFinalInclusive = CPoint3DCollection.ToPoint3D(vtstrVoi, 4, 6, 8);
                    voi = new VolumeOfInterest(idEncontrado, contagemEncontrada, ptrINicial, ptrIFinalInclusive);
                    break;
                }
            }

            // Gives the VOI an empty voxel mask sized to its box, ready for AdicionaDados in the
            // overload below to fill.
            voi.VTBoolDados = new bool[voi.NVoxels];
            return voi;
        }

        public VolumeOfInterest ObtemVoi(byte idProcurado, string strNomeCompletoArquivoSGI, CListString listaStringIdsContagensVolumes)
        {
            // Finds the box first so AdicionaDados reads the SGI into a mask that already has the
            // right size, and returns whatever AdicionaDados returns.
            VolumeOfInterest voi = ObtemVoi(idProcurado, listaStringIdsContagensVolumes);
            return voi.AdicionaDados(strNomeCompletoArquivoSGI);
        }

        /// <summary>
        /// Opens the SGI files one at a time and scans each inside the bounds from
        /// ObtemVolumeDadosFantoma(0). For every nonzero voxel it adds 1 to that id's count and
        /// widens the id's box. Only ids found at least once are returned. The array must hold at
        /// least one name, because index 0 is opened before the loop.
        /// </summary>
        public List<VolumeOfInterest> ObtemVoisEContagensEmSGIs(string[] strsNomesCompletosArquivosEntradaSGI, out string strDimensoesFan)
        {
            int nFatias = strsNomesCompletosArquivosEntradaSGI.Length;
            Point[] vtptrInformacao = new Point[255]; // X = id do órgão; Y = contagem de voxels do órgão.
            Point3D[] vtptrIMinimos = new Point3D[vtptrInformacao.Length], vtptrIMaximosInclusives = new Point3D[vtptrInformacao.Length];

            CFantomaSGI fanEntrada = new CFantomaSGI(strsNomesCompletosArquivosEntradaSGI[0]);
            // Written as "FLC:slices:rows:columns" from the first file only.
            // ObtemContagensCrescentesEContagensOrdemLeituraVolumes reads this form back.
            strDimensoesFan = string.Format("FLC:{0}:{1}:{2}", fanEntrada.Fatias, fanEntrada.Linhas, fanEntrada.Colunas);

            for (int i = 0; i < vtptrInformacao.Length; i++)
            {
                // Slot i holds id i + 1, so the 255 slots cover ids 1 to 255, and id 0 is never
                // counted.
                vtptrInformacao[i] = new Point(i + 1, 0);
                // Minima start at the first file's size and maxima at zero, so the first voxel of
                // an id sets both. Point3D is X = column, Y = row, Z = slice.
                vtptrIMinimos[i] = CPoint3DCollection.ToPoint3D(fanEntrada.Size);
                vtptrIMaximosInclusives[i] = new Point3D(0, 0, 0);
            }

            VolumeOfInterest voi; byte b;
            int f = 0;

            while (true)
            {
                Text = string.Format("Obtendo os limites dos órgãos/tecidos no {0}o. fantoma e atualizando a contagem dos seus voxels...", f + 1);
                voi = fanEntrada.ObtemVolumeDadosFantoma(0);

                // All three bounds are inclusive, hence <=.
                for (int fatia = voi.Fmin; fatia <= voi.FmaxInclusive; fatia++)
                    for (int linha = voi.Lmin; linha <= voi.LmaxInclusive; linha++)
                        for (int coluna = voi.Cmin; coluna <= voi.CmaxInclusive; coluna++)
                        {
                            b = fanEntrada[fatia, linha, coluna];

                            if (b != 0)
                                for (int k = 0; k < vtptrInformacao.Length; k++)
                                    if (b == vtptrInformacao[k].X)
                                    {
                                        vtptrInformacao[k].Y++;
                                        vtptrIMinimos[k] = new Point3D(Math.Min(vtptrIMinimos[k].X, coluna), Math.Min(vtptrIMinimos[k].Y, linha), Math.Min(vtptrIMinimos[k].Z, fatia));
                                        vtptrIMaximosInclusives[k] = new Point3D(Math.Max(vtptrIMaximosInclusives[k].X, coluna), Math.Max(vtptrIMaximosInclusives[k].Y, linha), Math.Max(vtptrIMaximosInclusives[k].Z, fatia));
                                        break;
                                    }
                        }

                // Each file is disposed before the next is opened. The loop ends as soon as f
                // reaches the number of names, so no file is loaded past the last one.
                fanEntrada.Dispose(); f++;

                if (f == nFatias)
                {
                    break;
                }

                fanEntrada = new CFantomaSGI(strsNomesCompletosArquivosEntradaSGI[f]);
            }

            Text = "Organizando contagens e localizações dos ids da coleção de fantomas";
            // Builds one VOI per slot from the three parallel arrays, then drops the empty ones.
            List<VolumeOfInterest> listaVoisPossiveis = VolumeOfInterest.ToListVoi(vtptrInformacao, vtptrIMinimos, vtptrIMaximosInclusives);
            return ObtemVolumesOrgaos(listaVoisPossiveis);
        }

        /// <summary>
        /// Builds one VOI per file through its constructor. The dimension text comes from the first
        /// VOI's FanDimensions, so an empty array throws when element 0 is read.
        /// </summary>
        public List<VolumeOfInterest> ObtemVoisEContagensEmVOIs(string[] strsNomesCompletosArquivosEntradaVOI, out string strDimensoesFan)
        {
            List<VolumeOfInterest> listaVolumesIdAtivo = new List<VolumeOfInterest>();

            for (int i = 0; i < strsNomesCompletosArquivosEntradaVOI.Length; i++)
                listaVolumesIdAtivo.Add(new VolumeOfInterest(strsNomesCompletosArquivosEntradaVOI[i]));

            strDimensoesFan = string.Format("FLC:{0}:{1}:{2}", listaVolumesIdAtivo[0].FanDimensions.Fatias, listaVolumesIdAtivo[0].FanDimensions.Linhas, listaVolumesIdAtivo[0].FanDimensions.Colunas);
            return listaVolumesIdAtivo;
        }

        /// <summary>
        /// Reads the non-empty lines and returns the line just before the data as the dimension
        /// text. It then lists the VOIs in the order of the sorted (id, count) array. For each
        /// sorted pair, the first VOI with the same id and count is added, and pairs with no match
        /// add nothing.
        /// </summary>
        public List<VolumeOfInterest> ObtemListaVoiContagensCrescentesTXT(char cSeparador, int primeiraLinhaDados0, string strNomeCompletoArquivoListaEntradaTXT, out string strDimensoesFan)
        {
            CListString listaIdsCntsVtrsLmtsSGI = CListString.ToCListString_NaoNulas(strNomeCompletoArquivoListaEntradaTXT);
            strDimensoesFan = listaIdsCntsVtrsLmtsSGI[primeiraLinhaDados0-1];

            Point[] vtptr_Id_Cnt_CrescentesOrdemDois;
            List<VolumeOfInterest> lstvoiCntsOrdemDeleituraDados;
            vtptr_Id_Cnt_CrescentesOrdemDois = ObtemContagensCrescentesEContagensOrdemLeituraVolumes(cSeparador, primeiraLinhaDados0, listaIdsCntsVtrsLmtsSGI, out lstvoiCntsOrdemDeleituraDados);

            List<VolumeOfInterest> listaVoisContagensCrescentes = new List<VolumeOfInterest>();

            byte id; int cnt;
            int nOrgaos = vtptr_Id_Cnt_CrescentesOrdemDois.Length;
            VolumeOfInterest voi;

            for (int orgao1 = 0; orgao1 < nOrgaos; orgao1++)
            {
                id = (byte) vtptr_Id_Cnt_CrescentesOrdemDois[orgao1].X;
                cnt = vtptr_Id_Cnt_CrescentesOrdemDois[orgao1].Y;

                for (int orgao2 = 0; orgao2 < nOrgaos; orgao2++)
                {
                    voi = lstvoiCntsOrdemDeleituraDados[orgao2];

                    // The id and count must both match. A duplicate pair always resolves to the
                    // first VOI in reading order.
                    if (cnt == voi.Contagem && id == voi.VoiId)
                    {
                        listaVoisContagensCrescentes.Add(voi);
                        break;
                    }
                }

            }

            return listaVoisContagensCrescentes;
        }

        /// <summary>
        /// Packs each row into a Point3D (X = id, Y = count, Z = estimate from
        /// listaIntVoisEstimados) and sorts it with Ordena on the Fatias key. It then rebuilds the
        /// tuple array in that sorted order. listaIntVoisEstimados needs at least as many entries
        /// as the tuple array.
        /// </summary>
        public Tuple<byte, int, int, string, string>[] OrdenaVTTupleCrescenteVoisEstimados(Tuple<byte, int, int, string, string>[] vtTupleIdContagemContagemAcumuladaNomePrimeiroVertice, List<int> listaIntVoisEstimados)
        {
            int nOrgaos = vtTupleIdContagemContagemAcumuladaNomePrimeiroVertice.Length;
            CPoint3DCollection ptr3dCollLista = new CPoint3DCollection();

            for (int i = 0; i < nOrgaos; i++)
                ptr3dCollLista.Add(new Point3D(vtTupleIdContagemContagemAcumuladaNomePrimeiroVertice[i].Item1, vtTupleIdContagemContagemAcumuladaNomePrimeiroVertice[i].Item2, listaIntVoisEstimados[i]));

            CPoint3DCollection ptr3dCollOrdenando = ptr3dCollLista.Ordena(EnumNomesDimensoesFantoma.Fatias);
            // Rebuilt by matching id and count. Any slot whose pair is not found stays null.
            Tuple <byte, int, int, string, string>[] vtTupleRetorno = new Tuple<byte, int, int, string, string>[vtTupleIdContagemContagemAcumuladaNomePrimeiroVertice.Length];

            byte bIdOrdenado; int intIdContagemOrdenada;

            for (int i = 0; i < nOrgaos; i++)
            {
                // Point3D stores doubles, so the id and count are cast back before comparing.
                bIdOrdenado = (byte)ptr3dCollOrdenando[i].X; intIdContagemOrdenada = (int)ptr3dCollOrdenando[i].Y;

                for (int j = 0; j < nOrgaos; j++)
                    if (bIdOrdenado == vtTupleIdContagemContagemAcumuladaNomePrimeiroVertice[j].Item1 && intIdContagemOrdenada == vtTupleIdContagemContagemAcumuladaNomePrimeiroVertice[j].Item2)
                    {
                        vtTupleRetorno[i] = vtTupleIdContagemContagemAcumuladaNomePrimeiroVertice[j];
                        break;
                    }
            }

            return vtTupleRetorno;
        }

        public System.Windows.Point[] ObtemVTPtr2d_X01_Y23_Z45(int dimMaximaSaida, Point3D ptr3dXYZInicial, Point3D ptr3dXYZFinal, out double arestaVoxel, out Size3D szi3dFan)
        {
            double rangeX = ptr3dXYZFinal.X - ptr3dXYZInicial.X, rangeY = ptr3dXYZFinal.Y - ptr3dXYZInicial.Y, rangeZ = ptr3dXYZFinal.Z - ptr3dXYZInicial.Z;
            double maximo = CEstatistica.Maximo(rangeX, rangeY, rangeZ);

            double paraVoxelDim = dimMaximaSaida / maximo; arestaVoxel = CConverteMistas.ToDouble(1 / paraVoxelDim, CStringMistas.StrFn(4));

            // The int cast truncates, so a scaled range of 63.9 becomes 63 slices.
            int nFatiasBase1 = (int)(paraVoxelDim * rangeZ), nLinhasBase1 = (int)(paraVoxelDim * rangeY), nColunasBase1 = (int)(paraVoxelDim * rangeX);
            szi3dFan = new Size3D(nColunasBase1, nLinhasBase1, nFatiasBase1);
            int c2 = szi3dFan.Colunas - 1, l2 = szi3dFan.Linhas - 1, f2 = szi3dFan.Fatias - 1;

            // Each pair maps a world coordinate to a voxel index: start → 0 and end → last index
            // (size − 1). The returned order is X 0–1, Y 2–3, Z 4–5.
            System.Windows.Point ptrX01 = new System.Windows.Point(ptr3dXYZInicial.X, 0), ptrX23 = new System.Windows.Point(ptr3dXYZFinal.X, c2);
            System.Windows.Point ptrY01 = new System.Windows.Point(ptr3dXYZInicial.Y, 0), ptrY23 = new System.Windows.Point(ptr3dXYZFinal.Y, l2);
            System.Windows.Point ptrZ01 = new System.Windows.Point(ptr3dXYZInicial.Z, 0), ptrZ23 = new System.Windows.Point(ptr3dXYZFinal.Z, f2);

            return new System.Windows.Point[] { ptrX01, ptrX23, ptrY01, ptrY23, ptrZ01, ptrZ23 };
        }

        /// <summary>
        /// Turns the requested edge into a grid and rescales it so its largest side lands near 256.
        /// Example: edge 1 and ranges 100, 50, 25 give 100 voxels at the largest. Multiplying by 1,
        /// 2, 3 stops at 300, giving 300 × 150 × 75. A largest side of 1000 is divided by 1, 2, 3,
        /// 4 and stops at 250. The first loop can overshoot 256, the second can undershoot it, and
        /// exactly 256 is left as is.
        /// </summary>
        public System.Windows.Point[] ObtemVTPtr2dComAjustes_X01_Y23_Z45(double arestaVoxel, Point3D ptr3dXYZInicial, Point3D ptr3dXYZFinal, out Size3D szi3dFan)
        {
            double rangeX = ptr3dXYZFinal.X - ptr3dXYZInicial.X, rangeY = ptr3dXYZFinal.Y - ptr3dXYZInicial.Y, rangeZ = ptr3dXYZFinal.Z - ptr3dXYZInicial.Z;

            double maximo = CEstatistica.Maximo(rangeX, rangeY, rangeZ);
            int valorMaior = CConverteWF.ToInt(maximo / arestaVoxel);
            double paraVoxelDim = valorMaior / maximo;

            int nFatiasBase1 = CConverteWF.ToInt(paraVoxelDim * rangeZ), nLinhasBase1 = CConverteWF.ToInt(paraVoxelDim * rangeY), nColunasBase1 = CConverteWF.ToInt(paraVoxelDim * rangeX);
            int multiplicador = 1;
            valorMaior = CEstatistica.Maximo(nColunasBase1, nLinhasBase1, nFatiasBase1);
            if (valorMaior < 256)
            {
                // multiplicador starts at 1, so the first pass only recomputes the current sizes.
                // The scaling begins on the second pass.
                do
                {
                    nFatiasBase1 = CConverteWF.ToInt(paraVoxelDim * multiplicador * rangeZ);
                    nLinhasBase1 = CConverteWF.ToInt(paraVoxelDim * multiplicador * rangeY);
                    nColunasBase1 = CConverteWF.ToInt(paraVoxelDim * multiplicador * rangeX);

                    valorMaior = CEstatistica.Maximo(nColunasBase1, nLinhasBase1, nFatiasBase1);

                    multiplicador++;
                } while (valorMaior < 256);
            }
            else if (valorMaior > 256)
            {
                do
                {
                    nFatiasBase1 = CConverteWF.ToInt(paraVoxelDim * rangeZ / multiplicador);
                    nLinhasBase1 = CConverteWF.ToInt(paraVoxelDim * rangeY / multiplicador);
                    nColunasBase1 = CConverteWF.ToInt(paraVoxelDim * rangeX / multiplicador);

                    valorMaior = CEstatistica.Maximo(nColunasBase1, nLinhasBase1, nFatiasBase1);

                    multiplicador++;
                } while (valorMaior > 256);
            }

            szi3dFan = new Size3D(nColunasBase1, nLinhasBase1, nFatiasBase1);
            // The X end uses the number of columns − 1, the Y end rows − 1 and the Z end slices −
            // 1, whatever the variable names say.
            int f2 = nColunasBase1 - 1, l2 = nLinhasBase1 - 1, c2 = nFatiasBase1 - 1;

            System.Windows.Point ptrX01 = new System.Windows.Point(ptr3dXYZInicial.X, 0), ptrX23 = new System.Windows.Point(ptr3dXYZFinal.X, f2);
            System.Windows.Point ptrY01 = new System.Windows.Point(ptr3dXYZInicial.Y, 0), ptrY23 = new System.Windows.Point(ptr3dXYZFinal.Y, l2);
            System.Windows.Point ptrZ01 = new System.Windows.Point(ptr3dXYZInicial.Z, 0), ptrZ23 = new System.Windows.Point(ptr3dXYZFinal.Z, c2);

            return new System.Windows.Point[] { ptrX01, ptrX23, ptrY01, ptrY23, ptrZ01, ptrZ23 };
        }

        public Point[] ObtemContagensCrescentesEContagensOrdemLeituraVolumes(char cSeparador, int primeiraLinhaDados0, CListString listaStr_IdsContagensVolumesLimites, out List<VolumeOfInterest> listaVoiContagensOrdemDeLeitura)
        {
            listaVoiContagensOrdemDeLeitura = new List<VolumeOfInterest>();

            Size3D szi3d_Fan = Size3D.ToSzi3D(CStringMistas.cDoisPontos, listaStr_IdsContagensVolumesLimites[1], 1, 2, 3);
            // One data row per organ. With 12 lines and data starting at 2, ten rows are read.
            int nOrgaos = listaStr_IdsContagensVolumesLimites.Count - primeiraLinhaDados0;
            Point[] vtptrIdContagem = new Point[nOrgaos];

            string[] vtstr;
            byte id;
            int contagem;
            double xIMinimo, xIMaximoInclusivo;
            double yIMinimo, yIMaximoInclusivo;
            double zIMinimo, zIMaximoInclusivo;
            VolumeOfInterest voi;

            for (int i = 0; i < nOrgaos; i++)
            {
                vtstr = CStringMistas.Split(cSeparador, listaStr_IdsContagensVolumesLimites[i + primeiraLinhaDados0]);
                id = CConverteMistas.ToByte(vtstr[0]);
                contagem = CConverteMistas.ToInt(vtstr[1]);

                xIMinimo = CConverteMistas.ToDouble(vtstr[3]);
                xIMaximoInclusivo = CConverteMistas.ToDouble(vtstr[4]);
                yIMinimo = CConverteMistas.ToDouble(vtstr[5]);
                yIMaximoInclusivo = CConverteMistas.ToDouble(vtstr[6]);
                zIMinimo = CConverteMistas.ToDouble(vtstr[7]);
                zIMaximoInclusivo = CConverteMistas.ToDouble(vtstr[8]);

                voi = new VolumeOfInterest(id, contagem, new Point3D(xIMinimo, yIMinimo, zIMinimo), new Point3D(xIMaximoInclusivo, yIMaximoInclusivo, zIMaximoInclusivo));
                // Every VOI is given the same phantom size, taken from the header line.
                vtptrIdContagem[i] = new Point(id, contagem); voi.FanDimensions = szi3d_Fan;
                listaVoiContagensOrdemDeLeitura.Add(voi);
            }

            vtptrIdContagem = CConverteMistas.ToArray1DPointWF_OrdemCrescente(vtptrIdContagem, false);
            return vtptrIdContagem;
        }

        /// <summary>
        /// Same (id, count) pairs and sort as the text parser, but taken from VOIs already in
        /// memory.
        /// </summary>
        public Point[] ObtemIdsContagensCrescentes(List<VolumeOfInterest> listaCVoiOrgaos)
        {
            int nOrgaos = listaCVoiOrgaos.Count;
            Point[] vtptrIdContagem = new Point[nOrgaos];
            VolumeOfInterest voi;

            for (int i = 0; i < nOrgaos; i++)
            {
                voi = listaCVoiOrgaos[i];
                vtptrIdContagem[i] = new Point(voi.VoiId, voi.Contagem);
            }

            vtptrIdContagem = CConverteMistas.ToArray1DPointWF_OrdemCrescente(vtptrIdContagem, false);
            return vtptrIdContagem;
        }

        /// <summary>
        /// Reads the file to its end, line by line, through ToArray1DStringStreamReader. It keeps
        /// field 1 as an int and field 2 as text. The reader is closed only after the loop
        /// finishes.
        /// </summary>
        public List<Tuple<int, string>> ObtemInformacoesFantomaOBJ(char cSeparador, string strNomeCompletoArquivoListaEntradaTXT)
        {
            StreamReader srLeitorEntrada = CListString.CriaLeitorArquivoTexto(strNomeCompletoArquivoListaEntradaTXT);
            List<Tuple<int, string>> listaTupleInformacoes = new List<Tuple<int, string>>();

            while (!srLeitorEntrada.EndOfStream)
            {
                string[] vtstr = ToArray1DStringStreamReader(cSeparador, ref srLeitorEntrada);
                listaTupleInformacoes.Add(new Tuple<int, string>(CConverteMistas.ToInt(vtstr, 1), vtstr[2]));
            }

            srLeitorEntrada.Close();
            return listaTupleInformacoes;
        }

        /// <summary>
        /// Combines the id, count, running total and name from the text list with the voxelization
        /// of the OBJ mesh. The fifth tuple item is the i-th string returned by
        /// VoxelizacaoDimMundoPixel, so both sources must list organs in the same order and the
        /// voxelization must return at least NOrgaos strings.
        /// </summary>
        public Tuple<byte, int, int, string, string>[] ObtemInformacoesFantomaOBJ(char cSeparadorGeral, string strChaveVertices, string strNomeCompletoArquivoListaEntradaTXT, string strNomeCompletoArquivoFantomaEntradaOBJ, int dimMaximaPixelFan, out EnumSoftwareMalha enumSoftware, out int NOrgaos, out double arestaVoxel, out Size3D szi3dFan, out System.Windows.Point[] vtptr2d_X01_Y23_Z45, out List<int> listaVoisEstimados)
        {
            Tuple<byte, int, int, string>[] vtTupleIdContagemContagemAcumuladaNome = ObtemIdContagemContagemAcumuladaNomeListaTXT(cSeparadorGeral, strNomeCompletoArquivoListaEntradaTXT);
            NOrgaos = vtTupleIdContagemContagemAcumuladaNome.Length;

            CListString listaStringDadosTXTs;
            double arestaVoxelOut; Size3D szi3dFanOut; System.Windows.Point[] vtPtr2d_X01_Y23_Z45Out; List<int> listaVoisEstimadosOut;

            VoxelizacaoDimMundoPixel(cSeparadorGeral, strChaveVertices, strNomeCompletoArquivoFantomaEntradaOBJ, NOrgaos, dimMaximaPixelFan, out enumSoftware, out arestaVoxelOut, out szi3dFanOut, out vtPtr2d_X01_Y23_Z45Out, out listaStringDadosTXTs, out listaVoisEstimadosOut);

            // The voxelization writes into locals, which are then copied to this method's out
            // parameters.
            arestaVoxel = arestaVoxelOut; szi3dFan = szi3dFanOut; vtptr2d_X01_Y23_Z45 = vtPtr2d_X01_Y23_Z45Out; listaVoisEstimados = listaVoisEstimadosOut;

            Tuple<byte, int, int, string, string>[] vtTupleIdContagemContagemAcumuladaDimXYZIAtIFNomeRetorno = new Tuple<byte, int, int, string, string>[NOrgaos];

            for (int i = 0; i < NOrgaos; i++)
                vtTupleIdContagemContagemAcumuladaDimXYZIAtIFNomeRetorno[i] = new Tuple<byte, int, int, string, string>(vtTupleIdContagemContagemAcumuladaNome[i].Item1, vtTupleIdContagemContagemAcumuladaNome[i].Item2, vtTupleIdContagemContagemAcumuladaNome[i].Item3, vtTupleIdContagemContagemAcumuladaNome[i].Item4, listaStringDadosTXTs[i]);

            return vtTupleIdContagemContagemAcumuladaDimXYZIAtIFNomeRetorno;
        }

        public Tuple<byte, int, int, string>[] ObtemIdContagemContagemAcumuladaNomeListaTXT(char cSeparador, string strNomeCompletoArquivoListaEntradaTXT)
        {
            CListString listaStringDados = CListString.ToCListString_NaoNulas(strNomeCompletoArquivoListaEntradaTXT);

            string[] vtstrLinhaAtual;
            Tuple<byte, int, int, string>[] vtTupleIdContagemContagemAcumuladaNome = new Tuple<byte, int, int, string>[listaStringDados.Count];

            vtstrLinhaAtual = CStringMistas.Split(cSeparador, listaStringDados[0]);

            byte idOrgao = CConverteMistas.ToByte(vtstrLinhaAtual[0]);
            int contagemOrgaoIndividual = CConverteMistas.ToInt(vtstrLinhaAtual[1]);
            string nomeOrgao = vtstrLinhaAtual[2];
            int contagemOrgaoAcumulada = contagemOrgaoIndividual;

            vtTupleIdContagemContagemAcumuladaNome[0] = new Tuple<byte, int, int, string>(idOrgao, contagemOrgaoIndividual, contagemOrgaoAcumulada, nomeOrgao);

            for (int linha = 1; linha < vtTupleIdContagemContagemAcumuladaNome.Length; linha++)
            {
                vtstrLinhaAtual = CStringMistas.Split(cSeparador, listaStringDados[linha]);

                idOrgao = CConverteMistas.ToByte(vtstrLinhaAtual[0]);
                contagemOrgaoIndividual = CConverteMistas.ToInt(vtstrLinhaAtual[1]);
                contagemOrgaoAcumulada += contagemOrgaoIndividual;
                nomeOrgao = vtstrLinhaAtual[2];

                vtTupleIdContagemContagemAcumuladaNome[linha] = new Tuple<byte, int, int, string>(idOrgao, contagemOrgaoIndividual, contagemOrgaoAcumulada, nomeOrgao);
            }

            return vtTupleIdContagemContagemAcumuladaNome;
        }

        public void CriaProcessaESalvaRGB(AxisLabels3D[] vtszs3_DlgLeg00_JanExecucaoPadraoFim, fdToVoid_Str fd)
        {
            // Uses element [1] for the captions and keeps a formatted end text, which is filled in
            // later with the saved name.
            CriaLegsJan_strFormatadaFim(vtszs3_DlgLeg00_JanExecucaoPadraoFim[1]);

            // The save dialog takes its title from [0].STRColunas and also gives back the saved
            // file name used in the final message.
            string strSalvar = CFantomaRGB.ObtemNomeCompletoArquivoRGB_Save(vtszs3_DlgLeg00_JanExecucaoPadraoFim[0].STRColunas, out string strArquivoSalvo);
            fd(strSalvar);

            RestabelecePadraoFechaAplicativoWF(strPadrao, string.Format(strFormatadaFim, strArquivoSalvo));
        }

        /// <summary>
        /// Asks for the save path before the delegate runs, then saves the returned phantom through
        /// RestabeleceSalvaSGI with the shared texts.
        /// </summary>
        public void CriaProcessaESalvaSGI(AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor, PhantomSgiFromClf fd)
        {
            CriaLegsJan(vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor[0]);
            FormaCLF dlgIdsDados3D = new FormaCLF(Icon, vtszs3_JanExecucaoPadraoFim_FclfLegLabelValor[1]);
            dlgIdsDados3D.ShowDialog();

            if (dlgIdsDados3D.bCalcular)
            {
                string strNomeCompletoArquivoSGI_Save = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
                CFantomaSGI fanAtual = fd(dlgIdsDados3D);
                fanAtual.RestabeleceSalvaSGI(this, strPadrao, strNomeCompletoArquivoSGI_Save, strFim);
            }
        }

        /// <summary>
        /// flagOperacao is passed straight to the delegate. Captions are restored before saving.
        /// The byte read from the confirmed dialog then chooses which id SalvaImagemSGI writes.
        /// </summary>
        public void CriaProcessaBinSalvaSGI(int flagOperacao, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores, CreateBinPhantomHandler fd)
        {
            CriaLegsJan(vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[0]);
            FormaCLF dlgIdLabelDado = CriaFclf(21, vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores);
            dlgIdLabelDado.ShowDialog();

            if (dlgIdLabelDado.bCalcular)
            {
                CFantomaBIN fantoma = fd(flagOperacao);

                RestabeleceLegendaCursorPadroes(strPadrao);

                byte bIdSalvar = dlgIdLabelDado.ToByte();
                fantoma.SalvaImagemSGI(bIdSalvar, strFim);
            }
        }

        /// <summary>
        /// Same flow as the single-dialog SGI overload, but the dialog comes from CriaFclf(21, …)
        /// and bColarDados is passed to the delegate.
        /// </summary>
        public void CriaProcessaESalvaSGI(bool bColarDados, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor, fdToSgi_BoolFclf fd)
        {
            CriaLegsJan(vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor[0]);
            FormaCLF dlgIdsDados3D = CriaFclf(21, vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores_Fclf2LegLabelValor);
            dlgIdsDados3D.ShowDialog();

            if (dlgIdsDados3D.bCalcular)
            {
                string strNomeCompletoArquivoSGI_Save = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
                CFantomaSGI fan = fd(bColarDados, dlgIdsDados3D);
                fan.RestabeleceSalvaSGI(this, strPadrao, strNomeCompletoArquivoSGI_Save, strFim);
            }
        }
    }
}
