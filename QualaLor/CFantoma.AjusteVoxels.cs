using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace QualaLor
{
    public partial class CFantoma
    {
        /// <summary>
        /// Recebe o fantoma de entrada e retorna outro com os voxels simetricos ao voxel de idLabel.
        /// </summary>
        public static CFantoma SimetriaSagital_FclfRVti(FormaCLF fclf, CFantoma fanEntrada)
        {
            // Field 0 is the label to mirror; field 1 is a comma-separated list of the ids it may
            // overwrite on the mirrored side.
            byte idLabel = fclf.ToByte(0);
            byte[] idsSimetricos = fclf.ToArray1DByte_TextBox(1, CString.cVirgula);

            // obtem o voi do idLabel
            paralelepipedo voi = new paralelepipedo(fanEntrada,idLabel);

            // determina os   limites do fantoma de entrada
            int iHinf, iWinf, iPinf;
            int iHsup, iWsup, iPsup;
            // The bounds are inclusive, so the loops below use <= on the upper limits.
            paralelepipedo.LimitesInclusive(voi, out iWinf, out iHinf, out iPinf, out iWsup, out iHsup, out iPsup);

            // cria um novo fantoma para ser editado pelo método para que a edição não apareça na tempo real    
            CFantoma fanSaida = fanEntrada.Clone();
            
            // determina os pontos do VOI simetricos ao eixo Y do VOI
            int Wsim;
            byte idSim;
            for (int p = iPinf; p <= iPsup; p++)
            {
                for (int i = iHinf; i <= iHsup; i++)
                {
                    // Only voxels in the left half of the whole volume (j < Colunas / 2) act as
                    // sources. With an odd width the centre column is never a source: for Colunas
                    // = 9, j runs only up to 3 and column 4 is left alone.
                    for (int j = iWinf; j <= iWsup; j++)
                    {
                        /// Para pontos j que ja varreram a metade do fantoma é preciso parar de varrer 
                        /// a linha pois nao há mais voxels a copiar.
                        if (j < fanSaida.Colunas / 2)
                        {
                            // operação efetivo
                            // dado o voi de um id se encontra o pixel idLabel
                            if (fanSaida[p, i, j] == idLabel)
                            {
                                // The mirror is taken across the centre of the full volume, not
                                // the centre of the VOI. For example, Colunas = 10 and j = 2 give
                                // Wsim = 7.
                                Wsim = (int)(fanSaida.Colunas - j - 1);
                                idSim = fanSaida[p, i, Wsim];

                                // The mirrored voxel becomes idLabel only if its current id is in
                                // the list; any other id on that side is kept.
                                foreach (byte ids in idsSimetricos)
                                    if (ids == idSim)
                                    {
                                        fanSaida[p, i, Wsim] = idLabel;
                                        break;
                                    }
                            }
                        }
                    }
                }
            }
            return fanSaida;
        }

        public static CFantoma AjustaID_MC_Fclf2RVti(FormaCLF fclf, CFantoma fanEntrada)
        {
            // Field 0 is the target count, field 1 the id to adjust, and field 2 the
            // comma-separated ids that voxels may be taken from or given back to.
            int NVoxelsRequeridos = fclf.ToInt(0);
            byte idNovo = fclf.ToByte(1);
            byte[] vtbIdsVelhos = fclf.ToArray1DByte_TextBox(2, CString.cVirgula);
            paralelepipedo volumeIdNovo = new paralelepipedo(fanEntrada, idNovo);
            int nVoxelsJah = ContaVoxels(idNovo, volumeIdNovo, fanEntrada);

            CFantoma fanSaida = null;
            // The sign picks the path. Zero returns an unchanged clone, a positive value grows
            // idNovo, and a negative value shrinks it by the absolute amount.
            int nVoxelsVariados = NVoxelsRequeridos - nVoxelsJah;
            if (nVoxelsVariados == 0)
                // OK.Não é preciso ajutar o fantoma basta clone-lo
                fanSaida = fanEntrada.Clone();
            else if (nVoxelsVariados > 0)
                // NVoxelsVariados > 0:É preciso adicionar NVoxelsAAdicionar voxels do conjunto de IDs dado por vtbIdsVelhos whilst limiting a subtraction of IDs velhos
                fanSaida = AdicionaVoxels_MC(nVoxelsVariados, idNovo, vtbIdsVelhos, volumeIdNovo,fanEntrada);
            else
                // NVoxelsVariados < 0: Exitem que retirar
                fanSaida = SubtraiVoxels_MC(-nVoxelsVariados, idNovo, vtbIdsVelhos, volumeIdNovo,fanEntrada);
            return fanSaida;
        }

        public static void ApagaVoxels_MC_BMPs(byte idVelho,byte idNovo,int TotalVoxelsAApagar, string[] strsNomesArquivosBmpEntrada)
        {
            // cria uma lista de fantomas
            List<CFantoma> listaFan = new List<CFantoma>();

            // armazena os fantomas na lista, cada um formado pelo arquivo anterior, o atual e o seguinte
            listaFan.Add(ToCFantoma(new string[] { strsNomesArquivosBmpEntrada[0], strsNomesArquivosBmpEntrada[0], strsNomesArquivosBmpEntrada[1] }));
            // Each entry is a three-slice volume (previous, current, next), and only its middle
            // slice is edited. The first and last files reuse themselves as their missing
            // neighbour. At least two files are needed, because the entry added before this loop
            // reads index 1.
            for (int t = 1; t < strsNomesArquivosBmpEntrada.Length; t++)
            {                
                // caso seja o ultimo fantoma tratar o seguinte como = a ele mesmo.
                if (t == strsNomesArquivosBmpEntrada.Length - 1)
                    listaFan.Add(ToCFantoma(new string[] {
                        strsNomesArquivosBmpEntrada[strsNomesArquivosBmpEntrada.Length - 2],
                        strsNomesArquivosBmpEntrada[strsNomesArquivosBmpEntrada.Length - 1],
                        strsNomesArquivosBmpEntrada[strsNomesArquivosBmpEntrada.Length - 1] }));
                else
                    listaFan.Add(ToCFantoma(new string[] {
                        strsNomesArquivosBmpEntrada[t - 1],
                        strsNomesArquivosBmpEntrada[t],
                        strsNomesArquivosBmpEntrada[t + 1] }));                 
            }

            // VOXELS DO FANTOMA DE ENTRADA
            int ncols=(int)listaFan[0].Colunas;
            int nlins =(int)listaFan[0].Linhas;

            // VARIAVEIS PARA VARREDURA
            int ilin = 0, jcol=0, kfat ;
            int NVoxeisApagados = 0;
            
            // VARIAVES DE MONTE CARLO
            int totalTentativas = nlins * ncols, limVizinhos = 24 , limAletorio =0;
            
            // CAMINHO
            string strCaminho = System.IO.Path.GetDirectoryName(strsNomesArquivosBmpEntrada[0]);
            string strExtensao = CString.StrExtensaoComPonto(strsNomesArquivosBmpEntrada[0]);
            string strNomeBase = CString.StrNomeBase(strsNomesArquivosBmpEntrada[0]);
            string strCaminhoFinal = strCaminho+ CString.strBarraInclinadaEsquerda + strNomeBase + "_Saida";            
            // The number of digits in the output suffix comes from the file count, so the saved
            // names sort in slice order.
            string strFormatoArquivo = CString.StrFormato(strsNomesArquivosBmpEntrada.Length);
            
            // BITMAPE PARA SALVAR
            Bitmap bmpSalvar;
                       

            // This loop ends only when the requested number of voxels has been changed, and there
            // is no attempt cap.
            while (NVoxeisApagados < TotalVoxelsAApagar)
            {
                // OBTEM FANTOMAS
                // obter o fantoma da lista
                kfat = (int)CGNA.ranu(0, strsNomesArquivosBmpEntrada.Length);
                bool bRetira = false;
                
                // OBTEM VOXELS DO FANTOMA
                while (bRetira == false)
                {
                    kfat = (int)CGNA.ranu(0, strsNomesArquivosBmpEntrada.Length);
                    ilin = (int)CGNA.ranu(0, nlins);
                    jcol = (int)CGNA.ranu(0, ncols);

                    // Slice index 1 is the middle slice of the window, which is the file being
                    // edited. The outer slices only feed the 27-neighbour count.
                    if (listaFan[kfat][1, ilin, jcol] == idVelho)
                    {

                        int n = ContaVizinhos27(idNovo, ilin, jcol, 1, listaFan[kfat]);
                        if (n >= limVizinhos)
                        {
                            // define o voxel com o ID novo
                            listaFan[kfat][1, ilin, jcol] = idNovo;
                            NVoxeisApagados++;
                            bRetira = true;
                        }
                   }

                    // After nlins * ncols draws without a change, the required number of idNovo
                    // neighbours drops by one. It goes from 24 down to 2, then restarts at 24.
                    limAletorio++;
                    if (limAletorio > totalTentativas)
                    {
                        limAletorio = 0;
                        limVizinhos--;
                        if (limVizinhos == 1)
                            limVizinhos = 24;
                    }
                }
            }

            // salvar os fantomas em bmp com a informacao desejada            
            for (int i = 0; i < listaFan.Count; i++)
            {
                // Only the middle slice of each window is written out, one output file per input
                // file.
                bmpSalvar = CPID.ToBitmap(1, listaFan[i]);
                string strAux = strCaminhoFinal + string.Format("_{0}{1}", (i + 1).ToString(strFormatoArquivo), strExtensao);
                bmpSalvar.Save(strAux);
            }
        }

        public static CFantoma AjustaIDOrgaoComIDsVizinhos_Det_MC_FclfRVti(System.Windows.Forms.Form forma,FormaCLF fclf,CFantoma fanEntrada)
        {
            // Field 0 is the required organ size. Field 1 lists the organ id first and then the
            // neighbour ids that may give or take voxels.
            int NVoxelsOrgao = fclf.ToInt(0);
            byte[] vtbIdOrgaoIdsViz = fclf.ToArray1DByte_TextBox(1, CString.cVirgula);
            byte idOrgao = vtbIdOrgaoIdsViz[0];

            // INCIANA O PARALELEPIPEDO
            paralelepipedo voi= new paralelepipedo(fanEntrada, idOrgao);

            // INCIALIZA A STRING PARA PLANILHA
            string[,] strTitulosLinhas = new string[2, 4] { { "Localização do VOI", voi.PTR3DLocalizacao.X.ToString(), voi.PTR3DLocalizacao.Y.ToString(), voi.PTR3DLocalizacao.Z.ToString() }, { "Dimensões do VOI", voi.SIZEI3D.Colunas.ToString(), voi.SIZEI3D.Linhas.ToString(), voi.SIZEI3D.Fatias.ToString() } };
                        
            string[] strTitulosColunas = new string[] { "Nome", "Colunas", "Linhas", "Fatias" };

            // INICIALIZA A PLANILHA
            Planilha p = new Planilha(forma.Icon,strTitulosLinhas, "Volume de Interesse (VOI) no Ajuste", strTitulosColunas);
            // The dialog shows the VOI found for the organ, and the user may edit it before the
            // calculation runs.
            p.ShowDialog();

            // CALCULA OS VOXELS 
            CFantoma fanSaida = null;
            // If the user does not confirm the dialog, the method returns null.
            if (p.bCalcular)
            {
                // obtendo e organizando os dados que o usuario escreveu
                CLinhaWF l = p.listaSaida[0] as CLinhaWF;
                // Values are read from columns 2 to 4 of each row: the location first, then the
                // dimensions. The VOI taken from the label is replaced by them.
                System.Windows.Media.Media3D.Point3D ptrVOI = CConverte.ToPoint3D(l, 2, 3, 4);

                l = p.listaSaida[1] as CLinhaWF;
                Szi3D sziVOI = CConverte.ToSzi3D(l, 2, 3, 4);

                // cria o paralelepipedo Volume Id Orgao
                voi = new paralelepipedo(ptrVOI, sziVOI);

                // Ajustar o fantoma de enntrada
                // If NVoxelsRequeridos > nVoxelsJah e acrestar voxels, se menor subtrair e se igual retornar um clone.
                int nVoxelsJah = ContaVoxels_EmRegiao(idOrgao, voi, fanEntrada);
                int nVoxelsVariados = NVoxelsOrgao - nVoxelsJah;

                if (nVoxelsVariados == 0)
                    // OK.Não é preciso ajutar o fantoma basta clone-lo
                    fanSaida = fanEntrada.Clone();
                else if (nVoxelsVariados > 0)
                    // É preciso adicionar NVoxels voxels ao orgao a partir dos IDs vizinhos
                    fanSaida = AdicionaVoxelsOrgao_Det_MC(nVoxelsVariados, vtbIdOrgaoIdsViz, voi, fanEntrada);
                else               
                    // É preciso subtrair NVoxels voxels do orgao passando-os aos IDs vizinhos
                    fanSaida = SubtraiVoxelsOrgao_Det_MC(-nVoxelsVariados, vtbIdOrgaoIdsViz, voi, fanEntrada);                
            }
            return fanSaida;
        }

        public static CFantoma SubtraiVoxelsOrgao_Det_MC(int NVoxelsSubtrairOrgao, byte[] vtbIdOrgaoIdsViz, paralelepipedo volumeIdOrgao, CFantoma fanEntrada)
        {
            CFantoma fanSaida = fanEntrada.Clone();

            byte idOrgao = vtbIdOrgaoIdsViz[0];
            byte idViz;
            // Every id after the first is a neighbour id. With only the organ id given, this array
            // is empty and no voxel can change.
            byte[] vtbIdsViz=new byte[vtbIdOrgaoIdsViz.Length-1];
            for (int i = 1; i < vtbIdOrgaoIdsViz.Length; i++)
                vtbIdsViz[i-1] = vtbIdOrgaoIdsViz[i];

            // DETERMINA OS LIMITES DO VOI INFLIND
            int iHinf, iWinf, iPinf; // eixos de corte
            int iHsup, iWsup, iPsup; // eixo da maior linha, coluna e fatia
            // The upper limits are exclusive, hence the < comparisons in the scan.
            paralelepipedo.LimitesExclusivoSuperior(volumeIdOrgao, out iWinf, out iHinf, out iPinf, out iWsup, out iHsup, out iPsup);
        
            // aux
            int nVzViz, nVzOrgao; // vizinhos na 3d amior 9 

            int nVoxelsAdicionadosOrgao = 0;
            int nVoxelsAdicionadosTotal = 0;
            // This is the starting neighbour threshold used when a voxel is fully surrounded.
            // After each unsuccessful pass it drops by one, goes from 11 down to 1, and then
            // restarts at 11.
            int nVoxelsRestantesAdicaoParaRetornarAoEntradoMC = 11;
            // There are 26 neighbours in a 3×3×3 block. A lower combined count means the voxel
            // also touches ids other than the organ and this neighbour.
            int nVoxelLimiteBase = 26;
            int nVoxelsRestantesAdicaoParaRetornarAoEntradoMC_A = nVoxelsRestantesAdicaoParaRetornarAoEntradoMC;
            bool bSair;
            bool bAdicionouOrgao = false;
            // There is no limit on passes. The loop repeats until the excess-removal step brings
            // the count to exactly the request.
            while (bAdicionouOrgao == false)
            {
                bSair = false;
                
                // Varrer os voxels 
                for (int i = 0; i < vtbIdsViz.Length; i++)
                {
                    idViz = vtbIdsViz[i];
                    for (int p = iPinf; p < iPsup; p++)
                    {
                        for (int i2 = iHinf; i2 < iHsup; i2++)
                        {
                            for (int j = iWinf; j < iWsup; j++)
                            {
                                // caso o voxel esteja dentro do orgao
                                if (fanSaida[p, i2, j] == idOrgao)
                                {
                                    // seta o voxel com o idViz caso ele tenha o valor suficente 
                                    nVzViz = ContaVizinhos27(idViz, i2, j, p, fanEntrada);
                                    nVzOrgao = ContaVizinhos27(idOrgao, i2, j, p, fanEntrada);

                                    // On a mixed boundary the voxel moves when the neighbour has
                                    // at least as many adjacent voxels as the organ. When
                                    // surrounded only by these two ids, it moves only if the
                                    // neighbour count exceeds the current threshold.
                                    if (nVzOrgao + nVzViz < nVoxelLimiteBase)
                                    {
                                        if (nVzViz >= nVzOrgao)
                                        {
                                            fanSaida[p, i2, j] = idViz;
                                            nVoxelsAdicionadosOrgao++;
                                            nVoxelsAdicionadosTotal++;
                                            if (nVoxelsAdicionadosOrgao == NVoxelsSubtrairOrgao)
                                                bSair = true;
                                        }
                                    }
                                    else
                                        if (nVzViz > nVoxelsRestantesAdicaoParaRetornarAoEntradoMC_A)
                                        {
                                            fanSaida[p, i2, j] = idViz;
                                            nVoxelsAdicionadosOrgao++;
                                            nVoxelsAdicionadosTotal++;
                                            if (nVoxelsAdicionadosOrgao == NVoxelsSubtrairOrgao)
                                                bSair = true;
                                        }
                                }
                            }
                        }
                    }
                    if (bSair)
                        break;
                }

                // verificar se adicionou todos os voxel.
                if (bSair)
                {
                    // caso tenha adicionado todos os voxels desejados se foram no else
                    bAdicionouOrgao = false;

                    // if para retirar os voxels em exceso caso teha ocorrido algum erro                
                    bAdicionouOrgao = nVoxelsAdicionadosOrgao == NVoxelsSubtrairOrgao;
                    while (nVoxelsAdicionadosOrgao > NVoxelsSubtrairOrgao && bAdicionouOrgao == false)
                    {
                        // obtenho os pixels aleatorios do volume
                        int j = (int)CGNA.ranu(iWinf, iWsup);
                        int i2 = (int)CGNA.ranu(iHinf, iHsup);
                        int p = (int)CGNA.ranu(iPinf, iPsup);

                        for (int i = 0; i < vtbIdsViz.Length; i++)
                        {
                            idViz = vtbIdsViz[i];
                            // caso a  posição aleatoria seja o ID esperado
                            if (fanSaida[p, i2, j] == idViz && fanEntrada[p, i2, j] == idOrgao)
                            {
                                nVzOrgao = ContaVizinhos27(idOrgao, i2, j, p, fanSaida);
                                // Se o vizinho atual que eu quero definir o pixel atual como tem como vizinho outos voxles com id=idOrgao
                                if (nVzOrgao > 0)
                                {
                                    fanSaida[p, i2, j] = idOrgao;
                                    nVoxelsAdicionadosOrgao--;
                                    if (nVoxelsAdicionadosOrgao == NVoxelsSubtrairOrgao)
                                        bAdicionouOrgao = true;
                                    break;
                                }
                            }
                        }
                    }                 
                }
                else
                {
                    // caso tenha ocorrido erro então zera o contador.
                    // para repetir a operação de criação de voxels agora sendo mais flexivel na sequencia de vizinhaça                   
                    nVoxelsAdicionadosTotal = 0;

                    // reseta a quantidade de tentativas que serão realizadas
                    nVoxelsRestantesAdicaoParaRetornarAoEntradoMC_A--;
                    if (nVoxelsRestantesAdicaoParaRetornarAoEntradoMC_A == 0)
                        nVoxelsRestantesAdicaoParaRetornarAoEntradoMC_A = nVoxelsRestantesAdicaoParaRetornarAoEntradoMC;
                }
            }
            return fanSaida;
        }


        public static CFantoma AdicionaVoxelsOrgao_Det_MC(int NVoxelsAdicionarOrgao, byte[] vtbIdOrgaoIdsViz, paralelepipedo volumeIdOrgao, CFantoma fanEntrada)
        {
            CFantoma fanSaida = fanEntrada.Clone();

            byte idOrgao = vtbIdOrgaoIdsViz[0];
            byte idViz;
            byte[] vtbIdsViz=new byte[vtbIdOrgaoIdsViz.Length-1];
            for (int i = 1; i < vtbIdOrgaoIdsViz.Length; i++)
                vtbIdsViz[i-1] = vtbIdOrgaoIdsViz[i];

            // DETERMINA OS LIMITES DO VOI INFLIND
            int iHinf, iWinf, iPinf; // eixos de corte
            int iHsup, iWsup, iPsup; // eixo da maior linha, coluna e fatia
            paralelepipedo.LimitesExclusivoSuperior(volumeIdOrgao, out iWinf, out iHinf, out iPinf, out iWsup, out iHsup, out iPsup);

            // aux
            int nVzViz, nVzOrgao; // vizinhos na 3d amior 9 

            int nVoxelsAdicionadosOrgao = 0;
            int nVoxelsAdicionadosTotal = 0;
            int nVoxelsRestantesAdicaoParaRetornarAoEntradoMC = 11;
            int nVoxelLimiteBase = 26;
            int nVoxelsRestantesAdicaoParaRetornarAoEntradoMC_A = nVoxelsRestantesAdicaoParaRetornarAoEntradoMC;
            bool bSair;
            bool bAdicionouOrgao = false;
            while (bAdicionouOrgao == false)
            {
                bSair = false;
                
                // Varrer os voxels 
                for (int p = iPinf; p < iPsup; p++)
                {
                    for (int i = iHinf; i < iHsup; i++)
                    {
                        for (int j = iWinf; j < iWsup; j++)
                        {
                            // Each voxel is compared against each neighbour id in order. The break
                            // after a change stops a voxel from being counted twice.
                            for (int k = 0; k < vtbIdsViz.Length; k++)
                            {
                                idViz = vtbIdsViz[k];

                                // caso o voxel pertença a um dos vizinhos
                                if (fanSaida[p, i, j] == idViz)
                                {
                                    // seta o voxel com o idOrgao caso ele tenha o valor suficente 
                                    nVzOrgao = ContaVizinhos27(idOrgao, i, j, p, fanEntrada);
                                    nVzViz = ContaVizinhos27(idViz, i, j, p, fanEntrada);

                                    // This uses the same rule as the subtraction, with the roles
                                    // swapped. The organ must have at least as many neighbours on
                                    // a mixed boundary, or more than the threshold when
                                    // surrounded.
                                    if (nVzViz + nVzOrgao < nVoxelLimiteBase)
                                    {
                                        if (nVzOrgao >= nVzViz)
                                        {
                                            fanSaida[p, i, j] = idOrgao;
                                            nVoxelsAdicionadosOrgao++;
                                            nVoxelsAdicionadosTotal++;
                                            if (nVoxelsAdicionadosOrgao == NVoxelsAdicionarOrgao)
                                                bSair = true;
                                            break;
                                        }
                                    }
                                    else
                                        if (nVzOrgao > nVoxelsRestantesAdicaoParaRetornarAoEntradoMC_A)
                                        {
                                            fanSaida[p, i, j] = idOrgao;
                                            nVoxelsAdicionadosOrgao++;
                                            nVoxelsAdicionadosTotal++;
                                            if (nVoxelsAdicionadosOrgao == NVoxelsAdicionarOrgao)
                                                bSair = true;
                                            break;
                                        }
                                    }
                                }
                        }
                    }
                }

                // verificar se adicionou todos os voxel.
                if (bSair)
                {
                    // caso tenha adicionado todos os voxels desejados se foram no else
                    bAdicionouOrgao = false;

                    // DETERMINA OS LIMITES DO VOI INFLIND
                    paralelepipedo.LimitesExclusivoSuperior(idOrgao, fanSaida, out iWinf, out iHinf, out iPinf, out iWsup, out iHsup, out iPsup);                        

                    // if para retirar os voxels em exceso caso teha ocorrido algum erro                
                    bAdicionouOrgao = nVoxelsAdicionadosOrgao == NVoxelsAdicionarOrgao;
                    while (nVoxelsAdicionadosOrgao > NVoxelsAdicionarOrgao)
                    {
                        // obtenho os pixels aleatorios do volume
                        int j = (int)CGNA.ranu(iWinf, iWsup);
                        int i = (int)CGNA.ranu(iHinf, iHsup);
                        int p = (int)CGNA.ranu(iPinf, iPsup);

                        // Only voxels that the organ took from a neighbour are handed back, and
                        // only if they still touch that neighbour's id.
                        for (int k = 0; k < vtbIdsViz.Length; k++)
                        {
                            idViz = vtbIdsViz[k];
                            // caso a  posição aleatoria seja o ID esperado
                            if (fanSaida[p, i, j] == idOrgao && fanEntrada[p, i, j] == idViz)
                            {
                                nVzViz = ContaVizinhos27(idViz, i, j, p, fanSaida);
                                // Se o pixel atual tem como vizinho outros voxels com id=idViz
                                if (nVzViz > 0)
                                {
                                    fanSaida[p, i, j] = idViz;
                                    nVoxelsAdicionadosOrgao--;
                                    if (nVoxelsAdicionadosOrgao == NVoxelsAdicionarOrgao)
                                        bAdicionouOrgao = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // caso tenha ocorrido erro então zera o contador.
                    // para repetir a operação de criação de voxels agora sendo mais flexivel na sequencia de vizinhaça                   
                    nVoxelsAdicionadosTotal = 0;

                    // reseta a quantidade de tentativas que serão realizadas
                    nVoxelsRestantesAdicaoParaRetornarAoEntradoMC_A--;
                    if (nVoxelsRestantesAdicaoParaRetornarAoEntradoMC_A == 0)
                        nVoxelsRestantesAdicaoParaRetornarAoEntradoMC_A = nVoxelsRestantesAdicaoParaRetornarAoEntradoMC;
                }
            }
           return fanSaida;
        }

        /// <summary>
        /// Recebe o fantoma de entrada e retorna outro com borda de idContorno correta
        /// </summary>
        public static CFantoma AjustaIDContornoIDInterior_Det_MC_FclfRVti(FormaCLF fclf, CFantoma fanEntrada)
        {
            int NVoxelsContorno = fclf.ToInt(0);
            byte[] vtbIdContornoIdInterior = fclf.ToArray1DByte_TextBox(1, CString.cVirgula);
            byte idContorno= vtbIdContornoIdInterior[0];

            // INCIANA O PARALELEPIPEDO
            paralelepipedo volumeIdContorno= new paralelepipedo(fanEntrada, idContorno);

            // Ajustar o fantoma de enntrada
            // If NVoxelsRequeridos > nVoxelsJah e acrestar voxels, se menor subtrair e se igual retornar um clone.
            int nVoxelsJah = ContaVoxels_EmRegiao(idContorno, volumeIdContorno, fanEntrada);
            int nVoxelsVariados = NVoxelsContorno - nVoxelsJah;

            CFantoma fanSaida = null;
            if (nVoxelsVariados == 0)
                // OK.Não é preciso ajutar o fantoma basta clone-lo
                fanSaida = fanEntrada.Clone();
            else if (nVoxelsVariados > 0)
                // É preciso adicionar NVoxels voxels ao contorno a partir do interior
                fanSaida = AdicionaVoxelsContorno_Det_MC(nVoxelsVariados, vtbIdContornoIdInterior, volumeIdContorno, fanEntrada);
            else               
                // É preciso subtrair NVoxels voxels do contorno passando-os ao interior
                fanSaida = SubtraiVoxelsContorno_Det_MC(-nVoxelsVariados, vtbIdContornoIdInterior, volumeIdContorno, fanEntrada);

            return fanSaida;
        }

        public static CFantoma SubtraiVoxelsContorno_Det_MC(int NVoxelsSubtrairDoContorno, byte[] vtbIdContornoIdInterior, paralelepipedo volumeIdContorno, CFantoma fanEntrada)
        {
            CFantoma fanSaida = fanEntrada.Clone();

            byte idContorno = vtbIdContornoIdInterior[0];
            byte idInterior=vtbIdContornoIdInterior[1];
            int nVzInterior; // vizinhos na 7D 

            // DETERMINA OS LIMITES DO VOI INFLIND
            int iHinf, iWinf, iPinf; // eixos de corte
            int iHsup, iWsup, iPsup; // eixo da maior linha, coluna e fatia
            paralelepipedo.LimitesExclusivoSuperior(volumeIdContorno, out iWinf, out iHinf, out iPinf, out iWsup, out iHsup, out iPsup);
        
            int nVoxelsAdicionadosContono = 0;
            bool bSair, bAdicionouContorno;
            bAdicionouContorno = false;
            
            while (bAdicionouContorno == false)
            {
                bSair = false;

                #region TIRANDO VOXEL DO CONTORNO
                // Varrer os voxels 
                int k;
                // The list keeps every voxel changed in this pass. Excess reverts then draw only
                // from these and never touch untouched voxels.
                List<System.Windows.Media.Media3D.Point3D> lisPts3d=new List<System.Windows.Media.Media3D.Point3D>();
                for (int p = iPinf; p < iPsup; p++)
                {
                    for (int i = iHinf; i < iHsup; i++)
                    {
                        for (int j = iWinf; j < iWsup; j++)
                        {
                            // caso o VOI tenha o ID Contorno
                            if (fanSaida[p, i, j] == idContorno)
                            {
                                // caso possua como vizinho um voxel do interior torna-o interior
                                nVzInterior = ContaVizinhos7(idInterior, i, j, p, fanEntrada);
                                if (nVzInterior > 0)
                                {
                                    fanSaida[p, i, j] = idInterior;
                                    nVoxelsAdicionadosContono++;
                                    lisPts3d.Add(new System.Windows.Media.Media3D.Point3D(j, i, p));
                                    if (nVoxelsAdicionadosContono == NVoxelsSubtrairDoContorno)
                                        bSair = true;
                                }
                            }
                        }
                    }
                }
                #endregion
                // The target counts only voxels changed in the current pass. A pass that falls
                // short is kept, and the next pass continues from it.
                if (bSair)
                {
                    // caso tenha adicionado todos os voxels desejados se foram no else
                    bAdicionouContorno = false;

                    #region RETIRANDO EXEDENTE DO CONTORNO
                    // if para retirar os voxels em exceso caso teha ocorrido algum erro                
                    
                    bAdicionouContorno = nVoxelsAdicionadosContono == NVoxelsSubtrairDoContorno;
                    while (nVoxelsAdicionadosContono > NVoxelsSubtrairDoContorno)
                    {
                        // obtenho os pixels aleatorios do volume
                        k = (int)CGNA.ranu(0, lisPts3d.Count);
                        int j = (int)lisPts3d[k].X; 
                        int i = (int)lisPts3d[k].Y; 
                        int p = (int)lisPts3d[k].Z; 

                        // caso a  posição aleatoria seja o ID esperado
                        if (fanSaida[p, i, j] == idInterior)
                        {
                            fanSaida[p, i, j] = idContorno;
                            nVoxelsAdicionadosContono--;
                            if (nVoxelsAdicionadosContono == NVoxelsSubtrairDoContorno)
                            {
                                bAdicionouContorno = true;
                                break;
                            }
                            
                        }
                    }
                    #endregion
                }
                else
                    fanEntrada=fanSaida.Clone();
            }
            return fanSaida;
        }

        public static CFantoma AdicionaVoxelsContorno_Det_MC(int NVoxelsAdicionarContorno, byte[] vtbIdContornoIdInterior, paralelepipedo volumeIdContorno, CFantoma fanEntrada)
        {
            CFantoma fanSaida = fanEntrada.Clone();

            byte idContorno = vtbIdContornoIdInterior[0];
            byte idInterior=vtbIdContornoIdInterior[1];
            int nVzContorno; // vizinhos na 7D 

            // DETERMINA OS LIMITES DO VOI INFLIND
            int iHinf, iWinf, iPinf; // eixos de corte
            int iHsup, iWsup, iPsup; // eixo da maior linha, coluna e fatia
            paralelepipedo.LimitesExclusivoSuperior(volumeIdContorno, out iWinf, out iHinf, out iPinf, out iWsup, out iHsup, out iPsup);
        
            int nVoxelsAdicionadosContono = 0;
            bool bSair, bAdicionouOrgao;
            bAdicionouOrgao = false;
            
            while (bAdicionouOrgao == false)
            {
                bSair = false;

                #region ADINCIONADNO O CONTORNO
                // Varrer os voxels 
                int k;
                List<System.Windows.Media.Media3D.Point3D> lisPts3d = new List<System.Windows.Media.Media3D.Point3D>();
                for (int p = iPinf; p < iPsup; p++)
                {
                    for (int i = iHinf; i < iHsup; i++)
                    {
                        for (int j = iWinf; j < iWsup; j++)
                        {
                            // caso o VOI tenha o ID Interior
                            if (fanSaida[p, i, j] == idInterior)
                            {
                                // caso possua como vizinho um voxel do contorno torna um contorno
                                nVzContorno = ContaVizinhos7(idContorno, i, j, p, fanEntrada);
                                if (nVzContorno > 0)
                                {
                                    fanSaida[p, i, j] = idContorno;
                                    nVoxelsAdicionadosContono++;
                                    lisPts3d.Add(new System.Windows.Media.Media3D.Point3D(j, i, p));
                                    if (nVoxelsAdicionadosContono == NVoxelsAdicionarContorno)
                                        bSair = true;
                                }
                            }
                        }
                    }
                }
                #endregion
                if (bSair)
                {
                    // caso tenha adicionado todos os voxels desejados se foram no else
                    bAdicionouOrgao = false;

                    #region RETIRANDO EXEDENTE DO CONTORNO
                    // if para retirar os voxels em exceso caso teha ocorrido algum erro                
                    
                    bAdicionouOrgao = nVoxelsAdicionadosContono == NVoxelsAdicionarContorno;
                    while (nVoxelsAdicionadosContono > NVoxelsAdicionarContorno)
                    {
                        // obtenho os pixels aleatorios do volume
                        k = (int)CGNA.ranu(0, lisPts3d.Count);
                        int j = (int)lisPts3d[k].X;
                        int i = (int)lisPts3d[k].Y;
                        int p = (int)lisPts3d[k].Z;

                        // caso a  posição aleatoria seja o ID esperado
                        if (fanSaida[p, i, j] == idContorno)
                        {
                            fanSaida[p, i, j] = idInterior;
                            nVoxelsAdicionadosContono--;
                            if (nVoxelsAdicionadosContono == NVoxelsAdicionarContorno)
                            {
                                bAdicionouOrgao = true;
                                break;
                            }
                            
                        }
                    }
                    #endregion
                }
                else
                    fanEntrada = fanSaida.Clone();
            }
            return fanSaida;
        }

        /// <summary>
        /// requer o número de voxels, os IDs (novo e velhos) e as dimensões ímpares da máscara da mediana
        /// </summary>
        public static CFantoma AjustaID_Mediana_MC_Fclf2RVtiPtr3(FormaCLF fclf,CFantoma fanEntrada)
        { 
            CFantoma fanAjustado=null;
            try
            {                
                // Parametros do Fclf
                int NVoxelsSim = fclf.ToInt(0);
                byte[] vtbIdsVelhos = fclf.ToArray1DByte_TextBox(1, CString.cVirgula);
                // The first id in the list is the id being adjusted, and the remaining ids are the
                // ones it exchanges voxels with.
                byte idNovo = vtbIdsVelhos[0];
                byte[] vtbIdVelho = new byte[vtbIdsVelhos.Length - 1];
                for (int i = 0; i < vtbIdVelho.Length; i++)
                    vtbIdVelho[i] = vtbIdsVelhos[i + 1];
                System.Windows.Media.Media3D.Point3D ptrSZMk = CConverte.ToPoint3D(fclf,2,CString.cVirgula );
                // A product of integers is odd only when every factor is odd. For example, 3×3×5 =
                // 45 passes, while 3×4×3 = 36 is rejected.
                if ((int)(ptrSZMk.X * ptrSZMk.Y * ptrSZMk.Z) % 2 == 0)
                    throw new Exception("As dimensões da Máscara devem ser ÍMPARES!");

                // INCIANA O PARALELEPIPEDO
                paralelepipedo volumeIdOrgao = new paralelepipedo(fanEntrada, idNovo);



                // Calcular o fantoma
                fanAjustado = CEstatistica.Mediana(true, ptrSZMk,fanEntrada);

                // The count is made after the median filter, because the filter itself changes the
                // size of the label.
                int nVoxelsJah = ContaVoxels(idNovo, volumeIdOrgao, fanAjustado);
                int nVoxelsVariados = NVoxelsSim - nVoxelsJah;
                if (nVoxelsVariados > 0)
                    // É preciso adicionar NVoxels voxels do ID novo a partir dos IDs velhos
                    fanAjustado = AdicionaVoxels_Mediana_MC(nVoxelsVariados, idNovo, vtbIdVelho, volumeIdOrgao, fanAjustado);
                else if (nVoxelsVariados < 0)
                    // É preciso subtrair NVoxels voxels do ID novo passando-os aos IDs velhos
                    fanAjustado = SubtraiVoxels_Mediana_MC(-nVoxelsVariados, idNovo, vtbIdVelho, volumeIdOrgao, fanAjustado);

            }
            catch (Exception erro)
            {
                // On any error the message is shown, and null or the partly adjusted volume is
                // returned.
                MessageBox.Show(erro.Message);
            }
            return fanAjustado;
        }

       
        /// <summary>
        /// Adiciona voxels do id novo baseado nos id velhos.Busca o maximo possivel de vizinhos do id novo para adiciona-los na borda.
        /// </summary>
        private static CFantoma AdicionaVoxels_Mediana_MC(int nVoxelsAdicionados, byte idNovo, byte[] vtbIdsVelhos, paralelepipedo volumeIdNovo, CFantoma fanEntrada)
        {            
            CFantoma fanSaida = fanEntrada.Clone();
            
            int iHinf, iWinf, iPinf;
            int iHsup, iWsup, iPsup;
            paralelepipedo.LimitesExclusivoSuperior(volumeIdNovo, out iWinf, out iHinf, out iPinf, out iWsup, out iHsup, out iPsup);

            // PARA ADCIONAR VOXELS
            int j, i, p; // auxiliam na varredura do fantoma
            int nlAddVx = 0; // Numero de voxels adicionados
            int nlTentAddVx = 0; // Auxilia nas tentativas dos voxels retirados conectados ao VOI
            // The cap is int.MaxValue draws, so in practice the loop stops only when the request
            // is met.
            int nlTentAddVxMax =int.MaxValue;

            byte idVelho;
            int nVzViz=0, nVzNovo;
            while (true)
            {
                // OBTEM O PIXEL
                j = (int)CGNA.ranu(iWinf, iWsup);
                i = (int)CGNA.ranu(iHinf, iHsup);
                p = (int)CGNA.ranu(iPinf, iPsup);

                /// Define o paixel a ser adicionado o ID Alvo.
                /// Este sempre precissar das condições para ser atribuido.
                /// 1- Ter um dos IDs antigos
                /// 2- Ter ao menos tantos vizinhos em 27 com o ID novo quanto com o ID antigo

                bool bTenhoIdAntigoCorrespondente = false;
                for (int n = 0; n < vtbIdsVelhos.Length; n++)
                    if (fanSaida[p, i, j] == vtbIdsVelhos[n])
                    {
                        idVelho = vtbIdsVelhos[n];
                        // Only the first matching old id is considered. Its neighbour count is
                        // compared with idNovo's.
                        nVzViz = ContaVizinhos27( idVelho, i, j,p, fanSaida);
                        bTenhoIdAntigoCorrespondente = true;
                        break;
                    }

                // 1 ok
                if (bTenhoIdAntigoCorrespondente)
                {
                    nVzNovo = ContaVizinhos27( idNovo, i, j, p, fanSaida);

                    // 2 ok
                    if (nVzNovo >= nVzViz)
                    {
                        // valida os valores do pixel anterioremnte obtidos
                        fanSaida[p, i, j] = idNovo;
                        nlAddVx++;
                    }
                }

                if (nlAddVx == nVoxelsAdicionados || nlTentAddVx == nlTentAddVxMax)
                   break;
                nlTentAddVx++;
            }
            return fanSaida;
        }

        /// <summary>
        /// Subtrai voxels do id velho baseado nos id velhos.Busca o maximo possivel de vizinhos do id novo para adiciona-los como saida.
        /// </summary>
        private static CFantoma SubtraiVoxels_Mediana_MC(int nVoxelsRetirados, byte idVelho, byte[] vtbIdsNovos, paralelepipedo volumeIdVelho, CFantoma fanEntrada)
        {         
            CFantoma fanSaida = fanEntrada.Clone();
            byte bIdOrgaoDefinido= 0;
            int nVzTmp = 0;

            // DETERMINA OS LIMITES DO VOI INFLIND
            int iHinf, iWinf, iPinf; // eixos de corte
            int iHsup, iWsup, iPsup; // eixo da maior linha, coluna e fatia
            paralelepipedo.LimitesExclusivoSuperior(volumeIdVelho, out iWinf, out iHinf, out iPinf, out iWsup, out iHsup, out iPsup);

            int j, i, p;
            int nlTentAddVx = 0; // Auxilia nas tentativas dos voxels colocados passando por cima de outros individuos
            int nlTentAddVxMax = int.MaxValue;
            int nlTentVizLimite = 0; // tentativas desde a ultima redução do limite de vizinhos

            int nRetirados = 0; // Numero de voxels adicionados
            
            // After NVoxels / 2 draws, the required neighbour count drops by one. It goes from 26
            // down to 2, then restarts at 26.
            int nlTentAddVxMaxAux = (int)fanSaida .NVoxels / 2; // Auxilia no resete dos novos vizinhos permitidos.
            int nVizLimite = 26;

            while (true)
            {
                // OBTEM O PIXEL SUBSTITUTO E ADICIONA-O COM CONDIÇÕES
                j = (int)CGNA.ranu(iWinf, iWsup);
                i = (int)CGNA.ranu(iHinf, iHsup);
                p = (int)CGNA.ranu(iPinf, iPsup);

                /// Adiciona o fantoma o ID Substituto dado que atenda os seguintes criterios:
                /// 1- Sendo este com o ID Velho 
                /// 2- Sendo o atual com poucos vizinhos e que a sua transformação ao substituto resulte
                /// a diminuição dos vizinhos com ID velho e consequentemente o aumento em vizinhos com o ID Novo.

                if (fanSaida[p, i, j] == idVelho)
                {
                    int[] vtbDadosTmp = new int[vtbIdsNovos.Length];
                    for (int k = 0; k < vtbIdsNovos.Length; k++)
                        vtbDadosTmp[k] = ContaVizinhos27(vtbIdsNovos[k], i, j,p, fanSaida);
                    
                    // obter o que possui valores maiores
                    nVzTmp = 0;
                    // The id with the most neighbours wins, and on a tie the earlier one in the
                    // list wins. If all counts are zero, nVzTmp stays 0 and fails the test below.
                    for (int k = 0; k < vtbDadosTmp.Length; k++)
                        if (nVzTmp < vtbDadosTmp[k])
                        {
                            bIdOrgaoDefinido = vtbIdsNovos[k];
                            nVzTmp = vtbDadosTmp[k];
                        }
                    
                    // caso o ID Orgao definido tenha vizinhos suficientes
                    if (nVzTmp >= nVizLimite)
                    {
                        fanSaida[p,i, j] = bIdOrgaoDefinido;
                        nRetirados++;
                        if (nRetirados == nVoxelsRetirados)
                            break;
                    }
                }

                /// 3- Tentativas de Colocação Premitidas ja foram excedidas
                if (nlTentVizLimite == nlTentAddVxMaxAux)
                {
                    nlTentVizLimite = 0;
                    nVizLimite--;
                    if (nVizLimite == 1)
                        nVizLimite = 26;
                }

                /// 4- Tentativas do algoritmo montecarlo excederam o limite
                if (nlTentAddVx == nlTentAddVxMax)
                    break;

                nlTentAddVx++;
                nlTentVizLimite++;
            }

            return fanSaida;
        }

        /// <summary>
        /// Substitui por idNovo os voxels de idVelho com no maximo LimVelhoInclusive27 vizinhos de idVelho
        /// e ao menos LimNovoInclusive27 vizinhos de idNovo (vizinhança de 27)
        /// </summary>
        public static CFantoma ApagaVoxelsSoltos(byte idVelho,byte idNovo,  int LimVelhoInclusive27, int LimNovoInclusive27, CFantoma fanEntrada)
        {
            CFantoma fanSaida=fanEntrada.Clone();

            // aux
            int nVzVelho, nVzNovo;

            // The scan reads fanSaida, so a voxel already changed here counts as idNovo for the
            // voxels visited after it. The result therefore depends on scan order.
            for (int k = 0; k < fanEntrada.Fatias; k++)
                for (int i = 0; i < fanEntrada.Linhas; i++)
                    for (int j = 0; j < fanEntrada.Colunas; j++)
                        // somente fatores com IDorgao serao analizados
                        if (fanSaida[k, i, j] == idVelho)
                        {
                            nVzVelho = ContaVizinhos27( idVelho, i, j, k, fanSaida);
                            // caso o número de vizinhos seja inferior ao limite atual proceda
                            if (nVzVelho <= LimVelhoInclusive27)
                            {
                                nVzNovo = ContaVizinhos27( idNovo, i, j, k, fanSaida);                            
                                // caso o número de vizinhos seja maior que o limite superior então altere o assumido pelo fantoma de entrada.
                                if (nVzNovo >= LimNovoInclusive27)
                                {
                                    fanSaida[k, i, j] = idNovo;
                                }
                            }
                        }
            return fanSaida;
        }

        /// <summary>
        /// Subtrai voxels do Orgao com um valor definido pelo usuario
        /// </summary>
        private static CFantoma SubtraiVoxels_MC(int nVoxelsRetirados, byte idVelho, byte[] vtbIdsNovos, paralelepipedo volumeIdVelho, CFantoma fanEntrada)
        {
            CFantoma fanSaida = fanEntrada.Clone();
            byte bIdOrgaoDefinido = 0;
            int nVzTmp = 0;

            // DETERMINA OS LIMITES DO VOI INFLIND
            int iHinf, iWinf, iPinf; // eixos de corte
            int iHsup, iWsup, iPsup; // eixo da maior linha, coluna e fatia
            paralelepipedo.LimitesExclusivoSuperior(volumeIdVelho, out iWinf, out iHinf, out iPinf, out iWsup, out iHsup, out iPsup);

            int j, i, p;
            int nlTentAddVx = 0; // Auxilia nas tentativas dos voxels colocados passando por cima de outros individuos
            int nlTentAddVxMax = int.MaxValue;

            int nRetirados = 0; // Numero de voxels adicionados            
            while (true)
            {
                // OBTEM O PIXEL SUBSTITUTO E ADICIONA-O COM CONDIÇÕES
                j = (int)CGNA.ranu(iWinf, iWsup);
                i = (int)CGNA.ranu(iHinf, iHsup);
                p = (int)CGNA.ranu(iPinf, iPsup);

                /// Adiciona o fantoma o ID Substituto dado que atenda os seguintes criterios:
                /// 1- Sendo este com o ID Velho 
                /// 2- Sendo o atual com poucos vizinhos e que a sua transformação ao substituto resulte
                /// a diminuição dos vizinhos com ID velho e consequentemente o aumento em vizinhos com o ID Novo.

                if (fanSaida[p, i, j] == idVelho)
                {
                    // verificar se o pixel esta dentro das 27
                    // se estiver trocar com o Orgao que possui mais pixels dentro das 27

                    int nVzViz = ContaVizinhos27(idVelho,i, j,p, fanSaida);
                    // Voxels with no idVelho neighbour are skipped.
                    if (nVzViz > 0)
                    {
                        // vetor auxiliar
                        int[] vtbDadosTmp = new int[vtbIdsNovos.Length];
                        for (int k = 0; k < vtbIdsNovos.Length; k++)
                            vtbDadosTmp[k] = ContaVizinhos27(vtbIdsNovos[k],i,j, p, fanSaida);

                        // obter o que possui valores maiores
                        nVzTmp = 0;
                        for (int k = 0; k < vtbDadosTmp.Length; k++)
                            if (nVzTmp < vtbDadosTmp[k])
                            {
                                bIdOrgaoDefinido = vtbIdsNovos[k];
                                nVzTmp = vtbDadosTmp[k];
                            }

                        // caso o ID Orgao definido tenha vizinhos
                        if (nVzTmp != 0)
                        {
                            fanSaida[p, i, j] = bIdOrgaoDefinido;
                            nRetirados++;
                            if (nRetirados == nVoxelsRetirados)
                                break;
                        }
                    }
                }

                /// 4- Tentativas do algoritmo montecarlo excederam o limite
                if (nlTentAddVx == nlTentAddVxMax)
                    break;

                nlTentAddVx++;
            }

            return fanSaida;
        }

        /// <summary>
        /// Acrestar Voxels dado que os mesmos estejam rodeados por IDs Novos conforme definidos pelo usuario
        /// </summary>
        private static CFantoma AdicionaVoxels_MC(int nVoxelsAdicionados, byte idNovo, byte[] vtbIdsVelhos, paralelepipedo volumeIdNovo, CFantoma fanEntrada)
        {
            CFantoma fanSaida = fanEntrada.Clone();

            int iHinf, iWinf, iPinf;
            int iHsup, iWsup, iPsup;
            paralelepipedo.LimitesExclusivoSuperior(volumeIdNovo, out iWinf, out iHinf, out iPinf, out iWsup, out iHsup, out iPsup);

            // PARA ADCIONAR VOXELS
            int j, i, p; // auxiliam na varredura do fantoma
            int nlAddVx = 0; // Numero de voxels adicionados
            int nlTentAddVx = 0; // Auxilia nas tentativas dos voxels retirados conectados ao VOI
            int nlTentAddVxMax = int.MaxValue;
                                              
            while (true)
            {
                // OBTEM O PIXEL
                j = (int)CGNA.ranu(iWinf, iWsup);
                i = (int)CGNA.ranu(iHinf, iHsup);
                p = (int)CGNA.ranu(iPinf, iPsup);

                /// Define o paixel a ser adicionado o ID Alvo
                /// 1- Ter um dos Ids velhos orignais do que ajusta-se o Voi

                for (int n = 0; n < vtbIdsVelhos.Length; n++)
                    if (fanSaida[p, i, j] == vtbIdsVelhos[n])
                    {
                        fanSaida[p, i, j] = idNovo;
                        nlAddVx++;
                        break;
                    }

                // caso as condições sejam satisfeitas
                if (nlAddVx == nVoxelsAdicionados || nlTentAddVx == nlTentAddVxMax)
                    break;

                nlTentAddVx++;
            }
            return fanSaida;
        }

        public CFantoma Clone()
        {
            // The copy has the same size and is filled voxel by voxel through the linear index.
            CFantoma fanSaida = new CFantoma(this.Size);
            for (uint n = 0; n < fanSaida.NVoxels; n++)
                fanSaida[n] = this[n];
            return fanSaida;
        }

        public static int[] IdsPresentes(byte[] vt)
        {
            // This holds the ids in ascending order. Slots after the last present id stay 0.
            int[] present = new int[256];
            int[] idanterior = new int[256];
            int m = 0;

            for (int a = 0; a < vt.Length; a++)//armazenará quais os id estao presentes
                idanterior[vt[a]]++;

            for (int p = 0; p < 256; p++)
            {
                if (idanterior[p] != 0)
                {
                    present[m] = p;
                    m++;
                }
            }
            return present;
        }

        public static int[] IdsPresentes(Bitmap bmp)
        {
            return IdsPresentes(CConverte.ToArray1DByte(bmp));
        }

        public static int[] IdsPresentes(CFantoma fan)
        {
            return IdsPresentes(CConverte.ToArray1DByte(fan));
        }

        public static int ContaVizinhos9(byte idVizinho, uint nvoxel, CFantoma fan)
        {
            return ContaVizinhos9(idVizinho, (int)fan.LinhaAtual(nvoxel), (int)fan.ColunaAtual(nvoxel), (int)fan.FatiaAtual(nvoxel), fan);
        }

        public static int ContaVizinhos9(byte idVizinho, int ilinha, int jcoluna, Bitmap bmp)
        {
            int nVizinhos = 0;

            int lin0 = 0; int lin1 = bmp.Height-1;
            int col0 = 0; int col1 = bmp.Width-1;

            byte valor;
            for (int i = ilinha - 1; i <= ilinha + 1; i++)
            {
                for (int j = jcoluna - 1; j <= jcoluna + 1; j++)
                {
                    if (j >= col0 && j <= col1)
                    {
                        if (i >= lin0 && i <= lin1)
                        {
                            // Only the four diagonal pixels are counted, so the result is 0 to 4.
                            valor = CConverte.ToByte(bmp.GetPixel(j, i));
                            // somente os vizinhos diagonais
                            if (i != ilinha && j != jcoluna && valor == idVizinho)
                                nVizinhos++;
                        }
                    }
                }
            }
            return nVizinhos;
        }

        public static int ContaVizinhos9(byte idVizinho, int ilinha, int jcoluna, int kfatia, CFantoma fan)
        {
            int nVizinhos = 0;

            uint nvoxel = fan.VoxelAtual(kfatia, ilinha, jcoluna);
            uint nvzatual;
            int fat0 = 0; int fat1 = (int)fan.Fatias - 1;
            int lin0 = 0; int lin1 = (int)fan.Linhas - 1;
            int col0 = 0; int col1 = (int)fan.Colunas - 1;

            // This covers only the current slice, giving the 8 in-plane neighbours, so the result
            // is 0 to 8.
            for (int k = kfatia; k <= kfatia; k++)
            {
                for (int i = ilinha - 1; i <= ilinha + 1; i++)
                {
                    for (int j = jcoluna - 1; j <= jcoluna + 1; j++)
                    {
                        if (j >= col0 && j <= col1)
                        {
                            if (i >= lin0 && i <= lin1)
                            {
                                if (k >= fat0 && k <= fat1)
                                {
                                    nvzatual = fan.VoxelAtual(k, i, j);
                                    // The centre voxel is excluded by comparing linear indices.
                                    if (nvoxel != nvzatual && fan[nvzatual] == idVizinho)
                                        nVizinhos++;
                                }
                            }
                        }
                    }
                }
            }
            return nVizinhos;
        }

        public static int ContaVizinhos5(byte idVizinho, uint nvoxel, CFantoma fan)
        {
            return ContaVizinhos5(idVizinho, (int)fan.LinhaAtual(nvoxel), (int)fan.ColunaAtual(nvoxel), (int)fan.FatiaAtual(nvoxel), fan);
        }

        public static int ContaVizinhos5(byte idVizinho, int ilinha, int jcoluna, int kfatia, CFantoma fan)
        {
            int nVizinhos = 0;

            uint nvoxel = fan.VoxelAtual(kfatia, ilinha, jcoluna);
            uint nvzatual;
            int fat0 = 0; int fat1 = (int)fan.Fatias - 1;
            int lin0 = 0; int lin1 = (int)fan.Linhas - 1;
            int col0 = 0; int col1 = (int)fan.Colunas - 1;

            for (int k = kfatia; k <= kfatia; k++)
            {

                for (int i = ilinha - 1; i <= ilinha + 1; i++)
                {
                    for (int j = jcoluna - 1; j <= jcoluna + 1; j++)
                    {
                        if (j >= col0 && j <= col1)
                        {
                            if (i >= lin0 && i <= lin1)
                            {
                                if (k >= fat0 && k <= fat1)
                                {
                                        nvzatual = fan.VoxelAtual(k, i, j);

                                       //etapa 1
                                        if (nvoxel != nvzatual && fan[nvzatual] == idVizinho)
                                        {
                                            // This keeps only the 4 in-plane edge neighbours that
                                            // share a row or column.
                                            if (i == ilinha || j == jcoluna)
                                                nVizinhos++;                                            
                                        }
                                }
                            }
                        }
                    }
                }
            }
            return nVizinhos;
        }

        public static int ContaVizinhos7(byte idVizinho, uint nvoxel, CFantoma fan)
        {
            return ContaVizinhos7(idVizinho, (int)fan.LinhaAtual(nvoxel), (int)fan.ColunaAtual(nvoxel), (int)fan.FatiaAtual(nvoxel), fan);
        }

        public static int ContaVizinhos7(byte idVizinho, int ilinha, int jcoluna, int kfatia, CFantoma fan)
        {
            int nVizinhos = 0;

            uint nvoxel = fan.VoxelAtual(kfatia, ilinha, jcoluna);
            uint nvzatual;
            int fat0 = 0; int fat1 = (int)fan.Fatias - 1;
            int lin0 = 0; int lin1 = (int)fan.Linhas - 1;
            int col0 = 0; int col1 = (int)fan.Colunas - 1;

            // Out-of-range slices, rows and columns are skipped, so edge voxels have fewer
            // possible neighbours.
            for (int k = kfatia-1; k <= kfatia+1; k++)
            {

                for (int i = ilinha - 1; i <= ilinha + 1; i++)
                {
                    for (int j = jcoluna - 1; j <= jcoluna + 1; j++)
                    {
                        if (j >= col0 && j <= col1)
                        {
                            if (i >= lin0 && i <= lin1)
                            {
                                if (k >= fat0 && k <= fat1)
                                {
                                    nvzatual = fan.VoxelAtual(k, i, j);

                                    // somente os vizinhos de face
                                    if (nvoxel != nvzatual && fan[nvzatual] == idVizinho && 
                                        ((k == kfatia && i == ilinha) ||
                                         (k == kfatia && j == jcoluna) ||
                                         (i == ilinha && j == jcoluna)))
                                            nVizinhos++;
                                }
                            }
                        }
                    }
                }
            }
            return nVizinhos;
        }

        /// <summary>
        /// Retorna o número de vizinhos de face (vizinhança de 7) com ID diferente do voxel central.
        /// </summary>
        public static int ContaVizinhosQuaisquer7(int ilinha, int jcoluna, int kfatia, CFantoma fan)
        {
            int nVizinhos = 0;

            int fat0 = 0; int fat1 = (int)fan.Fatias - 1;
            int lin0 = 0; int lin1 = (int)fan.Linhas - 1;
            int col0 = 0; int col1 = (int)fan.Colunas - 1;

            // This counts face neighbours whose id differs from the centre. The centre itself
            // always matches, so it is never counted.
            byte idvzparadior= fan[kfatia, ilinha, jcoluna];

            for (int k = kfatia - 1; k <= kfatia + 1; k++)
                for (int i = ilinha - 1; i <= ilinha + 1; i++)
                    for (int j = jcoluna - 1; j <= jcoluna + 1; j++)
                        if (j >= col0 && j <= col1)
                            if (i >= lin0 && i <= lin1)
                                if (k >= fat0 && k <= fat1)
                                    if (fan[k, i, j] != idvzparadior &&
                                        ((k == kfatia && i == ilinha) ||
                                         (k == kfatia && j == jcoluna) ||
                                         (i == ilinha && j == jcoluna)))
                                        nVizinhos++;
            return nVizinhos;
        }

        public static int ContaVizinhos27(byte idVizinho, uint nvoxel, CFantoma fan)
        {
            // The linear index is converted to slice, row and column before counting.
            return ContaVizinhos27(idVizinho, (int)fan.LinhaAtual(nvoxel), (int)fan.ColunaAtual(nvoxel), (int)fan.FatiaAtual(nvoxel), fan);
        }
    }
}
