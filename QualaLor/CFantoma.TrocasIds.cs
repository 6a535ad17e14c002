using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Forms;
using System.Windows.Media;

namespace QualaLor
{
    public partial class CFantoma
    {
        /////////////////////////////////////////////////////////////////////
        #region TRANSFORMA EM UM ÚNICO ID DE FUNDO

        //Cria um fantoma somente com o fundo "idFundo" e a superfície/estrutura "idSuperficie", onde
        //estrutura = "não fundo"
        public static CFantoma CriaSgiVisual3D(System.Windows.Forms.Form forma, byte idSuperficie, byte idFundo,
            EnumMinhasJanelasWPF enumMinhaJanelaWPF, OpenFileDialog dlgOpenSGI)
        {
            CFantoma fanMDC = ToCFantoma(dlgOpenSGI);
            // The output starts filled with idFundo, so every voxel the selected mode does not
            // mark stays background.
            CFantoma fanSaida = new CFantoma(fanMDC.Size, idFundo);
            //Variáveis
            string strTexto = forma.Text;
            uint i;

            //Trasforma tudo em 255
            if (enumMinhaJanelaWPF == EnumMinhasJanelasWPF.VisualizarMESH_SGI)
            {
                // Binary mode: every non-background label becomes idSuperficie, whatever its
                // value.
                for (i = 0; i < fanMDC.NVoxels; i++)
                {
                    if (fanMDC[i] != idFundo)
                        fanSaida[i] = idSuperficie;
                }
            }
            //Trasforma Coleção de Ids em 255
            else if (enumMinhaJanelaWPF == EnumMinhasJanelasWPF.VisualizarMESH_SGI_ColecaoIDS)
            {
                // The list is split on blank spaces. The default text offers a sample set of ids
                // the user can edit.
                char cSeparador = CString.cEspacoBranco;
                FormaCLF fclf = new FormaCLF(forma.Icon, new Point3D(500, 330, 100), new CSzs3D("Coleção de Ids para Visualização", "Lista de Ids:", "5 6 7 36 40 41 42 43 44 45 46 47 48 49 50 71 81 102 125"));
                fclf.ShowDialog();
                if (fclf.bCalcular)
                {
                    CControles.AtualizaJanelaEFixaCursorEspera(forma, "Obtendo a Pilha SGI com a Coleção de Ids Solicitada...");
                    byte[] bIds = fclf.ToArray1DByte_TextBox(0, cSeparador);
                    for (i = 0; i < fanMDC.NVoxels; i++)
                    {
                        // Background voxels are skipped before the list search, so listing idFundo
                        // among the ids never marks it.
                        if (fanMDC[i] != idFundo)
                        {
                            for (int j = 0; j < bIds.Length; j++)
                            {
                                if (fanMDC[i] == bIds[j])
                                {
                                    fanSaida[i] = idSuperficie;
                                    // A voxel matches at most one listed id, so stop at the first
                                    // hit. Duplicates in the list are harmless.
                                    break;
                                }
                            }
                        }
                    }
                    CControles.RestabeleceLegendaCursorPadroes(forma, strTexto);
                }
            }
            //Trasforma Intervalo de Ids em 255
            else if (enumMinhaJanelaWPF == EnumMinhasJanelasWPF.VisualizarMESH_SGI_IntervaloIDS)
            {
                FormaCLF fclf = new FormaCLF(forma.Icon, new Point3D(300, 60, 160), new CSzs3D[] { new CSzs3D("", "Intervalo de Ids para Visualização", ""), new CSzs3D("Id Limite Inferior (Inclusive):", "Id Limite Superior (Inclusive):"), new CSzs3D("100", "255") });
                fclf.ShowDialog();
                if (fclf.bCalcular)
                {
                    CControles.AtualizaJanelaEFixaCursorEspera(forma, "Obtendo a Pilha SGI com o Intervalo de Ids Solicitado...");
                    List<byte> bs = fclf.ToListByte_TextBox(0);
                    // The first and last parsed values are the bounds, inclusive on both ends. Any
                    // values between them are ignored.
                    byte bIdMin = bs[0];
                    byte bIdMax = bs[bs.Count - 1];
                    // The bounds are turned into the ids actually present in fanMDC, which keeps
                    // the per-voxel search short.
                    List<byte> ids = ObtemIds(bIdMin, bIdMax, fanMDC);
                    for (i = 0; i < fanMDC.NVoxels; i++)
                    {
                        if (fanMDC[i] != idFundo)
                        {
                            for (int j = 0; j < ids.Count; j++)
                            {
                                if (fanMDC[i] == ids[j])
                                {
                                    fanSaida[i] = idSuperficie;
                                    break;
                                }
                            }
                        }
                    }
                    CControles.RestabeleceLegendaCursorPadroes(forma, strTexto);
                }
            }
//Trasforma Intervalo de Ids (com Exceções) em 255
            else if (enumMinhaJanelaWPF == EnumMinhasJanelasWPF.VisualizarMESH_SGI_IntervaloIDSExcetoLista)
            {
                FormaCLF fclf = new FormaCLF(forma.Icon, new Point3D(500, 160, 260), new CSzs3D[] {
                    new CSzs3D("", "Intervalo de Ids (com Exceções Listadas) para Visualização", ""), 
                    new CSzs3D("Ids Limites, inclusos [idmin, idmax]:", "Lista de Ids de [idmin, idmax] a Serem Apadados:"), 
                    new CSzs3D("1 255", "1 9 22 56") });
                fclf.ShowDialog();
                if (fclf.bCalcular)
                {
                    CControles.AtualizaJanelaEFixaCursorEspera(forma, "Obtendo a Pilha SGI com o Intervalo de Ids e as Exceções Solicitados...");
                    List<byte> bs = fclf.ToListByte_TextBox(0);
                    // The first text box gives [idmin, idmax] and text box 1 gives the ids to
                    // leave out of that range.
                    byte bIdMin = bs[0];
                    byte bIdMax = bs[bs.Count - 1];
                    List<byte> bExcecao = fclf.ToListByte_TextBox(1);
                    List<byte> ids = ObtemIds(bIdMin, bIdMax, bExcecao, fanMDC);
                    for (i = 0; i < fanMDC.NVoxels; i++)
                    {
                        if (fanMDC[i] != idFundo)
                        {
                            for (int j = 0; j < ids.Count; j++)
                            {
                                if (fanMDC[i] == ids[j])
                                {
                                    fanSaida[i] = idSuperficie;
                                    break;
                                }
                            }
                        }
                    }
                    CControles.RestabeleceLegendaCursorPadroes(forma, strTexto);
                }
            }
            else
                return null;

            // If the chosen mode's dialog is cancelled, this is still the all-background phantom
            // from the start, not null. Only an unrecognised window mode returns null.
            return fanSaida;
        }

