/*
 * Cuts blocks out of voxel volumes of byte ids (CFantoma), marks ids into volumes from polygon
 * faces, and merges or draws into volumes. Voxels are read as [slice, row, column] or by one flat
 * index. Cutting can take a single block, split a volume along its slices into numbered files, or
 * search random block positions until one id fills a target percentage. The face methods parse
 * separator-delimited index strings, look the vertices up in a point collection and map each model
 * point into the grid through CMatematica.InterpolacaoLinear and the six-point table. The face
 * methods and the bitmap loader write into the volume they are given; the other methods return a
 * volume created inside them.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Collections;

namespace QualaLor
{   
    //################################################################################################################################
	public partial class CFantoma //The 3D object
	{	
        //########################################
        #region . 02 - Métodos .
        public static void CortaVolumeOssoTrabecular(Form forma, OpenFileDialog dlgOpenSGI)
        {
            System.Drawing.Icon icon = forma.Icon;
            String[,] input = new String[,] { { "Nº de Fatias, Linhas, Colunas", "60", "60", "60" },
                                              { "ID do Osso, % Desejado, % de Desvio", "255", "20,9", "0,5" } };
            // The last two arrays give the dialog one entry per column, four in all, and the
            // column widths 55, 15, 15 and 15.
            Planilha plh = new Planilha(icon, input, "Corte de um bloco em uma pilha SGI",
                                            new string[] { "", "", "", ""}, new int[] { 55, 15, 15, 15 });
            plh.ShowDialog();
            // Work starts only when the dialog reports bCalcular after it closes. Any exception
            // below, including a parse failure or a block larger than the input, ends in a message
            // box.
            if (plh.bCalcular)
            {
                try
                {
                    //01.20023-Obtem as dimensões do bloco que será gerado a partir do fantoma homogêneo
                    CLinhaWF cLin = (CLinhaWF)plh.listaSaida[0];
                    // Field 0 of each output row is the label, so the three values come from
                    // fields 1 to 3.
                    uint Nfc = Convert.ToUInt32(cLin[1]), Nlc = Convert.ToUInt32(cLin[2]), Ncc = Convert.ToUInt32(cLin[3]);
                    //02.2023-Obtém o fantoma como o mesmo tamanho dos fantomas gerados
                    CFantoma fanE = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI);
                    //03.2023-Verifica se as dimensões do bloco cortado são menores ou iguais as do fantoma original
                    if (Nfc > fanE.Fatias || Nlc > fanE.Linhas || Ncc > fanE.Colunas) throw new Exception("As dimensões do bloco cortado devem ser menores ou iguais às do fantoma!!!");
                    //04.2023-Instancia o fantoma que está sendo gerado
                    CFantoma fanS = new CFantoma(Nfc, Nlc, Ncc);
                    //05.2023-Obtém as características do osso
                    cLin = (CLinhaWF)plh.listaSaida[1];
                    // pDesejado and DPercentual are in percent. pj holds the share found in the
                    // latest try and pi holds the share of the best candidate in the current
                    // round.
                    byte IDOsso = Convert.ToByte(cLin[1]); double pi = 0, pj = 0, pDesejado = Convert.ToDouble(cLin[2]), DPercentual = Convert.ToDouble(cLin[3]);
                    //06.2023-Laços necessários sobre as dimensões do fantoma original e das do fantoma produzido
                    //07.2023-Obtém os valores limítrofes do bloco gerado
                    uint NVoxelsOssoDesejado = (uint)(pDesejado * fanS.NVoxels / 100);
                    // Each round makes 100 random tries before the user is asked whether to keep
                    // the best one.
                    int numeroIteracoes = 100; bool achouOS = false; Random rand2 = new Random(); CFantoma fanResposta = new CFantoma(fanS.Size);
                    ///Processo de pesquisa do bloco mais apropriado****************************************************************
                    int cima, largura, altura; cima = (int)(fanE.Fatias - fanS.Fatias); largura = (int)(fanE.Colunas - fanS.Colunas); altura = (int)(fanE.Linhas - fanS.Linhas);
                    // The search has two exits. One is a block within tolerance, which is saved at
                    // once. The other is the user accepting the best block of a round. Answering
                    // No starts another round.
                    while (true)
                    {
                        // DMin is reset at the start of each round, so the block offered to the
                        // user is the best one of that round only.
                        double DMin = 100;
                        for (int i = 0; i < numeroIteracoes; i++)
                        {
                            //Sorteia uma localização para a quina do bloco
                            int x1 = rand2.Next(cima);  //z
                            // Random.Next(n) returns 0 to n-1, so every drawn corner keeps the
                            // whole block inside the input volume. When the block spans a whole
                            // axis, n is 0 and Next returns 0.
                            int y1 = rand2.Next(largura); //x
                            int x2 = rand2.Next(altura); //y
                            //obtém o bloco
                            fanS = CFantoma.CortaVolume(new paralelepipedo(y1, x2, x1, Ncc, Nlc, Nfc), fanE);
                            //Verifica o percentual do osso no bloco gerado
                            pj = CEstatistica.Percentual(IDOsso, fanS);
                            //determinação da diferença entre o percentual existente e o desejado
                            double DAtual = Math.Abs(pj - pDesejado);
                            //Determina se o bloco atual lhe compete
                            if (DAtual <= DPercentual)
                            {
                                // Accepted at once. For example, with target 20.9 and deviation
                                // 0.5, a block with 21.3% differs by 0.4 and is saved. A block
                                // with 21.6% differs by 0.7 and can only become a candidate.
                                CIO.SalvaImagemSGI(true, fanS);
                                achouOS = true;
                                break;
                            }
                            if (DAtual < DMin)
                            {
                                DMin = DAtual; // determina um novo mínimo
                                pi = pj; //determina o percentual obtido com a nova distância mínima
                                // fanS is replaced on the next try, so the candidate is kept in
                                // its own CFantoma built from fanS.
                                fanResposta = new CFantoma(fanS); //faz cópia do fantoma tentativa gerado
                            }
                        }
                        if (achouOS) break;
                        // The share is shown with two decimals. Yes saves fanResposta and ends the
                        // search; No begins another round of 100 tries.
                        DialogResult r = System.Windows.Forms.MessageBox.Show(String.Format("Foi encontrada uma pilha SGI com {0}% de osso trabecular.\nDeseja salvá-la?", pi.ToString("F2")), "Fim de Execução?", MessageBoxButtons.YesNo);
                        if (r == DialogResult.Yes)
                        {
                            CIO.SalvaImagemSGI(true, fanResposta);
                            break;
                        }
                    }
                }
                catch (Exception e) { System.Windows.Forms.MessageBox.Show(e.Message); }
            }
        }

        /// <summary>
        /// Reads a volume from strNomeArquivoSGIEntrada. With one part it cuts volumePrimeiroBloco.
        /// With more parts it cuts the full cross-section into consecutive slabs along the slices,
        /// starting at slice 0. It finishes by calling CControles.FechaAplicativoWF with
        /// strMensagemFinal.
        /// </summary>
        public static void CortaVolume(bool bCortarContar, bool bSalvarFantomaCompleto, int NPartes, paralelepipedo volumePrimeiroBloco,
                                       string strMensagemFinal, string strNomeArquivoSGIEntrada, string strNomeBaseCompletoSaida)
		{
            CFantoma fanE = new CFantoma(strNomeArquivoSGIEntrada);
            // When the volume is split, the slabs start at the origin and keep the full row and
            // column extent.
            Point3D ptr3d = new Point3D(0, 0, 0);
            // Each part gets the slice count divided by the number of parts, rounded up. For
            // example, 100 slices in 3 parts gives 33.33, so 34 slices per part; the last part
            // is trimmed by the check below.
            Szi3D size = new Szi3D(fanE.Colunas, fanE.Linhas, (uint)Math.Ceiling((double)fanE.Fatias / NPartes));
            // A single part ignores the computed slab size and uses the location and size of the
            // given block.
            if (NPartes == 1)
            {
                ptr3d = volumePrimeiroBloco.PTR3DLocalizacao;
                size = volumePrimeiroBloco.SIZEI3D;
            }
            // strFormato is the number format applied to the part index (w + 1) in the output file
            // names.
            string strFormato = CString.StrFormato(NPartes);
            string strExt = System.IO.Path.GetExtension(strNomeArquivoSGIEntrada);
            //Este é o bloco de partes que será gerado a partir do fantoma original
            //O fatiamento de cada parte segue das curvas que delimitam as partes
                for (int w = 0; w < NPartes; w++)
                {
                    // Example: 100 slices in 3 parts gives slabs of 34 slices. This yields w=0
                    // over 0..34, w=1 over 34..68 and w=2 over 68..102. The upper bound of the
                    // last slab is cut back to 100, which leaves it 32 slices thick.
                    int tz0 = (int)(ptr3d.Z + w * size.Fatias); //limite inferior da fatia
                    int tz1 = (int)(ptr3d.Z + (w + 1) * size.Fatias); //limite superior da fatia
                    //o limite superior da "ultima fatia pode estourar os limites do fantoma original
                    if (tz0 < fanE.Fatias && tz1 > fanE.Fatias) tz1 = (int)fanE.Fatias;
                    //determinão dos segmentos de superfície relativo à fatia w
                    Point3D Pf1R = new Point3D(ptr3d.X, ptr3d.Y, tz0);
                    // The slab thickness is tz1 - tz0, so the cut-back last slab is thinner than
                    // the others.
                    Szi3D szi3D = new Szi3D(size.Colunas, size.Linhas, (uint)(tz1 - tz0));
                    paralelepipedo p1 = new paralelepipedo(Pf1R, szi3D);
                    //obtém a parte w
                    CFantoma fanS = CFantoma.CortaVolume(p1, fanE);
                    if (NPartes == 1)
                    {
                        // The cut block is pasted at its original location into a new volume of
                        // the input's full size. The saved file keeps the input's dimensions, with
                        // input voxels only inside the block.
                        if (bSalvarFantomaCompleto)
                        {
                            CFantoma fanE1 = new CFantoma(fanE.Size);
                            fanS = CFantoma.Adiciona(ptr3d, fanE1, fanS);
                            CIO.SalvaImagemSGI(fanS);
                        }
                        else
                            CIO.SalvaImagemSGI(bCortarContar, fanS);
                    }
                    else
                    {
                       // Each part is written to its own file. The name is the base name, then the
                       // part number starting at 1 in strFormato, then the input file's extension.
                       fanS.Nome = strNomeBaseCompletoSaida + (w + 1).ToString(strFormato) + strExt;
                       CIO.WriteSGI(fanS); //Precisa ser cDir para tornar o código "independente"
                    }
                    // Stops once a slab reaches the last slice of the input, so no empty slab is
                    // written after the volume is used up.
                    if (tz1 == fanE.Fatias) break;
                }
                //Fecha o aplicativo
                CControles.FechaAplicativoWF(strMensagemFinal, CControles.strMensagemBoxFim);
        }

		//70a
		public static CFantoma CortaVolume(paralelepipedo volume, CFantoma fanEntrada)
		{
            // The result takes the block's size. Its [0,0,0] voxel corresponds to the block's
            // location in the input.
            CFantoma fan = new CFantoma(volume.SIZEI3D);
            try
            {
                int y, x, z;
                for (int i = 0; i < fan.Fatias; i++)
                {
                    for (int j = 0; j < fan.Linhas; j++)
                    {
                        for (int k = 0; k < fan.Colunas; k++)
                        {
                            // Coordinates past the input's far edges are clamped to the last
                            // index, so a block that overhangs repeats the border voxels. Example:
                            // with 60 input columns and a block starting at column 50 with 20
                            // columns, k from 10 to 19 all read column 59.
                            y = (int)volume.PTR3DLocalizacao.Y + j; if (!(y < fanEntrada.Linhas)) y = (int)fanEntrada.Linhas - 1;
                            x = (int)volume.PTR3DLocalizacao.X + k; if (!(x < fanEntrada.Colunas)) x = (int)fanEntrada.Colunas - 1;
                            z = (int)volume.PTR3DLocalizacao.Z + i; if (!(z < fanEntrada.Fatias)) z = (int)fanEntrada.Fatias - 1;
                            fan[i, j, k] = fanEntrada[z, y, x];
                        }
                    }
                }
            }
            catch (Exception e) {System.Windows.MessageBox.Show(e.Message); }
			// If an exception was shown, the volume returned is only partly filled.
			return fan;
		}
        /// <summary>
        /// For each face line it marks the mapped vertices and then samples the face's bounding box
        /// on a regular grid. Every sampled point is mapped into fan and passed to TrocaZeroPorId.
        /// The return value counts the calls that returned true.
        /// </summary>
        public static int AdicionaSuperficieModeloOBJ_FacesRetagulares(char cSeparadorGeral, char cSeparadorFaces, int id, int NAcumuladoVertices, Point3DCollection colecaoPtr3dVerticesOrgao, List<string> listStrIdsFaces, Point[] vtptr2d_X01_Y23_Z45, CFantoma fan)
        {
            Point3DCollection ptr3dC = new Point3DCollection(); Vector3DCollection vtr3dNormaisC = new Vector3DCollection();
            Point3D ptrDentro1, ptrDentro2;
            // Each axis uses a pair of points from the table: 0 and 1 for X, 2 and 3 for Y, 4 and
            // 5 for Z. The X component of their difference is divided by that axis's voxel count.
            double tx = (vtptr2d_X01_Y23_Z45[1] - vtptr2d_X01_Y23_Z45[0]).X / fan.Colunas;
            double ty = (vtptr2d_X01_Y23_Z45[3] - vtptr2d_X01_Y23_Z45[2]).X / fan.Linhas;
            double tz = (vtptr2d_X01_Y23_Z45[5] - vtptr2d_X01_Y23_Z45[4]).X / fan.Fatias;
            // The sampling step is half the smallest per-voxel spacing. Example: tx=0.5, ty=0.4
            // and tz=1 give tg=0.2.
            double tg = CEstatistica.Minimo(tx, ty, tz) / 2;
            //obtenção dos pontos que estão sobre o segmento de reta que passa pelo ponto X e é normal aos geradores C1 e C2
            //Obtém os índices dos pontos iniciais de cada segmento
            //obtém as faces
            string strLinhaVtIdsFacesTotais;
            string[] saidaSeparacao, linF1, linF2, linF3, linF4;
            int[] idsV;
            bool b;
            int NVoxelsAdicionados = 0;
            for (int i = 0; i < listStrIdsFaces.Count; i++)
            {
                strLinhaVtIdsFacesTotais = CString.StrComApenasUmEspaco(listStrIdsFaces[i]);
                saidaSeparacao = strLinhaVtIdsFacesTotais.Split(cSeparadorGeral);
                // Only lines whose first field contains the face separator are used; other lines
                // are skipped. Field 0 of each split is the vertex index.
                if (saidaSeparacao[0].Contains(cSeparadorFaces))
                {
                    linF1 = saidaSeparacao[0].Split(cSeparadorFaces);
                    linF2 = saidaSeparacao[1].Split(cSeparadorFaces);
                    linF3 = saidaSeparacao[2].Split(cSeparadorFaces);
                    // With any field count other than four, the third vertex is used again as the
                    // fourth. A triangle therefore runs through the same four-vertex code as a
                    // quadrilateral.
                    linF4 = saidaSeparacao.Length != 4 ? saidaSeparacao[2].Split(cSeparadorFaces) : saidaSeparacao[3].Split(cSeparadorFaces);
                    // Subtracting NAcumuladoVertices turns an index counted across the whole file
                    // into a position in this organ's vertex collection. Example: with 120 earlier
                    // vertices, index 125 reads element 5.
                    idsV = new int[] { Convert.ToInt32(linF1[0]) - NAcumuladoVertices, Convert.ToInt32(linF2[0]) - NAcumuladoVertices,
                                                    Convert.ToInt32(linF3[0]) - NAcumuladoVertices, Convert.ToInt32(linF4[0]) - NAcumuladoVertices};
                    // The collection is reused across faces, so it is emptied before each face's
                    // vertices are added.
                    if (ptr3dC.Count != 0) ptr3dC.Clear();
                    for (int j = 0; j < idsV.Length; j++)
                    {
                        ptr3dC.Add(colecaoPtr3dVerticesOrgao[idsV[j]]);
                        ptrDentro1 = CMatematica.InterpolacaoLinear(ptr3dC[j], vtptr2d_X01_Y23_Z45);
                        b = CFantoma.TrocaZeroPorId(id, ptrDentro1, fan);
                        if (b) NVoxelsAdicionados++;
                    }
                    //Determinação do volumes mínimo que contém todo osso
                    double xMin = CEstatistica.Minimo(ptr3dC, 1), yMin = CEstatistica.Minimo(ptr3dC, 2), zMin = CEstatistica.Minimo(ptr3dC, 3);
                    // The loops below walk the box between these limits in steps of tg, with each
                    // limit included when the step lands on it.
                    double xMax = CEstatistica.Maximo(ptr3dC, 1), yMax = CEstatistica.Maximo(ptr3dC, 2), zMax = CEstatistica.Maximo(ptr3dC, 3);
                    //ssID coloca no fantoma os nós dos segmentos de reta
                    for (double z = zMin; z <= zMax; z += tg)
                    {
                        for (double y = yMin; y <= yMax; y += tg)
                        {
                            for (double x = xMin; x <= xMax; x += tg)
                            {
                                ptrDentro2 = new Point3D(x, y, z);
                                // Each grid point is mapped through the same table as the vertices
                                // before it is marked.
                                ptrDentro1 = CMatematica.InterpolacaoLinear(ptrDentro2, vtptr2d_X01_Y23_Z45);
                                b = CFantoma.TrocaZeroPorId(id, ptrDentro1, fan);
                                if (b) NVoxelsAdicionados++;
                            }
                        }
                    }
                }
            }
            return NVoxelsAdicionados;
        }
        /// <summary>
        /// Maps every vertex of the collection into fan and marks it, with no use of faces. The
        /// result of TrocaZeroPorId is not counted here.
        /// </summary>
        public static void AdicionaSuperficieModeloOBJ_Vertices(int id, Point3DCollection colecaoPtr3dVerticesOrgao, Point[] vtptr2d_X01_Y23_Z45, CFantoma fan)
        {
            Point3D ptr;
            for (int k = 0; k < colecaoPtr3dVerticesOrgao.Count; k++)
            {
                ptr = CMatematica.InterpolacaoLinear(colecaoPtr3dVerticesOrgao[k], vtptr2d_X01_Y23_Z45);
                CFantoma.TrocaZeroPorId(id, ptr, fan);
            }    
        }

        /// <summary>
        /// For each face it places border points on the triangle or quadrilateral and joins every
        /// ordered pair of distinct border points with a segment. Each point on those segments is
        /// mapped into fan and marked. Each field is converted whole with CConverte.ToInt, without
        /// a face-separator split.
        /// </summary>
        public static void AdicionaSuperficieModeloOBJ_SegmentosRetasPlanares(char cSeparadorGeral, int id, int NAcumuladoVertices, double arestaVoxel, Point3DCollection colecaoPtr3dVerticesOrgao, List<string> listStrIdsFaces, Point[] vtptr2d_X01_Y23_Z45, CFantoma fan)
        {
            Point3DCollection ptr3dC = new Point3DCollection(); Point3D ptrDentro1;
            string strLinhaVtIdsFacesTotais;
            string[] saidaSeparacao;
            int id0, id1, id2, id3; int[] idsV;
            int Lqtd = 5; //limite inferior de quantidade de pontos iniciais em um triângulo
            Point3DCollection ptr3dPontosBordaQuadrilateroOuTrianguloCol = new Point3DCollection();
            Point3DCollection ptr3dIntermediarios = new Point3DCollection();
            for (int j = 0; j < listStrIdsFaces.Count; j++)
            {
                strLinhaVtIdsFacesTotais = CString.StrComApenasUmEspaco(listStrIdsFaces[j]);
                saidaSeparacao = strLinhaVtIdsFacesTotais.Split(cSeparadorGeral);
                //obtém os índices dos vértices para efetuar o armazenamento dos pontos interploados
                id0 = CConverte.ToInt(saidaSeparacao[0]); id1 = CConverte.ToInt(saidaSeparacao[1]);
                // A face with three fields repeats its third vertex, which gives the same
                // four-entry index array as a quadrilateral.
                id2 = CConverte.ToInt(saidaSeparacao[2]); id3 = saidaSeparacao.Length == 4 ? CConverte.ToInt(saidaSeparacao[3]) : id2;
                idsV = new int[] { id0 - NAcumuladoVertices, id1 - NAcumuladoVertices, id2 - NAcumuladoVertices, id3 - NAcumuladoVertices };

                //adiciona pontos da borda na coleção
                if (ptr3dC.Count != 0) ptr3dC.Clear();
                for (int i = 0; i < idsV.Length; i++) ptr3dC.Add(colecaoPtr3dVerticesOrgao[idsV[i]]);
                // The point count is the face perimeter divided by the voxel edge, and never less
                // than Lqtd. Example: perimeter 12 with edge 1 gives 12; perimeter 3 gives 3,
                // which is raised to 5.
                int Nfinal = (int)(CMatematica.Perimetro(ptr3dC) / arestaVoxel); Nfinal = Math.Max(Nfinal, Lqtd);
                // The border points come from CMatematica.PontosContornoTrianguloOuQuadrilatero,
                // which is given the point count and the face corners.
                ptr3dPontosBordaQuadrilateroOuTrianguloCol = CMatematica.PontosContornoTrianguloOuQuadrilatero(Nfinal, ptr3dC);//pontos que estão na borda
                //Determinão dos points intermediarios referente à quela face dos pontos calculados acima
                for (int i = 0; i < ptr3dPontosBordaQuadrilateroOuTrianguloCol.Count; i++)
                {
                    Point3D pI = ptr3dPontosBordaQuadrilateroOuTrianguloCol[i];
                    for (int j1 = 0; j1 < ptr3dPontosBordaQuadrilateroOuTrianguloCol.Count; j1++)
                    {
                        // Point3D compares by value, so a point paired with itself is skipped.
                        // Points with equal coordinates are skipped as well. Every other pair is
                        // visited in both orders.
                        if (pI != ptr3dPontosBordaQuadrilateroOuTrianguloCol[j1])
                        {
                            // Each segment holds Nfinal points including both ends. The work per
                            // face grows as the square of the border point count times Nfinal.
                            ptr3dIntermediarios = CMatematica.PontosSobreRetaIncluindoExtremos(Nfinal, pI, ptr3dPontosBordaQuadrilateroOuTrianguloCol[j1]);
                            for (int k = 0; k < ptr3dIntermediarios.Count; k++)
                            {
                                ptrDentro1 = CMatematica.InterpolacaoLinear(ptr3dIntermediarios[k], vtptr2d_X01_Y23_Z45);
                                TrocaZeroPorId(id, ptrDentro1, fan);
                            }
                        }
                    }
                }
            }
        }
        //#######################################################################################################################
        public static int AdicionaSuperficieModeloOBJ_MC(char cSeparadorGeral, char cSeparadorFaces, int id, int NAcumuladoVertices, Point3DCollection colecaoPtr3dVerticesOrgao, List<string> listStrIdsFaces, Point[] vtptr2d_X01_Y23_Z45, CFantoma fan)
        {
            // Marks each face's mapped vertices and then N random points drawn around the centre
            // of the face's bounding box. The returned count adds the calls of TrocaZeroPorId that
            // returned true.
            Point3DCollection ptr3dFaceC = new Point3DCollection(); Vector3DCollection vtr3dNormaisC = new Vector3DCollection();
            Point3D ptrInterpolado, ptrDentro2, ptrInterpolado1;
            double x,xMin, yMin, zMin; 
            double xMax, yMax, zMax;
            string strFacenLinhaVtIdsFacesTotais;
            string[] p3dFacesFinaisStrArray, linF1, linF2, linF3, linF4;
            bool b;
            int[] idsV;
            int NVoxelsAdicionados = 0;
            // N is the number of random samples taken per face, independent of the face's size.
            int N = 500;
            double cx,dx,cy,dy,cz,dz;
            // delta replaces a zero half-width, so a face lying flat in one axis still varies in
            // that axis.
            double delta = 0.01;
            for (int iface=0;iface<listStrIdsFaces.Count;iface++)
            {
                strFacenLinhaVtIdsFacesTotais = CString.StrComApenasUmEspaco(listStrIdsFaces[iface]);
                p3dFacesFinaisStrArray = strFacenLinhaVtIdsFacesTotais.Split(cSeparadorGeral);
                if (p3dFacesFinaisStrArray[0].Contains(cSeparadorFaces))
                {
                    linF1 = p3dFacesFinaisStrArray[0].Split(cSeparadorFaces);
                    linF2 = p3dFacesFinaisStrArray[1].Split(cSeparadorFaces);
                    linF3 = p3dFacesFinaisStrArray[2].Split(cSeparadorFaces);
                    linF4 = p3dFacesFinaisStrArray.Length != 4 ? p3dFacesFinaisStrArray[2].Split(cSeparadorFaces) : p3dFacesFinaisStrArray[3].Split(cSeparadorFaces);
                    idsV = new int[4];
                    idsV[0] = Convert.ToInt32(linF1[0]) - NAcumuladoVertices; idsV[1] = Convert.ToInt32(linF2[0]) - NAcumuladoVertices;
                    idsV[2] = Convert.ToInt32(linF3[0]) - NAcumuladoVertices; idsV[3] = Convert.ToInt32(linF4[0]) - NAcumuladoVertices;
                    if (ptr3dFaceC.Count != 0) ptr3dFaceC.Clear();
                    for (int i = 0; i < idsV.Length; i++)
                    {
                        ptr3dFaceC.Add(colecaoPtr3dVerticesOrgao[idsV[i]]);
                        ptrInterpolado = CMatematica.InterpolacaoLinear(ptr3dFaceC[i], vtptr2d_X01_Y23_Z45);
                        b = CFantoma.TrocaZeroPorId(id, ptrInterpolado, fan);
                        if (b)
                        {
                            NVoxelsAdicionados++;
                        }
                    }
                    //Faz os sorteios dos pontos de certro
                    xMin = CEstatistica.Minimo(ptr3dFaceC, 1); yMin = CEstatistica.Minimo(ptr3dFaceC, 2); zMin = CEstatistica.Minimo(ptr3dFaceC, 3);
                    xMax = CEstatistica.Maximo(ptr3dFaceC, 1); yMax = CEstatistica.Maximo(ptr3dFaceC, 2); zMax = CEstatistica.Maximo(ptr3dFaceC, 3);
                    // The centre and half-width per axis feed CGNA.rann. Example: xMin=2 and
                    // xMax=6 give cx=4 and dx=2.
                    cx = (xMax + xMin) / 2; dx = (xMax - xMin) / 2; if (dx == 0) dx = delta;
                    cy = (yMax + yMin) / 2; dy = (yMax - yMin) / 2; if (dy == 0) dy = delta;
                    cz = (zMax + zMin) / 2; dz = (zMax - zMin) / 2; if (dz == 0) dz = delta;
                    for (int i = 0; i < N; i++)
                    {
                        // A new point is drawn for each of the N samples.
                        x = CGNA.rann(cx, dx); double y = CGNA.rann(cy, dy); double z = CGNA.rann(cz, dz);

                        ptrDentro2 = new Point3D(x, y, z);
                        ptrInterpolado1 = CMatematica.InterpolacaoLinear(ptrDentro2, vtptr2d_X01_Y23_Z45);
                        b = CFantoma.TrocaZeroPorId(id, ptrInterpolado1, fan);
                        if (b)
                        {
                            NVoxelsAdicionados++;
                        }
                    }
                }
            }//Fim do inspecionador de faces
            return NVoxelsAdicionados;
        }

        /// <summary>
        /// For each face vertex it steps from the vertex against its normal. Each step point is
        /// mapped into fan and passed to TrocaIDporZero. The count of steps reported as changed is
        /// returned.
        /// </summary>
        public static int AdicionaVoxelsInternosModeloOBJ_Normais(char cSeparadorGeral, char cSeparadorFaces, int id, int NAcumuladoVertices, int NAcumuladoNormais, int NPassosSobreNormais,
                                                           Point3DCollection colecaoPtr3dVerticesOrgao, Vector3DCollection colecaoVtr3dNormaisModelo,
                                                           List<string> listStrIdsFaces,  Point[] vtptr2d_X01_Y23_Z45, CFantoma fan)
        {
            Point3DCollection ptr3dFaceC = new Point3DCollection(); Vector3DCollection vtr3dNormaisC = new Vector3DCollection();
            Point3D ptrInterpolado, ptrDentro2;
            string strLinhaVtIdsFacesTotais;
            string[] p3dFacesFinaisStrArray, linF1, linF2, linF3, linF4;
            int[] idsV;
            int NVoxelsAlterados = 0;
            for (int iface = 0; iface < listStrIdsFaces.Count; iface++)
            {
                strLinhaVtIdsFacesTotais = CString.StrComApenasUmEspaco(listStrIdsFaces[iface]);
                p3dFacesFinaisStrArray = strLinhaVtIdsFacesTotais.Split(cSeparadorGeral);
                if (p3dFacesFinaisStrArray[0].Contains(cSeparadorFaces))
                {
                    linF1 = p3dFacesFinaisStrArray[0].Split(cSeparadorFaces);
                    linF2 = p3dFacesFinaisStrArray[1].Split(cSeparadorFaces);
                    linF3 = p3dFacesFinaisStrArray[2].Split(cSeparadorFaces);
                    linF4 = p3dFacesFinaisStrArray.Length != 4 ? p3dFacesFinaisStrArray[2].Split(cSeparadorFaces) : p3dFacesFinaisStrArray[3].Split(cSeparadorFaces);
                    idsV = new int[4]; idsV[0] = Convert.ToInt32(linF1[0]) - NAcumuladoVertices; idsV[1] = Convert.ToInt32(linF2[0]) - NAcumuladoVertices;
                    idsV[2] = Convert.ToInt32(linF3[0]) - NAcumuladoVertices; idsV[3] = Convert.ToInt32(linF4[0]) - NAcumuladoVertices;
                    if (ptr3dFaceC.Count != 0) ptr3dFaceC.Clear();
                    for (int i = 0; i < idsV.Length; i++) ptr3dFaceC.Add(colecaoPtr3dVerticesOrgao[idsV[i]]);
                    //Obtem os vetores normais
                    idsV = new int[4]; idsV[0] = Convert.ToInt32(linF1[2]) - NAcumuladoNormais; idsV[1] = Convert.ToInt32(linF2[2]) - NAcumuladoNormais;
                    idsV[2] = Convert.ToInt32(linF3[2]) - NAcumuladoNormais; idsV[3] = Convert.ToInt32(linF4[2]) - NAcumuladoNormais;
                    if (vtr3dNormaisC.Count != 0) vtr3dNormaisC.Clear();
                    for (int i = 0; i < idsV.Length; i++) vtr3dNormaisC.Add(colecaoVtr3dNormaisModelo[idsV[i]]);
                    // Vertex i pairs with normal i because both arrays were filled from the same
                    // fields in the same order.
                    for (int i = 0; i < ptr3dFaceC.Count; i++)
                    {
                        int k = 1;
                        // k runs from 1 to NPassosSobreNormais - 1, so a value of 1 or less takes
                        // no steps.
                        while (k < NPassosSobreNormais)
                        {
                            // Step k lies k normal lengths from the vertex in model coordinates.
                            // Example: vertex (5,5,5) with normal (0,0,1) gives (5,5,4), then
                            // (5,5,3).
                            ptrDentro2 = new Point3D(ptr3dFaceC[i].X - k * vtr3dNormaisC[i].X, ptr3dFaceC[i].Y - k * vtr3dNormaisC[i].Y, ptr3dFaceC[i].Z - k * vtr3dNormaisC[i].Z);
                            ptrInterpolado = CMatematica.InterpolacaoLinear(ptrDentro2, vtptr2d_X01_Y23_Z45);
                            // The walk goes on while each step either reports a change or meets a
                            // voxel whose id1 equals id. It stops at the first step that does
                            // neither.
                            bool b = CFantoma.TrocaIDporZero(id, ptrInterpolado, fan, out byte id1);
                            if (b) NVoxelsAlterados++;
                            else if (!(id == id1)) break;
                            k++;
                        }
                    }
                }
            }//Fim do inspecionador de faces

            return NVoxelsAlterados;
        }	
		
        /// <summary>
        /// Fills slice FatiaAtual of fanSaida from a bitmap, converting each pixel to a byte with
        /// CConverte.ToByte. GetPixel takes (x, y), so the column goes first. The bitmap must be at
        /// least Colunas by Linhas pixels or GetPixel throws.
        /// </summary>
        public static void Adiciona(uint FatiaAtual, System.Drawing.Bitmap bmpE, CFantoma fanSaida) {
            uint idx;
            for (uint ipixel = 0; ipixel < fanSaida.Linhas; ipixel++) {
                for (uint jpixel = 0; jpixel < fanSaida.Colunas; jpixel++) {
                    // VoxelAtual gives the flat index of the voxel at (slice, row, column).
                    idx = fanSaida.VoxelAtual(FatiaAtual, ipixel, jpixel);
                    fanSaida[idx] = CConverte.ToByte(bmpE.GetPixel((int)jpixel, (int)ipixel));
                }
            }
        }
        /// <summary>
        /// Adds two volumes voxel by voxel and caps each sum at 255. The voxel count comes from the
        /// first input, so the second must have at least as many voxels.
        /// </summary>
        public static CFantoma AdicaoPixelAPixelSaturada(CFantoma fanEntrada1, CFantoma fanEntrada2) {
            CFantoma fanEntrada = new CFantoma(fanEntrada1.Size);
            int saida;
            for (uint i = 0; i < fanEntrada.NVoxels; i++) {
                // The sum is taken in int, so it cannot wrap before the cap. Example: 200 + 100 =
                // 300, which is stored as 255.
                saida = fanEntrada1[i] + fanEntrada2[i];
                fanEntrada[i] = saida >= 255 ? (byte) 255 : (byte)saida;
            }
            return fanEntrada;
        }
        /// <summary>
        /// Layers volumes by array order. Each voxel takes the first non-zero id found from index 0
        /// onward, so earlier volumes take priority. Example: values 0, 7 and 3 give 7. All volumes
        /// are read by the first volume's voxel count.
        /// </summary>
        public static CFantoma AdicionaOrgaosPorOrdemLeitura(CFantoma[] vtFanSaida) 
        {
            byte idBackGround = 0; byte id;
            // The output starts at id 0 everywhere. A voxel that is 0 in every input stays 0.
            CFantoma fanSaida = new CFantoma(vtFanSaida[0].Size, idBackGround);
            for (uint i = 0; i < fanSaida.NVoxels; i++) {
                for (int j = 0; j < vtFanSaida.Length; j++)
                {
                    id = vtFanSaida[j][i];
                    if (id != idBackGround)
                    {
                        fanSaida[i] = id;
                        break;
                    }
                }
            }
            return fanSaida;
        }
        /// <summary>
        /// Pastes the smaller volume into a volume built from the larger one. Its [0,0,0] voxel
        /// goes at the given location, with X as column, Y as row and Z as slice.
        /// </summary>
        public static CFantoma Adiciona(Point3D ptr3dLocalizacao, CFantoma fanEntradaMaior, CFantoma fanEntradaMenor)
		{
            CFantoma fanSaida = new CFantoma(fanEntradaMaior);
            // The location is truncated to int, so fractional coordinates move toward zero.
            int fi = (int)ptr3dLocalizacao.Z; int li = (int)ptr3dLocalizacao.Y; int ci = (int)ptr3dLocalizacao.X;
            int fa, la, ca; //Fatia atual na fanEntradaMaior onde precisa ser adicionada a fanEntradaMenor
            for (int f = 0; f < fanEntradaMenor.Fatias; f++) //Laços sobre o sólido menor
            {
                for (int l = 0; l < fanEntradaMenor.Linhas; l++)
                {
                    for (int c = 0; c < fanEntradaMenor.Colunas; c++)
                    {
                        fa = (int)(f + fi);
                        la = (int)(l + li); ca = (int)(c + ci);
                        // Voxels that would land past the far faces of the larger volume are
                        // dropped.
                        if (fa < fanSaida.Fatias && la < fanSaida.Linhas && ca < fanSaida.Colunas)
                            fanSaida[fa, la, ca] = fanEntradaMenor[f, l, c];
                    }
                }
            }
            return fanSaida;
        }
        /// <summary>
        /// Merges the chosen files in the order given by the dialog. The first file is the base,
        /// and later files only fill voxels that are still 0. An earlier file therefore keeps its
        /// ids where files overlap. All files are read by the base file's voxel count.
        /// </summary>
        public static CFantoma AdicionaOrgaos_Open(OpenFileDialog dlgOpenSGI)
        {
            List<string> listStrArquivosSGIEntrada = CString.ToListString(dlgOpenSGI.FileNames);
            CFantoma a, saida = new CFantoma(listStrArquivosSGIEntrada[0]);
            for (int i = 1; i < listStrArquivosSGIEntrada.Count; i++)
            {
                // Each file is loaded when its turn comes, not all at once.
                a = new CFantoma(listStrArquivosSGIEntrada[i]);
                for (int j = 0; j < saida.NVoxels; j++)
                    if (saida[j] == 0 && a[j] != 0)
                        saida[j] = a[j];
            }
            return saida;;
        }
        /// <summary>
        /// Builds the output from the first chosen file. Then, for each id typed into the form in
        /// order, it finds a remaining file whose first non-zero id matches and copies that organ
        /// into the output within its bounding box. An id with no matching file is skipped.
        /// </summary>
        public static CFantoma AdicionaOrgaos_FclfStr(Form forma, FormaCLF fclf, OpenFileDialog dlgOpenSGI)
        {
            // The order of these ids sets priority. Later organs overwrite earlier ones wherever
            // their voxels meet.
            List<byte> listIds = fclf.ToListByte_TextBox(0);
            List<string> listStrArquivosSGIEntrada = CString.ToListString(dlgOpenSGI.FileNames);
            CFantoma a, fanSaida = new CFantoma(listStrArquivosSGIEntrada[0]); byte id;
            for (int j = 0; j < listIds.Count; j++)
            {
                for (int i = 0; i < listStrArquivosSGIEntrada.Count; i++)
                {
                    a = new CFantoma(listStrArquivosSGIEntrada[i]);
                    // A file is matched by the first non-zero id that ObtemPrimeiroIdNaoNulo finds
                    // in it.
                    id = ObtemPrimeiroIdNaoNulo(a);
                    if (id == listIds[j])
                    {
                        forma.Text = String.Format("Adicionado o órgão com id = {0} ao fantoma de saída...", id);
                        // The copy is limited to the box that paralelepipedo.ToParalelepipedo
                        // builds for this id in the donor volume.
                        paralelepipedo volumeCurrent = paralelepipedo.ToParalelepipedo(id, a);
                        fanSaida = AdicionaOrgaoSemRestricoes(id, a, volumeCurrent, fanSaida);
                        // A matched file is removed so it cannot match a later id. The loop breaks
                        // straight after the removal, so the list is not walked again after it
                        // changes.
                        listStrArquivosSGIEntrada.Remove(listStrArquivosSGIEntrada[i]);
                        break;
                    }
                }
            }
            return fanSaida;
        }
        //######################################  Operadores de adição  #####################################################################
        //Note que esta adição pode permitir que um voxel do fantoma doador possa tranvesar uma interface entre meios homogêneos
        public static CFantoma AdicionaOrgaoSemRestricoes(byte idOrgao, CFantoma fanDoador, paralelepipedo volumeOrgao, CFantoma fanReceptor)
        {
            // Within the organ's box, each donor voxel equal to idOrgao overwrites the receptor's
            // voxel, whatever id that voxel held. Voxels with other ids and voxels outside the box
            // keep the receptor's values.
            CFantoma fanSaida = fanReceptor.Clone();
            int li, lf, ci, cf, fi, ff;
            // The limits come out as column, row and slice starts, then column, row and slice
            // ends. The loops use each end inclusively.
            paralelepipedo.LimitesInclusive(volumeOrgao, out ci, out li, out fi, out cf, out lf, out ff);
            for (int f = fi; f <= ff; f++)
                for (int l = li; l <= lf; l++)
                    for (int c = ci; c <= cf; c++)
                        if (fanDoador[f, l, c] == idOrgao)
                            fanSaida[f, l, c] = idOrgao;
            return fanSaida;
        }
        //######################################  Operadores de adição de Tumores e Cilindros #####################################################################
        
        public static CFantoma AdicionaTumor_PlhArray1DR(Planilha plh, CFantoma fanEntrada, CFantoma fanTumor)
        {
            // The four values come from spreadsheet rows 5, 1, 2 and 3, in that order.
            Point4D ptrX = CConverte.ToPoint4D(plh.listaSaida, new int[]{5, 1, 2, 3});
            return AdicionaTumor(ptrX, fanEntrada, fanTumor);
        }
        public static CFantoma AdicionaCilincdroEixoZ_Plh3IntPt3d(Planilha plh, CFantoma fanEntrada)
        {
            ArrayList lista = plh.listaSaida; 
            // Row 0 holds the cylinder's id, radius and height in fields 1 to 3. Row 1 holds the
            // base centre in fields 2 to 4.
            CLinhaWF lin = lista[0] as CLinhaWF; byte id = CConverte.ToByte(lin.STRS[1]); int raioCilindro = CConverte.ToInt(lin.STRS[2]); int alturaCilindro = CConverte.ToInt(lin.STRS[3]);
            lin = lista[1] as CLinhaWF; Point3D ptr3d = CConverte.ToPoint3D(lin, 2, 3, 4);
            return AdicionaCilincdroEixoZ(id, raioCilindro, alturaCilindro, ptr3d, fanEntrada);
        }
        public static CFantoma AdicionaCilincdroEixoZ(byte idCilindro, int raioCilindro, int alturaCilindro, Point3D ptr3dCentroBaseInicial, CFantoma fanEntrada)
        {
            // The box's corner lies one radius before the centre in X and Y. The base starts at
            // the centre's Z and grows through alturaCilindro slices.
            Point3D ptr3d = new Point3D(ptr3dCentroBaseInicial.X - raioCilindro, ptr3dCentroBaseInicial.Y - raioCilindro, ptr3dCentroBaseInicial.Z );
            // Example: radius 3 around X=10 gives a box 7 voxels wide, from 7 to 13.
            int diametroCilindro = 2 * raioCilindro + 1;
            Szi3D size = new Szi3D(diametroCilindro, diametroCilindro, alturaCilindro);
            paralelepipedo volCilindro = new paralelepipedo(ptr3d, size);
            CFantoma fanSaida = fanEntrada.Clone();
            int li, ci, ui, lf, cf, uf;
            // The first limit pair drives k, the column index. The second pair drives j, the row
            // index. The third pair drives i, the slice index.
            paralelepipedo.LimitesInclusive(volCilindro, out li, out ci, out ui, out lf, out cf, out uf);
            double d;
            Point ptr; Point ptr00 = new Point(ptr3dCentroBaseInicial.X, ptr3dCentroBaseInicial.Y);
            //Adição efetiva do órgão ao fantoma INICIAL passado como parâmetro
            for (int i = ui; i <= uf; i++)
            {
                for (int j = ci; j <= cf; j++)
                {
                    for (int k = li; k <= lf; k++)
                    {
                        ptr = new Point((double)k, (double)j);
                        d = CMatematica.DistanciaEntreDoisPontos(ptr, ptr00);
                        // Only the XY distance to the axis is tested, so every slice gets the same
                        // disc. Example: with radius 3 and centre (10,10), voxel (13,10) is at 3
                        // and is set, while (13,12) is at about 3.61 and is not.
                        if (d <= raioCilindro) 
                            fanSaida[i, j, k] = idCilindro;
                    }
                }
            } 
            return fanSaida;
        }//end_method
        /// <summary>
        /// Reads a box, an id, a list of background ids, a radius range and a sphere count from
        /// four spreadsheet rows. It then draws sphere centres on background voxels inside the box
        /// and adds one sphere of random radius at each centre.
        /// </summary>
        public static CFantoma AdicionaEsferas_MC_PlhRetIntArray1DIntPt2d(Planilha plh, CFantoma fanEntrada)
        {
            ArrayList lista = plh.listaSaida;
            CLinhaWF lin = lista[0] as CLinhaWF; Point3D ptr3d = CConverte.ToPoint3D(lin, 2, 3, 4);
            lin = lista[1] as CLinhaWF; Szi3D size = CConverte.ToSzi3D(lin, 2, 3, 4);
            paralelepipedo volume = new paralelepipedo(ptr3d, size);
            lin = lista[2] as CLinhaWF;
            byte idEsfera = CConverte.ToByte(lin.STRS[1]); //id do órgão ao qual será inserida a esfera
            // The background ids are one comma-separated field, so several ids can share one
            // entry.
            byte[] idFundo = CConverte.ToArray1DByte(lin.STRS[2], CString.cVirgula);
            lin = lista[3] as CLinhaWF;
            byte rMin = CConverte.ToByte(lin.STRS[1]), rMax = CConverte.ToByte(lin.STRS[2]);
            int Esferas = CConverte.ToInt(lin.STRS[3]);
            //Retirada dos índices das chamadas dos dados de entrada de cada
            //*************************************************************************
            CFantoma fanSaida = new CFantoma(fanEntrada);
            int x, y, z;
            int li, ci, ui, lf, cf, uf;
            // The upper limits are exclusive here, and the loops and ContemIdFundo treat them as
            // such. The first pair is used as x (column), the second as y (row) and the third as z
            // (slice).
            paralelepipedo.LimitesExclusivoSuperior(volume, out li, out ci, out ui, out lf, out cf, out uf);
            //método que escolhe os voelxels dentro do volume desejado e que garantidamente atendem os identifcadores
            int NEsferas = 0;
            Point3DCollection colptr3dCentrosEsferas = new Point3DCollection();
            // Centres are drawn at random inside the volume and kept only when they land on one of
            // the background ids. If the volume holds none of those ids, no sphere is placed.
            if (!ContemIdFundo(fanSaida, idFundo, li, ci, ui, lf, cf, uf)) Esferas = 0;
            // A drawn point that is not on a background id is thrown away and drawn again. The
            // same voxel can be drawn twice, which places two spheres at one centre.
            while (NEsferas < Esferas)
            {
                x = (int)CGNA.ranu(li, lf);
                y = (int)CGNA.ranu(ci, cf);
                z = (int)CGNA.ranu(ui, uf);
                for (int k = 0; k < idFundo.Length; k++)
                {
                    if (fanSaida[z, y, x] == idFundo[k])
                    {
                        NEsferas++;
                        colptr3dCentrosEsferas.Add(new Point3D(x, y, z));
                        break;
                    }
                }
            }
            //Coloca as esferas no fundo especificado
            for (int indNEsferas = 0; indNEsferas < colptr3dCentrosEsferas.Count; indNEsferas++)
            {
                x = (int)colptr3dCentrosEsferas[indNEsferas].X;
                y = (int)colptr3dCentrosEsferas[indNEsferas].Y;
                z = (int)colptr3dCentrosEsferas[indNEsferas].Z;
                // The upper argument is one past rMax, and the value is truncated to int.
                int rEsfera = (int)CGNA.ranu(rMin, rMax+1);
                // Each sphere is drawn into the result of the previous one, so later spheres are
                // drawn over earlier ones.
                fanSaida = AdicionaEsfera(z, y, x, rEsfera, idEsfera, idFundo, fanSaida);
            }
            return fanSaida;
        }

        /// <summary>
        /// Scans the box with exclusive upper limits and returns true at the first voxel that
        /// matches any background id. An empty id array or an empty box returns false.
        /// </summary>
        private static bool ContemIdFundo(CFantoma fan, byte[] idFundo, int li, int ci, int ui, int lf, int cf, int uf)
        {
            for (int z = ui; z < uf; z++)
                for (int y = ci; y < cf; y++)
                    for (int x = li; x < lf; x++)
                        for (int k = 0; k < idFundo.Length; k++)
                            if (fan[z, y, x] == idFundo[k]) return true;
            return false;
        }
		
    #endregion
    }//Fim da Classe
}//Fim do namespae
