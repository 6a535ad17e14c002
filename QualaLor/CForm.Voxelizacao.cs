using System;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using System.Numerics;
using System.Windows;
using System.Collections.Generic;

namespace QualaLor
{
    public partial class CForm : System.Windows.Forms.Form
    {
        //Método auxiliar chamado pelo método TrocaRegiaoAtual que recebe como entradas: um FantomaSGI com arquivo da imagem já aberto em memória; um booleano bRegiao3D que indica
        //se se deseja regiões 3D (true) ou 2D (false) e uma FormaCLF préviamente criada que indica a forma geométrica que delimita a região de interesse. Retorna CFantomaSGI novo.
        //Esse método ajusta-se ao método TrocaRegiaoAtual para a seleção da forma de propagação a ser selecionada para cada um dos vóxeis sementes que deverão ser indicados.
        public CFantomaSGI TrocaRegiaoAPartirDeSementes_Fclf(bool bRegiao3D, FormaCLF fclf, CFantomaSGI fanEntrada)
        {
            int nFE = fclf.ToInt();
            // Row 0 is the old/new id row with defaults 0 and 200. Seed rows are appended after
            // it, so every later index into the sheet output is shifted by one.
            ArrayList vtStrPlanilha = new ArrayList( nFE + 1) { new CLinhaWF("Id Velho, Id Novo, -)", "0", "200", "-") };
            int mPixelAtual = fanEntrada.Colunas - 1, kPixelAtual = fanEntrada.Linhas - 1;
            // Only four seed defaults exist, the image corners, so fclf.ToInt() must be 1 to 4 or
            // arrayPtFoco2D[j-1] goes out of range. For a 512 x 512 image they are (0,0), (511,0),
            // (0,511) and (511,511).
            Point[] arrayPtFoco2D = new Point[] { new Point(0d, 0d), new Point(mPixelAtual, 0d), new Point(0d, kPixelAtual), new Point(mPixelAtual, kPixelAtual) };
            for (int j = 1; j <= nFE; j++)
                vtStrPlanilha.Add(new CLinhaWF(string.Format("Localização da {0}a Semente", j), arrayPtFoco2D[j-1].X.ToString(), arrayPtFoco2D[j-1].Y.ToString(), "0"));
            Planilha planilha = new Planilha( Icon, vtStrPlanilha, Text, new string[] { ""+(char)189, ""+(char)186, ""+(char)166, ""+(char)136 }, Planilha.vtiLargurasColunas);
            CPointCollection ptfoco_MresAtual = new CPointCollection();
            CPoint3DCollection ptr3dValorIgm = new CPoint3DCollection();
            try
            {
                planilha.ShowDialog();
                if (planilha.bCalcular)
                {
                    AtualizaJanelaEFixaCursorEspera(strExecucao);
                    ArrayList listaSaida = planilha.listaSaida;
                    ptfoco_MresAtual = CPointCollection.ToCPointCollection(listaSaida, 2, 3);
                    CLinhaWF linhaAtual;
                    // Row 0 of the sheet is the old/new id row, not a seed, so the loop starts at
                    // i + 1 and stops one short. ptr3dValorIgm therefore gets one entry per seed,
                    // and ptfoco_MresAtual[0] keeps the id pair that is passed separately below.
                    for (int i = 0; i < ptfoco_MresAtual.Count - 1; i++)
                    {
                        linhaAtual = (CLinhaWF)listaSaida[i + 1];
                        // X and Y come from the parsed point collection, but the third coordinate
                        // is read from the row's own field 3. That field starts at "0" for every
                        // seed.
                        ptr3dValorIgm.Add(new Point3D(ptfoco_MresAtual[i + 1].X, ptfoco_MresAtual[i + 1].Y, CConverteMistas.ToDouble(linhaAtual[3])));
                    }
                }
                else
                    return null;
            }
            finally
            {
                // Runs on both the cancel path and the calculate path, so the sheet is released
                // before the early return null.
                LiberaEAnula(planilha);
            }
            // The first point carries the old/new id pair and the Point3D list carries the seeds,
            // in sheet order.
            return fanEntrada.TrocaRegiaoAPartirDeSementes(bRegiao3D, ptfoco_MresAtual[0], ptr3dValorIgm);
        }
        //Lê uma lista do fantoma Wavefront, escrita em formato OBJ (Alias), para ser convertido para o formato do OpenEGAR (idVoxel=X Y Z, X Y Z...).
        //Método considerado provisório (ainda não programado para ser executado em tempo real).
        public void ListStrPorFantoma_VerticesFaces_OBJ(char cSeparadorGeral, EnumSoftwareMalha enumSoftware, string strChaveVertices, string strChaveFaces, string strChaveInicioOrgaoAtual0, string strChaveInicioOrgaoAtual1,
                                string strNomeCompletoArquivoFantomaEntradaOBJ, out CPoint3DCollection colecaoPtr3dVerticesOrgao, out CListString listStrIdsFaces)
        {
            //Abrindo e lendo o arquivo do fantoma Alias para obter os nomes dos órgãos:
            System.IO.StreamReader sr = CListString.CriaLeitorArquivoTexto(strNomeCompletoArquivoFantomaEntradaOBJ);
            colecaoPtr3dVerticesOrgao = new CPoint3DCollection();
            string linhaLida = sr.ReadLine();
            string[] cas = null;
            bool fim = false;

            while (!fim)
            {
                // For RapidForm one extra line is consumed before each search.
                if (enumSoftware == EnumSoftwareMalha.RapidForm)
                    linhaLida = sr.ReadLine();
                //Procurando o início da descrição de algum órgão na lista do fantoma:
                while (!linhaLida.Contains(strChaveInicioOrgaoAtual0))
                {
                    linhaLida = sr.ReadLine();
                    if (sr.EndOfStream)
                    {
                        fim = true;
                        break;
                    }
                }
                cas = CStringMistas.Split(cSeparadorGeral, linhaLida);
                //Procurando pelos vértices de formatação dos polígonos deste órgão atual:
                while (!cas[0].Equals(strChaveVertices))
                {
                    linhaLida = sr.ReadLine();
                    if (sr.EndOfStream)
                    {
                        fim = true;
                        break;
                    }
                    // Lines shorter than four characters are skipped, since they cannot hold a key
                    // plus three coordinates.
                    while (linhaLida.Length < 4)
                    {
                        linhaLida = sr.ReadLine();
                        if (sr.EndOfStream)
                        {
                            fim = true;
                            break;
                        }
                    }
                    cas = CStringMistas.Split(cSeparadorGeral, linhaLida);
                }
                //Coletando os vértices dos polígonos deste fantoma:
                if (!linhaLida.Equals(strChaveInicioOrgaoAtual1))
                    continue;
                if (fim)
                    break;
                while (cas[0].Equals(strChaveVertices))
                {
                    colecaoPtr3dVerticesOrgao.Add(CPoint3DCollection.ToPoint3D(linhaLida, cSeparadorGeral, 1, 2, 3));
                    cas = ToArray1DStringStreamReader(cSeparadorGeral, out linhaLida, ref sr);
                    // A line shorter than four characters ends the vertex block of this organ.
                    if (linhaLida.Length < 4)
                        break;
                }
                //Saindo do "while" para evitar ir até o final da lista do Fantoma, já que o RapidForm organiza os vértices e faces dos órgãos sequencialmente na leitura do arquivo .obj!!!
                fim = true;
            }

            listStrIdsFaces = new CListString();
            fim = false;
            while (!fim)
            {
                //Coletando as faces dos polígonos:
                if (linhaLida.Length > 4 && cas[0].Equals(strChaveFaces))
                {
                    //Checando novamente os vértices de formatação dos polígonos deste fantoma:
                    while (cas[0].Equals(strChaveFaces))
                    {
                        listStrIdsFaces.Add(ObtemPoligonos(linhaLida, cSeparadorGeral, 0));
                        cas = ToArray1DStringStreamReader(cSeparadorGeral, out linhaLida, ref sr);
                        if (cas == null)
                            break;
                    }
                    // Only the first contiguous run of face lines after the vertices is taken.
                    // Later face runs belong to other organs.
                    break;
                }
                if (sr.EndOfStream) fim = true;
                cas = ToArray1DStringStreamReader(cSeparadorGeral, out linhaLida, ref sr);
            }
            sr.Close();
        }

