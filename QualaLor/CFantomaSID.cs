using System;
using System.IO;
using System.Windows.Forms;

namespace QualaLor
{
    /// <summary>
    /// A volume kept as the lines of a SID text file: this[0] is the header, this[1..Count-1] are the
    /// data lines (ListStrDados, without the header). Two layouts are read:
    /// - "SID:fi:ff:fatias:linhas:colunas" (six fields), written by CFantomaSID(CFantomaSGI) and read by
    ///   CFantomaSGI(CFantomaSID): for each slice fi..ff a line with one value, the first row written;
    ///   then one line per row from there: "c n1 id1 n2 id2 ..." (runs of ids from column c on) or
    ///   "0 0" for a row with nothing to write. fi and ff are the first and last slices holding ids;
    /// - "SID:fatias:linhas:colunas" (four fields), written by CIO.WriteSID and read by
    ///   CFantoma(CFantomaSID): lines "count id", or the count alone for a run of id 0.
    /// Size, Colunas, Linhas and Fatias come from the header.
    /// </summary>
    public class CFantomaSID : CFantomaBASE
    {
        private string strCabecalho;

        #region CONSTRUTORES
        public CFantomaSID(string strNomeCompletoArquivoEntradaSID)
            : base()
        {
            CListString lstLinhas = CListString.ToCListString_NaoNulas(strNomeCompletoArquivoEntradaSID);
            if (lstLinhas.Count == 0)
                throw new Exception("O arquivo SID " + strNomeCompletoArquivoEntradaSID + " está vazio!");
            strCabecalho = lstLinhas[0];
            string[] vtStrCabecalho = strCabecalho.Split(CStringMistas.cDoisPontos);
            int k = vtStrCabecalho.Length >= 6 ? 3 : 1;
            Size = new Size3D(CConverteMistas.ToInt(vtStrCabecalho[k + 2]), CConverteMistas.ToInt(vtStrCabecalho[k + 1]),
                CConverteMistas.ToInt(vtStrCabecalho[k]));
            lstLinhas.RemoveAt(0);
            ListStrDados = lstLinhas;
            Nome = strNomeCompletoArquivoEntradaSID;
        }

        /// <summary>
        /// Encodes fanSGI in the six-field layout (see the class summary). Runs go from the first to
        /// the last column with an id in the row; a volume without ids gives one slice of one row of
        /// id 0, so the listing always ends in a run line, where CFantomaSGI(CFantomaSID) stops.
        /// </summary>
        public CFantomaSID(CFantomaSGI fanSGI)
            : base()
        {
            Size = fanSGI.Size;
            Nome = fanSGI.Nome;
            ListStrDados = new CListString();

            int fi = -1, ff = -1;
            for (int f = 0; f < Fatias; f++)
                if (PrimeiraLinhaComIds(fanSGI, f) >= 0) { if (fi < 0) fi = f; ff = f; }
            if (fi < 0) { fi = 0; ff = 0; }
            strCabecalho = string.Format("SID:{0}:{1}:{2}:{3}:{4}", fi, ff, Fatias, Linhas, Colunas);

            for (int f = fi; f <= ff; f++)
            {
                int l0 = PrimeiraLinhaComIds(fanSGI, f);
                if (l0 < 0)
                {
                    ListStrDados.Add("0");
                    if (f == ff) ListStrDados.Add(string.Format("0 {0} 0", Colunas));
                    continue;
                }
                int l1 = l0;
                for (int l = l0; l < Linhas; l++) if (LinhaTemIds(fanSGI, f, l)) l1 = l;
                ListStrDados.Add(l0.ToString());
                for (int l = l0; l <= l1; l++) ListStrDados.Add(LinhaDeCorridas(fanSGI, f, l));
            }
        }
        #endregion CONSTRUTORES

        #region Propriedades
        public CListString ListStrDados { get; set; }

        /// <summary>
        /// Lines of the file, the header included.
        /// </summary>
        public int Count => ListStrDados.Count + 1;

        /// <summary>
        /// Line i of the file: 0 is the header, i > 0 is ListStrDados[i - 1].
        /// </summary>
        public string this[int i] => i == 0 ? strCabecalho : ListStrDados[i - 1];
        #endregion