        #endregion
        /////////////////////////////////////////////////////////////////////
        #region TROCA IDS de fantomas binários

        //Função para trocar idVelho por idNovo em um fantoma tridimensional "fanEntrada"
        //O contorno do órgão oco de entrada ou o órgão massivo de entrada idVelho pode ter voxels internos idVelho nas regiões interna ou externa do órgão
        //Esta função apenas tranforma os ids de contorno no interior do órgão cujos 6 vizinhos de face são contorno ou conteúdo

        public static CFantoma CriaConteudo1Orgao(byte idConteudoNovo, byte idContornoVelho, paralelepipedo volumeOrgao, CFantoma fanEntrada)
        {
            // These are exclusive-upper limits of volumeOrgao, as filled in by
            // LimitesExclusivoSuperior.
            int idate1, idate2, jdate1, jdate2, kdate1, kdate2;
            // The work is done on a clone, so fanEntrada is left untouched.
            CFantoma fanSaida = fanEntrada.Clone();

            bool bCondicao = true;
            paralelepipedo.LimitesExclusivoSuperior(volumeOrgao, out idate1, out idate2, out jdate1, out jdate2, out kdate1, out kdate2);

            // Neighbours outside the volume read as 0. So unless 0 is one of the two accepted ids,
            // a contour voxel on the volume edge never counts as interior.
            byte bNulo = 0;
            //Fatias
            for (int k = jdate1; k < kdate2; k++)
            {
                //linhas
                for (int i = idate2; i < kdate1; i++)
                {
                    //colunas
                    for (int j = idate1; j < jdate2; j++)
                    {
                        if (fanSaida[k, i, j] == idContornoVelho)
                        {
                            byte k1 = 0 < k ? fanSaida[k - 1, i, j] : bNulo;
                            byte k2 = k < fanSaida.Fatias - 1 ? fanSaida[k + 1, i, j] : bNulo;
                            byte i2 = i < fanSaida.Linhas - 1 ? fanSaida[k, i + 1, j] : bNulo;
                            byte i1 = 0 < i ? fanSaida[k, i - 1, j] : bNulo;
                            byte j2 = j < fanSaida.Colunas - 1 ? fanSaida[k, i, j + 1] : bNulo;
                            byte j1 = 0 < j ? fanSaida[k, i, j - 1] : bNulo;

                            // A contour voxel becomes content only if all 6 face neighbours are
                            // contour or already content. The non-short-circuit & evaluates every
                            // term. Writes happen in place during the sweep, so a neighbour
                            // converted earlier in the same pass already counts as content.
                            bCondicao = ((k1 == idContornoVelho || k1 == idConteudoNovo) & (k2 == idContornoVelho || k2 == idConteudoNovo) & (i1 == idContornoVelho || i1 == idConteudoNovo) & (i2 == idContornoVelho || i2 == idConteudoNovo) & (j1 == idContornoVelho || j1 == idConteudoNovo) & (j2 == idContornoVelho || j2 == idConteudoNovo));
                            
                            if (bCondicao)
                                fanSaida[k, i, j] = idConteudoNovo;
                        }
                    }
                }
            }
            return fanSaida;
        }


        #region TROCA DE IDS


        //Método de Troca dos IDs em uma A(fantoma órgão) iguais ao id de referencia idVelho por idNovo...
        //ao longo de todo o fantoma, gerando o fantoma de saída B (fantoma de órgão dilatado)
        //paralelepípedo = (Cmin,Lmin,Fmin) A (CmaxExclusivo,LmaxExclusivo,FmaxExclusivo) :  Xmin <= X < Xmax
        private static CFantoma TrocaID(byte idVelho, byte idNovo, int Cmin, int Lmin, int Fmin,
            int CmaxExclusivo, int LmaxExclusivo, int FmaxExclusivo, CFantoma fanEntrada)
        {

            //Utilizei o conceito de volume interno ao fantoma, deixando cerca de 1 voxel de fundo em todas as 6 faces 
            //do longo do fantoma por causa da transição das bordas que pode subsistir bordas de 1 voxel de erro, 
            //pois algoritmo é semi-automático
            for (int intCorteFatia = Fmin; intCorteFatia < FmaxExclusivo; intCorteFatia++)
            {
                for (int intCorteLinha = Lmin; intCorteLinha < LmaxExclusivo; intCorteLinha++)
                {
                    for (int intCorteColuna = Cmin; intCorteColuna < CmaxExclusivo; intCorteColuna++)
                    {
                        // This writes into fanEntrada itself and returns that same instance.
                        // Callers get no copy. The box is half-open: Xmin <= X < XmaxExclusive.
                        if (fanEntrada[intCorteFatia, intCorteLinha, intCorteColuna] == idVelho)
                            fanEntrada[intCorteFatia, intCorteLinha, intCorteColuna] = idNovo;
                    }
                }
            }
            return fanEntrada;
        }

        #endregion;