        public void ListStrPorFantoma_VerticesFaces_OBJ(char cSeparadorGeral, string strChaveVertices, string strChaveFaces, int NAcumuladoVertices, string strNomeCompletoArquivoFantomaEntradaTXT,
                                                        out CPoint3DCollection colecaoPtr3dVerticesOrgao, out CListString listStrIdsFaces)
        {
            //Abrindo e lendo o arquivo do fantoma Alias para obter os nomes dos órgãos:
            System.IO.StreamReader sr = CListString.CriaLeitorArquivoTexto(strNomeCompletoArquivoFantomaEntradaTXT);
            colecaoPtr3dVerticesOrgao = new CPoint3DCollection();
            string linhaProcurada = "";
            string[] cas = null;
            while (!sr.EndOfStream)
            {
                while (true)
                {
                    cas = ToArray1DStringStreamReader(cSeparadorGeral, out linhaProcurada, ref sr);
                    // The organ marker is a line with a single field whose integer equals
                    // NAcumuladoVertices, the running vertex total before this organ. The vertex
                    // lines follow it directly.
                    if (cas != null && cas.Length == 1 && CConverteMistas.ToInt(linhaProcurada) == NAcumuladoVertices)
                        break;
                    if (sr.EndOfStream)
                        break;
                }
                cas = ToArray1DStringStreamReader(cSeparadorGeral, out linhaProcurada, ref sr);
                //Coletando os vértices dos polígonos deste fantoma:
                while (cas != null && cas[0].Equals(strChaveVertices))
                {
                    colecaoPtr3dVerticesOrgao.Add(CPoint3DCollection.ToPoint3D(linhaProcurada, cSeparadorGeral, 1, 2, 3));
                    cas = ToArray1DStringStreamReader(cSeparadorGeral, out linhaProcurada, ref sr);
                }
                // The outer loop runs only once. It exists just to stop at the end of the stream.
                break;
            }
            listStrIdsFaces = new CListString();
            while (cas != null)
            {
                //Coletando as faces dos polígonos:
                if (cas[0].Equals(strChaveFaces))
                    listStrIdsFaces.Add(ObtemPoligonos(linhaProcurada, cSeparadorGeral, 0));
                else
                    break;
                if (sr.EndOfStream)
                    break;
                cas = ToArray1DStringStreamReader(cSeparadorGeral, out linhaProcurada, ref sr);
            }
            sr.Close();
        }

        //Caso em que são passados os arquivos do BodyParts para a visualização no MimVista.
        //Neste caso, em cada chamada a partir do 2o. órgão, seria mais conveniente abrir a
        //streal e passá-la por referência para o início de cada órgão.
        public void ListStrPorFantoma_VerticesFaces_OBJ(char cSeparadorGeral, string strChaveVertices, string strChaveFaces, int NAcumuladoVertices, ref System.IO.StreamReader sr, 
                                                        out CPoint3DCollection colecaoPtr3dVerticesOrgao, out CListString listStrIdsFaces)
        {
            CListString listStrVertices = new CListString();
            listStrIdsFaces = new CListString();
            colecaoPtr3dVerticesOrgao = new CPoint3DCollection();
            // Vertices are renumbered globally. With NAcumuladoVertices = 101, the first line "v
            // 1.0 2.0 3.0" becomes "101 1.0 2.0 3.0". ToPoint3D then reads fields 1 to 3, so the
            // index itself is not kept in the point.
            int contadorVertices = NAcumuladoVertices - 1;
            string linhaProcurada;
            string[] stRbtnAtual;
            //Coletando os vértices dos polígonos deste fantoma:
            while (true)
            {
                stRbtnAtual = ToArray1DStringStreamReader(cSeparadorGeral, out linhaProcurada, ref sr);
                // The line that ends the vertex run is kept in stRbtnAtual and tested as the first
                // face line below.
                if (stRbtnAtual[0].Equals(strChaveVertices))
                {
                    contadorVertices++;
                    listStrVertices.Add(linhaProcurada.Replace(strChaveVertices, contadorVertices.ToString()));
                }
                else
                    break;
            }
            for (int i = 0; i < listStrVertices.Count; i++)
                colecaoPtr3dVerticesOrgao.Add(CPoint3DCollection.ToPoint3D(listStrVertices[i], cSeparadorGeral, 1, 2, 3));
            while (stRbtnAtual != null)
            {
                //Coletando as faces dos polígonos:
                if (stRbtnAtual[0].Equals(strChaveFaces))
                    listStrIdsFaces.Add(ObtemPoligonos(linhaProcurada, cSeparadorGeral, 0));
                else
                    return;
                if (sr.EndOfStream)
                    return;
                stRbtnAtual = ToArray1DStringStreamReader(cSeparadorGeral, out linhaProcurada, ref sr);
            }
        }

