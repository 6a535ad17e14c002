using System;
using System.IO;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using Point3D = System.Windows.Media.Media3D.Point3D;

using System.Collections.Generic;

using System.Drawing;

using System.Windows.Forms.DataVisualization.Charting;

namespace QualaLor
{
    public partial class CForm : Form
    {
        /// <summary>
        /// Builds micro-CT data from the SGI file, using the material id chosen by radio button and
        /// the centre taken from fclf.
        /// </summary>
        public void CriaESalvaMicroCTData_FclfCrb(FormaCLF fclf, ColecaoRadioButton crb, string strNomeCompletoArquivoEntradaSGI)
        {
            //Aciona o Wait Cursor e atualiza o título da janela 
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);

            //Cria um CFantomaSGI vazio 
            CFantomaSGI cfan = new CFantomaSGI(strNomeCompletoArquivoEntradaSGI);

            //Cria o strNomeCompletoPastaArquivoEntradaSGI 
            char csep = Path.DirectorySeparatorChar;
            // GetDirectoryName returns the folder without a trailing separator, so one is
            // appended.
            string strPasta = Path.GetDirectoryName(strNomeCompletoArquivoEntradaSGI);
            string strNomeCompletoPastaArquivoEntradaSGI = strPasta + csep.ToString();

            //Monta o ponto central do fantoma em coordenadas centrais 
            Point3D ptlCentral = fclf.ToPoint3D();

            //Localiza o id do material selecionado
            int id = 0;
            string strLegendaRadioButton = crb.strLegendaRadioButton;
            // The caption is matched against STRColunas, and the first match supplies the id from
            // STRLinhas. With no match the id stays 0.
            for (int id1 = 0; id1 < ConstantesRENVOTRA.listCSz2D_NomeIdOT.Count; id1++)
            {
                if (strLegendaRadioButton.Equals(ConstantesRENVOTRA.listCSz2D_NomeIdOT[id1].STRColunas))
                {
                    id = CConverteMistas.ToInt(ConstantesRENVOTRA.listCSz2D_NomeIdOT[id1].STRLinhas);
                    break;
                }
            }
            cfan.CriaSalvaArquivoMicroCTEGSnrcWF(this, id, ptlCentral, strNomeCompletoPastaArquivoEntradaSGI);
        }

        /// <summary>
        /// Saves every slice of every stack as a numbered JPEG. Numbering runs on across stacks, so
        /// the second stack continues after the last number of the first.
        /// </summary>
        public void CriaSGIsProcessaESalvaBMPs_Fclf(EnumVisualBMP enumVisual, FormaCLF fclf, string[] strsNomesCompletosArquivosEntradaSGI)
        {
            //Aciona o Wait Cursor e atualiza o título da janela 
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);

            //Calcula número total de imagens 
            CFantomaSGI cfan = null;
            int imax = 0;
            for (int i = 0; i < strsNomesCompletosArquivosEntradaSGI.Length; i++)
            {
                cfan = new CFantomaSGI(strsNomesCompletosArquivosEntradaSGI[i]);
                imax += cfan.Fatias;
            }
            string strDcf = CStringMistas.StrDnMax(imax);

            //Obtém o nome base do arquivo de saída sem extensão 
            string strNomeBaseCompletoArquivoSaidaSemExtensao = CStringWF.ObtemNomeArquivoSaidaSemExtensao(strsNomesCompletosArquivosEntradaSGI[0], fclf[0]);

            //Cria uma cor 
            VtCores vtc = RgbColor.TabelaCoresSistema();

            //Cria uma figura bmp de saída 
            CBitmap cbmp = new CBitmap(cfan.Colunas, cfan.Linhas);