        //
        //Método que troca o idVelho do fundo por idNovo 
        /**
           Teoria:
           (1) Inicialmente, insere idNovo nas 6 faces do paralelepípedo (Cmin,Lmin,Fmin) A (CmaxExclusivo,LmaxExclusivo,FmaxExclusivo) 
           ±sobrando assim, um interior máximo de fundo interior a ser subdivido em sub-paralelepípedos de troca propagando a partir das faces 
           já mencionadas, pois caso o tumor não tenha tocado as faces do pré-modelo fantoma binário o algoritmo ainda pode trabalhar, 
           apesar de algumas irregularidades de limites experienciadas!!!! 
           (2) Depois disto, verifica se em existe pelo menos um voxel alterado na inicialização 
           (3) Depois disto, o procedimento de preenchimento do conteúdo externo fica iterando até que hajam voxels 
           a serem alterados para modelação idNovo
      */
        public static CFantoma TrocaFundo(byte idFundoVelho, byte idFundoNovo, int Cmin, int Lmin, int Fmin, int CmaxExclusivo
            , int LmaxExclusivo, int FmaxExclusivo, CFantoma fanEntrada)
        {
            //(1) 
            bool bInsercao;
            // Seeds go on the box faces first. Growth in step (3) can only start from voxels that
            // already hold idFundoNovo.
            CFantoma fanSaida = AdicionaSementesNasFaces( idFundoVelho, idFundoNovo, Cmin, Lmin, Fmin, CmaxExclusivo, LmaxExclusivo,
                FmaxExclusivo, out bInsercao, fanEntrada);
            //se (2) for falso, não são mais necessárias as iterações da transição do conteúdo do paralelepípedo...
            if (!bInsercao)
                return null;

            bool bOutOcasioes;
            bool bAlteracaoEmOutraPosicao = false;

            //(3)
            while (true)
            {
                // The flag is reset every pass. The loop ends after the first full sweep over the
                // box that converts nothing.
                bOutOcasioes = false;
                //Propagando o conteúdo externo ao paralelepípedo (Cmin,Lmin,Fmin) A (CmaxExclusivo,LmaxExclusivo,FmaxExclusivo) = idNovo...
                for (int i = Fmin; i < FmaxExclusivo; i++)
                {
                    for (int j = Lmin; j < LmaxExclusivo; j++)
                    {
                        for (int k = Cmin; k < CmaxExclusivo; k++)
                        {
                            // A voxel converts only if it still holds idFundoVelho and touches
                            // idFundoNovo through a face. Regions of old background sealed off by
                            // other labels are never reached.
                            bAlteracaoEmOutraPosicao = PodeAdicionarSementes(idFundoVelho, idFundoNovo, i, j, k, fanSaida);

                            //Se alterou o fantoma...
                            if (bAlteracaoEmOutraPosicao)
                            {
                                // Writes land in the same phantom being swept, so one pass can
                                // carry the fill a long way in the increasing index directions.
                                // Backward directions need further passes, which is why the sweep
                                // repeats.
                                fanSaida[i, j, k] = idFundoNovo;

                                //se pelo menos um voxel for alterado é hora de ...
                                if (!bOutOcasioes)
                                    bOutOcasioes = bAlteracaoEmOutraPosicao;
                            }
                        }
                    }
                }

                //Critério de parada do algoritmo de soluçao iterativa
                if (!bOutOcasioes)
                {
                    break;
                }
            }
            return fanSaida;
        }

        //Insere 8 sementes nos vertices do paralelepipedo
        public static CFantoma AdicionaSementesNosVertices(byte idFundoVelho, byte idFundoNovo,
            int Cmin, int Lmin, int Fmin, int CmaxExclusivo, int LmaxExclusivo, int FmaxExclusivo, out bool bSementeEncontrada, CFantoma fanEntrada)
        {
            // The seeds are written on a clone, and fanEntrada is not modified.
            CFantoma fanSaida = fanEntrada.Clone();

            bSementeEncontrada = false;
            // The inclusive maxima are the exclusive bounds minus 1. For a box 0..10 exclusive,
            // the far corner is index 9.
            int Cmax = CmaxExclusivo - 1;
            int Lmax = LmaxExclusivo - 1;
            int Fmax = FmaxExclusivo - 1;

            // Each corner is seeded only if it still holds idFundoVelho. Corners covered by
            // another label are left alone and do not set the flag.
            if (fanSaida[Fmin, Lmin, Cmin] == idFundoVelho)
            {
                fanSaida[Fmin, Lmin, Cmin] = idFundoNovo;
                if (!bSementeEncontrada)
                    bSementeEncontrada = true;
            }

            if (fanSaida[Fmin, Lmin, Cmax] == idFundoVelho)
            {
                fanSaida[Fmin, Lmin, Cmax] = idFundoNovo;
                if (!bSementeEncontrada)
                    bSementeEncontrada = true;
            }

            if (fanSaida[Fmin, Lmax, Cmin] == idFundoVelho)
            {
                fanSaida[Fmin, Lmax, Cmin] = idFundoNovo;
                if (!bSementeEncontrada)
                    bSementeEncontrada = true;
            }

            if (fanSaida[Fmin, Lmax, Cmax] == idFundoVelho)
            {
                fanSaida[Fmin, Lmax, Cmax] = idFundoNovo;
                if (!bSementeEncontrada)
                    bSementeEncontrada = true;
            }

            if (fanSaida[Fmax, Lmin, Cmin] == idFundoVelho)
            {
                fanSaida[Fmax, Lmin, Cmin] = idFundoNovo;
                if (!bSementeEncontrada)
                    bSementeEncontrada = true;
            }

            if (fanSaida[Fmax, Lmin, Cmax] == idFundoVelho)
            {
                fanSaida[Fmax, Lmin, Cmax] = idFundoNovo;
                if (!bSementeEncontrada)
                    bSementeEncontrada = true;
            }

            if (fanSaida[Fmax, Lmax, Cmin] == idFundoVelho)
            {
                fanSaida[Fmax, Lmax, Cmin] = idFundoNovo;
                if (!bSementeEncontrada)
                    bSementeEncontrada = true;
            }

            if (fanSaida[Fmax, Lmax, Cmax] == idFundoVelho)
            {
                fanSaida[Fmax, Lmax, Cmax] = idFundoNovo;
                if (!bSementeEncontrada)
                    bSementeEncontrada = true;
            }
            return fanSaida;
        }


