using System;

using System.Collections.Generic;

using System.Linq;


using System.Windows.Forms;



namespace QualaLor

{
    /// <summary>

    /// Classe para utilizar propriedades comuns a janelas desenvolvidas para calcular os percentuais das tonalidades nas fontes

    /// idendifivadas através das pilhas de imagens nos fantomas para iodoterapia e braquiterapia

    /// </summary>

    public partial class CForm : System.Windows.Forms.Form

    {

        /// <summary>

        /// método para gerar as fontes de Radioimunoterapia!!!

        /// </summary>

        /// <param name="vtfanEntrada">string[] no padrão -> strFontesIntervalos, strVolumeFontes, strVolumePosterior, strMedio! Nota... são ids da ICRP110:

        /// {72, 60, 90, 12, 62, 40} </param>

        public void Radioiodoterapia2(CFantomaSGI[] vtfanEntrada)

        {

            //desempacota as estruturas!!!

            CFantomaSGI fanFontesIntervalos = vtfanEntrada[0].Clone();

            CFantomaSGI fanVolumeFontes = vtfanEntrada[1].Clone(); //A mesma IMAGEM do órgão FONTE

            CFantomaSGI fanVolumePosterior = vtfanEntrada[2].Clone(); //Imagem posterior nos órgão fonte até 8

            CFantomaSGI fanMedio = vtfanEntrada[3].Clone();



            if (!(fanVolumeFontes.NVoxels * fanVolumePosterior.NVoxels == fanVolumeFontes.NVoxels * fanMedio.NVoxels))

                throw new Exception("Problemas com as dimensões das pilhas de imagens!!!");



            int nOrgaos = 6;

            //objeto com IDs

            int[] intsIds = new int[6] { 72, 60, 90, 12, 62, 40 };



            //objeto com a quantidade de elementos a ser criada em cada PETIT Sphere

            int[] intsElementosEsferaPetit = new int[4] { 202, 10, 9, 19 };



            System.Drawing.Point[] ptsIni = new System.Drawing.Point[nOrgaos];



            CFantomaSGI fanZerosFinal = new CFantomaSGI(fanVolumeFontes.Size);



            int nVoxelAtual;

            // Copies only voxels whose fanMedio value is one of the six ids. All others stay as
            // constructed.
            for (int voxel = 0; voxel < fanVolumeFontes.NVoxels; voxel++)

            {

                //Identifica se já é fonte!

                for (int i = 0; i < nOrgaos; i++)

                    if (fanMedio[voxel] == intsIds[i])

                    {

                        fanZerosFinal[voxel] = fanMedio[voxel];

                        break;

                    }

            }

            //Salva o fantoma de zeros para analistar os valores de intensidade a partir do teste do slice 10 todos os 

            //pontos de fontes na superfície contra o fantoma medio!!! 

            fanZerosFinal.SalvaSGI(fanMedio.Nome.Substring(0, fanMedio.Nome.Length - 4) + "_Zeros.sgi");

            //Obtém as coordenadas das fontes!

            Text = "Obtendo as coordenadas y das fontes...";

            VolumeOfInterest voi = CEstatistica.VolumeID(fanFontesIntervalos, intsIds[0]);

            // The +1 matches the other coordinates in the list file, which are also written with
            // +1 at 495–499.
            ptsIni[0].X = (int)voi.PTR3DLocalizacao.Y + 1;

            ptsIni[0].Y = voi.Linhas + 1;



            //Comparação com o mesmo voi residente no fanLadoDireitoEmSuaPosicao

            voi = CEstatistica.VolumeID(fanFontesIntervalos, 87);

            // The first source's start is widened to cover ids 87 and 92 as well. X keeps the
            // smallest location and Y the largest Linhas. For example, if id 72 gives X = 30 and
            // id 87 gives X = 25, X becomes 25.
            if (ptsIni[0].X > voi.PTR3DLocalizacao.Y + 1) ptsIni[0].X = (int)voi.PTR3DLocalizacao.Y + 1;

            if (ptsIni[0].Y < voi.Linhas + 1) ptsIni[0].Y = voi.Linhas + 1;



            //Comparação com também com o mesmo voi residente no fanLadoEsquersoEmSuaPosicao

            voi = CEstatistica.VolumeID(fanFontesIntervalos, 92);

            if (ptsIni[0].X > voi.PTR3DLocalizacao.Y + 1) ptsIni[0].X = (int)voi.PTR3DLocalizacao.Y + 1;

            if (ptsIni[0].Y < voi.Linhas + 1) ptsIni[0].Y = voi.Linhas + 1;



            // Sources 1 to 5 take their start point from their own VOI only, with no merging.
            voi = CEstatistica.VolumeID(fanFontesIntervalos, intsIds[1]);//Superfície das Células Tireóideanas no lado Direito!

            ptsIni[1].X = (int)voi.PTR3DLocalizacao.Y + 1;

            ptsIni[1].Y = voi.Linhas + 1;



            voi = CEstatistica.VolumeID(fanFontesIntervalos, intsIds[2]);//Superfície da parte da Bexiga

            ptsIni[2].X = (int)voi.PTR3DLocalizacao.Y + 1;

            ptsIni[2].Y = voi.Linhas + 1;



            voi = CEstatistica.VolumeID(fanFontesIntervalos, intsIds[3]);//Superfície da Medula

            ptsIni[3].X = (int)voi.PTR3DLocalizacao.Y + 1;

            ptsIni[3].Y = voi.Linhas + 1;



            voi = CEstatistica.VolumeID(fanFontesIntervalos, intsIds[4]);//Superfície do Fígado

            ptsIni[4].X = (int)voi.PTR3DLocalizacao.Y + 1;

            ptsIni[4].Y = voi.Linhas + 1;



            voi = CEstatistica.VolumeID(fanFontesIntervalos, intsIds[5]);//Superfície da Córtex

            ptsIni[5].X = (int)voi.PTR3DLocalizacao.Y + 1;

            ptsIni[5].Y = voi.Linhas + 1;



            //Invete o Médio

            Text = "Invertendo a imagem posterior...";

            // Mirrors the posterior stack along the columns. Column c takes the value of
            // Colunas-1-c, so with 100 columns, column 0 gets column 99. The average at 231 then
            // pairs each voxel with its mirrored posterior value.
            CFantomaSGI fanMedioAuxiliar = new CFantomaSGI(fanVolumePosterior.Size);



            for (int fatia = 0; fatia < fanVolumePosterior.Fatias; fatia++)

                for (int linha = 0; linha < fanVolumePosterior.Linhas; linha++)

                    for (int coluna = 0; coluna < fanVolumePosterior.Colunas; coluna++)

                    {

                        nVoxelAtual = fanVolumePosterior.VoxelAtual(fatia, linha, coluna);

                        int nVoxelAtualInvertido = fanVolumePosterior.VoxelAtual(fatia, linha, fanVolumePosterior.Colunas - 1 - coluna);



                        fanMedioAuxiliar[nVoxelAtual] = fanVolumePosterior[nVoxelAtualInvertido]; //Esta linha é especial para inverter a ordem dos pontos

                    }



            //Calcula a média de fanVolumeFontes e fanMedioAuxiliar

            Text = "Calculando a imagem média e definindo o contorno...";

            CFantomaSGI fanMedioFinal = new CFantomaSGI(fanVolumeFontes.Size);



            for (int fatia = 0; fatia < fanMedioFinal.Fatias; fatia++)

                for (int linha = 0; linha < fanMedioFinal.Linhas; linha++)

                    for (int coluna = 0; coluna < fanMedioFinal.Colunas; coluna++)

                    {

                        nVoxelAtual = fanVolumeFontes.VoxelAtual(fatia, linha, coluna);

                        // The bytes are added as int before halving, so 255 + 254 = 509 gives 254
                        // with no overflow. Odd sums truncate, so 3 + 4 gives 3.
                        fanMedioFinal[nVoxelAtual] = (byte)((fanVolumeFontes[nVoxelAtual] + fanMedioAuxiliar[nVoxelAtual]) / 2);

                    }

            //Cria a CBitmap frontal de contorno

            CBitmap imgMedio = new CBitmap(fanFontesIntervalos.Colunas, fanFontesIntervalos.Fatias);

            // Frontal projection: for each column and slice, the first nonzero line marks the
            // pixel. The break ends only the line scan.
            for (int fatia = 0; fatia < fanFontesIntervalos.Fatias; fatia++)

                for (int coluna = 0; coluna < fanFontesIntervalos.Colunas; coluna++)

                    for (int linha = 0; linha < fanFontesIntervalos.Linhas; linha++)

                    {

                        nVoxelAtual = fanFontesIntervalos.VoxelAtual(fatia, linha, coluna);

                        if (fanFontesIntervalos[nVoxelAtual] != 0)

                        {

                            imgMedio[coluna, fatia] = System.Drawing.Color.FromArgb(1, 1, 1);

                            break;

                        }

                    }

            //Salva a imagem medio!! Esta imagem será bastante útil nos casos 10 e 14!

            string strNomeArquivoSaida = fanFontesIntervalos.Nome.Substring(0, fanFontesIntervalos.Nome.Length - 4) + "Frontal.jpg";

            imgMedio.Save(strNomeArquivoSaida);



            for (int fatia = 0; fatia < fanMedio.Fatias; fatia++)

                for (int linha = 0; linha < fanMedio.Linhas; linha++)

                    for (int coluna = 0; coluna < fanMedio.Colunas; coluna++)

                    {

                        //Para caso exista algo fora da segmentação tira da imagem média!

                        nVoxelAtual = fanZerosFinal.VoxelAtual(fatia, linha, coluna);

                        int intValorMedio = CConverteWF.ToByte(imgMedio[coluna, fatia]);

                        // A mean voxel is cleared only when the pixel was never marked at 253, it
                        // is not a source voxel, and it is nonzero. Source voxels always keep
                        // their mean value.
                        if (intValorMedio == 0 && fanZerosFinal[nVoxelAtual] == 0 && fanMedioFinal[nVoxelAtual] != 0)

                            fanMedioFinal[nVoxelAtual] = 0;

                    }



            //Salva o médio!!!

            fanMedioFinal.SalvaSGI(fanVolumeFontes.Nome.Substring(0, fanVolumeFontes.Nome.Length - 4) + "_Medio.sgi");



            //Faz a tonalidade total e armazena em um vetor por slice!

            Text = "Obtendo a tonalidade total nas fontes por imagem...";

            int[] vtSomaPorMap = new int[fanZerosFinal.Fatias];

            // Column j follows intsIds order. Together with vtSomaPorMap, each slice's total
            // equals the sum of its row.
            int[,] matSomaPorId = new int[fanZerosFinal.Fatias, nOrgaos];

            int j;

            for (int fatia = 0; fatia < fanZerosFinal.Fatias; fatia++)

                for (int linha = 0; linha < fanZerosFinal.Linhas; linha++)

                    for (int coluna = 0; coluna < fanZerosFinal.Colunas; coluna++)

                    {

                        nVoxelAtual = fanZerosFinal.VoxelAtual(fatia, linha, coluna);



                        //Contém fonte?

                        j = 0;

                        while (j < nOrgaos)

                        {

                            if (intsIds[j] == fanZerosFinal[nVoxelAtual])

                            {

                                vtSomaPorMap[fatia] += fanMedioFinal[nVoxelAtual];



                                matSomaPorId[fatia, j] += fanMedioFinal[nVoxelAtual];

                                break;

                            }

                            ++j;

                        }

                    }



            //Manda imprimir a lista final!

            Text = "Imprimindo o arquivo FantomaList.dat...";

            // The last four characters, assumed to be the extension, are replaced with "List.dat".
            string strArquivoFinalSaida = fanFontesIntervalos.Nome.Substring(0, fanFontesIntervalos.Nome.Length - 4) + "List.dat";

            System.IO.StreamWriter strEscritor = CListString.CriaEscritorArquivoTexto(strArquivoFinalSaida);

            strEscritor.WriteLine("Fontes Internas para Iodoterapia - DIP007");

            strEscritor.WriteLine("ID + Fração de Atv. + Coordenadas dos pontos: ID, FAtiv, xi, yi, zi, xf, yf, zf");

            strEscritor.WriteLine();



            CBitmap imgFinal;

            string strLinhaSaida, strLinhaSaidaParte2, strLinhaSaidaParte3, strFracaoSaida;

            double[] vtFracoesAtividade;

            int intEncontradosnoMap;

            int[] vtIdsvtEncontradosnoMap, vtIdsFontes, vtPesos;

            System.Drawing.Point[] vtPtsIni;

            System.Drawing.Rectangle recSize;



            for (int mapa = 0; mapa < fanZerosFinal.Fatias; mapa++)

            {

                // Written without a newline, so the source count from 445 ends up on the same
                // line.
                strEscritor.Write(string.Format("Imagem:{0}", (mapa + 1).ToString()));

                //Obtém o bitmap do mapa!

                imgFinal = fanZerosFinal.ToCBitmap(EnumVisualBMP.Monochromatic, mapa);

                //Se existir um id no map...

                //Obtém quais os ids encontra das fontes analisadas pelo jogo dos 7 erros!!!

                vtIdsvtEncontradosnoMap = imgFinal.IdsPresentes();

                intEncontradosnoMap = 0;

                // IdsPresentes must return at least nOrgaos entries. Any nonzero entry counts as a
                // source found in this slice.
                for (int i = 0; i < nOrgaos; i++)

                    if (vtIdsvtEncontradosnoMap[i] != 0) ++intEncontradosnoMap;



                //Cria objeto vetor tipo ids!!!

                vtIdsFontes = new int[intEncontradosnoMap];

                vtPesos = new int[intEncontradosnoMap];

                vtPtsIni = new System.Drawing.Point[intEncontradosnoMap];



                int k = 0; //incrementado apenas quando encontrar o primeiro valor não nulo!

                // The outer loop walks intsIds, so vtIdsFontes, vtPesos and vtPtsIni come out in
                // intsIds order, not in the order IdsPresentes returns. k advances only on a
                // match.
                for (int i = 0; i < nOrgaos; i++)

                {

                    for (int l = 0; l < nOrgaos; l++)

                        if (vtIdsvtEncontradosnoMap[l] != 0)

                            if (vtIdsvtEncontradosnoMap[l] == intsIds[i])

                            {

                                vtPesos[k] = intsElementosEsferaPetit[i];

                                vtIdsFontes[k] = intsIds[i];

                                vtPtsIni[k] = ptsIni[i];

                                ++k; //incrementado apenas quando encontrar o primeiro valor não nulo!

                                break;

                            }

                }



                strEscritor.WriteLine(string.Format("      No. de Fontes:{0,2}", intEncontradosnoMap.ToString()));

                //Acha a tonalidade desse mapa nos ids achados!

                vtFracoesAtividade = new double[intEncontradosnoMap];



                // The fractions are taken in intsIds order, skipping organs whose slice sum is
                // zero. So the j-th fraction pairs with the j-th entry of vtIdsFontes only while
                // the organs present in the bitmap are exactly those with a nonzero sum.
                // vtSomaPorMap[mapa] is zero only when every matSomaPorId entry of the slice is
                // zero, and then no division is reached.
                k = j = 0; //incrementados apenas quando encontrar o primeiro valor não nulo!

                while (j < intEncontradosnoMap && k < nOrgaos)

                {

                    if (matSomaPorId[mapa, k] != 0)

                        vtFracoesAtividade[j++] = (double)matSomaPorId[mapa, k] / (double)vtSomaPorMap[mapa];

                    k++;

                }



                // Running sum, so each source stores the upper edge of its share. For example 0.2,
                // 0.3, 0.5 become 0.2, 0.5, 1.0, and the last entry of a slice should reach 1.
                for (int i = 1; i < intEncontradosnoMap; i++)

                    vtFracoesAtividade[i] += vtFracoesAtividade[i - 1];



                // Rounding after the sum, not before, keeps small errors from piling up. For
                // example 0.1 + 0.2 + 0.7 gives 0.9999999999999999, which rounds to 1 and is then
                // written through the fixed text below.
                for (int i = 0; i < intEncontradosnoMap; i++)

                    vtFracoesAtividade[i] = Math.Round(vtFracoesAtividade[i], 6);



                for (int i = 0; i < intEncontradosnoMap; i++)

                {



                    recSize = imgFinal.PtiMinMaxNCT(vtIdsFontes[i]);



                    //É identificadoi o valor para atribuição no padrão exigido que é 1.000000!

                    if (vtFracoesAtividade[i] == 1) strFracaoSaida = "  1,000000"; else strFracaoSaida = string.Format("{0,10}", vtFracoesAtividade[i].ToString());

                    // Each line holds eight right-aligned fields in this order: vtPesos, fraction,
                    // recSize.X+1, ptsIni.X, recSize.Y+1, recSize.Width+1, ptsIni.Y,
                    // recSize.Height+1. The {0,4} padding never truncates, so a value of five or
                    // more digits pushes the following columns to the right.
                    strLinhaSaida = string.Format("{0,4}{1}{2,4}", vtPesos[i].ToString(), strFracaoSaida, (recSize.X + 1).ToString());

                    strLinhaSaidaParte2 = string.Format("{0,4}{1,4}{2,4}", vtPtsIni[i].X.ToString(), (recSize.Y + 1).ToString(), (recSize.Width + 1).ToString());

                    strLinhaSaidaParte3 = string.Format("{0,4}{1,4}", vtPtsIni[i].Y.ToString(), (recSize.Height + 1).ToString());

                    strLinhaSaida += strLinhaSaidaParte2 + strLinhaSaidaParte3;



                    //E agora ajusta a vírgula da linha!

                    int nPosicaoVirgula = 0;

                    // Only the first cVirgula is replaced. The integer fields carry no separator,
                    // so the fraction's separator is the one that changes. The fraction text comes
                    // from the current culture through ToString.
                    for (int intVoxel = 0; intVoxel < strLinhaSaida.Length; intVoxel++)

                    {

                        if (strLinhaSaida[intVoxel] == CStringMistas.cVirgula)

                            break;

                        else

                            ++nPosicaoVirgula;

                    }



                    // If a line has no cVirgula, as in a culture that writes the fraction with a
                    // point, nPosicaoVirgula equals the length and the line is left unchanged.
                    if (nPosicaoVirgula < strLinhaSaida.Length)
                        strLinhaSaida = strLinhaSaida.Substring(0, nPosicaoVirgula) + CStringMistas.strPonto + strLinhaSaida.Substring(nPosicaoVirgula + 1, strLinhaSaida.Length - nPosicaoVirgula - 1);





                    strEscritor.WriteLine(strLinhaSaida);

                }

                strEscritor.WriteLine();



                if (mapa == fanZerosFinal.Fatias - 1)

                {

                    strEscritor.WriteLine();

                }

                //Flush serve local de testes!

                strEscritor.Flush();

            }

            // The writer is flushed after each slice, so every finished slice is already on disk
            // before this call.
            strEscritor.Close();

        }



