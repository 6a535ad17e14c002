/*
 * Builds formatted text catalogs from spectrum and dosimetry input files, turns spectrum blocks
 * held in a CListString into point collections, and computes decay activity and a per-slice organ
 * source list from voxel phantoms. Each file-writing static method opens one StreamWriter through
 * CListString.CriaEscritorArquivoTexto. It writes fixed header lines, loops over input files or
 * text blocks, and flushes and closes the writer at the end. The conversion methods scan a list of
 * lines for a header that matches the selected spectrum, read the point count from its second
 * field, and then consume that many following lines. Radioiodoterapia chains filtering, mirroring,
 * averaging and contour passes over phantoms into a list of cumulative activity fractions and
 * bounding boxes. The instance methods report progress through the form's Text.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Point = System.Windows.Point;

namespace QualaLor
{
    public partial class CForm : Form
    {
        #region funções de criação de arquivo

        /// <summary>
        /// For every input file, writes one block: a line with index, pair count and key, followed
        /// by nPares point lines. Energies are not read from the file; they are rebuilt evenly from
        /// the start and end energies that ToCListString_BetaSpectrumBlender returns through its
        /// out parameters.
        /// </summary>
        public static void CriaESalvaTXTEspectrosBetaEnergia(char cSeparador, string[] strsNomesCompletosArquivosEntradaTXT, string strNomeCompletoArquivoSaidaTXT)
        {
            // One writer stays open across all input files and is closed only after the last
            // block.
            StreamWriter writerArquivoSaidaTXT = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoSaidaTXT);

            // Imprime o cabeçalho na linha 1
            writerArquivoSaidaTXT.WriteLine((string)"CATÁLOGO DE ESPECTROS DE ENERGIA (MeV) FORMATADOS NO BLENDER DE EMISSORES BETA PARA MCEs DO GRP");

            // Imprime o cabeçalho na linha 2
            writerArquivoSaidaTXT.WriteLine("Centro Modelo Norte - CMN");

            // Imprime o cabeçalho na linha 3
            writerArquivoSaidaTXT.WriteLine("Faculdade Alfa - FA");

            // Imprime o cabeçalho na linha 4
            writerArquivoSaidaTXT.WriteLine("Criado em " + CControlesWF.DataAtualPortugues());

            for (int i = 0; i < strsNomesCompletosArquivosEntradaTXT.Length; i++)
            {
                // The block key is the bare file name, so an input such as "dados\Y90.txt" is
                // written under the key "Y90".
                string strChave = Path.GetFileNameWithoutExtension(strsNomesCompletosArquivosEntradaTXT[i]);

                CListString listStringConteudoFormatado = CListString.ToCListString_BetaSpectrumBlender(cSeparador, strsNomesCompletosArquivosEntradaTXT[i], out int nPares, out double dX_EnergiaInicialMeV, out double dX_EnergiaFinalMeV);

                Point pt;
                CPointCollection pswf_EMeVFDA = new CPointCollection();

                // The divisor is nPares - 1, so the last point lands exactly on the final energy:
                // start 0.0, end 2.0 and nPares 5 give a step of 0.5 and energies 0, 0.5, 1.0,
                // 1.5, 2.0.
                double dDeltaX = (dX_EnergiaFinalMeV - dX_EnergiaInicialMeV) / (nPares - 1);

                for (int j = 0; j < nPares; j++)
                {
                    // Only Y comes from the formatted list, and line j is paired with the j-th
                    // evenly spaced energy, so the list must hold at least nPares entries.
                    pt = new Point(dDeltaX * j + dX_EnergiaInicialMeV, CConverteMistas.ToDouble(listStringConteudoFormatado[j]));

                    pswf_EMeVFDA.Add(pt);
                }

                // Block header: the 1-based file index formatted with StrDn(2), the pair count
                // with StrDn(3), then the key, joined by single blanks.
                writerArquivoSaidaTXT.WriteLine((i + 1).ToString(CStringMistas.StrDn(2)) + CStringMistas.strEspacoBranco + nPares.ToString(CStringMistas.StrDn(3)) + CStringMistas.strEspacoBranco + strChave);

                // The block holds the points returned by ObtemColecaoPtr2D_EnergiaFda, not the raw
                // curve; the loop below indexes that result up to nPares, so it must have at least
                // that many points.
                CPointCollection pswf_EMeVFdaP = pswf_EMeVFDA.ObtemColecaoPtr2D_EnergiaFda();

                // Carries StrFn(5) and StrEn(8), which CStringWPF.ToString receives when
                // formatting each point's coordinates.
                ChartAxisTitles ac2d = new ChartAxisTitles(CStringMistas.StrFn(5), CStringMistas.StrEn(8));

                for (int j = 0; j < nPares; j++)
                    writerArquivoSaidaTXT.WriteLine(CStringWPF.ToString(pswf_EMeVFdaP[j], ac2d, CStringMistas.strEspacoBranco, false));

                // Flushing after every block puts each finished block on disk before the next
                // input file is parsed.
                writerArquivoSaidaTXT.Flush();
            }

            writerArquivoSaidaTXT.Flush();
            writerArquivoSaidaTXT.Close();
        }

        /// <summary>
        /// Works in two passes. First it takes a density and a table of energy triples from the
        /// element list. Then it copies the requested EDSpectra blocks, appending to each energy
        /// line the table value interpolated at that energy and multiplied by the density.
        /// </summary>
        public static void CriaArquivoFonteIr192Ti22(
            char cSeparador, 
            int[] vtiIdsEspectrosIr192, 
            CListString listStrEnergyDiscreteSpectra, 
            CListString listStrMi_Rho_ElementsNIST, 
            string strNomeCompletoArquivoSaidaTXT)
        {
            StreamWriter writerArquivoSaidaTXT = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoSaidaTXT);

            // Imprime o cabeçalho na linha 1
            string strHeaderLine = "FONTE DE IRÍDIO 192 SELADA COM TITÂNIO 22 PARA DOSIMETRIA INTERNA";
            writerArquivoSaidaTXT.WriteLine(strHeaderLine);

            // Imprime o cabeçalho na linha 2
            writerArquivoSaidaTXT.WriteLine("Centro Modelo Norte - CMN");

            // Imprime o cabeçalho na linha 3
            writerArquivoSaidaTXT.WriteLine("Faculdade Alfa - FA");

            // Imprime o cabeçalho na linha 4
            writerArquivoSaidaTXT.WriteLine("Criado em " + CControlesWF.DataAtualPortugues());

            // Imprime o cabeçalho na linha 5
            writerArquivoSaidaTXT.WriteLine("E(MeV), Probabilidade Acumulada, miTi(1/cm)");

            // The table for the first element ends at the next line that contains the second key,
            // so the two element blocks must follow each other in the list.
            string strTitaniumKey = "Titanium";
            string strVanadiumKey = "Vanadium";
            // Stays 0 when no line contains the first key; every appended value is then a product
            // with zero.
            double dDensidadeTitanio = 0;
            double dAuxE, dAuxL, dAuxM;

            // X holds the energy, Y the middle field and Z the last field of each table line; only
            // X and Y are used for the interpolation below.
            CPoint3DCollection pswf3D_EnergiaMeVMi = new CPoint3DCollection();

            // Localiza o keyword "Titanium" para obtenção do valor de densidade
            string[] vstrAux;

            for (int i = 0; i < listStrMi_Rho_ElementsNIST.Count; i++)
            {
                string strNIST = listStrMi_Rho_ElementsNIST[i];

                if (strNIST.Contains(strTitaniumKey))
                {
                    vstrAux = CStringMistas.Split(cSeparador, strNIST);

                    // The density is the last field of the header line that holds the key.
                    dDensidadeTitanio = CConverteMistas.ToDouble(vstrAux[vstrAux.Length - 1]);
                    // Steps past the header so that the first triple is read from the following
                    // line.
                    i++;

                    bool bPairs = true;

                    while (bPairs)
                    {
                        // The loop has no other stop, so a line that contains the Vanadium key
                        // must follow the Titanium table.
                        if (!listStrMi_Rho_ElementsNIST[i].Contains(strVanadiumKey))
                        {
                            vstrAux = CStringMistas.Split(cSeparador, listStrMi_Rho_ElementsNIST[i]);

                            // Only the last three fields are used, so any leading fields on a
                            // table line are ignored.
                            dAuxE = CConverteMistas.ToDouble(vstrAux[vstrAux.Length - 3]);
                            dAuxL = CConverteMistas.ToDouble(vstrAux[vstrAux.Length - 2]);
                            dAuxM = CConverteMistas.ToDouble(vstrAux[vstrAux.Length - 1]);

                            pswf3D_EnergiaMeVMi.Add(new Point3D(dAuxE, dAuxL, dAuxM));

                            i++;
                        }
                        else
                            bPairs = false;
                    }
                    // Only the first matching element block is read.
                    break;
                }
            }

            // The variable is reused, now holding the header key of the discrete spectrum blocks.
            strTitaniumKey = "EDSpectra";
            string strAuxKey;
            double dAuxContagensNormalizadas;
            // The bracket points persist between energies; when no table interval contains an
            // energy, the last bracket found (or the default points, if none was found yet) goes
            // into the interpolation.
            Point ptLido, ptInterpolacaoMinimo = default(Point), ptInterpolacaoMaximo = default(Point);

            // Localiza o bloco correspondente aos Ids de interesse, um bloco de cada vez 
            for (int i = 0; i < listStrEnergyDiscreteSpectra.Count; i++)
            {
                // j advances only after a matching block has been written, so the requested IDs
                // must appear in the list in the same order as in vtiIdsEspectrosIr192; all
                // scanning of the list happens inside this loop.
                for (int j = 0; j < vtiIdsEspectrosIr192.Length; )
                {
                    // A header line carries the block ID in field 0 and its number of energy lines
                    // in field 1.
                    if (listStrEnergyDiscreteSpectra[i].Contains(strTitaniumKey))
                    {
                        vstrAux = CStringMistas.Split(cSeparador, listStrEnergyDiscreteSpectra[i]);

                        int iId = CConverteMistas.ToInt(vstrAux[0]);
                        int iNumberOfEnergyPairs = CConverteMistas.ToInt(vstrAux[1]);

                        if (iId == vtiIdsEspectrosIr192[j])
                        {
                            // The header is copied unchanged, so the output keeps the same block
                            // layout as the input.
                            writerArquivoSaidaTXT.WriteLine(listStrEnergyDiscreteSpectra[i]);
                            // Moves to the first energy line of the block.
                            i++;

                            for (int k = 0; k < iNumberOfEnergyPairs; k++)
                            {
                                // Parses the energy line into a point; only its X, the energy, is
                                // used.
                                ptLido = CPointCollection.ToPointWPF(listStrEnergyDiscreteSpectra[i], cSeparador, false);

                                dAuxE = ptLido.X;

                                // Linear search for the first table interval [l-1, l] whose
                                // energies enclose dAuxE, which relies on the table being in
                                // ascending energy order.
                                for (int l = 1; l < pswf3D_EnergiaMeVMi.Count; l++)
                                {
                                    if (dAuxE >= pswf3D_EnergiaMeVMi[l - 1].X && dAuxE <= pswf3D_EnergiaMeVMi[l].X)
                                    {
                                        ptInterpolacaoMinimo = new Point(pswf3D_EnergiaMeVMi[l - 1].X, pswf3D_EnergiaMeVMi[l - 1].Y);
                                        ptInterpolacaoMaximo = new Point(pswf3D_EnergiaMeVMi[l].X, pswf3D_EnergiaMeVMi[l].Y);

                                        break;
                                    }
                                }

                                // The value that InterpolacaoLinear returns for dAuxE between the
                                // two bracket points is scaled by the density read in the first
                                // pass.
                                dAuxContagensNormalizadas = CMatematica.InterpolacaoLinear(dAuxE, ptInterpolacaoMinimo, ptInterpolacaoMaximo) * dDensidadeTitanio;

                                // The result is formatted with StrFn(8), and its comma is replaced
                                // by a dot so the appended column always uses a dot decimal
                                // separator.
                                strAuxKey = listStrEnergyDiscreteSpectra[i] + CStringMistas.strEspacoBranco + dAuxContagensNormalizadas.ToString(CStringMistas.StrFn(8)).Replace(CStringMistas.cVirgula, CStringMistas.cPonto);

                                writerArquivoSaidaTXT.WriteLine(strAuxKey);

                                // i is not advanced after the last pair, because the increment at
                                // the end of the inner loop moves on to the next line.
                                if (k < iNumberOfEnergyPairs - 1)
                                    i++;
                            }
                            j++;
                        }
                    }
                    // Runs on every pass, header or not, so this increment is what walks through
                    // the list.
                    i++;
                }
                // The outer loop body runs once; the inner loop has already done all the scanning.
                break;
            }

            writerArquivoSaidaTXT.Flush();
            writerArquivoSaidaTXT.Close();
        }

        /// <summary>
        /// For each input file, reads four-coordinate points, passes them through
        /// ObtemVTPtr4d_EMeVContagensNormalizadas, and writes a block headed by the index, the
        /// point count and an "EDSpectra_" key.
        /// </summary>
        public static void CriaArquivoContagensNormalizadasEnergia(char cSeparador, string[] strsNomesCompletosArquivosEntradaTXT, string strNomeCompletoArquivoSaidaTXT)
        {
            StreamWriter writerArquivoSaidaTXT = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoSaidaTXT);

            // Imprime o cabeçalho na linha 1
            string strHeaderLine = "CONTAGENS NORMALIZADAS DE ENERGIA PARA DOSIMETRIA INTERNA";
            writerArquivoSaidaTXT.WriteLine(strHeaderLine);

            // Imprime o cabeçalho na linha 2
            writerArquivoSaidaTXT.WriteLine("Centro Modelo Norte - CMN");

            // Imprime o cabeçalho na linha 3
            writerArquivoSaidaTXT.WriteLine("Faculdade Alfa - FA");

            // Imprime o cabeçalho na linha 4
            writerArquivoSaidaTXT.WriteLine("Criado em " + CControlesWF.DataAtualPortugues());

            // Imprime o cabeçalho na linha 5
            writerArquivoSaidaTXT.WriteLine("E(MeV), Probabilidades Acumuladas Esperada e Obtidas");

            // Per-coordinate formats: StrFn(3) for the energy and StrFn(8) for each of the other
            // three values.
            string[] vstrSzs4D = new string[] { CStringMistas.StrFn(3), CStringMistas.StrFn(8), CStringMistas.StrFn(8), CStringMistas.StrFn(8) };

            // The prefix gives every block header the same "EDSpectra" text that
            // CriaArquivoFonteIr192Ti22 searches for.
            string strAuxKey1 = "EDSpectra_";
            StreamReader readerArquivoEntradaTXT;
            string strAuxKey;

            for (int i = 0; i < strsNomesCompletosArquivosEntradaTXT.Length; i++)
            {
                strAuxKey = strAuxKey1 + Path.GetFileNameWithoutExtension(strsNomesCompletosArquivosEntradaTXT[i]);

                readerArquivoEntradaTXT = CListString.CriaLeitorArquivoTexto(strsNomesCompletosArquivosEntradaTXT[i]);

                // The points are read straight from the open reader with the separator passed in.
                Point4D[] vpqrs_EMeVCts = CConverteWPF.ToArray1DPoint4D(cSeparador, readerArquivoEntradaTXT);

                // The reader is closed right after parsing, so only the output file stays open
                // while the block is written.
                readerArquivoEntradaTXT.Close();

                // The count comes from the parsed array, not from any field of the input file.
                int iNPares = vpqrs_EMeVCts.Length;

                writerArquivoSaidaTXT.WriteLine((i + 1).ToString(CStringMistas.StrDnMax(2)) + CStringMistas.strEspacoBranco + iNPares.ToString() + CStringMistas.strEspacoBranco + strAuxKey);

                // The loop below indexes the result up to iNPares, so the returned array must be
                // at least as long as the input array.
                Point4D[] vpqrs_EMeVNormCtsNE = CPoint3DCollection.ObtemVTPtr4d_EMeVContagensNormalizadas(vpqrs_EMeVCts, false);

                for (int j = 0; j < iNPares; j++)
                {
                    strHeaderLine = CStringWPF.ToString(vpqrs_EMeVNormCtsNE[j], vstrSzs4D, CStringMistas.strEspacoBranco, false);

                    // The very last line of the last file is written without a newline, so the
                    // output does not end with an empty line.
                    if (i == strsNomesCompletosArquivosEntradaTXT.Length - 1 && j == iNPares - 1)
                        writerArquivoSaidaTXT.Write(strHeaderLine);
                    else
                        writerArquivoSaidaTXT.WriteLine(strHeaderLine);
                }
                writerArquivoSaidaTXT.Flush();
            }

            writerArquivoSaidaTXT.Flush();
            writerArquivoSaidaTXT.Close();
        }

        /// <summary>
        /// Reads one text file into 3D points, computes accumulated normalized counts with
        /// ObtemColecaoPtr3D_EnergiaMeVContagensNormalizadasAcumuladas, and writes one line per
        /// point with no header.
        /// </summary>
        public static void CriaESalvaArquivoTXTContagensNormalizadasEnergiaMeV(char cSeparador, string strNomeCompletoArquivoEntradaTXT, string strNomeCompletoArquivoSaidaTXT)
        {
            CPoint3DCollection pswf3d_EMeVCts = CPoint3DCollection.ConverteArquivoTXTParaCPoint3DCollection(cSeparador, strNomeCompletoArquivoEntradaTXT);

            CPoint3DCollection pswf3d_EnmvNormCts = pswf3d_EMeVCts.ObtemColecaoPtr3D_EnergiaMeVContagensNormalizadasAcumuladas();

            StreamWriter writerArquivoSaidaTXT = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoSaidaTXT);

            // The three format strings used for X, Y and Z of each written point.
            AxisLabels3D ac3d = new AxisLabels3D(CStringMistas.StrFn(3), CStringMistas.StrFn(8), CStringMistas.StrFn(8));

            // The count is taken from the input collection and used to index the computed one, so
            // both must have the same length.
            int iNPares = pswf3d_EMeVCts.Count;

            for (int i = 0; i < iNPares; i++)
            {
                string strX = CStringWPF.ToString(pswf3d_EnmvNormCts[i], ac3d, CStringMistas.strEspacoBranco, false);

                writerArquivoSaidaTXT.WriteLine(strX);
            }
            writerArquivoSaidaTXT.Flush();
            writerArquivoSaidaTXT.Flush();
            writerArquivoSaidaTXT.Close();
        }

        /// <summary>
        /// After a header chosen by bDI, concatenates every file that
        /// ObtemNomesCompletosArquivosComMesmaExtensaoDoSelecionado returns and whose path contains
        /// "keV". Each one is preceded by a blank line and a "Chave:" line.
        /// </summary>
        public static void CriaArquivoDados(bool bDI, string strNomeCompletoArquivoEntradaData, string strNomeCompletoArquivoSaidaTXT)
        {
            StreamWriter writerArquivoSaidaTXT = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoSaidaTXT);

            // Imprime o cabeçalho na linha 1
            string strHeaderLine = bDI ? "ARQUIVO DE DADOS PARA DOSIMETRIA INTERNA" : "ARQUIVO DE DADOS PARA DOSIMETRIA EXTERNA";
            writerArquivoSaidaTXT.WriteLine(strHeaderLine);

            // Imprime o cabeçalho na linha 2
            writerArquivoSaidaTXT.WriteLine("Centro Modelo Norte - CMN");

            // Imprime o cabeçalho na linha 3
            writerArquivoSaidaTXT.WriteLine("Faculdade Alfa - FA");

            // Imprime o cabeçalho na linha 4
            writerArquivoSaidaTXT.WriteLine("Criado em " + CControlesWF.DataAtualPortugues());

            // Define as chaves para caracterização e localização das informações desejadas
            string strAtividadeKey = "keV";
            string[] vstrNomesCompletosArquivosData = CStringWF.ObtemNomesCompletosArquivosComMesmaExtensaoDoSelecionado(strNomeCompletoArquivoEntradaData);
            StreamReader readerArquivoEntradaData;
            string[] vstrAux;

            for (int j = 0; j < vstrNomesCompletosArquivosData.Length; j++)
            {
                // The test runs on the full path, so a folder name containing "keV" makes every
                // listed file match.
                if (vstrNomesCompletosArquivosData[j].Contains(strAtividadeKey))
                {
                    // Splitting on the directory separator leaves the bare file name in the last
                    // field.
                    vstrAux = vstrNomesCompletosArquivosData[j].Split(new char[] { Path.DirectorySeparatorChar });

                    // StrSubtracao takes "keV.data" away from the file name to form the key
                    // written on the next lines.
                    strHeaderLine = CStringWF.StrSubtracao(vstrAux[vstrAux.Length - 1], "keV.data");

                    writerArquivoSaidaTXT.WriteLine();

                    writerArquivoSaidaTXT.WriteLine("Chave: " + strHeaderLine);

                    readerArquivoEntradaData = CListString.CriaLeitorArquivoTexto(vstrNomesCompletosArquivosData[j]);

                    // The data file is copied verbatim, without parsing.
                    writerArquivoSaidaTXT.Write(readerArquivoEntradaData.ReadToEnd());

                    writerArquivoSaidaTXT.Flush();

                    readerArquivoEntradaData.Close();
                }
            }
            writerArquivoSaidaTXT.Flush();
            writerArquivoSaidaTXT.Close();
        }

        /// <summary>
        /// Converte um conjunto de arquivos DATA em um arquivo TXT somente com os dados de DoseAA para cada órgão. O usuário deve selecionar qualquer
        /// arquivo DATA, durante o processo as demais são localizadas e são utilizadas no TXT final. Além da dose para cada órgão, é 
        /// inserido o fator de dose efetiva e os de tecidos também.
        /// </summary>
        /// <param name="strNomeCompletoArquivoEntradaDATA"></param>
        /// <param name="strNomeCompletoArquivoSaidaTXT"></param>
        public void SalvaDadosDI_DoseAA_Orgaos_Energias(string strNomeCompletoArquivoEntradaDATA, string strNomeCompletoArquivoSaidaTXT)
        {
            // Atualiza a janela e bloqueia o cliques do mouse e/ou teclado
            AtualizaJanelaEFixaCursorEspera(strExecucao);

            // Obtem os nomes do arquivos de entrada
            string[] vstrNomesCompletosArquivosEntradaData = CStringWF.ObtemNomesCompletosArquivosComMesmaExtensaoDoSelecionado(strNomeCompletoArquivoEntradaDATA);

            // Armazena em ordem ascendente
            Array.Sort(vstrNomesCompletosArquivosEntradaData);

            // Lista que armazena o cabeçalho da terceira linha
            CListString listStringLinha3Tab = new CListString();

            // Obtem os nomes dos órgãos
            string strKeyENERGY = "ENERGY";
            // The first column header; the remaining headers come only from the first file in
            // sorted order, so every file is expected to list the same organs in the same order.
            listStringLinha3Tab.Add(strKeyENERGY + " (keV)");

            // Referencia acesso ao primeiro aquivo
            StreamReader readerArquivoDATAEntrada = CListString.CriaLeitorArquivoTexto(vstrNomesCompletosArquivosEntradaData[0]);

            // Variavel temporária
            string strAuxRead = readerArquivoDATAEntrada.ReadLine();

            // Variável de uso geral
            string[] vstrAuxData;

            int iIndex;

            string strAux;

            // The same key serves two purposes: it finds the effective-dose label in the first
            // pass and marks the end of each row in the second.
            string strEffectiveDose = "EFFECTIVE";

            // Readequa os seguintes elementos na nova lista 
            while (true)
            {
                // Referência temporária
                if (CStringMistas.EStringNaoNulaENaoVazia(strAuxRead))
                {
                    // The line is reduced by StrComApenasUmEspaco and split on blanks, so the
                    // fields are counted by position.
                    vstrAuxData = CStringMistas.StrComApenasUmEspaco(strAuxRead).Split(new char[] { CStringMistas.cEspacoBranco });

                    // Verifica se existe organo com número como primeiro caractere
                    if (CMatematica.IsNumber(vstrAuxData[0]))
                    {
                        // Obtem o nome dos Órgãos
                        strAux = vstrAuxData[1];

                        // Tecido sem nome, letras iniciais minúsculas ou mais de um nome
                        iIndex = 2;

                        // Name tokens are joined until the first numeric field: "3 Red Marrow
                        // 1.2E-05" yields "Red Marrow". Every organ line therefore needs a numeric
                        // field after the name.
                        while (!CMatematica.IsNumber(vstrAuxData[iIndex]))
                            strAux += String.Format(" {0}", vstrAuxData[iIndex++]);

                        listStringLinha3Tab.Add(strAux);
                    }
                    else if (strAuxRead.Contains(strEffectiveDose))
                    {
                        // Obtem o nome do fator de dose efetiva
                        vstrAuxData = CStringMistas.StrComApenasUmEspaco(strAuxRead).Split(new char[] { CStringMistas.cAspaDupla });

                        // The column label is the text between the first pair of double quotes on
                        // the effective-dose line.
                        listStringLinha3Tab.Add(vstrAuxData[1]);
                    }
                }

                // The first line was read before the loop, so the line read last is still
                // processed before the break.
                if (!readerArquivoDATAEntrada.EndOfStream)
                    strAuxRead = readerArquivoDATAEntrada.ReadLine();
                else
                    break;
            }
            readerArquivoDATAEntrada.Close();

            // Estabelece o cabeçalho da linha 3
            string strLinhaDois = listStringLinha3Tab[0];
            // Joins the collected column headers with tabs into one header line.
            for (int i = 1; i < listStringLinha3Tab.Count; i++)
                strLinhaDois += String.Format("\t{0}", listStringLinha3Tab[i]);

            // Acessa os arquivos, os dados relacionados aos órgãos e monta as Strings que contém os dados a serem 
            // armazenados em cada linha no arquivo TXT de saída
            string strKeyEffectiveDose;
            // Not reset per file, so a file with no ENERGY line reuses the energy of the previous
            // file.
            double dEnergySpectrumIndependentVariable = 0;
            // Recebe o valor único de energia, este valor servirá como a chave para a próxima etapa usando a Lista Ordenada
            // Cria uma lista com a dose efetiva e a chave dose efetiva por linha.
            SortedList<double, string> slistDoseEfetivaEEnergia = new SortedList<double, string>();

            // Second pass: each file yields one row made of its energy and the tab-separated dose
            // values.
            for (int j = 0; j < vstrNomesCompletosArquivosEntradaData.Length; j++)
            {
                readerArquivoDATAEntrada = CListString.CriaLeitorArquivoTexto(vstrNomesCompletosArquivosEntradaData[j]);

                // Each file starts a new row string.
                strKeyEffectiveDose = string.Empty;

                while (!readerArquivoDATAEntrada.EndOfStream)
                {
                    strAuxRead = readerArquivoDATAEntrada.ReadLine();

                    if (CStringMistas.EStringNaoNulaENaoVazia(strAuxRead))
                    {
                        vstrAuxData = CStringMistas.StrComApenasUmEspaco(strAuxRead).Split(new char[] { CStringMistas.cEspacoBranco });

                        // Verifica se existe organo com número como primeiro caractere
                        if (CMatematica.IsNumber(vstrAuxData[0]) || strAuxRead.Contains(strEffectiveDose))
                        {
                            // The first token in scientific notation is taken as the dose; its dot
                            // becomes a comma, so "1.23E-05" is appended as a tab followed by
                            // "1,23E-05".
                            for (int i = 0; i < vstrAuxData.Length; i++)
                                if (vstrAuxData[i].Contains("E-") || vstrAuxData[i].Contains("E+"))
                                {
                                    // The effective-dose line also enters this branch, so its
                                    // value is appended before the row is stored below.
                                    strKeyEffectiveDose += String.Format("\t{0}", vstrAuxData[i].Replace(CStringMistas.cPonto, CStringMistas.cVirgula));
                                    break;
                                }
                        }
                        else if (strAuxRead.Contains(strKeyENERGY))
                        {
                            // Takes the text after the first colon of the ENERGY line; its first
                            // blank-separated token is the energy.
                            vstrAuxData = CStringMistas.StrComApenasUmEspaco(strAuxRead).Split(new char[] { CStringMistas.cDoisPontos });

                            vstrAuxData = CStringMistas.StrComApenasUmEspaco(vstrAuxData[1]).Split(new char[] { CStringMistas.cEspacoBranco });

                            // The dot is replaced by a comma before conversion, so "100.0" is
                            // passed on as "100,0".
                            dEnergySpectrumIndependentVariable = CConverteMistas.ToDouble(vstrAuxData[0].Replace(CStringMistas.cPonto, CStringMistas.cVirgula));
                        }
                    }
                    // The row is stored when the effective-dose line is reached, and the break
                    // below skips every later line of the file.
                    if (strAuxRead.Contains(strEffectiveDose))
                    {
                        if (slistDoseEfetivaEEnergia.Count == 0)
                            slistDoseEfetivaEEnergia.Add(dEnergySpectrumIndependentVariable, strKeyEffectiveDose);
                        else
                        {
                            // When the energy is already a key, the later file's row is dropped,
                            // so with names sorted ascending the first file for an energy wins.
                            if (!CMatematica.EElemntoDeSortedList(dEnergySpectrumIndependentVariable, slistDoseEfetivaEEnergia))
                                slistDoseEfetivaEEnergia.Add(dEnergySpectrumIndependentVariable, strKeyEffectiveDose);
                        }
                        break;
                    }
                }
                readerArquivoDATAEntrada.Close();
            }

            // Abre o arquivo de saída, escreve a terceira linha com o conteúdo convertido e em seguida escreve o conteúdo convertido
            StreamWriter writerArquivoSaidaTXT = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoSaidaTXT);

            // The header line is written before the data rows.
            writerArquivoSaidaTXT.WriteLine(strLinhaDois);

            // SortedList keeps its keys ascending, so rows come out ordered by energy; each stored
            // value already starts with a tab.
            for (int i = 0; i < slistDoseEfetivaEEnergia.Count; i++)
                writerArquivoSaidaTXT.WriteLine(String.Format("{0}{1}", slistDoseEfetivaEEnergia.Keys[i], slistDoseEfetivaEEnergia.Values[i]));

            writerArquivoSaidaTXT.Flush();
            writerArquivoSaidaTXT.Close();
        }

        #endregion

        #region funções de conversão de data para variáveis de MSW

        /// <summary>
        /// Finds the first line whose last blank-separated field occurs in strEspectroSelecionado,
        /// reads the point count from its field 1, and parses that many following lines as four
        /// numbers each.
        /// </summary>
        public static Point4D[] ToArray1DPoint4D(string strEspectroSelecionado, CListString listStringArquivoEntrada)
        {
            List<Point4D> lspswf_EMeVFda = new List<Point4D>();

            // Lines are split on a single blank without collapsing runs, so the fields must be
            // separated by exactly one blank for their positions to hold.
            char c = CStringMistas.cEspacoBranco;
            double dX, dMinY, dMaxY, dFator;

            //Procura a região pelo espectro selecionado
            int iNumberOfPairsOfPoints;

            string[] vstrAux;

            for (int i = 0; i < listStringArquivoEntrada.Count; i++)
            {
                vstrAux = listStringArquivoEntrada[i].Split(new char[] { c });

                // This is a substring test: the first line whose last field appears anywhere in
                // the selected text is taken as the header.
                if (strEspectroSelecionado.Contains(vstrAux[vstrAux.Length - 1]))
                {
                    iNumberOfPairsOfPoints = CConverteMistas.ToInt(vstrAux[1]);

                    // Moves from the header to the first data line.
                    i++;

                    vstrAux = listStringArquivoEntrada[i].Split(new char[] { c });

                    for (int j = 0; j < iNumberOfPairsOfPoints; j++)
                    {
                        // Data fields by position: 0 is X, 1 and 2 are the two Y values, and 3 is
                        // the factor.
                        dX = CConverteMistas.ToDouble(vstrAux[0]);

                        dMinY = CConverteMistas.ToDouble(vstrAux[1]);
                        dMaxY = CConverteMistas.ToDouble(vstrAux[2]);

                        dFator = CConverteMistas.ToDouble(vstrAux[3]);

                        lspswf_EMeVFda.Add(new Point4D(dX, dMinY, dMaxY, dFator));

                        i++;

                        // The bound check stops the next line from being read past the end of the
                        // list when the block is the last one.
                        if (i < listStringArquivoEntrada.Count)
                            vstrAux = listStringArquivoEntrada[i].Split(new char[] { c });
                    }

                    break;
                }
            }

            return CConverteWPF.ToArray1DPoint4D(lspswf_EMeVFda);
        }

        /// <summary>
        /// Builds (energy, value, difference) points for the selected spectrum. It uses one of two
        /// layouts: for X-ray input whose key is not ECSpectra it reads paired energy and value
        /// lines; otherwise it reads a simple header-plus-lines block.
        /// </summary>
        public static CPoint3DCollection ToCPoint3DCollection(bool bRaiosX, string strEspectroSelecionado, CListString listStringArquivoEntrada)
        {
            CPoint3DCollection pswf_EMeVFdaCumul = new CPoint3DCollection();

            char c = CStringMistas.cEspacoBranco;

            // Verifica os espectros disponíveis no arquivo de entrada
            double dX; //Representa a energia
            double dY; //Representa a fração por energia emitida
            double dCumulY; //Representa uma soma acumulada da coleta de dados tratados pelo MSW

            string[] vstrAux = CStringMistas.StrComApenasUmEspaco(strEspectroSelecionado).Split(new char[] { c });

            // The numeric spectrum ID is the first field of the selected text, after blank runs
            // are collapsed.
            int _iIDEspectroSelecionado = CConverteMistas.ToInt(vstrAux[0]);

            string strECSpectrum = "ECSpectra";

            // The header key is "ECSpectra" when the selected text contains it; otherwise it is
            // the last field of that text.
            string strKey = strEspectroSelecionado.Contains(strECSpectrum) ? strECSpectrum : vstrAux[vstrAux.Length - 1];

            // Verifica se o arquivo é obtido do CER ou do IBC e se o tipo de leitura é RX, uma vez que os espectros de RX diferem bastante da proposta MSW
            if (bRaiosX && !strKey.Equals(strECSpectrum))
            {
                SortedList<string, string> slstr_EMeVFdaUnitariaOrdenada = new SortedList<string, string>();

                // Procura a região pelo espectro selecionado e armazena na lista consistente
                for (int i = 0; i < listStringArquivoEntrada.Count; i++)
                {
                    string strAux_EEspectrosDisponiveis = listStringArquivoEntrada[i];

                    if (strAux_EEspectrosDisponiveis.Contains(strKey))
                    {
                        // In this layout the ID and the record count sit on the line before the
                        // one that holds the key.
                        vstrAux = CStringMistas.StrComApenasUmEspaco(listStringArquivoEntrada[i - 1]).Split(new char[] { c });

                        if (CConverteMistas.ToInt(vstrAux[0]) == _iIDEspectroSelecionado)
                        {
                            // Verificando a quantidade de pares de registros
                            int iNRegistros = CConverteMistas.ToInt(vstrAux[1]);

                            // Integer division: 35 records give 3 line pairs, and the remainder is
                            // dropped.
                            int iNumberOfPairs = iNRegistros / 10;

                            // Each pair is an energy line followed by a value line, with dots
                            // turned into commas. Adding a duplicate energy line throws
                            // ArgumentException, as SortedList.Add does for repeated keys.
                            for (int k = 0; k < iNumberOfPairs; k++)
                                slstr_EMeVFdaUnitariaOrdenada.Add(CStringMistas.StrComApenasUmEspaco(listStringArquivoEntrada[i + 1 + 2 * k]).Replace(CStringMistas.cPonto, CStringMistas.cVirgula),
                                                    CStringMistas.StrComApenasUmEspaco(listStringArquivoEntrada[i + 1 + 2 * k + 1].Replace(CStringMistas.cPonto, CStringMistas.cVirgula)));
                            break;
                        }
                    }
                }

                //Preenche os parâmetros para gerar a saída
                int iCount = 0;
                // Pairs are visited in the string order of their energy lines, not in file order.
                for (int i = 0; i < slstr_EMeVFdaUnitariaOrdenada.Count; i++)
                {
                    vstrAux = slstr_EMeVFdaUnitariaOrdenada.Keys[i].Split(new char[] { c });
                    string[] vstrAux1 = slstr_EMeVFdaUnitariaOrdenada.Values[i].Split(new char[] { c });

                    // Energies and values are matched by token position within each pair of lines,
                    // so both lines must hold the same number of tokens.
                    for (int j = 0; j < vstrAux.Length; j++)
                    {
                        dX = CConverteMistas.ToDouble(vstrAux[j]);
                        dY = CConverteMistas.ToDouble(vstrAux1[j]);

                        // Z is Y itself for the first point and Y minus the previous point's Y
                        // afterwards: Y values 0.2, 0.5, 0.9 give Z values 0.2, 0.3, 0.4.
                        if (i == 0 && j == 0)
                            dCumulY = dY;
                        else
                            dCumulY = dY - pswf_EMeVFdaCumul[pswf_EMeVFdaCumul.Count - 1].Y;

                        //Preenchendo a coleção que será armazenada na lista
                        pswf_EMeVFdaCumul.Add(new Point3D(dX, dY, dCumulY));

                        iCount++;
                    }
                }
            }
            else
            {
                // Procura a região pelo espectro selecionado e armazena na lista
                for (int i = 0; i < listStringArquivoEntrada.Count; i++)
                {
                    vstrAux = listStringArquivoEntrada[i].Split(new char[] { c });

                    // Same substring header match as in ToArray1DPoint4D; the count is in field 1.
                    if (strEspectroSelecionado.Contains(vstrAux[vstrAux.Length - 1]))
                    {
                        // Verificando a quantidade de pares de registros
                        int iNumberOfPairsOfPoints = CConverteMistas.ToInt(vstrAux[1]);

                        i++;

                        vstrAux = listStringArquivoEntrada[i].Split(new char[] { c });

                        //Preenche os parâmetros para gerar a saída
                        for (int j = 0; j < iNumberOfPairsOfPoints; j++)
                        {
                            dX = CConverteMistas.ToDouble(vstrAux[0]);
                            dY = CConverteMistas.ToDouble(vstrAux[1]);

                            // The difference rule is the same as in the X-ray branch, restarting
                            // at the block's first point.
                            if (j == 0)
                                dCumulY = dY;
                            else
                                dCumulY = dY - pswf_EMeVFdaCumul[pswf_EMeVFdaCumul.Count - 1].Y;
                            pswf_EMeVFdaCumul.Add(new Point3D(dX, dY, dCumulY));

                            i++;

                            // Prevents reading past the end of the list when the block is the last
                            // one.
                            if (i < listStringArquivoEntrada.Count)
                                vstrAux = listStringArquivoEntrada[i].Split(new char[] { c });
                        }
                        break;
                    }
                }
            }
            return pswf_EMeVFdaCumul;
        }

        /// <summary>
        /// Finds the first line that contains both key parts of the selected text, reads the count
        /// from its field 1, takes the next count lines as (energy, value) pairs, and adds the
        /// difference coordinate.
        /// </summary>
        public static CPoint3DCollection ToCPoint3DCollection_Beta(char cSeparador, string strEspectroSelecionado, CListString listStringArquivoEntrada)
        {
            // Converte a chave
            string[] vstrAux = CStringMistas.Split(cSeparador, strEspectroSelecionado);

            //  vstr_EnergiaBetaEffMeVRefBq fazem parte da chave, elas foram concatenadas na montagem do vetor que a 
            // representa legenda
            string strP1Key = vstrAux[0];
            // Both parts must occur on the same header line for it to match.
            string strP2Key = vstrAux[1];

            CPointCollection pswf_EMeVFda = new CPointCollection();

            for (int i = 0; i < listStringArquivoEntrada.Count; i++)
            {
                string strLine = listStringArquivoEntrada[i];

                if (strLine.Contains(strP1Key) && strLine.Contains(strP2Key))
                {
                    vstrAux = CStringMistas.Split(cSeparador, listStringArquivoEntrada[i]);

                    int iNumberOfPairsOfPoints = CConverteMistas.ToInt(vstrAux[1]);

                    // k starts at 1, so lines i+1 through i+count are read and the header itself
                    // is skipped.
                    for (int k = 1; k <= iNumberOfPairsOfPoints; k++)
                    {
                        vstrAux = CStringMistas.Split(cSeparador, listStringArquivoEntrada[i + k]);

                        // Dots become commas before each field is converted.
                        pswf_EMeVFda.Add(CConverteMistas.ToDouble(vstrAux[0].Replace(CStringMistas.cPonto,CStringMistas.cVirgula)),
                                         CConverteMistas.ToDouble(vstrAux[1].Replace(CStringMistas.cPonto, CStringMistas.cVirgula)) );
                    }
                    break;
                }
            }

            CPoint3DCollection pswf_EMeVFdaCumul = new CPoint3DCollection();

            // Converte Point em um Point3D
            for (int i = 0; i < pswf_EMeVFda.Count; i++)
            {
                double dX = pswf_EMeVFda[i].X;

                double dY = pswf_EMeVFda[i].Y;

                // Same rule as ToCPoint3DCollection: values 1.0, 3.0, 4.5 give Z values 1.0, 2.0,
                // 1.5.
                double dCUmul = i == 0 ? dY : dY - pswf_EMeVFdaCumul[pswf_EMeVFdaCumul.Count - 1].Y;

                pswf_EMeVFdaCumul.Add(new Point3D(dX, dY, dCUmul));
            }

            return pswf_EMeVFdaCumul;
        }

        #endregion

        #region funções para aplicações

        /// <summary>
        /// Decaimento que determina a atividade (Bq) de um emissor em relação ao tempo
        /// </summary>
        /// <param name="atividadeInicial">Atividade inicial</param>
        /// <param name="tempoMeiaVida">Tempo de meia-vida</param>
        /// <param name="tempoAtual">Tempo a ser calculado</param>
        /// <returns></returns>
        public double Atividade(double atividadeInicial, double tempoMeiaVida, double tempoAtual)
        {
            // A0·exp(-t·ln2/T½): with a half-life of 8 and t = 16 the result is A0·0.25. Both
            // times must use the same unit.
            return atividadeInicial * Math.Exp(-tempoAtual * Math.Log(2) / tempoMeiaVida);
        }

        /// <summary>
        /// Cria uma coleção de pontos para uma baixa considerada
        /// </summary>
        /// <param name="atividadeInicial">Atividade inicial</param>
        /// <param name="tempoMeiaVida">Tempo de meia vida</param>
        /// <param name="NPontos">Número de pontos</param>
        /// <param name="tempoTotal">Tempo final</param>
        /// <returns></returns>
        public CPointCollection Atividade(int NPontos, double atividadeInicial, double tempoMeiaVida, double tempoTotal)
        {
            // Variáveis auxiliares para cálculo 
            double dAuxX, dAuxY;

            // Intervalo de tempo entre cada atividade obtida
            double dDeltaTempo = tempoTotal / (NPontos - 1);

            // Criando a coleção de pontos (tempo e atividade)
            CPointCollection pt2dColecaoAtividades = new CPointCollection();

            // Samples NPontos instants from 0 to tempoTotal inclusive: NPontos 5 and tempoTotal 8
            // give a step of 2 and times 0, 2, 4, 6, 8.
            for (int iCount = 0; iCount < NPontos; iCount++)
            {
                dAuxX = iCount * dDeltaTempo;

                dAuxY = Atividade(atividadeInicial, tempoMeiaVida, dAuxX);

                pt2dColecaoAtividades.Add(new Point(dAuxX, dAuxY));
            }

            return pt2dColecaoAtividades;
        }

        /// <summary>
        /// Keeps only the voxels of interest from fanAPFON and records a first-pixel reference for
        /// each ID. It mirrors fanPA, averages it with fanAP, and blanks voxels outside a frontal
        /// contour of fanEntrada. It then writes, for each slice, the cumulative activity fraction
        /// and the bounding box of each ID present.
        /// </summary>
        public void Radioiodoterapia(CFantomaSGI fanEntrada, CFantomaSGI fanAP, CFantomaSGI fanPA, CFantomaSGI fanAPFON)
        {
            // IDs dos órgãos relacionados.
            // Devem ser os rins, fígado, ossos, esôfago, glândula tireoide e sangue, respectivamente
            int iLinhasElementos = 6;
            // IDs searched in the phantoms; the IDs written to the DAT file come from
            // viAtribuirArquivo, paired by position when a present ID is matched.
            int[] viDestinoArquivo = new int[] { 72, 60, 90, 12, 63, 40 };
            int[] viAtribuirArquivo = new int[] { 202, 10, 9, 16 };

            // Variáveis auxiliares
            int iVoxel, iIndex, iOrigem, iAux, iFatia, iValor;

            // Vetor para armazenar o primeiro pixel encontrado de cada elemento
            System.Drawing.Point[] vtptPrimeiroPixel = new System.Drawing.Point[iLinhasElementos];

            // Cria o fantoma que contém somente os IDs de interesse
            CFantomaSGI fanFONMosGan = new CFantomaSGI(fanAP.Size);

            // Varre os dois fantomas e atribui ao novo os IDs de interesse
            for (iVoxel = 0; iVoxel < fanAP.NVoxels; iVoxel++)
                for (iIndex = 0; iIndex < iLinhasElementos; iIndex++)
                    if (fanAPFON[iVoxel] == viDestinoArquivo[iIndex])
                    {
                        fanFONMosGan[iVoxel] = fanAPFON[iVoxel];
                        break;
                    }

            // Coloca um nome nele e salva
            fanFONMosGan.Nome = fanAPFON.Nome.Substring(0, fanAPFON.Nome.Length - 4) + "_Zeros.sgi";
            fanFONMosGan.WriteRAWSGI();

            // Start
            Text = "Obtendo as coordenadas y das fontes...";

            // Cria os voi's para localizar os órgãos responsáveis
            VolumeOfInterest voiVolDestino = CEstatistica.VolumeID(fanEntrada, viDestinoArquivo[0]);
            // Each reference point stores the VOI location's Y plus 1 in X and the VOI's Linhas
            // plus 1 in Y.
            vtptPrimeiroPixel[0].X = (int)(voiVolDestino.PTR3DLocalizacao.Y + 1);
            vtptPrimeiroPixel[0].Y = voiVolDestino.Linhas + 1;

            // o rim direito possui dois identificadores diferentes
            voiVolDestino = CEstatistica.VolumeID(fanEntrada, 87);
            // For slot 0 the smallest X and the largest Y across the first ID and IDs 87 and 92
            // are kept.
            if (vtptPrimeiroPixel[0].X > voiVolDestino.PTR3DLocalizacao.Y + 1) vtptPrimeiroPixel[0].X = (int)(voiVolDestino.PTR3DLocalizacao.Y + 1);
            if (vtptPrimeiroPixel[0].Y < voiVolDestino.Linhas + 1) vtptPrimeiroPixel[0].Y = voiVolDestino.Linhas + 1;

            // O rim esquerdo também
            voiVolDestino = CEstatistica.VolumeID(fanEntrada, 92);     // Rim esquerdo
            if (vtptPrimeiroPixel[0].X > voiVolDestino.PTR3DLocalizacao.Y + 1) vtptPrimeiroPixel[0].X = (int)(voiVolDestino.PTR3DLocalizacao.Y + 1);
            if (vtptPrimeiroPixel[0].Y < voiVolDestino.Linhas + 1) vtptPrimeiroPixel[0].Y = voiVolDestino.Linhas + 1;

            // Os demais órgãos de interesse
            voiVolDestino = CEstatistica.VolumeID(fanEntrada, viDestinoArquivo[1]); vtptPrimeiroPixel[1].X = (int)(voiVolDestino.PTR3DLocalizacao.Y + 1); vtptPrimeiroPixel[1].Y = voiVolDestino.Linhas + 1;
            voiVolDestino = CEstatistica.VolumeID(fanEntrada, viDestinoArquivo[2]); vtptPrimeiroPixel[2].X = (int)(voiVolDestino.PTR3DLocalizacao.Y + 1); vtptPrimeiroPixel[2].Y = voiVolDestino.Linhas + 1;
            voiVolDestino = CEstatistica.VolumeID(fanEntrada, viDestinoArquivo[3]); vtptPrimeiroPixel[3].X = (int)(voiVolDestino.PTR3DLocalizacao.Y + 1); vtptPrimeiroPixel[3].Y = voiVolDestino.Linhas + 1;
            voiVolDestino = CEstatistica.VolumeID(fanEntrada, viDestinoArquivo[4]); vtptPrimeiroPixel[4].X = (int)(voiVolDestino.PTR3DLocalizacao.Y + 1); vtptPrimeiroPixel[4].Y = voiVolDestino.Linhas + 1;
            voiVolDestino = CEstatistica.VolumeID(fanEntrada, viDestinoArquivo[5]); vtptPrimeiroPixel[5].X = (int)(voiVolDestino.PTR3DLocalizacao.Y + 1); vtptPrimeiroPixel[5].Y = voiVolDestino.Linhas + 1;

            // Fazendo a imagem média entre as duas

            // Obtendo a imagem póstero anterior
            Text = "Invertendo a imagem posterior...";
            CFantomaSGI fanAUXPA = new CFantomaSGI(fanPA.Size);

            for (iFatia = 0; iFatia < fanPA.Fatias; iFatia++)
                for (iAux = 0; iAux < fanPA.Linhas; iAux++)
                    for (iOrigem = 0; iOrigem < fanPA.Colunas; iOrigem++)
                    {
                        // Horizontal mirror: column c of each row takes the value of column
                        // Colunas - 1 - c, so with 256 columns column 0 receives column 255.
                        iIndex = fanPA.VoxelAtual(iFatia, iAux, iOrigem);
                        iVoxel = fanPA.VoxelAtual(iFatia, iAux, fanPA.Colunas - 1 - iOrigem);
                        fanAUXPA[iIndex] = fanPA[iVoxel];
                    }

            // Obtendo a média com cuidados para não invadir a cabeça
            Text = "Calculando a imagem média e definindo o contorno...";
            CFantomaSGI fanMedia = new CFantomaSGI(fanAP.Size);

            // Here iVoxel walks slices; every voxel of fanMedia takes the average of the two
            // images.
            for (iVoxel = 0; iVoxel < fanMedia.Fatias; iVoxel++)
                for (iAux = 0; iAux < fanMedia.Linhas; iAux++)
                    for (iOrigem = 0; iOrigem < fanMedia.Colunas; iOrigem++)
                    {
                        iIndex = fanAP.VoxelAtual(iVoxel, iAux, iOrigem);

                        // Integer division truncates, so (3 + 4) / 2 gives 3; the sum of two bytes
                        // fits in int before the cast back to byte.
                        fanMedia[iIndex] = (byte)((fanAP[iIndex] + fanAUXPA[iIndex]) / 2);
                    }

            // Obtendo o contorno frontal
            CBitmap bmpFrontal = new CBitmap(fanEntrada.Colunas, fanEntrada.Fatias);
            // For each slice and column, the rows are scanned and the first nonzero voxel marks
            // pixel (column, slice) in the bitmap; the break stops the scan at that first hit.
            for (iVoxel = 0; iVoxel < fanEntrada.Fatias; iVoxel++)
                for (iOrigem = 0; iOrigem < fanEntrada.Colunas; iOrigem++)
                    for (iAux = 0; iAux < fanEntrada.Linhas; iAux++)
                    {
                        iIndex = fanEntrada.VoxelAtual(iVoxel, iAux, iOrigem);
                        if (fanEntrada[iIndex] != 0)
                        {
                            bmpFrontal[iOrigem, iVoxel] = Color.FromArgb(1, 1, 1);
                            break;
                        }
                    }

            // Salvando o contorno
            string strAux = fanEntrada.Nome.Substring(0, fanEntrada.Nome.Length - 4) + "Frontal.jpg";
            bmpFrontal.Save(strAux);

            // Adicionando uma parte da perna ao contorno original e adicionando ao FONmedia
            for (iVoxel = 0; iVoxel < fanAPFON.Fatias; iVoxel++)
                for (iAux = 0; iAux < fanAPFON.Linhas; iAux++)
                    for (iOrigem = 0; iOrigem < fanAPFON.Colunas; iOrigem++)
                    {
                        iIndex = fanFONMosGan.VoxelAtual(iVoxel, iAux, iOrigem);
                        // Where CConverteWF.ToByte gives 0 for the contour pixel and the voxel
                        // holds no ID of interest, the averaged voxel is zeroed.
                        iValor = CConverteWF.ToByte(bmpFrontal[iOrigem, iVoxel]);
                        if (iValor == 0 && fanFONMosGan[iIndex] == 0 && fanMedia[iIndex] != 0)
                            fanMedia[iIndex] = 0;
                    }

            // Atualizando o nome da imagem média
            fanMedia.Nome = fanAP.Nome.Substring(0, fanAP.Nome.Length - 4) + "_Medio.sgi";
            // The averaged phantom is saved with the "_Medio.sgi" suffix.
            fanMedia.WriteRAWSGI();

            // Obtendo a tonalidade total por slice
            Text = "Obtendo a tonalidade total por imagem...";
            // The per-slice sum of fanMedia over the whole slice becomes the denominator that
            // turns the ID sums into fractions.
            int[] viValoresMedios = new int[fanFONMosGan.Fatias];
            for (iVoxel = 0; iVoxel < fanFONMosGan.Fatias; iVoxel++)
                for (iAux = 0; iAux < fanFONMosGan.Linhas; iAux++)
                    for (iOrigem = 0; iOrigem < fanFONMosGan.Colunas; iOrigem++)
                    {
                        iIndex = fanFONMosGan.VoxelAtual(iVoxel, iAux, iOrigem);
                        viValoresMedios[iVoxel] += fanMedia[iIndex];
                    }

            // Inicio da Impressão
            Text = "Imprimindo o arquivo FantomaList.dat...";

            // Criando o arquivo DAT (Dosimetria Interna Pediátrica - Dosipedi) - Constam os órgãos de Interesse
            // Criando o nome
            strAux = fanEntrada.Nome.Substring(0, fanEntrada.Nome.Length - 4) + "List.dat";
            // The DAT file is named after fanEntrada with "List.dat" in place of the extension.
            StreamWriter streamDAT = CListString.CriaEscritorArquivoTexto(strAux);
            streamDAT.WriteLine("Fontes Internas para Iodoterapia - DIP007");
            streamDAT.WriteLine("ID + Fração de Atv. + Coordenadas dos pontos: ID, FAtiv, xi, yi, zi, xf, yf, zf");
            streamDAT.WriteLine();

            // Varre por todas as imagens do FONmedio a procura dos IDs de interesse
            for (iVoxel = 0; iVoxel < fanFONMosGan.Fatias; iVoxel++)
            {
                streamDAT.Write(String.Format("Imagem:{0}", (iVoxel + 1).ToString()));
                // Gerando um bitmap da imagem
                CBitmap bmpAux = fanFONMosGan.ToCBitmap(EnumVisualBMP.Monochromatic, iVoxel);

                // Obtendo quais os IDs presentes nela
                int[] viIDsPresentes = bmpAux.IdsPresentes();

                // Only the first iLinhasElementos entries of viIDsPresentes are checked; a nonzero
                // entry counts as one source.
                int iTotal = 0, iCount, iAux1, iAux2;
                // Obtem o número total de Ids de interesses
                for (iCount = 0; iCount < iLinhasElementos; iCount++)
                    if (viIDsPresentes[iCount] != 0)
                        iTotal++;

                // Cria um vetor com os ids de interesse
                int[] viIDBmp = new int[iTotal];
                int[] viIDInteresse = new int[iTotal];
                System.Drawing.Point[] vtptPrimeiroPixelBmp = new System.Drawing.Point[iTotal];
                iAux2 = 0;
                // Matches follow the order of viDestinoArquivo, and each present ID is paired with
                // its replacement ID and its reference point.
                for (iCount = 0; iCount < iLinhasElementos; iCount++)
                    for (iAux1 = 0; iAux1 < iLinhasElementos; iAux1++)
                        if (viIDsPresentes[iAux1] != 0 && viDestinoArquivo[iCount] == viIDsPresentes[iAux1])
                        {
                            viIDInteresse[iAux2] = viAtribuirArquivo[iCount];
                            viIDBmp[iAux2] = viDestinoArquivo[iCount];
                            vtptPrimeiroPixelBmp[iAux2] = vtptPrimeiroPixel[iCount];
                            iAux2++;
                            break;
                        }

                // Progressão de Fração de Atividade
                streamDAT.WriteLine(String.Format("      No. de Fontes:{0,2}", iTotal.ToString()));
                double[] vdFracaoAtividade = new double[iTotal];

                // Sums fanMedia over every pixel whose bitmap value equals a present ID, reading
                // the bitmap as [column, row].
                for (iAux = 0; iAux < fanFONMosGan.Linhas; iAux++)
                    for (iOrigem = 0; iOrigem < fanFONMosGan.Colunas; iOrigem++)
                    {
                        iValor = CConverteWF.ToByte(bmpAux[iOrigem, iAux]);
                        if (iValor != 0)
                            for (iAux1 = 0; iAux1 < iTotal; iAux1++)
                            {
                                iIndex = fanMedia.VoxelAtual(iVoxel, iAux, iOrigem);
                                if (iValor == viIDBmp[iAux1])
                                {
                                    vdFracaoAtividade[iAux1] += fanMedia[iIndex];
                                    break;
                                }
                            }
                    }

                // Normalizando a atividade
                for (iAux1 = 0; iAux1 < iTotal; iAux1++)
                    vdFracaoAtividade[iAux1] /= viValoresMedios[iVoxel];

                // Progressão
                for (iAux1 = 1; iAux1 < iTotal; iAux1++)
                    vdFracaoAtividade[iAux1] += vdFracaoAtividade[iAux1 - 1];

                // Truncando o valor em seis casas decimais
                for (iAux1 = 0; iAux1 < iTotal; iAux1++)
                    vdFracaoAtividade[iAux1] = Math.Round(vdFracaoAtividade[iAux1], 6);

                // Imprimindo os resultados
                Rectangle rect;
                string strAux2, strAux3;

                for (iAux1 = 0; iAux1 < iTotal; iAux1++)
                {
                    // Obtendo os pontos extremos
                    rect = bmpAux.PtiMinMaxNCT(viIDBmp[iAux1]);

                    // Montando a string
                    strAux = String.Format("{0,4}{1,10}{2,4}", viIDInteresse[iAux1].ToString(), vdFracaoAtividade[iAux1].ToString(), (rect.X + 1).ToString());
                    strAux2 = String.Format("{0,4}{1,4}{2,4}", vtptPrimeiroPixelBmp[iAux1].X.ToString(), (rect.Y + 1).ToString(), (rect.Width + 1).ToString());
                    strAux3 = String.Format("{0,4}{1,4}", vtptPrimeiroPixelBmp[iAux1].Y.ToString(), (rect.Height + 1).ToString());

                    strAux += strAux2 + strAux3;

                    // Finds the first comma, which can only come from the fraction, since the
                    // other fields are integers.
                    iCount = 0;
                    for (iOrigem = 0; iOrigem < strAux.Length; iOrigem++)
                    {
                        if (strAux[iOrigem] == ',')
                            break;
                        else
                            iCount++;
                    }
                    // Swaps that comma for a dot, so "0,123456" is written as "0.123456"; when
                    // there is no comma, iCount equals the length and the string is unchanged.
                    if (iCount < strAux.Length)
                        strAux = strAux.Substring(0, iCount) + CStringMistas.strPonto + strAux.Substring(iCount + 1, strAux.Length - iCount - 1);

                    streamDAT.WriteLine(strAux);
                }
                // A blank line ends each slice, and an extra one follows the last slice.
                streamDAT.WriteLine();
                if (iVoxel == fanFONMosGan.Fatias - 1)
                    streamDAT.WriteLine();

                // Flushing per slice puts each finished slice on disk.
                streamDAT.Flush();
            }

            // DAT deve ser criado para o MOSGANITO
            streamDAT.Close();

            // A modal message box signals the end of the run.
            System.Windows.Forms.MessageBox.Show("Fim de Execução");
        }

        /// <summary>
        /// Collects the organ volumes of fanEntrada, the first text box of fclf as a byte array,
        /// and the lines of the input text file, and updates the form's Text before and after.
        /// </summary>
        public void CintilografiaOssea(FormaCLF fclf, CFantomaSGI fanEntrada, CFantomaSGI fanRois, string strNomeCompletoArquivoEntradaTXT, string strNomeCompletoArquivoSaidaTXT)
        {
            Text = "Lendo os arquivos de entrada e convertendo-os para objetos internos...";

            // Organização dos órgãos para idout
            List<VolumeOfInterest> vvoiOrs = fanEntrada.ObtemVoisOrgaos(this);

            // Salva o formulário Como Vetor
            byte[] viForm = fclf.ToArray1DByte_TextBox((int)EnumCLF_TextBox.Textbox0);

            // Lê o arquivo txt selecionado (2Dim)
            CListString arrayTXT = CListString.ToListString(strNomeCompletoArquivoEntradaTXT);

            // Only the status text is set after the inputs are read.
            Text = "Criando a lista de saída com idout, xmin, ymin, zmin, xmax, ymax, zman e a FDA das contagens...";
        }
        #endregion
    }
}