        public CListString VoxelizacaoNomesOrgaos_OrdemEscritaOBJ(char cSeparadorGeral, int NOrgaos, string strChaveVertices, string strChaveFaces, string strNomeArquivoOBJ, out string strSoftwareOrigemOBJ)
        {
            //Abrindo e lendo o arquivo do fantoma Alias para obter os nomes dos órgãos:
            System.IO.StreamReader sr = CListString.CriaLeitorArquivoTexto(strNomeArquivoOBJ);
            string linhaLida;
            string[] stRbtnAtual = ToArray1DStringStreamReader(cSeparadorGeral, out linhaLida, ref sr);
            EnumSoftwareMalha esmOBJ = ObtemEnumEDescricaoSoftwareDeMalha(linhaLida, out strSoftwareOrigemOBJ);
            // 3ds Max puts the object keyword in the second field, so field 0 is skipped for it.
            // The other exporters put it in field 0.
            int iPos = esmOBJ == EnumSoftwareMalha._3dsMax ? 1 : 0;
            //As palavras-chave foram inferidas desta heuristica a cada software:
            string sObjetoOBJ = string.Empty;
            // Each exporter marks a new organ differently: "object" (3ds Max), "o" (Blender) or
            // "usemtl" (RapidForm). Any other exporter throws below.
            if (esmOBJ == EnumSoftwareMalha._3dsMax)
                sObjetoOBJ = "object";
            else if (esmOBJ == EnumSoftwareMalha.Blender)
                sObjetoOBJ = "o";
            else if (esmOBJ == EnumSoftwareMalha.RapidForm)
                sObjetoOBJ = "usemtl";
            if (sObjetoOBJ.Equals(string.Empty) || strSoftwareOrigemOBJ.Equals(string.Empty))
                throw new System.Exception("Tipo de escrita no OBJ ainda não implementada!!!");
            //Coletando os vértices e as faces dos órgãos:
            CListString listaSaida = new CListString();
            while (!sr.EndOfStream)
            {
                //Coletando os vértices dos polígonos deste fantoma:
                if (CStringMistas.EStringNaoNulaENaoVazia(linhaLida))
                {
                    if (stRbtnAtual[0].Equals(strChaveVertices))
                        linhaLida = ToArray1DStringPulandoLinhasStreamReader(cSeparadorGeral, 0, strChaveVertices, linhaLida, out stRbtnAtual, ref sr);
                    if (CStringMistas.EStringNaoNulaENaoVazia(linhaLida) && stRbtnAtual[0].Equals(strChaveFaces))
                        linhaLida = ToArray1DStringPulandoLinhasStreamReader(cSeparadorGeral, 0, strChaveFaces, linhaLida, out stRbtnAtual, ref sr);
                }
                else
                    stRbtnAtual = ToArray1DStringStreamReader(cSeparadorGeral, out linhaLida, ref sr);
                if (stRbtnAtual != null)
                {
                    if (stRbtnAtual.Length > iPos && stRbtnAtual[iPos].Equals(sObjetoOBJ))
                    {
                        string linhaParaExportar = string.Empty;
                        // Names with spaces are split into several fields and rejoined with single
                        // spaces. "o Left Lung" gives "Left Lung"; runs of spaces collapse to one.
                        for (int i = iPos + 1; i < stRbtnAtual.Length; )
                        {
                            linhaParaExportar += stRbtnAtual[i++];
                            //Juntando os nomes dos órgãos separados pelo espaco " "
                            while (i < stRbtnAtual.Length)
                                linhaParaExportar += string.Format(" {0}", stRbtnAtual[i++]);
                        }
                        //Guardando os nomes dos órgãos:
                        if (CStringMistas.EStringNaoNulaENaoVazia(linhaParaExportar))
                        {
                            listaSaida.Add(linhaParaExportar);
                            // Reading stops once NOrgaos names are found, so trailing objects
                            // beyond the counted organs are ignored.
                            if (listaSaida.Count == NOrgaos)
                                break;
                        }
                    }
                    stRbtnAtual = ToArray1DStringStreamReader(cSeparadorGeral, out linhaLida, ref sr);
                }
            }
            sr.Close();
            return listaSaida;
        }

        //Lê um arquivo OBJ e conta os vértices de cada órgão na ordem de escrita.
        public System.Drawing.Point[] VoxelizacaoContagemVertices_OrdemEscritaOBJ(char cSeparadorGeral, string strChaveVertices, string strNomeArquivoOBJ)
        {
            //Abrindo e lendo o arquivo do fantoma Alias para obter os nomes dos órgãos:
            System.IO.StreamReader sr = CListString.CriaLeitorArquivoTexto(strNomeArquivoOBJ);
            string linhaLida;
            string[] stRbtnAtual = ToArray1DStringStreamReader(cSeparadorGeral, out linhaLida, ref sr);
            //Coletando os vértices e as faces dos órgãos:
            List<int> listaSaida = new System.Collections.Generic.List<int>();
            int contagemVertices;
            while (!sr.EndOfStream)
            {
                if (stRbtnAtual != null)
                {
                    //Coletando os vértices dos polígonos deste fantoma:
                    ToArray1DStringProcurandoChaveStreamReader(cSeparadorGeral, 0, strChaveVertices, out linhaLida, out stRbtnAtual, ref sr);
                    contagemVertices = 0;
                    while (stRbtnAtual != null && stRbtnAtual[0].Equals(strChaveVertices))
                    {
                        contagemVertices++;
                        stRbtnAtual = ToArray1DStringStreamReader(cSeparadorGeral, out linhaLida, ref sr);
                        if (sr.EndOfStream || !CStringMistas.EStringNaoNulaENaoVazia(linhaLida))
                            break;
                    }
                    // Runs with no vertex lines are not counted, so the list holds only organs
                    // that have vertices.
                    if (contagemVertices != 0)
                        listaSaida.Add(contagemVertices);
                }
                //Para o caso de "return'.stl' por causa do acento.
                if (!CStringMistas.EStringNaoNulaENaoVazia(linhaLida) || linhaLida.Length < 2)
                    stRbtnAtual = ToArray1DStringStreamReader(cSeparadorGeral, out linhaLida, ref sr);
            }
            sr.Close();
            System.Drawing.Point[] pontoSaida = new System.Drawing.Point[listaSaida.Count];
            for (int i = 0; i < pontoSaida.Length; i++)
                pontoSaida[i] = new System.Drawing.Point(i + 1, listaSaida[i]);
            return pontoSaida;
        }

