using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;

using QualaLor;

namespace BABY
{
    /// <summary>
    /// Readers of the ArquivosDeDados tables behind MainWindow's static members. They touch no WPF
    /// type (Point is WindowsBase's), so they also run where MainWindow, a Window, cannot load.
    /// Every number comes from the table lines; '.' in a field is read as the decimal separator.
    /// </summary>
    public static class DadosTabelas
    {
        public const string strChave = "Chave:";
        const string strInicioSimulacao = "START";
        public const string strHistorias = "HISTORIES:";

        #region Dosimetria externa: simulações com rmax e Δr (ArquivoDados_DE)

        /// <summary>
        /// Reads every section whose "Chave:" header holds one of strsChaves. The header is
        /// "Chave: &lt;chave&gt;&lt;valor&gt;.&lt;energia&gt;", e.g. "Chave: MSTA_FR_RMAX_150.30" (rmax 150 cm,
        /// 30 keV) or "Chave: MSTA_FR_DR_2.5.60" (Δr 2.5 cm, 60 keV): the energy (keV) is the text
        /// after the last '.', the varied value (cm) the text between the last '_' and that '.'.
        /// The run time (h) comes from the START line and the lines 1 and 3 below it
        /// ("Data: dd-mm-aaaa às hh:mm:ss."); a section without START gets NaN. In the first line of
        /// the section that holds strOrgaoIngles the fields are counted from the end: D (organ)
        /// [-6] D/INAK and [-4] CV (%); D_INAK (effective dose) [-5] and [-3]; K and X (risks) [-7].
        /// A zero mean gets CV 100. Keys are "energia_valor" (default double text of both); the
        /// values are {valor, CV, t} for D and D_INAK and {valor, t} for K and X. A section without
        /// the organ line is left out.
        /// </summary>
        public static SortedList<string, double[]> ObterDadosDaSimulacao(string strOrgaoIngles, string[] strsChaves,
                                                                        List<string> listStrDados, EnumGraficosDosimetria enumGrandeza)
        {
            SortedList<string, double[]> sortedListDados = new SortedList<string, double[]>();
            for (int i = 0; i < listStrDados.Count; i++)
            {
                string strCabecalho = listStrDados[i];
                if (!strCabecalho.Contains(strChave) || !strsChaves.Any(c => strCabecalho.Contains(c))) continue;

                int iFim = i + 1;
                while (iFim < listStrDados.Count && !listStrDados[iFim].Contains(strChave)) iFim++;

                string strNome = strCabecalho.Substring(strCabecalho.IndexOf(strChave) + strChave.Length).Trim();
                int iPonto = strNome.LastIndexOf('.');
                double dEnergia = CConverteMistas.ToDouble(strNome.Substring(iPonto + 1));
                string strNomeSemEnergia = strNome.Substring(0, iPonto);
                double dValor = CConverteMistas.ToDouble(strNomeSemEnergia.Substring(strNomeSemEnergia.LastIndexOf('_') + 1));

                double dTempo = double.NaN;
                double[] vtrDados = null;
                for (int j = i + 1; j < iFim; j++)
                {
                    if (double.IsNaN(dTempo) && listStrDados[j].Contains(strInicioSimulacao) && j + 3 < iFim)
                        dTempo = DuracaoHoras(listStrDados[j + 1], listStrDados[j + 3]);
                    else if (vtrDados == null && listStrDados[j].Contains(strOrgaoIngles))
                    {
                        vtrDados = ValoresGrandeza(listStrDados[j], enumGrandeza);
                        if (vtrDados == null) return null;
                    }
                }
                if (vtrDados != null)
                {
                    vtrDados[vtrDados.Length - 1] = dTempo;
                    sortedListDados.Add(string.Format("{0}_{1}", dEnergia, dValor), vtrDados);
                }
                i = iFim - 1;
            }
            return sortedListDados;
        }

