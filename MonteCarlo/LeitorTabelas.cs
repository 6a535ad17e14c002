using QualaLor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace MonteCarlo
{
    /// <summary>
    /// Leitura das tabelas de ArquivosDeDados (dosimetria externa, de área e interna) e montagem
    /// das linhas das tabelas das janelas. MainWindow expõe cada método com o nome que as janelas
    /// chamam; aqui nada depende de tipos WPF, de modo que a leitura roda também sem WPF.
    ///
    /// Formato comum (shared/notes/data-formats.md): cada simulação começa numa linha com
    /// "Chave:"; a energia (keV) é o texto depois do primeiro '.' do cabeçalho; as linhas de
    /// órgão são "nº NOME v1 ... vn" e os valores são contados a partir do fim da linha; "START"
    /// seguido das linhas de início (+1) e de fim (+3) dá o tempo da simulação.
    /// </summary>
    public static class LeitorTabelas
    {
        public const string strChave = "Chave:";
        public const string strSTART = "START";
        public const string strEfetiva = "EFFECTIVE";
        public const string strHistorias = "HISTORIES:";

        #region Auxiliares
        /// <summary>
        /// Espaços repetidos reduzidos a um, '.' trocado pelo separador decimal dado, campos
        /// separados por um espaço.
        /// </summary>
        public static string[] Campos(string strLinha, string strSeparadorDecimal)
        {
            return Regex.Replace(strLinha.Trim(), " +", " ").Replace(".", strSeparadorDecimal).Split(' ');
        }

        /// <summary>Campo contado a partir do fim: 1 é o último.</summary>
        public static double ValorDoFim(string[] strsCampos, int nDoFim)
        {
            return Convert.ToDouble(strsCampos[strsCampos.Length - nDoFim]);
        }

        private static bool EhNumero(string str, out double d)
        {
            return double.TryParse(str, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out d);
        }

        /// <summary>
        /// Posição (0 a 3) da grandeza: D/INAK do órgão, E/INAK, risco de incidência e de
        /// mortalidade por INAK (a mesma ordem dos botões de grandeza das janelas).
        /// </summary>
        public static int Grandeza(EnumGraficosDosimetria enumDosimetria)
        {
            if (enumDosimetria == EnumGraficosDosimetria.D) return 0;
            if (enumDosimetria == EnumGraficosDosimetria.D_INAK) return 1;
            if (enumDosimetria == EnumGraficosDosimetria.K) return 2;
            if (enumDosimetria == EnumGraficosDosimetria.X) return 3;
            throw new ArgumentException("Grandeza dosimétrica sem leitura: " + enumDosimetria);
        }

        /// <summary>Índices [início, fim) de cada simulação (linha "Chave:", ou strChaveSecao, até a próxima).</summary>
        public static List<int[]> Secoes(IList<string> listStrDados, string strChaveSecao = strChave)
        {
            List<int[]> secoes = new List<int[]>();
            int iInicio = -1;
            for (int i = 0; i < listStrDados.Count; i++)
                if (listStrDados[i] != null && listStrDados[i].Contains(strChaveSecao))
                {
                    if (iInicio >= 0) secoes.Add(new int[] { iInicio, i });
                    iInicio = i;
                }
            if (iInicio >= 0) secoes.Add(new int[] { iInicio, listStrDados.Count });
            return secoes;
        }

        /// <summary>Texto do cabeçalho depois de "Chave:".</summary>
        public static string NomeSimulacao(string strCabecalho)
        {
            return strCabecalho.Substring(strCabecalho.IndexOf(strChave) + strChave.Length).Trim();
        }

        /// <summary>Energia (keV): o texto depois do primeiro '.' do cabeçalho.</summary>
        public static double Energia(string strCabecalho)
        {
            return Convert.ToDouble(NomeSimulacao(strCabecalho).Split('.')[1].Trim(), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Duração (h) da simulação da seção: linhas START+1 (início) e START+3 (fim), no formato
        /// "Data: dd-mm-aaaa às hh:mm:ss."; 0 quando a seção não tem START.
        /// </summary>
        public static double HorasSimulacao(IList<string> listStrDados, int iInicio, int iFim)
        {
            for (int i = iInicio; i < iFim; i++)
                if (listStrDados[i].Trim().Equals(strSTART) && i + 3 < iFim)
                {
                    string str1 = Regex.Replace(listStrDados[i + 1].Trim(), " +", " ");
                    string str2 = Regex.Replace(listStrDados[i + 3].Trim(), " +", " ");
                    return CControlesWF.DuracaoSimulacaoEGSnrcHoras(str1.Remove(str1.Length - 1), str2.Remove(str2.Length - 1), ' ', '-', ':');
                }
            return 0;
        }

        /// <summary>Primeira linha da seção que contém a chave; -1 se nenhuma.</summary>
        public static int Linha(IList<string> listStrDados, int iInicio, int iFim, string strChaveLinha)
        {
            for (int i = iInicio + 1; i < iFim; i++)
                if (listStrDados[i].Contains(strChaveLinha))
                    return i;
            return -1;
        }

        /// <summary>
        /// Nome e valores de uma linha "nº NOME v1 ... vn": o nome vai do segundo campo até o
        /// primeiro campo numérico. null quando a linha não começa por um número.
        /// </summary>
        public static string NomeEValores(string strLinha, string strSeparadorDecimal, out List<double> listValores)
        {
            listValores = new List<double>();
            string[] strs = Campos(strLinha, strSeparadorDecimal);
            double d;
            if (strs.Length < 3 || !EhNumero(strs[0], out d)) return null;
            int i = 1;
            List<string> nome = new List<string>();
            while (i < strs.Length && !EhNumero(strs[i], out d)) nome.Add(strs[i++]);
            for (; i < strs.Length; i++)
                if (EhNumero(strs[i], out d)) listValores.Add(d);
            return string.Join(" ", nome);
        }

        /// <summary>Nomes distintos das simulações (texto do cabeçalho antes do primeiro '.'), na ordem da tabela.</summary>
        public static List<string> ChavesSimulacoes(IList<string> listStrDados)
        {
            return Secoes(listStrDados).Select(s => NomeSimulacao(listStrDados[s[0]]).Split('.')[0]).Distinct().ToList();
        }

        /// <summary>Campo 0 ("inglês") de cada entrada "Inglês;Português".</summary>
        public static CListString NomesIngles(IList<string> listStrNomes, char cSeparador)
        {
            CListString saida = new CListString();
            foreach (string str in listStrNomes) saida.Add(str.Split(cSeparador)[0]);
            return saida;
        }
        #endregion

        #region Dosimetria externa: fonte planar (rmax e ΔR)
        /// <summary>
        /// Simulações de fonte planar variando rmax ou ΔR. Cabeçalho "Chave: &lt;chave&gt;_&lt;R&gt;.&lt;E&gt;":
        /// E (keV) é o texto depois do último '.', R (cm) o último campo '_' antes dele (pode ter
        /// '.', e.g. "MSTA_FR_DR_2.5.60"); seções sem R ou E numéricos são puladas. Chave do
        /// resultado "E_R". Valores: D/INAK e E/INAK → [valor, CV(%), t(h)]; riscos → [valor, t(h)].
        /// </summary>
        public static SortedList<string, double[]> ObterDadosDaSimulacao(string strOrgaoIngles, IList<string> strsChavesSimulacao, IList<string> listStrDados, EnumGraficosDosimetria enumDosimetria)
        {
            string strSep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            int iGrandeza = Grandeza(enumDosimetria);
            SortedList<string, double[]> saida = new SortedList<string, double[]>();
            foreach (int[] secao in Secoes(listStrDados))
            {
                string strNome = NomeSimulacao(listStrDados[secao[0]]);
                if (!strsChavesSimulacao.Any(strNome.Contains)) continue;
                int iPonto = strNome.LastIndexOf('.');
                if (iPonto < 0) continue;
                string strR = strNome.Substring(0, iPonto).Split('_').Last().Replace(".", strSep);
                double dE, dR;
                if (!EhNumero(strNome.Substring(iPonto + 1).Trim(), out dE) || !EhNumero(strR, out dR)) continue;
                int iLinha = Linha(listStrDados, secao[0], secao[1], strOrgaoIngles);
                if (iLinha < 0) continue;
                string[] strs = Campos(listStrDados[iLinha], strSep);
                double dt = HorasSimulacao(listStrDados, secao[0], secao[1]);
                double[] valores;
                if (iGrandeza == 0) valores = new double[] { ValorDoFim(strs, 6), CVNaoNulo(ValorDoFim(strs, 6), ValorDoFim(strs, 4)), dt };
                else if (iGrandeza == 1) valores = new double[] { ValorDoFim(strs, 5), CVNaoNulo(ValorDoFim(strs, 5), ValorDoFim(strs, 3)), dt };
                else valores = new double[] { ValorDoFim(strs, 7), dt };
                saida[string.Format("{0}_{1}", dE, dR)] = valores;
            }
            return saida;
        }

        /// <summary>
        /// Ensaios por nº de histórias da fonte planar, dentro das seções cujo cabeçalho contém
        /// strChaveSimulacao ("OR_DISK", "NT_DISK"): cada um começa numa linha "HISTORIES: n" e traz,
        /// como as seções de DE_NHistorias17, START (tempo) e as linhas de órgão. Nº de histórias →
        /// [CC, CV (%), t (h), FQ] (D/INAK, E/INAK; FQ = t·CV² dividido pelo maior t, como em
        /// DE_NHistorias17) ou [CC, t (h)] (riscos).
        /// </summary>
        public static SortedList<int, double[]> ObterDadosNHistorias(IList<string> listStrDados, string strSeparador, string strChaveOrgao, string strChaveSimulacao, EnumGraficosDosimetria enumDosimetria)
        {
            int[] cols = colunasGrandeza[Grandeza(enumDosimetria)];
            SortedList<int, double[]> saida = new SortedList<int, double[]>();
            foreach (int[] secao in Secoes(listStrDados).Where(s => listStrDados[s[0]].Contains(strChaveSimulacao)))
            {
                List<string> linhas = listStrDados.Skip(secao[0]).Take(secao[1] - secao[0]).ToList();
                foreach (int[] ensaio in Secoes(linhas, strHistorias))
                {
                    int iLinha = Linha(linhas, ensaio[0], ensaio[1], strChaveOrgao);
                    if (iLinha < 0) continue;
                    string[] strs = Campos(linhas[iLinha], strSeparador);
                    double dt = HorasSimulacao(linhas, ensaio[0], ensaio[1]);
                    double dCC = ValorDoFim(strs, cols[0]);
                    int nHistorias = (int)Convert.ToDouble(linhas[ensaio[0]].Split(':')[1], System.Globalization.CultureInfo.InvariantCulture);
                    double dCV = cols[1] > 0 ? CVNaoNulo(dCC, ValorDoFim(strs, cols[1])) : 0;
                    saida[nHistorias] = cols[1] > 0 ? new double[] { dCC, dCV, dt, dt * dCV * dCV } : new double[] { dCC, dt };
                }
            }
            if (cols[1] > 0 && saida.Count > 0)
            {
                double dtMax = saida.Values.Max(v => v[2]);
                foreach (double[] v in saida.Values) v[3] /= dtMax;
            }
            return saida;
        }

        /// <summary>Média nula dá CV de 100 %.</summary>
        private static double CVNaoNulo(double dMedia, double dCV)
        {
            return dMedia == 0 ? 100 : dCV;
        }

        /// <summary>Valores distintos, em ordem, da parte iParte das chaves "X_Y".</summary>
        public static List<double> ObtemListaDouble(SortedList<string, double[]> sortedList, char cSeparador, int iParte)
        {
            return sortedList.Keys.Select(k => Convert.ToDouble(k.Split(cSeparador)[iParte])).Distinct().OrderBy(d => d).ToList();
        }
        #endregion

        #region Dosimetria de área: dois MCEs e tabela de um MCE (ArquivoDados_DA_E0417FV17)
        /// <summary>
        /// Coluna (contada do fim) do valor, do CV e da fração de fluência da grandeza numa linha
        /// de órgão: D/INAK [-6], CV [-4], FF [-2]; E/INAK (linha EFFECTIVE) [-5], [-3], [-1];
        /// riscos [-7], sem CV, FF [-2].
        /// </summary>
        private static readonly int[][] colunasGrandeza = { new[] { 6, 4, 2 }, new[] { 5, 3, 1 }, new[] { 7, 0, 2 }, new[] { 7, 0, 2 } };

        /// <summary>
        /// Um MCE e uma fonte: energia (keV) → [CC, CV, t(h), FF] (D/INAK, E/INAK) ou [CC, t(h), FF]
        /// (riscos). Seções com cabeçalho "Chave: &lt;MCE&gt;_&lt;fonte&gt;.&lt;E&gt;".
        /// </summary>
        public static SortedList<int, double[]> ObterDadosMCE(IList<string> listStrDados, string strSeparador, string strChaveOrgao, string strChaveFonte, string strChaveMSTA, int iGrandeza)
        {
            string strPrefixo = strChaveMSTA + "_" + strChaveFonte + ".";
            SortedList<int, double[]> saida = new SortedList<int, double[]>();
            int[] cols = colunasGrandeza[iGrandeza];
            foreach (int[] secao in Secoes(listStrDados))
            {
                string strNome = NomeSimulacao(listStrDados[secao[0]]);
                if (!strNome.StartsWith(strPrefixo)) continue;
                int iLinha = Linha(listStrDados, secao[0], secao[1], strChaveOrgao);
                if (iLinha < 0) continue;
                string[] strs = Campos(listStrDados[iLinha], strSeparador);
                double dt = HorasSimulacao(listStrDados, secao[0], secao[1]);
                double dCC = ValorDoFim(strs, cols[0]);
                double dFF = ValorDoFim(strs, cols[2]);
                saida[(int)Energia(listStrDados[secao[0]])] = cols[1] > 0
                    ? new double[] { dCC, CVNaoNulo(dCC, ValorDoFim(strs, cols[1])), dt, dFF }
                    : new double[] { dCC, dt, dFF };
            }
            return saida;
        }

        /// <summary>
        /// As energias dos dois MCEs lado a lado: [CC1, CV1, t1, FF1, CC2, CV2, t2, FF2] ou
        /// [CC1, t1, FF1, CC2, t2, FF2]; só as energias presentes nos dois.
        /// </summary>
        public static SortedList<int, double[]> ObterDados_DE_E_DoisMCEs(IList<string> listStrDados, string strSeparador, string strChaveOrgao, string strChaveFonte, string strChaveMSTA1, string strChaveMSTA2, EnumGraficosDosimetria enumDosimetria)
        {
            int iGrandeza = Grandeza(enumDosimetria);
            SortedList<int, double[]> d1 = ObterDadosMCE(listStrDados, strSeparador, strChaveOrgao, strChaveFonte, strChaveMSTA1, iGrandeza);
            SortedList<int, double[]> d2 = ObterDadosMCE(listStrDados, strSeparador, strChaveOrgao, strChaveFonte, strChaveMSTA2, iGrandeza);
            SortedList<int, double[]> saida = new SortedList<int, double[]>();
            foreach (KeyValuePair<int, double[]> kv in d1)
                if (d2.ContainsKey(kv.Key))
                    saida.Add(kv.Key, kv.Value.Concat(d2[kv.Key]).ToArray());
            return saida;
        }

        /// <summary>Média da coluna sobre as energias.</summary>
        public static double MediaFracaoFluencia(SortedList<int, double[]> sortedList, int iColuna)
        {
            return sortedList.Values.Average(v => v[iColuna]);
        }

        /// <summary>
        /// Energia (keV) → um valor por nome: D/INAK do órgão; a antepenúltima entrada (efetiva)
        /// dá E/INAK [-5]; as duas últimas (riscos) o valor [-7]. Nome ausente na seção dá NaN.
        /// </summary>
        public static SortedList<int, double[]> ObterDados_TAB_MSTA(IList<string> listStrDados, IList<string> listStrNomesIngles, string strSeparador, string strChaveFonte, string strChaveMSTA)
        {
            string strPrefixo = strChaveMSTA + "_" + strChaveFonte + ".";
            int n = listStrNomesIngles.Count;
            SortedList<int, double[]> saida = new SortedList<int, double[]>();
            foreach (int[] secao in Secoes(listStrDados))
            {
                if (!NomeSimulacao(listStrDados[secao[0]]).StartsWith(strPrefixo)) continue;
                double[] valores = new double[n];
                for (int i = 0; i < n; i++)
                {
                    int iLinha = Linha(listStrDados, secao[0], secao[1], listStrNomesIngles[i]);
                    if (iLinha < 0) { valores[i] = double.NaN; continue; }
                    string[] strs = Campos(listStrDados[iLinha], strSeparador);
                    valores[i] = ValorDoFim(strs, i == n - 3 ? 5 : i >= n - 2 ? 7 : 6);
                }
                saida[(int)Energia(listStrDados[secao[0]])] = valores;
            }
            return saida;
        }
        #endregion

        #region Dosimetria interna (ArquivoDados_DI e arquivos .data de um MCE)
        /// <summary>
        /// Nome do órgão-fonte na linha "INTERNAL EXPOSURE, SOURCE ORGAN: &lt;nome&gt; BSC ...".
        /// </summary>
        public static string OrgaoFonte(string strLinha)
        {
            string str = strLinha.Substring(strLinha.IndexOf(':') + 1);
            int i = str.IndexOf("BSC");
            return Regex.Replace((i >= 0 ? str.Substring(0, i) : str).Trim(), " +", " ");
        }

        /// <summary>
        /// Energia (keV) → [energia depositada (MeV) = FA·E, FA, FAE (1/g), razão de erro (CV/100),
        /// CV (%)] do alvo, nas seções "Chave: &lt;MCE&gt;_&lt;variante&gt;_..." cuja fonte é strFonte.
        /// Linha do alvo "nº NOME voxels ρ D/AA D/part FA CV FAE".
        /// </summary>
        public static SortedList<double, double[]> ObterDados_DI(IList<string> listStrDados, string strVariante, string strFonte, string strAlvo, string strMCE, string strSeparador)
        {
            string strPrefixo = strMCE + "_" + strVariante + "_";
            SortedList<double, double[]> saida = new SortedList<double, double[]>();
            foreach (int[] secao in Secoes(listStrDados))
            {
                if (!NomeSimulacao(listStrDados[secao[0]]).StartsWith(strPrefixo)) continue;
                int iFonte = Linha(listStrDados, secao[0], secao[1], "SOURCE ORGAN:");
                if (iFonte < 0 || !OrgaoFonte(listStrDados[iFonte]).Equals(strFonte)) continue;
                double dE = Energia(listStrDados[secao[0]]);
                for (int i = iFonte + 1; i < secao[1]; i++)
                {
                    List<double> valores;
                    string strNome = NomeEValores(listStrDados[i], strSeparador, out valores);
                    if (strNome == null || !strNome.Equals(strAlvo) || valores.Count < 3) continue;
                    int n = valores.Count;
                    double dFA = valores[n - 3], dCV = valores[n - 2], dFAE = valores[n - 1];
                    saida[dE] = new double[] { dFA * dE / 1000.0, dFA, dFAE, dCV / 100.0, dCV };
                    break;
                }
            }
            return saida;
        }

        /// <summary>
        /// Nº de voxels de cada tecido BSC (linhas cujo nome contém strChaveBSC, e.g. "PELVIS BSC")
        /// no fantoma da variante (primeira seção cujo cabeçalho contém strVariante), lido das
        /// linhas de órgão depois da linha com strChaveBSC e strChaveBSCEspessura. Chave: nome em
        /// português da lista ("Inglês;Português", as três últimas reservadas), ou o inglês.
        /// </summary>
        public static SortedList<string, int> ObterDadosBSC_DI(IList<string> listStrDados, IList<string> listStrNomesOrgaos, string strVariante, string strChaveBSC, string strChaveBSCEspessura, char cSeparador)
        {
            SortedList<string, int> saida = new SortedList<string, int>();
            string strSep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            foreach (int[] secao in Secoes(listStrDados))
            {
                if (!listStrDados[secao[0]].Contains(strVariante)) continue;
                int iBSC = -1;
                for (int i = secao[0] + 1; i < secao[1] && iBSC < 0; i++)
                    if (listStrDados[i].Contains(strChaveBSC) && listStrDados[i].Contains(strChaveBSCEspessura)) iBSC = i;
                if (iBSC < 0) continue;
                for (int i = iBSC + 1; i < secao[1]; i++)
                {
                    List<double> valores;
                    string strNome = NomeEValores(listStrDados[i], strSep, out valores);
                    if (strNome == null || valores.Count == 0 || !strNome.Contains(strChaveBSC)) continue;
                    string strTecido = strNome;
                    for (int k = 0; k < listStrNomesOrgaos.Count - 3; k++)
                    {
                        string[] strs = listStrNomesOrgaos[k].Split(cSeparador);
                        if (strs[0].Equals(strNome))
                        {
                            strTecido = strs[strs.Length - 1];
                            break;
                        }
                    }
                    saida[strTecido] = (int)valores[0];
                }
                break;
            }
            return saida;
        }

        /// <summary>
        /// Tabela de um MCE (arquivo .data): índice do órgão na lista → as nColunas primeiras
        /// grandezas da linha (voxels, ρ, D/AA, D/part, FA, CV, FAE), das linhas entre a que contém
        /// strChavePrimeiro e a que contém strChaveUltimo. Totais: a linha EFFECTIVE dá a dose
        /// efetiva (primeiro número depois do rótulo) e seu CV (segundo, se houver); as linhas
        /// das duas últimas entradas da lista (RIC, RMC) dão o terceiro valor depois do nome.
        /// </summary>
        public static SortedList<int, double[]> ObterDados_TAB_MCE_DI(IList<string> listStrDados, IList<string> listStrOrgaosIngles, int nColunas, string strSeparador, string strChavePrimeiro, string strChaveUltimo, out double dEfetiva, out double dCV, out double dRIC, out double dRMC)
        {
            dEfetiva = dCV = dRIC = dRMC = 0;
            SortedList<int, double[]> saida = new SortedList<int, double[]>();
            int n = listStrOrgaosIngles.Count;
            bool bDentro = false;
            for (int i = 0; i < listStrDados.Count; i++)
            {
                string strLinha = listStrDados[i];
                if (string.IsNullOrWhiteSpace(strLinha)) continue;
                if (strLinha.Contains(strEfetiva))
                {
                    string strResto = strLinha.Substring(strLinha.LastIndexOf(strLinha.Contains("\"") ? '"' : ')') + 1);
                    List<double> numeros = new List<double>();
                    double d;
                    foreach (string s in Campos(strResto, strSeparador))
                        if (EhNumero(s, out d)) numeros.Add(d);
                    if (numeros.Count > 0) dEfetiva = numeros[0];
                    if (numeros.Count > 1) dCV = numeros[1];
                    continue;
                }
                List<double> valores;
                string strNome = NomeEValores(strLinha, strSeparador, out valores);
                if (strNome == null) continue;
                if (!bDentro && strLinha.Contains(strChavePrimeiro)) bDentro = true;
                if (n >= 2 && strNome.Equals(listStrOrgaosIngles[n - 2]) && valores.Count > 2) dRIC = valores[2];
                else if (n >= 1 && strNome.Equals(listStrOrgaosIngles[n - 1]) && valores.Count > 2) dRMC = valores[2];
                else if (bDentro && valores.Count >= nColunas)
                {
                    int iOrgao = listStrOrgaosIngles.IndexOf(strNome);
                    if (iOrgao >= 0 && iOrgao < n - 3) saida[iOrgao] = valores.Take(nColunas).ToArray();
                }
                if (bDentro && strLinha.Contains(strChaveUltimo)) bDentro = false;
            }
            return saida;
        }
        #endregion

        #region Linhas das tabelas
        private static string F(double d, string strFormato)
        {
            return double.IsNaN(d) ? string.Empty : d.ToString(strFormato);
        }

        /// <summary>Linha de cabeçalho e uma linha por energia: E, energia depositada, FA, FAE, razão de erro, CV.</summary>
        public static List<CLinha6> PreencheTabela(SortedList<double, double[]> sortedList)
        {
            List<CLinha6> saida = new List<CLinha6>
            {
                new CLinha6 { Str1 = "Energia (keV)", Str2 = "E depositada (MeV)", Str3 = "FA", Str4 = "FAE (1/g)", Str5 = "Razão de Erro", Str6 = "CV (%)" }
            };
            foreach (KeyValuePair<double, double[]> kv in sortedList)
                saida.Add(new CLinha6
                {
                    Str1 = kv.Key.ToString(),
                    Str2 = F(kv.Value[0], "E4"),
                    Str3 = F(kv.Value[1], "E4"),
                    Str4 = F(kv.Value[2], "E4"),
                    Str5 = F(kv.Value[3], "F5"),
                    Str6 = F(kv.Value[4], "F3")
                });
            return saida;
        }

        private static string NomeGrandeza(int iGrandeza)
        {
            return new[] { "D/INAK (mGy/mGy)", "E/INAK (mSv/mGy)", "Casos/1E5/INAK (mGy)", "Casos/1E5/DGM (mGy)" }[iGrandeza];
        }

        /// <summary>Nº de histórias, CC (strGrandeza), CV (%), t (h) e FQ; para os riscos ([CC, t]) CV e FQ ficam vazios.</summary>
        public static List<CLinha5> PreencheTabelaNHistorias(SortedList<int, double[]> sortedList, string strGrandeza)
        {
            List<CLinha5> saida = new List<CLinha5>
            {
                new CLinha5 { Str1 = "Nº de Histórias", Str2 = strGrandeza, Str3 = "CV (%)", Str4 = "t (h)", Str5 = "FQ (%)" }
            };
            foreach (KeyValuePair<int, double[]> kv in sortedList)
            {
                double[] v = kv.Value;
                saida.Add(v.Length == 4
                    ? new CLinha5 { Str1 = kv.Key.ToString(), Str2 = F(v[0], "E4"), Str3 = F(v[1], "F3"), Str4 = F(v[2], "F3"), Str5 = F(v[3], "E4") }
                    : new CLinha5 { Str1 = kv.Key.ToString(), Str2 = F(v[0], "E4"), Str4 = F(v[1], "F3") });
            }
            return saida;
        }

        /// <summary>Energia e, para cada MCE, CC, CV (%), t (h) e FF (D/INAK, E/INAK).</summary>
        public static List<CLinha9> PreencheTabelaDA9_DE_E_DoisMCEs(SortedList<int, double[]> sortedList, EnumGraficosDosimetria enumDosimetria)
        {
            string strCC = NomeGrandeza(Grandeza(enumDosimetria));
            List<CLinha9> saida = new List<CLinha9>
            {
                new CLinha9 { Str1 = "Energia (keV)", Str2 = strCC + " 1", Str3 = "CV1 (%)", Str4 = "t1 (h)", Str5 = "FF1",
                              Str6 = strCC + " 2", Str7 = "CV2 (%)", Str8 = "t2 (h)", Str9 = "FF2" }
            };
            foreach (KeyValuePair<int, double[]> kv in sortedList)
            {
                double[] v = kv.Value;
                saida.Add(new CLinha9
                {
                    Str1 = kv.Key.ToString(), Str2 = F(v[0], "E4"), Str3 = F(v[1], "F3"), Str4 = F(v[2], "F3"), Str5 = F(v[3], "F3"),
                    Str6 = F(v[4], "E4"), Str7 = F(v[5], "F3"), Str8 = F(v[6], "F3"), Str9 = F(v[7], "F3")
                });
            }
            return saida;
        }

        /// <summary>Energia e, para cada MCE, CC, t (h) e FF (riscos, sem CV); a oitava célula fica vazia.</summary>
        public static List<CLinha8> PreencheTabelaDA7_DE_E_DoisMCEs(SortedList<int, double[]> sortedList, EnumGraficosDosimetria enumDosimetria)
        {
            string strCC = NomeGrandeza(Grandeza(enumDosimetria));
            List<CLinha8> saida = new List<CLinha8>
            {
                new CLinha8 { Str1 = "Energia (keV)", Str2 = strCC + " 1", Str3 = "t1 (h)", Str4 = "FF1", Str5 = strCC + " 2", Str6 = "t2 (h)", Str7 = "FF2" }
            };
            foreach (KeyValuePair<int, double[]> kv in sortedList)
            {
                double[] v = kv.Value;
                saida.Add(new CLinha8
                {
                    Str1 = kv.Key.ToString(), Str2 = F(v[0], "E4"), Str3 = F(v[1], "F3"), Str4 = F(v[2], "F3"),
                    Str5 = F(v[3], "E4"), Str6 = F(v[4], "F3"), Str7 = F(v[5], "F3")
                });
            }
            return saida;
        }

        /// <summary>Cabeçalho "Energia (keV)" e os nomes; uma linha por energia (até 49 nomes).</summary>
        public static List<CLinha50> PreencheTabelaDA29_MSTA0417FV17_ICRP103(SortedList<int, double[]> sortedList, IList<string> listStrNomesPortugues)
        {
            List<CLinha50> saida = new List<CLinha50>();
            saida.Add(new CLinha50(new[] { "Energia (keV)" }.Concat(listStrNomesPortugues).ToArray()));
            foreach (KeyValuePair<int, double[]> kv in sortedList)
                saida.Add(new CLinha50(new[] { kv.Key.ToString() }.Concat(kv.Value.Select(d => F(d, "E4"))).ToArray()));
            return saida;
        }

        /// <summary>
        /// Cabeçalho com os nomes das colunas; por órgão: nº (posição na lista), nome em português
        /// e as sete grandezas.
        /// </summary>
        public static List<CLinha9> PreencheTabelaDI9_MCE_DadosDose(IList<string> listStrNomesColunas, SortedList<int, double[]> sortedList, IList<string> listStrNomesPortugues)
        {
            string[] c = listStrNomesColunas.ToArray();
            List<CLinha9> saida = new List<CLinha9>
            {
                new CLinha9 { Str1 = c[0], Str2 = c[1], Str3 = c[2], Str4 = c[3], Str5 = c[4], Str6 = c[5], Str7 = c[6], Str8 = c[7], Str9 = c[8] }
            };
            foreach (KeyValuePair<int, double[]> kv in sortedList)
            {
                double[] v = kv.Value;
                saida.Add(new CLinha9
                {
                    Str1 = (kv.Key + 1).ToString(), Str2 = listStrNomesPortugues[kv.Key],
                    Str3 = F(v[0], "F0"), Str4 = F(v[1], "F3"), Str5 = F(v[2], "E4"), Str6 = F(v[3], "E4"),
                    Str7 = F(v[4], "E4"), Str8 = F(v[5], "F3"), Str9 = F(v[6], "E4")
                });
            }
            return saida;
        }
        #endregion

        #region Fantomas sintéticos: voxels BSC x % de sementes
        /// <summary>
        /// Linhas "chave: valor" do arquivo Info...txt: cada linha strChaveSementes dá o X (% de
        /// sementes) e a linha strChaveBSC seguinte o Y (nº de voxels BSC) de um ponto.
        /// </summary>
        public static CPointCollection ObterColecaoPtr2dBSCPercSementes(string strChaveSementes, string strChaveBSC, IList<string> listStrInfo, string strSeparadorDecimal, char cSeparadorFrase)
        {
            CPointCollection saida = new CPointCollection();
            double dX = double.NaN, d;
            foreach (string strLinha in listStrInfo)
            {
                string[] strs = strLinha.Split(cSeparadorFrase);
                if (strs.Length < 2) continue;
                string strValor = strs[1].Trim().Replace(".", strSeparadorDecimal);
                if (strs[0].Trim().Equals(strChaveSementes) && EhNumero(strValor, out d)) dX = d;
                else if (strs[0].Trim().Equals(strChaveBSC) && !double.IsNaN(dX) && EhNumero(strValor, out d))
                {
                    saida.Add(new Point(dX, d));
                    dX = double.NaN;
                }
            }
            return saida;
        }
        #endregion
    }
}