            //Salva as imagens BMPs correspondentes em escala de cinza 
            int iCte = 0;
            // Monochromatic writes each voxel byte as a gray level, and SystemColorTable maps it
            // through the system colour table. Any other mode throws before anything is written.
            if (enumVisual == EnumVisualBMP.Monochromatic)
            {
                for (int i1 = 0; i1 < strsNomesCompletosArquivosEntradaSGI.Length; i1++)
                {
                    cfan = new CFantomaSGI(strsNomesCompletosArquivosEntradaSGI[i1]);
                    for (int i = 0; i < cfan.Fatias; i++)
                    {
                        this.Text = string.Format("Salvando imagem nº {0} de {1}...", (++iCte).ToString(strDcf), imax);
                        for (int j = 0; j < cbmp.Height; j++)
                        {
                            for (int k = 0; k < cbmp.Width; k++)
                            {
                                // Voxels are indexed by slice, row and column; pixels by x and y.
                                byte id = cfan[i, j, k];
                                cbmp[k, j] = System.Drawing.Color.FromArgb(id, id, id);
                            }
                        }
                        string strNomeCompletoArquivoSaidaBMP = string.Format("{0}_{1}.jpg", strNomeBaseCompletoArquivoSaidaSemExtensao, iCte.ToString(strDcf));
                        cbmp.Save(strNomeCompletoArquivoSaidaBMP);
                    }
                }
            }
            else if (enumVisual == EnumVisualBMP.SystemColorTable)
            {
                for (int i = 0; i < strsNomesCompletosArquivosEntradaSGI.Length; i++)
                {
                    cfan = new CFantomaSGI(strsNomesCompletosArquivosEntradaSGI[i]);
                    for (int j = 0; j < cfan.Fatias; j++)
                    {
                        this.Text = string.Format("Salvando imagem nº {0} de {1}...", (++iCte).ToString(strDcf), imax);
                        for (int k = 0; k < cbmp.Height; k++)
                        {
                            for (int j1 = 0; j1 < cbmp.Width; j1++)
                            {
                                byte id = cfan[j, k, j1];
                                cbmp[j1, k] = vtc[id];
                            }
                        }
                        string strNomeCompletoArquivoSaidaBMP = string.Format("{0}_{1}.jpg", strNomeBaseCompletoArquivoSaidaSemExtensao, iCte.ToString(strDcf));
                        cbmp.Save(strNomeCompletoArquivoSaidaBMP);
                    }
                }
            }
            else
            {
                throw new System.Exception("As pilhas SGI são apenas de imagens monocromáticas ou segmentadas!!!");
            }
        }

        /// <summary>
        /// Copies input images to iNBMPsSaida output names, reusing the inputs in a cycle: 3 inputs
        /// and 7 outputs read inputs 0, 1, 2, 0, 1, 2, 0. Returns the requested output count.
        /// </summary>
        public int CriaProcessaESalvaBMPs_Fclf(FormaCLF fclf, string[] strsNomesCompletosArquivosEntradaBMP)
        {
            //Aciona o Wait Cursor e atualiza o título da janela 
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);

            //Obtém o nome base do arquivo de saída sem extensão 
            string strNomeBaseCompletoArquivoSaidaBMP = fclf[0];

            //Obtém o número de BMPs de saída a serem salvos 
            int iNBMPsSaida = fclf.ToInt(1);

            //Obtém o array de strings com os nomes BMPs de saída 
            string[] strsNomesCompletoArquivosSaidaBMP = CStringWF.ObtemNomesCompletosArquivosSaida(
                iNBMPsSaida, strsNomesCompletosArquivosEntradaBMP[0], strNomeBaseCompletoArquivoSaidaBMP);

            //Obtém o número de arquivos BMPs selecionados 
            int iNBMPsEntrada = strsNomesCompletosArquivosEntradaBMP.Length;

            //Cria o indexador das figuras 
            int icbmpIn = 0;

            //Cria uma figura CBitmap 
            CBitmap cbmp;

            //Carrega as imagens de entrada e salva as imagens de saída correspondentes 
            for (int i = 0; i < iNBMPsSaida; i++)
            {
                if ((i + 1) % 10 == 0)
                {
                    this.Text = string.Format("Salvando a imagem nº {0} de {1}...", (i + 1), iNBMPsSaida);  // Evito fazer isso toda vez!!!
                }

                //Cria a imagem de entrada correspondente 
                cbmp = new CBitmap(strsNomesCompletosArquivosEntradaBMP[icbmpIn]);

                //Salva a imagem de saída correspondente 
                cbmp.Save(strsNomesCompletoArquivosSaidaBMP[i]);

                //Atualiza o indexador das figuras e nomes BMP de entrada 
                icbmpIn = icbmpIn == iNBMPsEntrada - 1 ? 0 : icbmpIn + 1;

                //Libera e anula as figuras criadas na memória 
                CBitmap.LiberaEAnula(cbmp);
            }

            //Retorna o número nº de BMPs de saída gerados 
            return iNBMPsSaida;
        }

        /// <summary>
        /// Places every input into a blank image of the requested size. Each is saved under the
        /// output base name, numbered from 1 with zero padding.
        /// </summary>
        public void AjustaDimensoesImagens_Fclf(FormaCLF fclf, string[] strsNomesCompletosArquivosEntradaBMP, string strNomeBaseCompletoArquivoSaidaBMP)
        {
            //Ajustar para as dimensões da imagem de saída 
            int iAltura, iLargura;
            fclf.ToInt(out iAltura, out iLargura);

            //Divide o nome base compleot do arquivo de saída em strNomeBase e strExt 
            string strNomeBase = CStringWF.ObtemNomeBaseCompletoSemExtensao(strNomeBaseCompletoArquivoSaidaBMP);
            string strExt = Path.GetExtension(strNomeBaseCompletoArquivoSaidaBMP);

            //Obtém a string da dezena máxima de imagens para formatção mantendo zeros à esquerda 
            string strDeznaMaxima = CStringMistas.StrDnMax(strsNomesCompletosArquivosEntradaBMP.Length);

            //Cria um array de strings com os arquivos de saída 
            string[] strsNomesCompletosArquivosSaida = new string[strsNomesCompletosArquivosEntradaBMP.Length];
            for (int i = 0; i < strsNomesCompletosArquivosEntradaBMP.Length; i++)
            {
                strsNomesCompletosArquivosSaida[i] = strNomeBase + (i + 1).ToString(strDeznaMaxima) + strExt;
            }

            //Lê todas as imagens de entrada 
            CBitmap[] cbmpIn = CBitmap.CriaImagens(strsNomesCompletosArquivosEntradaBMP);

            //Ajusta para as dimensões de saída e salva o resultado 
            for (int i = 0; i < cbmpIn.Length; i++)
            {
                CBitmap cbmpOut = new CBitmap(iLargura, iAltura);
                cbmpIn[i].AdicaoMoldura(cbmpOut);
                cbmpOut.Save(strsNomesCompletosArquivosSaida[i]);
                cbmpOut.Dispose();
            }
        }

        public void CriaESalvaImagemLadrilhadaModa_Fclf(EnumVisualBMP enumVisual, FormaCLF fclf, string[] strsNomesCompletosArquivosEntradaBMP)
        {
            //Aciona o Wait Cursor e atualiza o título da janela 
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);

            //Obtém as dimensões das imagens de saída 
            int[] array1D_Dims = fclf.ToArray1DInt_TextBox(0);
            int iLargura = array1D_Dims[0];
            int iAltura = array1D_Dims[1];

            // Only the monochromatic mode writes output. Other modes return without doing
            // anything.
            if (enumVisual == EnumVisualBMP.Monochromatic)
            {
                //Cria uma CBitmap da primeira imagem e determina suas dimensões 
                CBitmap cbmpIn = new CBitmap(strsNomesCompletosArquivosEntradaBMP[0]);
                int iLarguraIn = cbmpIn.Width;
                int iAlturaIn = cbmpIn.Height;

                //Monta o nome completo do arquivo de saída 
                string strNomeCompletoArquivoSaida = CStringWF.ObtemNomeCompletoArquivoSaida(strsNomesCompletosArquivosEntradaBMP[0], fclf[1]);

                //Calcula o número de colunas 
                int iColunas = 1;
                int iLargMaisUmaColuna = iLarguraIn;
                while (iLargMaisUmaColuna < iLargura)
                {
                    iLargMaisUmaColuna += iLarguraIn;
                    iColunas++;
                }

                //Calcula o número de linhas 
                int iLinhas = 1;
                int iAlturaMaisUmaLinha = iAlturaIn;
                while (iAlturaMaisUmaLinha < iAltura)
                {
                    iAlturaMaisUmaLinha += iAlturaIn;
                    iLinhas++;
                }

                //Cria a matriz dos BMPs de entrada 
                CBitmap[,] cbmpArrayIn = new CBitmap[iLinhas, iColunas];

                //Carrega as imagens 
                int iArrayBMPs_In = 0;
                for (int i = 0; i < iLinhas; i++)
                {
                    for (int j = 0; j < iColunas; j++)
                    {
                        if (iArrayBMPs_In < strsNomesCompletosArquivosEntradaBMP.Length)
                        {
                            cbmpArrayIn[i, j] = new CBitmap(strsNomesCompletosArquivosEntradaBMP[iArrayBMPs_In]);
                            iArrayBMPs_In++;
                            if (iArrayBMPs_In == strsNomesCompletosArquivosEntradaBMP.Length)
                            {
                                iArrayBMPs_In = 0;
                            }
                        }
                    }
                }

                //Extende as imagens 
                CBitmap cbmpOut_PublicLadrilhado = CBitmap.ToCBitmapLadrilhado(cbmpArrayIn);

                //Corta a área no centro das imagem estendida 
                Point pt = new Point((iLargMaisUmaColuna - iLargura) / 2, (iAlturaMaisUmaLinha - iAltura) / 2);
                Size sizeArea = new Size(iLargura, iAltura);
                System.Drawing.Rectangle area = new System.Drawing.Rectangle(pt, sizeArea);
                CBitmap cbmpOut = (pt == new Point(0, 0)) ? cbmpOut_PublicLadrilhado.Clone() : cbmpOut_PublicLadrilhado.CortaArea(area);

                // Salva o resultado 
                cbmpOut.Save(strNomeCompletoArquivoSaida);
            }
        }

        public void CriaProcessaESalvaBMP_ImagemBinariaPolidaEstatistica_Fclf(EnumVisualBMP enumVisual, EnumMedidasTendencia enumMTSelecionada, FormaCLF fclf, string strNomeCompletoArquivoEntradaBMP)
        {
            if (enumVisual == EnumVisualBMP.Monochromatic)
            {
                //Aciona o Wait Cursor e atualiza o título da janela 
                this.AtualizaJanelaEFixaCursorEspera(strExecucao);

                //Obtém os parâmetros do polimento 
                int[] parametros = fclf.ToArray1DInt_TextBox(0);
                int x = parametros[0];
                int y = parametros[1];
                int iCiclos = parametros[2];

                //Monta o nome completo do arquivo de saída (Seleciona o sufixo que foi definido no construtor e cria o arquivo)
                string strNomeCompletoArquivoSaidaBMP = string.Empty, strExt = string.Empty;
                strNomeCompletoArquivoSaidaBMP = CStringWF.ObtemNomeCompletoPastaComBarrasEExtensaoComPonto(strNomeCompletoArquivoEntradaBMP, out strExt);
                string strFimDaString = fclf[1];
                string strNomeCompletoArquivoSaida = strNomeCompletoArquivoSaidaBMP + strFimDaString + strExt;

                //Cria uma CBitmap da imagem original
                CBitmap cbmp = new CBitmap(strNomeCompletoArquivoEntradaBMP);

                //Verifica se a imagem é binária 
                if (cbmp.EImagemBinaria())
                {
                    //Cria variáveis auxiliares
                    CBitmap cbmpSaida = null;
                    byte idPraTodos = 0;  // Valor do ID que será aplicado a todos os voxels excluídos!
                    byte idPraNaoNulos = cbmp.ObtemIdNaoNuloImagemMonocromaticaBinaria();

                    // Cria os dados para apagar os IDs das imagens binárias
                    int numINmax = cbmp.ContaId(idPraNaoNulos);
                    double pedaco = (1 * numINmax) / 10.0;
                    double offset = (9 * numINmax) / 10.0;

                    //Faz o Polimento da imagem certo número de vezes 
                    for (int i = 0; i < iCiclos; i++)
                    {
                        //Registra o andamento
                        this.Text = string.Format("Polimento da Imagem Monocromática: Ciclo {0} de {1}...", (i + 1), iCiclos);

                        //Aciona o polimento em x e y
                        cbmpSaida = cbmp.PolimentoImagem_MedidaTendencia(enumMTSelecionada, idPraTodos, idPraNaoNulos, new System.Windows.Point(x, y));

                        //Aciona a remoção dos voxels excluídos
                        int numero = iCiclos > 1 ? (int)(pedaco * i / (iCiclos - 1) + offset) : (int)offset;
                        cbmpSaida = cbmpSaida.AjustaIdsApagandoExtremos_MC(idPraNaoNulos, numero);

                        //Clona o resultado para uma nova passagem 
                        cbmp = cbmpSaida.Clone();
                    }

                    //Faz os apagando finais
                    this.Text = "Ajuste Final da Imagem Monocromática...";
                    // This reads cbmp, so with zero cycles the final passes run on the original
                    // image.
                    cbmpSaida = cbmp.ApagaId255Viz5Decrescente(idPraNaoNulos);
                    cbmpSaida = cbmpSaida.ApagaId0Viz5Decrescente(idPraNaoNulos);

                    //Salva a imagem resultado
                    cbmpSaida.Save(strNomeCompletoArquivoSaida);
                }
                else
                {
                    throw new System.Exception("A imagem não é binária!!!");

                }
            }
            else
            {
                throw new System.Exception("A imagem não é monocromática!!!");
            }
        }
        public void CriaESalvaImagensBinariasPolidasEstatistica_Fclf(EnumVisualBMP enumVisual, EnumMedidasTendencia enumMTSelecionada, FormaCLF fclf, string[] strsNomesCompletosArquivosEntradaBMP)
        {
            if (enumVisual == EnumVisualBMP.Monochromatic)
            {
                //Aciona o Wait Cursor e atualiza o título da janela 
                this.AtualizaJanelaEFixaCursorEspera(strExecucao);

                //Obtém os parâmetros do polimento 
                int[] parametros = fclf.ToArray1DInt_TextBox(0);
                int iColuna = parametros[0];
                int iLinha = parametros[1];
                int iBlocoFatias = parametros[2];
                Size3D blocoFatias = new Size3D(iColuna, iLinha, iBlocoFatias);

                //Calcula o número de arquivos de entrada 
                int iNArquivosEntradaBMP = strsNomesCompletosArquivosEntradaBMP.Length;

                //Monta o nome base completo dos arquivos de saída 
                string strNomeCompletoPastaComBarrasArquivoSaidaBMP = string.Empty, strExt = string.Empty;
                strNomeCompletoPastaComBarrasArquivoSaidaBMP = CStringWF.ObtemNomeCompletoPastaComBarrasEExtensaoComPonto(strsNomesCompletosArquivosEntradaBMP[0], out strExt);
                string strFimDaString = fclf[1];

                //Cria um array de nomes finais completos dos arquivos saída 
                string strNumeroMaximoArquivos = CStringMistas.StrDnMax(iNArquivosEntradaBMP);
                string[] strsNomesCompletosArquivosSaidaBMP = new string[iNArquivosEntradaBMP];
                for (int i = 0; i < iNArquivosEntradaBMP; i++)
                {
                    strsNomesCompletosArquivosSaidaBMP[i] = strNomeCompletoPastaComBarrasArquivoSaidaBMP + strFimDaString + (i + 1).ToString(strNumeroMaximoArquivos) + strExt;
                }

                //Cria a imagem de entrada 
                CBitmap cbmpIn = new CBitmap(strsNomesCompletosArquivosEntradaBMP[0]);

                //Verifica se as imagens são BMPs binárias 
                this.Text = "Verificando se a imagem selecionda é binária...";
                // Binarity and size are checked on the first file only. Every other file is taken
                // to have the same dimensions.
                if (cbmpIn.EImagemBinaria())
                {
                    //Obtém as dimensões da imagem 
                    Size bmpDims = cbmpIn.Size;

                    //Libera a imagem carregada e anula a variável 
                    CBitmap.LiberaEAnula(cbmpIn);
                    this.Text = "Verificando se a imagem selecionada é binária... OK";

                    //Faz a suposição de que todas as outras imagens são iguais e processa da dimensão Z: primeiro, determina um bloco de fatias 
                    //Ordena o array os nomes de arquivos em ordem alfabética 
                    Array.Sort(strsNomesCompletosArquivosEntradaBMP);

                    //Cria duas variáveis extras para processar as imagens 
                    byte idPraTodos = 0;
                    byte idPraNaoNulos = CBitmap.ObtemIdNaoNuloImagensMonocromaticasBinarias(strsNomesCompletosArquivosEntradaBMP);

                    //Cria variáveis auxiliares para processar trechos de arquivos de entrada 
                    int fatiasMetadeBloco = iBlocoFatias / 2;
                    int ind = 0;
                    int iEntradaPercorrida;
                    int passo;

                    // Each output slice i is smoothed inside a stack running from i -
                    // fatiasMetadeBloco to i + fatiasMetadeBloco, clipped to the files available.
                    // With fatiasMetadeBloco 2 and 10 files: i = 0 uses files 0..2, i = 5 uses
                    // 3..7, and i = 9 uses 7..9.
                    for (int i = 0; i < iNArquivosEntradaBMP; i++)
                    {
                        // Calcula os novos extremos de índices 
                        int indIniNovaPilha = i - fatiasMetadeBloco;
                        int indFimNovaPilha = i + fatiasMetadeBloco;

                        // Índice da fatia central dentro da nova pilha 
                        passo = fatiasMetadeBloco;

                        // Passa para as bordas de índices para respeitar os limites de fatias 
                        while (indIniNovaPilha < 0)
                        {
                            indIniNovaPilha += 1;
                            passo--;
                        }
                        while (indFimNovaPilha >= iNArquivosEntradaBMP)
                        {
                            indFimNovaPilha -= 1;
                        }

                        //Processa a nova pilha
                        this.Text = string.Format("Polimento de {0} Imagens Binárias: {1}º bloco com {2} imagens...", iNArquivosEntradaBMP, ++ind, indFimNovaPilha - indIniNovaPilha + 1);
                        //Cria um array de BMPs de processamento 
                        int fCte = indFimNovaPilha - indIniNovaPilha + 1;
                        string[] strsNomesCompletosArquivosEntradaBMP_AuxCriaSGI = new string[fCte];
                        for (int k = 0; k < fCte; k++)
                        {
                            iEntradaPercorrida = indIniNovaPilha + k;
                            if (iEntradaPercorrida < strsNomesCompletosArquivosEntradaBMP.Length)
                            {
                                //Usa as fatias já polidas e salvas na primeira metade do bloco
                                if ((k < passo) && (indFimNovaPilha > fatiasMetadeBloco))
                                {
                                    strsNomesCompletosArquivosEntradaBMP_AuxCriaSGI[k] = strsNomesCompletosArquivosSaidaBMP[iEntradaPercorrida];
                                }
                                else
                                {
                                    strsNomesCompletosArquivosEntradaBMP_AuxCriaSGI[k] = strsNomesCompletosArquivosEntradaBMP[iEntradaPercorrida];
                                }
                            }
                        }
                        //Cria uma pilha SGI 
                        CFantomaSGI cfan = CFantomaSGI.ToCFantomaSGI(new Size3D(bmpDims.Width, bmpDims.Height, fCte), strsNomesCompletosArquivosEntradaBMP_AuxCriaSGI);

                        //Transforma as imagens da pilha no sentido de um campo randômico 3D 
                        for (int j = 0; j < cfan.Linhas; j++)
                        {
                            for (int k = 0; k < cfan.Colunas; k++)
                            {
                                // Only the centre slice passo is rewritten and saved. The other
                                // slices of the stack only feed the neighbourhood cut around each
                                // voxel.
                                byte[,,] mtTridIn = cfan.CortaMtByte3d(passo, j, k, blocoFatias);
                                byte id = CEstatistica.MedidaTendencia_ImagensBinarias(enumMTSelecionada, idPraTodos, idPraNaoNulos, mtTridIn);
                                if (cfan[passo, j, k] != id)
                                {
                                    cfan[passo, j, k] = id;
                                }
                            }
                        }


                        //Converte a imagem referencia em BMP 
                        CBitmap cbmpOut = CBitmap.ToCBitmap(passo, cfan);

                        //Salva a imagem 
                        cbmpOut.Save(strsNomesCompletosArquivosSaidaBMP[i]);

                        //Libera o espaço alocado pela imagem criada 
                        CBitmap.LiberaEAnula(cbmpOut);

                        //Libera o espaço alocado pela pilha criada 
                        cfan.Dispose();
                    }
                }
                else
                {
                    throw new System.Exception("As imagens devem ser binárias!!!");
                }
            }
            else
            {
                throw new System.Exception("As imagens devem ser monocromáticas!!!");
            }
        }

        public int CriaSGIsProcessaESalvaLadrilhosBMPs_Fclf(EnumVisualBMP enumVisual, FormaCLF fclf, string[] strsNomesCompletosArquivosEntradaSGI)
        {
            //Aciona o Wait Cursor e atualiza o título da janela 
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);

            //Obtém as dimensões das imagens de saída 
            int[] array1D_Dims = fclf.ToArray1DInt_TextBox(0);
            int iLargura = array1D_Dims[0];
            int iAltura = array1D_Dims[1];
            int iImagensSaida = array1D_Dims[2];

            //Determina o nome base do arquivo de saída 
            string strNomerBaseCompletoArquivoSaida = fclf[1];

            //Cria as variáveis de saída 
            CFantomaSGI cfanIn = new CFantomaSGI(strsNomesCompletosArquivosEntradaSGI[0]);
            int iColunaIn = cfanIn.Colunas;
            int iLinhaIn = cfanIn.Linhas;
            int iReferenciaFatia = cfanIn.Fatias;

            //Monta o array de strings dos nomes completos de saída 
            string[] strsNomesCompletoArquivosSaidaBMP = CStringWF.ObtemNomesCompletosArquivosSaida(iImagensSaida, strsNomesCompletosArquivosEntradaSGI[0], strNomerBaseCompletoArquivoSaida, CStringWF.StrExtensaoComPontoImagem(EnumImageFormat.png));


            //Cria o bmp de saída 
            try
            {
                //Elimina a contradição 
                if ((iLargura % iColunaIn != 0) || (iAltura % iLinhaIn != 0))
                {
                    throw new System.Exception("A largura (altura) da imagem de saída deve ser um múltiplo de largura (altura) do ladrilho!!!");
                }

                //Determina quantos ladrilhos cabem na figura de saída horizontalmente e verticalmente 
                int iLadHorizontal = iLargura / iColunaIn;
                int iLadVertical = iAltura / iLinhaIn;

                //Determina o número de ladrilhos que cabem na figura de saída 
                int iTamanho = iLadHorizontal * iLadVertical;

                //Cria as variáveis para carregar os bmps de entrada 
                int iEntadasPercorrida = 0, iSaidasPercorridas = 0;

                //Cria os índices 
                int ilin, icol, x, y;

                //Cria a variável de controle para salvar os arquivos criados 
                int iNumBMPsIn = strsNomesCompletosArquivosEntradaSGI.Length;

                //Cria a lista dos nomes dos arquivos de saída já salvos 
                CListString cListOutBMPSGMC = new CListString();

                //Cria uma figura que salvará o conteúdo do ladrilho 
                CBitmap cbmpLadrilho;

                //Cria as variáveis para salvar a saída 
                CBitmap cbmpSaida = new CBitmap(iLargura, iAltura);

                //Monta as composições de baldrilhos de saída 
                for (int i = 0; i < iImagensSaida; i++)
                {
                    //Salva as iref copiando os ladrilhos 
                    if (i < iReferenciaFatia)
                    {
                        // This is reset for every output, so each stack keeps the same tile
                        // position in every output image. When there are more tiles than stacks,
                        // the stacks repeat in order.
                        iEntadasPercorrida = 0;
                        for (int j = 0; j < iTamanho; j++)
                        {
                            //Obtém o índice inicial na tira 
                            ilin = j / iLadHorizontal;
                            icol = j - ilin * iLadHorizontal;

                            //Carrega a imagem do ladrilho 
                            cbmpLadrilho = new CFantomaSGI(strsNomesCompletosArquivosEntradaSGI[iEntadasPercorrida]).ToCBitmap(enumVisual, i);

                            
                            //Cola a imagem lida na imagem de saída 
                            for (int iy = 0; iy < iLinhaIn; iy++)
                            {
                                for (int ix = 0; ix < iColunaIn; ix++)
                                {
                                    y = ilin * iLinhaIn + iy;
                                    x = icol * iColunaIn + ix;
                                    if ((y < cbmpSaida.Height) && (x < cbmpSaida.Width))
                                    {
                                        cbmpSaida[x, y] = cbmpLadrilho[ix, iy];
                                    }
                                }
                            }

                            //Atualiza o índice de pesquisa das figuras de entrada 
                            if (iEntadasPercorrida == iNumBMPsIn - 1)
                                iEntadasPercorrida = 0;
                            else
                                iEntadasPercorrida++;

                            //Libera o bitmap carregado 
                            cbmpLadrilho.Dispose();
                        }

                    }
                    //Copia as imagens já criadas 
                    else
                    {
                        cbmpSaida = new CBitmap(cListOutBMPSGMC[iSaidasPercorridas]);

                        //Atualiza o índice de pesquisa das figuras de saída 
                        if (iSaidasPercorridas == iReferenciaFatia - 1)
                            iSaidasPercorridas = 0;
                        else
                            iSaidasPercorridas++;
                    }

                    //Salva a imagem resultado 
                    this.Text = string.Format("Salvando imagem nº {0} de {1}...", i + 1, iImagensSaida);
                    cbmpSaida.Save(strsNomesCompletoArquivosSaidaBMP[i]);

                    //Salva o nome da imagem na lista para reaproveitá-la nas próximas saídas 
                    cListOutBMPSGMC.Add(strsNomesCompletoArquivosSaidaBMP[i]);

                    //Libera as imagens para salvar o espaço 
                    if (i >= iReferenciaFatia) cbmpSaida.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return iImagensSaida;
        }

        /// <summary>
        /// For each A image, foreground pixels with no foreground in B are marked with gray level
        /// id, and the rest of A's foreground is copied. When there are fewer B images, they are
        /// reused in a cycle.
        /// </summary>
        public void CriaProcessaESalvaTrabeculasBMPs_Fclf(FormaCLF fclf, string strNomeArquivoSaidaBMP, string[] strsNomesCompletosArquivosEntradaBMP_A, string[] strsNomesCompletosArquivosEntradaBMP_B)
        {
            try
            {
                //Aciona o Wait Cursor e atualiza o título da janela 
                this.AtualizaJanelaEFixaCursorEspera(strExecucao);

                //Determina o id de saída 
                byte id = fclf.ToByte();

                //Determina o nome base de saída com tipificação 
                string strExt = CStringMistas.StrExtensaoComPonto(strsNomesCompletosArquivosEntradaBMP_A[0]);
                int iCNT_A = strsNomesCompletosArquivosEntradaBMP_A.Length;
                int iCNT_B = strsNomesCompletosArquivosEntradaBMP_B.Length;
                if (iCNT_A < iCNT_B)
                {
                    throw new System.Exception("O nº de imagens do tipo A deve ser maior ou igual ao do tipo B!");
                }
                int iCNT_OutBitmap = iCNT_A;

                //Obtém o nome base a nomenclatura do nome base e extensão do arquivo de saída 
                string strNomeBase = CStringWF.StrSubtracao(strNomeArquivoSaidaBMP, strExt);
                string iCNT_OutBitmap_str = CStringMistas.StrDnMax(iCNT_OutBitmap);

                //Cria as variáveis de entrada BMP 
                int iPos_B = 0;
                CBitmap cbmp3 = new CBitmap(strsNomesCompletosArquivosEntradaBMP_A[0]);

                //Cria as variáveis de saída 
                CBitmap cbmpOut;

                //Faz a subtração 
                for (int i = 0; i < iCNT_OutBitmap; i++)
                {
                    this.Text = string.Format("Salvando imagem nº {0} de {1}...", (i + 1).ToString(iCNT_OutBitmap_str), iCNT_OutBitmap);
                    string strNomeCompletoArquivoSaidaBMP = string.Format("{0}_{1}{2}", strNomeBase, (i + 1).ToString(iCNT_OutBitmap_str), strExt);
                    cbmp3 = new CBitmap(strsNomesCompletosArquivosEntradaBMP_A[i]);
                    // Each B image must be at least as large as the matching A image.
                    CBitmap cbmp4 = new CBitmap(strsNomesCompletosArquivosEntradaBMP_B[iPos_B]);
                    cbmpOut = new CBitmap(cbmp3.Size);

                    //Faz a operação olhando pixel a pixel 
                    //Determina os desenhos do fundo e primeiro plano 
                    Color corPb = System.Drawing.Color.FromArgb(0, 0, 0);
                    Color corC3;
                    Color corC4;

                    //Faz a operação ponto a ponto 
                    for (int j = 0; j < cbmpOut.Height; j++)
                    {
                        for (int k = 0; k < cbmpOut.Width; k++)
                        {
                            cbmpOut[k, j] = corPb;
                            corC3 = cbmp3[k, j];
                            corC4 = cbmp4[k, j];
                            // Background is opaque black only. Color.Equals compares the ARGB
                            // value, so any other colour, including transparent black, counts as
                            // foreground.
                            if (!(corC3.Equals(corPb)))
                            {
                                if (corC4.Equals(corPb))
                                    cbmpOut[k, j] = System.Drawing.Color.FromArgb(id, id, id);
                                else
                                    cbmpOut[k, j] = corC3;

                            }
                        }
                    }
                    cbmpOut.Save(strNomeCompletoArquivoSaidaBMP);

                    //Libera o espaço alocado 
                    LiberaEAnula(new List<object>() { cbmp3, cbmp4, cbmpOut });

                    //Calcula a próxima referência do array B 
                    iPos_B++;

                    //Volta a B a primeira imagem caso seja o final das referências de imagens no array B 
                    if (iPos_B >= iCNT_B) iPos_B = 0;
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Matches one side of the image to the box. A landscape image takes the box width and any
        /// other image the box height; the other side keeps the aspect ratio and is truncated. For
        /// example, 800x400 in a 400-wide box gives 400x200, while 800x600 in a 400x200 box gives
        /// 400x300.
        /// </summary>
        public Size DimensaoExibe(PictureBox pbox, CBitmap cbmpEntrada)
        {
            //Determina a razão para exibição é rigorosamente respeitando razão de aspetco e horizonatal
            double dRazao;
            Size sizeExibe = new Size();
            if (cbmpEntrada.Height < cbmpEntrada.Width)
            {
                dRazao = (double)cbmpEntrada.Width / (double)pbox.Width;
                sizeExibe.Width = pbox.Width;
                sizeExibe.Height = (int)(cbmpEntrada.Height / dRazao);
            }
            else
            {
                dRazao = (double)cbmpEntrada.Height / (double)pbox.Height;
                sizeExibe.Width = (int)(cbmpEntrada.Width / dRazao);
                sizeExibe.Height = pbox.Height;
            }
            return sizeExibe;
        }
        public Size DimensaoExibe(PictureBox pbox, Image imagemEntrada)
        {
            return this.DimensaoExibe(pbox, new CBitmap(imagemEntrada));
        }

        public void DesenhaImagem(Graphics gr, Point ptE, Point ptS, CBitmap cbmpEntrada, CBitmap cbmpSaida)
        {
            gr.DrawImage(cbmpEntrada.Bmp, ptE);
            gr.DrawImage(cbmpSaida.Bmp, ptS);
        }
        public void DesenhaImagem(Graphics gr, Point ptE, Point ptM, Point ptS, CBitmap cbmpEntrada, CBitmap cbmpM, CBitmap cbmpSaida)
        {
            gr.DrawImage(cbmpEntrada.Bmp, ptE);
            gr.DrawImage(cbmpM.Bmp, ptM);
            gr.DrawImage(cbmpSaida.Bmp, ptS);
        }

        public iTextSharp.text.Image CriaImagemPDF(System.Windows.Forms.DataVisualization.Charting.Chart chart, System.Drawing.PointF ptrLocalizacao)
        {
            iTextSharp.text.Image imagem = null;
            using (MemoryStream ms = new MemoryStream())
            {
                chart.SaveImage(ms, ChartImageFormat.Bmp);
                // SaveImage leaves the stream at its end. Rewinding lets iTextSharp read the
                // bitmap from the first byte.
                ms.Seek(0, SeekOrigin.Begin);
                imagem = iTextSharp.text.Image.GetInstance(ms);
            }
            // iTextSharp places the image by its lower-left corner, in page units measured from
            // the bottom-left of the page.
            imagem.SetAbsolutePosition(ptrLocalizacao.X, ptrLocalizacao.Y);
            return imagem;
        }



        /// <summary>
        /// flagTipoDose picks one output type: 1 energy, 2 absorbed dose, 3 equivalent dose, 4 mean
        /// equivalent dose, 5 energy trajectories. Any other value returns false. True is returned
        /// only when a result phantom was produced.
        /// </summary>
        public bool FantomasSinteticosMCEs_Plh(bool bSemTransformarLogCT,
            int flagTipoDose, Planilha plh, CFantomaSGI fanEntrada, string strNomeArquivoDadosTXT, string strNomeArquivoSaidaSGI)
        {
            //Aciona o Wait Cursor 
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);

            //Obtém os parâmetros dos três campos 
            int nx1 = CConverteWF.ToInt(plh, 0, 1);
            int ny1 = CConverteWF.ToInt(plh, 0, 2);
            int nz1 = CConverteWF.ToInt(plh, 0, 3);
            int nx2 = CConverteWF.ToInt(plh, 1, 1);
            int ny2 = CConverteWF.ToInt(plh, 1, 2);
            int nz2 = CConverteWF.ToInt(plh, 1, 3);
            byte idMin = CConverteWF.ToByte(plh, 2, 1);
            byte idMax = CConverteWF.ToByte(plh, 2, 2);
            double densIsoLimiar = CConverteWF.ToDouble(plh, 2, 3);

            //Cria uma variável auxiliar para ser usada futuramente na avaliação do número de pontos num espectro 
            int nPontosNum = 0;

            //Monta os Point3D dos vértices do campo 
            Point3D ptlP = new Point3D(nx1, ny1, nz1);
            Point3D ptlPlh = new Point3D(nx2, ny2, nz2);

            //Faz uma cópia do fantoma de entrada 
            CFantomaSGI cfanClone = fanEntrada.CortaVolume(ptlP, ptlPlh);
            // The input phantom is disposed as soon as the region is cut, before flagTipoDose is
            // checked. Callers must not use it after this call, even when false is returned.
            fanEntrada.Dispose();

            //Determina o tipo de arquivo de saída 
            string strTipo = "_";
            if (flagTipoDose == 1)
            {
                strTipo += "Energia";
            }
            else if (flagTipoDose == 2)
            {
                strTipo += "DoseAbsorvida";
            }
            else if (flagTipoDose == 3)
            {
                strTipo += "DoseEquivalente";
            }
            else if (flagTipoDose == 4)
            {
                strTipo += "DoseEquivalenteMedia";
            }
            else if (flagTipoDose == 5)
            {
                int id = CConverteWF.ToInt(plh, 3, 1);
                nPontosNum = CConverteWF.ToInt(plh, 3, 2);
                strTipo += string.Format("Energia{0}keV", id);
            }
            else
            {
                return false;
            }
            string[] strsT = new string[] { "_XY", "_YZ", "_XZ" };


            //Processa o fantoma sintético e salva o resultado 
            bool bSalvou = false;
            try
            {
                int iNPontos_Max = 0;
                CFantomaSGI cfanOut = null;
                string strNomeBaseCompletoArquivoSaida = string.Empty;
                if (flagTipoDose == 1)
                    cfanOut = cfanClone.CriaFanSinteticoEnergiaXY(this, bSemTransformarLogCT, out strNomeBaseCompletoArquivoSaida, idMin, idMax, ptlP, ptlPlh, strNomeArquivoDadosTXT);
                else if (flagTipoDose < 5)
                {
                    // The threshold is cubed before use: 0.5 becomes 0.125.
                    float ptlIsoLimiar3 = (float)Math.Pow(densIsoLimiar, 3.0);
                    CListPoint4D cListMatDBasico = CFantomaSGI.DadosFantomasVoxels_ICRP103().ToCListPoint4D_IdWtRoM_ICRP103(ptlIsoLimiar3);

                    if (flagTipoDose == 2)
                    {
                        cfanClone.CriaFanSinteticoDoseAbsorvidaXY(this, bSemTransformarLogCT, out strNomeBaseCompletoArquivoSaida, idMin, idMax, ptlP, ptlPlh, cListMatDBasico, strNomeArquivoDadosTXT, ref cfanOut);
                    }
                    else if (flagTipoDose < 5)
                    {
                        cfanClone.CriaFanSinteticoDoseEquivalenteXY(this, bSemTransformarLogCT, out strNomeBaseCompletoArquivoSaida, idMin, idMax, ptlP, ptlPlh, cListMatDBasico, strNomeArquivoDadosTXT, ref cfanOut);
                        // Type 4 first builds the equivalent-dose phantom and then derives the
                        // mean from it.
                        if (flagTipoDose == 4)
                            cfanOut = cfanClone.CriaFanSinteticoDoseEquivalenteMediaXY(this, out strNomeBaseCompletoArquivoSaida, cfanOut);
                    }
                }
                else if (flagTipoDose == 5)
                {
                    cfanClone.CriaFanSinteticoTrajetoriasXY(this, out strNomeBaseCompletoArquivoSaida, out iNPontos_Max, nPontosNum, idMin, idMax, densIsoLimiar, ptlP, ptlPlh, strNomeArquivoDadosTXT, ref cfanOut);
                }
                else
                {
                    return false;
                }
                cfanClone.Dispose();

                //Salva o resultado  
                if (cfanOut != null)
                {
                    bSalvou = true;
                    // Files are named from strNomeArquivoSaidaSGI. The name returned by the
                    // builders only appears in the status text.
                    string strNomeBase = CStringWF.ObtemNomeBaseCompletoSemExtensao(strNomeArquivoSaidaSGI);
                    if ((flagTipoDose >= 3) && (flagTipoDose != 5))
                    {
                        this.Text = string.Format("Salvando fantomas sintéticos XY, XZ e YZ com base na {0} (ICRP 103)...", strNomeBaseCompletoArquivoSaida.ToUpper());
                    }
                    else
                    {
                        this.Text = string.Format("Salvando fantomas sintéticos XY, XZ e YZ com base na {0}...", strNomeBaseCompletoArquivoSaida.ToUpper());
                    }
                    cfanOut.CriaListFan_XY_YZ_XZ(strNomeBase, strTipo, strsT);
                }
                else
                {
                    if (flagTipoDose == 5)
                        throw new System.Exception(String.Format("Não há trajetória com {0} pontos distintos!!!\nA maior trajetória no arquivo TXT tem {1} pontos.", nPontosNum, iNPontos_Max));
                }
            }
            catch (System.Exception ex)
            {
                // Errors are shown in a message box instead of propagating to the caller.
                MessageBox.Show(ex.Message);
            }

            return bSalvou;
        }
        /// <summary>
        /// This produces all four types, 1 to 4, from one cut region. They run in order because
        /// type 4 reuses the type 3 result.
        /// </summary>
        public bool FantomasSinteticosMCEs_Plh(bool bSemTransformarLogCT, Planilha plh, CFantomaSGI fanEntrada, string strNomeArquivoDadosTXT, string strNomeArquivoSaidaSGI)
        {
            //Aciona o Wait Cursor 
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);

            //Obtém o nome básico de saída para guardar os tiipos diferentes 
            string _strNomeBaseCompletoArquivoSaida = CStringWF.ObtemNomeBaseCompletoSemExtensao(strNomeArquivoSaidaSGI);

            //Obtém os parâmetros dos três campos 
            int nx1 = CConverteWF.ToInt(plh, 0, 1);
            int ny1 = CConverteWF.ToInt(plh, 0, 2);
            int nz1 = CConverteWF.ToInt(plh, 0, 3);
            int nx2 = CConverteWF.ToInt(plh, 1, 1);
            int ny2 = CConverteWF.ToInt(plh, 1, 2);
            int nz2 = CConverteWF.ToInt(plh, 1, 3);
            byte idMin = CConverteWF.ToByte(plh, 2, 1);
            byte idMax = CConverteWF.ToByte(plh, 2, 2);
            double densIsoLimiar = CConverteWF.ToDouble(plh, 2, 3);

            //Monta os Point3D dos vértices do campo 
            Point3D ptlP = new Point3D(nx1, ny1, nz1);
            Point3D ptlPlh = new Point3D(nx2, ny2, nz2);

            //Faz uma cópia do fantoma de entrada 
            CFantomaSGI cfanClone = fanEntrada.CortaVolume(ptlP, ptlPlh);
            // The same ownership rule applies here: the input phantom is disposed at this point.
            fanEntrada.Dispose();

            // Cria o auxiliar que cópia o TermosDose
            CFantomaSGI cfanTermosDoseLocal = null;

            //Processa e salva os arquivos 
            for (int iflgt = 1; iflgt <= 4; iflgt++)
            {
                ////Determina o tipo de arquivo de saída 
                string strTipo = "_";
                if (iflgt == 1)
                {
                    strTipo += "Energia";
                }
                else if (iflgt == 2)
                {
                    strTipo += "DoseAbsorvida";
                }
                else if (iflgt == 3)
                {
                    strTipo += "DoseEquivalente";
                }
                else if (iflgt == 4)
                {
                    strTipo += "DoseEquivalenteMedia";
                }
                else
                {
                    return false;
                }
                string[] strsT = new string[] { "_XY", "_YZ", "_XZ" };

                //Processa o fantoma sintético e salva o resultado 
                try
                {
                    CFantomaSGI cfanOut = null;
                    string strNomeBaseCompletoArquivoSaida = string.Empty;
                    if (iflgt == 1)
                        cfanOut = cfanClone.CriaFanSinteticoEnergiaXY(this, bSemTransformarLogCT, out strNomeBaseCompletoArquivoSaida, idMin, idMax, ptlP, ptlPlh, strNomeArquivoDadosTXT);
                    else if (iflgt < 5)
                    {
                        float ptlIsoLimiar3 = (float)Math.Pow(densIsoLimiar, 3.0);
                        CListPoint4D listMatDBasico = CFantomaSGI.DadosFantomasVoxels_ICRP103().ToCListPoint4D_IdWtRoM_ICRP103(ptlIsoLimiar3);

                        if (iflgt == 2)
                        {
                            cfanClone.CriaFanSinteticoDoseAbsorvidaXY(this, bSemTransformarLogCT, out strNomeBaseCompletoArquivoSaida, idMin, idMax, ptlP, ptlPlh, listMatDBasico, strNomeArquivoDadosTXT, ref cfanOut);
                        }
                        else if (iflgt < 5)
                        {
                            if (iflgt == 3)
                            {
                                cfanClone.CriaFanSinteticoDoseEquivalenteXY(this, bSemTransformarLogCT, out strNomeBaseCompletoArquivoSaida, idMin, idMax, ptlP, ptlPlh, listMatDBasico, strNomeArquivoDadosTXT, ref cfanOut);
                                cfanTermosDoseLocal = cfanOut.Clone(); // Guarda o fantoma sintético de dose equivalente para calcular a dose equivalente média sem recalculá-lo
                            }

                            else if (cfanTermosDoseLocal != null)
                                cfanOut = cfanClone.CriaFanSinteticoDoseEquivalenteMediaXY(this, out strNomeBaseCompletoArquivoSaida, cfanTermosDoseLocal);
                            else

                                return false;
                        }

                    }
                    else
                    {
                        return false;
                    }

                    if (cfanOut != null)
                    {
                        if ((iflgt >= 3))
                        {
                            this.Text = string.Format("Salvando fantomas sintéticos XY, XZ e YZ com base na {0} (ICRP 103)...", strNomeBaseCompletoArquivoSaida.ToUpper());
                        }
                        else
                        {
                            this.Text = string.Format("Salvando fantomas sintéticos XY, XZ e YZ com base na {0}...", strNomeBaseCompletoArquivoSaida.ToUpper());
                        }
                        cfanOut.CriaListFan_XY_YZ_XZ(_strNomeBaseCompletoArquivoSaida, strTipo, strsT);
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            cfanClone.Dispose();
            return true;  // Salvou!!!
        }

        /// <summary>
        /// fclf supplies the MeV values, a tolerance and a 4D scale for the projection images.
        /// MeVs_dif from the build step is passed on to the projections.
        /// </summary>
        public void FantomasSinteticosIsodoses_Fclf(FormaCLF fclf, CFantomaSGI fanEntrada, string strNomeArquivoSaidaSGI)
        {
            //Aciona o Wait Cursor 
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);

            //Obtém os parâmetros das isodoses 
            double[] MeVs = fclf.ToArray1DR_TextBox(0);
            double tolerancia = fclf.ToDouble(1);
            Point4D ptesScale = fclf.ToPoint4D_TextBox(2);

            //Cria o fantoma 
            CFantomaSGI cfanOut;
            byte[] MeVs_dif;
            cfanOut = fanEntrada.CriaFanSinteticoIsodoseXY(this, tolerancia, MeVs, out MeVs_dif);

            this.Text = "Salvando fantomas sintéticos XY, XZ e YZ de isodoses 3D...";

            //Salva uma opção de fantoma sintético escolhida e seus paralelos em uma figura ordenada 
            string strTipo = "_Isodose";
            string[] strsT = new string[] { "_XY", "_YZ", "_XZ" };
            string _strNomeBaseCompletoArquivoSaida = CStringWF.ObtemNomeBaseCompletoSemExtensao(strNomeArquivoSaidaSGI);
            cfanOut.CriaListFan_XY_YZ_XZ(_strNomeBaseCompletoArquivoSaida, strTipo, strsT);

            this.Text = "Salvando imagens PNG de projeções XY, XZ e YZ das isodoses contidas no fantoma sintético com base no id MÁXIMO ao longo de uma dimensão...";

            SortedList<string, CBitmap> listSortCBitmap = cfanOut.CriaSortedListNomeCBitmap_XY_YZ_XZ(_strNomeBaseCompletoArquivoSaida, strTipo, strsT, MeVs_dif, ptesScale);

            CBitmap.SalvaImagens(listSortCBitmap); // Salva todas as imagens da Sorted List num só comando!!!

        }

        /// <summary>
        /// Writes one synthetic phantom per id in fclf, all seeded from the first output row of the
        /// sheet. Cell 2 of that row gives the index used to read the trabecular count.
        /// </summary>
        public void FantomaSintetico_FDPUSementes_FclfPlh(FormaCLF fclf, Planilha plh, string strNomeCompletoArquivoSaidaSGI)
        {
            //Obtém os ids segmentados
            double[] id = fclf.ToArray1DR_TextBox(0);

            //Extrai a semente da planilha
            CLinhaWF linhawf = plh.listaSaida[0] as CLinhaWF;
            int iIndSigP = Convert.ToInt32(linhawf.Cells[2]);

            //Determina a extensão do arquivo de saída
            string strExt = Path.GetExtension(strNomeCompletoArquivoSaidaSGI);
            string strNomeBaseCompleto = CStringWF.StrSubtracao(strNomeCompletoArquivoSaidaSGI, strExt);

            //Cria um fantoma sintético para cada id segmentado
            string strSgiSynthMean;  // Armazena o nome do arquivo da media sintética

            for (int i = 0; i < id.Length; i++)
            {
                // id is a double formatted with the current culture, so a fractional id puts that
                // culture's decimal separator into the file name.
                strSgiSynthMean = string.Format("{0}_{1}{2}", strNomeBaseCompleto, id[i], strExt);
                CFantomaSGI cfwf = CFantomaSGI.FantomaSintetico_FDPUSementes(strSgiSynthMean, linhawf, id[i]);
                // Calcula o percentual de osso trabecular no fantoma
                Point[] ptlsIdEContgm = cfwf.ContaVoxels(false);
                int posContagem = CMatematica.ObtemOrdenada(ptlsIdEContgm, iIndSigP);
                double dPercentual010 = CEstatistica.PercentualCorrespondenteAValor(posContagem, cfwf.NVoxels);

                // The title is overwritten on each pass, so only the last percentage stays
                // visible.
                this.Text = String.Format("Percentual de Osso Trabecular em {0}: {1}%", strSgiSynthMean, (dPercentual010));

                //Salva o arquivo para futuros usos
                cfwf.WriteSGI();

            }
        }
    }
}
