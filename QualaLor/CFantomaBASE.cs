using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
namespace QualaLor
{
    /// <summary>
    /// Classe base para definir o fantoma 3D
    /// </summary>
    public class CFantomaBASE
    {
        #region Membros não públicos
        Size3D size;
        #endregion

        #region Construtores
        public CFantomaBASE()
        {
            Linhas = 0; Colunas = 0; Fatias = 0;
            // The Size setter rewrites the three counters from the zero size. No data buffer is
            // allocated by this constructor.
            Size = new Size3D(0, 0, 0);
            Nome = "";
        }
        public CFantomaBASE(Size3D szifan)
        {
            // An exception, including the one for an undefined CFantoma type, is shown in a
            // message box and not rethrown. The object then keeps its sizes but may have no data
            // buffer.
            try
            {
                Linhas = szifan.Linhas; Colunas = szifan.Colunas; Fatias = szifan.Fatias;
                Size = szifan;
                CriaEInicializaArrayCFantoma();
            }
            catch (Exception e)
            { MessageBox.Show(e.Message); }
        }
        /// <summary>
        /// The arguments arrive as slice, row, column, but Size3D takes column, row, slice, which
        /// is why they are reversed here.
        /// </summary>
        public CFantomaBASE(int fval, int lval, int cval) : this(new Size3D(cval, lval, fval)) { }
        public CFantomaBASE(Point3D ptr3dfan) : this(CConverteWPF.ToSzi3D(ptr3dfan)) { }
        public CFantomaBASE(Tuple<int, int, int> tuplafan) : this(new Size3D(tuplafan)) { }
        public CFantomaBASE(string strNomeCompletoArquivoEntrada)
        {
            BinaryReader br;
            long NBytesFluxo;
            br = CListString.CriaLeitorArquivoBinario(strNomeCompletoArquivoEntrada, out NBytesFluxo);
            // The header is three little-endian Int32 values in the order columns, rows, slices,
            // and voxel data follows straight after. Reading them in another order would swap the
            // dimensions.
            Colunas = br.ReadInt32(); Linhas = br.ReadInt32(); Fatias = br.ReadInt32();
            Size = new Size3D(Colunas, Linhas, Fatias);
            Nome = strNomeCompletoArquivoEntrada;
            // This runs inside the base constructor, before any derived constructor body. A
            // derived body that reassigns these buffers would replace the data just read.
            PreencheDadosCFantoma(NBytesFluxo, br);
            br.Close();
        }
        #endregion

