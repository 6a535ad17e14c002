/*
 * Holds data files embedded as compressed resources: three lists are unzipped once, when the class
 * is first used, while the DE file is unzipped anew on each ToListString call, with its key
 * arguments passed straight to QualaLor.ZipHelper.Unzip.
 */
using System.Collections.Generic;

using QualaLor;
using ArquivosDeDados.Properties;

namespace ArquivosDeDados
{
    public class CDados
    {
        #region Propriedades

        /// <summary>
        /// DI is read with Unzip, while the two lists below use UnzipList.
        /// </summary>
        public static List<string> listStrArquivoDados_DI = QualaLor.ZipHelper.Unzip(Resources.ArquivoDados_DI);

        public static List<string> listStrArquivoDados_CALDose = QualaLor.ZipHelper.UnzipList(Resources.ArquivoDados_CALDose);


        public static List<string> listStrArquivoDados_DE_WT = QualaLor.ZipHelper.UnzipList(Resources.ArquivoDados_DE_WT);

        #endregion


        #region Métodos

        public static List<string> ToListString(string strChave,string strChaveAdiconal, bool bManterChaveAdicional)
        {
            return QualaLor.ZipHelper.Unzip(Resources.ArquivoDados_DE, strChave, strChaveAdiconal, bManterChaveAdicional);
        }

        /// <summary>
        /// Same as the overload above, but takes an array of additional keys.
        /// </summary>
        public static List<string> ToListString(string strChave, string[] strsChavesAdiconais, bool bManterChaveAdicional)
        {
            return QualaLor.ZipHelper.Unzip(Resources.ArquivoDados_DE, strChave, strsChavesAdiconais, bManterChaveAdicional);
        }

        #endregion
    }
}