        public static CFantoma AdicionaSementesNasFaces(byte idFundoVelho, byte idFundoNovo, int Cmin, int Lmin, int Fmin, int CmaxExclusivo, int LmaxExclusivo,
                int FmaxExclusivo, out bool bSementeEncontrada, CFantoma fanEntrada)
        {
            //8 sementes nos vertices de paralelepipedo (Cmin,Lmin,Fmin) A (CmaxExclusivo,LmaxExclusivo,FmaxExclusivo) 
            CFantoma fanSaida = AdicionaSementesNosVertices(idFundoVelho, idFundoNovo, Cmin, Lmin, Fmin, CmaxExclusivo, LmaxExclusivo, FmaxExclusivo, out bSementeEncontrada, fanEntrada);

            // bSementeEncontrada already carries the corner result. The face passes below can only
            // switch it to true.
            bool bInsercao = false;
            //percorrendo as (2) faces que diveriem na coordenada k... para inserir idNovo se possível
            for (int i = Fmin; i < FmaxExclusivo; i += Math.Max(1, FmaxExclusivo - 1 - Fmin))
            {
                for (int j = Lmin; j < LmaxExclusivo; j++)
                {
                    for (int k = Cmin; k < CmaxExclusivo; k++)
                    {
                        // A face voxel converts only when a face neighbour is already idFundoNovo.
                        // Conversion therefore spreads outward from the corners, and the face pass
                        // order affects how far it gets before step (3).
                        bInsercao = PodeAdicionarSementes(idFundoVelho, idFundoNovo, i, j, k, fanSaida);
                        if (bInsercao)
                        {
                            fanSaida[i, j, k] = idFundoNovo;
                            if (!bSementeEncontrada)
                                bSementeEncontrada = bInsercao;
                        }
                    }
                }
            }

            //percorrendo as (2) faces que diveriem na coordenada j... para inserir idNovo se possível
            for (int i = Fmin; i < FmaxExclusivo; i++)
            {
                // Same first/last trick on the line axis: only Lmin and LmaxExclusivo-1 are
                // visited.
                for (int j = Lmin; j < LmaxExclusivo; j += Math.Max(1, LmaxExclusivo - 1 - Lmin))
                {
                    for (int k = Cmin; k < CmaxExclusivo; k++)
                    {
                        bInsercao = PodeAdicionarSementes(idFundoVelho, idFundoNovo, i, j, k, fanSaida);
                        if (bInsercao)
                        {
                            fanSaida[i, j, k] = idFundoNovo;
                            if (!bSementeEncontrada)
                                bSementeEncontrada = bInsercao;
                        }
                    }
                }
            }
            //percorrendo as (2) faces que diveriem na coordenada i... para inserir idNovo se possível 
            for (int i = Fmin; i < FmaxExclusivo; i++)
            {
                for (int j = Lmin; j < LmaxExclusivo; j++)
                {
                    // Same first/last trick on the column axis: only Cmin and CmaxExclusivo-1 are
                    // visited.
                    for (int k = Cmin; k < CmaxExclusivo; k += Math.Max(1, CmaxExclusivo - 1 - Cmin))
                    {
                        bInsercao = PodeAdicionarSementes(idFundoVelho, idFundoNovo, i, j, k, fanSaida);
                        if (bInsercao)
                        {
                            fanSaida[i, j, k] = idFundoNovo;
                            if (!bSementeEncontrada)
                                bSementeEncontrada = bInsercao;
                        }
                    }
                }
            }

            return fanSaida;
        }


        //Função que verifica se um voxel idVelho pode receber idNovo, isto é, se pelo menos um dos seus 6 vizinhos já é idNovo
        public static bool PodeAdicionarSementes(byte idVelho, byte idNovo, int kfatia, int ilinha, int jcoluna, CFantoma fanSaida)
        {
            bool verifique = false;

            // Only a voxel that still holds idVelho can qualify. Any other value returns false at
            // once.
            if (fanSaida[kfatia, ilinha, jcoluna] == idVelho)
            {
                // Neighbours outside the phantom default to idVelho, so they can never count as
                // idNovo. Border voxels therefore need a real in-volume neighbour.
                byte bFatia1 = idVelho, bFatia2 = idVelho, bColuna1 = idVelho, bColuna2 = idVelho, bLinha1 = idVelho, bLinha2 = idVelho;

                if (kfatia > 0)
                    bFatia1 = fanSaida[kfatia - 1, ilinha, jcoluna];

                if (kfatia < fanSaida.Fatias - 1)
                    bFatia2 = fanSaida[kfatia + 1, ilinha, jcoluna];

                if (jcoluna > 0)
                    bColuna1 = fanSaida[kfatia, ilinha, jcoluna - 1];

                if (jcoluna < fanSaida.Colunas - 1)
                    bColuna2 = fanSaida[kfatia, ilinha, jcoluna + 1];

                if (ilinha > 0)
                    bLinha1 = fanSaida[kfatia, ilinha - 1, jcoluna];

                if (ilinha < fanSaida.Linhas - 1)
                    bLinha2 = fanSaida[kfatia, ilinha + 1, jcoluna];

                //Se um dos 6 vizinhos for idNovo o voxel do CFantoma fanSaida pode receber idNovo
                if ((bFatia1 == idNovo || bFatia2 == idNovo || bColuna1 == idNovo || bColuna2 == idNovo || bLinha1 == idNovo || bLinha2 == idNovo))
                {
                    if (!verifique)
                        verifique = true;
                }
            }

            return verifique;
        }

        /// <summary>
        /// Esta função troca um id interno por um id de contorno, com os ids lidos da planilha, quando a vizinhança local 3x3x3 contém o contorno
        /// </summary>
        public static CFantoma TrocaIdInternoPorContorno_MC_PlhArrayList(System.Windows.Forms.Form forma, Planilha plh, CFantoma fanEntrada)
        {
            // The spreadsheet gives, in order: old interior id, contour id, content id, and the
            // per-round stop count.
            double[] dados = CConverte.ToArray1DR(plh.listaSaida, 1);
            byte idVelhoInterno = (byte)dados[0], idContorno = (byte)dados[1], idConteudo = (byte)dados[2];
            int NVoxelsParar = (int)dados[3];

            forma.Text = "Obtendo o paralelepípedo que contém o contorno informado...";
            CFantoma fanSaida = new CFantoma(fanEntrada);
            paralelepipedo pllOrgaoContorno = paralelepipedo.ToParalelepipedo(idContorno , fanSaida);
            // The contour id must differ from both the interior and content ids, otherwise an
            // exception is thrown.
            if (idContorno != idConteudo && idContorno != idVelhoInterno)
            {
                int contaOcorrenciasTotalPorModelo;
                fanSaida = TrocaIdInternoPorContorno_MC(idVelhoInterno, idContorno, NVoxelsParar, out contaOcorrenciasTotalPorModelo, fanSaida);
                forma.Text = string.Format("Adicionados {0} voxels com Id = {1}...", contaOcorrenciasTotalPorModelo, idContorno);
            }
            else throw new Exception("Os ids informados devem ser diferentes!!!!");

            return fanSaida;
        }

