using ArquivosDeDados;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    /// <summary>
    /// A classe VolumeOfInterest serve apra selecionar um Volume de Interesse (VOI) dentro de um fantoma para se extrair dados pré-definidos.
    /// <para>Nessa primeira versão, a entrada é um Ponto Tridimensional (PTR3D) no 1o. vértice da base do paralelepípedo desejado
    /// e um Tridimensional de Dimensões (SZR3D), que nesse caso possui unidades de voxels, não é um tamanho mundo medido em metros, centímetros,
    /// milímetros, etc.</para>
    /// </summary>
    public class VolumeOfInterest
    {
        public static string
            STRFiltro { get; set; } = "Arquivos VOI (*.voi) | *.voi | Todos os Arquivos (*.*) | *.voi";

        public static string STRExtComPonto { 
            get; 
            set; 
        } = CStringWF.StrExtensaoComPontoFormatoRENVOTRA(EnumImageFormatRENVOTRA.voi);

        /// <summary>
        /// Dados booleanos (1/0) armazenados dentro do volume.
        /// </summary>
        public bool[] VTBoolDados { get; set; } = null;

        /// <summary>
        /// Guarda o id do VOI.
        /// </summary>
        public byte VoiId { get; set; } = 255;

        /// <summary>
        /// Guarda a contagem de voxels pertencentes ao VOI.
        /// </summary>
        public int Contagem { get; set; } = 0;

        public VolumeOfInterest() { }

        /// <summary>
        /// Cria um VOI com nVoxels elementos
        /// </summary>
        /// <param name="xval0">X valor inicial</param>
        /// <param name="yval0">Y valor inicial</param>
        /// <param name="zval0">Z valor inicial</param>
        /// <param name="cxval">Número de colunas</param>
        /// <param name="cyval">Número de linhas</param>
        /// <param name="czval">Número de fatias</param>
        public VolumeOfInterest(int xval0, int yval0, int zval0, int cxval, int cyval, int czval)
        {
            PTR3DLocalizacao = new Point3D(xval0, yval0, zval0);
            VoiDimensions = new Szi3D(cxval, cyval, czval);
            FanDimensions = VoiDimensions;
            PTR3DMax = ObtemPTR3dMax();
        }

        /// <summary>
        /// Cria um VOI com nVoxels elementos
        /// </summary>
        /// <param name="ptr3dLocalizacao">Localização do VOI</param>
        /// <param name="szi3dVoi">Tamanho do VOI</param>
        public VolumeOfInterest(Point3D ptr3dLocalizacao, Szi3D szi3dVoi)
        {
            PTR3DLocalizacao = ptr3dLocalizacao;
            VoiDimensions = szi3dVoi;
            FanDimensions = VoiDimensions;
            PTR3DMax = ObtemPTR3dMax();
        }

        /// <summary>
        /// Cria um VOI com nVoxels elementos
        /// </summary>
        /// <param name="ptr3dLocalizacao">Localização inicial do VOI</param>
        /// <param name="ptr3dMax">Localização final do VOI</param>
        public VolumeOfInterest(Point3D ptr3dLocalizacao, Point3D ptr3dMax)
        {
            PTR3DLocalizacao = ptr3dLocalizacao;
            VoiDimensions = new Szi3D(ptr3dLocalizacao, ptr3dMax);
            FanDimensions = VoiDimensions;
            PTR3DMax = ObtemPTR3dMax();
        }

        /// <summary>
        /// Cria um VOI com nVoxels elementos
        /// </summary>
        /// <param name="ptr3dLocalizacao">Localização inicial do VOI</param>
        /// <param name="szr3dDimensoes">Tamanho do VOI</param>
        public VolumeOfInterest(Point3D ptr3dLocalizacao, System.Windows.Media.Media3D.Size3D szr3dDimensoes) : this(ptr3dLocalizacao, new Szi3D(szr3dDimensoes))
        { }

        /// <summary>
        /// Cria um VOI com nVoxels elementos
        /// </summary>
        /// <param name="ret3d">Rectângulo 3D</param>
        public VolumeOfInterest(Rect3D ret3d) : this(ret3d.Location, ret3d.Size)
        { }

        /// <summary>
        /// Cria um VOI com nVoxels elementos
        /// </summary>
        /// <param name="colecaoPtr3dLocalizacoDimensoes">Coleção da Localização inicial e do tamanho do VOI</param>
        public VolumeOfInterest(CPoint3DCollection colecaoPtr3dLocalizacoDimensoes) : this(colecaoPtr3dLocalizacoDimensoes[0], new Szi3D(colecaoPtr3dLocalizacoDimensoes[1]))
        { }

        public VolumeOfInterest(byte idPreenchimento, Point3D ptr3dLocalizacao, Point3D ptr3dMax) : this(ptr3dLocalizacao, ptr3dMax)
        {
            VoiId = idPreenchimento;
        }

        public VolumeOfInterest(byte idPreenchimento, Szi3D szi3dFan) : this()
        {
            VoiId = idPreenchimento;
            FanDimensions = szi3dFan;
        }

        public VolumeOfInterest(byte idPreenchimento, int contagem, Point3D ptr3dLocalizacao, Point3D ptr3dMax) : this(idPreenchimento, ptr3dLocalizacao, ptr3dMax)
        {
            Contagem = contagem;
        }

        public VolumeOfInterest(byte idPreenchimento, int contagem, bool[] vtboolDados, Point3D ptr3dLocalizacao, Point3D ptr3dMax) : this(idPreenchimento, contagem, ptr3dLocalizacao, ptr3dMax)
        {
            VTBoolDados = new bool[NVoxels];
            for (int a = 0; a < NVoxels; a++) this[a] = vtboolDados[a];
        }

        public VolumeOfInterest(byte idPreenchimento, int contagem, Szi3D szi3dFan, Point3D ptr3dLocalizacao, Point3D ptr3dMax) : this(idPreenchimento, contagem, ptr3dLocalizacao, ptr3dMax)
        {
            FanDimensions = szi3dFan;
            VTBoolDados = new bool[NVoxels];
        }

        public VolumeOfInterest(byte idPreenchimento, int contagem, bool[] vtboolDados, Szi3D szi3dFan, Point3D ptr3dLocalizacao, Point3D ptr3dMax) : this(idPreenchimento, contagem, vtboolDados, ptr3dLocalizacao, ptr3dMax)
        {
            FanDimensions = szi3dFan;
        }

        /// <summary>
        /// Reads a VOI file: one length-prefixed header string of eleven space-separated integers
        /// (the order written by CriaCabecalho), then the voxel bits packed eight per byte.
        /// </summary>
        public VolumeOfInterest(string strNomeCompletoArquivoEntradaVOI)
        {
            BinaryReader br = CListString.CriaLeitorArquivoBinario(strNomeCompletoArquivoEntradaVOI);
            int[] vtInt = CConverteWF.ToArray1DInt(br.ReadString(), CStringMistas.cEspacoBranco);
            // The header order is VOI size, location, phantom size, count, id; changing either
            // side alone misaligns every field.
            VoiDimensions = new Szi3D(vtInt[0], vtInt[1], vtInt[2]);
            PTR3DLocalizacao = new Point3D(vtInt[3], vtInt[4], vtInt[5]);
            FanDimensions = new Szi3D(vtInt[6], vtInt[7], vtInt[8]);
            Contagem = vtInt[9];
            VoiId = (byte)vtInt[10];
            // PTR3DMax is derived only after location and size are set, because ObtemPTR3dMax
            // reads both.
            PTR3DMax = ObtemPTR3dMax();
            Nome = strNomeCompletoArquivoEntradaVOI;
            // Must run after VoiDimensions is set, since the bit buffer is sized from NVoxels.
            PreencheDadosCVoi(ref br);
            br.Close();
        }

        /// <summary>
        /// Cria um VOI completo com a mesma dimensão do Fan.
        /// </summary>
        /// <param name="fanSGI">Dados do Fan SGI.</param>
        public VolumeOfInterest(CFantomaSGI fanSGI)
        {
            PTR3DLocalizacao = new Point3D(0, 0, 0);
            VoiDimensions = fanSGI.Size;
            FanDimensions = VoiDimensions;
            PTR3DMax = ObtemPTR3dMax();
        }

        /// <summary>
        /// Pega um VOI dentro do fantoma usando uma localização (ptr3dLocalizacao) referente ao fantoma.
        /// </summary>
        public VolumeOfInterest(CFantomaSGI fanSGI, byte idVoi, bool bTransferirDados)
        {
            // The minimum starts at the phantom size and the maximum at zero, so the first
            // matching voxel replaces both. If no voxel has idVoi they stay that way and the box
            // comes out inverted.
            PTR3DLocalizacao = new Point3D(fanSGI.Colunas, fanSGI.Linhas, fanSGI.Fatias);
            PTR3DMax = new Point3D(0, 0, 0);
            int rotulo;
            for (int zmin = 0; zmin < fanSGI.Fatias; zmin++)
            {
                for (int ymin = 0; ymin < fanSGI.Linhas; ymin++)
                {
                    for (int xmin = 0; xmin < fanSGI.Colunas; xmin++)
                    {
                        rotulo = fanSGI[zmin, ymin, xmin];
                        if (rotulo == idVoi)
                        {
                            Contagem++;
                            // Grows the bounding box one voxel at a time; PTR3DMax stays inclusive
                            // here.
                            PTR3DLocalizacao = new Point3D(Math.Min(PTR3DLocalizacao.X, xmin), Math.Min(PTR3DLocalizacao.Y, ymin), Math.Min(PTR3DLocalizacao.Z, zmin));
                            PTR3DMax = new Point3D(Math.Max(PTR3DMax.X, xmin), Math.Max(PTR3DMax.Y, ymin), Math.Max(PTR3DMax.Z, zmin));
                        }
                    }
                }
            }
            VoiId = idVoi;
            FanDimensions = fanSGI.Size;
            // Size is taken from the inclusive corners, so it must come after the scan and before
            // NVoxels or the Cmin/CmaxExclusivo bounds are used below.
            VoiDimensions = new Szi3D(PTR3DLocalizacao, PTR3DMax);
            if (bTransferirDados)
            {
                // Voxels are copied only inside the bounding box; local index = phantom index
                // minus the box minimum.
                VTBoolDados = new bool[NVoxels];
                for (int zmin = Fmin; zmin < FmaxExclusivo; zmin++)
                {
                    for (int ymin = Lmin; ymin < LmaxExclusivo; ymin++)
                    {
                        for (int xmin = Cmin; xmin < CmaxExclusivo; xmin++)
                        {
                            if (fanSGI[zmin, ymin, xmin] == VoiId) this[zmin - Fmin, ymin - Lmin, xmin - Cmin] = true;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Pega um VOI dentro do fantoma usando uma localização (ptr3dLocalizacao) referente ao fantoma.
        /// </summary>
        public VolumeOfInterest(CFantomaSGI fan, List<byte> listaByteIdVois)
        {
            // Same bounding-box scan as the single-id constructor, but a voxel counts if its label
            // matches any id in the list. Contagem is not updated here and no voxel data is kept.
            PTR3DLocalizacao = new Point3D(fan.Colunas, fan.Linhas, fan.Fatias);
            PTR3DMax = new Point3D(0, 0, 0);
            int rotulo;
            for (int zmin = 0; zmin < fan.Fatias; zmin++)
            {
                for (int ymin = 0; ymin < fan.Linhas; ymin++)
                {
                    for (int xmin = 0; xmin < fan.Colunas; xmin++)
                    {
                        rotulo = fan[zmin, ymin, xmin];
                        for (int v = 0; v < listaByteIdVois.Count; v++)
                        {
                            if (rotulo == listaByteIdVois[v])
                            {
                                PTR3DLocalizacao = new Point3D(Math.Min(PTR3DLocalizacao.X, xmin), Math.Min(PTR3DLocalizacao.Y, ymin), Math.Min(PTR3DLocalizacao.Z, zmin));
                                PTR3DMax = new Point3D(Math.Max(PTR3DMax.X, xmin), Math.Max(PTR3DMax.Y, ymin), Math.Max(PTR3DMax.Z, zmin));
                            }
                        }
                    }
                }
            }
            VoiDimensions = new Szi3D(PTR3DLocalizacao, PTR3DMax);
            FanDimensions = fan.Size;
        }

        /// <summary>
        /// Localização inicial do VOI.
        /// </summary>
        public Point3D PTR3DLocalizacao { get; set; }

        /// <summary>
        /// Localização máxima do VOI.
        /// </summary>
        public Point3D PTR3DMax { get; set; }

        /// <summary>
        /// Dimensões do VOI.
        /// </summary>
        public Szi3D VoiDimensions { get; set; }

        /// <summary>
        /// Dimensões do Fantoma.
        /// </summary>
        public Szi3D FanDimensions { get; set; }

        /// <summary>
        /// Nome do arquivo que originou o objeto.
        /// </summary>
        public string Nome { get; set; }

        /// <summary>
        /// Retorna o número de linhas.
        /// </summary>
        public int Linhas { get { return VoiDimensions.Linhas; } }
        /// <summary>
        /// Retorna o número de colunas.
        /// </summary>
        public int Colunas { get { return VoiDimensions.Colunas; } }
        /// <summary>
        /// Retorna o número de fatias.
        /// </summary>
        public int Fatias { get { return VoiDimensions.Fatias; } }
        /// <summary>
        /// Obtém o número de elementos.
        /// </summary>
        public int NVoxels { get { return Colunas * Linhas * Fatias; } }

        /// <summary>
        /// Obtém a coluna Mínima.
        /// </summary>
        public int Cmin { get { return (int)PTR3DLocalizacao.X; } }
        /// <summary>
        /// Obtém a linha Mínima.
        /// </summary>
        public int Lmin { get { return (int)PTR3DLocalizacao.Y; } }
        /// <summary>
        /// Obtém a fatia Mínima.
        /// </summary>
        public int Fmin { get { return (int)PTR3DLocalizacao.Z; } }

        /// <summary>
        /// Obtém a coluna Máxima exclusiva.
        /// </summary>
        public int CmaxExclusivo { get { return Cmin + VoiDimensions.Colunas; } }
        /// <summary>
        /// Obtém a coluna Máxima inclusive.
        /// </summary>
        public int CmaxInclusive { get { return CmaxExclusivo - 1; } }
        /// <summary>
        /// Obtém a linha Máxima exclusiva.
        /// </summary>
        public int LmaxExclusivo { get { return Lmin + VoiDimensions.Linhas; } }
        /// <summary>
        /// Obtém a linha Máxima inclusive.
        /// </summary>
        public int LmaxInclusive { get { return LmaxExclusivo - 1; } }
        /// <summary>
        /// Obtém a fatia Máxima exclusiva.
        /// </summary>
        public int FmaxExclusivo { get { return Fmin + VoiDimensions.Fatias; } }
        /// <summary>
        /// Obtém a fatia Máxima inclusive.
        /// </summary>
        public int FmaxInclusive { get { return FmaxExclusivo - 1; } }


        /// <summary>
        /// Prepara dlgSavePilhaAuto do tipo OpenFileDialog para busca de Volumes de Interesse (obtidos a partir de fantomas SGI) e 
        /// cria uma janela de dialogo para localizar esses arquivos de acordo com o STRTituloDlg passado e o indice de filtro de procura. 
        /// O SelecionarMultiplosArquivos deve ser 'true' para selecionar mais de um arquivo de Volume de Interesse. 
        /// No caso de ser igual a 'false', apenas um arquivo pode ser selecionado.
        /// </summary>
        /// <param name="strTituloDlg">Título da janela.</param>
        /// <param name="bSelecaoMultiplosArquivos">Permite a seleção de um ou múltiplos arquivos.</param>
        /// <returns>dlgSavePilhaAuto</returns>
        public static OpenFileDialog CriaOpenFileDialogVOI(string strTituloDlg, bool bSelecaoMultiplosArquivos)
        {
            // Filter index 2 picks the second entry of STRFiltro (file dialog filter indices start
            // at 1).
            return CriaOpenFileDialogVOI(
                  string.IsNullOrEmpty(strTituloDlg) ? "Abrir uma Pilha SGI de Imagens..." : strTituloDlg,
                  2,
                  bSelecaoMultiplosArquivos);
        }

        /// <summary>
        /// Prepara dlgSavePilhaAuto do tipo OpenFileDialog para busca de Volumes de Interesse (obtidos a partir de fantomas SGI) e 
        /// cria uma janela de dialogo para localizar esses arquivos de acordo com o STRTituloDlg passado e o indice de filtro de procura. 
        /// O SelecionarMultiplosArquivos deve ser 'true' para selecionar mais de um arquivo de Volume de Interesse. 
        /// No caso de ser igual a 'false', apenas um arquivo pode ser selecionado.
        /// </summary>
        /// <param name="strTituloDlg">Título da janela.</param>
        /// <param name="indiceFiltro">Índice do filtro.</param>
        /// <param name="bSelecaoMultiplosArquivos">Permite a seleção de um ou múltiplos arquivos.</param>
        /// <returns>dlgSavePilhaAuto</returns>
        public static OpenFileDialog CriaOpenFileDialogVOI(string strTituloDlg, int indiceFiltro, bool bSelecaoMultiplosArquivos)
        {
            OpenFileDialog dlgSavePilhaAuto = new OpenFileDialog
            {
                Title = strTituloDlg,
                DefaultExt = STRExtComPonto,
                Filter = STRFiltro,
                FilterIndex = indiceFiltro,
                Multiselect = bSelecaoMultiplosArquivos
            };

            return dlgSavePilhaAuto;
        }

        /// <summary>
        /// Executa Open Dialog para receber as strings relacionadas ao caminho do(s) arquivo(s) do(s) VOI(s).
        /// </summary>
        /// <param name="strTituloOpen">Título da janela.</param>
        /// <returns>O string do caminho e o(s) arquivo(s) do(s) VOI(s).</returns>
        public static string[] ObtemNomesCompletosArquivosVOI_Open(string strTituloOpen)
        {
            string[] arrayNomeArquivos = null;
            OpenFileDialog dlgOpenPilhaAuto = CriaOpenFileDialogVOI(strTituloOpen, true);
            // Returns null when the user cancels. The dialog is released only on the OK path.
            if (dlgOpenPilhaAuto.ShowDialog() == DialogResult.OK)
            {
                arrayNomeArquivos = dlgOpenPilhaAuto.FileNames;
                CForm.LiberaEAnula(dlgOpenPilhaAuto);
            }
            return arrayNomeArquivos;
        }

        /// <summary>
        /// Cria o Cabeçalho do arquivo
        /// </summary>
        /// <returns></returns>
        public string CriaCabecalho()
        {
            // Field order here is the file contract read by the string constructor: columns, rows,
            // slices, X, Y, Z, phantom columns, rows, slices, count, id.
            string strCabecalho = string.Format(
                  "{0} {1} {2} {3} {4} {5} {6} {7} {8} {9} {10}",
                  Colunas.ToString(),
                  Linhas.ToString(),
                  Fatias.ToString(),
                  PTR3DLocalizacao.X.ToString(),
                  PTR3DLocalizacao.Y.ToString(),
                  PTR3DLocalizacao.Z.ToString(),
                  FanDimensions.Colunas.ToString(),
                  FanDimensions.Linhas.ToString(),
                  FanDimensions.Fatias.ToString(),
                  Contagem.ToString(),
                  VoiId.ToString()
                  );
            return strCabecalho;
        }

        /// <summary>
        /// Escreve os dados originados de um objeto VOI no arquivo Nome de extensão *.VOI
        ///
        /// </summary>
        public void WriteVOI()
        {
            // Writes to the file path held in Nome, so Nome must be set first.
            BinaryWriter bw = CListString.CriaEscritorArquivoBinario(Nome);
            bw.Write(CriaCabecalho());

            // Cria um array de bytes para armazenar os 8 bits em um byte AND vice-versa.
            byte[] byteArray = CConverteWF.ToArray1DByte_ByteAByte(new BitArray(VTBoolDados));

            // Salva os elementos booleanos em vez de 0 ou 1.
            for (int i = 0; i < byteArray.Length; i++) bw.Write(byteArray[i]);
            // Flush and Close both run here, which finishes the file. WriteToListCVoi only
            // flushes, so the caller keeps ownership of its writer.
            bw.Flush();
            bw.Close();
        }

        /// <summary>
        /// Escreve os dados na Lista de VOIs populada.
        ///
        /// </summary>
        /// <param name="bw"></param>
        public void WriteToListCVoi(ref BinaryWriter bw)
        {
            //Escreve as dimensões:
            bw.Write(Convert.ToInt16(Colunas));
            // Sizes and positions are written as Int16, so each must lie between -32768 and 32767,
            // or Convert.ToInt16 throws OverflowException.
            bw.Write(Convert.ToInt16(Linhas));
            bw.Write(Convert.ToInt16(Fatias));

            //Escreve a localização inicial no fantoma:
            bw.Write(Convert.ToInt16(PTR3DLocalizacao.X));
            bw.Write(Convert.ToInt16(PTR3DLocalizacao.Y));
            bw.Write(Convert.ToInt16(PTR3DLocalizacao.Z));

            //Escreve a contagem do número de voxels (int) e o rótulo do VOI (byte).
            bw.Write(Contagem);
            // Count is written as Int32 and the id as a single byte, after the six Int16 values.
            // The header is therefore 6*2 + 4 + 1 = 17 bytes before the packed bits.
            bw.Write(VoiId);

            // Cria um array de bytes para armazenar os 8 bits em um byte AND vice-versa.
            byte[] byteArray = CConverteWF.ToArray1DByte_ByteAByte(new BitArray(VTBoolDados));

            // Salva os elementos booleanos em vez de 0 ou 1.
            for (int i = 0; i < byteArray.Length; i++) bw.Write(byteArray[i]);
            bw.Flush();
        }

        /// <summary>
        /// Escreve os dados originados de um objeto SGI em um array de 3 dimensões [F,L,C].
        ///
        /// </summary>
        /// <param name="bufBoolFundoExterno"></param>
        public void ToArray3DBytes(out bool[,,] bufBoolFundoExterno)
        {
            // The buffer uses the same [slice, row, column] order as the indexer, sized to the VOI
            // rather than the phantom.
            bufBoolFundoExterno = new bool[Fatias, Linhas, Colunas];
            for (int k = 0; k < Fatias; k++)
                for (int i = 0; i < Linhas; i++)
                    for (int j = 0; j < Colunas; j++)
                        if (this[k, i, j]) bufBoolFundoExterno[k, i, j] = true;
        }

        /// <summary>
        /// Escreve os dados originados de um objeto SGI em um arquivo strNomeCompletoArquivoVOI_Saida de extensão *.SGI
        /// </summary>
        /// <param name="strNomeCompletosArquivosEntradaSGI">CaminhoCompleto\Diretorio\Arquivo.Extensao</param>
        /// <param name="fanSGI">Fantoma.</param>
        public void ToCFantomaSGI(string strNomeCompletosArquivosEntradaSGI, ref CFantomaSGI fanSGI)
        {
            // The phantom size is taken from fanSGI before any offsets are computed, because
            // VoxelAtualFan uses FanDimensions.
            BinaryReader br = CListString.CriaLeitorArquivoBinario(strNomeCompletosArquivosEntradaSGI);
            FanDimensions = fanSGI.Size;
            int startOffSet = VoxelAtualFan(PTR3DLocalizacao);
            // The SGI file starts with three Int32 sizes (12 bytes), so file byte position p holds
            // phantom voxel p - 12.
            int contaSeCombina = 12;
            // Skips the header plus every voxel before the VOI start. For example, a start offset
            // of 500 reads and discards 512 bytes.
            byte[] arrayBy = new byte[startOffSet + contaSeCombina];
            br.Read(arrayBy, 0, arrayBy.Length);
            int n = 0;
            int inicio = arrayBy.Length;
            int final = VoxelAtualFan(PTR3DMax);
            byte by;
            byte rotuloVOI = VoiId;
            // Walks linear phantom indices from the VOI start to its max corner. This covers whole
            // rows and slices between them, so the label test is what keeps foreign voxels out.
            while (inicio - contaSeCombina <= final)
            {
                by = br.ReadByte();
                // Only empty (zero) phantom voxels that carry this VOI's label in the file are
                // written, so existing labels are never overwritten.
                if (by != 0 && fanSGI[inicio - contaSeCombina] == 0 && by == rotuloVOI)
                {
                    fanSGI[inicio - contaSeCombina] = by;
                    n++;
                    // Stops once Contagem voxels have been placed, so Contagem must already hold
                    // the expected total.
                    if (n == Contagem) break;
                }
                inicio++;
                // Guards against running past the phantom's last voxel.
                if (inicio - contaSeCombina == fanSGI.NVoxels) break;
            }
            br.Close();
        }

        /// <summary>
        /// Escreve os dados originados de um objeto VOI em um objeto de mesma dimensão CFantomaBIN.
        /// 
        /// </summary>
        public CFantomaBIN ToCFantomaVoiBIN()
        {
            // Requires VTBoolDados to hold at least VoiDimensions' voxel count. The copy is linear
            // because both use the same slice-row-column order.
            CFantomaBIN fanBIN = new CFantomaBIN(VoiDimensions);
            for (int n = 0; n < fanBIN.NVoxels; n++) fanBIN[n] = VTBoolDados[n];
            return fanBIN;
        }

        /// <summary>
        /// Escreve os dados originados de um objeto VOI em um objeto de mesma dimensão CFantomaSGI.
        /// 
        /// </summary>
        public CFantomaSGI ToCFantomaVoiSGI()
        {
            CFantomaSGI fanSGI = new CFantomaSGI(VoiDimensions);
            // Voxels outside the VOI stay at the new phantom's default value; only set voxels get
            // VoiId.
            for (int n = 0; n < fanSGI.NVoxels; n++) if (VTBoolDados[n]) fanSGI[n] = VoiId;
            return fanSGI;
        }

        /// <summary>
        /// Escreve os dados originados de um objeto VOI em um objeto de mesma dimensão CFantomaSGI.
        /// 
        /// </summary>
        public CFantomaSGI ToCFantomaSGI(Szi3D szi3dFan)
        {
            // Returns null when the stored phantom size differs from the requested one, so callers
            // must check for null.
            if (FanDimensions != szi3dFan) return null;
            CFantomaSGI fanSGI = new CFantomaSGI(szi3dFan);
            // Inclusive bounds here match the exclusive bounds used elsewhere (Max inclusive =
            // Exclusive - 1).
            for (int kFatia = Fmin; kFatia <= FmaxInclusive; kFatia++)
            {
                for (int iLinha = Lmin; iLinha <= LmaxInclusive; iLinha++)
                {
                    for (int jColuna = Cmin; jColuna <= CmaxInclusive; jColuna++)
                        if (this[kFatia - Fmin, iLinha - Lmin, jColuna - Cmin])
                            fanSGI[kFatia, iLinha, jColuna] = VoiId;
                }
            }
            return fanSGI;
        }

        /// <summary>
        /// Escreve os dados originados de CPoint3D em um lista de objetos VOI.
        /// 
        /// </summary>
        /// <param name="vtptr3dLocalizacao">Coleção de Localizações iniciais na imagem digital.</param>
        /// <param name="vtptr3dMax">Coleção de Localizações finais na imagem digital.</param>
        /// <param name="vtptiIdsContagens"></param>
        public static List<VolumeOfInterest> ToListVoi(System.Drawing.Point[] vtptiIdsContagens, Point3D[] vtptr3dLocalizacao, Point3D[] vtptr3dMax)
        {
            List<VolumeOfInterest> listaVoi = new List<VolumeOfInterest>();
            // All three arrays are indexed in step; each point's X is the id (cast to byte,
            // keeping only the low 8 bits) and its Y is the count.
            for (int i = 0; i < vtptr3dLocalizacao.Length; i++) 
                listaVoi.Add(new VolumeOfInterest((byte)vtptiIdsContagens[i].X, vtptiIdsContagens[i].Y, vtptr3dLocalizacao[i], vtptr3dMax[i]));
            return listaVoi;
        }

        /// <summary>
        /// Obtém o ponto tridimensional correspondente a última posição válida do VOI em relação a imagem digital.
        ///
        /// </summary>
        /// <returns>Retorna ptr3dMax.</returns>
        public Point3D ObtemPTR3dMax()
        {
            // Inclusive far corner: location + size - 1. For example, location (10,20,5) with size
            // (4,3,2) gives (13,22,6).
            return new Point3D(PTR3DLocalizacao.X + VoiDimensions.Colunas - 1, PTR3DLocalizacao.Y + VoiDimensions.Linhas - 1, PTR3DLocalizacao.Z + VoiDimensions.Fatias - 1);
        }

        /// <summary>
        /// Obtém o número de voxels contidos no VOI.
        ///
        /// </summary>

        public void ObtemContagemVOI()
        {
            Contagem = 0;
            // Recounts from the stored bits; Contagem is fully recomputed rather than adjusted.
            for (int n = 0; n < NVoxels; n++) if (VTBoolDados[n]) Contagem++;
        }

        /// <summary>
        /// Obtém o número de voxels contidos no VOI.
        ///
        /// </summary>

        public void ObtemContagemSGI(CFantomaSGI fanSGI)
        {
            Contagem = 0;
            // Sets matching voxels to true but never clears others, so VTBoolDados must already be
            // allocated and should start clear for the count to match the bits.
            for (int kFatia = Fmin; kFatia < FmaxExclusivo; kFatia++)
                for (int iLinha = Lmin; iLinha < LmaxExclusivo; iLinha++)
                    for (int jColuna = Cmin; jColuna < CmaxExclusivo; jColuna++)
                        if (fanSGI[kFatia, iLinha, jColuna] == VoiId) { this[kFatia - Fmin, iLinha - Lmin, jColuna - Cmin] = true; Contagem++; }
        }

        /// <summary>
        /// Obtém os Pontos 3D de inicio e fim do VOI.
        ///
        /// </summary>
        /// <param name="ptr3dLocalizacaoFinal">Localização final.</param>
        /// <returns>Localização inicial.</returns>
        public Point3D ObtemLocalizacoesInicialEFinal(out Point3D ptr3dLocalizacaoFinal)
        {
            Point3D ptr3dLocalizacaoInicial = PTR3DLocalizacao;
            ptr3dLocalizacaoFinal = new Point3D(
                  ptr3dLocalizacaoInicial.X + VoiDimensions.Colunas - 1,
                  ptr3dLocalizacaoInicial.Y + VoiDimensions.Linhas - 1,
                  ptr3dLocalizacaoInicial.Z + VoiDimensions.Fatias - 1);
            return ptr3dLocalizacaoInicial;
        }

        /// <summary>
        /// Obtém a contagem o número de voxels dos VOIs em um array.
        ///
        /// </summary>
        /// <param name="listaVoi">Lista de VOIs.</param>
        /// <returns>Lista de contagens de cada VOI.</returns>
        public static int[] ObtemContagens(List<VolumeOfInterest> listaVoi)
        {
            int[] vtiContagens = new int[listaVoi.Count];
            for (int n = 0; n < vtiContagens.Length; n++) vtiContagens[n] = listaVoi[n].Contagem;
            return vtiContagens;
        }

        /// <summary>
        /// Each geometry level includes the ones before it: points, then lines, then planes, then
        /// the filled volume. The early exits are what stop at the requested level.
        /// </summary>
        public static void Voxelizacao_PontosRetasPlanosVolumesVOI(char cSeparadorGeral, EnumGeometria enumGeometria, int rotuloMinFacesAtual, double arestaVoxel, CPoint3DCollection colecaoPtr3dVerticesOrgao, CListString listaStrIdsFaces, Point[] vtptr2d_X01_Y23_Z45, ref VolumeOfInterest voiOrgaoAtual)
        {
            voiOrgaoAtual.Voxelizacao_AdicionaPontos(colecaoPtr3dVerticesOrgao, vtptr2d_X01_Y23_Z45);
            if (enumGeometria != EnumGeometria.Pontos)
            {
                voiOrgaoAtual.Voxelizacao_AdicionaRetas(cSeparadorGeral, rotuloMinFacesAtual, arestaVoxel, colecaoPtr3dVerticesOrgao, listaStrIdsFaces, vtptr2d_X01_Y23_Z45);
                if (enumGeometria != EnumGeometria.Retas)
                {
                    voiOrgaoAtual.Voxelizacao_AdicionaPlanos(cSeparadorGeral, rotuloMinFacesAtual, arestaVoxel, colecaoPtr3dVerticesOrgao, listaStrIdsFaces, vtptr2d_X01_Y23_Z45);
                    if (enumGeometria != EnumGeometria.Planos)
                        voiOrgaoAtual.Voxelizacao_AdicionaVolumesVOI3D(70);
                }
            }
        }

        /// <summary>
        /// Adiciona novos Pontos ao Voi já criado a partir do ptr3dMalha dos vértices de uma CPoint3DCollection, um vetor de pontos correspondentes aos vértices do órgão.
        ///
        /// </summary>
        /// <param name="colecaoPtr3dVerticesOrgao">Coleção dos pontos 3D dos vértices do órgão / face, em mm.</param>
        /// <param name="vtptr2d_X01_Y23_Z45">Vetor dos pontos dos vértices do órgão,.</param>
        public void Voxelizacao_AdicionaPontos(CPoint3DCollection colecaoPtr3dVerticesOrgao, Point[] vtptr2d_X01_Y23_Z45)
        {
            // Transforma os pontos do Órgão do Mundo (mm) para Posição dos Voxels.
            CPoint3DCollection ptrBColl = colecaoPtr3dVerticesOrgao.ToCPoint3DCollection_MundoParaVoxel(vtptr2d_X01_Y23_Z45, out Point3D ptr3dLocalizacao, out Point3D ptr3dMax);
            // Redefine os valores das variáveis do voiGeometriaOrgao.
            PTR3DLocalizacao = ptr3dLocalizacao;
            PTR3DMax = ptr3dMax;
            VoiDimensions = new Szi3D(PTR3DLocalizacao, PTR3DMax);
            // Reallocation discards previous data. Contagem is not reset, so it keeps adding to
            // its earlier value.
            VTBoolDados = new bool[NVoxels];
            for (int i = 0; i < ptrBColl.Count; i++)
            {
                Point3D ptr3dLoc = ptrBColl[i];
                // Converts phantom voxel coordinates to local VOI indices by subtracting the box
                // minimum.
                int nFatias = (int)(ptr3dLoc.Z - Fmin);
                int nLinhas = (int)(ptr3dLoc.Y - Lmin);
                int nColunas = (int)(ptr3dLoc.X - Cmin);
                if (!this[nFatias, nLinhas, nColunas])
                {
                    // Atualizo os valores apenas se o voxel da coordenada estiver desligado
                    this[nFatias, nLinhas, nColunas] = true;
                    Contagem++;
                }
            }
        }

        /// <summary>
        /// Adiciona novos Pontos ao Voi já criado a partir dos pontos da reta contida no plano do Órgão / Face, faces do plano do túmulo, usados na voxelização das geometrias retas.
        ///
        /// </summary>
        /// <param name="cSeparadorGeral">Caractere separador dos <see cref="strItems"/> individuais de <see cref="strLinha"/>.
        /// <para>Padrão = @":" == <see cref="CStringWF.cSeparadorGeral"/> == <see cref="CConvertePrimitivosWF.cSeparadorGeral"/>.</para></param>
        /// <param name="rotuloMinFacesAtual">Rótulo mínimo das faces do órgão atual.</param>
        /// <param name="arestaVoxel">Tamanhos dos lados dos voxels.</param>
        /// <param name="colecaoPtr3dVerticesOrgao">Coleção dos pontos 3D dos vértices do órgão / face, em mm.</param>
        /// <param name="listStrIdsFaces">Strings com os Ids das faces do órgão atual.</param>
        /// <param name="vtptr2d_X01_Y23_Z45">Vetor dos pontos dos vértices do órgão,.</param>
        public void Voxelizacao_AdicionaRetas(char cSeparadorGeral, int rotuloMinFacesAtual, double arestaVoxel, CPoint3DCollection colecaoPtr3dVerticesOrgao, CListString listStrIdsFaces, Point[] vtptr2d_X01_Y23_Z45)
        {
            // Each entry in listStrIdsFaces is a separator-delimited list of vertex ids for one
            // face.
            for (int i = 0; i < listStrIdsFaces.Count; i++)
            {
                // Obtém a face processada no plano do tumulo.
                CPoint3DCollection colecaoPtr3dFace = CFantomaSGI.ObtemColecaoPtr3dContornoFace(rotuloMinFacesAtual, arestaVoxel, colecaoPtr3dVerticesOrgao, CConverteWF.ToListInt(cSeparadorGeral, listStrIdsFaces[i]));
                // Adiciona os voxels não alinhados ao longo dos pontos do contorno do órgão.
                AdicionaDados(colecaoPtr3dFace, vtptr2d_X01_Y23_Z45);
            }
        }

        /// <summary>
        /// Adiciona novos Pontos ao Voi já criado a partir dos pontos do plano do Órgão / Face, faces do plano do túmulo, usados na voxelização das geometrias de face.
        ///
        /// </summary>
        /// <param name="cSeparadorGeral">Caractere separador dos <see cref="strItems"/> individuais de <see cref="strLinha"/>.
        /// <para>Padrão = @":" == <see cref="CStringWF.cSeparadorGeral"/> == <see cref="CConvertePrimitivosWF.cSeparadorGeral"/>.</para></param>
        /// <param name="rotuloMinFacesAtual">Rótulo mínimo das faces do órgão atual.</param>
        /// <param name="arestaVoxel">Tamanhos dos lados dos voxels.</param>
        /// <param name="colecaoPtr3dVerticesOrgao">Coleção dos pontos 3D dos vértices do órgão / face, em mm.</param>
        /// <param name="listStrIdsFaces">Strings com os Ids das faces do órgão atual.</param>
        /// <param name="vtptr2d_X01_Y23_Z45">Vetor dos pontos dos vértices do órgão,.</param>
        public void Voxelizacao_AdicionaPlanos(char cSeparadorGeral, int rotuloMinFacesAtual, double arestaVoxel, CPoint3DCollection colecaoPtr3dVerticesOrgao, CListString listStrIdsFaces, Point[] vtptr2d_X01_Y23_Z45)
        {
            for (int i = 0; i < listStrIdsFaces.Count; i++)
            {
                List<int> listIdsFace = CConverteWF.ToListInt(cSeparadorGeral, listStrIdsFaces[i]);
                CPoint3DCollection colecaoPtr3dFace = CFantomaSGI.ObtemColecaoPtr3dContornoFace(rotuloMinFacesAtual, arestaVoxel, colecaoPtr3dVerticesOrgao, listIdsFace);
                // Faces with fewer than two contour points have no edge to rasterize and are
                // skipped.
                if (colecaoPtr3dFace != null && colecaoPtr3dFace.Count > 1)
                {
                    // Each returned point is a pair of indices into the face contour; X is the
                    // start and Y the end of one segment.
                    List<System.Drawing.Point> listPtiUnivocos = CFantomaSGI.ObtemListaPontosIJUnivocos(arestaVoxel, colecaoPtr3dFace);
                    for (int v = 0; v < listPtiUnivocos.Count; v++)
                    {
                        int iPonto0 = listPtiUnivocos[v].X;
                        int iPonto1 = listPtiUnivocos[v].Y;
                        Point3D ptr3di = colecaoPtr3dFace[iPonto0];
                        Point3D ptr3df = colecaoPtr3dFace[iPonto1];
                        AdicionaVoxelsAlinhados(arestaVoxel, ptr3di, ptr3df, vtptr2d_X01_Y23_Z45);
                    }
                }
            }
        }

        #region região de planos inclinados

        public void AdicionaSementesAPartirDasFaces(byte idFundoVelho, byte idFundoNovo, ref CFantomaSGI fanvoiSGI)
        {
            int previousLinha, lastFatiaNtlIncluidoArray, lastColunaNtlIncluidoArray;
            // The step is the distance from the first to the last index, so the row loop visits
            // only the first and last rows. Math.Max(1, …) keeps the step positive when the size
            // is 1, so the loop still ends.
            previousLinha = Math.Max(1, Linhas - 1);
            lastFatiaNtlIncluidoArray = Math.Max(1, Fatias - 1);
            lastColunaNtlIncluidoArray = Math.Max(1, Colunas - 1);
            //Convertendo as faces:
            //COMEÇA VARRENDO A 1a face de face F = 0, ou seja, 
            for (int kFatia = 0; kFatia < Fatias; kFatia++)
                for (int iLinha = 0; iLinha < Linhas; iLinha += previousLinha)
                    for (int jColuna = 0; jColuna < Colunas; jColuna++)
                        if (fanvoiSGI[kFatia, iLinha, jColuna] == idFundoVelho)
                            fanvoiSGI[kFatia, iLinha, jColuna] = idFundoNovo;
            //TERMINOU de varrer as Ns Linhas da primeira coluna, ou seja, face F = 0.

            //COMEÇA VARRENDO A 1a linha de fatia I = 0, ou seja, 
            for (int kFatia = 0; kFatia < Fatias; kFatia++)
                for (int iLinha = 0; iLinha < Linhas; iLinha++)
                    for (int jColuna = 0; jColuna < Colunas; jColuna += lastColunaNtlIncluidoArray)
                        if (fanvoiSGI[kFatia, iLinha, jColuna] == idFundoVelho)
                            fanvoiSGI[kFatia, iLinha, jColuna] = idFundoNovo;
            //TERMINOU a faces de fatias sobre a 1a linha de fatia I = 0.

            //COMEÇA VARRENDO A 1a fatia de fatia K = 0, ou seja, 
            for (int kFatia = 0; kFatia < Fatias; kFatia += lastFatiaNtlIncluidoArray)
                for (int iLinha = 0; iLinha < Linhas; iLinha++)
                    for (int jColuna = 0; jColuna < Colunas; jColuna++)
                        if (fanvoiSGI[kFatia, iLinha, jColuna] == idFundoVelho)
                            fanvoiSGI[kFatia, iLinha, jColuna] = idFundoNovo;
            //TERMINOU a 1a fatia de fatia K = 0.
        }


        /// <summary>
        /// Adiciona as sementes em todas linhas(esq e dir) e colunas(inf e sup)
        ///
        /// </summary>
        /// <param name="idFundoVelho"></param>
        /// <param name="idFundoNovo"></param>
        /// <param name="xmin"></param>
        /// <param name="ymin"></param>
        /// <param name="xmax"></param>
        /// <param name="ymax"></param>
        /// <param name="mtBytes"></param>
        public void AdicionaSementesAPartirDosLados(byte idFundoVelho, byte idFundoNovo, int xmin, int ymin, int xmax, int ymax, ref byte[,] mtBytes)
        {
            // Step = span between first and last index, so only the two border rows and then the
            // two border columns of the window are visited; the Math.Max keeps the step at least 1
            // for a span of 0.
            int lastLinhaIncluido, lastColunaIncluido;
            lastLinhaIncluido = Math.Max(1, ymax - ymin);
            lastColunaIncluido = Math.Max(1, xmax - xmin);
            //V1: Convertendo os 4 lados:
            //COMEÇA VARRENDO A 1a LINHA ()
            for (int iLinha = ymin; iLinha <= ymax; iLinha += lastLinhaIncluido)
                for (int jColuna = xmin; jColuna <= xmax; jColuna++)
                    if (mtBytes[iLinha, jColuna] == idFundoVelho)
                        mtBytes[iLinha, jColuna] = idFundoNovo;
            //TERMINOU Ns Linhas

            //COMEÇA VARRENDO OS Colunas
            for (int iLinha = ymin; iLinha <= ymax; iLinha++)
                for (int jColuna = xmin; jColuna <= xmax; jColuna += lastColunaIncluido)
                    if (mtBytes[iLinha, jColuna] == idFundoVelho)
                        mtBytes[iLinha, jColuna] = idFundoNovo;
            //TERMINOU dos Colunas
        }
        #endregion

        /// <summary>
        ///  Memoriza na matriz de bools bufBoolFundoExterno true se equivalente VOI por:
        ///  <para>Preenche os seis lados do plano externo do objeto com true</para>
        /// </summary>
        public void AdicionaSementesTrueAPartirDasFaces(ref bool[,,] bufBoolFundoExterno)
        {
            // Marks the six outer faces of the box as exterior: for each axis, only index 0 and
            // the last index are visited. A size of 1 gives step 1, so that single layer is
            // visited once.
            int previousIndiceFatia = Math.Max(1, Fatias - 1);
            int previousIndiceLinha = Math.Max(1, Linhas - 1);
            int previousIndiceColuna = Math.Max(1, Colunas - 1);
            //Convertendo as faces:
            //COMEÇA VARRENDO A 1a face do eixo Z = 0, ou seja, 
            for (int kFatia = 0; kFatia < Fatias; kFatia += previousIndiceFatia)
                for (int iLinha = 0; iLinha < Linhas; iLinha++)
                    for (int jColuna = 0; jColuna < Colunas; jColuna++)
                        if (!bufBoolFundoExterno[kFatia, iLinha, jColuna])
                            bufBoolFundoExterno[kFatia, iLinha, jColuna] = true;
            //TERMINOU

            //COMEÇA VARRENDO A 1a face do eixo Y = 0, ou seja, 
            for (int kFatia = 0; kFatia < Fatias; kFatia++)
                for (int iLinha = 0; iLinha < Linhas; iLinha += previousIndiceLinha)
                    for (int jColuna = 0; jColuna < Colunas; jColuna++)
                        if (!bufBoolFundoExterno[kFatia, iLinha, jColuna])
                            bufBoolFundoExterno[kFatia, iLinha, jColuna] = true;
            //TERMINOU

            //COMEÇA VARRENDO A 1a face do eixo X = 0, ou seja, 
            for (int kFatia = 0; kFatia < Fatias; kFatia++)
                for (int iLinha = 0; iLinha < Linhas; iLinha++)
                    for (int jColuna = 0; jColuna < Colunas; jColuna += previousIndiceColuna)
                        if (!bufBoolFundoExterno[kFatia, iLinha, jColuna])
                            bufBoolFundoExterno[kFatia, iLinha, jColuna] = true;
            //TERMINOU
        }

        public void TrocaFundoExterno_Fantoma_RENVOTRA(ref bool[,,] bufBoolFundoExterno)
        {
            // Seeds must come first: the spreading below only grows from voxels that are already
            // true.
            AdicionaSementesTrueAPartirDasFaces(ref bufBoolFundoExterno);
            bool continuaPropagando = true;
            int nvizinhosfundoexterno;
            int nvizinhostotal;
            while (continuaPropagando)
            {
                //Existe a possibilidade de SF possuir Zero voxels que precisem ter o fundo trocado FE --> SF, mas precisa-se do valor default = 'true' 
                //que ele assume antes de entrar no laço DO para poder propagar ao mesmo tempo a contaminação para outros voxels.
                if (continuaPropagando) continuaPropagando = false;
                for (int kFatia = 0; kFatia < Fatias; kFatia++)
                {
                    for (int iLinha = 0; iLinha < Linhas; iLinha++)
                    {
                        for (int jColuna = 0; jColuna < Colunas; jColuna++)
                        {
                            if (!bufBoolFundoExterno[kFatia, iLinha, jColuna])
                            {
                                // Called with this VOI's bits and the exterior buffer: the first
                                // count is neighbours in the VOI that are true (surface voxels),
                                // the second is exterior neighbours that are true.
                                ContaVizinhos27(true, iLinha, jColuna, kFatia, bufBoolFundoExterno, out nvizinhosfundoexterno, out nvizinhostotal);
                                // Worked reading: an unmarked voxel becomes exterior when its true
                                // surface-voxel neighbours exceed its exterior neighbours by more
                                // than 4. For example, 10 versus 5 marks it, 9 versus 5 does not.
                                if (nvizinhostotal > nvizinhosfundoexterno + 4)
                                {
                                    bufBoolFundoExterno[kFatia, iLinha, jColuna] = true;
                                    if (!continuaPropagando) continuaPropagando = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Preenche o interior do VOI a partir do fundo externo e expande os voxels conforme o percentual percIdVoi de vizinhos pertencentes ao VOI.
        ///
        /// </summary>
        /// <param name="percIdVoi">Percentual de vizinhos do VOI usado na expansão.</param>
        public void Voxelizacao_AdicionaVolumesVOI3D(double percIdVoi)
        {
            // Starts from a copy of the surface bits so that surface voxels are never flagged as
            // exterior background.
            ToArray3DBytes(out bool[,,] bufBoolFundoExterno);

            #region Preenchendo de volumes do VOI com fundo externo
            //Preenche bufBoolFundoExterno começando pelas faces, vértices, arestas, linhas e colunas do fantoma:            
            TrocaFundoExterno_Fantoma_RENVOTRA(ref bufBoolFundoExterno);

            //Preenche os booleanos da classe com o complemento de bufBoolFundoExterno:
            for (int kFatia = 0; kFatia < Fatias; kFatia++)
                for (int iLinha = 0; iLinha < Linhas; iLinha++)
                    for (int jColuna = 0; jColuna < Colunas; jColuna++)
                        if (!bufBoolFundoExterno[kFatia, iLinha, jColuna])
                            if (!this[kFatia, iLinha, jColuna]) this[kFatia, iLinha, jColuna] = true;
            #endregion

            //Faz a expansão de voxels considerando a influência pelo parâmetro percIdVoi:
            int contaVizinhosVOI, contaVizinhosTotal;
            // This expansion reads voxels it has just set in the same sweep, so the result depends
            // on the sweep order (slice, then row, then column).
            for (int kFatia = 0; kFatia < Fatias; kFatia++)
                for (int iLinha = 0; iLinha < Linhas; iLinha++)
                    for (int jColuna = 0; jColuna < Colunas; jColuna++)
                        if (!this[kFatia, iLinha, jColuna])
                        {
                            contaVizinhosVOI = ContaVizinhosVOI27(true, iLinha, jColuna, kFatia, out contaVizinhosTotal);
                            // A voxel joins when its VOI neighbours exceed percIdVoi percent of
                            // its in-bounds neighbours. Edge voxels have fewer than 26 neighbours,
                            // so the threshold scales down.
                            if (contaVizinhosVOI > CEstatistica.ValorCorrespondenteAPercentual(percIdVoi, contaVizinhosTotal))
                                this[kFatia, iLinha, jColuna] = true;
                        }

            // Contagem is rebuilt from the bits because the fill and expansion change voxels
            // without counting them.
            ObtemContagemVOI();
            bufBoolFundoExterno = null;
        }

        /// <summary>
        /// Obtém a reamostragem XYZ do volume de interesse.
        ///
        /// </summary>
        /// <param name="szi3dVoiReamostragem">Tamanho do volume de interesse após a reamostragem.</param>
        /// <returns>Retorna o volume de interesse.</returns>
        public VolumeOfInterest ReamostragemXYZ(Szi3D szi3dVoiReamostragem)
        {
            CFantomaBIN fanBINVoi = ToCFantomaVoiBIN();
            CFantomaBIN fanBINVoiReamostrado = CFantomaBIN.ReamostragemXYZ(new Point3D(szi3dVoiReamostragem.Colunas, szi3dVoiReamostragem.Linhas, szi3dVoiReamostragem.Fatias), fanBINVoi);
            // The resampled VOI keeps only its size. Location, id, phantom size and count stay at
            // their defaults.
            VolumeOfInterest voiReamostrado = new VolumeOfInterest() { VoiDimensions = fanBINVoiReamostrado.Size };
            voiReamostrado.VTBoolDados = new bool[fanBINVoiReamostrado.NVoxels];
            for (int n = 0; n < fanBINVoiReamostrado.NVoxels; n++) voiReamostrado[n] = fanBINVoiReamostrado[n];
            //Retorne o VOI reamostrado
            return voiReamostrado;
        }
        public bool EPoint3DInternoOuFronteira(Point3D ptr3dTeste, Szi3D szi3dFan)
        {
            int maxXVoxel = 0;
            int maxYVoxel = 0;
            int maxZVoxel = 0;
            int minXVoxel = szi3dFan.Colunas - 1;
            int minYVoxel = szi3dFan.Linhas - 1;
            int minZVoxel = szi3dFan.Fatias - 1;
            bool PointNaFaixa = false;
            // True when every coordinate lies within 0 to size - 1 of szi3dFan, both ends
            // included.
            if ((ptr3dTeste.X >= maxXVoxel) && (ptr3dTeste.Y >= maxYVoxel) && (ptr3dTeste.Z >= maxZVoxel) &&
                (ptr3dTeste.X <= minXVoxel) && (ptr3dTeste.Y <= minYVoxel) && (ptr3dTeste.Z <= minZVoxel))
            { PointNaFaixa = true; }
            return PointNaFaixa;
        }

        /// <summary>
        /// Obtém o número de voxels na vizinhança do voxel atual de índices (ilinha,jcoluna,kfatia), que é igual ao parâmetro
        /// de vizinhança bVizinhanca. Vale true se zero, isto é, se bVizinhanca também for zero, devolvendo o número de voxels
        /// na vizinhança do voxel atual de índices (ilinha,jcoluna,kfatia).
        ///
        /// </summary>
        /// <param name="bVizinhanca">Booleano de vizinhança.</param>
        /// <param name="ilinha">Índice de linha.</param>
        /// <param name="jcoluna">Índice de coluna.</param>
        /// <param name="kfatia">Índice de fatia.</param>
        /// <returns>Retorna a quantidade de vizinhos que possuem o mesmo valor que o voxel atual de índices (ilinha,jcoluna,kfatia).</returns>
        public int ContaVizinhos27(bool bVizinhanca, int ilinha, int jcoluna, int kfatia)
        {
            int count = 0;
            bool dentrodotamanho;
            // The bounds used are the VOI's own size, so neighbours outside the VOI box are
            // skipped rather than read.
            Szi3D szi3dFan = VoiDimensions;
            Point3D ptr3dCentral = new Point3D(jcoluna, ilinha, kfatia);
            Point3D ptr3dAtu;
            for (int k = kfatia - 1; k <= kfatia + 1; k++)
            {
                for (int i = ilinha - 1; i <= ilinha + 1; i++)
                {
                    for (int j = jcoluna - 1; j <= jcoluna + 1; j++)
                    {
                        ptr3dAtu = new Point3D(j, i, k);
                        // The centre voxel is excluded, so at most 26 neighbours are counted.
                        if (ptr3dAtu != ptr3dCentral)
                        {
                            dentrodotamanho = EPoint3DInternoOuFronteira(ptr3dAtu, szi3dFan);
                            if (dentrodotamanho)
                                if (this[k, i, j] == bVizinhanca)
                                    count++;
                        }
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Obtém o número de voxels na vizinhança do voxel atual de índices (ilinha,jcoluna,kfatia), que é igual ao parâmetro
        /// de vizinhança bVizinhanca, tanto no VOI quanto em bufBoolIgualVOI.
        ///
        /// </summary>
        /// <param name="bVizinhanca">Booleano de vizinhança.</param>
        /// <param name="ilinha">Índice de linha.</param>
        /// <param name="jcoluna">Índice de coluna.</param>
        /// <param name="kfatia">Índice de fatia.</param>
        public void ContaVizinhos27(bool bVizinhanca, int ilinha, int jcoluna, int kfatia, bool[,,] bufBoolIgualVOI, out int contaVizinhosVOI, out int contaVizinhosBUF)
        {
            contaVizinhosVOI = 0;
            contaVizinhosBUF = 0;
            bool dentrodotamanho;
            Szi3D szi3dFan = VoiDimensions;
            Point3D ptr3dCentral = new Point3D(jcoluna, ilinha, kfatia);
            Point3D ptr3dAtu;
            for (int k = kfatia - 1; k <= kfatia + 1; k++)
            {
                for (int i = ilinha - 1; i <= ilinha + 1; i++)
                {
                    for (int j = jcoluna - 1; j <= jcoluna + 1; j++)
                    {
                        ptr3dAtu = new Point3D(j, i, k);
                        if (ptr3dAtu != ptr3dCentral)
                        {
                            dentrodotamanho = EPoint3DInternoOuFronteira(ptr3dAtu, szi3dFan);
                            if (dentrodotamanho)
                            {
                                if (this[k, i, j] == bVizinhanca)
                                    contaVizinhosVOI++;
                                // bufBoolIgualVOI must have at least the VOI's dimensions in
                                // [slice, row, column] order.
                                if (bufBoolIgualVOI[k, i, j] == bVizinhanca)
                                    contaVizinhosBUF++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Devolve o número de bits na região ptr3dViz do array de booleanos correspondentes ao VOI, 
        /// para os quais o valor é igual a true para o parâmetro booleano de contagem
        /// vale true se zero, isto é, se bVizinhanca também for zero.
        ///
        /// </summary>
        public int ContaBits(bool boolParaContagem, int jcoluna, int ilinha, int kfatia, Point3D ptr3dViz, out int ContagemNot)
        {
            bool[] arrayBoolRegiao = CConverteWF.ToArray1DBool(CortaMtBool3d(kfatia, ilinha, jcoluna, ptr3dViz));
            int countZero = 0;
            // countZero is the number of voxels that equal boolParaContagem, whatever that value
            // is; ContagemNot is the rest of the cut region.
            for (int k = 0; k < arrayBoolRegiao.Length; k++) if (arrayBoolRegiao[k] == boolParaContagem) countZero++;
            ContagemNot = arrayBoolRegiao.Length - countZero;
            return countZero;
        }

        /// <summary>
        /// Retorna vdd se o número de bits na região ptr3dViz do array de booleanos correspondentes ao VOI, 
        /// para os quais o valor é igual a true for igual ou maior que os false.
        ///
        /// </summary>
        public bool Moda(int jcoluna, int ilinha, int kfatia, Point3D ptr3dViz)
        {
            int countZeroD, countZeroN;
            countZeroD = ContaBits(true, jcoluna, ilinha, kfatia, ptr3dViz, out countZeroN);
            // Ties count as true: for example, 4 true and 4 false in the region gives true.
            return countZeroD >= countZeroN;
        }

        /// <summary>
        /// Devolve a região ptr3dViz do array de booleanos correspondentes ao VOI, 
        /// para os quais o valor é igual a true para o parâmetro booleano de contagem
        /// vale true se zero, isto é, se bVizinhanca também for zero.
        /// 
        /// </summary>
        public bool[,,] CortaMtBool3d(int kfatia, int ilinha, int jcoluna, Szi3D szi3dViz)
        {
            //Cálculo dos índices relacionados a matriz base para recorte:
            int deltaY = szi3dViz.Linhas / 2;
            int ilinhaMin = ilinha - deltaY;
            if (ilinhaMin < 0) ilinhaMin = 0;
            int ilinhaMax = ilinha + deltaY;
            if (ilinhaMax > Linhas - 1) ilinhaMax = Linhas - 1;
            int deltaX = szi3dViz.Colunas / 2;
            int jcolunaMin = jcoluna - deltaX;
            if (jcolunaMin < 0) jcolunaMin = 0;
            int jcolunaMax = jcoluna + deltaX;
            if (jcolunaMax > Colunas - 1) jcolunaMax = Colunas - 1;
            int deltaZ = szi3dViz.Fatias / 2;
            int kfatiaMin = kfatia - deltaZ;
            if (kfatiaMin < 0) kfatiaMin = 0;
            int kfatiaMax = kfatia + deltaZ;
            if (kfatiaMax > Fatias - 1) kfatiaMax = Fatias - 1;

            //preenche vdDados com mesmos valores que o decodificadorAuxiliar:
            bool[,,] mtBools3dRecortada = new bool[ilinhaMax - ilinhaMin + 1, jcolunaMax - jcolunaMin + 1, kfatiaMax - kfatiaMin + 1];

            for (int k = kfatiaMin; k <= kfatiaMax; k++)
                for (int i = ilinhaMin; i <= ilinhaMax; i++)
                    for (int j = jcolunaMin; j <= jcolunaMax; j++)
                        mtBools3dRecortada[i - ilinhaMin, j - jcolunaMin, k - kfatiaMin] = this[k, i, j];
            return mtBools3dRecortada;
        }

        /// <summary>
        /// Devolve a região ptr3dViz do array de booleanos correspondentes ao VOI, 
        /// para os quais o valor é igual a true para o parâmetro booleano de contagem
        /// vale true se zero, isto é, se bVizinhanca também for zero.
        ///
        /// </summary>
        public bool[,,] CortaMtBool3d(int kfatia, int ilinha, int jcoluna, Point3D ptr3dViz)
        {
            Szi3D szi3d = new Szi3D(ptr3dViz);
            return CortaMtBool3d(kfatia, ilinha, jcoluna, szi3d);
        }

        /// <summary>
        /// Preenche os dados booleanos presentes no arquivo.
        ///
        /// </summary>
        /// <param name="br">Leitor binário.</param>
        private void PreencheDadosCVoi(ref BinaryReader br)
        {
            // Crio um vetor com todos os Valores em bool (1,0).
            VTBoolDados = new bool[NVoxels];

            // Atribui cada posição do byte para cada elemento em bool [true,false].
            byte[] by = new byte[1];
            int contaItem = 0;
            // Reads bytes to the end of the stream. Bytes beyond NVoxels bits are consumed but
            // ignored, and the last byte's padding bits are dropped by the length check.
            while (br.BaseStream.Position < br.BaseStream.Length)
            {
                by[0] = br.ReadByte();
                if (contaItem < NVoxels)
                {
                    // BitArray takes the least significant bit of each byte first; this must match
                    // the packing used by WriteVOI.
                    BitArray bitArray = new BitArray(by);
                    for (int i = 0; i < bitArray.Length; i++)
                    {
                        int nFinal = contaItem + i;
                        if (nFinal < VTBoolDados.Length) VTBoolDados[nFinal] = bitArray[i];
                    }
                    contaItem = contaItem + bitArray.Length;
                }
            }
        }

        /// <summary>
        /// Converte os pontos em coordenadas do mundo para voxels e liga os voxels correspondentes que estejam dentro do VOI.
        /// </summary>
        /// <param name="colecaoPtr3dCoordMundo">Conjunto de pontos 3D em coordenadas do mundo real.</param>
        /// <param name="vtptr2d_X01_Y23_Z45">Lado a ser representado</param>
        public void AdicionaDados(CPoint3DCollection colecaoPtr3dCoordMundo, Point[] vtptr2d_X01_Y23_Z45)
        {
            // Without the bounds output, points are mapped into phantom voxel space and then
            // shifted by this VOI's minimum into local indices.
            CPoint3DCollection colecaoPtr3dCoordVOI = colecaoPtr3dCoordMundo.ToCPoint3DCollection_MundoParaVoxel(vtptr2d_X01_Y23_Z45);
            for (int n = 0; n < colecaoPtr3dCoordVOI.Count; n++)
            {
                CPoint3DCollection.ToInt(colecaoPtr3dCoordVOI[n], out int x, out int y, out int z);
                x -= Cmin;
                y -= Lmin;
                z -= Fmin;
                // Points that fall outside the current box are dropped instead of resizing the
                // VOI.
                if (EVoxelInternoOuDaFronteira(y, x, z))
                {
                    // Only voxels that were off are counted, so repeated points do not inflate
                    // Contagem.
                    if (!this[z, y, x])
                    {
                        this[z, y, x] = true;
                        Contagem++;
                    }
                }
            }
        }

        /// <summary>
        /// Liga os voxels do VOI ao longo da reta entre ptr3di e ptr3df, incluindo os extremos.
        /// </summary>
        /// <param name="arestaVoxel">Tamanhos dos lados dos voxels</param>
        /// <param name="ptr3di">Ponto tridimensional inicial</param>
        /// <param name="ptr3df">Ponto tridimensional final</param>
        /// <param name="vtptr2d_X01_Y23_Z45">Tumulo no qual o órgão está inserido</param>
        public void AdicionaVoxelsAlinhados(double arestaVoxel, Point3D ptr3di, Point3D ptr3df, Point[] vtptr2d_X01_Y23_Z45)
        {
            CPoint3DCollection colecaoPtr3dReta = CFantomaSGI.PontosSobreRetaIncluindoExtremos(arestaVoxel, ptr3di, ptr3df);
            AdicionaDados(colecaoPtr3dReta, vtptr2d_X01_Y23_Z45);
        }

        /// <summary>
        /// Adiciona dados de um fantoma SGI.
        ///
        /// </summary>
        /// <param name="idAtual">Rótulo adotado.</param>
        /// <param name="fanSGI">fantoma.</param>
        public void AdicionaDados(byte idAtual, CFantomaSGI fanSGI)
        {
            // Overwrites every voxel in the box with the label test, then recounts, so earlier
            // data and the old count are replaced.
            VTBoolDados = new bool[NVoxels];
            for (int k = Fmin; k < FmaxExclusivo; k++)
                for (int i = Lmin; i < LmaxExclusivo; i++)
                    for (int j = Cmin; j < CmaxExclusivo; j++)
                        this[k - Fmin, i - Lmin, j - Cmin] = fanSGI[k, i, j] == idAtual;
            ObtemContagemVOI();
        }

        /// <summary>
        /// Lê os dados de um arquivo dentro de um VOI já criado usando uma localização (ptr3dLocalizacao) referente ao fantoma.
        /// </summary>
        public VolumeOfInterest AdicionaDados(string strNomeCompletosArquivosEntradaSGI)
        {
            // Works on a copy; this object is left unchanged and the filled copy is returned.
            VolumeOfInterest voi = CloneComDados();
            //Construção do cabeçalho:
            BinaryReader br = CListString.CriaLeitorArquivoBinario(strNomeCompletosArquivosEntradaSGI);
            // The SGI header is three Int32 values: columns, rows, slices.
            voi.FanDimensions = new Szi3D(br.ReadInt32(), br.ReadInt32(), br.ReadInt32());
            // Skips straight to the first slice of the VOI; whole slices before it cannot hold VOI
            // voxels.
            int startOffSet = voi.VoxelAtualFan(new Point3D(0, 0, PTR3DLocalizacao.Z));
            byte[] arrayBy = new byte[startOffSet];
            br.Read(arrayBy, 0, arrayBy.Length);
            int n = arrayBy.Length;
            int i = 0;
            voi.VTBoolDados = new bool[NVoxels];
            byte by = br.ReadByte();
            // Reads phantom voxels in linear order and keeps those inside the box, in the same
            // slice-row-column order as the VOI buffer. It ends when NVoxels voxels are filled; a
            // file that ends earlier throws EndOfStreamException.
            while (true)
            {
                if (voi.EVoxelInternoOuDaFronteira(n))
                {
                    //Se estiver dentro do VOI
                    voi.VTBoolDados[i++] = voi.VoiId == by;
                    if (i == voi.NVoxels) break;
                }
                by = br.ReadByte();
                n++;
            }
            br.Close();
            voi.ObtemContagemVOI();
            return voi;
        }


        #region contagens utiliza o VOI completo para formar o ptr3dViz e o centro é uma coordenada (xcoluna, yLinha, zFatia)

        /// <summary>
        /// Obtém a Contagem de Vizinhos 3D * 27.
        /// Retorna o número de voxels na vizinhança 3x3x3 = 27 do voxel atual de índices (ilinha,jcoluna,kfatia), que é igual ao parâmetro de vizinhança bVizinhanca.
        /// </summary>
        /// <param name="boolVizinhanca">Booleano de vizinhança.</param>
        /// <param name="ilinha">Índice de linha.</param>
        /// <param name="jcoluna">Índice de coluna.</param>
        /// <param name="kfatia">Índice de fatia.</param>
        /// <param name="NTotalVizinhos">Número total de vizinhos.</param>
        /// <returns>Retorna o número de voxels da vizinhança.</returns>
        public int ContaVizinhosVOI27(bool boolVizinhanca, int ilinha, int jcoluna, int kfatia, out int NTotalVizinhos)
        {
            int count = 0;
            NTotalVizinhos = 0;
            for (int k = kfatia - 1; k <= kfatia + 1; k++)
            {
                for (int i = ilinha - 1; i <= ilinha + 1; i++)
                {
                    for (int j = jcoluna - 1; j <= jcoluna + 1; j++)
                        if (EVoxelInternoOuDaFronteira(i, j, k))
                            if (new Point3D(jcoluna, ilinha, kfatia) != new Point3D(j, i, k))
                            {
                                NTotalVizinhos++;
                                if (this[k, i, j] == boolVizinhanca)
                                    count++;
                            }
                }
            }
            return count;
        }

        #endregion

        /// <summary>
        /// Devolve vdd se (i,j,k) pertence ao VOI atual.
        ///
        /// </summary>
        public bool EVoxelInternoOuDaFronteira(int i, int j, int k)
        {
            // Takes (row, column, slice) in local VOI indices, unlike the indexer's (slice, row,
            // column).
            return i >= 0 && i < Linhas && j >= 0 && j < Colunas && k >= 0 && k < Fatias;
        }

        /// <summary>
        /// Devolve vdd se o índice linear <paramref name="rotuloVoxelAtual"/> do fantoma cai dentro do VOI.
        ///
        /// </summary>
        /// <param name="rotuloVoxelAtual"></param>
        /// <returns></returns>
        public bool EVoxelInternoOuDaFronteira(int rotuloVoxelAtual)
        {
            // Splits a linear phantom index into slice, row and column. For example, with 10x10
            // slices, index 234 gives slice 2, row 3, column 4.
            int area = FanDimensions.Colunas * FanDimensions.Linhas;
            int kFatia = rotuloVoxelAtual / (area);
            int iLinha = (rotuloVoxelAtual - kFatia * area) / FanDimensions.Colunas;
            int jColuna = rotuloVoxelAtual - kFatia * area - iLinha * FanDimensions.Colunas;
            return kFatia >= Fmin && kFatia <= FmaxInclusive && iLinha >= Lmin && iLinha <= LmaxInclusive && jColuna >= Cmin && jColuna <= CmaxInclusive;
        }

        /// <summary>
        /// Usada para detectar se o modelo é water equivalente ou não, apenas para atualizar o mapa de vizinhança correspondente.
        ///
        /// </summary>
        public bool EFundoDentroOrgao(int jfundoVoi, int ifundoVoi, int kfundoVoi)
        {
            return !EFundoExternoOrgao(jfundoVoi, ifundoVoi, kfundoVoi);
        }

        /// <summary>
        /// Usada para detectar se o modelo é water equivalente ou não, pois se for o voxel é colocado externalmente (dentro do modelo sem nayuralidade alguma).
        /// Testes são realizados a partir do voxel externo (não interno) para explorar o excesso de voxels para frente e para trás e o buraco que pode ter
        /// envolta do órgão de mesma cor que o voxel analisado no início.
        /// </summary>
        /// <returns></returns>
        public bool EFundoExternoOrgao(int jfundoVoi, int ifundoVoi, int kfundoVoi)
        {
            // A voxel that is set belongs to the surface and is never background, so it returns
            // false at once.
            if (!this[kfundoVoi, ifundoVoi, jfundoVoi])
            {
                bool varreColunaMaisMax = true, varreColunaMenosMax = true, varreLinhaMaisMax = true, varreLinhaMenosMax = true, varreFatiaMaisMax = true, varreFatiaMenosMax = true;

                int o, p, q, r, s, t;
                o = jfundoVoi;
                p = jfundoVoi;
                q = ifundoVoi;
                r = ifundoVoi;
                s = kfundoVoi;
                t = kfundoVoi;

                // Scans outward along each of the six axis directions in turn. Each scan runs only
                // when the previous one hit a set voxel, so the result is true as soon as one
                // direction reaches the box edge without hitting the surface.
                while (o < Colunas)
                {
                    if (this[kfundoVoi, ifundoVoi, o]) { varreColunaMaisMax = false; break; }
                    else o++;
                }

                if (!varreColunaMaisMax)
                {
                    while (p >= 0)
                    {
                        if (this[kfundoVoi, ifundoVoi, p]) { varreColunaMenosMax = false; break; }
                        else p--;
                    }

                    if (!varreColunaMenosMax)
                    {
                        while (q < Linhas)
                        {
                            if (this[kfundoVoi, q, jfundoVoi]) { varreLinhaMaisMax = false; break; }
                            else q++;
                        }

                        if (!varreLinhaMaisMax)
                        {
                            while (r >= 0)
                            {
                                if (this[kfundoVoi, r, jfundoVoi]) { varreLinhaMenosMax = false; break; }
                                else r--;
                            }

                            if (!varreLinhaMenosMax)
                            {
                                while (s < Fatias)
                                {
                                    if (this[s, ifundoVoi, jfundoVoi]) { varreFatiaMaisMax = false; break; }
                                    else s++;
                                }

                                if (!varreFatiaMaisMax)
                                {
                                    while (t >= 0)
                                    {
                                        if (this[t, ifundoVoi, jfundoVoi]) { varreFatiaMenosMax = false; break; }
                                        else t--;
                                    }
                                }
                            }
                        }
                    }
                }
                return varreColunaMaisMax | varreColunaMenosMax | varreLinhaMaisMax | varreLinhaMenosMax | varreFatiaMaisMax | varreFatiaMenosMax;
            }
            else
                return false;
        }

        /// <summary>
        /// Faz a cópia de um VolumeOfInterest com os parâmetros iniciais.
        ///
        /// </summary>
        /// <returns>Retorna um VolumeOfInterest.</returns>
        public VolumeOfInterest Clone()
        {
            // Copies only location and size; id, count and data are left at their defaults.
            return new VolumeOfInterest(PTR3DLocalizacao, VoiDimensions);
        }

        /// <summary>
        /// Faz a cópia de um VolumeOfInterest com todos os parâmetros, inclusive dados.
        ///
        /// </summary>
        /// <returns>Retorna um VolumeOfInterest.</returns>
        public VolumeOfInterest CloneComDados()
        {
            // Copies the id, count, location and voxel bits into a new array, and takes the
            // phantom size from the VOI size.
            return new VolumeOfInterest(VoiId, Contagem, VTBoolDados, PTR3DLocalizacao, PTR3DMax);
        }

        /// <summary>
        /// Obtém a localização atual linear (i,j,k) de um fantoma usando sua localização (ptr3dPosicaoAtualFan) em 3D.
        ///
        /// </summary>
        /// <param name="ptr3dPosicaoAtualFan">Localização atual em 3D do fantoma.</param>
        /// <returns>Devolve a localização em 1D da posição (i,j,k) do fantoma paradigma.</returns>
        public int VoxelAtualFan(Point3D ptr3dPosicaoAtualFan)
        {
            // Linear phantom index = Z*(columns*rows) + Y*columns + X, clamped to the valid range.
            // For example, (4,3,2) in a 10x10 slice gives 234.
            int n = (int)(ptr3dPosicaoAtualFan.Z * FanDimensions.NElementosPorFatia + ptr3dPosicaoAtualFan.Y * FanDimensions.Colunas + ptr3dPosicaoAtualFan.X);
            int NMax = FanDimensions.NElementos;
            if (n < 0) n = 0;
            if (n >= NMax) n = NMax - 1;
            return n;
        }

        /// <summary>
        /// Obtém a localização atual linear de um VOI usando sua localização (f,l,c) em 3D.
        ///
        /// </summary>
        /// <param name="f">Fatia.</param>
        /// <param name="l">Linha.</param>
        /// <param name="c">Coluna.</param>
        /// <returns>Devolve a localização em 1D da posição (f,l,c) do VOI paradigma.</returns>
        public int VoxelAtualVoi(int f, int l, int c)
        {
            // Local linear index in slice-row-column order, the layout used by VTBoolDados and by
            // the packed file bits.
            int n = f * Linhas * Colunas + l * Colunas + c;
            if (n < 0) n = 0;
            if (n > NVoxels) n = NVoxels;
            return n;
        }

        /// <summary>
        /// Obtém a localização na fatias (i,j,k) do VOI usando a localização do VOI linear em 1D.
        ///
        /// </summary>
        /// <param name="nVoxelAtual">Localização atual em 1D do VOI.</param>
        /// <returns>Devolve a localização em f da posição (f,l,c) do VOI paradigma.</returns>
        public int FatiaAtualVoi(int nVoxelAtual)
        {
            // Each of these inverses clamps its result into the VOI's ranges, so out-of-range
            // indices map onto the nearest border.
            int kfatia = nVoxelAtual / (Linhas * Colunas);
            if (kfatia < 0) kfatia = 0;
            if (kfatia > Fatias - 1) kfatia = Fatias - 1;
            return kfatia;
        }

        /// <summary>
        /// Obtém a localização na linha (i,j,k) do VOI usando a localização do VOI linear em 1D.
        ///
        /// </summary>
        /// <param name="nVoxelAtual">Localização atual em 1D do VOI.</param>
        /// <returns>Devolve a localização em l da posição (f,l,c) do VOI paradigma.</returns>
        public int LinhaAtualVoi(int nVoxelAtual)
        {
            int iLinha = (nVoxelAtual - FatiaAtualVoi(nVoxelAtual) * Linhas * Colunas) / Colunas;
            if (iLinha < 0) iLinha = 0;
            if (iLinha > Linhas - 1) iLinha = Linhas - 1;
            return iLinha;
        }

        /// <summary>
        /// Obtém a localização na coluna (i,j,k) do VOI usando a localização do VOI linear em 1D.
        ///
        /// </summary>
        /// <param name="nVoxelAtual">Localização atual em 1D do VOI.</param>
        /// <returns>Devolve a localização em c da posição (f,l,c) do VOI paradigma.</returns>
        public int ColunaAtualVoi(int nVoxelAtual)
        {
            int jColuna = nVoxelAtual - FatiaAtualVoi(nVoxelAtual) * Linhas * Colunas - LinhaAtualVoi(nVoxelAtual) * Colunas;
            if (jColuna < 0) jColuna = 0;
            if (jColuna > Colunas - 1) jColuna = Colunas - 1;
            return jColuna;
        }

        /// <summary>
        /// Libera a memória.
        ///
        /// </summary>
        public void Dispose()
        {
            // Drops the voxel buffer; indexer access after this throws NullReferenceException.
            VTBoolDados = null;
        }

        /// <summary>
        /// Indexador.
        /// 
        /// </summary>
        public bool this[int n]
        {
            get
            {
                return VTBoolDados[n];
            }
            set
            {
                VTBoolDados[n] = value;
            }
        }

        /// <summary>
        /// Indices are (slice, row, column), local to the VOI.
        /// </summary>
        public bool this[int k, int i, int j]
        {
            get
            {
                return VTBoolDados[VoxelAtualVoi(k, i, j)];
            }
            set
            {
                VTBoolDados[VoxelAtualVoi(k, i, j)] = value;
            }
        }

        /// <summary>
        /// Soma as dimensões e  localizações de dois VOIs.
        ///
        /// </summary>
        /// <param name="e">VOI esquerdo.</param>
        /// <param name="d">VOI direito.</param>
        /// <returns>VOI</returns>
        public static VolumeOfInterest operator +(VolumeOfInterest e, VolumeOfInterest d)
        {
            // Adds locations and sizes component by component; no voxel data is carried over.
            Point3D ptr3dLoc = new Point3D(e.PTR3DLocalizacao.X + d.PTR3DLocalizacao.X, e.PTR3DLocalizacao.Y + d.PTR3DLocalizacao.Y, e.PTR3DLocalizacao.Z + d.PTR3DLocalizacao.Z);
            return new VolumeOfInterest(ptr3dLoc, e.VoiDimensions + d.VoiDimensions);
        }

    }
}