        //Lê um arquivo TXT no formato x="" y="" z="" e cria um VTPTR2D_Contagem_Nome para edição.
        public System.Drawing.Point[] VoxelizacaoContagemVertices_OrdemEscritaTXT(char cSeparadorGeral, int NOrgaos, string strChaveVertices, string strNomeArquivoTXT)
        {
            //Abrindo e lendo o arquivo do fantoma para obter os nomes dos órgãos:
            System.IO.StreamReader sr = CListString.CriaLeitorArquivoTexto(strNomeArquivoTXT);
            string[] stRbtnAtual = ToArray1DStringStreamReader(cSeparadorGeral, ref sr);
            // The result always has NOrgaos entries. An organ with no vertex lines keeps a count
            // of 0.
            int[] listaSaida = new int[NOrgaos];
            for (int i = 0; i < listaSaida.Length; i++)
            {
                listaSaida[i] = 0;
                //Procurando os órgãos com o formato correto do arquivo...
                while (!(stRbtnAtual.Length == 1))
                    stRbtnAtual = ToArray1DStringStreamReader(cSeparadorGeral, ref sr);
                //Obtendo a contagem de vértices do órgão atual:
                stRbtnAtual = ToArray1DStringStreamReader(cSeparadorGeral, ref sr);
                while (stRbtnAtual[0].Equals(strChaveVertices))
                {
                    listaSaida[i]++;
                    stRbtnAtual = ToArray1DStringStreamReader(cSeparadorGeral, ref sr);
                    if (sr.EndOfStream || stRbtnAtual == null)
                        break;
                }
            }
            sr.Close();
            System.Drawing.Point[] pontoSaida = new System.Drawing.Point[NOrgaos];
            for (int i = 0; i < listaSaida.Length; i++)
                pontoSaida[i] = new System.Drawing.Point(i + 1, listaSaida[i]);
            return pontoSaida;
        }

        public System.Drawing.Point[] VoxelizacaoContagemDescrescenteVerticesTXT(char cSeparadorGeral, int NOrgaos, string strChaveVertices, string strNomeArquivoTXT)
        {
            // The counts are taken in write order first, then passed on for descending order.
            System.Drawing.Point[] vtptrContagensUnidimensionais = VoxelizacaoContagemVertices_OrdemEscritaTXT(cSeparadorGeral, NOrgaos, strChaveVertices, strNomeArquivoTXT);
            return CConverteMistas.ToArray1DPointWF_OrdemDecrescente(vtptrContagensUnidimensionais, false);
        }

        //Método para a visualização de arquivos TXT no formato ("<point x=""   y=""  z=""/>")
        public void VoxelizacaoDimensoesMundoPixel_AmostrasXYZ(string strNomeArquivoTXT, double arestaVoxel, out Size3D szi3d_CLFfan, out CPoint3DCollection colecaoPtr3dVerticesOrgao, out Point[] vtptr2d_X01_Y23_Z45)
        {
            AtualizaJanelaEFixaCursorEspera(strExecucao);
            //Abrindo e lendo o arquivo do fantoma para obter os nomes dos órgãos:
            System.IO.StreamReader sr = CListString.CriaLeitorArquivoTexto(strNomeArquivoTXT);
            // The minima start at MaxValue and the maxima at MinValue, so the first point sets
            // both bounds. With no points the bounds stay at these extremes.
            double XCoordMinima_mm = System.Double.MaxValue;
            double YCoordMinima_mm = System.Double.MaxValue;
            double ZCoordMinima_mm = System.Double.MaxValue;
            double XCoordMaxima_mm = System.Double.MinValue;
            double YCoordMaxima_mm = System.Double.MinValue;
            double ZCoordMaxima_mm = System.Double.MinValue;
            Point3D ptr3dXYZMaiorOrigem = new Point3D(XCoordMaxima_mm, YCoordMaxima_mm, ZCoordMaxima_mm);
            Point3D ptr3dXYZMenorOrigem = new Point3D(XCoordMinima_mm, YCoordMinima_mm, ZCoordMinima_mm);
            Point3D ptr3dXYZ;
            string linhaLida = CStringMistas.StrComApenasUmEspaco(sr.ReadLine());
            //A heurística assume que ambiente esteja em inglês e que por isso em REGIÕES O DECIMAL SERÁ SEMPRE ".":
            char charSepDecimalTXT = CStringWF.ObtemSeparadorDeStringsNaLinha(linhaLida);
            // The file is closed and reopened so the data loop starts again from the first line
            // after the separator has been detected.
            sr.Close();
            sr = CListString.CriaLeitorArquivoTexto(strNomeArquivoTXT);
            linhaLida = sr.ReadLine();
            //Procurando os órgãos com o formato correto do arquivo...
            colecaoPtr3dVerticesOrgao = new CPoint3DCollection();
            while (linhaLida != null)
            {
                if (CStringMistas.EStringNaoNulaENaoVazia(linhaLida))
                {
                    //Obtendo informações sobre os limitantes mínimos e máximos em X, Y e Z na região ocupada pelo fantoma:
                    string[] vtStrLinhaLida = CStringMistas.Split(charSepDecimalTXT, linhaLida);
                    ptr3dXYZ = CPoint3DCollection.ToPoint3D(vtStrLinhaLida, 0, 1, 2);
                    colecaoPtr3dVerticesOrgao.Add(ptr3dXYZ);
                    XCoordMinima_mm = System.Math.Min(ptr3dXYZ.X, XCoordMinima_mm);
                    YCoordMinima_mm = System.Math.Min(ptr3dXYZ.Y, YCoordMinima_mm);
                    ZCoordMinima_mm = System.Math.Min(ptr3dXYZ.Z, ZCoordMinima_mm);
                    XCoordMaxima_mm = System.Math.Max(ptr3dXYZ.X, XCoordMaxima_mm);
                    YCoordMaxima_mm = System.Math.Max(ptr3dXYZ.Y, YCoordMaxima_mm);
                    ZCoordMaxima_mm = System.Math.Max(ptr3dXYZ.Z, ZCoordMaxima_mm);
                    ptr3dXYZMenorOrigem = new Point3D(XCoordMinima_mm, YCoordMinima_mm, ZCoordMinima_mm);
                    ptr3dXYZMaiorOrigem = new Point3D(XCoordMaxima_mm, YCoordMaxima_mm, ZCoordMaxima_mm);
                }
                else
                    break;
                linhaLida = sr.ReadLine();
            }
            sr.Close();
            vtptr2d_X01_Y23_Z45 = ObtemVTPtr2dComAjustes_X01_Y23_Z45(arestaVoxel, ptr3dXYZMenorOrigem, ptr3dXYZMaiorOrigem, out szi3d_CLFfan);
        }

