using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace QualaLor
{
    public partial class CIO
    {
        #region Campos
        /// <summary>
        /// Extensions and format lists shared with CForm.
        /// </summary>
        public static EnumDescripionDictionary<EnumImageFormat> dicionarioFormatoImagem => CForm.dicionarioFormatoImagem;
        public static EnumDescripionDictionary<EnumTextFormat> dicionarioFormatoTexto => CForm.dicionarioFormatoTexto;
        public static EnumImageFormat[] vtFormatosArquivosImagem => CForm.vtFormatosArquivosImagem;
        public static EnumTextFormat[] vtFormatosArquivosTexto => CForm.vtFormatosArquivosTexto;
        /// <summary>
        /// Image printed page by page by the PrintPage handler in CIO.AbreTXTEImprime.cs.
        /// </summary>
        public static Bitmap bmpSaidaImpressao;
        #endregion Campos

        #region Escrita (formatos SGI, RAW, BIN, SID, CSGI)
        /// <summary>
        /// Writes fan to fan.Nome as SGI: three little-endian Int32 (columns, rows, slices) followed by one
        /// byte per voxel, the layout read by the CFantoma(string) constructor.
        /// </summary>
        public static void WriteSGI(CFantoma fan)
        {
            BinaryWriter bw = CListString.CriaEscritorArquivoBinario(fan.Nome);
            bw.Write((int)fan.Colunas);
            bw.Write((int)fan.Linhas);
            bw.Write((int)fan.Fatias);
            bw.Write(fan.Buf1D, 0, (int)fan.NVoxels);
            bw.Flush(); bw.Close();
        }
        /// <summary>
        /// Writes the voxels of fan to fan.Nome without header (RAW/DAT).
        /// </summary>
        public static void WriteRAW(CFantoma fan)
        {
            BinaryWriter bw = CListString.CriaEscritorArquivoBinario(fan.Nome);
            bw.Write(fan.Buf1D, 0, (int)fan.NVoxels);
            bw.Flush(); bw.Close();
        }
        /// <summary>
        /// Writes two files beside fan.Nome (its last four characters, the dot and extension, dropped):
        /// ".dat" without header and ".sgi" with it, as CFantomaSGI.WriteRAWSGI does.
        /// </summary>
        public static void WriteRAWSGI(CFantoma fan)
        {
            string strNomeCompleto = fan.Nome;
            string strNomeBase = strNomeCompleto.Substring(0, strNomeCompleto.Length - 4);
            fan.Nome = strNomeBase + ".dat";
            WriteRAW(fan);
            fan.Nome = strNomeBase + CStringWF.StrExtensaoComPontoFormatoRENVOTRA(EnumImageFormatRENVOTRA.sgi);
            WriteSGI(fan);
            fan.Nome = strNomeCompleto;
        }
        /// <summary>
        /// Writes fanBin to fanBin.Nome as BIN: the SGI header, then one bit per voxel, eight voxels per
        /// byte, lowest bit first, the layout read by the CFantomaBin(string) constructor.
        /// </summary>
        public static void WriteBIN(CFantomaBin fanBin)
        {
            BinaryWriter bw = CListString.CriaEscritorArquivoBinario(fanBin.Nome);
            bw.Write(fanBin.Colunas);
            bw.Write(fanBin.Linhas);
            bw.Write(fanBin.Fatias);
            bw.Write(CConverteWF.ToArray1DByte_ByteAByte(fanBin.BitArray1D));
            bw.Flush(); bw.Close();
        }
        /// <summary>
        /// Writes fan to fan.Nome as SID text, the layout read by the CFantoma(ArrayList) constructor: a
        /// header "SID:slices:rows:columns", then one line per run of equal ids, "count id", or the count
        /// alone for a run of id 0.
        /// </summary>
        public static void WriteSID(CFantoma fan)
        {
            StreamWriter sw = CListString.CriaEscritorArquivoTexto(fan.Nome);
            sw.WriteLine(string.Format("SID:{0}:{1}:{2}", fan.Fatias, fan.Linhas, fan.Colunas));
            uint n = 0;
            while (n < fan.NVoxels)
            {
                byte id = fan[n];
                uint nInicio = n;
                while (n < fan.NVoxels && fan[n] == id) n++;
                sw.WriteLine(id == 0 ? (n - nInicio).ToString() : string.Format("{0} {1}", n - nInicio, id));
            }
            sw.Flush(); sw.Close();
        }
        /// <summary>
        /// Writes "Ids_&lt;base name&gt;.txt" beside fan.Nome: one line per id found, with the id in three
        /// digits, its count and its frequency, as CFantomaSGI.SalvaTextoIdContagemFrequencia does.
        /// </summary>
        public static void SalvaTextoIdContagemFrequencia(CFantoma fan)
        {
            System.Drawing.Point[] pt = CFantoma.ContaVoxels(fan);
            string strNomeTXT = Path.Combine(Path.GetDirectoryName(fan.Nome), "Ids_" + Path.GetFileNameWithoutExtension(fan.Nome) + ".txt");
            int contMax = 0;
            for (int i = 0; i < pt.Length; i++) contMax = Math.Max(contMax, pt[i].Y);
            string strFormatoContagem = CStringMistas.StrDnMax(contMax);
            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeTXT);
            for (int i = 0; i < pt.Length; i++)
                if (pt[i].Y != 0)
                    sw.WriteLine(string.Format("{0} {1} {2}", pt[i].X.ToString("D3"), pt[i].Y.ToString(strFormatoContagem),
                        ((double)pt[i].Y / fan.NVoxels).ToString("E2")));
            sw.Flush(); sw.Close();
        }
        #endregion Escrita

        #region Salvamento com diálogo
        /// <summary>
        /// Shows the question with Yes/No; true when the user answered Yes.
        /// </summary>
        private static bool ConfirmaSalvamento(string strMensagem, string strLegenda)
        {
            return MessageBox.Show(strMensagem, strLegenda, MessageBoxButtons.YesNo, MessageBoxIcon.Information,
                MessageBoxDefaultButton.Button1) == DialogResult.Yes;
        }
        /// <summary>
        /// Asks for the SGI file name and writes fan there; false when the dialog was cancelled.
        /// </summary>
        public static bool SalvaImagemSGI(CFantoma fan)
        {
            SaveFileDialog dlgSave = CriaSaveFileDialogSGI();
            bool bSalvo = dlgSave.ShowDialog() == DialogResult.OK;
            if (bSalvo)
            {
                fan.Nome = dlgSave.FileName;
                WriteSGI(fan);
            }
            LiberaEAnula(dlgSave);
            return bSalvo;
        }
        /// <summary>
        /// Saves as SGI through the dialog and, when bContarVoxelsPorOrgaos, also the id count text.
        /// </summary>
        public static void SalvaImagemSGI(bool bContarVoxelsPorOrgaos, CFantoma fan)
        {
            if (SalvaImagemSGI(fan) && bContarVoxelsPorOrgaos) SalvaTextoIdContagemFrequencia(fan);
        }
        /// <summary>
        /// Asks strMensagem (e.g. "A pilha SGI de imagens foi criada.\nDeseja salvá-la?") and saves on Yes.
        /// </summary>
        public static void SalvaImagemSGI(string strMensagem, CFantoma fan)
        {
            SalvaImagemSGI(false, strMensagem, fan);
        }
        public static void SalvaImagemSGI(bool bContarVoxelsPorOrgaos, string strMensagem, CFantoma fan)
        {
            if (ConfirmaSalvamento(strMensagem, CControles.strMensagemBoxFim)) SalvaImagemSGI(bContarVoxelsPorOrgaos, fan);
        }
        /// <summary>
        /// The same question for a CFantomaSGI; on Yes, asks the SGI file name and writes fan there
        /// (nothing is written when the dialog is cancelled).
        /// </summary>
        public static void SalvaImagemSGI(string strMensagem, CFantomaSGI fan)
        {
            if (!ConfirmaSalvamento(strMensagem, CControles.strMensagemBoxFim)) return;
            string strNomeCompletoArquivoSaida = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoSaida)) fan.SalvaSGI(strNomeCompletoArquivoSaida);
        }
        /// <summary>
        /// Writes fan to strNomeCompletoArquivoSaida and, when bContarVoxelsPorOrgaos, the id count text and
        /// the slice FatiaASerSalva0 as "&lt;name&gt;_&lt;slice + 1&gt;.jpg", as CFantomaSGI.SalvaImagemSGI does.
        /// </summary>
        public static void SalvaImagemSGI(bool bContarVoxelsPorOrgaos, EnumVisualBMP enumVisual, uint FatiaASerSalva0,
            string strNomeCompletoArquivoSaida, CFantoma fan)
        {
            fan.Nome = strNomeCompletoArquivoSaida;
            WriteSGI(fan);
            if (bContarVoxelsPorOrgaos)
            {
                SalvaTextoIdContagemFrequencia(fan);
                string strNomeImagem = Path.Combine(Path.GetDirectoryName(fan.Nome), Path.GetFileNameWithoutExtension(fan.Nome))
                    + CStringMistas.strSublinhado + (FatiaASerSalva0 + 1).ToString() + CStringMistas.strPonto + dicionarioFormatoImagem[EnumImageFormat.jpg];
                Bitmap bmp = CPID.ToBitmap(enumVisual, (int)FatiaASerSalva0, fan);
                bmp.Save(strNomeImagem, System.Drawing.Imaging.ImageFormat.Jpeg);
                bmp.Dispose();
            }
        }
        /// <summary>
        /// Converts the binary stack to SGI (true = 255, false = 0) and saves it through the dialog.
        /// </summary>
        public static void SalvaImagemSGI_BIT(bool bContarVoxelsPorOrgaos, CFantomaBin fanBin)
            => SalvaImagemSGI(bContarVoxelsPorOrgaos, CFantoma.ToCFantoma(byte.MaxValue, 0, fanBin));
        /// <summary>
        /// Saves each stack of vtfan (the R, G and B components) as "&lt;name&gt;_R.sgi", "_G.sgi", "_B.sgi"
        /// after the question strMensagem and one save dialog for the base name.
        /// </summary>
        public static void SalvaImagemSGI_ComponentesRGB(string strMensagem, CFantoma[] vtfan)
        {
            if (!ConfirmaSalvamento(strMensagem, CControles.strMensagemBoxFim)) return;
            SaveFileDialog dlgSave = CriaSaveFileDialogSGI("Nome-Base para as Pilhas SGI das Componentes RGB...");
            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                string strNomeBase = Path.Combine(Path.GetDirectoryName(dlgSave.FileName), Path.GetFileNameWithoutExtension(dlgSave.FileName));
                string[] vtstrCores = { "_R.sgi", "_G.sgi", "_B.sgi" };
                for (int i = 0; i < vtfan.Length && i < vtstrCores.Length; i++)
                {
                    vtfan[i].Nome = strNomeBase + vtstrCores[i];
                    WriteSGI(vtfan[i]);
                }
            }
            LiberaEAnula(dlgSave);
        }
        /// <summary>
        /// Asks for the BIN file name and writes fanBin there; with bContarVoxels the counts of true and
        /// false voxels are shown.
        /// </summary>
        public static void SalvaImagemBIN(bool bContarVoxels, CFantomaBin fanBin)
        {
            SaveFileDialog dlgSave = CriaSaveFileDialogBIN();
            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                fanBin.Nome = dlgSave.FileName;
                WriteBIN(fanBin);
                if (bContarVoxels)
                {
                    int nTrue = fanBin.ContaVoxels(true);
                    MessageBox.Show(string.Format("Voxels com valor 1: {0}\nVoxels com valor 0: {1}", nTrue, fanBin.NVoxels - nTrue),
                        CControles.strMensagemBoxFim);
                }
            }
            LiberaEAnula(dlgSave);
        }
        /// <summary>
        /// Asks strMensagem under strLegenda; on Yes, and when bSalvarImagem, asks for the SID file name
        /// and writes fan there.
        /// </summary>
        public static void SalvaImagemSID(string strMensagem, string strLegenda, CFantoma fan, bool bSalvarImagem)
        {
            if (!bSalvarImagem || !ConfirmaSalvamento(strMensagem, strLegenda)) return;
            SaveFileDialog dlgSave = CriaSaveFileDialogSID();
            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                string strNomeOriginal = fan.Nome;
                fan.Nome = dlgSave.FileName;
                WriteSID(fan);
                fan.Nome = strNomeOriginal;
            }
            LiberaEAnula(dlgSave);
        }
        /// <summary>
        /// Asks for the CSGI file name and writes the colour stack there (RGB layout, read back by
        /// CFantomaRGB(string)).
        /// </summary>
        public static void SalvaImagemCSGI(CFantomaRGB fanrgb)
        {
            SaveFileDialog dlgSave = CriaSaveFileDialogCSGI();
            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                fanrgb.Nome = dlgSave.FileName;
                fanrgb.WriteRGB();
            }
            LiberaEAnula(dlgSave);
        }
        public static void SalvaImagemCSGI(string strMensagem, CFantomaRGB fanrgb)
        {
            if (ConfirmaSalvamento(strMensagem, CControles.strMensagemBoxFim)) SalvaImagemCSGI(fanrgb);
        }
        #endregion Salvamento com diálogo
    }
}