        /// <summary>

        /// Criação de Fontes SGI para simulação da Braquiterapia utilizando a CPlanilhaForm obtida pelo Evento_Click da Janela de Aviso

        /// CLF_FantomasSGI

        /// </summary>

        /// <param name="plh">Linhas contendo as entradas:

        /// 1- Intervalo IDFonteCorrente e IDFonteIrradiada;

        /// 2- Dimensões 2 x 2 x 2;

        /// 3- Quantidade de fontes e

        /// 4- posição Y (Real) inicial das fontes

        /// </param>

        /// <param name="fanEntrada">Fantoma a ser utilizado no teste!!!</param>

        /// <param name="strNomeCompletoArquivoSaidaSGI">Local e Nome de Saída do fantoma Base</param>

        public bool FonteBraquiterapia_MC_Plh(Planilha plh, CFantomaSGI fanEntrada, string strNomeCompletoArquivoSaidaSGI)

        {

            AtualizaJanelaEFixaCursorEspera(strExecucao);



            //DESEMPACOTAMENTO DA CPLH

            System.Collections.ArrayList arrColecaoLinhas = plh.listaSaida;



            // Rows are read by fixed position, and column 1 holds space-separated values. A row
            // that is not a CLinhaWF becomes null here and fails at the indexer.
            CLinhaWF linha = arrColecaoLinhas[0] as CLinhaWF;

            System.Windows.Media.Media3D.Point4D ptrIntervalo = CConverteWPF.ToPoint4D(linha[1], CStringMistas.cEspacoBranco);

            byte byteValor1 = CConverteWF.ToByteSaturacao(ptrIntervalo.X);

            byte byteValor2 = CConverteWF.ToByteSaturacao(ptrIntervalo.Y);

            byte byteValor3 = CConverteWF.ToByteSaturacao(ptrIntervalo.Z);

            byte byteValor4 = CConverteWF.ToByteSaturacao(ptrIntervalo.W);



            linha = arrColecaoLinhas[1] as CLinhaWF;

            // The row must hold at least five integers: seed count, voxels per seed, and
            // neighbourhood X, Y and Z. Fewer throws IndexOutOfRangeException.
            int[] vtInts = CConverteWF.ToArray1DInt(linha[1], CStringMistas.cEspacoBranco);



            //Quantidade de Fontes por vizinhanças de um órgão selecionado

            int intQuantidadeFontes = vtInts[0];

            int intDimensaoVizinhanca = vtInts[1];

            // The voxels per seed must be odd, so 3 passes and 4 throws.
            if (CMatematica.ENumeroPar(intDimensaoVizinhanca)) throw new Exception("O número de voxels por semente DEVE ímpar!");



            System.Windows.Media.Media3D.Point3D ptrDimVizinhancaXYZ = new System.Windows.Media.Media3D.Point3D(vtInts[2], vtInts[3], vtInts[4]);

            // All three neighbourhood sizes must be odd and Z must be strictly greater than the
            // seed size. With a seed of 3, Z = 3 is rejected and Z = 5 is accepted.
            if (CMatematica.ContemNumeroPar(ptrDimVizinhancaXYZ) || ptrDimVizinhancaXYZ.Z <= intDimensaoVizinhanca)

                throw new Exception("As dimensões da vizinhança DEVEM ser ímpares e z > dimensão da semente!");



            //Número total de voxels que serão ajustados para determinado órgão

            int intTotalVoxels = intQuantidadeFontes * intDimensaoVizinhanca;



            linha = arrColecaoLinhas[2] as CLinhaWF;

            System.Windows.Media.Media3D.Point3D ptrPosReferencia = CPoint3DCollection.ToPoint3D(linha[1], CStringMistas.cEspacoBranco);



            linha = arrColecaoLinhas[3] as CLinhaWF;

            System.Windows.Media.Media3D.Point3D ptrPercentuaisDimOrgao = CPoint3DCollection.ToPoint3D(linha[1], CStringMistas.cEspacoBranco);



            //Obtenção do volume com intensidade igual a valor1!!!

            Text = string.Format("Obtendo o volume do órgão com id = {0} e definindo o VOI...", byteValor1);

            VolumeOfInterest voiOrgaoSelecionado = new VolumeOfInterest(fanEntrada, byteValor1, false);

            // The seed VOI starts at the organ VOI location shifted by the offset in row 2.
            System.Windows.Media.Media3D.Point3D ptrPosRefOrigem = CMatematica.Soma(voiOrgaoSelecionado.PTR3DLocalizacao, ptrPosReferencia);



            // The seed VOI size is scaled from the organ VOI one axis at a time by the row 3
            // values: X by Colunas, Y by Linhas, Z by Fatias.
            int colunasNoOrgao = CConverteMistas.ToInt(CEstatistica.ValorCorrespondenteAPercentual(ptrPercentuaisDimOrgao.X, voiOrgaoSelecionado.Colunas));

            int linhasNoOrgao = CConverteMistas.ToInt(CEstatistica.ValorCorrespondenteAPercentual(ptrPercentuaisDimOrgao.Y, voiOrgaoSelecionado.Linhas));

            int fatiasNoOrgao = CConverteMistas.ToInt(CEstatistica.ValorCorrespondenteAPercentual(ptrPercentuaisDimOrgao.Z, voiOrgaoSelecionado.Fatias));



            Size3D szi3OrgaoSelecionado = new Size3D(colunasNoOrgao, linhasNoOrgao, fatiasNoOrgao);



            VolumeOfInterest voiSegmentareSementes = new VolumeOfInterest(ptrPosRefOrigem, szi3OrgaoSelecionado);



            Text = "Apagando os ids desnecessários no fantoma de saída...";

            CFantomaSGI fanSegmentadosComIdsEId2 = fanEntrada.CopiaOrgao(byteValor1, voiOrgaoSelecionado);

            fanSegmentadosComIdsEId2.AdicionaSemRestricoes(byteValor2, voiSegmentareSementes);



            Text = "Inserindo as sementes solicitadas no órgão...";

            // The cap is one tenth of the phantom's voxels with integer division, e.g. 1,000,000
            // voxels gives 100,000.
            int intQuantidadeMaxUsual = fanEntrada.NVoxels / 10;

            int intQuantAdicionada, intNVoxelsAdicionados;

            // The third and fourth interval values are passed as byteValor4 and then byteValor3.
            // The result replaces fanSegmentadosComIdsEId2, which also goes in as the last
            // argument. The requested voxel total is seeds times voxels per seed, e.g. 20 seeds of
            // 3 voxels gives 60.
            fanSegmentadosComIdsEId2 = fanEntrada.AdicionaSementes(byteValor1, byteValor2, byteValor4, byteValor3, intDimensaoVizinhanca, intTotalVoxels, intQuantidadeMaxUsual, ptrDimVizinhancaXYZ, out intQuantAdicionada, out intNVoxelsAdicionados, voiSegmentareSementes, fanSegmentadosComIdsEId2);



            bool bolFoiSalvo = true; //retornar a informação de foi salvo quando o usuário aceitar salvar ou quando atinger a condição de parada desejadas!!!

            // The file is saved without asking only while the added count stays under the cap.
            // Reaching the cap hands the choice to the user.
            if (intQuantAdicionada < intQuantidadeMaxUsual)

                fanSegmentadosComIdsEId2.SalvaSGI(strNomeCompletoArquivoSaidaSGI);

            else

            {

                // The reported seed count uses integer division, e.g. 59 voxels with 3 voxels per
                // seed shows 19.
                DialogResult ret = MessageBox.Show(string.Format("Foram adicionadas {0} de {1} sementes solicitadas.\nDeseja salvar o fantoma de sementes?", intNVoxelsAdicionados / intDimensaoVizinhanca, intQuantidadeFontes), CControlesWPF.strMensagemBoxFim, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);

                if (ret == DialogResult.Yes)

                    fanSegmentadosComIdsEId2.SalvaSGI(strNomeCompletoArquivoSaidaSGI);

                else

                    bolFoiSalvo = false; //Não foi salvo nessa execução!

            }

            // Returns true both for the direct save and for a "Yes" answer. It returns false only
            // when the user declines.
            return bolFoiSalvo;

        }