        /// <summary>
        /// The quantity in an organ row, its fields counted from the end: D (organ) [-6] D/INAK and
        /// [-4] CV (%); D_INAK (effective dose) [-5] and [-3]; K and X (risks) [-7]. A zero mean gets
        /// CV 100. {valor, CV, 0} for D and D_INAK, {valor, 0} for K and X (the last entry is left
        /// for the run time); null for any other quantity.
        /// </summary>
        static double[] ValoresGrandeza(string strLinha, EnumGraficosDosimetria enumGrandeza)
        {
            string[] strsCampos = Campos(strLinha);
            int n = strsCampos.Length;
            if (enumGrandeza == EnumGraficosDosimetria.D || enumGrandeza == EnumGraficosDosimetria.D_INAK)
            {
                int iMedia = enumGrandeza == EnumGraficosDosimetria.D ? n - 6 : n - 5;
                double dMedia = CConverteMistas.ToDouble(strsCampos[iMedia]);
                double dCV = dMedia == 0 ? 100 : CConverteMistas.ToDouble(strsCampos[iMedia + 2]);
                return new double[] { dMedia, dCV, 0 };
            }
            if (enumGrandeza == EnumGraficosDosimetria.K || enumGrandeza == EnumGraficosDosimetria.X)
                return new double[] { CConverteMistas.ToDouble(strsCampos[n - 7]), 0 };
            return null;
        }

        /// <summary>
        /// The runs by number of histories of the planar source in the sections whose "Chave:"
        /// header holds strChaveSimulacao ("OR_DISK", "NT_DISK"), read as MonteCarlo's
        /// DE_NHistorias17 reads its table: a run starts at a line "HISTORIES: n" and holds START
        /// (run time, as above) and the organ rows; the first row holding strOrgao gives the quantity
        /// (ValoresGrandeza). Keys: the numbers of histories; values {valor, CV, t, FQ} for D and
        /// D_INAK, FQ = t·CV² divided by the longest t, and {valor, t} for K and X.
        /// </summary>
        public static SortedList<int, double[]> ObterDadosNHistorias(List<string> listStrDados, string strChaveSimulacao, string strOrgao,
                                                                   EnumGraficosDosimetria enumGrandeza)
        {
            SortedList<int, double[]> sortedListDados = new SortedList<int, double[]>();
            bool bSecao = false;
            for (int i = 0; i < listStrDados.Count; i++)
            {
                if (listStrDados[i].Contains(strChave)) bSecao = listStrDados[i].Contains(strChaveSimulacao);
                if (!bSecao || !listStrDados[i].Contains(strHistorias)) continue;

                int iFim = i + 1;
                while (iFim < listStrDados.Count && !listStrDados[iFim].Contains(strHistorias) && !listStrDados[iFim].Contains(strChave)) iFim++;
                int iInicio = listStrDados.FindIndex(i, iFim - i, s => s.Contains(strInicioSimulacao));
                int iOrgao = listStrDados.FindIndex(i, iFim - i, s => s.Contains(strOrgao));
                double[] vtrDados = iOrgao < 0 ? null : ValoresGrandeza(listStrDados[iOrgao], enumGrandeza);
                if (vtrDados == null) continue;
                double dTempo = iInicio >= 0 && iInicio + 3 < iFim ? DuracaoHoras(listStrDados[iInicio + 1], listStrDados[iInicio + 3]) : double.NaN;
                int nHistorias = (int)CConverteMistas.ToDouble(listStrDados[i].Substring(listStrDados[i].IndexOf(':') + 1).Trim());
                sortedListDados[nHistorias] = vtrDados.Length == 3 ? new[] { vtrDados[0], vtrDados[1], dTempo, dTempo * vtrDados[1] * vtrDados[1] }
                                                                   : new[] { vtrDados[0], dTempo };
            }
            if (sortedListDados.Count > 0 && sortedListDados.Values[0].Length == 4)
            {
                double dTempoMaximo = sortedListDados.Values.Max(v => v[2]);
                foreach (double[] v in sortedListDados.Values) v[3] /= dTempoMaximo;
            }
            return sortedListDados;
        }

        /// <summary>
        /// Header row, then one row per number of histories: n, the quantity (strGrandeza), CV (%),
        /// t (h) and FQ of ObterDadosNHistorias; CV and FQ stay empty for K and X.
        /// </summary>
        public static List<CLinha5> PreencheTabelaNHistorias(SortedList<int, double[]> sortedListDados, string strGrandeza)
        {
            List<CLinha5> listTabela = new List<CLinha5>
            {
                new CLinha5 { Str1 = "Nº de Histórias", Str2 = strGrandeza, Str3 = "CV (%)", Str4 = "t (h)", Str5 = "FQ (%)" }
            };
            foreach (KeyValuePair<int, double[]> kv in sortedListDados)
            {
                double[] v = kv.Value;
                listTabela.Add(v.Length == 4
                    ? new CLinha5 { Str1 = kv.Key.ToString(), Str2 = v[0].ToString("E4"), Str3 = v[1].ToString("F3"), Str4 = v[2].ToString("F3"), Str5 = v[3].ToString("E4") }
                    : new CLinha5 { Str1 = kv.Key.ToString(), Str2 = v[0].ToString("E4"), Str4 = v[1].ToString("F3") });
            }
            return listTabela;
        }