        #region Outros Métodos Estáticos
        public static string ObtemNomeCompletoArquivoDATRAW_Open(string strTituloOpen)
        {
            string strNomeArquivo = string.Empty;
            OpenFileDialog ofd = CriaOpenFileDialogDATRAW(strTituloOpen);
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                strNomeArquivo = ofd.FileName; CForm.LiberaEAnula(ofd);
            }
            // The result is an empty string when the dialog is cancelled.
            return strNomeArquivo;
        }
        public static OpenFileDialog CriaOpenFileDialogDATRAW(string strTituloDlg, int indiceFiltro, bool bSelecaoMultiplosArquivos)
        {
            // An empty title is replaced by the default open title. Any other title is used as
            // given.
            OpenFileDialog odlg = new OpenFileDialog
            {
                Title = strTituloDlg.Equals(string.Empty) ? "Abrir uma Pilha DAT (ou RAW) de Imagens..." : strTituloDlg,
                DefaultExt = ".dat",
                Filter = "Arquivos DAT ou RAW (*.dat;*.raw) | *.dat;*.raw",
                FilterIndex = indiceFiltro,
                Multiselect = bSelecaoMultiplosArquivos
            };
            return odlg;
        }
        public static OpenFileDialog CriaOpenFileDialogDATRAW()
        {
            return CriaOpenFileDialogDATRAW(string.Empty, 2, false);
        }
        public static OpenFileDialog CriaOpenFileDialogDATRAW(string strTituloDlg)
        {
            return CriaOpenFileDialogDATRAW(strTituloDlg, 2, false);
        }
        public static SaveFileDialog CriaSaveFileDialogDATRAW(string strTituloDlg)
        {
            // The title is used as given, even when empty.
            SaveFileDialog odlg = new SaveFileDialog
            {
                Title = strTituloDlg,
                DefaultExt = ".dat",
                Filter = "Arquivos DAT ou RAW (*.dat;*.raw) | *.dat;*.raw",
                FilterIndex = 2
            };
            return odlg;
        }
        public static SaveFileDialog CriaSaveFileDialogDATRAW()
        {
            SaveFileDialog odlg = new SaveFileDialog
            {
                Title = "Salvar uma Pilha DAT (ou RAW) de Imagens Como...",
                DefaultExt = ".dat",
                Filter = "Arquivos DAT ou RAW (*.dat;*.raw) | *.dat;*.raw",
                FilterIndex = 2
            };
            return odlg;
        }
        /// <summary>
        /// Retorna o número de vizinhos.
        /// Vizinhanças quadradas ou retangulares são contempladas.
        /// </summary>
        /// <param name="idVizinhanca">Qual é a cor que desejo pesquisar nos vizinhos?</param>
        /// <param name="ilinha">Índice de linha</param>
        /// <param name="jcoluna">Índice de coluna</param>
        /// <param name="mtBytes">Matriz de bytes</param>
        /// <param name="NTotalVizinhos">Número total de vizinhos da mesma cor passada como parâmetro</param>
        /// <returns>O número de vizinhos passado no primeiro parâmetro</returns>
        public static int ContaVizinhosVOI9(byte idVizinhanca, int ilinha, int jcoluna, byte[,] mtBytes, out int NTotalVizinhos)
        {
            int iRetorno = 0;
            NTotalVizinhos = 0;
            // The 3x3 window is clipped to the array bounds. NTotalVizinhos counts every in-bounds
            // cell including the centre: 9 inside, 6 on an edge, 4 at a corner. The return value
            // leaves the centre out. A centre outside the array never throws, because every access
            // is bounds-checked.
            int offseti = 1, offsetj = 1; int iMinLinha = 0, iMaxLinha = mtBytes.GetLength(0) - 1; int iMinColuna = 0, iMaxColuna = mtBytes.GetLength(1) - 1;
            for (int iLinha = ilinha - offseti; iLinha <= ilinha + offseti; iLinha++)
                for (int jColuna = jcoluna - offsetj; jColuna <= jcoluna + offsetj; jColuna++)
                    if (jColuna >= iMinColuna && jColuna <= iMaxColuna && iLinha >= iMinLinha && iLinha <= iMaxLinha)
                    {
                        NTotalVizinhos++;
                        if (!(ilinha == iLinha && jcoluna == jColuna) && mtBytes[iLinha, jColuna] == idVizinhanca) iRetorno++;
                    }
            return iRetorno;
        }
        /// <summary>
        /// Retorna o número de vizinhos.
        /// Vizinhanças cúbicas ou cilíndricas são contempladas.
        /// </summary>
        /// <param name="boolVizinhanca">Qual é a cor que desejo pesquisar nos vizinhos?</param>
        /// <param name="ilinha">Índice de linha</param>
        /// <param name="jcoluna">Índice de coluna</param>
        /// <param name="kfatia">Índice de fatia</param>
        /// <param name="bufBool">Matriz booleana 3D</param>
        /// <returns>O número de vizinhos passado no primeiro parâmetro</returns>
        public static int ContaVizinhosVOI27(bool boolVizinhanca, int ilinha, int jcoluna, int kfatia, bool[,,] bufBool)
        {
            int iRetorno = 0;
            int offseti = 1, offsetj = 1, offsetk = 1;
            int iMinFatia = 0, iMaxFatia = bufBool.GetLength(0) - 1;
            int iMinLinha = 0, iMaxLinha = bufBool.GetLength(1) - 1;
            int iMinColuna = 0, iMaxColuna = bufBool.GetLength(2) - 1;
            // The window is 3x3x3 on [slice, row, column], clipped to the bounds. Offsets are all
            // 1, so the order they are applied in makes no difference. The centre cell is never
            // counted.
            for (int iFatia = kfatia - offseti; iFatia <= kfatia + offseti; iFatia++)
                for (int iLinha = ilinha - offsetj; iLinha <= ilinha + offsetj; iLinha++)
                    for (int jColuna = jcoluna - offsetk; jColuna <= jcoluna + offsetk; jColuna++) if (jColuna >= iMinColuna && jColuna <= iMaxColuna && iLinha >= iMinLinha && iLinha <= iMaxLinha && iFatia >= iMinFatia && iFatia <= iMaxFatia)
                                if (!(kfatia == iFatia && ilinha == iLinha && jcoluna == jColuna) && bufBool[iFatia, iLinha, jColuna] == boolVizinhanca) iRetorno++;
            return iRetorno;
        }
        /// <summary>
        /// Retorna o número de vizinhos.
        /// Vizinhanças cúbicas ou cilíndricas são contempladas.
        /// </summary>
        /// <param name="boolVizinhanca">Qual é a cor que desejo pesquisar nos vizinhos?</param>
        /// <param name="ilinha">Índice de linha</param>
        /// <param name="jcoluna">Índice de coluna</param>
        /// <param name="kfatia">Índice de fatia</param>
        /// <param name="bufBool">Matriz booleana 3D</param>
        /// <param name="NTotalVizinhos">Número total de vizinhos da mesma cor passada como parâmetro</param>
        /// <returns>O número de vizinhos passado no primeiro parâmetro</returns>
        public static int ContaVizinhosVOI27(bool boolVizinhanca, int ilinha, int jcoluna, int kfatia, bool[,,] bufBool, out int NTotalVizinhos)
        {
            int iRetorno = 0;
            NTotalVizinhos = 0;
            int offseti = 1, offsetj = 1, offsetk = 1;
            int iMinFatia = 0, iMaxFatia = bufBool.GetLength(0) - 1;
            int iMinLinha = 0, iMaxLinha = bufBool.GetLength(1) - 1;
            int iMinColuna = 0, iMaxColuna = bufBool.GetLength(2) - 1;
            // NTotalVizinhos includes the centre and every in-bounds cell: 27 inside, 8 at a
            // corner. The match count excludes the centre.
            for (int iFatia = kfatia - offseti; iFatia <= kfatia + offseti; iFatia++)
                for (int iLinha = ilinha - offsetj; iLinha <= ilinha + offsetj; iLinha++)
                    for (int jColuna = jcoluna - offsetk; jColuna <= jcoluna + offsetk; jColuna++)
                        if (jColuna >= iMinColuna && jColuna <= iMaxColuna && iLinha >= iMinLinha && iLinha <= iMaxLinha && iFatia >= iMinFatia && iFatia <= iMaxFatia)
                        {
                            NTotalVizinhos++;
                            if (!(kfatia == iFatia && ilinha == iLinha && jcoluna == jColuna) && bufBool[iFatia, iLinha, jColuna] == boolVizinhanca) iRetorno++;
                        }
            return iRetorno;
        }
        /// <summary>
        /// Retorna o número de vizinhos.
        /// Vizinhanças cúbicas ou cilíndricas são contempladas.
        /// </summary>
        /// <param name="idVizinhanca">Qual é a cor que desejo pesquisar nos vizinhos?</param>
        /// <param name="ilinha">Índice de linha</param>
        /// <param name="jcoluna">Índice de coluna</param>
        /// <param name="kfatia">Índice de fatia</param>
        /// <param name="bufBytes">Matriz de bytes 3D</param>
        /// <param name="NTotalVizinhos">Número total de vizinhos da mesma cor passada como parâmetro</param>
        /// <returns>O número de vizinhos passado no primeiro parâmetro</returns>
        public static int ContaVizinhosVOI27(byte idVizinhanca, int ilinha, int jcoluna, int kfatia, byte[,,] bufBytes, out int NTotalVizinhos)
        {
            int iRetorno = 0;
            NTotalVizinhos = 0;
            int offseti = 1, offsetj = 1, offsetk = 1;
            int iMinFatia = 0, iMaxFatia = bufBytes.GetLength(0) - 1;
            int iMinLinha = 0, iMaxLinha = bufBytes.GetLength(1) - 1;
            int iMinColuna = 0, iMaxColuna = bufBytes.GetLength(2) - 1;
            // This works like the bool overload but compares byte values. An interior voxel whose
            // 26 neighbours all equal idVizinhanca returns 26 with NTotalVizinhos 27.
            for (int iFatia = kfatia - offseti; iFatia <= kfatia + offseti; iFatia++)
                for (int iLinha = ilinha - offsetj; iLinha <= ilinha + offsetj; iLinha++)
                    for (int jColuna = jcoluna - offsetk; jColuna <= jcoluna + offsetk; jColuna++)
                        if (jColuna >= iMinColuna && jColuna <= iMaxColuna && iLinha >= iMinLinha && iLinha <= iMaxLinha && iFatia >= iMinFatia && iFatia <= iMaxFatia)
                        {
                            NTotalVizinhos++;
                            if (!(kfatia == iFatia && ilinha == iLinha && jcoluna == jColuna) && bufBytes[iFatia, iLinha, jColuna] == idVizinhanca) iRetorno++;
                        }
            return iRetorno;
        }
        /// <summary>
        /// Retorna o número de vizinhos.
        /// Vizinhanças quadradas ou retangulares são contempladas.
        /// </summary>
        /// <param name="idVizinho">Qual é o identificador do vizinho que estou procurando?</param>
        /// <param name="ilinha">Índice de linha</param>
        /// <param name="jcoluna">Índice de coluna</param>
        /// <param name="mtBytes">Matriz de bytes 2D</param>
        public static int ContaVizinhos9(byte idVizinho, int ilinha, int jcoluna, byte[,] mtBytes)
        {
            int iRetorno = 0;
            // This is the same clipped 3x3 count as ContaVizinhosVOI9, but without the total. The
            // centre is excluded.
            int offseti = 1, offsetj = 1; int iMinLinha = 0, iMaxLinha = mtBytes.GetLength(0) - 1; int iMinColuna = 0, iMaxColuna = mtBytes.GetLength(1) - 1; for (int iLinha = ilinha - offseti; iLinha <= ilinha + offseti; iLinha++) for (int jColuna = jcoluna - offsetj; jColuna <= jcoluna + offsetj; jColuna++) if (jColuna >= iMinColuna && jColuna <= iMaxColuna && iLinha >= iMinLinha && iLinha <= iMaxLinha) if (!(ilinha == iLinha && jcoluna == jColuna) && mtBytes[iLinha, jColuna] == idVizinho) iRetorno++;
            return iRetorno;
        }
        /// <summary>
        /// Retorna o número de vizinhos.
        /// Vizinhanças cúbicas ou cilíndricas são contempladas.
        /// </summary>
        /// <param name="idVizinho">Qual é o identificador do vizinho que estou procurando?</param>
        /// <param name="ilinha">Índice de linha</param>
        /// <param name="jcoluna">Índice de coluna</param>
        /// <param name="kfatia">Índice de fatia</param>
        /// <param name="bufBytes">Matriz de bytes 3D</param>
        public static int ContaVizinhos27(byte idVizinho, int ilinha, int jcoluna, int kfatia, byte[,,] bufBytes)
        {
            int iRetorno = 0;
            int offseti = 1, offsetj = 1, offsetk = 1;
            int iMinFatia = 0, iMaxFatia = bufBytes.GetLength(0) - 1;
            int iMinLinha = 0, iMaxLinha = bufBytes.GetLength(1) - 1;
            int iMinColuna = 0, iMaxColuna = bufBytes.GetLength(2) - 1;
            // This is the same clipped 3x3x3 count as the byte overload of ContaVizinhosVOI27, but
            // without the total.
            for (int iFatia = kfatia - offseti; iFatia <= kfatia + offseti; iFatia++)
                for (int iLinha = ilinha - offsetj; iLinha <= ilinha + offsetj; iLinha++)
                    for (int jColuna = jcoluna - offsetk; jColuna <= jcoluna + offsetk; jColuna++) if (jColuna >= iMinColuna && jColuna <= iMaxColuna && iLinha >= iMinLinha && iLinha <= iMaxLinha && iFatia >= iMinFatia && iFatia <= iMaxFatia)
                                if (!(kfatia == iFatia && ilinha == iLinha && jcoluna == jColuna) && bufBytes[iFatia, iLinha, jColuna] == idVizinho) iRetorno++;
            return iRetorno;
        }
        /// <summary>
        /// Cria da tabela de entrada uma matriz tridimensional de doubles
        /// </summary>
        /// <param name="listaEntrada">Lista com as 9 linhas da planilha</param>
        /// <returns>A matriz de doubles calculada</returns>
        public static double[,,] ConverteArrayList3x9_Array3D_3x3x3(ArrayList listaEntrada)
        {
            // Exactly 9 rows are required. Each row becomes one [slice, row] of the 3x3x3 array.
            if (!(listaEntrada.Count == 9)) throw new Exception("Deve haver apenas 9 linhas na planilha!");
            double[,,] mt3D = new double[3, 3, 3]; CLinhaWF linha;
            int idxLinha = 0;
            // The nested loops consume all 9 rows in one pass, so the while loop body runs once.
            // List row 5 lands at slice 1, row 2.
            while (idxLinha < listaEntrada.Count)
                for (int iFatia = 0; iFatia < mt3D.GetLength(0); iFatia++) for (int jLinha = 0; jLinha < mt3D.GetLength(1); jLinha++)
                    {
                        linha = listaEntrada[idxLinha] as CLinhaWF;
                        // Every row needs a non-empty Nome1 and exactly 3 cells. Otherwise the
                        // whole conversion is abandoned.
                        if (string.IsNullOrEmpty(linha.Nome1) || !(linha.Cells.Length == 3)) throw new Exception("Deve haver apenas 3 colunas com dados numéricos na planilha!");
                        for (int kColuna = 0; kColuna < mt3D.GetLength(2); kColuna++) mt3D[iFatia, jLinha, kColuna] = CConverteMistas.ToDouble(linha[kColuna]);
                        idxLinha++;
                    }
            return mt3D;
        }
        #endregion