        /// <summary>

        /// Para gerar blocos para IOD-130 corrigido residente nos arquivos DIP003 até 007

        /// </summary>

        /// <param name="plh">Planilha com as entradas de ids, vizinhança, incremento e passo</param>

        /// <param name="fanEntrada">Fantoma a ser utilizado</param>

        /// <param name="strLegendaBotaoRadio">Legenda do botão de rádio com a face do VOI</param>

        /// <param name="strNomeCompletoArquivoSaidaTXT">Local e nome do arquivo de texto de saída</param>

        /// <returns>Quantidade de distribuições obtidas</returns>

        public int FonteBraquiterapiaBlocos_MC_Plh(Planilha plh, CFantomaSGI fanEntrada, string strLegendaBotaoRadio, string strNomeCompletoArquivoSaidaTXT)

        {

            AtualizaJanelaEFixaCursorEspera(strExecucao);

            //DESEMPACOTAMENTO DA CPLH

            System.Collections.ArrayList arrColecaoLinhas = plh.listaSaida;



            CLinhaWF linha = arrColecaoLinhas[0] as CLinhaWF;

            System.Windows.Media.Media3D.Point4D ptrIntervalo = linha.ToPoint4D(1, CStringMistas.cEspacoBranco);

            byte byteValor1 = CConverteWF.ToByteSaturacao(ptrIntervalo.X);

            byte byteValor2 = CConverteWF.ToByteSaturacao(ptrIntervalo.Y);

            byte byteValor3 = CConverteWF.ToByteSaturacao(ptrIntervalo.Z);

            byte byteValor4 = CConverteWF.ToByteSaturacao(ptrIntervalo.W);



            linha = arrColecaoLinhas[1] as CLinhaWF;



            int[] vtInts = CConverteWF.ToArray1DInt(linha[1], CStringMistas.cEspacoBranco);

            //Quantidade de Fontes por vizinhanças de um órgão selecionado

            int intQuantidadeSementes = vtInts[0];

            int intDimensaoVizinhanca = vtInts[1];

            if (CMatematica.ENumeroPar(intDimensaoVizinhanca)) throw new Exception("O número de voxels por semente DEVE ímpar!");



            System.Windows.Media.Media3D.Point3D ptrDimVizinhancaXYZ = new System.Windows.Media.Media3D.Point3D(vtInts[2], vtInts[3], vtInts[4]);
            if (CMatematica.ContemNumeroPar(ptrDimVizinhancaXYZ) || ptrDimVizinhancaXYZ.Z <= intDimensaoVizinhanca)

                throw new Exception("As dimensões da vizinhança DEVEM ser ímpares e z > dimensão da semente!");



            //Número total de voxels que serão ajustados para determinado órgão

            int intTotalVoxels = intQuantidadeSementes * intDimensaoVizinhanca;



            linha = arrColecaoLinhas[2] as CLinhaWF;



            double[] vtDbls = CConverteWF.ToArray1DR(linha[1], CStringMistas.cEspacoBranco);

            // The cast drops the fraction, e.g. 2.9 becomes 2.
            int intIncremento = (int)vtDbls[0];

            double dblPasso = vtDbls[1];





            //MÉDIO-O SEGUNDONEGóCIO - OBTENCàO DO ÓRGÃO 

            Text = string.Format("Obtendo o volume do órgão com id = {0} e definindo-o como VOI inicial...", byteValor1);

            VolumeOfInterest voiOrgaoSelecionadoInicial = new VolumeOfInterest(fanEntrada, byteValor1, false);

            VolumeOfInterest voiOrgaoSelecionadoAtual = voiOrgaoSelecionadoInicial.Clone();



            //Os parâmetros da seleção da superfície

            EnumFacesVoi enuFaceVoi = ColecaoRadioButton.ObtemBotaoFacesVoi(strLegendaBotaoRadio);



            Text = "Apagando os ids desnecessários no fantoma de saída...";

            // Built once from the initial VOI. At this point voiOrgaoSelecionadoAtual is still a
            // clone of the initial VOI.
            CFantomaSGI fanSegmentadosComIdsEId2 = fanEntrada.CopiaOrgao(byteValor1, voiOrgaoSelecionadoInicial);



            fanSegmentadosComIdsEId2.AdicionaSemRestricoes(byteValor2, voiOrgaoSelecionadoAtual);

            int intQuantidadeMaxUsual = fanEntrada.NVoxels / 10;



            int intIteracoes = 0;

            CListString strlstSaida = new CListString();

            Cursor = Cursors.WaitCursor;



            while (true)

            {

                CFantomaSGI fanEntradaAtual;

                //Aqui debe ser repetido o adiciona sementes até atingir o número máximo calculado!

                int intQuantAdicionada, intNVoxelsAdicionados;

                // Each pass starts again from fanEntrada and the same fanSegmentadosComIdsEId2, so
                // distributions do not add up. Only the VOI changes between passes.
                fanEntradaAtual = fanEntrada.AdicionaSementes(byteValor1, byteValor2, byteValor4, byteValor3, intDimensaoVizinhanca, intTotalVoxels, intQuantidadeMaxUsual, ptrDimVizinhancaXYZ, out intQuantAdicionada, out intNVoxelsAdicionados, voiOrgaoSelecionadoAtual, fanSegmentadosComIdsEId2);





                // A pass counts only if every requested voxel was placed and the cap was not
                // reached. The first pass that falls short ends the loop, and that pass is neither
                // written nor counted.
                if (intQuantAdicionada < intQuantidadeMaxUsual && intNVoxelsAdicionados == intTotalVoxels)

                {

                    //Após ocorrer isto, deve ser calculada a nova quantidade máxima possível

                    double dblNovoIni, dblPosCmIni, dblNovaFatia, dblPosCmInt;

                    // intIteracoes is increased only at 972, so the first success uses offset 0.
                    // The VOI built at 958 is the one used by the next pass.
                    if (enuFaceVoi == EnumFacesVoi.Direita)

                    {

                        // Offsets are always measured from voiOrgaoSelecionadoInicial and do not
                        // build on the previous VOI. For example, with Cmin 40, increment 2 and
                        // step 0.2, iteration 3 gives 46, reported as 9.2 cm.
                        dblNovoIni = voiOrgaoSelecionadoInicial.Cmin + (intIteracoes * intIncremento);

                        dblPosCmIni = voiOrgaoSelecionadoInicial.Lmin;

                        dblNovaFatia = voiOrgaoSelecionadoInicial.Fmin;

                        dblPosCmInt = dblNovoIni * dblPasso;

                    }

                    else if (enuFaceVoi == EnumFacesVoi.Esquerda)

                    {

                        dblNovoIni = voiOrgaoSelecionadoInicial.Cmin - (intIteracoes * intIncremento);

                        dblPosCmIni = voiOrgaoSelecionadoInicial.Lmin;

                        dblNovaFatia = voiOrgaoSelecionadoInicial.Fmin;

                        dblPosCmInt = dblNovoIni * dblPasso;

                    }

                    else if (enuFaceVoi == EnumFacesVoi.Frente)

                    {

                        dblPosCmIni = voiOrgaoSelecionadoInicial.Lmin + (intIteracoes * intIncremento);

                        dblNovoIni = voiOrgaoSelecionadoInicial.Cmin;

                        dblNovaFatia = voiOrgaoSelecionadoInicial.Fmin;

                        dblPosCmInt = dblPosCmIni * dblPasso;

                    }

                    else if (enuFaceVoi == EnumFacesVoi.Traseira)

                    {

                        dblPosCmIni = voiOrgaoSelecionadoInicial.Lmin - (intIteracoes * intIncremento);

                        dblNovoIni = voiOrgaoSelecionadoInicial.Cmin;

                        dblNovaFatia = voiOrgaoSelecionadoInicial.Fmin;

                        dblPosCmInt = dblPosCmIni * dblPasso;

                    }

                    else if (enuFaceVoi == EnumFacesVoi.Acima)

                    {

                        dblNovaFatia = voiOrgaoSelecionadoInicial.Fmin + (intIteracoes * intIncremento);

                        dblPosCmIni = voiOrgaoSelecionadoInicial.Lmin;

                        dblNovoIni = voiOrgaoSelecionadoInicial.Cmin;

                        dblPosCmInt = dblNovaFatia * dblPasso;

                    }

                    else

                    {

                        // Every face not listed above falls here and moves the slice index
                        // downward.
                        dblNovaFatia = voiOrgaoSelecionadoInicial.Fmin - (intIteracoes * intIncremento);

                        dblPosCmIni = voiOrgaoSelecionadoInicial.Lmin;

                        dblNovoIni = voiOrgaoSelecionadoInicial.Cmin;

                        dblPosCmInt = dblNovaFatia * dblPasso;

                    }



                    Text = string.Format("Obtida a {0}ª distribuição de sementes no sentido solicitado, na posição {1} cm...", intIteracoes + 1, dblPosCmInt);

                    // Only the origin moves. The dimensions stay those of the initial VOI.
                    double dblPassoFace = (enuFaceVoi == EnumFacesVoi.Direita || enuFaceVoi == EnumFacesVoi.Frente || enuFaceVoi == EnumFacesVoi.Acima) ? intIncremento : -intIncremento;
                    bool bolEixoColunas = enuFaceVoi == EnumFacesVoi.Direita || enuFaceVoi == EnumFacesVoi.Esquerda;
                    bool bolEixoLinhas = enuFaceVoi == EnumFacesVoi.Frente || enuFaceVoi == EnumFacesVoi.Traseira;
                    voiOrgaoSelecionadoAtual = new VolumeOfInterest(new System.Windows.Media.Media3D.Point3D(dblNovoIni + (bolEixoColunas ? dblPassoFace : 0), dblPosCmIni + (bolEixoLinhas ? dblPassoFace : 0), dblNovaFatia + (!bolEixoColunas && !bolEixoLinhas ? dblPassoFace : 0)), voiOrgaoSelecionadoInicial.VoiDimensions);



                    VolumeOfInterest voiSementesAdicionadas = new VolumeOfInterest(fanEntradaAtual, byteValor4, false);



                    //Cria os objetos para a colagem na lista Final!

                    CListString strlstAtual = fanEntradaAtual.CriaCListStringFonteBraquiterapia(byteValor4, voiSementesAdicionadas);



                    // Header line for the block: the iteration number, then the position with two
                    // decimals and the comma forced to a point, e.g. "9,20" becomes "9.20".
                    strlstSaida.Add(string.Format("{0,3} {1,6}", (++intIteracoes).ToString(), dblPosCmInt.ToString(CStringMistas.StrFn(2)).Replace(CStringMistas.cVirgula, CStringMistas.cPonto)));

                    for (int i = 0; i < strlstAtual.Count; i++)

                        strlstSaida.Add(strlstAtual[i]);

                }

                else

                    break;

            }



            Cursor = Cursors.Default;

            strlstSaida.Write(strNomeCompletoArquivoSaidaTXT);

            return intIteracoes;

        }