        /// <summary>
        /// The distinct numbers before (iParte 0) or after (iParte 1) cSeparador in the keys, in
        /// ascending order.
        /// </summary>
        public static List<double> ObtemListaDouble(SortedList<string, double[]> sortedListDados, char cSeparador, int iParte)
        {
            return sortedListDados.Keys.Select(k => Convert.ToDouble(k.Split(cSeparador)[iParte])).Distinct().OrderBy(d => d).ToList();
        }

        /// <summary>
        /// The simulation keys of the rmax series (iTipo 0, headers with "_RMAX_") or of the Δr
        /// series (iTipo 1, headers with "_DR_") in the table: the header text up to and with the
        /// last '_' before the value, e.g. "MSTA_FR_RMAX_" of "Chave: MSTA_FR_RMAX_150.30". Each key
        /// once, in the order first seen.
        /// </summary>
        public static List<string> ObtemChavesSimulacoes(List<string> listStrDados, string strMarcaSerie)
        {
            List<string> listStrChaves = new List<string>();
            foreach (string strLinha in listStrDados)
            {
                if (!strLinha.Contains(strChave) || !strLinha.Contains(strMarcaSerie)) continue;
                string strNome = strLinha.Substring(strLinha.IndexOf(strChave) + strChave.Length).Trim();
                string strNomeSemEnergia = strNome.Substring(0, strNome.LastIndexOf('.'));
                string strChaveSimulacao = strNomeSemEnergia.Substring(0, strNomeSemEnergia.LastIndexOf('_') + 1);
                if (!listStrChaves.Contains(strChaveSimulacao)) listStrChaves.Add(strChaveSimulacao);
            }
            return listStrChaves;
        }

        #endregion

        #region Dosimetria interna (ArquivoDados_DI)

        /// <summary>
        /// For the sections of variant strVariante ("OR", "NT", ...) and MCE strMCE ("Chave:
        /// &lt;MCE&gt;_&lt;variante&gt;_..."), whose "SOURCE ORGAN:" line names strOrgaoFonte, reads the row of
        /// strOrgaoAlvo. A row is "&lt;nº&gt; &lt;NOME&gt; voxels ρ D/AA D/partícula FA CV FAE", so from the end
        /// [-3] is the absorbed fraction, [-2] the CV (%) and [-1] the specific absorbed fraction
        /// (1/g). The energy (keV) comes from the "ENERGY" line ("ENERGY OF PARTICLES : 30.0 keV").
        /// Each energy maps to {energia depositada (MeV) = FA·E, FA, FAE, razão de erro = CV/100,
        /// CV (%)}.
        /// </summary>
        public static SortedList<double, double[]> ObterDados_DI(List<string> listStrDados, string strVariante,
                                                                string strOrgaoFonte, string strOrgaoAlvo,
                                                                string strMCE, string strSeparadorDecimal)
        {
            SortedList<double, double[]> sortedListDados = new SortedList<double, double[]>();
            string strChaveVariante = strMCE + "_" + strVariante + "_";
            for (int i = 0; i < listStrDados.Count; i++)
            {
                if (!listStrDados[i].Contains(strChave) || !listStrDados[i].Contains(strChaveVariante)) continue;

                int iFim = i + 1;
                while (iFim < listStrDados.Count && !listStrDados[iFim].Contains(strChave)) iFim++;

                string strFonte = null;
                double dEnergia = double.NaN;
                string[] strsLinhaAlvo = null;
                for (int j = i + 1; j < iFim; j++)
                {
                    if (listStrDados[j].Contains("SOURCE ORGAN:")) strFonte = NomeOrgaoFonte(listStrDados[j]);
                    else if (listStrDados[j].Contains("ENERGY") && listStrDados[j].Contains(":"))
                        dEnergia = ToDouble(Campos(listStrDados[j].Substring(listStrDados[j].IndexOf(':') + 1))[0], strSeparadorDecimal);
                    else if (strsLinhaAlvo == null && strOrgaoAlvo.Equals(NomeLinhaOrgao(listStrDados[j])))
                        strsLinhaAlvo = Campos(listStrDados[j]);
                }
                if (strOrgaoFonte.Equals(strFonte) && strsLinhaAlvo != null && !double.IsNaN(dEnergia))
                {
                    int n = strsLinhaAlvo.Length;
                    double dFA = ToDouble(strsLinhaAlvo[n - 3], strSeparadorDecimal);
                    double dCV = ToDouble(strsLinhaAlvo[n - 2], strSeparadorDecimal);
                    double dFAE = ToDouble(strsLinhaAlvo[n - 1], strSeparadorDecimal);
                    sortedListDados.Add(dEnergia, new double[] { dFA * dEnergia / 1000.0, dFA, dFAE, dCV / 100.0, dCV });
                }
                i = iFim - 1;
            }
            return sortedListDados;
        }