        //Método para a visualização de arquivos TXT no formato ("<point x=""   y=""  z=""/>")
        public void VoxelizacaoDimMundoPixel(char cSeparadorGeral, string strNomeArquivoTXT, string strChaveOrgaos, string strChaveVertices, int dimMaximaSaida, out int NOrgaos, 
                                             out double arestaVoxel, out Size3D szi3dFan, out Point[] vtptr2d_X01_Y23_Z45)
        {
            //Abrindo e lendo o arquivo do fantoma para obter os nomes dos órgãos:
            System.IO.StreamReader sr = CListString.CriaLeitorArquivoTexto(strNomeArquivoTXT);
            double XCoordMinima_mm = System.Double.MaxValue;
            double YCoordMinima_mm = System.Double.MaxValue;
            double ZCoordMinima_mm = System.Double.MaxValue;
            double XCoordMaxima_mm = System.Double.MinValue;
            double YCoordMaxima_mm = System.Double.MinValue;
            double ZCoordMaxima_mm = System.Double.MinValue;
            Point3D ptr3dXYZMaiorOrigem = new Point3D(XCoordMaxima_mm, YCoordMaxima_mm, ZCoordMaxima_mm);
            Point3D ptr3dXYZMenorOrigem = new Point3D(XCoordMinima_mm, YCoordMinima_mm, ZCoordMinima_mm);
            Point3D ptr3dXYZ;
            string linhaLida = sr.ReadLine();
            NOrgaos = 0;
            //Procurando os órgãos com o formato correto do arquivo...
            while (!sr.EndOfStream)
            {
                if (CStringMistas.EStringNaoNulaENaoVazia(linhaLida))
                {
                    // Every line that contains strChaveOrgaos counts as one organ. The bounds are
                    // shared across all organs, giving one box for the whole phantom.
                    if (linhaLida.Contains(strChaveOrgaos))
                    {
                        NOrgaos++;
                        string[] stRbtnAtual;
                        //Obtendo informações sobre os limitantes mínimos e máximos em X, Y e Z na região ocupada pelo fantoma:
                        while (true)
                        {
                            stRbtnAtual = ToArray1DStringStreamReader(cSeparadorGeral, out linhaLida, ref sr);
                            if (stRbtnAtual[0].Equals(strChaveVertices))
                            {
                                ptr3dXYZ = CPoint3DCollection.ToPoint3D(linhaLida, cSeparadorGeral, 1, 2, 3);
                                XCoordMinima_mm = System.Math.Min(ptr3dXYZ.X, XCoordMinima_mm);
                                YCoordMinima_mm = System.Math.Min(ptr3dXYZ.Y, YCoordMinima_mm);
                                ZCoordMinima_mm = System.Math.Min(ptr3dXYZ.Z, ZCoordMinima_mm);
                                XCoordMaxima_mm = System.Math.Max(ptr3dXYZ.X, XCoordMaxima_mm);
                                YCoordMaxima_mm = System.Math.Max(ptr3dXYZ.Y, YCoordMaxima_mm);
                                ZCoordMaxima_mm = System.Math.Max(ptr3dXYZ.Z, ZCoordMaxima_mm);
                            }
                            else
                                break;
                        }
                        ptr3dXYZMenorOrigem = new Point3D(XCoordMinima_mm, YCoordMinima_mm, ZCoordMinima_mm);
                        ptr3dXYZMaiorOrigem = new Point3D(XCoordMaxima_mm, YCoordMaxima_mm, ZCoordMaxima_mm);
                    }
                }
                else
                    break;
                linhaLida = sr.ReadLine();
            }
            sr.Close();
            // The output voxel edge and grid size are derived from the whole-phantom box and
            // dimMaximaSaida.
            vtptr2d_X01_Y23_Z45 = ObtemVTPtr2d_X01_Y23_Z45(dimMaximaSaida, ptr3dXYZMenorOrigem, ptr3dXYZMaiorOrigem, out arestaVoxel, out szi3dFan);
        }