        ///<summary>

        ///Para gerar blocos IOD141_T</summary>

        /// <param name="plh">Planilha com as entradas de ids, vizinhança e blocos</param>

        /// <param name="fanEntrada">Fantoma a ser utilizado</param>

        /// <param name="strNomeCompletoArquivoSaidaTXT">Local e nome do arquivo de texto de saída</param>

        public void FonteBraquiterapiaBlocos_MC_Plh(Planilha plh, CFantomaSGI fanEntrada, string strNomeCompletoArquivoSaidaTXT)

        {

            this.AtualizaJanelaEFixaCursorEspera(strExecucao);

            char c = CStringMistas.cEspacoBranco;

            //DESEMPACOTAMENTO DA CPLH

            System.Collections.ArrayList arrColecaoLinhas = plh.listaSaida;



            CLinhaWF linha = arrColecaoLinhas[0] as CLinhaWF;

            System.Windows.Media.Media3D.Point4D ptrIntervalos = linha.ToPoint4D(1, c);

            byte byteValor1 = CConverteWF.ToByteSaturacao(ptrIntervalos.X);

            byte byteValor2 = CConverteWF.ToByteSaturacao(ptrIntervalos.Y);

            byte byteValor3 = CConverteWF.ToByteSaturacao(ptrIntervalos.Z);

            byte byteValor4 = CConverteWF.ToByteSaturacao(ptrIntervalos.W);



            linha = arrColecaoLinhas[1] as CLinhaWF;



            System.Windows.Media.Media3D.Point3D ptrDimVizinhancaXYZ = linha.ToPoint3D(1, c);



            //Quantidade de Fontes por vizinhanças de um órgão selecionado

            linha = arrColecaoLinhas[2] as CLinhaWF;

            System.Windows.Media.Media3D.Point4D ptrIntervalos2 = linha.ToPoint4D(1, c);

            int intQuantidadeSementes = (int)ptrIntervalos2.X;

            int intDimensaoVizinhanca = (int)ptrIntervalos2.Y;

            int intPassoMc = (int)ptrIntervalos2.Z;

            int intMaximoBlocos = (int)ptrIntervalos2.W;

            // Row 2 holds four values: X is passed to AdicionaSementes where the other overloads
            // pass intDimensaoVizinhanca, Y is the starting seed count (used at 1086), Z is the
            // step added after each success, and W is the block limit.
            if (CMatematica.ContemNumeroPar(ptrDimVizinhancaXYZ) || ptrDimVizinhancaXYZ.Z <= intQuantidadeSementes)

                throw new Exception("As dimensões da vizinhança DEVEM ser ímpares e z > dimensão da semente!");

            if (CMatematica.ENumeroPar(intQuantidadeSementes)) throw new Exception("O número de voxels por semente DEVE ímpar!");



            //MÉDIO-O SEGUNDONEGóCIO - OBTENCàO DO ÓRGÃO 

            this.Text = string.Format("Obtendo o volume do órgão com id = {0} e definindo-o como VOI...", byteValor1);

            VolumeOfInterest voiOrgaoSelecionado = new VolumeOfInterest(fanEntrada, byteValor1, false);



            this.Text = "Apagando os ids desnecessários no fantoma base...";

            CFantomaSGI fanOrgao = fanEntrada.Cria(byteValor2, voiOrgaoSelecionado);



            int intQuantidadeMaxUsual = fanEntrada.NVoxels / 10;

            int intIteracoes = 0;

            CListString strlstSaida = new CListString();

            int intQuantSementesSolicitadas = intDimensaoVizinhanca; //Inicia-se as iterações com o intDimensaoVizinhanca!!!

            while (true)

            {

                // Requested voxels are the current seed count times the X value of row 2. For
                // example, 10 × 3 = 30, and after a step of 5 it becomes 15 × 3 = 45.
                int intQuantidadeSolicitada = intQuantSementesSolicitadas * intQuantidadeSementes;

                //Aqui debe ser repetido o adiciona sementes até atingir o número máximo calculado!

                CFantomaSGI fanEntradaAtual;

                int intQuantAdicionada, intNVoxelsAdicionados;

                fanEntradaAtual = fanEntrada.AdicionaSementes(byteValor1, byteValor2, byteValor4, byteValor3, intQuantidadeSementes, intQuantidadeSolicitada, intQuantidadeMaxUsual, ptrDimVizinhancaXYZ, out intQuantAdicionada, out intNVoxelsAdicionados, voiOrgaoSelecionado, fanOrgao);



                if (intQuantAdicionada < intQuantidadeMaxUsual && intNVoxelsAdicionados == intQuantidadeSolicitada)

                {

                    this.Text = string.Format("Obtida a {0}ª distribuição com {1} sementes...", intIteracoes + 1, intQuantSementesSolicitadas);



                    VolumeOfInterest voiSementesAdicionadas = new VolumeOfInterest(fanEntradaAtual, byteValor4, false);



                    //Cria os objetos para a colagem na lista Final!

                    CListString strlstAtual = fanEntradaAtual.CriaCListStringFonteBraquiterapia(byteValor4, voiSementesAdicionadas);



                    strlstSaida.Add(string.Format("{0,3} {1}", (++intIteracoes).ToString(), intQuantSementesSolicitadas));

                    for (int i = 0; i < strlstAtual.Count; i++)

                        strlstSaida.Add(strlstAtual[i]);

                    // This matches only when intMaximoBlocos is positive. With zero or less, only
                    // a failed pass stops the loop.
                    if (intIteracoes == intMaximoBlocos)

                        break;

                    // The step is added only after a success. A step of 0 repeats the same count
                    // until the block limit or a failure.
                    intQuantSementesSolicitadas += intPassoMc;

                }

                else

                    break;

            }

            strlstSaida.Write(strNomeCompletoArquivoSaidaTXT);

        }