        /// <summary>
        /// Voxel counts of the bone-surface tissues (rows whose name holds strBSC, e.g. "PELVIS
        /// BSC") in the sections of the variant strVariante ("_OR_", "_NT_"); the "SOURCE ORGAN: …
        /// BSC THICKNESS" line is not a row. The key is the Portuguese name of the tissue in the
        /// organ list ("English;Portuguese", split by cSeparador), or the English name when the list
        /// lacks it; each tissue is counted once, from its first row. The count is the 7th field
        /// from the end.
        /// </summary>
        public static SortedList<string, int> ObterDadosBSC_DI(List<string> listStrDados, List<string> listStrOrgaosInglesPortugues,
                                                              string strVariante, string strBSC, string strBSC_THICKNESS, char cSeparador)
        {
            SortedList<string, int> sortedListBSC = new SortedList<string, int>();
            bool bSecaoVariante = false;
            foreach (string strLinha in listStrDados)
            {
                if (strLinha.Contains(strChave)) { bSecaoVariante = strLinha.Contains(strVariante); continue; }
                if (!bSecaoVariante || !strLinha.Contains(strBSC) || strLinha.Contains(strBSC_THICKNESS)) continue;

                string strNomeIngles = NomeLinhaOrgao(strLinha);
                if (strNomeIngles == null || !strNomeIngles.Contains(strBSC)) continue;

                string strNome = strNomeIngles;
                foreach (string strOrgao in listStrOrgaosInglesPortugues)
                {
                    string[] strsNomes = strOrgao.Split(cSeparador);
                    if (strsNomes[0].Equals(strNomeIngles)) { strNome = strsNomes[1]; break; }
                }
                string[] strsCampos = Campos(strLinha);
                if (!sortedListBSC.ContainsKey(strNome)) sortedListBSC.Add(strNome, Convert.ToInt32(strsCampos[strsCampos.Length - 7]));
            }
            return sortedListBSC;
        }

        /// <summary>
        /// Header row, then one row per energy: energy (keV) and the five values of ObterDados_DI.
        /// </summary>
        public static List<CLinha6> PreencheTabela(SortedList<double, double[]> sortedListDados)
        {
            List<CLinha6> listTabela = new List<CLinha6>
            {
                new CLinha6 { Str1 = "Energia (keV)", Str2 = "Energia Depositada (MeV)", Str3 = "Fração Absorvida",
                              Str4 = "Fração Absorvida Específica (1/g)", Str5 = "Razão de Erro", Str6 = "CV (%)" }
            };
            for (int i = 0; i < sortedListDados.Count; i++)
            {
                double[] v = sortedListDados.Values[i];
                listTabela.Add(new CLinha6
                {
                    Str1 = sortedListDados.Keys[i].ToString(),
                    Str2 = v[0].ToString("E4"),
                    Str3 = v[1].ToString("E4"),
                    Str4 = v[2].ToString("E4"),
                    Str5 = v[3].ToString("F5"),
                    Str6 = v[4].ToString("F3")
                });
            }
            return listTabela;
        }

        /// <summary>
        /// The MCE of the DI sections, the text of the first "Chave:" header before its first '_'
        /// (e.g. "MSTA" of "Chave: MSTA_OR_LIVER.30").
        /// </summary>
        public static string ObtemMCE(List<string> listStrDados)
        {
            foreach (string strLinha in listStrDados)
                if (strLinha.Contains(strChave))
                    return strLinha.Substring(strLinha.IndexOf(strChave) + strChave.Length).Trim().Split('_')[0];
            return null;
        }

        #endregion

        #region Órgãos das tabelas