        //Método auxiliar para calcularmos a voxelização através dos arquivo OBJs:
        public void VoxelizacaoDimMundoPixel(char cSeparadorGeral, string strChaveVertices, string strNomeArquivoOBJ, int NOrgaos, out EnumSoftwareMalha enumSoftware,
                                             out Point3D ptr3dXYZFanInicial, out Point3D ptr3dXYZFanFinal, out CListString listaStrInicioOrgaos, out List<double> listaVoisFisicos)
        {
            //Abrindo e lendo o arquivo do fantoma Alias para obter os nomes dos órgãos:
            System.IO.StreamReader sr = CListString.CriaLeitorArquivoTexto(strNomeArquivoOBJ);
            // The first line identifies the exporting software and is not read as data.
            enumSoftware = ObtemEnumSoftwareDeMalha(sr.ReadLine());
            string linhaLida = sr.ReadLine();
            while (!CStringMistas.EStringNaoNulaENaoVazia(linhaLida))
                linhaLida = sr.ReadLine();
            ptr3dXYZFanFinal = new Point3D(System.Double.MinValue, System.Double.MinValue, System.Double.MinValue);
            ptr3dXYZFanInicial = new Point3D(System.Double.MaxValue, System.Double.MaxValue, System.Double.MaxValue);
            listaStrInicioOrgaos = new CListString();
            listaVoisFisicos = new List<double>();
            string[] stRbtnAtual;
            Point3D ptr3dPA, ptr3dMenorPintaRetos, ptr3dMaiorPintaRetos;
            int iOrgaoProcessado = 0;
            while (!sr.EndOfStream)
            {
                if (CStringMistas.EStringNaoNulaENaoVazia(linhaLida))
                {
                    // The per-organ corners start inverted. ptr3dMaiorPintaRetos starts at
                    // MaxValue and is lowered by MinimoPtr3d, ending as the organ's lower corner.
                    // ptr3dMenorPintaRetos is raised by MaximoPtr3d, ending as the upper corner.
                    ptr3dMenorPintaRetos = new Point3D(System.Double.MinValue, System.Double.MinValue, System.Double.MinValue);
                    ptr3dMaiorPintaRetos = new Point3D(System.Double.MaxValue, System.Double.MaxValue, System.Double.MaxValue);
                    while (true)
                    {
                        if (sr.EndOfStream)
                            break;
                        linhaLida = sr.ReadLine();
                        while (!CStringMistas.EStringNaoNulaENaoVazia(linhaLida) && !sr.EndOfStream)
                            linhaLida = sr.ReadLine();
                        if (!CStringMistas.EStringNaoNulaENaoVazia(linhaLida))
                            break;
                        stRbtnAtual = CStringMistas.Split(cSeparadorGeral, linhaLida);
                        while (!stRbtnAtual[0].Equals(strChaveVertices))
                        {
                            if (sr.EndOfStream)
                                break;
                            linhaLida = sr.ReadLine();
                            while (!CStringMistas.EStringNaoNulaENaoVazia(linhaLida) && !sr.EndOfStream)
                                linhaLida = sr.ReadLine();
                            if (!CStringMistas.EStringNaoNulaENaoVazia(linhaLida))
                                break;
                            stRbtnAtual = CStringMistas.Split(cSeparadorGeral, linhaLida);
                        }
                        //Obtendo informações sobre os limitantes mínimos e máximos em X, Y e Z na região ocupada pelo fantoma:
                        if (stRbtnAtual[0].Equals(strChaveVertices))
                        {
                            // The first vertex line of each organ is stored as that organ's start
                            // marker for later reads.
                            listaStrInicioOrgaos.Add(linhaLida);
                            do
                            {
                                ptr3dPA = CPoint3DCollection.ToPoint3D(linhaLida, cSeparadorGeral, 1, 2, 3);
                                ptr3dMaiorPintaRetos = CPoint3DCollection.MinimoPtr3d(ptr3dPA, ptr3dMaiorPintaRetos);
                                ptr3dMenorPintaRetos = CPoint3DCollection.MaximoPtr3d(ptr3dPA, ptr3dMenorPintaRetos);
                                // The whole-phantom box grows with every vertex of every organ,
                                // alongside the per-organ box.
                                ptr3dXYZFanInicial = CPoint3DCollection.MinimoPtr3d(ptr3dPA, ptr3dXYZFanInicial);
                                ptr3dXYZFanFinal = CPoint3DCollection.MaximoPtr3d(ptr3dPA, ptr3dXYZFanFinal);
                                if (sr.EndOfStream)
                                    break;
                                stRbtnAtual = ToArray1DStringStreamReader(cSeparadorGeral, out linhaLida, ref sr);
                                if (stRbtnAtual == null)
                                    break;
                            } while (stRbtnAtual[0].Equals(strChaveVertices));
                            iOrgaoProcessado++;
                        }
                        else
                            if (sr.EndOfStream)
                                break;
                        linhaLida = sr.ReadLine();
                        while (!CStringMistas.EStringNaoNulaENaoVazia(linhaLida) && !sr.EndOfStream)
                            linhaLida = sr.ReadLine();
                        break;
                    }
                    // One bounding-box volume is stored per organ, in file order, from the two
                    // per-organ corners.
                    if (iOrgaoProcessado <= NOrgaos)
                        listaVoisFisicos.Add(CMatematica.Volume(ptr3dMaiorPintaRetos, ptr3dMenorPintaRetos));
                }
                // Reading stops once NOrgaos organs are done, so the rest of the file is not
                // scanned.
                if (iOrgaoProcessado == NOrgaos)
                    break;
            }
            sr.Close();
        }

        //Método para o cálculo de voxelização de arquivos OBJ com base em outros parâmetros (vide os outros métodos correlacionados)...
        public void VoxelizacaoDimMundoPixel(char cSeparadorGeral, string strChaveVertices, string strNomeArquivoOBJ, int NOrgaos, int dimMaximaSaida, out EnumSoftwareMalha enumSoftware,
                                             out double arestaVoxel, out Size3D szi3dFan, out Point[] vtptr2d_X01_Y23_Z45, out CListString listaStrInicioOrgaos, out List<int> listaIntVoisEstimados)
        {
            VoxelizacaoDimMundoPixel(cSeparadorGeral, strChaveVertices, strNomeArquivoOBJ, NOrgaos, out enumSoftware, out Point3D ptr3dXYZFanInicial, out Point3D ptr3dXYZFanFinal, 
                                     out listaStrInicioOrgaos, out List<double> listaVoisFisicos);
            // The shared edge length and grid size come from the whole-phantom box, so all organs
            // use one grid.
            vtptr2d_X01_Y23_Z45 = ObtemVTPtr2d_X01_Y23_Z45(dimMaximaSaida, ptr3dXYZFanInicial, ptr3dXYZFanFinal, out arestaVoxel, out szi3dFan);
            //Convertendo os volumes físicos estimados do fantoma.OBJ em voxels para o caminho de uso no OpenEGAR:
            listaIntVoisEstimados = new List<int>();
            for (int i = 0; i < listaVoisFisicos.Count; i++)
                listaIntVoisEstimados.Add((int)(listaVoisFisicos[i] / (arestaVoxel * arestaVoxel * arestaVoxel)));
        }

        //Gera uma lista de órgãos. Padrão do OBJ:
        //Útil para saber o número de voxels de um determinado órgão...
        public void VoxelizacaoOBJTXT_ListaOrgaos(string strNomeCompletoArquivoEntradaOBJ)
        {
            AtualizaJanelaEFixaCursorEspera(strExecucao);
            char charSepEntradasTratar = CStringMistas.cEspacoBranco;
            string strChaveVertices_OBJ = "v";
            string strChaveFaces_OBJ = "f";
            // Counts are read first because their length fixes how many names the name reader
            // collects. The two lists then line up by index.
            System.Drawing.Point[] vtptrContagens1d_OBJ_pocy = VoxelizacaoContagemVertices_OrdemEscritaOBJ(charSepEntradasTratar, strChaveVertices_OBJ, strNomeCompletoArquivoEntradaOBJ);
            int nOrgaosporOBJ = vtptrContagens1d_OBJ_pocy.Length;
            CListString listaOrgaos = VoxelizacaoNomesOrgaos_OrdemEscritaOBJ(charSepEntradasTratar, nOrgaosporOBJ, strChaveVertices_OBJ, strChaveFaces_OBJ, strNomeCompletoArquivoEntradaOBJ, out string strSoftwareOrigemOBJ);
            // The list is written next to the input OBJ as "ListaRotulosContagensNomes_" plus the
            // exporter name and a text extension.
            string strNomeCompletoArquivoSaidaTXT = CStringWF.ObtemNomeCompletoPastaComBarras(strNomeCompletoArquivoEntradaOBJ) + "ListaRotulosContagensNomes_" + strSoftwareOrigemOBJ + CStringWF.StrExtensaoComPontoTexto(EnumTextFormat.txt);
            System.IO.StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoSaidaTXT);
            string strDnMaxSaida = CStringMistas.StrDnMax(listaOrgaos.Count);
            string strDnMax = CStringMistas.StrDnMax(CEstatistica.Maximo(vtptrContagens1d_OBJ_pocy, false));
            for (int i = 0; i < listaOrgaos.Count; i++)
                sw.WriteLine(string.Format(@"{0} {1} {2}", vtptrContagens1d_OBJ_pocy[i].X.ToString(strDnMaxSaida), vtptrContagens1d_OBJ_pocy[i].Y.ToString(strDnMax), listaOrgaos[i]));
            sw.Flush();
            sw.Close();
            Cursor = Cursors.Default;
            strFim = string.Format(strFim, System.IO.Path.GetFileName(strNomeCompletoArquivoSaidaTXT), System.IO.Path.GetFileName(strNomeCompletoArquivoSaidaTXT));
        }