        /// <summary>

        /// Métodos estáticos compartilhados por todas a janelas de convolução ou transferência de posições no fantoma!!!

        /// </summary>

        /// <param name="enumFormatoImagem">Formato de arquivo de imagem desejado para o título da imagem!</param>

        public static string STRFiltroDLG_Imagem(EnumImageFormat enumFormatoImagem)

        {

            int nSomaFormatos = 0;

            string extensaoAcertar = string.Empty;

            // There is one slot fewer than the list has entries, so the requested format must
            // appear exactly once. If it is missing, the last assignment runs past the array.
            string[] vtstrFormatos = new string[CForm.vtFormatosArquivosImagem.Length - 1];

            foreach (EnumImageFormat enumFormatoParaAnalize in CForm.vtFormatosArquivosImagem)

            {

                if (enumFormatoImagem == enumFormatoParaAnalize)

                {

                    extensaoAcertar = CForm.dicionarioFormatoImagem[enumFormatoParaAnalize];

                }

                else

                {

                    vtstrFormatos[nSomaFormatos++] = CForm.dicionarioFormatoImagem[enumFormatoParaAnalize];

                }

            }



            string strSaida = string.Empty;

            // Joins the remaining extensions with ';' and no trailing separator, e.g. a and b give
            // "*.a;*.b". With a single format the list is empty and strSaida stays empty.
            for (int j = 0; j < vtstrFormatos.Length; j++)

            {

                if (j < vtstrFormatos.Length - 1)

                {

                    strSaida += string.Format("*.{0};", vtstrFormatos[j]);

                }

                else

                {

                    strSaida += string.Format("*.{0}", vtstrFormatos[j]);

                }

            }



            // The label shows the requested extension first, then the others.
            return string.Format("Arquivo de Imagem (*.{0};{1})|*.{0};{2}|Todos os Arquivos(*.*)|*.*", extensaoAcertar, strSaida, strSaida);

        }