        /// <summary>
        /// Esta função troca um id interno pelos demais ids do fantoma, após suavizá-lo pela moda das vizinhanças locais 3x3x3
        /// </summary>
        public static CFantoma TrocaIdInternoPorContorno_MC_FclfPt3(System.Windows.Forms.Form forma, FormaCLF fclf, CFantoma fanEntrada)
        {
            Point3D pt3 = fclf.ToPoint3D();
            byte idVelhoInterno = (byte)pt3.X, idContorno = (byte)pt3.Y;
            int NVoxelsParar = (int)pt3.Z;

            forma.Text = "Obtendo os Ids do fantoma...";
            CFantoma fanSaida = new CFantoma(fanEntrada);
            // The ids are collected before smoothing, so the loop below covers the labels present
            // at entry.
            List<byte> ids = ObtemIds(true, fanSaida);

            forma.Text = "Usando a MODA local (3x3x3) para trocar idVelho...";
            // The interior id is first replaced by the local 3x3x3 mode. Only the voxels still
            // holding it are then offered to each other id.
            TrocaIdsInternos_MTC_MC(forma, idVelhoInterno, 100, 1, 10, EnumMedidasTendenciaCentral.Moda, fanSaida);

            //Percorro os ids para trocar os idsinternos por contornos
            int contaOcorrenciasTotalPorModelo;
            for (int i = 0; i < ids.Count; i++)
            {
                // The contour id and the interior id itself are skipped. Each remaining id gets
                // its own random pass, in list order, so earlier ids claim contested voxels first.
                if (ids[i] != idContorno && ids[i] != idVelhoInterno)
                {
                    fanSaida = TrocaIdInternoPorContorno_MC(idVelhoInterno, ids[i], NVoxelsParar,out contaOcorrenciasTotalPorModelo,  fanSaida);
                    forma.Text = string.Format("Adicionados {0} voxels com Id = {1}...", contaOcorrenciasTotalPorModelo, ids[i]);
                }
            }

            return fanSaida;
        }

        /// <summary>
        /// Esta função troca, em voxels sorteados, um id interno por um id de contorno quando a vizinhança local 3x3x3 contém o contorno
        /// </summary>
        /// <param name="idVelhoInternoComum">Id interno a ser trocado</param>
        /// <param name="idNovoContorno">Id de contorno</param>
        /// <param name="NVoxelsParar">Número de trocas por rodada abaixo do qual o sorteio termina</param>
        /// <param name="contaOcorrenciasTotalPorModelo">Total de voxels trocados</param>
        /// <param name="fanEntrada">Fantoma de entrada</param>
        public static CFantoma TrocaIdInternoPorContorno_MC(byte idVelhoInternoComum, byte idNovoContorno, int NVoxelsParar, out int contaOcorrenciasTotalPorModelo, CFantoma fanEntrada)
        {
            CFantoma fanSaida = new CFantoma(fanEntrada);
            bool bTroca;
            // This starts at int.MaxValue so that the first round always runs.
            int contaOcorrenciasPorModelo = int.MaxValue;
            contaOcorrenciasTotalPorModelo = 0;
            int d, e, f, contador=0, a;
            // Each round makes this many random draws. Rounds repeat while a round changes more
            // than NVoxelsParar voxels. contador also caps the total draws at int.MaxValue.
            int aMaximo = 214748;
            int amaximo = int.MaxValue;
            byte[,,] bMtbFantoma3d;
            int intColunaMtb_MenorInclusivo, intLinhaMtb_MenorInclusivo, intFatiaMtb_MenorInclusivo,
                intColunaMtb_MaiorExclusivo, intLinhaMtb_MaiorExclusivo, intFatiaMtb_MaiorExclusivo;
            // Draws are limited to the bounding box of idNovoContorno in the input. Interior
            // voxels outside that box are never changed.
            paralelepipedo.LimitesExclusivoSuperior(idNovoContorno, fanEntrada, out intColunaMtb_MenorInclusivo, out intLinhaMtb_MenorInclusivo, out intFatiaMtb_MenorInclusivo,
               out intColunaMtb_MaiorExclusivo, out intLinhaMtb_MaiorExclusivo, out intFatiaMtb_MaiorExclusivo);

            while (contador < amaximo && contaOcorrenciasPorModelo > NVoxelsParar)
            {
                contaOcorrenciasPorModelo = 0;
                a = 0;
                while (a < aMaximo)
                {
                    // Random.Next excludes the upper bound, which fits the exclusive box maxima.
                    // The same voxel may be drawn many times.
                    d = CGNA.randNativo.Next(intLinhaMtb_MenorInclusivo, intLinhaMtb_MaiorExclusivo);
                    e = CGNA.randNativo.Next(intColunaMtb_MenorInclusivo, intColunaMtb_MaiorExclusivo);
                    f = CGNA.randNativo.Next(intFatiaMtb_MenorInclusivo, intFatiaMtb_MaiorExclusivo);

                    if (fanSaida[f, d, e] == idVelhoInternoComum)
                    {
                        // The neighbourhood is read from fanEntrada, not fanSaida. Voxels changed
                        // in this call therefore never seed further changes: growth reaches only
                        // voxels next to the original contour.
                        bMtbFantoma3d = fanEntrada.CortaMtb3d(f, d, e, ConstantesRENVOTRA.ptr3dVizinhanca3x3x3);
                        bTroca = CMatematica.ContemValor(idNovoContorno, bMtbFantoma3d);

                        if (bTroca)
                        {
                            fanSaida[f, d, e] = idNovoContorno;
                            contaOcorrenciasPorModelo++;
                        }
                    }
                    contador++;
                    a++;
                }
                contaOcorrenciasTotalPorModelo += contaOcorrenciasPorModelo;
            }
            return fanSaida;
        }