        //Gera N órgãos. Padrão do OBJ:
        //Muito útil para a visualização de um FANTOMA em arquivo TXT...
        //ATENÇÃO! MÉTODO MAL ESCRITO COMO 'TXT', E NÃO 'sgis'.
        //Próprio para modelos simples (Fclf) para fantomas complexos de dezenas de valores discretizados necessitam de paralelização para viabilizar em termos de tempo de CPU.
        public void VoxelizacaoOBJTXTSGIs_Fclf(FormaCLF fclf, string strNomeCompletoArquivoFantomaEntradaOBJ, string strNomeCompletoArquivoListaEntradaTXT)
        {
            AtualizaJanelaEFixaCursorEspera(strExecucao);
            char charSepEntradasTratar = CStringMistas.cEspacoBranco;
            int NOrgaosAVisualizar = fclf.ToInt();
            string strChaveVertices_OBJ = "v";
            string strChaveFaces_OBJ = "f";
            // Per organ, Item1 is the output id, Item2 and Item3 are the first and last indices
            // used for the slice count, and Item4 and Item5 are the two start keys the reader
            // matches.
            Tuple< byte, int, int, string, string>[] tpBCiniCfimObjetoObjeto = ObtemInformacoesFantomaOBJ( charSepEntradasTratar, strChaveVertices_OBJ,
                strNomeCompletoArquivoListaEntradaTXT, strNomeCompletoArquivoFantomaEntradaOBJ, NOrgaosAVisualizar, out EnumSoftwareMalha enumSoftware,
                                out int NOrgaos, out double arestaVoxel, out Size3D szi3d, out Point[] vtPtrImgEsc_X01_Y23_Z45, out List<int> listaIntConversaoOrgaosDoOCdParaId);
            // The organ count and the id conversion list must agree, or the ids would not match
            // the organs.
            if (NOrgaos != listaIntConversaoOrgaosDoOCdParaId.Count)
                throw new System.Exception("Há um erro no NOrgão!!!");
            Text = @"Criando os FANTOMAs.SGI e preenchendo-os com voxels obtidos nas informações sobre vértices e faces do FANTOMA.OBJ ...";
            string strDnsDeNOrgaos = CStringMistas.StrDnMax(NOrgaos);
            string strPrefixoNomeSaida = CStringWF.StrSubtracao(strNomeCompletoArquivoFantomaEntradaOBJ, System.IO.Path.GetExtension(strNomeCompletoArquivoFantomaEntradaOBJ));
            string strExtFomatoRENVOTRASaida = CStringMistas.strPonto + dicFormatoImagemRENVOTRA[EnumImageFormatRENVOTRA.sgi];
            string strMsgProgresso = @"O {0}° órgão, com id = {1} e {2} voxels de aresta {3} cm, foi criado e salvo como FANTOMA.SGI...";
            for (int i = 0; i < NOrgaos; i++)
            {
                byte idSaida = tpBCiniCfimObjetoObjeto[i].Item1;
                int CFiniFanOBJ = tpBCiniCfimObjetoObjeto[i].Item2, CFfimFanOBJ = tpBCiniCfimObjetoObjeto[i].Item3;
                // RapidForm writes organs one after another, so the vertex key itself marks an
                // organ start. Other exporters use the stored object key.
                string strInicioOrgaoAtual = enumSoftware == EnumSoftwareMalha.RapidForm ? strChaveVertices_OBJ : tpBCiniCfimObjetoObjeto[i].Item4;
                string strInicioOrgaoAtual2 = tpBCiniCfimObjetoObjeto[i].Item5;
                ListStrPorFantoma_VerticesFaces_OBJ( charSepEntradasTratar, enumSoftware, strChaveVertices_OBJ, strChaveFaces_OBJ, strInicioOrgaoAtual,
                    strInicioOrgaoAtual2, strNomeCompletoArquivoFantomaEntradaOBJ, out CPoint3DCollection colecaoPtr3dVerticesOrgao, out CListString listStrIdsFacesOrgao);
                // The range is inclusive. Item2 = 10 and Item3 = 25 give 16 slices.
                int nSlicesOrgaoSaida = CFfimFanOBJ - CFiniFanOBJ + 1;
                // Each organ gets its own volume of the full phantom size, so every output file
                // shares one grid.
                VolumeOfInterest voi = new VolumeOfInterest(idSaida, szi3d);
                //Afastando a apuração dessa CPU de ter esta observação anterior embutida dentro do método de voxelização!!!
                VolumeOfInterest.Voxelizacao_PontosRetasPlanosVolumesVOI(charSepEntradasTratar, EnumGeometria.Volumes, nSlicesOrgaoSaida, arestaVoxel, colecaoPtr3dVerticesOrgao,
                                                                listStrIdsFacesOrgao, vtPtrImgEsc_X01_Y23_Z45, ref voi);
                CFantomaSGI fan = voi.ToCFantomaSGI(voi.FanDimensions);
                // The output name is the input path without its extension, plus the id in a fixed
                // width and the sgi extension. Ids are bytes, so at most 256 distinct ids fit.
                fan.Nome = strPrefixoNomeSaida + idSaida.ToString(strDnsDeNOrgaos) + strExtFomatoRENVOTRASaida;
                fan.WriteSGI();
                // Each phantom is disposed right after writing, so only one organ's image is held
                // in memory at a time.
                fan.Dispose();
                // The progress text reports the 1-based organ number, its id, the voxel count and
                // the edge length.
                Text = string.Format(strMsgProgresso, i + 1, idSaida, voi.Contagem, arestaVoxel);
            }
        }