        /// <summary>

        /// Método para organizar a propriedade estática extensaoAceita de DlgAbrirSalvarArquivos em strFiltro para a Janela OpenFileDialog e SaveFileDialod

        /// </summary>

        public static string STRFiltroDLG_Texto(EnumTextFormat enumFormatoTextoEntrada)

        {

            int nSomaFormatos = 0;

            string extensaoAcertar = string.Empty;

            // Same rule as the image filter: the requested format must occur exactly once in
            // vtFormatosArquivosTexto.
            string[] vtstrFormatos = new string[CForm.vtFormatosArquivosTexto.Length - 1];

            foreach (EnumTextFormat enumFormatoParaAnalize in CForm.vtFormatosArquivosTexto)

            {

                if (enumFormatoTextoEntrada == enumFormatoParaAnalize)

                {

                    extensaoAcertar = CForm.dicFormatoTexto[enumFormatoParaAnalize];

                }

                else

                {

                    vtstrFormatos[nSomaFormatos++] = CForm.dicFormatoTexto[enumFormatoParaAnalize];

                }

            }



            string strSaida = string.Empty;

            for (int j = 0; j < vtstrFormatos.Length; j++)

            {

                if (j < vtstrFormatos.Length - 1)

                {

                    strSaida += string.Format("*.{0};", vtstrFormatos[j]);

                }

                else

                {

                    strSaida += string.Format("*.{0}", vtstrFormatos[j]);

                }

            }



            return string.Format("Arquivo de Texto (*.{0};{1})|*.{0};{2}|Todos os Arquivos(*.*)|*.*", extensaoAcertar, strSaida, strSaida);

        }



