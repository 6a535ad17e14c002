/*
 * Turns gzip-compressed byte resources into lists of text lines, and can filter one of them by
 * key. The static fields decompress their resources once, when the class is first used.
 * ToListString instead decompresses ArquivoDados_DE again on each call, then drops blocks whose
 * header line matches or fails the extra keys. A block starts at a line containing the main key
 * and runs until the next such line.
 */
using ArquivosDeDados.Properties;
using System.Collections.Generic;

namespace ArquivosDeDados {
    public class CArquivosDados {

        #region Propriedades
        /// <summary>
        /// Static initializers run in textual order on first access to the class; a bad resource
        /// makes that access throw TypeInitializationException, and the resulting lists are shared
        /// and mutable by any caller.
        /// </summary>
        public static List<string> listStrArquivoDados_DI = Unzip(Resources.ArquivoDados_DI);
        public static List<string> listStrArquivoDados_VOI_Prostata = Unzip(Resources.ArquivoDados_VOI_Prostata);
        public static List<string> listStrArquivoDados_ATV_Prostata = Unzip(Resources.ArquivoDados_ATV_Prostata);
        public static List<string> listStrArquivoDados_CALDose = UnzipList(Resources.ArquivoDados_CALDose);
        public static List<string> listStrArquivoDados_DE_WT = UnzipList(Resources.ArquivoDados_DE_WT);
        public static List<string> listStrArquivoDados_DE_Testes = UnzipList(Resources.ArquivoDados_DE_Teste);
        public static List<string> listStrArquivoDados_DA_N17 = UnzipList(Resources.ArquivoDados_DA_N17);
        public static List<string> listStrArquivoDados_DA_E0417 = UnzipList(Resources.ArquivoDados_DA_E0417FV17);
        public static List<string> listStrMi_Rho_ElementsNIST = UnzipList(Resources.Mi_Rho_ElementsNIST);
        public static List<string> listStrEnergyDiscreteSpectra = UnzipList(Resources.EnergyDiscreteSpectra);
        public static List<string> listStrEnergyContinuousSpectra = UnzipList(Resources.EnergyContinuousSpectra);
        public static List<string> listStrBetaEmitterSpectra = UnzipList(Resources.BetaEmitterSpectra);

        #endregion
        #region Métodos
        /// <summary>
        /// Reads the decompressed stream with ReadLine until it returns null, so line terminators
        /// are stripped and a final empty line is not added.
        /// </summary>
        private static List<string> Unzip(byte[] vtbDados) {
            List<string> vListStrDados = new List<string>();
            using (var vMemoryStream = new System.IO.MemoryStream(vtbDados)) {
                using (var vGZipStream = new System.IO.Compression.GZipStream(vMemoryStream, System.IO.Compression.CompressionMode.Decompress)) {
                    using (var vStreamReader = new System.IO.StreamReader(vGZipStream)) {
                        string vStr = vStreamReader.ReadLine();
                        while (vStr != null) {
                            vListStrDados.Add(vStr);
                            vStr = vStreamReader.ReadLine();
                        }
                    }
                }
            }
            return vListStrDados;
        }

        /// <summary>
        /// Yields the same lines as Unzip(byte[]); the stacked using statements dispose reader,
        /// gzip stream and memory stream in reverse order.
        /// </summary>
        private static List<string> UnzipList(byte[] input) {
            List<string> result = new List<string>();
            using (var vMemoryStream = new System.IO.MemoryStream(input))
            using (var vGZipStream = new System.IO.Compression.GZipStream(vMemoryStream, System.IO.Compression.CompressionMode.Decompress))
            using (var vStreamReader = new System.IO.StreamReader(vGZipStream)) {
                string vStr = vStreamReader.ReadLine();
                while (vStr != null) {
                    result.Add(vStr);
                    vStr = vStreamReader.ReadLine();
                }
            }
            return result;
        }
        /// <summary>
        /// Each call builds a fresh list, so callers may modify the result without affecting other
        /// calls.
        /// </summary>
        public static List<string> ToListString(string strChave, string strChaveAdiconal, bool bManterChaveAdicional) {
            return Unzip(Resources.ArquivoDados_DE, strChave, strChaveAdiconal, bManterChaveAdicional);
        }
        public static List<string> ToListString(string strChave, string[] strsChavesAdiconais, bool bManterChaveAdicional) {
            return Unzip(Resources.ArquivoDados_DE, strChave, strsChavesAdiconais, bManterChaveAdicional);
        }
        private static List<string> Unzip(byte[] vtbDados, string strChave, string strChaveAdiconal, bool bManterChaveAdicional) {
            return Unzip(vtbDados, strChave, new string[] { strChaveAdiconal }, bManterChaveAdicional);
        }
        /// <summary>
        /// Lines before the first header are always kept. With bManterChavesAdicionais true, a
        /// block is dropped when its header contains none of the extra keys. With it false, a block
        /// is dropped when its header contains all of them. An empty key array drops every block
        /// either way.
        /// </summary>
        private static List<string> Unzip(byte[] vtbDados, string strChave, string[] strsChaveAdiconais, bool bManterChavesAdicionais) {
            List<string> vListStrDados = Unzip(vtbDados);
            bool bVerifq;
            for (int i = 0; i < vListStrDados.Count;) {
                if (vListStrDados[i].Contains(strChave)) {
                    bVerifq = true;
                    for (int j = 0; j < strsChaveAdiconais.Length; j++) {
                        if (bManterChavesAdicionais) {
                            if (vListStrDados[i].Contains(strsChaveAdiconais[j])) {
                                bVerifq = false;
                                break;
                            }
                        } else {
                            if (!vListStrDados[i].Contains(strsChaveAdiconais[j])) {
                                bVerifq = false;
                                break;
                            }
                        }
                    }
                    // The index is not advanced after RemoveAt, since removal shifts the next line
                    // into position i.
                    if (bVerifq) {
                        vListStrDados.RemoveAt(i);
                        // With key "#", extra key {"A"} and keeping on, lines x, # A, 1, # B, 2
                        // become x, # A, 1.
                        while (i < vListStrDados.Count && !vListStrDados[i].Contains(strChave))
                            vListStrDados.RemoveAt(i);
                    } else
                        i++;
                } else {
                    i++;
                }
            }
            return vListStrDados;
        }
        #endregion
    }
}
