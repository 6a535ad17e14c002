using MathNet.Numerics.Statistics;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Media.Media3D;
using Point3D = System.Windows.Media.Media3D.Point3D;


/// <summary>
/// Contém as classes associadas aos formulários utilizados no projeto RENVOTRA.
/// </summary>
namespace QualaLor
{
    /// <summary>
    /// Classe destinada ao aprofundamento das características da classe System.Windows.Forms.Form.
    /// </summary>
    public partial class CForm : System.Windows.Forms.Form
    {
        #region MÉTODOS

        public void FiltragemCompostaDiversas(String strNomeCompletoArquivoEntradaSGI)
        {
            // Each pass rebuilds fanEntrada from the file on disk. Answering Yes at the end
            // restarts all seven steps from the unfiltered input, not from the last segmented
            // stack. Cancelling any of the three dialogs leaves the method.
            for (; ; )
            {
                CFantomaSGI fanEntrada = new CFantomaSGI(strNomeCompletoArquivoEntradaSGI);
                if (fanEntrada == null)
                    continue;
                else
                {
                    String strNomeBase = Path.GetFileNameWithoutExtension(strNomeCompletoArquivoEntradaSGI);
                    // The folder comes back with a trailing separator and is used to locate
                    // Ids.txt. The extension returned here names the outputs of steps 2 to 7,
                    // while the median output always gets ".sgi".
                    String strDiretorioFTMs = CStringWF.ObtemNomeCompletoPastaComBarras(strNomeCompletoArquivoEntradaSGI, out String strExt);
                    CFantomaSGI fanSaida;
                    FormaCLF clf = new FormaCLF(this.Icon, new AxisLabels3D("Fatia para o Perfil de Linha", "Nº da Fatia (Indexado de 0):", "99"));
                    clf.ShowDialog();
                    if (clf.bCalcular == false)
                        return;
                    else
                    {
                        // This slice index is passed to every SalvaImagemSGI call in the pipeline.
                        int iNumeroFatia = clf.ToInt();
                        FormaCLF clf2 = new FormaCLF(this.Icon, new AxisLabels3D[] { new AxisLabels3D("", "Filtro 3D Adaptável de Medianas"), new AxisLabels3D("Dimesão Máxima (Ímpar):", "Nº de Repetições:"), new AxisLabels3D("7", "2") });
                        clf2.ShowDialog();
                        if (clf2.bCalcular == false)
                            return;
                        else
                        {
                            int iNumeroRepeticoes;
                            String strPasso1 = "PASSO 1/7: Obtendo a pilha de imagens transformadas pela mediana adaptada...";
                            this.Cursor = Cursors.WaitCursor;
                            // X is the maximum median window (odd, per the label) and Y the number
                            // of passes. The casts truncate, and zero passes saves the unfiltered
                            // stack as the median result.
                            System.Windows.Point pTamanhos = clf2.ToPointWPF();
                            int iDimensaoMedianaMaxima = (int)pTamanhos.X;
                            int iQuantidadeRepeticoes = (int)pTamanhos.Y;
                            for (iNumeroRepeticoes = 0; iNumeroRepeticoes < iQuantidadeRepeticoes; iNumeroRepeticoes++)
                            {
                                this.Text = String.Format("{0}... ciclo {1} de {2}", strPasso1, iNumeroRepeticoes + 1, iQuantidadeRepeticoes);
                                fanSaida = fanEntrada.FiltroAdaptavelMedianas(iDimensaoMedianaMaxima);
                                // The next pass filters this pass's output, so the passes
                                // compound.
                                fanEntrada = fanSaida.Clone();
                            }
                            //Salvamento da Ft
                            fanEntrada.SalvaImagemSGI(true, EnumVisualBMP.Monochromatic, iNumeroFatia, strNomeBase + "_Mediana.sgi");
                            this.Cursor = Cursors.Default;
                            //**************************************************************************************************************************
                            //**************************************************************************************************************************
                            Planilha plh = new Planilha(this.Icon, new String[,] { { "89", "0" }, { "136", "255" } }, new AxisLabels3D("Transformações com Três Funções Lineares", "Pontos (r1, s1) e (r2, s2)"), new String[] { "r", "s" });
                            plh.ShowDialog();
                            if (plh.bCalcular == false)
                                return;
                            else
                            {
                                AtualizaJanelaEFixaCursorEspera(strExecucao);
                                CPointCollection ptccWF = CPointCollection.ToCPointCollection(plh.listaSaida);
                                this.Text = "PASSO 2/7: Obtendo a pilha de imagens transformadas pelas 3 funções lineares...";
                                this.Cursor = Cursors.WaitCursor;
                                fanSaida = fanEntrada.Trans3FLinear_Plh(plh);
                                // The name carries the r values of both points. With the defaults
                                // it ends in "_Mediana_3FL(89,136)". ToString uses the current
                                // culture, so non-integer values take its decimal separator.
                                String strNomeBaseSaida = String.Format("{0}_Mediana_3FL({1},{2})", strNomeBase, ptccWF[0].X.ToString(), ptccWF[1].X.ToString());
                                fanSaida.SalvaImagemSGI(true, EnumVisualBMP.Monochromatic, iNumeroFatia, strNomeBaseSaida + strExt);
                                // The step-2 stack is kept here because fanSaida is reassigned in
                                // step 3. Step 4 needs this copy for the voxelwise maximum.
                                CFantomaSGI fanMedianaTrans = fanSaida.Clone();
                                //**************************************************************************************************************************
                                this.Text = "PASSO 3/7: Obtendo a pilha de imagens transformadas pelo algoritmo Sobel 3D...";
                                fanEntrada = fanSaida.Clone();
                                fanSaida = fanEntrada.GradienteSobel(true);
                                strNomeBaseSaida = strNomeBaseSaida + "_Sobel";
                                fanSaida.SalvaImagemSGI(true, EnumVisualBMP.Monochromatic, iNumeroFatia, strNomeBaseSaida + strExt);
                                //**************************************************************************************************************************
                                this.Text = "PASSO 4/7: Obtendo a pilha de imagens transformadas decorrente do pixel máximo em duas pilhas SGI...";
                                fanEntrada = fanSaida.Clone();
                                // Voxelwise maximum of the Sobel gradient and the step-2 stack.
                                fanSaida = CEstatistica.Maximo(fanEntrada, fanMedianaTrans);
                                // This can only be disposed after Maximo has read it; moving this
                                // line above the call would hand a released stack to step 4.
                                fanMedianaTrans.Dispose();
                                strNomeBaseSaida = strNomeBaseSaida + "_Maximo";
                                fanSaida.SalvaImagemSGI(true, EnumVisualBMP.Monochromatic, iNumeroFatia, strNomeBaseSaida + strExt);
                                //**************************************************************************************************************************
                                fanEntrada = fanSaida.Clone();
                                this.Text = "PASSO 5/7: Obtendo, novamente, a pilha de imagens transformadas pelas 3 funções lineares...";
                                // The same sheet is reused, so step 5 applies exactly the
                                // breakpoints of step 2. The output name restarts from the base
                                // name with "_PreSegmentada", dropping the earlier suffixes.
                                fanSaida = fanEntrada.Trans3FLinear_Plh(plh);
                                strNomeBaseSaida = String.Format("{0}_PreSegmentada_3FL({1},{2})", strNomeBase, ptccWF[0].X.ToString(), ptccWF[1].X.ToString());
                                fanSaida.SalvaImagemSGI(true, EnumVisualBMP.Monochromatic, iNumeroFatia, strNomeBaseSaida + strExt);
                                //**************************************************************************************************************************
                                this.Text = "PASSO 6/7: Obtendo a pilha de imagens transformadas pela segmentação com limiar 128...";
                                fanEntrada = fanSaida.Clone();
                                // Voxels are split at the fixed threshold 128.
                                fanSaida = fanEntrada.SegmentacaoLimiarSGI(128);
                                //**************************************************************************************************************************
                                this.Text = "PASSO 7/7: Obtendo a pilha de imagens transformadas pela mediana...";
                                // A 3×3×3 median is applied to the segmented stack before it is
                                // saved.
                                fanSaida.Mediana(new Point3D(3, 3, 3));
                                this.Text = "Salvando a pilha segmentada...";
                                strNomeBaseSaida = String.Format("{0}_Segmentada_Limiar128", strNomeBase);
                                fanSaida.SalvaImagemSGI(true, EnumVisualBMP.Monochromatic, iNumeroFatia, strNomeBaseSaida + strExt);
                                //**************************************************************************************************************************
                                StreamReader strReader = CListString.CriaLeitorArquivoTexto(strDiretorioFTMs + "Ids.txt");
                                String[] strs = strReader.ReadToEnd().Split('\t');
                                strReader.Close();
                                double percentualB = CConverteMistas.ToDouble(strs[strs.Length - 1]) * 100;
                                DialogResult dr = System.Windows.Forms.MessageBox.Show(String.Format("A pilha SGI de imagens foi criada com {0}% de 255's.\nDeseja refazer os 7 passos?", percentualB), CControlesWPF.strMensagemBoxFim, MessageBoxButtons.YesNo);
                                if (dr == DialogResult.No)
                                {
                                    // Both stacks are released before leaving, since the loop
                                    // would otherwise rebuild them on Yes.
                                    LiberaEAnula(new List<Object>() { fanSaida, fanEntrada });
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ajusta o VOI do IDOrgao fornecido pela CFormaCLF para ser igual ao total de voxels fornecido pela mesma CFormaCLF, a partir do contorno de profundidade fornecido pela CFormaCLF. 
        /// </summary>
        /// <param name="fclf"> CFormaCLF principal</param>
        /// <param name="fanEntrada">CFantomaSGILer</param>
        /// <returns>O fanSaida com as condições de ajuste de IDOrgaoAjuste determinadas pela CFormaCLF.</returns>
        public CFantomaSGI AjustaIDOrgaoComIDsVizinhos_Det_MC_Fclf(FormaCLF fclf, CFantomaSGI fanEntrada)
        {
            /////////////////////////////////////////// INICIALIZAÇÃO DE VARIÁVEIS ///////////////////////////////////////////////////////////
            int iTamanho_Ajuste = fclf.ToInt(0);
            // The first ID is the organ being adjusted. The whole array goes to the add and
            // subtract methods.
            byte[] vtIDsOrgaoAjuste = fclf.ToArray1DByte_TextBox(1, CStringMistas.cVirgula);
            byte IDOrgaoAjuste = vtIDsOrgaoAjuste[0];                                         // Identificação do IDOrgao a ser ajustado
            // This VOI only fills the sheet's default values. It is rebuilt from the edited rows
            // after the sheet is accepted.
            VolumeOfInterest voiEntrada = new VolumeOfInterest(fanEntrada, IDOrgaoAjuste, false);
            String[,] strs = new string[2, 4]
                {
                    {"Localização do VOI", voiEntrada.PTR3DLocalizacao.X.ToString(), voiEntrada.PTR3DLocalizacao.Y.ToString(), voiEntrada.PTR3DLocalizacao.Z.ToString()},
                    {"Dimensões do VOI", voiEntrada.Colunas.ToString(), voiEntrada.Linhas.ToString(), voiEntrada.Fatias.ToString()}
                };
            String[] nColunas = new string[] { "Nome", "Colunas", "Linhas", "Fatias" };
            Planilha plh = new Planilha(this.Icon, strs, "Volume de Interesse (VOI) no Ajuste", nColunas);
            plh.ShowDialog();
            CFantomaSGI fanSaida = null;
            // Cancelling the sheet returns null, which callers must handle.
            if (plh.bCalcular == false)  return fanSaida;
            else
            {
                this.AtualizaJanelaEFixaCursorEspera(strExecucao);
                // Column 0 holds the row label; columns 1 to 3 hold X, Y and Z, or columns, rows
                // and slices.
                CLinhaWF linha = plh.listaSaida[0] as CLinhaWF;
                Point3D ptr3DLocalizacao = linha.ToPoint3D(1, 2, 3);
                linha = plh.listaSaida[1] as CLinhaWF;
                Size3D szi3DTamanhoVOI = linha.ToSzi3D(1, 2, 3);
                voiEntrada = new VolumeOfInterest(ptr3DLocalizacao, szi3DTamanhoVOI);
                /////////////////////////////////////////////////////////////////////////////////////////////////////////
                int iVOIEntrada = fanEntrada.ContaVoxels_EmRegiao(IDOrgaoAjuste);
                // Positive means voxels must be added, negative means removed, and zero copies the
                // input. For example, a target of 1000 against 850 present adds 150, and a target
                // of 800 removes 50; the sign is flipped so the callee gets a positive amount.
                int iSubtraiOuAdiciona = iTamanho_Ajuste - iVOIEntrada;
                // Ajuste no Nº de Voxels Correspondente ao Órgão Determinado
                if (iSubtraiOuAdiciona == 0)
                    fanSaida = fanEntrada.Clone();
                else if (iSubtraiOuAdiciona > 0)
                    fanSaida = fanEntrada.AdicionaVoxelsOrgao_Det_MC(iSubtraiOuAdiciona, vtIDsOrgaoAjuste, voiEntrada);
                else
                    fanSaida = fanEntrada.SubtraiVoxelsOrgao_Det_MC(-iSubtraiOuAdiciona, vtIDsOrgaoAjuste, voiEntrada);
                /////////////////////////////////////////////////////////////////////////////////////////////////////
                return fanSaida;
            }
        }

        /// <summary>
        /// Efetua a troca do histograma da imagem fornecida pelo conteúdo calculado pela CPlanilha.
        /// </summary>
        /// <param name="plh"> CPlanilha de entrada contendo os pesos da combinação C = cI*I + cS*S. Ou seja, a CPlanilha determina as equalizações. </param>
        /// <param name="strNomeCompletoArquivoEntradaBMP"> Arquivo de entrada de endereço conhecido.</param>
        public void EqualizacaoHistogramaIntensidadeSaturacao_Plh(Planilha plh, String strNomeCompletoArquivoEntradaBMP)
        {
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);
            String strExt = Path.GetExtension(strNomeCompletoArquivoEntradaBMP);
            // The base keeps the full path, so both outputs land next to the input. For example,
            // "a.bmp" gives "a_EqualizacaoHistograma_I.bmp" and "a_EqualizacaoHistograma_S.bmp".
            String strNomeBase = CStringWF.StrSubtracao(strNomeCompletoArquivoEntradaBMP, strExt);
            CBitmap cbmpIn = new CBitmap(strNomeCompletoArquivoEntradaBMP);
            this.Text = "Criando e Salvando a Imagem da Equalização de Intensidade...";
            CBitmap cbmpSaidaI = cbmpIn.EqualizacaoHistogramaIntensidade();
            cbmpSaidaI.Save(String.Format("{0}_EqualizacaoHistograma_I{1}", strNomeBase, strExt));
            this.Text = "Criando e Salvando a Imagem da Equalização de Intensidade + Saturação...";
            double[,] array2d = CConverteWF.ToArray2DR(plh.listaSaida);
            // Saturation equalization starts from the intensity-equalized image, so the second
            // file carries both changes.
            CBitmap cbmpSaidaIS = cbmpSaidaI.EqualizacaoHistogramaSaturacao(array2d);
            cbmpSaidaIS.Save(String.Format("{0}_EqualizacaoHistograma_S{1}", strNomeBase, strExt));
        }

        /// <summary>
        /// Transfere por translação o ID da tabela contida na CPlanilha para IDs determinados pela CPlanilha do fanReceptor oriundos do doador.
        /// </summary>
        /// <param name="plh">CPlanilha contendo o ID, a localização no fantoma doador e os IDs substituíveis.</param>
        /// <param name="listaStringIdsContagensVolumesDoador">lista dos IDs, contagens e volumes do fantoma doador.</param>
        /// <param name="strNomeCompletoArquivoEntradaDoadorSGI">nome completo do arquivo SGI doador.</param>
        /// <param name="fanReceptor">CFantomaSGI receptora dos voxels transferidos.</param>
        public void TransfereOrgao_Plh(Planilha plh, CListString listaStringIdsContagensVolumesDoador, String strNomeCompletoArquivoEntradaDoadorSGI, ref CFantomaSGI fanReceptor)
        {
            /////////////////////////////////////////////////////////////////
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);
            /////////////////////////////////////////////////////////////////
            char cSeparador = CStringMistas.cEspacoBranco;
            // Column 1 of the sheet holds three rows: the organ ID, the location as "x y z", and
            // the replaceable IDs. The last two are separated by blanks.
            String[] vtStrId_Ptr3DLocalizacaoFanDoador_DimensoesVOIFanReceptor_VtIDs = CStringMistas.ToArray1DString(plh.listaSaida, 1);
            byte bIdOrgaoFanReceptor = CConverteMistas.ToByte(vtStrId_Ptr3DLocalizacaoFanDoador_DimensoesVOIFanReceptor_VtIDs[0]);
            // The location is used unscaled as the origin of the receptor VOI. Only its size is
            // rescaled by the ratios.
            Point3D ptr3dLocalizacaoFanDoador = CPoint3DCollection.ToPoint3D(vtStrId_Ptr3DLocalizacaoFanDoador_DimensoesVOIFanReceptor_VtIDs[1], cSeparador);
            byte[] vtIds = CConverteWF.ToArray1DByte(vtStrId_Ptr3DLocalizacaoFanDoador_DimensoesVOIFanReceptor_VtIDs[2], cSeparador);
            // Obtém-se o VOI doador a partir do arquivo SGI doador e da lista de IDs, contagens e volumes.
            VolumeOfInterest voiDoador = ObtemVoi(bIdOrgaoFanReceptor, strNomeCompletoArquivoEntradaDoadorSGI, listaStringIdsContagensVolumesDoador);
            /////////////////////////////////////////////////////////////////////////
            // Obtém-se as relações entre os tamanhos dos fans doadores e receptor:
            double dRelC = (double)fanReceptor.Colunas / (double)voiDoador.FanDimensions.Colunas;
            double dRelL = (double)fanReceptor.Linhas / (double)voiDoador.FanDimensions.Linhas;
            double dRelF = (double)fanReceptor.Fatias / (double)voiDoador.FanDimensions.Fatias;
            Size3D szi3dTamanhoRelativoFanDoador = new Size3D((int)(dRelC * voiDoador.Colunas), (int)(dRelL * voiDoador.Linhas), (int)(dRelF * voiDoador.Fatias));
            // Cria-se VOI do fanReceptor
            VolumeOfInterest voiReceptor = new VolumeOfInterest(ptr3dLocalizacaoFanDoador, szi3dTamanhoRelativoFanDoador) { FanDimensions = fanReceptor.Size, VoiId = bIdOrgaoFanReceptor };
            /////////////////////////////////////////////////////////////////////////
            voiReceptor = voiDoador.ReamostragemXYZ(voiReceptor.VoiDimensions);
            voiReceptor.ObtemContagemVOI();
            // The loop bounds come from the resampled VOI. The mask is indexed by offsets from its
            // minimum corner.
            for (int iFs = voiReceptor.Fmin; iFs <= voiReceptor.FmaxInclusive; iFs++)
                for (int iLs = voiReceptor.Lmin; iLs <= voiReceptor.LmaxInclusive; iLs++)
                    for (int iCs = voiReceptor.Cmin; iCs <= voiReceptor.CmaxInclusive; iCs++)
                        if (voiReceptor[iFs - voiReceptor.Fmin, iLs - voiReceptor.Lmin, iCs - voiReceptor.Cmin])
                            for (int i = 0; i < vtIds.Length; i++)
                                if (fanReceptor[iFs, iLs, iCs] == vtIds[i])
                                {
                                    fanReceptor[iFs, iLs, iCs] = bIdOrgaoFanReceptor;
                                    break;
                                }
        }

        /// <summary>
        /// Cria a pilha SGI de saída adicionando, na ordem digitada na FormaCLF, os órgãos encontrados nos arquivos SGI de entrada.
        /// </summary>
        /// <param name="fclf">instância de FormaCLF contendo a ordem dos IDs dos órgãos.</param>
        /// <param name="strsNomesCompletosArquivosEntradaSGI">vetor contendo os nomes completos dos arquivos SGI de entrada.</param>
        /// <returns>A pilha SGI contendo os órgãos adicionados.</returns>
        public static CFantomaSGI AdicionaOrgaosNaOrdemDigitada_Fclf(FormaCLF fclf, String[] strsNomesCompletosArquivosEntradaSGI)
        {
            List<byte> listaIDsOrdemDigitada = fclf.ToListByte_TextBox(0);
            CListString listaNomesArquivos = CListString.ToCListString(strsNomesCompletosArquivosEntradaSGI);
            // The first file is opened only to take its size. The next line replaces it with an
            // empty stack of that size, into which organs are added.
            CFantomaSGI fanSaida = new CFantomaSGI(listaNomesArquivos[0]);
            fanSaida = new CFantomaSGI(fanSaida.Size);
            CFantomaSGI fanEntrada;
            byte bIDOrgao;
            // Organs are added in the typed order, so that order governs how overlapping organs
            // end up. A typed ID found in no file is skipped without notice. An empty file array
            // makes the index 0 above throw.
            for (int iOrdem = 0; iOrdem < listaIDsOrdemDigitada.Count; iOrdem++)
                for (int iArquivo = 0; iArquivo < listaNomesArquivos.Count; iArquivo++)
                {
                    List<byte> listaIDsArquivo;
                    // Each file is reopened once per typed ID, so there are up to IDs × files
                    // reads.
                    fanEntrada = new CFantomaSGI(listaNomesArquivos[iArquivo], out listaIDsArquivo);
                    for (int iID = 0; iID < listaIDsArquivo.Count; iID++)
                    {
                        bIDOrgao = listaIDsArquivo[iID];
                        if (bIDOrgao == listaIDsOrdemDigitada[iOrdem])
                        {
                            fanSaida.AdicionaOrgaoSemRestricoes(bIDOrgao, fanEntrada);
                            // Setting the file index to Count ends the file loop after the first
                            // file that holds the ID. An ID present in several files is therefore
                            // taken only from the earliest file in the list. The break only leaves
                            // the ID loop, so the Dispose below still runs for that file.
                            iArquivo = listaNomesArquivos.Count;
                            break;
                        }
                    }
                    fanEntrada.Dispose();
                }
            return fanSaida;
        }

        /// <summary>
        /// Efetua a criação da pilha SGI de imagens a partir de arquivos SGI contendo VOIs intersectados de forma crescente.
        /// </summary>
        /// <param name="strsNomesCompletosArquivosEntradaSGI">vetor contendo os nomes completos dos arquivos SGI de entrada</param>
        /// <param name="strNomeCompletoArquivoEntradaTXT">nome completo do arquivo TXT de entrada.</param>
        /// <returns>A pilha SGI de saída.</returns>
        public CFantomaSGI AdicionaNSGIs(String[] strsNomesCompletosArquivosEntradaSGI, String strNomeCompletoArquivoEntradaTXT)
        {
            int iMax;
            char c = CStringMistas.cDoisPontos;
            // O vtStrInformsContagemVOIs é formado pelas informações textuais das identificações das respectivas contagens e dimensões do fanSaida.
            string szSaidaNaString;
            List<VolumeOfInterest> lvOrdemCrescente_Classificada_Contagem_E_IDOrgaoVoi = this.ObtemListaVoiContagensCrescentesTXT(CStringMistas.cTabulacao, 2, strNomeCompletoArquivoEntradaTXT, out szSaidaNaString);
            // The output size is parsed from fields 1, 2 and 3 of the colon-separated string that
            // the TXT reader returns.
            CFantomaSGI fanSaida = new CFantomaSGI(Size3D.ToSzi3D(c, szSaidaNaString, 1, 2, 3));  // Tamanho = strInformsContagemVOIs
            iMax = lvOrdemCrescente_Classificada_Contagem_E_IDOrgaoVoi.Count;
            // VOIs are visited in ascending voxel count, as ObtemListaVoiContagensCrescentesTXT
            // returns them. This order decides which organ is written into fanSaida first.
            for (int iLinha = 0; iLinha < iMax; iLinha++)
            {
                VolumeOfInterest voi = lvOrdemCrescente_Classificada_Contagem_E_IDOrgaoVoi[iLinha];
                int iContagemVoi = voi.Contagem;
                byte bIDOrgaoVoi = voi.VoiId;
                // The inner loop is bounded by the number of VOIs in the TXT list, not by the file
                // array. The array must have at least that many entries or indexing throws.
                for (int iIdentificacao = 0; iIdentificacao < iMax; iIdentificacao++)
                {
                    String strNomeBase = Path.GetFileNameWithoutExtension(strsNomesCompletosArquivosEntradaSGI[iIdentificacao]);
                    // A file is matched when the numeric part of its base name equals the VOI's
                    // ID. Files whose number matches no VOI are never read.
                    Byte bIdentificacao = CStringWF.ObtemParteNumerica(strNomeBase);
                    if (bIdentificacao == bIDOrgaoVoi)
                    {
                        Text = String.Format("Ciclo {0} / {1}: Adicionando os {2} voxels do fantoma {3} no fanSaida...", iLinha + 1, iMax, iContagemVoi, strNomeBase);
                        voi.ToCFantomaSGI(strsNomesCompletosArquivosEntradaSGI[iIdentificacao], ref fanSaida);
                        break;
                    }
                }
            }
            return fanSaida;
        }

        /// <summary>
        /// Efetua a criação da pilha SGI de imagens a partir de arquivos VOI intersectados de forma crescente.
        /// </summary>
        /// <param name="strsNomesCompletosArquivosEntradaVOI">vetor contendo os nomes completos dos arquivos VOI de entrada</param>
        /// <param name="strNomeCompletoArquivoEntradaTXT">nome completo do arquivo TXT de entrada.</param>
        /// <returns>A pilha SGI de saída.</returns>
        public CFantomaSGI AdicionaNVOIs(String[] strsNomesCompletosArquivosEntradaVOI, String strNomeCompletoArquivoEntradaTXT)
        {
            int iMax;
            char c = CStringMistas.cDoisPontos;
            // O vtStrInformsContagemVOIs é formado pelas informações textuais das identificações das respectivas contagens e dimensões do fanSaida.
            string szSaidaNaString;
            List<VolumeOfInterest> lvOrdemCrescente_Classificada_Contagem_E_IDOrgaoVoi = this.ObtemListaVoiContagensCrescentesTXT(CStringMistas.cTabulacao, 2, strNomeCompletoArquivoEntradaTXT, out szSaidaNaString);
            CFantomaSGI fanSaida = new CFantomaSGI(Size3D.ToSzi3D(c, szSaidaNaString, 1, 2, 3));  // Tamanho = strInformsContagemVOIs
            iMax = lvOrdemCrescente_Classificada_Contagem_E_IDOrgaoVoi.Count;
            for (int iLinha = 0; iLinha < iMax; iLinha++)
            {
                VolumeOfInterest voi = lvOrdemCrescente_Classificada_Contagem_E_IDOrgaoVoi[iLinha];
                int iContagemVoi = voi.Contagem;
                byte bIDOrgaoVoi = voi.VoiId;
                for (int iIdentificacao = 0; iIdentificacao < iMax; iIdentificacao++)
                {
                    String strNomeBase = Path.GetFileNameWithoutExtension(strsNomesCompletosArquivosEntradaVOI[iIdentificacao]);
                    Byte bIdentificacao = CStringWF.ObtemParteNumerica(strNomeBase);
                    if (bIdentificacao == bIDOrgaoVoi)
                    {
                        // The VOI is reloaded from its file, while the count and ID used below
                        // still come from the TXT list entry.
                        voi = new VolumeOfInterest(strsNomesCompletosArquivosEntradaVOI[iIdentificacao]);
                        Text = String.Format("Ciclo {0} / {1}: Adicionando os {2} voxels do VOI {3} na pilha SGI de saída...", iLinha + 1, iMax, iContagemVoi, strNomeBase);
                        // The ID comes from the TXT list, not from the loaded file.
                        fanSaida.AdicionaEmFundo(bIDOrgaoVoi, 0, voi);
                        break;
                    }
                }
            }
            return fanSaida;
        }       

        /// <summary>
        /// Efetua a reamostragem das imagens BMP selecionadas.
        /// </summary>
        /// <param name="enumvalor">EnumTipoReamostragem.</param>
        /// <param name="fclf">instância de FormaCLF.</param>
        /// <param name="strsNomesArquivosEntradaBMP">vetor de imagens BMP a serem reamostradas.</param>
        /// <returns>As dimensões da pilha reamostrada.</returns>
        public Size3D ReamostragemBMPsXYZ_Fclf(EnumTipoReamostragem enumvalor, FormaCLF fclf, String[] strsNomesArquivosEntradaBMP)
        {
            int iColunas;
            int iLinhas;
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);
            //////////////////////////////////////////////////////////////////////
            double dReducao = fclf.ToDouble();
            String strExt = Path.GetExtension(strsNomesArquivosEntradaBMP[0]);
            String strNomeBase = Path.GetDirectoryName(strsNomesArquivosEntradaBMP[0]);
            String strSufixo = fclf[1];
            // This is a format template: folder, then the typed suffix, then the slot for the
            // 1-based slice number, then the first file's extension.
            String strNomeBaseSaida = strNomeBase + "\\" + strSufixo + "{0}" + strExt;
            // The first image is opened only to read its size. Every slice is scaled to the size
            // derived from it.
            CBitmap cbmp = new CBitmap(strsNomesArquivosEntradaBMP[0]);
            int W = cbmp.Width;
            int H = cbmp.Height;
            int iMax = strsNomesArquivosEntradaBMP.Length;
            String strComplemento = CStringMistas.StrDnMax(iMax);
            //////////////////////////////////////////////////////////////////////
            if (enumvalor == EnumTipoReamostragem.XYZSemDeformacao)
            {
                // The same factor applies to both axes, and the cast truncates. For example, 0.5
                // on 512 × 512 gives 256 × 256, and 0.3 × 511 gives 153. The slice count stays
                // equal to the number of files.
                iColunas = (int)(dReducao * W);    
                iLinhas = (int)(dReducao * H);
            }
            else
                throw (new Exception("O tipo de reamostragem não está habilitado!"));
            Size3D szi3D = new Size3D(iColunas, iLinhas, iMax);
            //////////////////////////////////////////////////////////////////////
            // Criando uma nova pilha SGI reamostrada.
            try
            {
                CBitmap cbmpSaida;
                Size size = new Size(iColunas, iLinhas);
                for (int iIdentificacao = 0; iIdentificacao < iMax; iIdentificacao++)
                    if (strsNomesArquivosEntradaBMP[iIdentificacao].Contains(strExt))
                    {
                        Text = String.Format("Adicionando a {0}a de {1} fatias...", iIdentificacao + 1, iMax);
                        cbmp = new CBitmap(strsNomesArquivosEntradaBMP[iIdentificacao]);
                        cbmpSaida = cbmp.ReamostragemXY(size);
                        // Slices are numbered from 1 with the padding format derived from the file
                        // count.
                        cbmpSaida.Save(String.Format(strNomeBaseSaida, (iIdentificacao + 1).ToString(strComplemento)));
                        LiberaEAnula(new List<Object>() { cbmp, cbmpSaida });
                    }
                    else
                        throw new Exception("Há arquivo que não é imagem na coleção selecionada!!!");
            }
            catch (Exception e) { System.Windows.Forms.MessageBox.Show(e.Message); }
            return szi3D;
        }

        /// <summary>
        /// Efetua a reamostragem por uma mesma razão dos VOIs SGI da coleção com base no montante de VOIs passível de criação no dispositivo.
        /// </summary>
        /// <param name="enumvalor">EnumTipoReamostragem.</param>
        /// <param name="fclf">instância de FormaCLF.</param>
        /// <param name="strsNomesCompletosArquivosEntradaSGI">vetor de VOIs SGI a serem reamostrados.</param>
        public void ReamostragemXYZ_Fclf(EnumTipoReamostragem enumvalor, FormaCLF fclf, String[] strsNomesCompletosArquivosEntradaSGI)
        {
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);
            // Only XYZSemDeformacao is handled; any other value returns without doing anything.
            if (enumvalor == EnumTipoReamostragem.XYZSemDeformacao)
            {
                /////////////////////////////////////////////////////////////////////////////
                // 1. Condições de Saída
                double dReducao = fclf.ToDouble();
                String strNomeBase = Path.GetDirectoryName(strsNomesCompletosArquivosEntradaSGI[0]);
                String strPastaSaida = Path.Combine(strNomeBase, "ArquivosReamostrados");
                // CreateDirectory does nothing when the folder already exists. Files from a
                // previous run with the same names are then overwritten.
                Directory.CreateDirectory(strPastaSaida);
                // 2. Condições de Entrada
                String strExtGerais = CStringMistas.StrExtensaoComAsteriscoEPonto(strsNomesCompletosArquivosEntradaSGI[0]);
                // Only the folder and extension of the first selected file are used. Every file in
                // that folder with the same extension is resampled, whether selected or not.
                // GetFiles is not recursive, so outputs written to the subfolder are not picked up
                // again.
                String[] strsPltArquivos = Directory.GetFiles(strNomeBase, strExtGerais);
                Array.Sort(strsPltArquivos);
                /////////////////////////////////////////////////////////////////////////////
                for (int iIndice = 0; iIndice < strsPltArquivos.Length; iIndice++)
                {
                    this.Text = String.Format("Reamostrando o fantoma {0} de {1} solicitados...", iIndice + 1, strsPltArquivos.Length);
                    CFantomaSGI fan = new CFantomaSGI(strsPltArquivos[iIndice]);
                    // Target sizes are passed as doubles scaled by the same factor on all three
                    // axes.
                    Point3D ptr3D = new Point3D(dReducao * fan.Colunas, dReducao * fan.Linhas, dReducao * fan.Fatias);
                    // Strips the input folder from the path and turns the leading separator into
                    // "\Reamostragem_". For example, "a.sgi" in the input folder becomes
                    // "ArquivosReamostrados\Reamostragem_a.sgi" under it.
                    String strNomeOut = strPastaSaida + CStringWF.StrSubtracao(strsPltArquivos[iIndice], strNomeBase).Replace(Path.DirectorySeparatorChar.ToString(), "\\Reamostragem_");
                    CFantomaSGI fanSaida = fan.ReamostragemXYZ(ptr3D, strNomeOut);
                    fanSaida.WriteSGI();
                }
            }
        }

        /// <summary>
        /// Salva imagem a partir do formato ou fecha o form chamador.
        /// </summary>
        /// <param name="enumFormatoImagem">formato de arquivo de imagem a ser salva.</param>
        /// <param name="senderItemMenuSelecionado">item salvarComo ou fechar do ContextMenu chamador.</param>
        public void SalvarImagemJanelaOuFechar(EnumImageFormat enumFormatoImagem, Object senderItemMenuSelecionado)
        {
            EnumItemMenuTAG_Pt enumItemMenuTAG_Pt = ObtemEnumItemSelecionado(senderItemMenuSelecionado);
            if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.FecharJanela || enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.FecharPrograma)
            {
                this.Close();
                if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.FecharPrograma)
                {
                    // The other overloads only call ExitThread while this flag is set. Clearing it
                    // here makes a later pass through them skip the exit.
                    bFecharAplicativo = false;
                    System.Windows.Forms.Application.ExitThread();
                }
            }
            else
            {
                if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.SalvarComoJanela)
                    this.CapturaForma().SalvaImagem(enumFormatoImagem);
                else if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.SalvarComoConteudoJanela)
                    this.CapturaNaAreaClienteForma().SalvaImagem(enumFormatoImagem);
            }
        }