        /// <summary>
        /// The English names of the organ rows ("&lt;nº&gt; &lt;NAME&gt; &lt;numbers…&gt;") of the "Chave:"
        /// sections, each once, in the order first seen.
        /// </summary>
        public static List<string> ObtemNomesOrgaos(List<string> listStrDados)
        {
            List<string> listStrNomes = new List<string>();
            bool bSecao = false;
            foreach (string strLinha in listStrDados)
            {
                if (strLinha.Contains(strChave)) { bSecao = true; continue; }
                if (!bSecao) continue;
                string strNome = NomeLinhaOrgao(strLinha);
                if (strNome != null && !listStrNomes.Contains(strNome)) listStrNomes.Add(strNome);
            }
            return listStrNomes;
        }

        /// <summary>
        /// The name of an organ row: the fields after the leading integer up to the first number;
        /// null when the line does not start with an integer followed by a name and numbers.
        /// </summary>
        public static string NomeLinhaOrgao(string strLinha)
        {
            string[] strsCampos = Campos(strLinha);
            if (strsCampos.Length < 3 || !int.TryParse(strsCampos[0], out _)) return null;
            int k = 1;
            while (k < strsCampos.Length && !EhNumero(strsCampos[k])) k++;
            if (k == 1 || k == strsCampos.Length) return null;
            return string.Join(" ", strsCampos, 1, k - 1);
        }

        /// <summary>
        /// "INTERNAL EXPOSURE, SOURCE ORGAN: LIVER BSC THICKNESS: 10" gives "LIVER".
        /// </summary>
        public static string NomeOrgaoFonte(string strLinha)
        {
            string strDepois = strLinha.Substring(strLinha.IndexOf("SOURCE ORGAN:") + "SOURCE ORGAN:".Length);
            int iBSC = strDepois.IndexOf("BSC");
            return string.Join(" ", Campos(iBSC < 0 ? strDepois : strDepois.Substring(0, iBSC)));
        }

        #endregion

        #region Arquivo Info dos fantomas sintéticos

        /// <summary>
        /// Points (% de sementes, nº de voxels de superfície óssea) of an Info...txt of the phantom
        /// generators: lines "chave" cSeparadorFrase "valor" ("percSementesVoxels: 58.90" with ':');
        /// each value of the seeds key is paired with the next value of the BSC key. A key is the
        /// text before cSeparadorFrase, so "percSementesVoxels" and "percSementesVoxels: 58.90" name
        /// the same key.
        /// </summary>
        public static List<Point> ObterPontosBSCPercSementes(string strChaveSementes, string strChaveBSC, List<string> listStrInfo,
                                                             string strSeparadorDecimal, char cSeparadorFrase)
        {
            string strSementes = strChaveSementes.Split(cSeparadorFrase)[0].Trim();
            string strBSC = strChaveBSC.Split(cSeparadorFrase)[0].Trim();
            List<Point> listPontos = new List<Point>();
            double dSementes = double.NaN;
            foreach (string strLinha in listStrInfo)
            {
                string[] strsPartes = strLinha.Split(cSeparadorFrase);
                if (strsPartes.Length < 2) continue;
                string strChaveLinha = strsPartes[0].Trim();
                string strValor = strsPartes[1].Trim();
                if (strChaveLinha.Length == 0 || strValor.Length == 0) continue;
                if (strChaveLinha.Equals(strSementes)) dSementes = ToDouble(strValor, strSeparadorDecimal);
                else if (strChaveLinha.Equals(strBSC) && !double.IsNaN(dSementes))
                {
                    listPontos.Add(new Point(dSementes, ToDouble(strValor, strSeparadorDecimal)));
                    dSementes = double.NaN;
                }
            }
            return listPontos;
        }

        #endregion

        #region Auxiliares

        /// <summary>
        /// The fields of a line split at runs of blanks.
        /// </summary>
        public static string[] Campos(string strLinha)
            => strLinha.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);

        static bool EhNumero(string str)
            => double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out _);

        static double ToDouble(string str, string strSeparadorDecimal)
            => Convert.ToDouble(str.Replace(".", strSeparadorDecimal));

        /// <summary>
        /// Hours between two lines "Data: dd-mm-aaaa às hh:mm:ss." (the final '.' dropped).
        /// </summary>
        static double DuracaoHoras(string strInicio, string strFim)
            => CControlesWF.DuracaoSimulacaoEGSnrcHoras(string.Join(" ", Campos(strInicio.Trim().TrimEnd('.'))),
                                                       string.Join(" ", Campos(strFim.Trim().TrimEnd('.'))), ' ', '-', ':');

        #endregion
    }
}
