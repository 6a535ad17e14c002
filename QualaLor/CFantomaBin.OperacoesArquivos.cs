using System;
using System.Windows.Forms;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    public partial class CFantomaBin
    {
        #region Construtor e conversões
        /// <summary>
        /// Binary stack of the same size: every non-zero id becomes true.
        /// </summary>
        public CFantomaBin(CFantomaSGI fanSGI) : this(fanSGI.Size)
        {
            for (int n = 0; n < NVoxels; n++) this[n] = fanSGI[n] != 0;
        }
        /// <summary>
        /// SGI stack with idTrue where the voxel is true and idFalse elsewhere (255 and 0 without arguments).
        /// </summary>
        public CFantomaSGI ToCFantomaSGI(byte idTrue, byte idFalse)
        {
            CFantomaSGI fanSaida = new CFantomaSGI(Size);
            for (int n = 0; n < NVoxels; n++) fanSaida[n] = this[n] ? idTrue : idFalse;
            fanSaida.Nome = Nome;
            return fanSaida;
        }
        public CFantomaSGI ToCFantomaSGI() => ToCFantomaSGI(byte.MaxValue, 0);
        #endregion

        #region Contagens
        public int ContaVoxels(bool bASerContada) => (int)ContaVoxels(bASerContada, this);
        /// <summary>
        /// Percentage (0 to 100) of the voxels equal to bValor.
        /// </summary>
        public double Percentual(bool bValor) => CEstatistica.Percentual(bValor, this);
        /// <summary>
        /// Surface (BSC) voxels: true voxels with at least one false face neighbour.
        /// </summary>
        public int ContaTrueBSC()
        {
            int n = 0;
            for (int f = 0; f < Fatias; f++)
                for (int l = 0; l < Linhas; l++)
                    for (int c = 0; c < Colunas; c++)
                        if (this[f, l, c] &&
                            ((f > 0 && !this[f - 1, l, c]) || (f < Fatias - 1 && !this[f + 1, l, c]) ||
                             (l > 0 && !this[f, l - 1, c]) || (l < Linhas - 1 && !this[f, l + 1, c]) ||
                             (c > 0 && !this[f, l, c - 1]) || (c < Colunas - 1 && !this[f, l, c + 1]))) n++;
            return n;
        }
        /// <summary>
        /// Surface (BSC) faces: faces shared by a true and a false voxel (ContaVoxelsBSC(true, false)).
        /// </summary>
        public int ContaFacesTrueBSC() => (int)ContaVoxelsBSC(true, false, this);
        /// <summary>
        /// True when columns, rows and slices are equal.
        /// </summary>
        public bool ECubico() => Colunas == Linhas && Linhas == Fatias;
        #endregion

        #region Operações lógicas voxel a voxel (as pilhas têm o mesmo tamanho)
        private CFantomaBin Combina(Func<int, bool> fValor)
        {
            CFantomaBin fanSaida = new CFantomaBin(Size);
            for (int n = 0; n < NVoxels; n++) fanSaida[n] = fValor(n);
            return fanSaida;
        }
        public CFantomaBin OperacaoAND(CFantomaBin b) => Combina(n => this[n] && b[n]);
        public CFantomaBin OperacaoOR(CFantomaBin b) => Combina(n => this[n] || b[n]);
        public CFantomaBin OperacaoAND(CFantomaBin b, CFantomaBin c) => Combina(n => this[n] && b[n] && c[n]);
        public CFantomaBin OperacaoOR(CFantomaBin b, CFantomaBin c) => Combina(n => this[n] || b[n] || c[n]);
        /// <summary>
        /// (this OR b) AND (this OR c).
        /// </summary>
        public CFantomaBin OperacaoOR_AND_OR(CFantomaBin b, CFantomaBin c) => Combina(n => (this[n] || b[n]) && (this[n] || c[n]));
        /// <summary>
        /// (this AND b) OR (this AND c).
        /// </summary>
        public CFantomaBin OperacaoAND_OR_AND(CFantomaBin b, CFantomaBin c) => Combina(n => (this[n] && b[n]) || (this[n] && c[n]));
        /// <summary>
        /// (this OR b) AND (this OR c) AND (b OR c): true where at least two of the three are true.
        /// </summary>
        public CFantomaBin OperacaoOR_AND_OR_AND_OR(CFantomaBin b, CFantomaBin c) => Combina(n => (this[n] || b[n]) && (this[n] || c[n]) && (b[n] || c[n]));
        /// <summary>
        /// (this AND b) OR (this AND c) OR (b AND c): true where at least two of the three are true.
        /// </summary>
        public CFantomaBin OperacaoAND_OR_AND_OR_AND(CFantomaBin b, CFantomaBin c) => Combina(n => (this[n] && b[n]) || (this[n] && c[n]) || (b[n] && c[n]));
        /// <summary>
        /// Voxel-by-voxel sum (OR) and product (AND) of binary stacks.
        /// </summary>
        public static CFantomaBin operator +(CFantomaBin a, CFantomaBin b) => a.OperacaoOR(b);
        public static CFantomaBin operator *(CFantomaBin a, CFantomaBin b) => a.OperacaoAND(b);
        /// <summary>
        /// Keeps the true voxels that have at least nVizinhosTrue true voxels among their 26 neighbours.
        /// </summary>
        public CFantomaBin CriaFanbinComTrue26(int nVizinhosTrue)
            => Combina(n => this[n] && ContaVizinhos27(true, LinhaAtual(n), ColunaAtual(n), FatiaAtual(n), this) >= nVizinhosTrue);
        #endregion

        #region Geometria
        public CFantomaBin ReamostragemXYZ(Point3D ptr3dSaida) => ReamostragemXYZ(ptr3dSaida, this);
        public CFantomaBin CortaVolumeBIN(VolumeOfInterest voi) => CortaVolume(new paralelepipedo(voi.PTR3DLocalizacao, voi.VoiDimensions), this);
        /// <summary>
        /// This stack centred in a new false box of columns × rows × slices = ptr3dCaixa (X, Y, Z); what does not
        /// fit is cut.
        /// </summary>
        public CFantomaBin AdicionaFantomaEmCentroCaixa_DadaACaixa(Point3D ptr3dCaixa)
        {
            CFantomaBin fanSaida = new CFantomaBin(new Szi3D((int)ptr3dCaixa.X, (int)ptr3dCaixa.Y, (int)ptr3dCaixa.Z));
            int c0 = (fanSaida.Colunas - Colunas) / 2, l0 = (fanSaida.Linhas - Linhas) / 2, f0 = (fanSaida.Fatias - Fatias) / 2;
            for (int f = 0; f < Fatias; f++)
                for (int l = 0; l < Linhas; l++)
                    for (int c = 0; c < Colunas; c++)
                        if (f + f0 >= 0 && f + f0 < fanSaida.Fatias && l + l0 >= 0 && l + l0 < fanSaida.Linhas && c + c0 >= 0 && c + c0 < fanSaida.Colunas)
                            fanSaida[f + f0, l + l0, c + c0] = this[f, l, c];
            fanSaida.Nome = Nome;
            return fanSaida;
        }
        /// <summary>
        /// OBJ lines (mtllib, vertices, faces) of the true voxels, the stack mapped onto the box from
        /// ptr3dXYZmin to ptr3dXYZmax (see CFantomaSGI.CriaListOBJ).
        /// </summary>
        public CListString CriaListOBJ(string strNomeBaseComExtensaoSaida, Point3D ptr3dXYZmin, Point3D ptr3dXYZmax)
            => ToCFantomaSGI().CriaListOBJ(strNomeBaseComExtensaoSaida, ptr3dXYZmin, ptr3dXYZmax);
        #endregion

        #region Arquivos
        public static string ObtemNomeCompletoArquivoBIN_Open() => ObtemNomeCompletoArquivoBIN_Open(string.Empty);
        /// <summary>
        /// Full name of the BIN file chosen in the dialog; empty when cancelled.
        /// </summary>
        public static string ObtemNomeCompletoArquivoBIN_Open(string strTituloOpen)
        {
            string strNome = string.Empty;
            OpenFileDialog ofdlg = CIO.CriaOpenFileDialogBIN(strTituloOpen, false);
            if (ofdlg.ShowDialog() == DialogResult.OK) strNome = ofdlg.FileName;
            CForm.LiberaEAnula(ofdlg);
            return strNome;
        }
        /// <summary>
        /// Full names of the BIN files chosen in the dialog; an empty array when cancelled.
        /// </summary>
        public static string[] ObtemNomesCompletosArquivosBIN_Open(string strTituloOpen)
        {
            string[] strsNomes = new string[0];
            OpenFileDialog ofdlg = CIO.CriaOpenFileDialogBIN(strTituloOpen, true);
            if (ofdlg.ShowDialog() == DialogResult.OK) strsNomes = ofdlg.FileNames;
            CForm.LiberaEAnula(ofdlg);
            return strsNomes;
        }
        public static string ObtemNomeCompletoArquivoBIN_Save() => ObtemNomeCompletoArquivoBIN_Save(string.Empty);
        /// <summary>
        /// Full name given in the BIN save dialog; empty when cancelled.
        /// </summary>
        public static string ObtemNomeCompletoArquivoBIN_Save(string strTituloSave)
        {
            string strNome = string.Empty;
            SaveFileDialog sfdlg = CIO.CriaSaveFileDialogBIN();
            if (!string.IsNullOrEmpty(strTituloSave)) sfdlg.Title = strTituloSave;
            if (sfdlg.ShowDialog() == DialogResult.OK) strNome = sfdlg.FileName;
            CForm.LiberaEAnula(sfdlg);
            return strNome;
        }
        /// <summary>
        /// Writes the stack as BIN (see CIO.WriteBIN) to strNomeCompletoArquivoSaida.
        /// </summary>
        public void SalvaBIN(string strNomeCompletoArquivoSaida)
        {
            Nome = strNomeCompletoArquivoSaida;
            CIO.WriteBIN(this);
        }
        /// <summary>
        /// Asks for the file name and writes the stack as BIN; with bContarVoxels the counts are shown.
        /// </summary>
        public void SalvaBIN(bool bContarVoxels) => CIO.SalvaImagemBIN(bContarVoxels, this);
        public void SalvaBIN() => SalvaBIN(false);
        /// <summary>
        /// Restores the caption strPadrao and the cursor, writes the stack, then asks strFim about closing.
        /// </summary>
        public void RestabeleceSalvaBIN(CForm forma, string strPadrao, string strNomeCompletoArquivoSaida, string strFim)
        {
            forma.RestabeleceLegendaCursorPadroes(strPadrao);
            SalvaBIN(strNomeCompletoArquivoSaida);
            forma.FechaAplicativoWF(strFim);
        }
        /// <summary>
        /// Writes the stack to Nome as SGI, true voxels with idTrue and false voxels with 0.
        /// </summary>
        public void WriteSGI(byte idTrue) => ToCFantomaSGI(idTrue, 0).SalvaSGI(Nome);
        /// <summary>
        /// Asks for the SGI file name and writes the stack there (true = idTrue, false = 0), then asks strFim
        /// about closing the application.
        /// </summary>
        public void SalvaImagemSGI(byte idTrue, string strFim)
        {
            string strNome = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save();
            if (!string.IsNullOrEmpty(strNome)) ToCFantomaSGI(idTrue, 0).SalvaSGI(strNome);
            CControles.FechaAplicativoWF(strFim, CControles.strMensagemBoxFim);
        }
        #endregion
    }
}