        #region Propriedades
        public int Linhas { get; set; }
        public int Colunas { get; set; }
        public int Fatias { get; set; }
        public string Nome { get; set; }
        /// <summary>
        /// Ao setar o tamanho, os valores de fatia, coluna e linha são automaticamente corrigidos
        /// </summary>
        public Size3D Size
        {
            get { return size; }
            // Setting Size updates the three counters. Setting Linhas, Colunas or Fatias directly
            // does not update size, so Size can then disagree with them.
            set
            {
                size = value;
                Fatias = size.Fatias;
                Linhas = size.Linhas;
                Colunas = size.Colunas;
            }
        }
        /// <summary>
        /// Fornece o número de voxels por fatia
        /// </summary>
        public int NVoxelsPorFatia { get { return Linhas * Colunas; } }
        /// <summary>
        /// Fornece o número total de voxels
        /// </summary>
        public int NVoxels { get { return Linhas * Fatias * Colunas; } }
        #endregion

        #region Outros Métodos Públicos
        /// <summary>
        /// Obtém a localização atual do parâmetro de entrada
        /// </summary>
        /// <param name="nvoxel">número do voxel</param>
        /// <param name="ilinha">índice da linha</param>
        /// <param name="jcoluna">índice da coluna</param>
        /// <param name="kfatia">índice da fatia</param>
        public void ObtemLinhaColunaFatia(int nvoxel, out int ilinha, out int jcoluna, out int kfatia)
        {
            ilinha = LinhaAtual(nvoxel);
            jcoluna = ColunaAtual(nvoxel);
            kfatia = FatiaAtual(nvoxel);
        }
        /// <summary>
        /// Cria a matriz de dados do tipo de CFantoma
        /// </summary>
        public void CriaEInicializaArrayCFantoma()
        {
            // The first matching type wins. A bare CFantomaBASE reaches the exception.
            if (this is CFantomaBIN) (this as CFantomaBIN).BitArray1D = new BitArray(NVoxels);
            else if (this is CFantomaSGI) (this as CFantomaSGI).Buf1D = new byte[NVoxels];
            else if (this is CFantomaRGB) (this as CFantomaRGB).BufCRGB1D = new RgbColor[NVoxels];
            else if (this is CFantomaSID) (this as CFantomaSID).ListStrDados = new CListString();
            else if (this is CFantomaBitArray) (this as CFantomaBitArray).BufBitArray = new BitArray[NVoxels];
            else throw new Exception("O tipo de CFantoma não está definindo!!!");
        }
        /// <summary>
        /// Preenche o mapa de pixels do CFantoma definido.
        /// As linhas, colunas e fatias do CFantoma devem estar informadas.
        /// </summary>
        /// <param name="NBytesFluxo">Número de bytes do fluxo</param>
        /// <param name="brCFantoma">Parâmetro de entrada</param>
        public void PreencheDadosCFantoma(long NBytesFluxo, BinaryReader brCFantoma)
        {
            // Only these four types are filled here. Any other type, CFantomaSID included, reaches
            // the exception.
            if (this is CFantomaBIN)
            {
                (this as CFantomaBIN).BitArray1D = new BitArray(NVoxels);
                // ReadBytes stops at the end of the stream, so it may return fewer than
                // NBytesFluxo bytes. The BitArray built from it has 8 bits per byte read, so its
                // length follows the byte count, not NVoxels.
                byte[] b = brCFantoma.ReadBytes((int)NBytesFluxo);
                (this as CFantomaBIN).BitArray1D = new BitArray(b);
            }
            else if (this is CFantomaSGI) { (this as CFantomaSGI).Buf1D = new byte[NVoxels]; brCFantoma.Read((this as CFantomaSGI).Buf1D, 0, NVoxels); }
            else if (this is CFantomaRGB)
            {
                (this as CFantomaRGB).BufCRGB1D = new RgbColor[NVoxels]; byte r, g, b; for (int i = 0; i < NVoxels; i++) { r = brCFantoma.ReadByte(); g = brCFantoma.ReadByte(); b = brCFantoma.ReadByte(); (this as CFantomaRGB).BufCRGB1D[i] = new RgbColor(r, g, b); }
            }
            else if (this is CFantomaBitArray) { (this as CFantomaBitArray).BufBitArray = new BitArray[NVoxels]; }
            else throw new Exception("O tipo de CFantoma não está definindo!!!");
        }
        /// <summary>
        /// Fornece o índice linearizado do voxel
        /// </summary>
        /// <param name="ptr3dCLF">Ponto em 3D</param>
        /// <returns>Retorna o índice linearizado do voxel</returns>
        public int VoxelAtual(Point3D ptr3dCLF)
        {
            // X is taken as the slice, Y as the row and Z as the column. The casts truncate toward
            // zero, so 2.9 becomes 2.
            return VoxelAtual((int)ptr3dCLF.X, (int)ptr3dCLF.Y, (int)ptr3dCLF.Z);
        }
        /// <summary>
        /// Fornece o índice linearizado do voxel
        /// </summary>
        /// <param name="f">Índice da fatia</param>
        /// <param name="l">Índice da linha</param>
        /// <param name="c">Índice da coluna</param>
        public int VoxelAtual(int f, int l, int c)
        {
            // Voxels are stored slice by slice, then row by row. With Linhas=4 and Colunas=5,
            // (f=2, l=1, c=3) maps to 2*20 + 1*5 + 3 = 48. FatiaAtual, LinhaAtual and ColunaAtual
            // undo this, so all four must keep the same layout.
            return f * NVoxelsPorFatia + l * Colunas + c;
        }
        /// <summary>
        /// Fornece a fatia atual.
        /// </summary>
        /// <param name="nVoxelAtual">Parâmetro de entrada</param>
        /// <returns>Retorna a fatia atual de um voxel fornecido</returns>
        public int FatiaAtual(int nVoxelAtual)
        {
            // Integer division gives the slice: 48 / 20 = 2. NVoxelsPorFatia must be nonzero, or
            // this throws DivideByZeroException.
            return (int)(nVoxelAtual / NVoxelsPorFatia);
        }
        /// <summary>
        /// Fornece a linha atual.
        /// </summary>
        /// <param name="nVoxelAtual">Parâmetro de entrada</param>
        /// <returns>Retorna a linha atual de um voxel fornecido</returns>
        public int LinhaAtual(int nVoxelAtual)
        {
            // Subtracting the whole slices leaves the offset within the slice, and dividing by
            // Colunas gives the row: (48 - 40) / 5 = 1. Colunas must be nonzero.
            return (nVoxelAtual - FatiaAtual(nVoxelAtual) * NVoxelsPorFatia) / Colunas;
        }
        /// <summary>
        /// Fornece a coluna atual.
        /// </summary>
        /// <param name="nVoxelAtual">Parâmetro de entrada</param>
        /// <returns>Retorna a coluna atual de um voxel fornecido</returns>
        public int ColunaAtual(int nVoxelAtual)
        {
            // What remains after removing whole slices and whole rows is the column: 48 - 40 - 5 =
            // 3.
            return nVoxelAtual - FatiaAtual(nVoxelAtual) * NVoxelsPorFatia - LinhaAtual(nVoxelAtual) * Colunas;
        }
        public void Dispose()
        {
            // Only the name and sizes are cleared. Data buffers held by derived types are left
            // untouched here.
            Nome = null;
            Linhas = 0; Colunas = 0; Fatias = 0; size = default(Size3D);
        }
        #endregion
    }
}