        private FormaCLF CriaFclf(int posicaoFclfLeg1_NoVetor_NoElemento, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores, char cSeparador)

        {

            FormaCLF fclfSaida;

            // With three or fewer entries only the last one is used. Longer arrays build one from
            // entry 0 or 1, chosen by codes 21, 12 and 13, plus entries 2 and 3. Any other code
            // leaves the middle label empty, and an empty array throws.
            if (vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores.Length <= 3)

                fclfSaida = new FormaCLF(this.Icon, vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores.Length - 1], cSeparador);

            else

            {

                string strFormatadaExecucaoTemp = string.Empty;

                if (posicaoFclfLeg1_NoVetor_NoElemento == 21)

                    strFormatadaExecucaoTemp = vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[1].STRColunas;

                else if (posicaoFclfLeg1_NoVetor_NoElemento == 12)

                    strFormatadaExecucaoTemp = vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[0].STRLinhas;

                else if (posicaoFclfLeg1_NoVetor_NoElemento == 13)

                    strFormatadaExecucaoTemp = vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[0].STRFatias;



                AxisLabels3D[] vtszs3Temp = new AxisLabels3D[3] { new AxisLabels3D(string.Empty, strFormatadaExecucaoTemp, string.Empty), vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[2], vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[3] };

                fclfSaida = new FormaCLF(this.Icon, vtszs3Temp, cSeparador);

            }



            return fclfSaida;

        }



        /// <summary>

        /// Método para criar a descrição das operações no formatador de mais de uma entrada

        /// </summary>

        /// <param name="posicaoFclfLeg1_NoVetor_NoElemento">LegIdioma das janelas</param>

        /// <param name="vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores">Vetor com os rótulos da janela, legendas e valores</param>

        private FormaCLF CriaFclf(int posicaoFclfLeg1_NoVetor_NoElemento, AxisLabels3D[] vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores)

        {

            FormaCLF fclfSaida;

            // Same selection as the overload with a separator, without passing one to FormaCLF.
            if (vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores.Length <= 3)

                fclfSaida = new FormaCLF(this.Icon, vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores.Length - 1]);

            else

            {

                string strFormatadaExecucaoTemp = string.Empty;

                if (posicaoFclfLeg1_NoVetor_NoElemento == 21)

                    strFormatadaExecucaoTemp = vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[1].STRColunas;

                else if (posicaoFclfLeg1_NoVetor_NoElemento == 12)

                    strFormatadaExecucaoTemp = vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[0].STRLinhas;

                else if (posicaoFclfLeg1_NoVetor_NoElemento == 13)

                    strFormatadaExecucaoTemp = vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[0].STRFatias;



                AxisLabels3D[] vtszs3Temp = new AxisLabels3D[3] { new AxisLabels3D(string.Empty, strFormatadaExecucaoTemp, string.Empty), vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[2], vtszs3_JanExecucaoPadraoFim_FclfLeg00_FclfLabels_FclfValores[3] };

                fclfSaida = new FormaCLF(this.Icon, vtszs3Temp);

            }