        /// <summary>
        /// Row 0 holds the old and new ids, row 1 the corner (column, line, slice), and row 2 the
        /// size. Text column 0 is the row label and is skipped.
        /// </summary>
        public static CFantoma Troca(ArrayList lista, CFantoma fanEntrada)
        {
            CFantoma fanSaida = new CFantoma(fanEntrada);
            CLinhaWF cl = (CLinhaWF)lista[0];
            byte bVelho = Convert.ToByte(cl.STRS[1]), bNovo = Convert.ToByte(cl.STRS[2]);

            cl = (CLinhaWF)lista[1];
            Point3D pt3dLocalizacao = new Point3D(Convert.ToInt32(cl.STRS[1]), Convert.ToInt32(cl.STRS[2]), Convert.ToInt32(cl.STRS[3]));
            cl = (CLinhaWF)lista[2];
            Szi3D szi3d = new Szi3D(Convert.ToInt32(cl.STRS[1]), Convert.ToInt32(cl.STRS[2]), Convert.ToInt32(cl.STRS[3]));

            for (int i = 0; i < fanEntrada.Fatias; i++)
            {
                for (int j = 0; j < fanEntrada.Linhas; j++)
                {
                    for (int k = 0; k < fanEntrada.Colunas; k++)
                    {
                        // The region is half-open. Example: corner column 227 with 25 columns
                        // covers columns 227..251.
                        if (i >= pt3dLocalizacao.Z && i < (pt3dLocalizacao.Z + szi3d.Fatias) && j >= pt3dLocalizacao.Y && j < (pt3dLocalizacao.Y + szi3d.Linhas) && k >= pt3dLocalizacao.X && k < (pt3dLocalizacao.X + szi3d.Colunas))
                        {
                            // Matching reads fanEntrada and writes fanSaida, so a new id equal to
                            // another old value is not chained.
                            if (fanEntrada[i, j, k] == bVelho)
                                fanSaida[i, j, k] = bNovo;
                        }
                    }
                }
            }
            return fanSaida;
        }

        public static CFantoma TrocaID(FormaCLF fclf, CFantoma fanEntrada)
        {
            System.Windows.Point pt2 = fclf.ToPointWPF();
            byte bVelho = (byte)pt2.X, bNovo = (byte)pt2.Y;
            CFantoma fanSaida = new CFantoma(fanEntrada);
            // Matching reads the input and writes to a copy. If bVelho equals bNovo, the result is
            // just a copy.
            for (uint i = 0; i < fanEntrada.NVoxels; i++)
            {
                if (fanEntrada[i] == bVelho)
                    fanSaida[i] = bNovo;
            }
            return fanSaida;
        }

        /// <summary>
        /// Troca o Intervalo de Ids de X a Y (inclusive) por outro Id Z, lidos da forma
        /// </summary>
        /// <param name="fclf">Forma com X, Y e Z</param>
        /// <param name="fanEntrada">Fantoma de entrada</param>
        /// <returns></returns>
        public static CFantoma TrocaIntervaloIDs_FclfPt3(FormaCLF fclf, CFantoma fanEntrada)
        {
            Point3D pt3 = fclf.ToPoint3D();
            CFantoma fanSaida = new CFantoma(fanEntrada);
            try
            {
                // The range is inclusive: X=100, Y=105 gives 6 ids. If X > Y the array size is
                // invalid; the exception is caught, shown in a message box, and the copy is
                // returned as is.
                int[] ids = new int[(int)(pt3.Y - pt3.X + 1)];
                for (uint i = 0; i < ids.Length; i++)
                    ids[i] = (int)(pt3.X + i);

                for (uint i = 0; i < fanSaida.NVoxels; i++)
                {
                    // Voxels are rewritten in place in the copy, but each one is tested only once,
                    // so Z falling inside the range does not cascade.
                    uint bv = fanSaida[i];
                    for (int m = 0; m < ids.Length; m++)
                        if (ids[m] == bv) { fanSaida[i] = (byte)pt3.Z; break; }
                }
            }
            catch (Exception ex) { System.Windows.MessageBox.Show(ex.Message); }
            return fanSaida;
        }

