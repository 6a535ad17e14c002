using System;
using System.Media;
using System.IO;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Forms;

namespace QualaLor
{
    public partial class CFantoma
    {
        #region Propriedades
        public uint Linhas { get { return linhas; } set { linhas = value; } }
        public uint Colunas { get { return colunas; } set { colunas = value; } }
        public uint Fatias { get { return fatias; } set { fatias = value; } }
        public string Nome { get { return nome; } set { nome = value; } }
        /// <summary>
        /// Setting Size also overwrites Fatias, Linhas and Colunas, which keeps NVoxels consistent
        /// with the new shape. The buffer is not resized here.
        /// </summary>
        public Szi3D Size { get { return size; } set { size = value; fatias = (uint)size.Fatias; linhas = (uint)size.Linhas; colunas = (uint)size.Colunas; } }
        /// <summary>
        /// Elements are addressed through VoxelAtual. NVoxels = Linhas × Fatias × Colunas and must
        /// match the buffer length.
        /// </summary>
        public byte[] Buf1D { get { return buf1D; } set { buf1D = value; } }
        // Número de voxels de cada fatia do fantoma.
        public uint NVoxelsPorFatia { get { return linhas * colunas; } }
        // Número máximo de voxels do fantoma.
        public uint NVoxels { get { return linhas * fatias * colunas; } }
        #endregion
        #region Indexadores
        // Descrição: índice do vetor que representa a matriz paralelepipedal do fantoma.
        public byte this[int n] { get { if (n < 0 || n >= NVoxels) { throw new ArgumentOutOfRangeException("n", n, "n está fora do intervalo!"); } return buf1D[n]; }
            // The setters of all indexers skip the NVoxels check; out-of-range writes are left to
            // the array's own bounds check.
            set { buf1D[n] = value; } }
        // Descrição: índice do fantoma.
        public byte this[int k, int i, int j] { get { uint n = VoxelAtual(k, i, j); if (n < 0 || n >= NVoxels) { throw new ArgumentOutOfRangeException("n", n, "n está fora do intervalo!"); } return buf1D[n]; }
            set { uint n = VoxelAtual(k, i, j); buf1D[n] = value; } 
        }
        // Descrição: índice do vetor que representa a matriz paralelepipedal do fantoma.
        public byte this[uint n] { get { if (n < 0 || n >= NVoxels) { throw new ArgumentOutOfRangeException("n", n, "n está fora do intervalo!"); } return buf1D[n]; }
            set { buf1D[n] = value; } 
        }
        // Descrição: índice do fantoma.
        public byte this[uint k, uint i, uint j] { get { uint n = VoxelAtual(k, i, j); if (n < 0 || n >= NVoxels) { throw new ArgumentOutOfRangeException("n", n, "n está fora do intervalo!"); } return buf1D[n]; }
            set { uint n = VoxelAtual(k, i, j); buf1D[n] = value; }
        }
        // Descrição: índice do fantoma.
        public byte this[double k, double i, double j] { get { uint n = VoxelAtual((uint)k, (uint)i, (uint)j); if (n < 0 || n >= NVoxels) { throw new ArgumentOutOfRangeException("n", n, "n está fora do intervalo!"); } return buf1D[n]; }
            set { uint n = VoxelAtual((uint)k, (uint)i, (uint)j); buf1D[n] = value; }
        }
        #endregion
        #region Operadores
        /// <summary>
        /// Dimensions must match. Each result voxel is the sum of the two inputs, stretched
        /// linearly so the smallest sum becomes 0 and the largest becomes 255. For example, sums
        /// ranging from 10 to 210 map 10 to 0, 210 to 255 and 110 to 127, since the cast truncates
        /// 127.5.
        /// </summary>
        public static CFantoma operator +(CFantoma fane, CFantoma fand)
        {
            if (fane.Fatias != fand.Fatias || fane.Colunas != fand.Colunas || fane.Linhas != fand.Linhas) 
            { 
                throw new ArgumentException("Os fantomas devem ter dimensões iguais!!!"); 
            }
            CFantoma fanRes = new CFantoma(fane.Size);
            double[] bufD = new double[fanRes.NVoxels];

            // Soma de voxels correspondentes em buffers.
            uint n = 0;
            // Sums can reach 510, so they are kept in doubles until rescaling.
            for (; n < bufD.Length; n++) 
            { 
                bufD[n] = fane[n] + fand[n]; 
            }
            // Obtém o min e máx com saturação virtual de baixos e altos valores.
            Point pt = CEstatistica.Ptr2dMinMax(bufD); // X = min, Y = max
            // If every sum is equal, the range is zero and no mapping is possible, so an exception
            // is thrown instead.
            if (pt.X != pt.Y)
            {
                Point ptOrigem = new Point(pt.X, 0);
                Point ptDestino = new Point(pt.Y, 255);
                n = 0;
                for (; n < fanRes.NVoxels; n++)
                {
                    fanRes[n] = (byte)CMatematica.InterpolacaoLinear(bufD[n], ptOrigem, ptDestino);
                }
            }
            else { throw new System.Exception("Os fantomas estão vazios!!!"); }
            return fanRes;
        }
        /// <summary>
        /// Unlike + and *, the difference is clamped to 0..255 and not rescaled. For example, 30 -
        /// 50 gives 0 and 200 - 20 gives 180.
        /// </summary>
        public static CFantoma operator -(CFantoma fanMinuendo, CFantoma fanSubtraendo)
        {
            if (fanMinuendo.Fatias != fanSubtraendo.Fatias || fanMinuendo.Colunas != fanSubtraendo.Colunas || fanMinuendo.Linhas != fanSubtraendo.Linhas)
            {
                throw new ArgumentException("Os fantomas devem ter dimensões iguais!!!");
            }
            CFantoma fanRes = new CFantoma(fanMinuendo.Size);
            double difD; byte difb;
            uint n = 0;
            for (; n < fanRes.NVoxels; n++)
            { 
                difD = (double)fanMinuendo[n] - (double)fanSubtraendo[n];
                if (difD <= 0) { difb = (byte)0; }
                else if (difD >= 255) { difb = (byte)255; }
                else { difb = (byte)difD; }
                fanRes[n] = difb; 
            }
            return fanRes;
        }
        /// <summary>
        /// Products reach up to 255 × 255 = 65025, so they are rescaled from their min..max to
        /// 0..255 exactly as in +. An exception is thrown when every product is equal.
        /// </summary>
        public static CFantoma operator *(CFantoma fane, CFantoma fand)
        {
            if (fane.Fatias != fand.Fatias || fane.Colunas != fand.Colunas || fane.Linhas != fand.Linhas)
            {
                throw new ArgumentException("Os fantomas devem ter dimensões iguais!!!");
            }
            CFantoma fanRes = new CFantoma(fane.Size);
            double[] bufD = new double[fanRes.NVoxels];
            // Produto de voxels correspondentes em buffers.
            uint n = 0;
            for (; n < bufD.Length; n++) 
            { 
                bufD[n] = (double)fane[n] * (double)fand[n]; 
            }
            // Obtém o min e máx com saturação virtual de baixos e altos valores.
            Point pt = CEstatistica.Ptr2dMinMax(bufD); // X = min, Y = max
            if (pt.X != pt.Y)
            {
                Point ptOrigem = new Point(pt.X, 0);
                Point ptDestino = new Point(pt.Y, 255);
                n = 0;
                for (; n < fanRes.NVoxels; n++)
                {
                    fanRes[n] = (byte)CMatematica.InterpolacaoLinear(bufD[n], ptOrigem, ptDestino);
                }
            }
            else { throw new System.Exception("Os fantomas estão vazios!!!"); }
            return fanRes;
        }
        #endregion
        #region Métodos estáticos
        #region Obtém Fantomas
        /// <summary>
        /// Two passes over the same OBJ file: the first finds only the bounding box of every
        /// vertex, and the second voxelises each organ into a volume sized from that box.
        /// </summary>
        public static CFantoma ToCFantoma_OBJSGI_PlhArrayList4(Form forma, Planilha plh, OpenFileDialog dlgOpenTXT)
        {
            string[] vtr = CString.ToArray1DString(plh.listaSaida, 2);
            uint _resolucaoMinutaCmS = (uint)CConverte.ToDouble(vtr[0]); // resolução mínima em cm na maior dimensão do paralelepípedo envolvente.
            string _keyInicioOrgao = vtr[1]; // Descrição: palavra chave para delimitar início de cada órgão/tecido no arquivo OBJ.
            string _keyInicioVertice = vtr[2]; // Descrição: palavra chave para delimitar o início de coordenadas dos vértices no arquivo OBJ.
            string _keyInicioNormal = vtr[3]; // Descrição: palavra chave para delimitar o início de coordenadas dos vetores normais no arquivo OBJ.
            string _stbPath = dlgOpenTXT.FileName; // Caminho.
            // The first pass skips empty lines and stops only at the end of the file, so every
            // vertex widens the bounding box.
            FileStream fileInArq = new FileStream(_stbPath, FileMode.Open, FileAccess.Read);
            StreamReader dataInArq = new StreamReader(fileInArq);
            char _cEspacoBranco = CString.cEspacoBranco;
            forma.Text = "Obtendo o nº de órgãos/tecidos e as dimensões do paralelepípedo que o contém...";
            double _xMin = double.MaxValue, _yMin = double.MaxValue, _zMin = double.MaxValue;
            double _xMax = double.MinValue, _yMax = double.MinValue, _zMax = double.MinValue;
            Point3D _pt3MinMax = new Point3D(_xMax, _yMax, _zMax), _pt3MaxMin = new Point3D(_xMin, _yMin, _zMin);
            Point3D pt3Vertice;
            string strIn = dataInArq.ReadLine();
            string[] vtrStr;
            int cntOrgaos = 0;
            while (!dataInArq.EndOfStream)
            {
                if (!string.IsNullOrEmpty(strIn))
                {
                    // Any line containing the organ keyword starts an organ, even if the keyword
                    // is not the first token.
                    if (strIn.Contains(_keyInicioOrgao))
                    {
                        cntOrgaos++;
                        // Reads consecutive vertex lines until the first line whose first token is
                        // not the vertex keyword.
                        while (true)
                        {
                            vtrStr = CIO.ToArray1DStr(_cEspacoBranco, dataInArq, out strIn);
                            if (vtrStr != null && vtrStr[0].Equals(_keyInicioVertice))
                            {
                                // Tokens 2, 3 and 4 of the line are taken as X, Y and Z.
                                pt3Vertice = CConverte.ToPoint3D(strIn, _cEspacoBranco, 2, 3, 4);
                                _xMin = Math.Min(pt3Vertice.X, _xMin);
                                _yMin = Math.Min(pt3Vertice.Y, _yMin);
                                _zMin = Math.Min(pt3Vertice.Z, _zMin);
                                _xMax = Math.Max(pt3Vertice.X, _xMax);
                                _yMax = Math.Max(pt3Vertice.Y, _yMax);
                                _zMax = Math.Max(pt3Vertice.Z, _zMax);
                            }
                            else
                            {
                                break;
                            }
                        }
                        _pt3MaxMin = new Point3D(_xMin, _yMin, _zMin);
                        _pt3MinMax = new Point3D(_xMax, _yMax, _zMax);
                    }
                }
                else if (strIn == null)
                {
                    break;
                }
                // The line that ended the vertex run is replaced here without being tested for the
                // organ keyword.
                strIn = dataInArq.ReadLine();
            }
            dataInArq.Close();
            fileInArq.Close();
            forma.Text = "Criando o fantoma SGI e preenchendo-o com voxels obtidos nas informações sobre vértices, normais e faces quidriláteras/triangulares do arquivo OBJ ...";
            double _deltaX = _pt3MinMax.X - _pt3MaxMin.X;
            double _deltaY = _pt3MinMax.Y - _pt3MaxMin.Y; 
            double _deltaZ = _pt3MinMax.Z - _pt3MaxMin.Z;
            double _maxDelta = CEstatistica.Maximo(_deltaX, _deltaY, _deltaZ);
            // Scale factor that gives the longest box edge the requested number of voxels. For
            // example, with a resolution of 200 and extents X=40, Y=20, Z=170 cm, the factor is
            // 200/170 ≈ 1.176, so the dimensions become 200, 23 and 47 after truncation.
            double _relacao = _resolucaoMinutaCmS / _maxDelta;
            // The Z extent feeds the X size and the X extent feeds the Z size, so the axes are
            // swapped here.
            double _xAlturaCorp = _relacao * _deltaZ;
            double _yAlturaCorp = _relacao * _deltaY;
            double _zAlturaCorp = _relacao * _deltaX;
            // The cast truncates, so an extent whose scaled size is below 1 gives a zero
            // dimension.
            uint _xAlturaCorpIndice = (uint)_xAlturaCorp;
            uint _yAlturaCorpIndice = (uint)_yAlturaCorp;
            uint _zAlturaCorpIndice = (uint)_zAlturaCorp;
            CFantoma fand = new CFantoma(new Point3D(_zAlturaCorpIndice, _yAlturaCorpIndice, _xAlturaCorpIndice), 0);
            int kcolunasMax = (int)fand.Colunas - 1; 
            int jlinhasMax = (int)fand.Linhas - 1; 
            int iFatiasMax = (int)fand.Fatias - 1;
            // Pontos de correspondência entre limites dos eixos reais em cm e os índices.
            Point ptOrientXMin = new Point(_pt3MaxMin.X, 0); 
            Point ptOrientXMax = new Point(_pt3MinMax.X, kcolunasMax);
            Point ptOrientYMin = new Point(_pt3MaxMin.Y, 0);
            Point ptOrientYMax = new Point(_pt3MinMax.Y, jlinhasMax);
            Point ptOrientZMin = new Point(_pt3MaxMin.Z, 0);
            Point ptOrientZMax = new Point(_pt3MinMax.Z, iFatiasMax);
            Point[] vtrPtOrientEixos = {ptOrientXMin, ptOrientXMax, ptOrientYMin, ptOrientYMax, ptOrientZMin, ptOrientZMax};
            // Inicializa chaves e armazena vértices do arquivo OBJ em coleção filtrando o tamanho de cada um.
            Point3DCollection ptr3DBufferVertices = new Point3DCollection();
            List<string> lstStrFacesTrianguladasQuadriladas = new List<string>();
            fileInArq = new FileStream(_stbPath, FileMode.Open, FileAccess.Read);
            dataInArq = new StreamReader(fileInArq);
            strIn = dataInArq.ReadLine();
            // Organ ids start at 1, so 0 stays the background value of the new volume.
            byte _idOrgao = 1;
            // A primeira informação de número de vértices começa nesta linha.
            int _indiceFaceArquivo_OBJ = 1; 
            // Passed to the face rasterisation step with every organ.
            double _multiplicador = 0.12;
            do
            {
                if (!string.IsNullOrEmpty(strIn))
                {
                    if (strIn.Contains(_keyInicioOrgao))
                    {
                        // Obtém a lista de vértices em Point3D, a lista de referência das faces e a nova posição no arquivo OBJ.
                        CIO.ListStrPorModelo_VerticesFaces_OBJ(_cEspacoBranco, _keyInicioOrgao, _keyInicioVertice, 
                            _keyInicioNormal, _indiceFaceArquivo_OBJ, dataInArq, out ptr3DBufferVertices, out lstStrFacesTrianguladasQuadriladas);
                        // Adiciona o órgão com id (de 1 a 254) na superfície.
                        forma.Text = string.Format("Adicionando voxels com id = {0} na superfície...", _idOrgao);
                        AdicionaSuperficieModeloOBJ_Vertices(_idOrgao, ptr3DBufferVertices, vtrPtOrientEixos, fand);
                        // Organs with no faces get only their vertices marked.
                        if (lstStrFacesTrianguladasQuadriladas.Count != 0) 
                        { 
                            AdicionaSuperficieModeloOBJ_SegmentosRetasPlanares(_cEspacoBranco, _idOrgao, 
                            _indiceFaceArquivo_OBJ, _multiplicador, ptr3DBufferVertices, lstStrFacesTrianguladasQuadriladas, vtrPtOrientEixos, fand);
                        }
                        // Advances past this organ's vertices so the next organ's face indices
                        // resolve against its own list.
                        _indiceFaceArquivo_OBJ += ptr3DBufferVertices.Count;
                        // Ids cycle from 1 to 254 and then restart at 1, so with more than 254
                        // organs different organs share an id.
                        if (_idOrgao < 254) { _idOrgao++; }
                        else { _idOrgao = 1; }
                    }
                }
                // While strIn still holds the organ keyword, no new line is read here.
                if (!strIn.Contains(_keyInicioOrgao)) { strIn = dataInArq.ReadLine(); }
            } while (!dataInArq.EndOfStream);
            dataInArq.Close();
            fileInArq.Close();
            // Inverte...
            forma.Text = "Transformações finais (inversão, transversal --> coronal --> nova inversão)";
            // The three steps run in this order: invert, switch the orientation from transversal
            // to coronal, then invert again. Changing the order gives a differently oriented
            // volume.
            fand = FantomaInvertido(fand);
            fand = ToCFantoma_TrocaOrientacoes(true, fand);
            fand = FantomaInvertido(fand);
            return fand;
        }
        /// <summary>
        /// Works on a copy. For every voxel in the inclusive box that is neither the contour id nor
        /// the interior id, fd decides the new value and it is always written, including when it is
        /// idNovoExterno. The data array order is {contour id, interior id, exterior id, j, k, i}.
        /// </summary>
        public static CFantoma PreencheBuracosInternosExternos1Orgao_FclfPt3(byte idVelhoContorno, byte idNovoInterno, byte idNovoExterno, paralelepipedo volumeParaTroca, CFantoma fanEntrada, fdToByte_Array1DRParSgi fd)
        {
            CFantoma fanSaida = new CFantoma(fanEntrada);
            int lInicial, lFinal, cInicial, cFinal, fInicial, fFinal;
            paralelepipedo.LimitesInclusive(volumeParaTroca, out lInicial, out cInicial, out fInicial, out lFinal, out cFinal, out fFinal);
            byte idV;
            double[] vtrDadosContorno;
            for (int i = fInicial; i <= fFinal; i++)
            {
                for (int j = cInicial; j <= cFinal; j++)
                {
                    for (int k = lInicial; k <= lFinal; k++)
                    {
                        // Reads fanSaida, not fanEntrada, so values written earlier in this scan
                        // affect later calls to fd.
                        idV = fanSaida[i, j, k];
                        if (idV != idVelhoContorno && idV != idNovoInterno)
                        {
                            vtrDadosContorno = new double[6] { idVelhoContorno, idNovoInterno, idNovoExterno, j, k, i };
                            fanSaida[i, j, k] = fd(vtrDadosContorno, volumeParaTroca, fanSaida);
                        }
                    }
                }
            }
            return fanSaida;
        }
        /// <summary>
        /// For each labelled organ, in ascending id order from the sorted list, the same id serves
        /// as both contour and interior. Only results other than the exterior id are written, so
        /// voxels fd classifies as exterior keep their old value.
        /// </summary>
        public static CFantoma PreencheBuracosInternosExternosNOrgaos_FclfR(FormaCLF fclf, CFantoma fanEntrada, fdToByte_Array1DRParSgi fd)
        {
            byte idNovoExterno = fclf.ToByte();
            CFantoma fanSaida = new CFantoma(fanEntrada);
            // Boxes come from fanEntrada, but edits accumulate in fanSaida across organs, so later
            // organs see earlier changes.
            SortedList<byte, paralelepipedo> sldParalenepipedos = paralelepipedo.ObtemParalelepipedos(false, fanEntrada);
            // Inicializa iterações para o paralelepípedo envolvente ao órgão.
            int lInicial, lFinal, cInicial, cFinal, fInicial, fFinal;
            byte idApagadoVelhoContorno, idNovoInterno, idApagadoVoltaVelhoContorno, idRetornado;
            double[] vtrDadosContorno;
            paralelepipedo parDelimitador;
            for (int s = 0; s < sldParalenepipedos.Count; s++)
            {
                idApagadoVelhoContorno = sldParalenepipedos.Keys[s]; 
                idNovoInterno = idApagadoVelhoContorno; 
                parDelimitador = sldParalenepipedos.Values[s];
                // Obtém as dimensões do paralelepípedo.
                paralelepipedo.LimitesInclusive(parDelimitador, out lInicial, out cInicial, out fInicial, out lFinal, out cFinal, out fFinal);
                // Operação com os eixos só dentro do paralelepípedo.
                for (int i = fInicial; i <= fFinal; i++)
                {
                    for (int j = cInicial; j <= cFinal; j++)
                    {
                        for (int k = lInicial; k <= lFinal; k++)
                        {
                            idApagadoVoltaVelhoContorno = fanSaida[i, j, k];
                            // Filtra os índices já manipulados.
                            if (idApagadoVoltaVelhoContorno != idApagadoVelhoContorno && idApagadoVoltaVelhoContorno != idNovoInterno)
                            {
                                vtrDadosContorno = new double[6] { idApagadoVelhoContorno, idNovoInterno, idNovoExterno, j, k, i };
                                idRetornado = fd(vtrDadosContorno, parDelimitador, fanSaida);
                                if (idRetornado != idNovoExterno) { fanSaida[i, j, k] = idRetornado; }
                            }
                        }
                    }
                }

            }
            return fanSaida;
        }
        /// <summary>
        /// An empty third field gives a gap width of 1.
        /// </summary>
        public static CFantoma PreencheBuracos_FclfPt_CrbR(FormaCLF fclf, ColecaoRadioButton crb, CFantoma fanEntrada)
        {
            int _tagBotaoClicado = crb.tagRadioButton;
            Point _pt2dIDVelhoIDNovo = fclf.ToPointWPF();
            int _indiceDeX = !string.IsNullOrEmpty(fclf[2]) ? (int)CConverte.ToDouble(fclf[2]) : 1;
            return PreencheBuracos(_pt2dIDVelhoIDNovo, _tagBotaoClicado, _indiceDeX, fanEntrada);
        }
        #endregion
        #region Operações sobre o fantoma
        // Descrição: preenche com a semente nos 6 sentidos os pontos na orientação nessa sequência: Fatias, Linhas e Colunas.
        // Notas: fan tem que ser o fantoma que será usado como volume de preenchimento, o "buffer" antes de ser criado no SGI.
        private static CFantoma PreencheBuracos(Point ptr2dIDVelhoIDNovo, int tagBotaoClicado, int larguraBuraco, CFantoma fanEntrada)
        {
            CFantoma fanSaida = new CFantoma(fanEntrada);
            byte _idVelho = (byte)ptr2dIDVelhoIDNovo.X;
            byte _idNovo = (byte)ptr2dIDVelhoIDNovo.Y;
            if (tagBotaoClicado == 0) { PreencheBuracos_Colunas(_idVelho, _idNovo, larguraBuraco, fanSaida); }
            else if (tagBotaoClicado == 1) { PreencheBuracos_Linhas(_idVelho, _idNovo, larguraBuraco, fanSaida); }
            else if (tagBotaoClicado == 2) { PreencheBuracos_Fatias(_idVelho, _idNovo, larguraBuraco, fanSaida); }
            else if (tagBotaoClicado == 3) { PreencheBuracos_Colunas(_idVelho, _idNovo, larguraBuraco, fanSaida); PreencheBuracos_Linhas(_idVelho, _idNovo, larguraBuraco, fanSaida); }
            else if (tagBotaoClicado == 4) { PreencheBuracos_Colunas(_idVelho, _idNovo, larguraBuraco, fanSaida); PreencheBuracos_Fatias(_idVelho, _idNovo, larguraBuraco, fanSaida); }
            else if (tagBotaoClicado == 5) { PreencheBuracos_Linhas(_idVelho, _idNovo, larguraBuraco, fanSaida); PreencheBuracos_Fatias(_idVelho, _idNovo, larguraBuraco, fanSaida); }
            else if (tagBotaoClicado == 6)
            {
                PreencheBuracos_Colunas(_idVelho, _idNovo, larguraBuraco, fanSaida);
                PreencheBuracos_Linhas(_idVelho, _idNovo, larguraBuraco, fanSaida);
                PreencheBuracos_Fatias(_idVelho, _idNovo, larguraBuraco, fanSaida);
            }
            return fanSaida;
        }
        /// <summary>
        /// Replaces every run of idVelho along a column line that is at most larguraBuraco voxels
        /// long with idNovo, working in place. A run touching the volume edge also counts. For
        /// example, with width 2, runs of 1 or 2 voxels are replaced and a run of 3 is kept.
        /// </summary>
        public static void PreencheBuracos_Colunas(byte idVelho, byte idNovo, int larguraBuraco, CFantoma fanEntrada)
        {
            bool _flag = true;
            int n; // índice da coluna para percorrer em (coronal) absoluta vizinhança para esquerda/direita.
            int nDireita = 0; // número de V em sequência para direita da coluna atual.
            int nEsquerda = 0; // número de V em sequência para esquerda da coluna atual.
            // Full passes repeat until one pass makes no replacement.
            while (_flag)
            {
                _flag = false;
                int nsomas;
                for (int k = 0; k < fanEntrada.Fatias; k++)
                for (int i = 0; i < fanEntrada.Linhas; i++)
                    for (int j = 0; j < fanEntrada.Colunas; j++)
                        if (fanEntrada[k, i, j] == idVelho) 
                        {
                            if (j < fanEntrada.Colunas - 1)
                            {
                                n = j + 1; nDireita = 0; // varre à direita.
                                while (true) // Varre todas as colunas para direita e conta V's em sequência.
                                {
                                    if (fanEntrada[k, i, n] == idVelho)
                                    {
                                        nDireita++;
                                        // Counting stops once the limit is exceeded, so a long run
                                        // is never scanned to its end.
                                        if (nDireita > larguraBuraco) { break; } // Se a quantidade em seu trajeto superar o valor, sai.
                                    }
                                    else { break; }
                                    n++;
                                    if (n >= fanEntrada.Colunas) { break; } // Se atingir a borda, sai.

                                }
                            }
                            else { nDireita = 0; }
                            if (nDireita <= larguraBuraco)
                            {
                                if (j > 0)
                                {
                                    n = j - 1; nEsquerda = 0; // varre à esquerda.
                                    while (true) // Varre todas as colunas para esquerda e conta V's em sequência.
                                    {
                                        if (fanEntrada[k, i, n] == idVelho)
                                        {
                                            nEsquerda++;
                                            // The left count is tested against the combined total,
                                            // so the whole run, not each side, is limited.
                                            if (nDireita + nEsquerda > larguraBuraco) { break; } // Se a quantidade em seu trajeto superar o valor, sai.
                                        }
                                        else { break; }
                                        n--;
                                        if (n < 0) { break; } // Atingiu a borda, sai.

                                    }
                                }
                                else { nEsquerda = 0; }
                                // The +1 counts the current voxel itself.
                                nsomas = nDireita + nEsquerda + 1;
                                if (nsomas <= larguraBuraco)
                                {
                                    // Se a quantidade total de voxels for menor ou igual à "larguraBuraco, desconta esta quantidade...
                                    for (n = j - nEsquerda; n <= j + nDireita; n++)
                                    { 
                                        fanEntrada[k, i, n] = idNovo; 
                                        _flag = idNovo != idVelho; 
                                    }
                                }
                            }
                        }

            }
            // Retorna fanEntrada com trocas.
        }
        /// <summary>
        /// Same rule as PreencheBuracos_Colunas, applied along lines (the second index).
        /// </summary>
        public static void PreencheBuracos_Linhas(byte idVelho, byte idNovo, int larguraBuraco, CFantoma fanEntrada)
        {
            bool _flag = true;
            int i; // índice da linha para percorrer em (sagital) absoluta vizinhança para superior/inferior.
            int iCima = 0; // número de V em sequência para cima da linha atual.
            int iBaixo = 0; // número de V em sequência para baixo da linha atual.
            while (_flag)
            {
                _flag = false;
                int isomas;
                for (int k = 0; k < fanEntrada.Fatias; k++)
                    for (int i0 = 0; i0 < fanEntrada.Linhas; i0++)
                        for (int j = 0; j < fanEntrada.Colunas; j++)
                            if (fanEntrada[k, i0, j] == idVelho) // Detecta V
                            {
                                if (i0 < fanEntrada.Linhas - 1)
                                {
                                    i = i0 + 1; iBaixo = 0; // varre para baixo.
                                    while (true) // Varre todas as linhas para baixo e conta V's em sequência.
                                    {
                                        if (fanEntrada[k, i, j] == idVelho)
                                        {
                                            iBaixo++;
                                            if (iBaixo > larguraBuraco) { break; } // Se a quantidade em seu trajeto superar o valor, sai.
                                        }
                                        else { break; }
                                        i++;
                                        if (i >= fanEntrada.Linhas) { break; } // Se atingir a borda, sai.

                                    }
                                }
                                else { iBaixo = 0; }
                                if (iBaixo <= larguraBuraco)
                                {
                                    if (i0 > 0)
                                    {
                                        i = i0 - 1; iCima = 0; // varre para cima.
                                        while (true) // Varre todas as linhas para cima e conta V's em sequência.
                                        {
                                            if (fanEntrada[k, i, j] == idVelho)
                                            {
                                                iCima++;
                                                if (iBaixo + iCima > larguraBuraco) { break; } // Se a quantidade em seu trajeto superar o valor, sai.
                                            }
                                            else { break; }
                                            i--;
                                            if (i < 0) { break; } // Atingiu a borda, sai.

                                        }
                                    }
                                    else { iCima = 0; }
                                    isomas = iBaixo + iCima + 1;
                                    if (isomas <= larguraBuraco)
                                    {
                                        // Se a quantidade total de voxels for menor ou igual à "larguraBuraco", desconta esta quantidade...
                                        for (i = i0 - iCima; i <= i0 + iBaixo; i++)
                                        {
                                            fanEntrada[k, i, j] = idNovo;
                                            _flag = idNovo != idVelho;
                                        }
                                    }
                                }
                            }
            }
            // Retorna fanEntrada com trocas.
        }
        /// <summary>
        /// Same rule as PreencheBuracos_Colunas, applied along slices (the first index).
        /// </summary>
        public static void PreencheBuracos_Fatias(byte idVelho, byte idNovo, int larguraBuraco, CFantoma fanEntrada)
        {
            bool _flag = true;
            int k; // índice da fatia para percorrer em (transversal) absoluta vizinhança para anterior/posterior.
            int kFrente = 0; // número de V em sequência para a frente da fatia atual.
            int kAtras = 0; // número de V em sequência para atrás da fatia atual.
            while (_flag)
            {
                _flag = false;
                int ksomas;
                for (int k0 = 0; k0 < fanEntrada.Fatias; k0++)
                    for (int i = 0; i < fanEntrada.Linhas; i++)
                        for (int j = 0; j < fanEntrada.Colunas; j++)
                            if (fanEntrada[k0, i, j] == idVelho) // Detecta V
                            {
                                if (k0 < fanEntrada.Fatias - 1)
                                {
                                    k = k0 + 1; kFrente = 0; // varre para frente.
                                    while (true) // Varre todas as fatias para frente e conta V's em sequência.
                                    {
                                        if (fanEntrada[k, i, j] == idVelho)
                                        {
                                            kFrente++;
                                            if (kFrente > larguraBuraco) { break; } // Se a quantidade em seu trajeto superar o valor, sai.
                                        }
                                        else { break; }
                                        k++;
                                        if (k >= fanEntrada.Fatias) { break; } // Se atingir a borda, sai.

                                    }
                                }
                                else { kFrente = 0; }
                                if (kFrente <= larguraBuraco)
                                {
                                    if (k0 > 0)
                                    {
                                        k = k0 - 1; kAtras = 0; // varre para antes.
                                        while (true) // Varre todas as fatias para antes e conta V's em sequência.
                                        {
                                            if (fanEntrada[k, i, j] == idVelho)
                                            {
                                                kAtras++;
                                                if (kFrente + kAtras > larguraBuraco) { break; } // Se a quantidade em seu trajeto superar o valor, sai.
                                            }
                                            else { break; }
                                            k--;
                                            if (k < 0) { break; } // Atingiu a borda, sai.

                                        }
                                    }
                                    else { kAtras = 0; }
                                    ksomas = kFrente + kAtras + 1;
                                    if (ksomas <= larguraBuraco)
                                    {
                                        // Se a quantidade total de voxels for menor ou igual à "larguraBuraco", desconta esta quantidade...
                                        for (k = k0 - kAtras; k <= k0 + kFrente; k++)
                                        {
                                            fanEntrada[k, i, j] = idNovo;
                                            _flag = idNovo != idVelho;
                                        }
                                    }
                                }
                            }
            }
            // Retorna fanEntrada com trocas.
        }
        /// <summary>
        /// The seed voxel is always set to the new id, whatever it held. The walk then goes forward
        /// and backward along the slices and stops at the first voxel that is not idVelho or at the
        /// edge. Point3D X is the column, Y the line and Z the slice.
        /// </summary>
        public static void PreencheSementeEmDoisSentidos_Fatias(Point ptr2dIdVelhIdNovo, Point3D ptr3dCLFPosicaoAtual, CFantoma fan)
        {
            #region Declaração e inicialização de variáveis
            byte _idVelho = (byte)ptr2dIdVelhIdNovo.X;
            byte _idNovo = (byte)ptr2dIdVelhIdNovo.Y;
            int _lAtual = (int)ptr3dCLFPosicaoAtual.Y; //linha
            int _cAtual = (int)ptr3dCLFPosicaoAtual.X; //coluna
            int _fAtual = (int)ptr3dCLFPosicaoAtual.Z; //fatia
            #endregion
            // Preenche o fantoma fan com o id semente na linha atual, à frente e atrás.
            if (fan[_fAtual, _lAtual, _cAtual] != _idNovo) { fan[_fAtual, _lAtual, _cAtual] = _idNovo; }
            // Operação na fatia seguinte...
            int k = _fAtual + 1;
            while (k < fan.Fatias)
            {
                if (fan[k, _lAtual, _cAtual] == _idVelho) { fan[k, _lAtual, _cAtual] = _idNovo; }
                else { break; }
                k++;
            }
            // Operação na fatia anterior...
            k = _fAtual - 1;
            while (k >= 0)
            {
                if (fan[k, _lAtual, _cAtual] == _idVelho) { fan[k, _lAtual, _cAtual] = _idNovo; }
                else { return; }
                k--;
            }
        }
        /// <summary>
        /// Same as the slice version, walking along lines through the seed.
        /// </summary>
        public static void PreencheSementeEmDoisSentidos_Linhas(Point ptr2dIdVelhIdNovo, Point3D ptr3dCLFPosicaoAtual, CFantoma fan)
        {
            #region Declaração e inicialização de variáveis
            byte _idVelho = (byte)ptr2dIdVelhIdNovo.X;
            byte _idNovo = (byte)ptr2dIdVelhIdNovo.Y;
            int _lAtual = (int)ptr3dCLFPosicaoAtual.Y; //linha
            int _cAtual = (int)ptr3dCLFPosicaoAtual.X; //coluna
            int _fAtual = (int)ptr3dCLFPosicaoAtual.Z; //fatia
            #endregion
            // Preenche o fantoma fan com o id semente na coluna atual, à frente e atrás.
            if (fan[_fAtual, _lAtual, _cAtual] != _idNovo) { fan[_fAtual, _lAtual, _cAtual] = _idNovo; }
            // Operação na linha seguinte...
            int k = _lAtual + 1;
            while (k < fan.Linhas)
            {
                if (fan[_fAtual, k, _cAtual] == _idVelho) { fan[_fAtual, k, _cAtual] = _idNovo; }
                else { break; }
                k++;
            }
            // Operação na linha anterior...
            k = _lAtual - 1;
            while (k >= 0)
            {
                if (fan[_fAtual, k, _cAtual] == _idVelho) { fan[_fAtual, k, _cAtual] = _idNovo; }
                else { return; }
                k--;
            }
        }
        /// <summary>
        /// Same as the slice version, walking along columns through the seed.
        /// </summary>
        public static void PreencheSementeEmDoisSentidos_Colunas(Point ptr2dIdVelhIdNovo, Point3D ptr3dCLFPosicaoAtual, CFantoma fan)
        {
            #region Declaração e inicialização de variáveis
            byte _idVelho = (byte)ptr2dIdVelhIdNovo.X;
            byte _idNovo = (byte)ptr2dIdVelhIdNovo.Y;
            int _lAtual = (int)ptr3dCLFPosicaoAtual.Y; //linha
            int _cAtual = (int)ptr3dCLFPosicaoAtual.X; //coluna
            int _fAtual = (int)ptr3dCLFPosicaoAtual.Z; //fatia
            #endregion
            // Preenche o fantoma fan com o id semente na linha atual, à frente e atrás.
            if (fan[_fAtual, _lAtual, _cAtual] != _idNovo) { fan[_fAtual, _lAtual, _cAtual] = _idNovo; }
            // Operação na coluna seguinte...
            int k = _cAtual + 1;
            while (k < fan.Colunas)
            {
                if (fan[_fAtual, _lAtual, k] == _idVelho) { fan[_fAtual, _lAtual, k] = _idNovo; }
                else { break; }
                k++;
            }
            // Operação na coluna anterior...
            k = _cAtual - 1;
            while (k >= 0)
            {
                if (fan[_fAtual, _lAtual, k] == _idVelho) { fan[_fAtual, _lAtual, k] = _idNovo; }
                else { return; }
                k--;
            }
        }
        // Descrição: preenche com a semente nos 6 sentidos os pontos na orientação nessa sequência: Fatias, Linhas e Colunas.
        // Notas: fan tem que ser o fantoma que será usado como volume de preenchimento, o "buffer" antes de ser criado no SGI.
        public static void PreencheSementeNosSeisSentidos(Point ptr2dIdVelhoNovo, Point3D ptr3dCLFPosicaoAtual, CFantoma fan)
        {
            PreencheSementeEmDoisSentidos_Fatias(ptr2dIdVelhoNovo, ptr3dCLFPosicaoAtual, fan);
            PreencheSementeEmDoisSentidos_Linhas(ptr2dIdVelhoNovo, ptr3dCLFPosicaoAtual, fan);
            PreencheSementeEmDoisSentidos_Colunas(ptr2dIdVelhoNovo, ptr3dCLFPosicaoAtual, fan);
        }
        // Descrição: método que percorre os pixels vizinhos para preencher com a semente (o método super semente em 5 fatias).
        public static void PreencheEmVoltaDaSemente5(byte idApagado, byte idSemente, int ilinha, int jcoluna, int kfatia, CFantoma fan)
        {
            uint nVoxelAtual = fan.VoxelAtual(kfatia, ilinha, jcoluna); // Posição do pixel atual.
            uint nvz;
            // Parâmetros de vizinhança...
            int kMin = 0; int kMax = (int)fan.Fatias - 1;
            int iMin = 0; int iMax = (int)fan.Linhas - 1;
            int jMin = 0; int jMax = (int)fan.Colunas - 1;
            //>> PROCESSAMENTO - Começa com 5 de faixa de cobertura na fatia do ponto selecionado e coloca a semente nos vizinhos com _idApagado.

            int k = kfatia; // índice k aponta para a fatia semente.
            for (int i = ilinha - 1; i <= ilinha + 1; i++)
                for (int j = jcoluna - 1; j <= jcoluna + 1; j++)
                    if (j >= jMin && j <= jMax) // Sem "saturação virtual" para colunas.
                        if (i >= iMin && i <= iMax) // Sem "saturação virtual" para linhas.
                            if (k >= kMin && k <= kMax) // Sem "saturação virtual" para fatias.
                            {
                                nvz = fan.VoxelAtual(k, i, j);
                                if (nVoxelAtual != nvz)
                                    if (fan[(int)nvz] == idApagado)
                                        if (i == ilinha || j == jcoluna) { fan[(int)nvz] = idSemente; } // Cruz de 3 de cada lado somente.

                            }

        }
        /// <summary>
        /// Converts a flat voxel index to line, column and slice before delegating.
        /// </summary>
        public static void PreencheEmVoltaDaSemente5(byte idApagado, byte idSemente, uint nvoxel, CFantoma fan)
        {
            PreencheEmVoltaDaSemente5(idApagado, idSemente, (int)fan.LinhaAtual(nvoxel), (int)fan.ColunaAtual(nvoxel), (int)fan.FatiaAtual(nvoxel), fan);
        }
        // Descrição: método que percorre os pixels vizinhos para preencher com a semente (o método super semente em 9 pontos da fatia atual).
        public static void PreencheEmVoltaDaSemente9(byte idApagado, byte idSemente, int ilinha, int jcoluna, int kfatia, CFantoma fan)
        {
            uint nVoxelAtual = fan.VoxelAtual(kfatia, ilinha, jcoluna); // Posição do pixel atual.
            uint nvz; // posição do pixel visitado corrente.
            // Parâmetros de vizinhança...
            int kMin = 0; int kMax = (int)fan.Fatias - 1;
            int iMin = 0; int iMax = (int)fan.Linhas - 1;
            int jMin = 0; int jMax = (int)fan.Colunas - 1;
            // PROCESSAMENTO - Coloca a semente nos pontos vizinhos com idApagado na fatia atual kfatia.
            int k = kfatia;
            for (int i = ilinha - 1; i <= ilinha + 1; i++)
                for (int j = jcoluna - 1; j <= jcoluna + 1; j++)
                    if (j >= jMin && j <= jMax) // Sem "saturação virtual" para colunas.
                        if (i >= iMin && i <= iMax) // Sem "saturação virtual" para linhas.
                            if (k >= kMin && k <= kMax) // Sem "saturação virtual" para fatias.
                            {
                                nvz = fan.VoxelAtual(k, i, j);
                                if (nVoxelAtual != nvz)
                                    if (fan[(int)nvz] == idApagado)
                                        fan[(int)nvz] = idSemente;
                            }
        }
        public static void PreencheEmVoltaDaSemente9(byte idVelho, byte idSemente, uint nvoxel, CFantoma fan)
        {
            PreencheEmVoltaDaSemente9(idVelho, idSemente, (int)fan.LinhaAtual(nvoxel), (int)fan.ColunaAtual(nvoxel), (int)fan.FatiaAtual(nvoxel), fan);
        }
        // Descrição: método que percorre os pixels vizinhos para preencher com a semente (o método super semente em 27 fatias).
        public static void PreencheEmVoltaDaSemente27(byte idVelho, byte idSemente, int ilinha, int jcoluna, int kfatia, CFantoma fan)
        {
            uint nVoxelAtual = fan.VoxelAtual(kfatia, ilinha, jcoluna); // Posição do pixel atual.
            uint nvz; // posição do pixel visitado corrente.
            // Parâmetros de vizinhança...
            int kMin = 0; int kMax = (int)fan.Fatias - 1;
            int iMin = 0; int iMax = (int)fan.Linhas - 1;
            int jMin = 0; int jMax = (int)fan.Colunas - 1;
            // PROCESSAMENTO - Começa com 3 fatias de cobertura vizinhanças e coloca a semente nos pontos vizinhos com idVelho.
            int k;
            // Percorre a fatia anterior, a atual e a seguinte da fatia semente.
            for (k = kfatia - 1; k <= kfatia + 1; k++)
                for (int i = ilinha - 1; i <= ilinha + 1; i++)
                    for (int j = jcoluna - 1; j <= jcoluna + 1; j++)
                        if (j >= jMin && j <= jMax) // Sem "saturação virtual" para colunas.
                            if (i >= iMin && i <= iMax) // Sem "saturação virtual" para linhas.
                                if (k >= kMin && k <= kMax) // Sem "saturação virtual" para fatias.
                                {
                                    nvz = fan.VoxelAtual(k, i, j);
                                    if (nVoxelAtual != nvz)
                                        if (fan[(int)nvz] == idVelho)
                                            fan[(int)nvz] = idSemente;
                                }
        }
        public static void PreencheEmVoltaDaSemente27(byte idNovo, byte idSemente, uint nvoxel, CFantoma fan)
        {
            PreencheEmVoltaDaSemente27(idNovo, idSemente, (int)fan.LinhaAtual(nvoxel), (int)fan.ColunaAtual(nvoxel), (int)fan.FatiaAtual(nvoxel), fan);
        }
        // Descrição: método que percorre os pixels vizinhos para preencher com a semente em cruz 3d (o método super semente em 7 fatias).
        public static void PreencheEmVoltaDaSemente7(byte idVelho, byte idSemente, int ilinha, int jcoluna, int kfatia, CFantoma fan)
        {
            uint nVoxelAtual = fan.VoxelAtual(kfatia, ilinha, jcoluna); // Posição do pixel atual.
            uint nvz; // posição do pixel visitado corrente.
            // Parâmetros de vizinhança...
            int kMin = 0; int kMax = (int)fan.Fatias - 1;
            int iMin = 0; int iMax = (int)fan.Linhas - 1;
            int jMin = 0; int jMax = (int)fan.Colunas - 1;
            // PROCESSAMENTO - Começa com 3 fatias de cobertura vizinhanças e coloca a semente nos pontos vizinhos com idVelho.
            for (int k = kfatia - 1; k <= kfatia + 1; k++)
                for (int i = ilinha - 1; i <= ilinha + 1; i++)
                    for (int j = jcoluna - 1; j <= jcoluna + 1; j++)
                        if (j >= jMin && j <= jMax) // Sem "saturação virtual" para colunas.
                            if (i >= iMin && i <= iMax) // Sem "saturação virtual" para linhas.
                                if (k >= kMin && k <= kMax) // Sem "saturação virtual" para fatias.
                                {
                                    nvz = fan.VoxelAtual(k, i, j);
                                    if (nVoxelAtual != nvz)
                                        if (fan[(int)nvz] == idVelho)
                                            if ((k == kfatia && i == ilinha) || (k == kfatia && j == jcoluna) || (i == ilinha && j == jcoluna)) // Somente se colocar a semente nas 3 outras fatias passadas.
                                                fan[(int)nvz] = idSemente;
                                }
        }
        public static void PreencheEmVoltaDaSemente7(byte idApagado, byte idSemente, uint nvoxel, CFantoma fan)
        {
            PreencheEmVoltaDaSemente7(idApagado, idSemente, (int)fan.LinhaAtual(nvoxel), (int)fan.ColunaAtual(nvoxel), (int)fan.FatiaAtual(nvoxel), fan);
        }
        /// <summary>
        /// Every in-range voxel of the 3×3×3 block, centre included, that is not idRef becomes
        /// idNovo. Note that the condition is on idRef, not on an old id.
        /// </summary>
        public static void PreencheVizinhanca(int iatual, int jatual, int katual, byte idRef, byte idNovo, CFantoma fan)
        {
            for (int k = katual - 1; k <= katual + 1; k++)
                for (int i = iatual - 1; i <= iatual + 1; i++)
                    for (int j = jatual - 1; j <= jatual + 1; j++)
                        if (k > -1 && k < fan.Fatias && i > -1 && i < fan.Linhas && j > -1 && j < fan.Colunas)
                            if (fan[k, i, j] != idRef) { fan[k, i, j] = idNovo; }
        }
        #endregion
        #endregion
    }
}