        /// <summary>
        /// Salva imagem do gráfico, imagem da janela ou imagem do conteúdo da janela da forma atual considerando o formato de aqruivo de
        /// imagem em questão ou fecha a forma.
        /// </summary>
        /// <param name="chartImagem">Chart principal.</param>
        /// <param name="enumFormatoImagem">formato de arquivo de imagem a ser salva.</param>
        /// <param name="senderItemMenuSelecionado">item salvarComo ou fechar do ContextMenu chamador.</param>
        public void SalvarImagemJanelaOuFechar(
            System.Windows.Forms.DataVisualization.Charting.Chart chartImagem, EnumImageFormat enumFormatoImagem, Object senderItemMenuSelecionado)
        {
            EnumItemMenuTAG_Pt enumItemMenuTAG_Pt = ObtemEnumItemSelecionado(senderItemMenuSelecionado);
            if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.SalvarImagemGrafico)
                SalvaImagem(chartImagem, enumFormatoImagem);
            else
                this.SalvarImagemJanelaOuFechar(enumFormatoImagem, senderItemMenuSelecionado);
        }

        /// <summary>
        /// Salva imagem da janela da forma atual considerando o formato de aqruivo de imagem e a
        /// posição demandada ou fecha a janela.
        /// </summary>
        /// <param name="ptiLocalizacaoNaTela">Posição de captura da imagem a partir do solicitado pelo usuário por ptr3DCoordenadasTela.</param>
        /// <param name="senderItemMenuSelecionado">item salvarComo ou fechar do ContextMenu chamador.</param>
        public void SalvarImagemJanelaOuFechar(System.Drawing.Point ptiLocalizacaoNaTela, Object senderItemMenuSelecionado)
        {
            EnumItemMenuTAG_Pt enumItemMenuTAG_Pt = ObtemEnumItemSelecionado(senderItemMenuSelecionado);
            if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.FecharJanela || enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.FecharPrograma)
            {
                this.Close();
                if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.FecharPrograma)
                {
                    bFecharAplicativo = false;
                    System.Windows.Forms.Application.ExitThread();
                }
            }
            else
            {
                if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.SalvarComoJanela)
                    this.CapturaForma().SalvaVisualizaImagemTrueColor(this.Icon, ptiLocalizacaoNaTela);
                else if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.SalvarComoConteudoJanela)
                    this.CapturaNaAreaClienteForma().SalvaVisualizaImagemTrueColor(this.Icon, ptiLocalizacaoNaTela);
            }
        }

        /// <summary>
        /// Salva imagem da janela da forma atual considerando o formato de aqruivo de imagem e a
        /// posição demandada ou fecha a janela.
        /// </summary>
        /// <param name="enumFormatoImagem">formato de arquivo de imagem a ser salva.</param>
        /// <param name="ptiLocalizacaoNaTela">Posição de captura da imagem a partir do solicitado pelo usuário por ptr3DCoordenadasTela.</param>
        /// <param name="senderItemMenuSelecionado">item salvarComo ou fechar do ContextMenu chamador.</param>
        public void SalvarImagemJanelaOuFechar(EnumImageFormat enumFormatoImagem, System.Drawing.Point ptiLocalizacaoNaTela, Object senderItemMenuSelecionado)
        {
            EnumItemMenuTAG_Pt enumItemMenuTAG_Pt = ObtemEnumItemSelecionado(senderItemMenuSelecionado);
            if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.FecharJanela || enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.FecharPrograma)
            {
                this.Close();
                if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.FecharPrograma)
                {
                    bFecharAplicativo = false;
                    System.Windows.Forms.Application.ExitThread();
                }
            }
            else
            {
                if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.SalvarComoJanela)
                    this.CapturaForma().SalvaVisualizaImagemTrueColor(this.Icon, ptiLocalizacaoNaTela, enumFormatoImagem);
                else if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.SalvarComoConteudoJanela)
                    this.CapturaNaAreaClienteForma().SalvaVisualizaImagemTrueColor(this.Icon, ptiLocalizacaoNaTela, enumFormatoImagem);
            }
        }

        /// <summary>
        /// Salva a imagem fornecida, a imagem da janela ou a imagem do conteúdo da janela da forma atual considerando
        /// a posição inicial da forma ou fecha a janela.
        /// </summary>
        /// <param name="cbmpEntrada">imagem a ser salva.</param>
        /// <param name="posicaoInicialDaJanela">posição inicial da forma.</param>
        /// <param name="senderItemMenuSelecionado">item salvarComo ou fechar do ContextMenu chamador.</param>
        public void SalvarImagemJanelaOuFechar(CBitmap cbmpEntrada, FormStartPosition posicaoInicialDaJanela, Object senderItemMenuSelecionado)
        {
            EnumItemMenuTAG_Pt enumItemMenuTAG_Pt = ObtemEnumItemSelecionado(senderItemMenuSelecionado);
            if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.FecharJanela || enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.FecharPrograma)
            {
                this.Close();
                if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.FecharPrograma)
                {
                    if (bFecharAplicativo)
                    {
                        bFecharAplicativo = false;
                        bCalcular = false;
                        System.Windows.Forms.Application.ExitThread();
                    }
                }
            }
            else
            {
                if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.SalvarImagemGrafico)
                    cbmpEntrada.SalvaImagem();
                else if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.SalvarComoJanela)
                    this.CapturaForma().SalvaVisualizaImagemTrueColor(this.Icon, posicaoInicialDaJanela);
                else if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.SalvarComoConteudoJanela)
                    this.CapturaNaAreaClienteForma().SalvaVisualizaImagemTrueColor(this.Icon, posicaoInicialDaJanela);
            }
        }

        /// <summary>
        /// Salva a imagem TrueColor a partir de cbmp contendo informações de formato e pixels após clique em "Salvar como janela" da forma.
        /// </summary>
        ///  <param name="cbmp">imagem TrueColor de entrada.</param>
        public void SalvaVisualizaImagemTrueColor(CBitmap cbmp)
        {
            ImageFormat if0 = cbmp.RawFormat;
            SaveFileDialog saveFileDialog = CBitmap.CriaSaveFileDialogBMP(ToEnumImageFormat(if0));
            VisualizarBMP vBMP = null;
            try
            {
                // The clone is taken before the original is disposed and is the copy that gets
                // written. Saving can then target the file the original was read from.
                CBitmap cbmpA = cbmp.Clone();
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    cbmp.Dispose();
                    cbmpA.Save(saveFileDialog.FileName, if0);
                }
                else
                    return;
                vBMP = new VisualizarBMP(this.Icon, saveFileDialog.FileName, this.Location, EnumVisualBMP.TrueColor, true);
                vBMP.Show();
            }
            finally
            {
                LiberaEAnula(saveFileDialog);
                if (vBMP != null && !vBMP.Visible)
                    LiberaEAnula(vBMP);
            }
        }

        /// <summary>
        /// Salva imagem do gráfico, imagem da janela ou imagem do conteúdo da janela da forma atual considerando o formato de aqruivo de
        /// imagem em questão e a posição inicial da forma ou fecha a janela.
        /// </summary>
        /// <param name="chartImagem">Chart principal.</param>
        /// <param name="enumFormatoImagem">formato de arquivo de imagem a ser salva.</param>
        /// <param name="posicaoInicialDaJanela">posição inicial da forma.</param>
        /// <param name="senderItemMenuSelecionado">item salvarComo ou fechar do ContextMenu chamador.</param>
        public void SalvarImagemJanelaOuFechar(
            System.Windows.Forms.DataVisualization.Charting.Chart chartImagem,
            EnumImageFormat enumFormatoImagem,
            FormStartPosition posicaoInicialDaJanela,
            Object senderItemMenuSelecionado)
        {
            EnumItemMenuTAG_Pt enumItemMenuTAG_Pt = ObtemEnumItemSelecionado(senderItemMenuSelecionado);
            if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.SalvarImagemGrafico)
                SalvaImagem(chartImagem, enumFormatoImagem);
            else
                this.SalvarImagemJanelaOuFechar(posicaoInicialDaJanela, enumFormatoImagem, senderItemMenuSelecionado);
        }

        /// <summary>
        /// Salva imagem do gráfico, imagem da janela ou imagem do conteúdo da janela da forma atual considerando o formato de aqruivo de
        /// imagem em questão e a posição inicial da forma ou fecha a janela.
        /// </summary>
        /// <param name="vtChartImagem">Vetor de chart principal.</param>
        /// <param name="enumFormatoImagem">formato de arquivo de imagem a ser salva.</param>
        /// <param name="posicaoInicialDaJanela">posição inicial da forma.</param>
        /// <param name="strsSufixosContendoExt">sufixos, com extensão, dos nomes das imagens salvas.</param>
        /// <param name="senderItemMenuSelecionado">item salvarComo ou fechar do ContextMenu chamador.</param>
        public void SalvarImagemJanelaOuFechar(
            Chart[] vtChartImagem,
            EnumImageFormat enumFormatoImagem,
            FormStartPosition posicaoInicialDaJanela,
            String[] strsSufixosContendoExt,
            Object senderItemMenuSelecionado)
        {
            EnumItemMenuTAG_Pt enumItemMenuTAG_Pt = ObtemEnumItemSelecionado(senderItemMenuSelecionado);
            if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.SalvarImagemGrafico)
                SalvaImagens(vtChartImagem, strsSufixosContendoExt, enumFormatoImagem);
            else
                this.SalvarImagemJanelaOuFechar(posicaoInicialDaJanela, senderItemMenuSelecionado);
        }

        /// <summary>
        /// Salva imagem do gráfico, imagem da janela ou imagem do conteúdo da janela da forma atual considerando o formato de aqruivo de
        /// imagem em questão e a posição inicial da forma ou fecha a janela.
        /// </summary>
        /// <param name="chartImagem">Chart principal.</param>
        /// <param name="chartImagem2">Chart secundário.</param>
        /// <param name="enumFormatoImagem">formato de arquivo de imagem a ser salva.</param>
        /// <param name="posicaoInicialDaJanela">posição inicial da forma.</param>
        /// <param name="senderItemMenuSelecionado">item salvarComo ou fechar do ContextMenu chamador.</param>
        public void SalvarImagemJanelaOuFechar(
            System.Windows.Forms.DataVisualization.Charting.Chart chartImagem,
            System.Windows.Forms.DataVisualization.Charting.Chart chartImagem2,
            EnumImageFormat enumFormatoImagem,
            FormStartPosition posicaoInicialDaJanela,
            Object senderItemMenuSelecionado)
        {
            EnumItemMenuTAG_Pt enumItemMenuTAG_Pt = ObtemEnumItemSelecionado(senderItemMenuSelecionado);
            if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.SalvarImagemGrafico || enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.SalvarImagemGrafico2)
                SalvaImagem(enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.SalvarImagemGrafico ? chartImagem : chartImagem2, enumFormatoImagem);
            else
                this.SalvarImagemJanelaOuFechar(posicaoInicialDaJanela, senderItemMenuSelecionado);
        }

        /// <summary>
        /// Salva imagem do gráfico, imagem da janela ou imagem do conteúdo da janela da forma atual considerando o formato de aqruivo de
        /// imagem em questão e a posição inicial da forma ou fecha a janela.
        /// </summary>
        /// <param name="sizeImagemGrafico">Tamanho da imagem do gráfico.</param>
        /// <param name="kitgr">Kit de gráficos contendo CGrafico e outros gráficos.</param>
        /// <param name="enumFormatoImagem">formato de arquivo de imagem a ser salva.</param>
        /// <param name="posicaoInicialDaJanela">posição inicial da forma.</param>
        /// <param name="senderItemMenuSelecionado">item salvarComo ou fechar do ContextMenu chamador.</param>
        public void SalvarImagemJanelaOuFechar(Size sizeImagemGrafico, KitGraficos kitgr, EnumImageFormat enumFormatoImagem, FormStartPosition posicaoInicialDaJanela, Object senderItemMenuSelecionado)
        {
            EnumItemMenuTAG_Pt enumItemMenuTAG_Pt = ObtemEnumItemSelecionado(senderItemMenuSelecionado);
            if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.SalvarImagemGrafico)
                kitgr.SalvaImagemPapeis(sizeImagemGrafico, enumFormatoImagem);
            else
                this.SalvarImagemJanelaOuFechar(posicaoInicialDaJanela, senderItemMenuSelecionado);
        }

        /// <summary>
        /// Salva imagem do gráfico, imagem da janela ou imagem do conteúdo da janela da forma atual considerando o formato de aqruivo de
        /// imagem em questão e a posição inicial da forma ou fecha a janela.
        /// </summary>
        /// <param name="cbmpEntrada1">imagem n° 1</param>
        /// <param name="cbmpEntrada2">imagem n° 2</param>
        /// <param name="posicaoInicialDaJanela">posição inicial da forma.</param>
        /// <param name="senderItemMenuSelecionado">item salvarComo ou fechar do ContextMenu chamador.</param>
        public void SalvarImagemJanelaOuFechar(CBitmap cbmpEntrada1, CBitmap cbmpEntrada2, FormStartPosition posicaoInicialDaJanela, Object senderItemMenuSelecionado)
        {
            EnumItemMenuTAG_Pt enumItemMenuTAG_Pt = ObtemEnumItemSelecionado(senderItemMenuSelecionado);
            Image image = cbmpEntrada1.Bmp;
            Image image2 = cbmpEntrada2.Bmp;
            // The format check comes before the menu item is tested. When the two formats differ,
            // even the close items do nothing beyond the message.
            if (image.RawFormat.Equals(image2.RawFormat) == false)
                MessageBox.Show("As imagens de entrada devem ter o mesmo thisto!!!");
            else
            {
                ///////////////////////////////////////////////////////////////////////////
                if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.FecharJanela || enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.FecharPrograma)
                {
                    this.Close();
                    if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.FecharPrograma)
                    {
                        bFecharAplicativo = false;
                        System.Windows.Forms.Application.ExitThread();
                    }
                }
                else
                {
                    if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.SalvarImagemGrafico)
                        new CBitmap(image).SalvaVisualizaImagemTrueColor(Icon, posicaoInicialDaJanela);
                    else if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.SalvarImagemGrafico2)
                        new CBitmap(image2).SalvaVisualizaImagemTrueColor(Icon, posicaoInicialDaJanela);
                    else if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.SalvarComoJanela)
                        this.CapturaForma().SalvaVisualizaImagemTrueColor(this.Icon, posicaoInicialDaJanela);
                    else if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.SalvarComoConteudoJanela)
                        this.CapturaNaAreaClienteForma().SalvaVisualizaImagemTrueColor(this.Icon, posicaoInicialDaJanela);
                }
            }
        }

        /// <summary>
        /// Salva imagem da janela da forma atual considerando o formato de aqruivo de imagem e a
        /// posição demandada ou fecha a janela.
        /// </summary>
        /// <param name="posicaoInicialDaJanela">posição inicial da forma.</param>
        /// <param name="senderItemMenuSelecionado">item salvarComo ou fechar do ContextMenu chamador.</param>
        public void SalvarImagemJanelaOuFechar(FormStartPosition posicaoInicialDaJanela, Object senderItemMenuSelecionado)
        {
            EnumItemMenuTAG_Pt enumItemMenuTAG_Pt = ObtemEnumItemSelecionado(senderItemMenuSelecionado);
            if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.FecharJanela || enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.FecharPrograma)
            {
                this.Close();
                if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.FecharPrograma)
                {
                    if (bFecharAplicativo) // Usando este bool não dá problema com o beep do windows.
                    {
                        bFecharAplicativo = false;
                        System.Windows.Forms.Application.ExitThread();
                    }
                }
            }
            else
            {
                if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.SalvarComoJanela)
                    this.CapturaForma().SalvaVisualizaImagemTrueColor(this.Icon, posicaoInicialDaJanela);
                else if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.SalvarComoConteudoJanela)
                    this.CapturaNaAreaClienteForma().SalvaVisualizaImagemTrueColor(this.Icon, posicaoInicialDaJanela);
            }
        }

        /// <summary>
        /// Salva imagem da janela da forma atual considerando o formato de aqruivo de imagem em questão e a
        /// posição demandada ou fecha a janela.
        /// </summary>
        /// <param name="posicaoInicialDaJanela">posição inicial da forma.</param>
        /// <param name="enumFormatoImagem">formato de arquivo de imagem a ser salva.</param>
        /// <param name="senderItemMenuSelecionado">item salvarComo ou fechar do ContextMenu chamador.</param>
        public void SalvarImagemJanelaOuFechar(FormStartPosition posicaoInicialDaJanela, EnumImageFormat enumFormatoImagem, Object senderItemMenuSelecionado)
        {
            EnumItemMenuTAG_Pt enumItemMenuTAG_Pt = ObtemEnumItemSelecionado(senderItemMenuSelecionado);
            if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.FecharJanela || enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.FecharPrograma)
            {
                this.Close();
                if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.FecharPrograma)
                {
                    if (bFecharAplicativo)
                    {
                        bFecharAplicativo = false;
                        System.Windows.Forms.Application.ExitThread();
                    }
                }
            }
            else
            {
                if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.SalvarComoJanela)
                    this.CapturaForma().SalvaVisualizaImagemTrueColor(this.Icon, enumFormatoImagem, posicaoInicialDaJanela);
                else if (enumItemMenuTAG_Pt == EnumItemMenuTAG_Pt.SalvarComoConteudoJanela)
                    this.CapturaNaAreaClienteForma().SalvaVisualizaImagemTrueColor(this.Icon, enumFormatoImagem, posicaoInicialDaJanela);
            }
        }
        #endregion

        #region FUNÇÕES ESTÁTICAS

        public static void SalvaImagem(System.Windows.Forms.DataVisualization.Charting.Chart chartEntrada, EnumImageFormat enumFormatoImagem)
        {
            //////////////////////
            SaveFileDialog sfd = CBitmap.CriaSaveFileDialogBMP(enumFormatoImagem);
            if (sfd.ShowDialog() == DialogResult.OK)
                chartEntrada.SaveImage(sfd.FileName, CConverteWF.ToImageFormat(enumFormatoImagem));
            // The dialog is released whether or not the user confirmed.
            LiberaEAnula(sfd);
        }

        public static void SalvaImagens(Chart[] vtChartEntrada, String[] strsSufixosContendoExt, EnumImageFormat enumFormatoImagem)
        {
            //////////////////////
            SaveFileDialog sfd = CBitmap.CriaSaveFileDialogBMP(enumFormatoImagem, "Nome-Base das Imagens Salvas...");
            try
            {
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    // Each suffix carries its own extension, so the extension typed in the dialog
                    // is dropped. For example, "g.png" with suffixes "_a.png" and "_b.png" gives
                    // "g_a.png" and "g_b.png". The suffix array needs at least one entry per
                    // chart.
                    String strExt = Path.GetExtension(sfd.FileName), strNomeBase = CStringWF.StrSubtracao(sfd.FileName, strExt), strNomeFinal;
                    for (int i = 0; i < vtChartEntrada.Length; i++)
                    {
                        strNomeFinal = strNomeBase + strsSufixosContendoExt[i];
                        vtChartEntrada[i].SaveImage(strNomeFinal, CConverteWF.ToImageFormat(enumFormatoImagem));
                    }
                }
                else
                    return;
            }
            finally { LiberaEAnula(sfd); }
        }
        #endregion
    }
}