        public static CFantoma Troca_FclfPt3_PlhVol(FormaCLF fclf, Planilha plh, CFantoma fanEntrada)
        {
            Point3DCollection pts = CConverte.ToPoint3DCollection(plh.listaSaida, 2, 3, 4);
            paralelepipedo vol = new paralelepipedo(pts[0], new Szi3D(pts[1]));
            Point3D pt2 = fclf.ToPoint3D();

            CFantoma fanSaida = new CFantoma(fanEntrada);
            try
            {
                // Z is the replacement id despite the variable name. X..Y, inclusive, is the range
                // replaced.
                byte bVelho = (byte)pt2.Z;
                int[] ids = new int[(int)(pt2.Y - pt2.X + 1)];
                for (int i = 0; i < ids.Length; i++) ids[i] = (int)(pt2.X + i);

                // The box is inclusive: max = start + size - 1. Example: X=10 with 5 columns
                // covers 10..14.
                int xMin = (int)vol.PTR3DLocalizacao.X, xMax = (int)(vol.PTR3DLocalizacao.X + vol.SIZEI3D.Colunas - 1);
                int yMin = (int)vol.PTR3DLocalizacao.Y, yMax = (int)(vol.PTR3DLocalizacao.Y + vol.SIZEI3D.Linhas - 1);
                int zMin = (int)vol.PTR3DLocalizacao.Z, zMax = (int)(vol.PTR3DLocalizacao.Z + vol.SIZEI3D.Fatias - 1);
                byte bVIdAtual;
                for (int z = 0; z < fanSaida.Fatias; z++)
                {
                    for (int y = 0; y < fanSaida.Linhas; y++)
                    {
                        for (int x = 0; x < fanSaida.Colunas; x++)
                        {
                            if (z >= zMin && z <= zMax && y >= yMin && y <= yMax && x >= xMin && x <= xMax)
                            {
                                bVIdAtual = fanSaida[z, y, x];
                                for (int i = 0; i < ids.Length; i++)
                                    if (ids[i] == bVIdAtual)
                                    { fanSaida[z, y, x] = bVelho; break; }
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { System.Windows.MessageBox.Show(ex.Message); }
            return fanSaida;
        }

        //Troca id de criação de formação tumoral para sintética...
        public static CFantoma TrocaColecaoRadioButton_CrbInt(System.Windows.Forms.Form forma, ColecaoRadioButton crb, CFantoma fanEntrada)
        {
            CFantoma fanSaida = null;

            int bIndice = crb.tagRadioButton;
            //Id A Id B

            //Inverte os dois ids nas fatias em que muda o id predominante
            if (bIndice == 0)
            {
                fanSaida = new CFantoma(fanEntrada);
                // pts[n].X is used as an id and pts[n].Y as its count, for the two ids counted in
                // slice 0.
                Point[] pts = ContaVoxels(false, 0, fanSaida);
                // Slice 0 sets the reference for which id dominates. b1 is never updated, so every
                // later slice is compared with slice 0, not with its neighbour.
                bool b1 = (pts[0].Y > pts[1].Y);
                bool b2;
                uint idAtual;
                for (int k = 1; k < fanSaida.Fatias; k++)
                {
                    pts = ContaVoxels(false, k, fanSaida);
                    b2 = (pts[0].Y > pts[1].Y);

                    // A slice whose dominance differs from slice 0 is rewritten: voxels equal to
                    // pts[0].X become pts[1].X, and every other voxel becomes pts[0].X.
                    if (b1 != b2)
                    {
                        for (int i = 0; i < fanSaida.Linhas; i++)
                        {
                            for (int j = 0; j < fanSaida.Colunas; j++)
                            {
                                idAtual = fanSaida.VoxelAtual(k, i, j);
                                if (fanSaida[idAtual] == pts[0].X)
                                    fanSaida[idAtual] = (byte)pts[1].X;
                                else
                                    fanSaida[idAtual] = (byte)pts[0].X;
                            }
                        }
                    }
                }
            }
            //Troca Geral
            else if (bIndice == 1)
            {
                // These default rows follow the layout Troca expects: ids, then corner, then size,
                // with a label in text column 0.
                string[,] strs = new string[, ]{
                                               {"IDs (Velho, Novo, -)","0","3","-"},
                                               {"Localização (Coluna, Linha, Fatia)",        "227",  "28",  "554"},
                                               {"Dimensões (Nº de Colunas, Linhas, Fatias)",         "25",  "4",  "33"}};
                ArrayList list = CConverte.ToArrayList(strs);
                Planilha plh = new Planilha(forma.Icon, list, new CSzs3D(forma.Text), new string[] { "", "", "", "" }, new int[] { 40, 20, 20, 20 });
                plh.ShowDialog();
                if (plh.bCalcular)
                    fanSaida = Troca(plh.listaSaida, fanEntrada);
            }
            else if (bIndice == 2 || bIndice == 4)
            {
                FormaCLF fclf = new FormaCLF(forma.Icon, new CSzs3D[] { new CSzs3D("", forma.Text), new CSzs3D("ID Velho:", "ID Novo:", "ID Referência:"),
                    new CSzs3D("85", "255", "0") });
                fclf.ShowDialog();
                if (fclf.bCalcular)
                    fanSaida = TrocaRadioButton(bIndice, fclf.ToPoint3D(), fanEntrada, CPID.strsNomesOperacoesTroca[bIndice]);
            }
            else if (bIndice == 3 || bIndice == 5)
            {
                string[,] strs = new string[, ]{
                                               {"IDs (Velho, Novo)","255","170"},
                                               {"IDs (Referência1, Referência2)","85","170"}};
                Planilha plh = new Planilha(forma.Icon, strs, new CSzs3D(forma.Text), new string[] { "", "", "" }, new int[] { 40, 30, 30 });
                plh.ShowDialog();
                if (plh.bCalcular)
                    fanSaida = TrocaRadioButton(bIndice, CConverte.ToPoint4D(plh.listaSaida, 2, 3), fanEntrada, CPID.strsNomesOperacoesTroca[bIndice]);
            }
            else if (bIndice == 6 || bIndice == 7)
            {
                string[,] strs = new string[, ]{
                                               {"IDs (Velho 1, Velho 2)","85","170"},
                                               {"IDs (Novo, Referência)","255","0"}};
                Planilha plh = new Planilha(forma.Icon, strs, new CSzs3D(forma.Text), new string[] { "", "", "" }, new int[] { 40, 30, 30 });
                plh.ShowDialog();
                if (plh.bCalcular)
                    fanSaida = TrocaDoisIdsRadioButton(bIndice, CConverte.ToPoint4D(plh.listaSaida, 2, 3), fanEntrada, CPID.strsNomesOperacoesTroca[bIndice]);
            }
            else if (bIndice == 8 || bIndice == 9)
            {
                FormaCLF fclf = new FormaCLF(forma.Icon, new CSzs3D[] { new CSzs3D("", forma.Text), new CSzs3D("ID Velho:", "ID Novo:", "ID Referência:"),
                    new CSzs3D("255", "170", "85") });
                fclf.ShowDialog();
                if (fclf.bCalcular)
                    fanSaida = TrocaRadioButton(bIndice, fclf.ToPoint3D(), fanEntrada, CPID.strsNomesOperacoesTroca[bIndice]);
            }
            else
                throw new Exception("Marque um botão de rádio!!!");
            return fanSaida;
        }

        #endregion
        /////////////////////////////////////////////////////////////////////
        #region OUTRAS FUNÇÕES

        //Apaga fatias vazias de um CFantoma
        public static CFantoma ApagaFatiasNulas(CFantoma fanEntrada)
        {
            List<System.Drawing.Bitmap> bmps = new List<System.Drawing.Bitmap>();
            bool bOK;
            // A slice is kept when it has any non-zero voxel. Zero is treated as empty regardless
            // of the phantom's background id.
            for (int i = 0; i < fanEntrada.Fatias; i++)
            {
                bOK = true;
                for (int j = 0; j < fanEntrada.Linhas; j++)
                {
                    for (int k = 0; k < fanEntrada.Colunas; k++)
                    {
                        if (fanEntrada[i, j, k] != 0)
                        {
                            bOK = false;
                            // Setting j to Linhas also ends the line loop once the first non-zero
                            // voxel is found.
                            j = (int)fanEntrada.Linhas;
                            break;
                        }
                    }
                }
                if (!bOK)
                    bmps.Add(CPID.ToBitmap(EnumVisualBMP.Monochromatic, i, fanEntrada));
            }
            return ToCFantoma(bmps);
        }

        /**
          Esta função soluciona os casos em que é necessário deletar ou apagar uma determinda fatia deste CFantoma, reorganizando os
          voxels das outra fatias
           
         @fanEntrada        O nome do fantoma de entrada

        @uint fatiaAtual        Fatia que se deseja deletar
        **/
        public static bool Deleta(uint fatiaAtual, CFantoma fanEntrada, CFantoma fanSaida)
        {
            //corta a fatia solicitada + fatias anteriores do fantoma de entrada 
            //para o fantoma de saída usando as caixas limites -> No fantoma de saída, a fatia solicitada passa a ser "-1"
            Szi3D size = new Szi3D(fanSaida.Colunas, fanSaida.Linhas, fatiaAtual);
            paralelepipedo szParalelepipedo = new paralelepipedo(new Point3D(0, 0, 0), size);
            CFantoma fantoma1 = CortaVolume(szParalelepipedo, fanEntrada);
            fantoma1.Nome = fanSaida.Nome;

            //corta o resto das fatias a partir da fatia solicitada do fantoma de entrada 
            //para o fantoma de saída usando as caixas limites -> No fantoma de saída, a fatia solicitada passa a ser "zero"
            size = new Szi3D(fanSaida.Colunas, fanSaida.Linhas, fanSaida.Fatias - fatiaAtual);
            paralelepipedo szParalelepipedo2 = new paralelepipedo(new Point3D(0, 0, fatiaAtual + 1), size);
            CFantoma fantoma2 = CortaVolume(szParalelepipedo2, fanEntrada);
            fantoma2.Nome = fanSaida.Nome;

            //Pasta de Saída
            fanSaida.Buf1D = CMatematica.AdicaoAxial(fantoma1, fantoma2).Buf1D;
            return true;
        }

        /* Métodos para retornar coleções de vizinhos correlaitados a um vizinho
        **/

        public byte[,,] CortaMtb3d(int kFatia, int iLinha, int jColuna, Point3D ptr3dViz)
        {
            Szi3D viz = new Szi3D(ptr3dViz);
            return CortaMtByte3d(kFatia, iLinha, jColuna, viz);
        }

        /* Método que retorne a Moda de uma Vizinhança 3 dimensionais de um Voxel em um CFantoma */
        public byte CortaMtByte3d_ObtemModa(int kFatia, int iLinha, int jColuna, Point3D ptr3dViz)
        {
            byte[,,] bMtb3d = CortaMtb3d(kFatia, iLinha, jColuna, ptr3dViz);
            return CEstatistica.Moda(bMtb3d);
        }

        // Método que retorne uma Matriz de Byte de uma Vizinhança 3 dimensional de um Voxel em um CFantoma 
        public byte[,,] CortaMtByte3d(int kFatia, int iLinha, int jColuna, Szi3D szi3dViz)
        {
            // Half-size per axis: a size of 3 gives 1 voxel on each side. Even sizes behave like
            // the next odd size, since 4/2 = 2.
            int intCorte = (int)szi3dViz.Linhas / 2;
            int intLinhaMtb_MenorInclusivo = iLinha - intCorte;
            // Limits are clamped to the phantom, so near the borders the returned block is smaller
            // than requested.
            if (intLinhaMtb_MenorInclusivo < 0)
                intLinhaMtb_MenorInclusivo = 0;
            int intLinhaMtb_MaiorInclusivo = iLinha + intCorte;
            if (intLinhaMtb_MaiorInclusivo > Linhas - 1)
                intLinhaMtb_MaiorInclusivo = (int)Linhas - 1;

            intCorte = (int)szi3dViz.Colunas / 2;
            int intColunaMtb_MenorInclusivo = jColuna - intCorte;
            if (intColunaMtb_MenorInclusivo < 0)
                intColunaMtb_MenorInclusivo = 0;
            int intColunaMtb_MaiorInclusivo = jColuna + intCorte;
            if (intColunaMtb_MaiorInclusivo > Colunas - 1)
                intColunaMtb_MaiorInclusivo = (int)Colunas - 1;

            intCorte = (int)szi3dViz.Fatias / 2;
            int intFatiaMtb_MenorInclusivo = kFatia - intCorte;
            if (intFatiaMtb_MenorInclusivo < 0)
                intFatiaMtb_MenorInclusivo = 0;
            int intFatiaMtb_MaiorInclusivo = kFatia + intCorte;
            if (intFatiaMtb_MaiorInclusivo > Fatias - 1)
                intFatiaMtb_MaiorInclusivo = (int)Fatias - 1;

            // The result is indexed [line, column, slice], not [slice, line, column] like the
            // phantom indexer.
            byte[,,] bMtbFatiasLinhasColunasFatian = new byte[intLinhaMtb_MaiorInclusivo - intLinhaMtb_MenorInclusivo + 1, intColunaMtb_MaiorInclusivo - intColunaMtb_MenorInclusivo + 1, intFatiaMtb_MaiorInclusivo - intFatiaMtb_MenorInclusivo + 1];
            for (int k = intFatiaMtb_MenorInclusivo; k <= intFatiaMtb_MaiorInclusivo; k++)
            {
                for (int i = intLinhaMtb_MenorInclusivo; i <= intLinhaMtb_MaiorInclusivo; i++)
                {
                    for (int j = intColunaMtb_MenorInclusivo; j <= intColunaMtb_MaiorInclusivo; j++)
                    {
                        bMtbFatiasLinhasColunasFatian[i - intLinhaMtb_MenorInclusivo, j - intColunaMtb_MenorInclusivo, k - intFatiaMtb_MenorInclusivo] = this[k, i, j];
                    }
                }
            }
            return bMtbFatiasLinhasColunasFatian;
        }

        //
        /* Efetua o corte das bordas de um CFantoma, de forma que obtenha apenas o miolo
         com as dimensões corrigidas  
         */
        public static CFantoma CortaFantoma(CFantoma fanEntrada, Point3D ptr3dLocalizacao)
        {
            CFantoma fanSaida = null;
            int X = (int)ptr3dLocalizacao.X;
            int Y = (int)ptr3dLocalizacao.Y;
            int Z = (int)ptr3dLocalizacao.Z;
            //Atualização dos volumes das imagens saídas segundo as informações passadas
            fanSaida = new CFantoma((int)(fanEntrada.Fatias - 2 * Z), (int)(fanEntrada.Linhas - 2 * Y), (int)(fanEntrada.Colunas - 2 * X));
            uint indiceEntrada, indiceSaida;

            for (int fatia = 0; fatia < fanSaida.Fatias; fatia++)
            {
                for (int linha = 0; linha < fanSaida.Linhas; linha++)
                {
                    for (int coluna = 0; coluna < fanSaida.Colunas; coluna++)
                    {
                        indiceSaida = fanSaida.VoxelAtual(fatia, linha, coluna);
                        // Output voxel (f,l,c) comes from input (f+Z, l+Y, c+X), so the kept core
                        // starts at the given offsets.
                        indiceEntrada = fanEntrada.VoxelAtual(fatia + Z, linha + Y, coluna + X);
                        fanSaida[indiceSaida] = fanEntrada[indiceEntrada];
                    }
                }
            }
            return fanSaida;
        }
        #endregion
        /////////////////////////////////////////////////////////////////////
    }
}