        //Gera N órgãos. Padrão do OBJ:
        //Muito útil para a visualização de um FANTOMA em arquivo TXT...
        //ATENÇÃO! MÉTODO MAL ESCRITO COMO 'TXT', E NÃO 'sgis'.
        //Próprio para modelos simples (Fclf) para fantomas complexos de dezenas de valores discretizados necessitam de paralelização para viabilizar em termos de tempo de CPU.
        public void VoxelizacaoOBJTXTVOIsSGIs_Fclf( FormaCLF fclf, string strNomeCompletoArquivoFantomaEntradaOBJ, string strNomeCompletoArquivoListaEntradaTXT)
        {
            AtualizaJanelaEFixaCursorEspera(strExecucao);
            char charSepEntradasTratar = CStringMistas.cEspacoBranco;
            int NOrgaosAVisualizar = fclf.ToInt();
            string strChaveVertices_OBJ = "v";
            string strChaveFaces_OBJ = "f";
            Tuple<byte, int, int, string, string>[] tpBCiniCfimObjetoObjeto = ObtemInformacoesFantomaOBJ( charSepEntradasTratar, strChaveVertices_OBJ, strNomeCompletoArquivoListaEntradaTXT,
                            strNomeCompletoArquivoFantomaEntradaOBJ, NOrgaosAVisualizar, out EnumSoftwareMalha enumSoftware, out int NOrgaos, out double arestaVoxel, 
                                        out Size3D szi3d, out Point[] vtPtrImgEsc_X01_Y23_Z45, out List<int> listaIntConversaoOrgaosDoOCdParaId);
            if (NOrgaos != listaIntConversaoOrgaosDoOCdParaId.Count)
                throw new System.Exception("Há um erro no NOrgão!!!");
            Text = @"Criando os FANTOMAs.VOI e FANTOMAVOIs.SGI dos órgãos com as informações sobre vértices e faces do FANTOMA.OBJ...";
            string strDnsDeNOrgaos = CStringMistas.StrDnMax(NOrgaos);
            string strPrefixoNomeSaida = CStringWF.StrSubtracao(strNomeCompletoArquivoFantomaEntradaOBJ, System.IO.Path.GetExtension(strNomeCompletoArquivoFantomaEntradaOBJ));
            // The SGI copy gets a "VOI" suffix on the prefix so it does not share a name with the
            // SGI files written by the SGI-only method.
            string strPrefixoNomeSaidaSGI = CStringWF.StrSubtracao(strNomeCompletoArquivoFantomaEntradaOBJ, System.IO.Path.GetExtension(strNomeCompletoArquivoFantomaEntradaOBJ)) + "VOI";
            string strExtFomatoRENVOTRASaida_VOI = CStringWF.StrExtensaoComPontoFormatoRENVOTRA(EnumImageFormatRENVOTRA.voi);
            string strExtFomatoRENVOTRASaida_SGI = CStringWF.StrExtensaoComPontoFormatoRENVOTRA(EnumImageFormatRENVOTRA.sgi);
            string strMsgProgresso = @"O {0}° órgão, com id = {1} e {2} voxels de aresta {3} cm, foi criado e salvo como FANTOMA.VOI e FANTOMAVOI.SGI (para visualização)...";
            for (int i = 0; i < NOrgaos; i++)
            {
                byte bIdOrgaoAtual = tpBCiniCfimObjetoObjeto[i].Item1;
                int CFiniFanOBJ = tpBCiniCfimObjetoObjeto[i].Item2, CFfimFanOBJ = tpBCiniCfimObjetoObjeto[i].Item3;
                // RapidForm organs are sequential, so the vertex key marks the start. Other
                // exporters use the stored object key.
                string strInicioOrgaoAtual = enumSoftware == EnumSoftwareMalha.RapidForm ? strChaveVertices_OBJ : tpBCiniCfimObjetoObjeto[i].Item4;
                string strInicioOrgaoAtual2 = tpBCiniCfimObjetoObjeto[i].Item5;
                ListStrPorFantoma_VerticesFaces_OBJ(charSepEntradasTratar, enumSoftware, strChaveVertices_OBJ, strChaveFaces_OBJ, strInicioOrgaoAtual,
                            strInicioOrgaoAtual2, strNomeCompletoArquivoFantomaEntradaOBJ, out CPoint3DCollection colecaoPtr3dVerticesOrgao, out CListString listStrIdsFacesOrgao);
                // The range is inclusive. Item2 = 10 and Item3 = 25 give 16 slices.
                int nSlicesOrgaoSaida = CFfimFanOBJ - CFiniFanOBJ + 1;
                VolumeOfInterest voi = new VolumeOfInterest(bIdOrgaoAtual, szi3d);
                //Afastando a apuração dessa CPU de ter esta observação anterior embutida dentro do método de voxelização!!!
                VolumeOfInterest.Voxelizacao_PontosRetasPlanosVolumesVOI(charSepEntradasTratar, EnumGeometria.Volumes, nSlicesOrgaoSaida, arestaVoxel,
                    colecaoPtr3dVerticesOrgao, listStrIdsFacesOrgao, vtPtrImgEsc_X01_Y23_Z45, ref voi);
                string strAuxIDOrgaoAtual = bIdOrgaoAtual.ToString(strDnsDeNOrgaos);
                //Saída VOI:
                voi.Nome = strPrefixoNomeSaida + strAuxIDOrgaoAtual + strExtFomatoRENVOTRASaida_VOI;
                // The VOI is written before it is converted, and the SGI made from it is only for
                // viewing.
                voi.WriteVOI();
                //Criando, escrevendo e 'desalocando da memória' os FANTOMASVOI.SGI para a visualização no MIMVista:
                CFantomaSGI fan = voi.ToCFantomaVoiSGI();
                fan.Nome = strPrefixoNomeSaidaSGI + strAuxIDOrgaoAtual + strExtFomatoRENVOTRASaida_SGI;
                fan.WriteSGI();
                // One organ's SGI is held at a time, released before the next organ is voxelized.
                fan.Dispose();
                Text = string.Format(strMsgProgresso, i + 1, bIdOrgaoAtual, voi.Contagem, arestaVoxel);
            }
        }
    }
}