            return fclfSaida;

        }



        /// <summary>

        /// Método de classe para leitura de elementos para os rótulos das janelas

        /// </summary>

        /// <param name="posicaoFclfLeg1_NoVetor_NoElemento">LegIdioma das janelas</param>

        /// <param name="ptr3dJanTextBoxLabel">Ponto 3D para as posições dos textBox em relação às janelas</param>

        /// <param name="vtszs3_LegLabelsValores">Vetor de AxisLabels3D com os rótulos e valores traduzidos</param>

        public FormaCLF CriaFclf(int posicaoFclfLeg1_NoVetor_NoElemento, System.Windows.Media.Media3D.Point3D ptr3dJanTextBoxLabel, AxisLabels3D[] vtszs3_LegLabelsValores)

        {

            FormaCLF fclfSaida;



            // Length 2 uses entry 1 and length 3 throws. Any other length needs at least four
            // entries, or five for code 31, which shifts the pair to entries 3 and 4.
            if (vtszs3_LegLabelsValores.Length == 2)

                fclfSaida = new FormaCLF(this.Icon, ptr3dJanTextBoxLabel, vtszs3_LegLabelsValores[1]);



            else if (vtszs3_LegLabelsValores.Length != 3)

            {

                string strFormatadaExecucaoTemp = string.Empty;

                int posicaoExecucao = 2;

                int posicaoFim = 3;

                if (posicaoFclfLeg1_NoVetor_NoElemento == 21)

                    strFormatadaExecucaoTemp = vtszs3_LegLabelsValores[1].STRColunas;

                else if (posicaoFclfLeg1_NoVetor_NoElemento == 12)

                    strFormatadaExecucaoTemp = vtszs3_LegLabelsValores[0].STRLinhas;

                else if (posicaoFclfLeg1_NoVetor_NoElemento == 13)

                    strFormatadaExecucaoTemp = vtszs3_LegLabelsValores[0].STRFatias;

                else if (posicaoFclfLeg1_NoVetor_NoElemento == 31)

                {

                    strFormatadaExecucaoTemp = vtszs3_LegLabelsValores[2].STRColunas;

                    posicaoExecucao = 3;

                    posicaoFim = 4;

                }

                AxisLabels3D[] vtszs3Temp = new AxisLabels3D[] { new AxisLabels3D(string.Empty, strFormatadaExecucaoTemp, string.Empty), vtszs3_LegLabelsValores[posicaoExecucao], vtszs3_LegLabelsValores[posicaoFim] };

                fclfSaida = new FormaCLF(this.Icon, ptr3dJanTextBoxLabel, vtszs3Temp);

            }

            else

                throw new Exception("Vetor de string ainda não implementado!");

            return fclfSaida;

        }



        // Criação do texto literal para as janelas do programa

        private void CriaLegsJan(AxisLabels3D szs3_JanExecucaoPadraoFim)

        {

            // Colunas maps to execution, Linhas to default and Fatias to end. The variants below
            // differ only in which field receives the first or third label.
            this.strExecucao = szs3_JanExecucaoPadraoFim.STRColunas;

            this.strPadrao = szs3_JanExecucaoPadraoFim.STRLinhas;

            this.strFim = szs3_JanExecucaoPadraoFim.STRFatias;

        }



        //Criação da szs com VALORES

        private void CriaLegsJan(DimensionNames4D szs4_JanExecucaoPadraoFim0)

        {

            this.strExecucao = szs4_JanExecucaoPadraoFim0.STRX;

            this.strPadrao = szs4_JanExecucaoPadraoFim0.STRY;

            this.strFim = szs4_JanExecucaoPadraoFim0.STRZ;

        }



        /// <summary>

        /// Criação do texto literal para as janelas do programa

        /// </summary>

        /// <param name="szs3_JanExecucaoPadraoFim">Rótulos de execução, padrão e fim</param>

        private void CriaLegsJan_strFormatadaFim(AxisLabels3D szs3_JanExecucaoPadraoFim)

        {

            this.strExecucao = szs3_JanExecucaoPadraoFim.STRColunas;

            this.strPadrao = szs3_JanExecucaoPadraoFim.STRLinhas;

            this.strFormatadaFim = szs3_JanExecucaoPadraoFim.STRFatias;

        }



        /// <summary>

        /// Método para construir rótulos padrões para as duas caixas de campos de rótulos!

        /// </summary>

        /// <param name="szs3_JanExecucaoPadraoFim">Rótulos de execução, padrão e fim</param>

        private void CriaLegsJan_strFormatadaExecucao(AxisLabels3D szs3_JanExecucaoPadraoFim)

        {

            this.strFormatadaExecucao = szs3_JanExecucaoPadraoFim.STRColunas;

            this.strPadrao = szs3_JanExecucaoPadraoFim.STRLinhas;

            this.strFim = szs3_JanExecucaoPadraoFim.STRFatias;

        }



        /// <summary>

        /// Método para construir rótulos padrões para as duas caixas de campos de rótulos!

        /// </summary>

        /// <param name="szs3_JanExecucaoPadraoFim">Rótulos de execução, padrão e fim</param>

        private void CriaLegsJan_strFormatadaExecucao_strFormatadaFim(AxisLabels3D szs3_JanExecucaoPadraoFim)

        {

            this.strFormatadaExecucao = szs3_JanExecucaoPadraoFim.STRColunas;

            this.strPadrao = szs3_JanExecucaoPadraoFim.STRLinhas;

            this.strFormatadaFim = szs3_JanExecucaoPadraoFim.STRFatias;

        }



        private void CriaLegsJan(DimensionNames4D szs4_DlgLegJanExecucaoPadraoFim, int NExecucao0, int NPadrao0, int NFim0)

        {

            // The three indices must lie inside the list from ToCListString.
            CListString lstLegDlg = szs4_DlgLegJanExecucaoPadraoFim.ToCListString();

            this.strExecucao = lstLegDlg[NExecucao0];

            this.strPadrao = lstLegDlg[NPadrao0];

            this.strFim = lstLegDlg[NFim0];

        }



        /// <summary>

        /// Criação da szs com VALORES específicos

        /// </summary>

        /// <param name="szs4_DlgLegJanExecucaoPadraoFim">Rótulos do diálogo</param>

        /// <param name="NExecucao0">Posição do rótulo de execução</param>

        /// <param name="NPadrao0">Posição do rótulo padrão</param>

        /// <param name="NFim0">Posição do rótulo de fim</param>

        private void CriaLegsJan_strFormatadaFim(DimensionNames4D szs4_DlgLegJanExecucaoPadraoFim, int NExecucao0, int NPadrao0, int NFim0)

        {

            CListString lstLegDlg = szs4_DlgLegJanExecucaoPadraoFim.ToCListString();

            this.strExecucao = lstLegDlg[NExecucao0];

            this.strPadrao = lstLegDlg[NPadrao0];

            this.strFormatadaFim = lstLegDlg[NFim0];

        }



        /// <summary>

        /// Cria e salva uma CBitmap FinalFEB003 no strNomeCompletoArquivoEntradaBMP com o crb.intValRedDlg > 0 e maior que o id de maior ocorrencia no referido arquivo

        /// </summary>

        /// <param name="fclf">Formatador com os ids selecionado e alvo e a quantidade desejada</param>

        /// <param name="crb">Coleção de botões de rádio com a legenda selecionada</param>

        /// <param name="strsNomesCompletosArquivosEntradaBMP">Arquivos de imagem a alterar</param>

        public void CriaESalvaBMPs_FclfCrb(FormaCLF fclf, ColecaoRadioButton crb, string[] strsNomesCompletosArquivosEntradaBMP)

        {

            this.AtualizaJanelaEFixaCursorEspera(this.strExecucao);

            // The extension comes from the first file only. Contains matches the extension
            // anywhere in the name, not just at the end.
            string strExtensaoArquivoUsadoAVerificar = System.IO.Path.GetExtension(strsNomesCompletosArquivosEntradaBMP[0]);

            //Determinar a contagem de Imagens que serão alteradas

            int nImagens = CStringMistas.StrContaArquivos(strsNomesCompletosArquivosEntradaBMP, strExtensaoArquivoUsadoAVerificar);



            //Antes de qualquer coisa obtém os pontos 3Ds desejados!!!

            System.Windows.Media.Media3D.Point3D ptrValoresFclf = fclf.ToPoint3D();

            byte bytIdSefecionado = (byte)ptrValoresFclf.X;

            byte bytIdAlvo = (byte)ptrValoresFclf.Y;

            int intElementosAparecer = (int)ptrValoresFclf.Z;

            //Verifica quantos elementos do id alvo existem nas imagens dadas em strsNomesCompletosArquivosEntradaBMP

            int intCtdEncontratrada = 0;



            //Aqui tem que contar umas a uma para poder escrever na janela!!!

            for (int i = 0; i < strsNomesCompletosArquivosEntradaBMP.Length; i++)

                if (strsNomesCompletosArquivosEntradaBMP[i].Contains(strExtensaoArquivoUsadoAVerificar))

                {

                    intCtdEncontratrada += CBitmap.ContaId_CBitmap(bytIdAlvo, strsNomesCompletosArquivosEntradaBMP[i]);

                    this.Text = string.Format("Contando o id {0} na {1}a imagem / {2}...", bytIdAlvo, i + 1, nImagens);

                }



            //Verifica se existe um número de elementos mínimo para adicionar ou retirar do id calculado!!!

            int intElementosEmD = intElementosAparecer - intCtdEncontratrada;

            if (intElementosEmD != 0)

            {

                // A positive difference means the target id is short, so bytCorEntrada is the
                // target and bytCorSaida the selected id. An excess swaps the roles.
                byte bytCorEntrada = intElementosEmD > 0 ? bytIdAlvo : bytIdSefecionado;

                byte bytCorSaida = intElementosEmD > 0 ? bytIdSefecionado : bytIdAlvo;

                int intNumSementesPlantar = Math.Abs(intElementosEmD);

                // Pixels per pass are the count divided by ten times the image count, with a
                // minimum of 1. For example, 520 pixels over 5 images gives 520 / 50 = 10, while
                // 80 over 5 gives 1.
                int intFatorAumento = intNumSementesPlantar / (10 * nImagens) > 1 ? intNumSementesPlantar / (10 * nImagens) : 1;

                // When the factor is above 1, this is the counter value at which passes drop to
                // one pixel each. For 520 over 5 images it is 10 × 5 × 10 = 500, and after that
                // the counter climbs one at a time to 520. It is 0 when the factor is already 1.
                int intIterados = intFatorAumento > 1 ? 10 * nImagens * intFatorAumento : 0;





                int intSementesPlantadas = 0;

                //Devem ser semeados até 10 vezes intElementosEmD

                while (true)

                {

                    //Enquanto o número de elementos não for atingido o laço não termina!!!

                    int intNImagem = RandomGenerator.randNativo.Next(0, strsNomesCompletosArquivosEntradaBMP.Length);

                    // Next's upper bound is exclusive, and the same file may be picked many times.
                    // Files without the first file's extension are skipped and still use up a
                    // draw.
                    if (strsNomesCompletosArquivosEntradaBMP[intNImagem].Contains(strExtensaoArquivoUsadoAVerificar))

                    {

                        this.Text = string.Format("Adicionando {0} / {1} id {2} na {3}a imagem...", intSementesPlantadas, intNumSementesPlantar, bytCorEntrada, intNImagem + 1);



                        // Each pass reloads the file from disk and overwrites it, so changes build
                        // up across passes.
                        CBitmap cbmInicial = new CBitmap(strsNomesCompletosArquivosEntradaBMP[intNImagem]), cbmFinal;

                        if (intFatorAumento > 1)

                            cbmFinal = cbmInicial.TrocaMCRadioButton(bytCorSaida, bytCorEntrada, intFatorAumento, crb.strLegendaRadioButton);

                        else

                            cbmFinal = cbmInicial.TrocaMCRadioButton(bytCorSaida, bytCorEntrada, crb.strLegendaRadioButton);



                        cbmFinal.Save(strsNomesCompletosArquivosEntradaBMP[intNImagem]);

                        cbmFinal.Dispose();

                        intSementesPlantadas += intFatorAumento;

                        //A cada iteração o pixel colocado é repetido só para antecipar e calcular os erros!

                        if (intIterados != 0 && intSementesPlantadas == intIterados)

                            intFatorAumento = 1;



                        if (intSementesPlantadas == intNumSementesPlantar)

                            break;

                    }

                }

            }

        }

    }

}