        #region Codificação
        private static bool LinhaTemIds(CFantomaSGI fanSGI, int f, int l)
        {
            for (int c = 0; c < fanSGI.Colunas; c++) if (fanSGI[f, l, c] != 0) return true;
            return false;
        }

        private static int PrimeiraLinhaComIds(CFantomaSGI fanSGI, int f)
        {
            for (int l = 0; l < fanSGI.Linhas; l++) if (LinhaTemIds(fanSGI, f, l)) return l;
            return -1;
        }

        /// <summary>
        /// "c n1 id1 n2 id2 ..." from the first to the last column with an id, or "0 0" for a row
        /// without ids.
        /// </summary>
        private static string LinhaDeCorridas(CFantomaSGI fanSGI, int f, int l)
        {
            int c0 = -1, c1 = -1;
            for (int c = 0; c < fanSGI.Colunas; c++) if (fanSGI[f, l, c] != 0) { if (c0 < 0) c0 = c; c1 = c; }
            if (c0 < 0) return "0 0";
            System.Text.StringBuilder sb = new System.Text.StringBuilder(c0.ToString());
            int inicio = c0;
            while (inicio <= c1)
            {
                byte id = fanSGI[f, l, inicio];
                int fim = inicio;
                while (fim + 1 <= c1 && fanSGI[f, l, fim + 1] == id) fim++;
                sb.Append(CStringMistas.cEspacoBranco).Append(fim - inicio + 1).Append(CStringMistas.cEspacoBranco).Append(id);
                inicio = fim + 1;
            }
            return sb.ToString();
        }
        #endregion

        #region Arquivos
        /// <summary>
        /// Full name of the SID file chosen in the dialog; empty when cancelled.
        /// </summary>
        public static string ObtemNomeCompletoArquivoSID_Open(string strTituloOpen)
        {
            string strNome = string.Empty;
            OpenFileDialog ofdlg = CIO.CriaOpenFileDialogSID();
            if (!string.IsNullOrEmpty(strTituloOpen)) ofdlg.Title = strTituloOpen;
            if (ofdlg.ShowDialog() == DialogResult.OK) strNome = ofdlg.FileName;
            CForm.LiberaEAnula(ofdlg);
            return strNome;
        }
        /// <summary>
        /// Full name given in the SID save dialog; empty when cancelled.
        /// </summary>
        public static string ObtemNomeCompletoArquivoSID_Save()
        {
            string strNome = string.Empty;
            SaveFileDialog sfdlg = CIO.CriaSaveFileDialogSID();
            if (sfdlg.ShowDialog() == DialogResult.OK) strNome = sfdlg.FileName;
            CForm.LiberaEAnula(sfdlg);
            return strNome;
        }
        /// <summary>
        /// Writes the header and the data lines to strNomeCompletoArquivoSaida.
        /// </summary>
        public void SalvaSID(string strNomeCompletoArquivoSaida)
        {
            Nome = strNomeCompletoArquivoSaida;
            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoSaida);
            for (int i = 0; i < Count; i++) sw.WriteLine(this[i]);
            sw.Flush(); sw.Close();
        }
        /// <summary>
        /// Releases objEntrada and restores the caption strPadrao and the cursor, writes the SID, then
        /// asks strFim about closing the application.
        /// </summary>
        public void LiberaRestabelecePadraoSalvaFechaAplicativoWF(CForm forma, object objEntrada, string strNomeCompletoArquivoSaidaSID, string strPadrao, string strFim)
        {
            forma.LiberaRestabelecePadrao(strPadrao, objEntrada);
            SalvaSID(strNomeCompletoArquivoSaidaSID);
            forma.FechaAplicativoWF(strFim);
        }
        #endregion

        public new void Dispose()
        {
            ListStrDados = null;
            strCabecalho = null;
            base.Dispose();
        }

        public static void LiberaEAnula(CFantomaSID fanSIDEntrada)
        {
            if (fanSIDEntrada != null) fanSIDEntrada.Dispose();
        }
    }
}
