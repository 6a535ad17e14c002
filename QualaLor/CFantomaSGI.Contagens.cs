using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace QualaLor
{
    public partial class CFantomaSGI : CFantomaBASE
    {
        #region "Métodos auxiliares ao método SalvaSGI: SalvaTextoIdContagemFrequencia"

        /// <summary>
        /// Este método salva texto com contagens de frequências (número de voxels) para os valores de id
        /// não nulos.
        /// </summary>
        /// <param name="bImprimirContagemNula">se registo com contagem nula deve ser salvo</param>
        /// <param name="strNomeCompletoSaida">nome do arquivo texto de saída</param>
        /// <returns>número de voxels não nulos contabilizados no fantoma</returns>
        public int SalvaTextoIdContagemFrequencia( bool bImprimirContagemNula, string strNomeCompletoSaida)
        { // módulo implementado em 13/12/2016        
          // feito teste 20 vezes em 11/1/2016.
            System.Drawing.Point[] vtPtr = ContaVoxels(false);

            // ContaVoxels(false) leaves out id 0 and every id with no voxel, so the sum of Y is
            // the number of nonzero voxels. On an all-zero volume the array is empty and the
            // division below never runs.
            int NVoxels = (int)CPointCollection.ToCPointCollection(vtPtr).ToDouble(false, CMatematica.Soma);

            StreamWriter writer = CListString.CriaEscritorArquivoTexto(strNomeCompletoSaida);
            int Ymax = CEstatistica.Maximo(vtPtr, false);
            string strDYmax = CStringMistas.StrDnMax(Ymax);
            string str;
            for (int i = 0; i < vtPtr.Length; i++)
            {
                // Each line has three fields. The first is the id padded to three digits by D3 (7
                // gives 007). The second is the count, formatted with strDYmax. The third is the
                // share of nonzero voxels in E3 with the current culture: 50 of 200 gives
                // 2.500E-001.
                str = string.Format("{0} {1} {2}", vtPtr[i].X.ToString("D3"), vtPtr[i].Y.ToString(strDYmax),
                                          ((double)vtPtr[i].Y / NVoxels).ToString("E3"));
                if (bImprimirContagemNula == true)
                {
                    writer.WriteLine(str);
                }
                else
                {
                    if (vtPtr[i].Y != 0)
                    {
                        writer.WriteLine(str);
                    }
                }
            }

            writer.Flush();
            writer.Close();
            // Returns the local count of nonzero voxels; inside this method it hides the NVoxels
            // property.
            return NVoxels;
        }
        /// <summary>
        /// Writes one line per voxel of IdContado between the limits from
        /// ObtemLimitesInclusiveSuperior: its linear index and its neighbour count. Each column is
        /// formatted from the largest value in that column.
        /// </summary>
        public void SalvaTextoIdContagemFreqViz(bool bImprimirContagemNula, byte IdContado, string strNomeCompletoSaida)
        { // feito teste 20 vezes em 11/1/2016.
            StreamWriter writer = CListString.CriaEscritorArquivoTexto(strNomeCompletoSaida);
            // método desenvolvido em 9/12/2016
            List<Point> listPontos = ContaVoxels_NFreqViz(IdContado);

            Point maximos = CEstatistica.Maximos(listPontos);
            string strDXmax = CStringMistas.StrDnMax(maximos.X);
            string strDYmax = CStringMistas.StrDnMax(maximos.Y);
            string str;
            for (int i = 0; i < listPontos.Count; i++)
            {
                str = string.Format("{0} {1}", listPontos[i].X.ToString(strDXmax), listPontos[i].Y.ToString(strDYmax));
                if (bImprimirContagemNula == true)
                {
                    writer.WriteLine(str);
                }
                else
                {
                    if (listPontos[i].Y != 0)
                    {
                        writer.WriteLine(str);
                    }
                }
            }

            writer.Flush();
            writer.Close();
        }

        /// <summary>
        /// Método para retornar a frequência de registros contendo a quantidade de clusters na linha. 
        /// </summary>
        /// <param name="idClusters"> id dos objetos definindo os clusters</param>
        /// <returns>em cada registro a variável X corresponde ao tamanho do cluster e a variável Y
        /// corresponde a frequência percentual deste tamanho entre os clusters de id idClusters no fantoma.
        /// </returns>
        public CPointCollection ContaClusters(byte idClusters)
        {
            // Counts runs of equal ids in the linear scan order: column, then row, then slice. A
            // run is not cut at the end of a row or slice, because the inner loop carries coluna
            // into the next linha and fatia. So a run that ends one row and goes on at the start
            // of the next counts as one cluster. Only runs whose id equals idClusters are kept.
            List<int> vtClusters = new List<int>();// variável temporária, depois é convertida em CPointCollection
            // Pesquisa direcionada ao clusters de id idClusters.
            byte idClusterAtual, idCluster = 0;
            int countDon;
            int fatia = 0, linha = 0, coluna = 0;
            while (fatia < Fatias)
            {
                while (linha < Linhas)
                {
                    while (coluna < Colunas)
                    {
                        idClusterAtual = this[fatia, linha, coluna];
                        countDon = 0;
                        // Only this loop moves the position. The outer while loops end only
                        // through the break at the last voxel, which sets fatia to Fatias and
                        // linha and coluna to their limits.
                        while (idClusterAtual == this[fatia, linha, coluna])
                        {
                            idCluster = this[fatia, linha, coluna];
                            countDon++;
                            coluna++;
                            if (coluna > Colunas - 1)
                            {
                                linha++;
                                coluna = 0;
                                if (linha > Linhas - 1)
                                {
                                    fatia++;
                                    linha = 0;
                                    if (fatia > Fatias - 1)
                                    {
                                        linha = Linhas;
                                        coluna = Colunas;
                                        break;
                                    }
                                }
                            }
                        }
                        // idCluster holds the id of the run just measured, so this tallies that
                        // run and not the voxel that ended it.
                        if (idCluster == idClusters)
                        {
                            vtClusters.Add(countDon);
                        }
                    }
                }
            }
            // Bins hold run sizes 1 to Colunas. A longer run can only come from crossing rows; it
            // matches no bin and is left out of both the bins and totalClustersIdo.
            System.Windows.Point[] vtPtrContagemClusters = new System.Windows.Point[Colunas];
            for (int i = 0; i < vtPtrContagemClusters.Length; i++)
            {
                vtPtrContagemClusters[i] = new System.Windows.Point(i + 1, 0);
            }

            double totalClustersIdo = 0.0;

            for (int i = 0; i < vtClusters.Count; i++)
            {
                for (int j = 0; j < vtPtrContagemClusters.Length; j++)
                {
                    if (vtClusters[i] == vtPtrContagemClusters[j].X)
                    {
                        totalClustersIdo++;
                        vtPtrContagemClusters[j].Y = vtPtrContagemClusters[j].Y + 1;
                        break;
                    }
                }
            }

            CPointCollection ptrContagemClusters = new CPointCollection();
            for (int j = 0; j < vtPtrContagemClusters.Length; j++)
            {
                // Empty bins are dropped, and Y becomes a percentage of the runs that were binned:
                // 3 runs of size 2 among 12 binned runs gives 25. With no run of idClusters the
                // collection is empty and no division happens.
                if (vtPtrContagemClusters[j].Y != 0)
                {
                    ptrContagemClusters.Add(new System.Windows.Point(vtPtrContagemClusters[j].X,
                                           vtPtrContagemClusters[j].Y * 100.0 / totalClustersIdo));
                }
            }
            return ptrContagemClusters;
        }


        /// <summary>
        /// Returns three histograms in a fixed order. Element 0 comes from this volume, 1 from the
        /// copy made by TrocarColunasPorLinhas, and 2 from the copy made by TrocarColunasPorFatias.
        /// The bins of each are bounded by the Colunas of the volume scanned.
        /// </summary>
        public CPointCollection[] ContaClusters_CLF(byte idClusters)
        {
            CPointCollection ptrLinhas = ContaClusters(idClusters);

            CFantomaSGI fantomaTemp = TrocarColunasPorLinhas();
            CPointCollection ptrColunas = fantomaTemp.ContaClusters(idClusters);

            fantomaTemp = TrocarColunasPorFatias();
            CPointCollection ptrFatias = fantomaTemp.ContaClusters(idClusters);

            return new CPointCollection[] { ptrLinhas, ptrColunas, ptrFatias };
        }

        /// <summary>
        /// Obtém contagem de voxels de dado id, que estão em um volume delimitado.
        /// </summary>
        /// <param name="id">a ser considerado</param>
        /// <param name="volumeId">delimitado pelos objetos dados por valor de id</param>
        public int ContaVoxels(byte id, VolumeOfInterest volumeId)
        {
            // All three bounds are inclusive here.
            int NVoxels = 0;
            for (int i = volumeId.Fmin; i <= volumeId.FmaxInclusive; i++)
            {
                for (int j = volumeId.Lmin; j <= volumeId.LmaxInclusive; j++)
                {
                    for (int k=volumeId.Cmin;k<= volumeId.CmaxInclusive;k++)
                    if (this[i,j,k]== id) NVoxels++;
                }
            }
            return NVoxels;
        }

        /// <summary>
        /// Este método conta tipos em fatia sem uso do volume. Devolve os tipos que ocorrem de 0 a 255,
        ///  mesmo que sua ocorrência seja nula.
        /// </summary>
        /// <param name="bRetornarContagemNula">para true inclui registros de contagem nula</param>
        /// <param name="fatiaParaContagem">numeração do CLF</param>
        /// <returns>array unidimensional em que cada ponto contém a variável X do id e a variável id
        /// do número de vezes em que o pixel deste id é encontrado. </returns>        
        public System.Windows.Point[] ContaVoxels(bool bRetornarContagemNula,int fatiaParaContagem)
        {
            // Gets all 256 ids for the slice. Without zero counts, one pass sizes the result and a
            // second copies the nonzero entries, keeping ascending id order.
            System.Windows.Point[] vtUY00 = ContaVoxels(fatiaParaContagem);
            if (bRetornarContagemNula)
            {
                return vtUY00;
            }            
            List<int> vtY = new List<int>();
            for (int i = 0; i < vtUY00.Length; i++)
            {
                if (vtUY00[i].Y != 0) vtY.Add((int)vtUY00[i].Y);
            }
            System.Windows.Point[] vtBi2d = new System.Windows.Point[vtY.Count];            
            int n = 0;
            for(int i=0;i< vtUY00.Length; i++)
            {
                if (vtUY00[i].Y != 0) vtBi2d[n++] = vtUY00[i];
            }
            return vtBi2d;
        }

        /// <summary>
        /// Este método conta tipos no fantoma. Devolve os tipos que ocorrem, excluindo
        /// os registros de contagem nula. 
        /// </summary>
        /// <param name="bContarId0">passar true para contar e false para não contar o id 0</param>
        /// <returns>array unidimensional em que cada ponto contém a variável X do id e a variável id
        /// do número de vezes em que o pixel deste id é encontrado. </returns>
        public CPointCollection ObtemColecaoPtr2dIdsContagens(bool bContarId0)
        {
            System.Drawing.Point[] vtPtr;
            vtPtr = this.ContaVoxels(bContarId0);
            return CPointCollection.ToCPointCollection(vtPtr);
        }

        /// <summary>
        /// Método auxiliar indispensável.
        /// </summary>
        /// <param name="bContarId0">passar true para contar e false para não contar o id 0</param>
        /// <returns></returns>
        public System.Drawing.Point[] ContaVoxels(bool bContarId0)
        {
            // The table has one entry per byte value, with X equal to the id. When id 0 is not
            // counted, entry 0 stays (0,0) and the search starts at 1. Voxels of id 0 then match
            // nothing, and the entry is dropped with the other zero counts. The result never holds
            // zero counts.
            int i;
            int nInicial;
            if (!bContarId0) nInicial = 1;
            else nInicial = 0;
            System.Drawing.Point[] vtBi2d = new System.Drawing.Point[256];
            for(i=nInicial;i<vtBi2d.Length;i++)
            {
                vtBi2d[i] = new System.Drawing.Point(i, 0);
            }
            for( i=0;i<NVoxels;i++)
            {
                for (int j=nInicial;j<vtBi2d.Length;j++)
                {
                    // Entry j has X equal to j, so the match is always at the index equal to the
                    // voxel's id.
                    if(this[i]==vtBi2d[j].X)
                    {
                        vtBi2d[j].Y++;
                        break;
                    }
                }
            }
            List<System.Drawing.Point> vtBi2dFinal = new List<Point>();
            for (i = 0; i < vtBi2d.Length; i++)
            {
                if (vtBi2d[i].Y != 0) vtBi2dFinal.Add(vtBi2d[i]);
            }
            return CConverteWF.ToArray1DPointWF(vtBi2dFinal);
        }

        /// <summary>
        /// Counts only the ids given, in the given order, with zero counts kept. Voxels of other
        /// ids are ignored. A repeated id gets its count only in its first entry, because of the
        /// break.
        /// </summary>
        public System.Drawing.Point[] ContaVoxels(byte[] vtbIdsParaContagens)
        {
            int i;            
            System.Drawing.Point[] vtBi2d = new System.Drawing.Point[vtbIdsParaContagens.Length];
            for (i = 0; i < vtBi2d.Length; i++)
            {
                vtBi2d[i] = new System.Drawing.Point(vtbIdsParaContagens[i], 0);
            }
            for (i = 0; i < NVoxels; i++)
            {
                for (int j = 0; j < vtBi2d.Length; j++)
                {
                    if (this[i] == vtBi2d[j].X)
                    {
                        vtBi2d[j].Y++;
                        break;
                    }
                }
            }
            return vtBi2d;
        }

        /// <summary>
        /// Conta frequência de vizinhança dos 27 voxels no id de contagem.
        /// </summary>
        /// <param name="idContado">id dos tipos para contagem de frequência</param>
        /// <returns>lista em que cada item pertence a X=posição do voxel e Y=número de vizinhos
        /// deste voxel com o idContado.</returns>
        public List<Point> ContaVoxels_NFreqViz(byte idContado)
        { // Método desenvolvido em 9/12/2016
            // X is the linear voxel index and Y what ContaVizinhos27 returns for it. Only voxels
            // of idContado inside the limits are listed, in index order.
            int inicial_Inclusive, final_Inclusive;
            ObtemLimitesInclusiveSuperior(idContado, out inicial_Inclusive, out final_Inclusive);
            List<Point> vtBi2d = new List<Point>();
            int vizn;
            for (int i = inicial_Inclusive; i <= final_Inclusive; i++)
            {
                if (this[i] == idContado)
                {
                    vizn = ContaVizinhos27(idContado, i);                    
                    vtBi2d.Add(new Point(i, vizn));
                }
            }
            return vtBi2d;                
        }

        /// <summary>
        /// Both bounds are linear indices and both are inclusive.
        /// </summary>
        public int ContaVoxels(byte idContado, int NVoxelmin, int NVoxelmaxInclusive)
        {
            int NVoxels = 0;
            for (int i = NVoxelmin; i <= NVoxelmaxInclusive; i++)
            {
                if (this[i] == idContado) NVoxels++;
            }
            return NVoxels;
        }

        public int ContaVoxels_EmRegiao(byte idContado)
        {
            int inicial_Inclusive, final_Inclusive;
            ObtemLimitesInclusiveSuperior(idContado, out inicial_Inclusive, out final_Inclusive);
            return this.ContaVoxels(idContado, inicial_Inclusive, final_Inclusive);
        }

        public System.Drawing.Point[] ContaVoxels_EmRegiao(byte[] vtbIdsParaContagem,VolumeOfInterest volumeContendoIds)
        {
            int NVoxelmin, NVoxelmaxInclusive;
            // Every voxel whose linear index lies between the two limits is examined; those whose
            // row or column lies outside the box are not counted.
            this.ObtemLimitesInclusiveSuperior(volumeContendoIds,out NVoxelmin, out NVoxelmaxInclusive);            
            System.Drawing.Point[] vtPtr = new System.Drawing.Point[vtbIdsParaContagem.Length];
            for (int i = 0; i < vtPtr.Length; i++)
            {
                vtPtr[i] = new System.Drawing.Point(vtbIdsParaContagem[i], 0);
            }

            for (int i = NVoxelmin; i <= NVoxelmaxInclusive; i++)
            {
                for (int j=0;j<vtbIdsParaContagem.Length;j++) 
                if (this[i] == vtPtr[j].X && ColunaAtual(i) >= volumeContendoIds.Cmin && ColunaAtual(i) <= volumeContendoIds.CmaxInclusive && LinhaAtual(i) >= volumeContendoIds.Lmin && LinhaAtual(i) <= volumeContendoIds.LmaxInclusive)
                {
                    vtPtr[j].Y++;
                    break;
                }
            }
            return vtPtr;
        }

        #endregion

        #region "Contagem de voxels em imagens MR"
        /// <summary>
        /// Keeps the entries from ContaPixels whose X differs from idFundo.
        /// </summary>
        public static CPointCollection ContaVoxels(bool bRetornarContagemNula, bool bUsarTabelaCoresSistema, byte idFundo, CBitmap cbmp)
        {
            //método desenvolvido em 21/09/2016
            CPointCollection ptrColecao = cbmp.ContaPixels(bRetornarContagemNula, bUsarTabelaCoresSistema);

            CPointCollection ptrColecaoApagarId0 = new CPointCollection(ptrColecao.Count - 1);

            for (int i = 0; i < ptrColecao.Count; i++)
            {
                if (ptrColecao[i].X != idFundo) ptrColecaoApagarId0.Add(ptrColecao[i]);
            }
            return ptrColecaoApagarId0;
        }

        /// <summary>
        /// Conta quantas vezes cada id 0..255 ocorre no corte em particular dado.
        /// </summary>
        /// <param name="fatiaParaContagem"></param>
        /// <returns></returns>
        public System.Windows.Point[] ContaVoxels(int fatiaParaContagem)
        {
            // X holds the id as a double. Every id from 0 to 255 is present, zero counts included.
            // VoxelAtual supplies the linear index of each position in the slice.
            int i;
            System.Windows.Point[] vtBi2d = new System.Windows.Point[256];
            for (i = 0; i < vtBi2d.Length; i++)
            {
                vtBi2d[i] = new System.Windows.Point((double)i, 0.0);
            }
            for (i = 0; i < Linhas; i++)
            {
                for (int j = 0; j < Colunas; j++)
                {
                    int pos = VoxelAtual(fatiaParaContagem, i, j);
                    for(int k=0;k<vtBi2d.Length;k++)
                    {
                        if(this[pos]==vtBi2d[k].X)
                        {
                            vtBi2d[k].Y++;
                            break;
                        }
                    }
                }
            }
            return vtBi2d;
        }
        #endregion

        #region Processamento de imagem CFantomaBASE
        /// <summary>
        /// Este método é usado para conectar voxel de id novo isolado em voxel de id velho. O objetivo é
        /// não perder voxels de id novo quando se usa erosão, que os isole.        
        /// </summary>
        /// <returns>fanato médico resultante</returns>
        public CFantomaSGI ConectaVoxelIsolado(byte idNovo,byte idVelho)
        { // em 23 de dezembro de 2014.            
            // Works on a clone and reads neighbours from it, so voxels turned into idNovo earlier
            // in the scan count as neighbours for later ones. The result depends on the state of
            // RandomGenerator.randNativo.
            CFantomaSGI fanatoResult = Clone();
            for (int k = 0; k < Fatias; k++)
            {
                for (int j = 0; j < Linhas; j++)
                {
                    for (int i = 0; i < Colunas; i++)
                    {
                        if (fanatoResult[k, j, i] == idNovo)
                        {                            
                            // ContaVizinhos27 takes linha, coluna and fatia in that order, unlike
                            // the indexer's fatia, linha, coluna. Only idNovo voxels for which it
                            // returns 0 are treated.
                            int vizn27 = fanatoResult.ContaVizinhos27(idNovo, j, i, k);
                            if (vizn27 == 0)
                            {
                                // Aplica um celular para conectar
                                // este voxel com id idNovo em alguns voxels de id id velho.
                                // Isso vai tornar improvável esse voxel ser apagado durante o processo de eliminar voxels
                                // de dado id.
                                int direção = RandomGenerator.randNativo.Next(1, 7);//nova direção é um valor de 1 a 6.
                                // Next(1, 7) never returns 7, so the direction is 1 to 6: one axis
                                // and one sense, tried once per voxel.
                                int n;
                                if (direção == 1)//procurando voxel de mesmo i menor
                                {
                                    n = i - 1;//procurando voxel de mesmo id ao longo do mesmo eixo ao longo de menores valores
                                    // The walk turns consecutive idVelho voxels into idNovo and
                                    // stops at the first other id. Index 0 is never changed on
                                    // decreasing walks, and the last index is never changed on
                                    // increasing ones. If the first step is not idVelho, the voxel
                                    // stays as it was.
                                    while (n > 0)//de i e conectando a este voxel isolado, desde que esteja dentro do retângulo
                                    {
                                        if (fanatoResult[k, j, n] == idVelho)//da imagem.
                                            fanatoResult[k, j, n] = idNovo;
                                        else break;
                                        n--;
                                    }
                                }
                                else if (direção == 2)//procurando voxel de mesmo i maior
                                {
                                    n = i + 1;//procurando voxel de mesmo id ao longo do mesmo eixo ao longo de maiores valores
                                    while (n < Colunas - 1)//de i e conectando a este voxel isolado, desde que esteja dentro do retângulo
                                    {
                                        if (fanatoResult[k, j, n] == idVelho)//da imagem.
                                            fanatoResult[k, j, n] = idNovo;
                                        else break;
                                        n++;
                                    }
                                }
                                else if (direção == 3)//procurando voxel de mesmo j menor
                                {
                                    n = j - 1;//procurando voxel de mesmo id ao longo do mesmo eixo ao longo de menores valores
                                    while (n > 0)//de j e conectando a este voxel isolado, desde que esteja dentro do retângulo
                                    {
                                        if (fanatoResult[k, n, i] == idVelho)//da imagem.
                                            fanatoResult[k, n, i] = idNovo;
                                        else break;
                                        n--;
                                    }
                                }
                                else if (direção == 4)//procurando voxel de mesmo j maior
                                {
                                    n = j + 1;//procurando voxel de mesmo id ao longo do mesmo eixo ao longo de maiores valores
                                    while (n < Linhas - 1)//de j e conectando a este voxel isolado, desde que esteja dentro do retângulo
                                    {
                                        if (fanatoResult[k, n, i] == idVelho)//da imagem.
                                            fanatoResult[k, n, i] = idNovo;
                                        else break;
                                        n++;
                                    }
                                }
                                else if (direção == 5)//procurando voxel de mesmo k menor
                                {
                                    n = k - 1;//procurando voxel de mesmo id ao longo do mesmo eixo ao longo de menores valores
                                    while (n > 0)//de k e conectando a este voxel isolado, desde que esteja dentro do retângulo
                                    {
                                        if (fanatoResult[n, j, i] == idVelho)//da imagem.
                                            fanatoResult[n, j, i] = idNovo;
                                        else break;
                                        n--;
                                    }
                                }
                                else//procurando voxel de mesmo k maior 
                                {
                                    n = k + 1;
                                    while (n < Fatias - 1)//procurando voxel de mesmo id ao longo do mesmo eixo ao longo de maiores valores
                                    {//de k e conectando a este voxel isolado, desde que esteja dentro do retângulo
                                        if (fanatoResult[n, j, i] == idVelho)//da imagem.
                                            fanatoResult[n, j, i] = idNovo;
                                        else break;
                                        n++;
                                    }
                                }
                            }
                        }

                    }

                }
            }
            return fanatoResult;
        }
         #endregion

        #region Contagem de voxels de algum id
        /// <summary>
        /// Este método conta número de voxels de dado id
        /// </summary>        
        /// <returns>número de voxels do id em questão sendo contados no fantano_médico.</returns>
        public int ContaVoxels(byte idASerContado)
        {//método desenvolvido em 1 de julho de 2015.
            int NVoxelsId = 0;
            for (int i = 0; i < NVoxels; i++)
            {
                if (this[i] == idASerContado) NVoxelsId++; 
            }
            return NVoxelsId;
        }

        /// <summary>
        /// Conta as faces de contato entre voxels de id idOT e voxels vizinhos de id idMO.
        /// </summary>
        /// <param name="idOT"></param>
        /// <param name="idMO"></param>
        /// <returns></returns>
        public int ContaVoxelsBSC(byte idOT, byte idMO)
        { // desenvolvido em 9/10/2014.            
            // Counts faces, not voxels. Each idOT voxel adds one for every idMO voxel among its
            // six face neighbours, so one idMO voxel touching two idOT voxels counts twice.
            // Positions outside the volume add nothing.
            int countII = 0;
            for (int fatia = 0; fatia < Fatias; fatia++)
            {
                // The names are swapped relative to the axes: coluna runs over Linhas and linha
                // over Colunas. The indexer still receives fatia, row, column.
                for (int coluna = 0; coluna < Linhas; coluna++)
                {
                    for (int linha = 0; linha < Colunas; linha++)
                    {
                        if (this[fatia, coluna, linha] == idOT)
                        {
                            if (fatia > 0)
                            {
                                if (this[fatia - 1, coluna, linha] == idMO) countII++;
                            }
                            if (fatia < Fatias - 1)
                            {
                                if (this[fatia + 1, coluna, linha] == idMO) countII++;
                            }
                            if (coluna > 0)
                            {
                                if (this[fatia, coluna - 1, linha] == idMO) countII++;
                            }
                            if (coluna < Linhas - 1)
                            {
                                if (this[fatia, coluna + 1, linha] == idMO) countII++;
                            }
                            if (linha > 0)
                            {
                                if (this[fatia, coluna, linha - 1] == idMO) countII++;
                            }
                            if (linha < Colunas - 1)
                            {
                                if (this[fatia, coluna, linha + 1] == idMO) countII++;
                            }
                        }
                    }
                }
            }
            return countII;
        }

        public int ContaVoxelsOT_E_CalculaPercOT(byte idOT, out double percOT)
        {
            int count = ContaVoxels(idOT);
            // For example, 50 of 1000 voxels gives 5.0. The product is a double, so an empty
            // volume yields NaN rather than an exception.
            percOT = 100.0 * count / NVoxels;
            return count;
        }

        public int ContaVoxelsBSC_E_CalculaPercBSC(byte idOT, byte idMO, out double percBSC)
        {
            int count = ContaVoxelsBSC(idOT, idMO);
            // Divides a face count by the number of voxels. Each voxel adds at most 6, so the
            // figure can pass 100.
            percBSC = 100.0 * count / NVoxels;
            return count;
        }

        /// <summary>
        /// Conta voxels de dado id na região 3D definida pelas linhas da planilha.
        /// </summary>
        /// <param name="plh">planilha com origem, tamanho da região e id a ser contado</param>
        /// <param name="idContado">retorna o id contado</param>
        /// <returns>número de voxels do id na região</returns>
        public int ContaId_Regiao3D_Plh(Planilha plh, out byte idContado)
        {
            // Reads three rows of listaSaida. Row 0, cells 1 to 3, gives the origin; row 1, cells
            // 1 to 3, gives the size; row 2, cell 1, gives the id. The loops use exclusive upper
            // bounds.
            CLinhaWF linhaWF = plh.listaSaida[0] as CLinhaWF;
            System.Windows.Media.Media3D.Point3D ptoOrigem = linhaWF.ToPoint3D(1, 2, 3);
            linhaWF = plh.listaSaida[1] as CLinhaWF;
            Szi3D szi3dTamanho = linhaWF.ToSzi3D(1, 2, 3);
            VolumeOfInterest voi = new VolumeOfInterest(ptoOrigem, szi3dTamanho);
            linhaWF = plh.listaSaida[2] as CLinhaWF;
            idContado = CConverteMistas.ToByte(linhaWF[1]);
            int count = 0;
            for (int fatia = voi.Fmin; fatia < voi.FmaxExclusivo; fatia++)
            {
                for (int linha = voi.Lmin; linha < voi.LmaxExclusivo; linha++)
                {
                    for (int coluna = voi.Cmin; coluna < voi.CmaxExclusivo; coluna++)
                        if (this[fatia, linha, coluna] == idContado) count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Number of distinct ids present, leaving out 0.
        /// </summary>
        public int ContaOrgaosSemOFundo()
        {
            List<byte> listIds = ObtemListIdsOrdenados(false);
            return listIds.Count;
        }

        #endregion
        #region Métodos para retornar ids vizinhos
        /// <summary>
        /// Obtém ids dos seis voxels vizinhos de dado voxel central nas três direções do fantoma.
        /// </summary>
        /// <param name="idFundo">id a ser considerado quando o voxel não está no fantoma</param>        
        /// <param name="szi3dCLFPosicaoAtual0">posição do voxel atual em vista CLF indexado 0.</param>
        /// <param name="idXmin">retorna id na vizinhança de índice menor</param>
        /// <param name="idXmax">retorna id na vizinhança de índice maior</param>
        /// <param name="idYmin">retorna id na vizinhança vertical superior</param>
        /// <param name="idYmax">retorna id na vizinhança vertical inferior</param>
        /// <param name="idZmin">retorna id na vizinhança da fatia inferior</param>
        /// <param name="idZmax">retorna id na vizinhança da fatia superior</param>
        public void ObtemIdsVizinhos7(byte idFundo, Szi3D szi3dCLFPosicaoAtual0,
                                      out byte idXmin, out byte idXmax,
                                      out byte idYmin, out byte idYmax,
                                      out byte idZmin, out byte idZmax)
        {
            // Szi3D carries a position here, not a size. A neighbour outside the volume reads as
            // idFundo, so a border voxel reports the background on that side.
            int fatia = szi3dCLFPosicaoAtual0.Fatias;
            int linha = szi3dCLFPosicaoAtual0.Linhas;
            int coluna = szi3dCLFPosicaoAtual0.Colunas;
            idXmin = (coluna > 0) ? this[fatia, linha, coluna - 1] : idFundo;
            idXmax = (coluna < this.Colunas - 1) ? this[fatia, linha, coluna + 1] : idFundo;
            idYmin = (linha > 0) ? this[fatia, linha - 1, coluna] : idFundo;
            idYmax = (linha < this.Linhas - 1) ? this[fatia, linha + 1, coluna] : idFundo;
            idZmin = (fatia > 0) ? this[fatia - 1, linha, coluna] : idFundo;
            idZmax = (fatia < this.Fatias - 1) ? this[fatia + 1, linha, coluna] : idFundo;
        }
        #endregion
        #region "Métodos para calcular tamanho de cluster"
        /// <summary>
        /// Método para obter o tamanho do cluster mapeado no array 1d do fantoma
        /// </summary>
        /// <param name="idAtual">id de voxels a ser pesquisado</param>
        /// <param name="nInicialInclusive">índice inicial no fantoma para começar a pesquisa</param>
        /// <returns>número de voxels do cluster</returns>
        public int ObtemTamanhoCluster(byte idAtual, int nInicialInclusive)
        {
            // Counts equal ids from the start index in linear order. Returns 0 if the start voxel
            // differs from idAtual, and stops at the last voxel.
            int tamanho = 0;            
            for (int n = nInicialInclusive; n < NVoxels; n++)
            {
                if (idAtual == this[n]) tamanho++;
                else
                {
                    break;
                }                
            }
            return tamanho;
        }

        /// <summary>
        /// Este método retorna o tamanho do cluster e atualiza a coordenada do voxel definindo alterações
        /// segundo a variação segundo I,J ou K do fantoma.
        /// </summary>
        /// <param name="idAtual">id do cluster sendo pesquisado</param>
        /// <param name="i">linha idnexada 0 da posição atual</param>
        /// <param name="j">coluna indexada 0 da posição atual</param>
        /// <param name="k">fatia indexada 0 da posição atual</param>
        /// <param name="enumVariarAoLongoDe">dimensão apara caminhar</param>
        /// <param name="bEClusterInterno">true o final do cluste encontrado internamente, false o final do cluster 
        /// foi atingido antes de encontrar id diferente de idAtual</param>
        /// <returns>alterada posição apenas segundo dado enumerador importante para evitar procura de cluster
        /// em onde já foi processado, se eClusterInterno é true. Retorna valor alterado da coordenada e
        /// em tamCluster tamanho do cluster encontrado.</returns>
        public int ObtemTamanhoClusterEAtualizaCoordenada(byte idAtual,int i, int j, int k, 
            EnumNomesDimensoesFantoma enumVariarAoLongoDe,out bool bEClusterInterno, out int tamCluster)
        {
            // Walks along one axis from (k, i, j), where i is the row, j the column and k the
            // slice, and returns the coordinate just past the run. Row 5 5 5 2 walked along
            // Colunas from j = 0 gives tamCluster 3, returns 3, with bEClusterInterno true. Row 2
            // 5 5 from j = 1 gives 2 and returns 3, equal to Colunas, with false. A start voxel
            // that is not idAtual gives 0 and the start coordinate. Any value other than Colunas
            // or Linhas walks across slices.
            bEClusterInterno = true;
            tamCluster = 0;
            int coord;
            if (enumVariarAoLongoDe == EnumNomesDimensoesFantoma.Colunas)
            {                
                coord = j;
                while (idAtual == this[k, i, coord])
                {                    
                    tamCluster++;
                    coord++;
                    if(coord==Colunas)
                    {                        
                        bEClusterInterno = false;
                        break;
                    }
                }                
            }
            else if (enumVariarAoLongoDe == EnumNomesDimensoesFantoma.Linhas)
            {
                coord = i;
                while (idAtual == this[k, coord, j])
                {
                    tamCluster++;
                    coord++;
                    if (coord == Linhas)
                    {
                        bEClusterInterno = false;
                        break;
                    }
                }
            }           
            else
            {
                coord = k;
                while (idAtual == this[coord, i, j])
                {
                    tamCluster++;
                    coord++;
                    if (coord == Fatias)
                    {                        
                        bEClusterInterno = false;
                        break;
                    }
                }
            }
            return coord;
        }

        /// <summary>
        /// Same walk, discarding whether the run ended inside the volume.
        /// </summary>
        public int ObtemTamanhoClusterEAtualizaCoordenada(byte idAtual, int i, int j, int k,
            EnumNomesDimensoesFantoma enumVariarAoLongoDe, out int tamCluster)
        {
            bool bEClusterInterno;
            return ObtemTamanhoClusterEAtualizaCoordenada(idAtual,i,j,k,enumVariarAoLongoDe,out bEClusterInterno,out tamCluster);
        }
        #endregion

        #region "Métodos para obter listas de ids"
        /// <summary>
        /// Este método lista ids não ordenados e não selecionados para o processamento, ou seja, bRetornarId0
        /// permite para não listar posição de voxel id 0, id de fundo.
        /// </summary>
        /// <param name="bRetornarId0"></param>
        /// <returns></returns>
        public List<byte> ObtemListIdsNaoOrdenados(bool bRetornarId0)
        { // desenvolvido em 23 de dezembro de 2014.            
            // With bRetornarId0, 0 is listed first whether or not any voxel holds it. Other ids
            // follow once each, in order of first appearance in linear order.
            List<byte> listIdAssinaladosNaoOrdenados = new List<byte>();
            byte valorAtual;
            int n;
            if (bRetornarId0==true)
            {
                listIdAssinaladosNaoOrdenados.Add(0);//id 0 da imagem é sempre assinalado e, assim, registrado nesta pesquisa.
                n = 1;
            }
            else
            {
                n = 0;
            }
            for (; n < NVoxels; n++)
            {
                valorAtual = this[n];
                if(valorAtual!=0)
                {
                    if(!EIdDaLista(listIdAssinaladosNaoOrdenados,valorAtual))
                        listIdAssinaladosNaoOrdenados.Add(valorAtual);
                }
            }            
            return listIdAssinaladosNaoOrdenados;
        }

        /// <summary>
        /// Este método lista ids ordenados e não selecionados para o processamento.
        /// </summary>
        /// <returns></returns>
        public List<byte> ObtemListIdsOrdenados(bool bRetornarId0)
        { // desenvolvido em 23 de dezembro de 2014.            
            // Sorts by ascending value, so 0, when requested, stays first.
            List<byte> listIdAssinaladosNaoOrdenados = ObtemListIdsNaoOrdenados(bRetornarId0);
            listIdAssinaladosNaoOrdenados.Sort();
            return listIdAssinaladosNaoOrdenados;
        }

        /// <summary>
        /// Este método lista ids ordenados e selecionados para o processamento entre Fmin e Fmax.
        /// </summary>        
        /// <returns></returns>
        public List<byte> ObtemListIdsOrdenados(bool bRetornarId0, int FMinInclusive, int FMaxInclusive)
        { // desenvolvido em 23 de dezembro de 2014.            
            // Slices FMinInclusive to FMaxInclusive are both included. Unlike the overload without
            // a range, id 0 is listed only if it occurs in those slices.
            List<byte> listIdAssinaladosOrdenados = new List<byte>();
            bool bJahTem;
            if (bRetornarId0 == true)
            {
                for (int k = FMinInclusive; k <= FMaxInclusive; k++)
                {
                    for (int j = 0; j < Linhas; j++)
                    {
                        for (int i = 0; i < Colunas; i++)
                        {
                            bJahTem = CMatematica.EElemntoDeList(this[k, j, i], listIdAssinaladosOrdenados);                                                      
                            if (!bJahTem)
                                listIdAssinaladosOrdenados.Add(this[k, j, i]);
                        }
                    }
                }
            }
            else
            {
                for (int k = FMinInclusive; k <= FMaxInclusive; k++)
                {
                    for (int j = 0; j < Linhas; j++)
                    {
                        for (int i = 0; i < Colunas; i++)
                        {
                            if (this[k, j, i] != 0)
                            {
                                bJahTem = CMatematica.EElemntoDeList(this[k, j, i], listIdAssinaladosOrdenados);                                                                                         
                                if (!bJahTem)
                                    listIdAssinaladosOrdenados.Add(this[k, j, i]);

                            }
                        }
                    }
                }
            }
            listIdAssinaladosOrdenados.Sort();
            return listIdAssinaladosOrdenados;
        }

        /// <summary>
        /// Este método lista ids saparados entre Min e Max -- uso sistema de segmentação.
        /// </summary>
        /// <param name="idMinInclusive">mínimo id da variação</param>
        /// <param name="idMaxInclusive">máximo id da variação</param>
        /// <returns>lista em que os ids estão ordenados</returns>
        public List<byte> ObtemIds(byte idMinInclusive,byte idMaxInclusive)
        {
            // Both bounds are inclusive. The full list always holds 0, so id 0 is returned
            // whenever idMinInclusive is 0.
            List<byte> listtodosids = ObtemListIdsOrdenados(true);

            List<byte> listids = new List<byte>();
            for (int i = 0; i < listtodosids.Count;i++)
                if (listtodosids[i] >= idMinInclusive && listtodosids[i] <= idMaxInclusive)
                    listids.Add(listtodosids[i]);
            listids.Sort();
            return listids;
        }

        public List<byte> ObtemIds(byte idMinInclusive, byte idMaxInclusive, List<byte> 
            listByteApagarIDsNoIntervalo)
        {
            List<byte> listtodosids = ObtemListIdsOrdenados(true);

            List<byte> listids = new List<byte>();
            bool bIntervalo;
            for (int i = 0; i < listtodosids.Count; i++)
            {
                bIntervalo = (listtodosids[i] >= idMinInclusive && listtodosids[i] <= idMaxInclusive);
                if(bIntervalo)
                {
                    // bEstaNalist stays true while no match is found in
                    // listByteApagarIDsNoIntervalo; a match drops the id.
                    bool bEstaNalist = true;
                    for(int j=0;j<listByteApagarIDsNoIntervalo.Count;j++)                    
                        if(listtodosids[i]==listByteApagarIDsNoIntervalo[j])
                        {
                            bEstaNalist = false;
                            break;
                        }
                    if (bEstaNalist)
                        listids.Add(listtodosids[i]);
                }                
            }
            listids.Sort();
            return listids;
        }
        #endregion
        #region "SGI: primeiro id não nulo"        
        /// <summary>
        /// First nonzero id in linear order, or 0 when every voxel is 0.
        /// </summary>
        public byte ObtemPrimeiroIdNaoNulo()
        {
            byte valor = 0;
            for (int i = 0; i < NVoxels; i++)
                if (this[i] != 0)
                {
                    valor = this[i];
                    break;
                }
            return valor;
        }
        #endregion
        #region ACC
        /// <summary>
        /// Este método salva o fantoma no formato SGI (id posição do id - floats, cada um com quatro bytes,
        /// que não aceita nulos, tem os algoritmos de visualização implementados) sem proceder a contagem de
        /// voxels por id no fantoma e quando encerrar requisita o fechamento do aplicativo em tela em 
        /// sequência.
        /// </summary>
        /// <param name="forma">formulário de interface para fechar o aplicativo</param>
        /// <param name="strNomeCompletoArquivoSaida">nome completo do arquivo com resultado, extensão é img</param>
        /// <param name="strFim">mensagem de encerramento</param>
        public void SalvaSGI(CForm forma, string strNomeCompletoArquivoSaida, string strFim)
        {// em 8/3/2016            
            // The volume is written before FechaAplicativoWF is called.
            SalvaSGI(strNomeCompletoArquivoSaida);            
            forma.FechaAplicativoWF(strFim);
        }

        /// <summary>
        /// Este método restabelece a etiqueta original da legenda e do cursor antes de retornar o controle do 
        /// mouse.
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="strPadrao"></param>
        /// <param name="strNomeCompletoArquivoSaida"></param>
        /// <param name="strFim"></param>
        public void RestabeleceSalvaSGI(CForm forma,string strPadrao, string strNomeCompletoArquivoSaida, 
            string strFim)
        {            
            // Legend and cursor are restored before saving, and closing is requested only after
            // the file is written.
            forma.RestabeleceLegendaCursorPadroes(strPadrao);
            SalvaSGI(strNomeCompletoArquivoSaida);
            forma.FechaAplicativoWF(strFim);
        }
        /// <summary>
        /// Este método salva o fantoma no formato SGI (id posição do id - floats, cada um com quatro bytes,
        /// que não aceita nulos, tem os algoritmos de visualização implementados) e fecha o aplicativo.
        /// </summary>
        /// <param name="forma">formulário de interface para fechar o aplicativo</param>
        /// <param name="bContarVoxelsPorOrgaos">true provoca chamada para contar
        /// voxels por id.</param>
        /// <param name="strNomeCompletoArquivoSaida">nome completo do arquivo com resultado, extensão é img</param>
        /// <param name="strFim">mensagem de encerramento</param>
        public void SalvaSGI(bool bContarVoxelsPorOrgaos, CForm forma, 
            string strNomeCompletoArquivoSaida, string strFim)
        {// em 26/10/2015            
            SalvaSGI(bContarVoxelsPorOrgaos, strNomeCompletoArquivoSaida);
            forma.FechaAplicativoWF(strFim);
        }

        /// <summary>
        /// Este método salva o fantoma no formato SGI (id posição do id - floats, cada um com quatro 
        /// bytes, que não aceita nulos, tem os algoritmos de visualização implementados).
        /// </summary>
        /// <param name="bContarVoxelsPorOrgaos">true provoca chamada para contar
        /// voxels por id.</param>
        /// <param name="strNomeCompletoArquivoSaida">nome completo do arquivo com resultado, extensão é img</param>
        public void SalvaSGI(bool bContarVoxelsPorOrgaos, string strNomeCompletoArquivoSaida)
        {// em 26/10/2015            
            // The count file is written only after the volume file.
            SalvaSGI(strNomeCompletoArquivoSaida);
            if (bContarVoxelsPorOrgaos)
                this.SalvaTextoIdContagemFrequencia(false);
        }

        #endregion        

        #region "Métodos para processar fantoma médico que desfaz erosão depois de simetriza sagital"    
        /// <summary>
        /// Este método faz a simetria sagital, substituindo pelo id a conectar o espelho de cada voxel deste id
        /// caso o espelho pertença ao grupo de ids válidos.
        /// </summary>        
        public CFantomaSGI SimetriaSagital_Fclf(FormaCLF fclf)
        {
            // Form field 0 holds the id to copy, and field 1 a comma-separated list of ids it may
            // replace.
            byte idParaConectar = fclf.ToByte(0);
            byte[] vtId = fclf.ToArray1DByte_TextBox(1, CStringMistas.cVirgula);
            VolumeOfInterest voi = new VolumeOfInterest(this, idParaConectar,false);            
            CFantomaSGI fanatoCopia = this.Clone();
            int iEspelho;
            byte idAtual;   
            // The scan is limited to the volume of idParaConectar, with inclusive bounds.
            for (int fatia = voi.Fmin; fatia <= voi.FmaxInclusive; fatia++)
            {
                for (int linha = voi.Lmin; linha <= voi.LmaxInclusive; linha++)
                {
                    for (int coluna = voi.Cmin; coluna <= voi.CmaxInclusive; coluna++)
                    {
                        // Only the left half is a source. The mirror is Colunas - coluna - 1, so
                        // with 10 columns, column 2 maps to 7. With an odd count the middle column
                        // is never a source. Reads stay in the left half and writes in the right
                        // half, so no write in the copy feeds a later read.
                        if(coluna< fanatoCopia.Colunas/2)
                        {
                            if (fanatoCopia[fatia, linha, coluna] == idParaConectar)
                            {
                                iEspelho = fanatoCopia.Colunas - coluna - 1;
                                idAtual = fanatoCopia[fatia, linha, iEspelho];                                
                                for (int j = 0; j < vtId.Length; j++)
                                {
                                    // The mirror voxel takes idParaConectar only if its current id
                                    // is in vtId.
                                    if(vtId[j]==idAtual)
                                    {
                                        fanatoCopia[fatia, linha, iEspelho] = idParaConectar;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return fanatoCopia;
        }
        #endregion

        #region "Ajusta número de Voxels em id específico"
        /// <summary>
        /// Ajusta o número de voxels do id dado ao total fixado no formulário.
        /// </summary>
        /// <param name="fclf"></param>
        /// <returns></returns>
        public CFantomaSGI AjustaID_MC_Fclf(FormaCLF fclf)
        { // desenvolvido em 9/10/2014.
            // Form fields: 0 is the target count, 1 the id to adjust, and 2 the comma-separated
            // candidate ids.
            int totalVoxels;
            byte id_subst;
            byte[] vtIdsPot;            
            totalVoxels = fclf.ToInt(0);
            id_subst = fclf.ToByte(1);
            vtIdsPot = fclf.ToArray1DByte_TextBox(2, CStringMistas.cVirgula);
            VolumeOfInterest voiId = new VolumeOfInterest(this, id_subst,false);
            int countId = ContaVoxels(id_subst,voiId);// conta voxels de id_subst
            // calcula a diferença entre o número de voxels do id_subst na condição atual da simulação e o
            // fixado
            int countDiff = totalVoxels - countId;

            CFantomaSGI fanatoNovo;
            // A clone is returned even with no difference, so the caller always gets a new volume.
            // A target of 1200 with 1000 counted adds 200; a target of 800 removes 200.
            if (countDiff==0)
            {                
                fanatoNovo = this.Clone();
            }
            else if (countDiff > 0)
            {
                fanatoNovo = AdicionaVoxels_MC(countDiff, id_subst, vtIdsPot, voiId);                
            }
            else
            {                                
                fanatoNovo = SubtraiVoxels_MC(-countDiff, id_subst, vtIdsPot, voiId);                
            }            
            return fanatoNovo;            
        }

        /// <summary>
        /// Este método apaga voxels dado que em uso o id passado será apagado.
        /// </summary>
        /// <param name="idVelho">valores a ser substituído e depois contado</param>
        /// <param name="idNovo">voxel novo que será interpelado ao idVelho</param>
        /// <param name="TotalVoxelsAApagar">total de voxels que devem ser passado para idNovo realocandoos
        /// em posição do fantoma em vizinhança de id idVelho.</param>        
        public static 
            void ApagaVoxels_MC_BMPs(byte idVelho, byte idNovo, int TotalVoxelsAApagar, string [] strsNomesArquivosBmpEntrada)
        { //em 25/9/2014
          //v Testado em 10/4/2016

            List<CFantomaSGI> vtFanatos = new List<CFantomaSGI>();
            // Builds one three-slice volume per input image, holding the previous, current and
            // next image. The first volume repeats image 0 as its previous slice, and the last
            // repeats the final image as its next slice. Index 1 is read here, so at least two
            // file names are required.
            vtFanatos.Add(ToCFantomaSGI(new string[] { strsNomesArquivosBmpEntrada[0],
                                                     strsNomesArquivosBmpEntrada[0], strsNomesArquivosBmpEntrada[1] }));
            for (int i = 1; i < strsNomesArquivosBmpEntrada.Length; i++)
            {
                if(i==strsNomesArquivosBmpEntrada.Length-1)
                vtFanatos.Add(ToCFantomaSGI(new string[] { strsNomesArquivosBmpEntrada[strsNomesArquivosBmpEntrada.Length-2],
                                                     strsNomesArquivosBmpEntrada[strsNomesArquivosBmpEntrada.Length-1],
                                                     strsNomesArquivosBmpEntrada[strsNomesArquivosBmpEntrada.Length-1] }));
                else vtFanatos.Add(ToCFantomaSGI(new string[] { strsNomesArquivosBmpEntrada[i-1], strsNomesArquivosBmpEntrada[i],
                                                     strsNomesArquivosBmpEntrada[i+1] }));
            }
            int colunas = vtFanatos[0].Colunas,
                linhas = vtFanatos[0].Linhas;
            // kFixo = 1 is the middle slice, the only one edited and written out. The other two
            // slices supply neighbours in the third direction.
            int i1, j, k, counter = 0, 
                kFixo = 1,
                NVoxelsPorCLF = colunas * linhas,
                countVizMaxima = 24,
                counterDesvimn = 0;
            bool bLocalizado;
            // This loop has no other exit, so TotalVoxelsAApagar must not exceed the number of
            // idVelho voxels that can meet the neighbour threshold.
            while (counter < TotalVoxelsAApagar)
            {
                // i representa o corte da imagem
                i1 = (int)RandomGenerator.Ranu(0, strsNomesArquivosBmpEntrada.Length);
                bLocalizado = false;
                while (!bLocalizado)
                {
                    j = (int)RandomGenerator.Ranu(0, linhas);
                    k = (int)RandomGenerator.Ranu(0, colunas);

                    // Edits go into the middle slice of one volume only. The copies of that image
                    // held as previous or next slice by the adjacent volumes keep the old ids, so
                    // a change is not seen from the other images.
                    if (vtFanatos[i1][kFixo, j, k] == idVelho)
                    {
                        int vizn27 = vtFanatos[i1].ContaVizinhos27(idNovo, j, k, kFixo);                        
                        // A voxel of idVelho becomes idNovo only when ContaVizinhos27 finds at
                        // least countVizMaxima idNovo voxels around it.
                        if (vizn27 >= countVizMaxima)
                        {
                            vtFanatos[i1][kFixo, j, k] = idNovo;
                            counter++;
                            bLocalizado = true;
                        }
                    }
                    // counterDesvimn is not reset when a voxel is placed, so it counts every draw.
                    // Once it passes the pixel count of one slice (262144 for 512 by 512), the
                    // threshold drops by one. The threshold runs from 24 down to 2 and then
                    // returns to 24.
                    counterDesvimn++;                    
                    if(counterDesvimn>NVoxelsPorCLF)
                    {
                        counterDesvimn = 0;
                        countVizMaxima--;
                        if (countVizMaxima == 1) countVizMaxima = 24;

                    }
                }
            }
            string strDiretorio = Path.GetDirectoryName(strsNomesArquivosBmpEntrada[0]);
            string strExtensao = CStringMistas.StrExtensaoComPonto(strsNomesArquivosBmpEntrada[0]);
            string strArquivo = Path.GetFileNameWithoutExtension(strsNomesArquivosBmpEntrada[0]);
            // Every output goes to the directory of the first input, and none reuses an input
            // name. Each name is built from the first input's name, "_Saida", an underscore, the
            // image index counted from 1 and formatted with strDn, and the first input's
            // extension.
            string strArquivoSaida = strDiretorio + Path.DirectorySeparatorChar + strArquivo + "_Saida";
            string strDn = CStringMistas.StrDnMax(strsNomesArquivosBmpEntrada.Length);// número de dígitos em representação decimal
            // dos número que atentom a entrada
            string strNomeSaida;
            for (i1 = 0; i1 < vtFanatos.Count; i1++)
            {
                // Only slice kFixo becomes the bitmap, so each output holds the edited copy of its
                // own image.
                CBitmap cbmp = CBitmap.ToCBitmap(kFixo, vtFanatos[i1]);
                // salva com amais um indexador para evitar apagar a entrada correspondente
                strNomeSaida = strArquivoSaida + String.Format("_{0}{1}", (i1 + 1).ToString(strDn), strExtensao);
                cbmp.Save(strNomeSaida);
            }            
        }           
        #endregion

        #region Acesso aos algoritmos de simulação de fantomas 
        #region "Adiciona voxels em id específico."

        #region "Adiciona Voxels de id específico em cada órgão."
        /// <summary>
        /// Método para subtrair voxels de dados id (órgão), passando-os aos ids vizinhos.
        /// </summary>        
        /// <param name="NVoxelsSubtrairOrgao">número de voxels do órgão a converter para os ids que
        /// estão na vizinhança.</param>               
        /// <param name="vtbIdOrgaoIdsViz">id do órgão salvo na posição 0 deste vetor, seguido dos ids vizinhos.</param>
        /// <param name="volumeIdOrgao">voi de dado id a ser modificado</param>        
        /// <returns>retorna um novo nfatono - médico</returns>
        public CFantomaSGI SubtraiVoxelsOrgao_Det_MC(int NVoxelsSubtrairOrgao, byte[] vtbIdOrgaoIdsViz,
            VolumeOfInterest volumeIdOrgao)
        { // desenvolvido em 2/12/2016.
          // haverá perda de voxels do órgão em questão 
            CFantomaSGI fanatoOrg1Orgao2Fundo = this.Clone();

            // Element 0 is the organ id, and the rest are neighbour ids that may take over its
            // voxels. The array needs at least one id after the organ. Otherwise no voxel can be
            // converted and the outer loop has no way to end.
            byte idDominante = vtbIdOrgaoIdsViz[0];
            byte idNovo;

            byte []vtbVizinhos = new byte[vtbIdOrgaoIdsViz.Length-1];
            for (int i = 1; i < vtbIdOrgaoIdsViz.Length; i++)
                vtbVizinhos[i - 1] = vtbIdOrgaoIdsViz[i];
            int countAdicoes = 0;
            int limiarDominanteAdd = 11;
            int limiarIdOrgao2 = 26;
            int limiarDesvio = limiarDominanteAdd;
            bool bEncerrar = false;
            bool bAtingiuNReplic;
            while (!bEncerrar)
            {
                bAtingiuNReplic = false;
                for (int i = 0; i < vtbVizinhos.Length; i++)
                {
                    idNovo = vtbVizinhos[i];
                    // Upper bounds here are exclusive, unlike the inclusive bounds used for the
                    // count in AjustaID_MC_Fclf.
                    for (int k = volumeIdOrgao.Fmin; k < volumeIdOrgao.FmaxExclusivo; k++)
                    {
                        for (int j = volumeIdOrgao.Lmin; j < volumeIdOrgao.LmaxExclusivo; j++)
                        {
                            for (int i1 = volumeIdOrgao.Cmin; i1 < volumeIdOrgao.CmaxExclusivo; i1++)
                            {
                                if (fanatoOrg1Orgao2Fundo[k, j, i1] == idDominante)
                                {
                                    // Counts come from this, which is never modified. So every
                                    // pass sees the neighbourhood of the original volume, and
                                    // earlier conversions in a pass do not change later decisions.
                                    int countVizID2 = ContaVizinhos27(idNovo, j, i1, k);
                                    int countVizOrgao = ContaVizinhos27(idDominante, j, i1, k);
                                    // If the two neighbour counts add up to less than
                                    // limiarIdOrgao2 (26), the voxel is converted when the
                                    // neighbour id is at least as common as the organ. Otherwise
                                    // it needs more than limiarDesvio voxels of the neighbour id
                                    // around it.
                                    if (countVizOrgao + countVizID2 < limiarIdOrgao2)
                                    {
                                        if (countVizID2 >= countVizOrgao)
                                        {
                                            fanatoOrg1Orgao2Fundo[k, j, i1] = idNovo;
                                            countAdicoes++;
                                            // Reaching the target does not stop the scan. The rest
                                            // of the volume is still processed for this neighbour
                                            // id, so countAdicoes can pass NVoxelsSubtrairOrgao;
                                            // the excess is undone below.
                                            if (countAdicoes == NVoxelsSubtrairOrgao)
                                                bAtingiuNReplic = true;
                                        }
                                    }
                                    else {                                   
                                        if (countVizID2 > limiarDesvio)
                                        {
                                            fanatoOrg1Orgao2Fundo[k, j, i1] = idNovo;
                                            countAdicoes++;
                                            if (countAdicoes == NVoxelsSubtrairOrgao)
                                                bAtingiuNReplic = true;
                                        }
                                    }
                                }

                            }
                        }
                    }
                    if (bAtingiuNReplic)
                    {
                        break;
                    }
                }
                if (bAtingiuNReplic)
                {
                    // Restaura voxels aleatórios até atingir o número fixado.
                    bEncerrar = countAdicoes == NVoxelsSubtrairOrgao;
                    // Undoes the overshoot. A random voxel inside the volume returns to the organ
                    // only if three things hold: it was the organ in the original, it now holds
                    // one of the neighbour ids, and it has at least one organ neighbour in the
                    // copy. Each restore lowers countAdicoes by one until it equals the target.
                    while (countAdicoes > NVoxelsSubtrairOrgao && !bEncerrar)
                    {
                        int i = (int)RandomGenerator.Ranu(volumeIdOrgao.Cmin, volumeIdOrgao.CmaxExclusivo);
                        int j = (int)RandomGenerator.Ranu(volumeIdOrgao.Lmin, volumeIdOrgao.LmaxExclusivo);
                        int k = (int)RandomGenerator.Ranu(volumeIdOrgao.Fmin, volumeIdOrgao.FmaxExclusivo);
                        for (int i1 = 0; i1 < vtbVizinhos.Length; i1++)
                        {
                            idNovo = vtbVizinhos[i1];

                            if (fanatoOrg1Orgao2Fundo[k, j, i] == idNovo && this[k,j,i] == idDominante)
                            {
                                int countViz = fanatoOrg1Orgao2Fundo.ContaVizinhos27(
                                    idDominante, j, i, k);
                                if (countViz > 0)
                                {
                                    fanatoOrg1Orgao2Fundo[k, j, i] = idDominante;
                                    countAdicoes--;
                                    if (countAdicoes == NVoxelsSubtrairOrgao)
                                        bEncerrar = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A pass that fell short lowers the threshold by one, from 11 down to 1, and
                    // then starts again at 11, so later passes accept voxels with fewer
                    // neighbour-id neighbours. Converted voxels no longer hold idDominante in the
                    // copy, so they are never counted twice.
                    limiarDesvio--;
                    if (limiarDesvio == 0) limiarDesvio = limiarDominanteAdd;
                }
            }
            return fanatoOrg1Orgao2Fundo;
        }

        /// <summary>
        /// Método para adicionar voxels de dados id (órgão).
        /// </summary>        
        /// <param name="NVoxelsAdicionarOrgao">número de voxels dos ids vizinhos a converter para o próprio
        /// órgão.</param>               
        /// <param name="vtbIdOrgaoIdsViz">id do órgão salvo na posição 0 deste vetor, seguido dos ids vizinhos.</param>
        /// <param name="volumeIdOrgao">voi de dado id a ser modificado</param>        
        /// <returns>retorna um novo nfatono - médico</returns>
        public CFantomaSGI AdicionaVoxelsOrgao_Det_MC(int NVoxelsAdicionarOrgao, byte[] vtbIdOrgaoIdsViz,
            VolumeOfInterest volumeIdOrgao)
        { // desenvolvido em 2/12/2016.
            CFantomaSGI fanatoOrg1Orgao2Fundo = this.Clone();

            // Same layout as in SubtraiVoxelsOrgao_Det_MC: element 0 is the organ that grows, and
            // the rest are the ids it may take voxels from.
            byte idDominante = vtbIdOrgaoIdsViz[0];
            byte idNovo;

            byte[] vtbVizinhos = new byte[vtbIdOrgaoIdsViz.Length - 1];
            for (int i = 1; i < vtbIdOrgaoIdsViz.Length; i++)
                vtbVizinhos[i - 1] = vtbIdOrgaoIdsViz[i];
            int countAdicoes = 0;
            int limiarDomin = 26;
            int limiarDesvio = 11;

            int limiarAuxiliarThreshold = limiarDesvio;
            bool bEncerrar = false;
            bool bAtingiuNReplic;
            while (!bEncerrar)
            {
                bAtingiuNReplic = false;
                for (int k = volumeIdOrgao.Fmin; k < volumeIdOrgao.FmaxExclusivo; k++)
                {
                    for (int j = volumeIdOrgao.Lmin; j < volumeIdOrgao.LmaxExclusivo; j++)
                    {
                        for (int i1 = volumeIdOrgao.Cmin; i1 < volumeIdOrgao.CmaxExclusivo; i1++)
                        {
                            // The break after a conversion makes each voxel change at most once
                            // per pass, even when several neighbour ids are listed.
                            for (int i = 0; i < vtbVizinhos.Length; i++)
                            {
                                idNovo = vtbVizinhos[i];

                                if (fanatoOrg1Orgao2Fundo[k, j, i1] == idNovo)
                                {                                    
                                    // Counts are read from the unmodified original, as in the
                                    // subtraction method, so the organ does not grow from voxels
                                    // converted earlier in the same pass.
                                    int countVizDom = ContaVizinhos27(idDominante, j, i1, k);
                                    int countVizOrgao = ContaVizinhos27(idNovo, j, i1, k);

                                    // If the two counts add up to less than limiarDomin (26), the
                                    // voxel joins the organ when the organ is at least as common
                                    // around it as the neighbour id. Otherwise it needs more than
                                    // limiarAuxiliarThreshold organ neighbours.
                                    if (countVizDom + countVizOrgao < limiarDomin)
                                    {
                                        if (countVizDom >= countVizOrgao)
                                        {
                                            fanatoOrg1Orgao2Fundo[k, j, i1] = idDominante;
                                            countAdicoes++;
                                            if (countAdicoes == NVoxelsAdicionarOrgao)
                                                bAtingiuNReplic = true;
                                            break;
                                        }
                                    }
                                    else {
                                        if (countVizDom > limiarAuxiliarThreshold)
                                        {
                                            fanatoOrg1Orgao2Fundo[k, j, i1] = idDominante;
                                            countAdicoes++;
                                            if (countAdicoes == NVoxelsAdicionarOrgao)
                                                bAtingiuNReplic = true;
                                            break;
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
                if (bAtingiuNReplic)
                {
                    // Restaura voxels aleatórios até atingir o número fixado.
                    int k_ini, k_fin;
                    int j_ini, j_fin;
                    int i_ini, i_fin;
                    // Restoring draws positions within the bounds of the organ in the grown copy,
                    // with exclusive upper limits, not within the volume passed in.
                    fanatoOrg1Orgao2Fundo.ObtemLimitesExclusivoSuperior(idDominante, 0, out i_ini, out j_ini, out k_ini, out i_fin,
                        out j_fin, out k_fin);
                    bEncerrar = countAdicoes == NVoxelsAdicionarOrgao;
                    while (countAdicoes > NVoxelsAdicionarOrgao)
                    {
                        int i = (int)RandomGenerator.Ranu(i_ini, i_fin);
                        int j = (int)RandomGenerator.Ranu(j_ini, j_fin);
                        int k = (int)RandomGenerator.Ranu(k_ini, k_fin);
                        for (int i1 = 0; i1 < vtbVizinhos.Length; i1++)
                        {
                            idNovo = vtbVizinhos[i1];

                            // A voxel is handed back only if it held this neighbour id in the
                            // original, became the organ in the copy, and still has at least one
                            // voxel of that id around it in the copy.
                            if (fanatoOrg1Orgao2Fundo[k, j, i] == idDominante && this[k, j, i] == idNovo)
                            {
                                int countViz = fanatoOrg1Orgao2Fundo.ContaVizinhos27(                                    
                                    idNovo, j, i, k);
                                if (countViz > 0)
                                {
                                    fanatoOrg1Orgao2Fundo[k, j, i] = idNovo;                                    
                                    countAdicoes--;
                                    if (countAdicoes == NVoxelsAdicionarOrgao)
                                        bEncerrar = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Same cycle as in the subtraction: 11 down to 1, then back to 11.
                    limiarAuxiliarThreshold--;
                    if (limiarAuxiliarThreshold == 0) limiarAuxiliarThreshold = limiarDesvio;
                }
            }            
            return fanatoOrg1Orgao2Fundo;
        }
        #endregion

        #region "Ajusta número de Voxels"
        /// <summary>
        /// Ajusta o número de voxels do id principal, em contorno com os ids vizinhos, ao total fixado
        /// no formulário.
        /// </summary>
        /// <param name="fclf"></param>
        /// <returns></returns>
        public CFantomaSGI AjustaIDContornoIDInterior_Det_MC_Fclf(FormaCLF fclf)
        { // desenvolvido em 9/12/2016.            
            // Field 0 is the target count. Field 1 is a comma-separated list whose first element
            // is the main id.
            int totalVoxels;
            byte[] vtIdsPot;                        
            totalVoxels = fclf.ToInt(0);// as texboxes começam na posição de índice 0
            vtIdsPot = fclf.ToArray1DByte_TextBox(1, CStringMistas.cVirgula);// as texboxes começam na posição de índice 0
            byte idPrincipal = vtIdsPot[0];
            VolumeOfInterest voiId = new VolumeOfInterest(this, idPrincipal, false);
            // The count uses the linear limits of ContaVoxels_EmRegiao, while the volume handed on
            // comes from the VolumeOfInterest constructor.
            int countId = ContaVoxels_EmRegiao(idPrincipal);
            // calcula a diferença entre o número de voxels do id_subst na condição atual da simulação e o
            // fixado
            int countDiff = totalVoxels - countId;

            CFantomaSGI fanatoNovo;
            // As in AjustaID_MC_Fclf, a clone is returned when the count already matches.
            if (countDiff == 0)
            {
                fanatoNovo = this.Clone();
            }
            else if (countDiff > 0)
            {
                fanatoNovo = AdicionaVoxelsContorno_Det_MC(countDiff, vtIdsPot, voiId);
            }
            else
            {
                fanatoNovo = SubtraiVoxelsContorno_Det_MC(-countDiff, vtIdsPot, voiId);
            }
            return fanatoNovo;
        }
        #endregion
        #endregion        

        #endregion
    }
}
