using System;
using System.Collections.Generic;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    /// <summary>
    /// The stack routines of DIP's Trocas, Segmentações and Estudos menus. Each _Fclf/_Plh member reads its
    /// dialog as the handler lays it out (table cell 0 holds the row name, cells 1 to 3 the values) and either
    /// calls the CFantoma routine of the same job through ToCFantoma/ToCFantomaSGI, or does the work here
    /// with the stack's own routines.
    /// </summary>
    public partial class CFantomaSGI : CFantomaBASE
    {
        #region Conversões com CFantoma
        /// <summary>
        /// The same voxels in a CFantoma; both classes store the stack slice by slice, row by row.
        /// </summary>
        public CFantoma ToCFantoma()
        {
            CFantoma fan = new CFantoma(new Szi3D(Colunas, Linhas, Fatias));
            Array.Copy(Buf1D, fan.Buf1D, NVoxels);
            fan.Nome = Nome;
            return fan;
        }

        public static CFantomaSGI ToCFantomaSGI(CFantoma fan)
        {
            CFantomaSGI fanSaida = new CFantomaSGI((int)fan.Fatias, (int)fan.Linhas, (int)fan.Colunas);
            Array.Copy(fan.Buf1D, fanSaida.Buf1D, fanSaida.NVoxels);
            fanSaida.Nome = fan.Nome;
            return fanSaida;
        }
        #endregion Conversões com CFantoma

        #region Trocas
        /// <summary>
        /// Table rows: (x0, y0, z0), (Δx, Δy, Δz), (IdNovo). Inside the box every voxel holding IdNovo takes the id
        /// most frequent among its 26 neighbours other than its own (CEstatistica.VizinhoMaisFrequenteDifIdAtual),
        /// reading the stack as it changes, as CFantoma.TrocaIdModaRegiao3D_Plh.
        /// </summary>
        public CFantomaSGI TrocaIdModaRegiao3D_Plh(Planilha plh)
        {
            int c0 = CConverteWF.ToInt(plh, 0, 1), l0 = CConverteWF.ToInt(plh, 0, 2), f0 = CConverteWF.ToInt(plh, 0, 3);
            int cf = Math.Min(Colunas, c0 + CConverteWF.ToInt(plh, 1, 1)), lf = Math.Min(Linhas, l0 + CConverteWF.ToInt(plh, 1, 2)),
                ff = Math.Min(Fatias, f0 + CConverteWF.ToInt(plh, 1, 3));
            byte idNovo = CConverteWF.ToByte(plh, 2, 1);
            CFantoma fan = ToCFantoma();
            for (int f = Math.Max(0, f0); f < ff; f++)
                for (int l = Math.Max(0, l0); l < lf; l++)
                    for (int c = Math.Max(0, c0); c < cf; c++)
                        if (fan[f, l, c] == idNovo) fan[f, l, c] = CEstatistica.VizinhoMaisFrequenteDifIdAtual(f, l, c, fan);
            return ToCFantomaSGI(fan);
        }

        /// <summary>
        /// Table rows: (ID Velho, ID Novo, %), seed (x, y, z).
        /// </summary>
        public CFantomaSGI TrocaRegiaoAPartirDePercentual(Planilha plh)
            => TrocaRegiaoAPartirDePercentual(CConverteWF.ToByte(plh, 0, 1), CConverteWF.ToByte(plh, 0, 2), CConverteWF.ToDouble(plh, 0, 3),
                                              CConverteWF.ToInt(plh, 1, 1), CConverteWF.ToInt(plh, 1, 2), CConverteWF.ToInt(plh, 1, 3),
                                              0, 0, 0, Colunas, Linhas, Fatias, 1, CGNA.randNativo);

        /// <summary>
        /// Table rows with bParalelepipedoFornecido false: (ID Velho, ID Novo, ID do paralelepípedo), seed, (%);
        /// the box is the one of the paralelepípedo's id. With true: (ID Velho, ID Novo, %), seed, location and
        /// dimensions of the box.
        /// </summary>
        public CFantomaSGI TrocaParalelepipedo_Plh(bool bParalelepipedoFornecido, Planilha plh)
        {
            byte idVelho = CConverteWF.ToByte(plh, 0, 1), idNovo = CConverteWF.ToByte(plh, 0, 2);
            int cs = CConverteWF.ToInt(plh, 1, 1), ls = CConverteWF.ToInt(plh, 1, 2), fs = CConverteWF.ToInt(plh, 1, 3);
            if (bParalelepipedoFornecido)
                return TrocaRegiaoAPartirDePercentual(idVelho, idNovo, CConverteWF.ToDouble(plh, 0, 3), cs, ls, fs,
                    CConverteWF.ToInt(plh, 2, 1), CConverteWF.ToInt(plh, 2, 2), CConverteWF.ToInt(plh, 2, 3),
                    CConverteWF.ToInt(plh, 3, 1), CConverteWF.ToInt(plh, 3, 2), CConverteWF.ToInt(plh, 3, 3), 2, CGNA.randNativo);
            VolumeOfInterest voi = VoiFromIds(CConverteWF.ToByte(plh, 0, 3), 0);
            return TrocaRegiaoAPartirDePercentual(idVelho, idNovo, CConverteWF.ToDouble(plh, 2, 1), cs, ls, fs,
                voi.Cmin, voi.Lmin, voi.Fmin, voi.Colunas, voi.Linhas, voi.Fatias, 2, CGNA.randNativo);
        }

        /// <summary>
        /// Grows a region of idNovo from the seed over idVelho voxels, as CFantoma.TrocaRegiaoAPartirDePercentual and
        /// CFantoma.TrocaParalelepipedo: the seed, when it holds idVelho, takes idNovo, then the seed and the swapped
        /// voxels of the box are drawn at random and the idVelho voxels of the drawn voxel's (2·nDistancia + 1)³
        /// neighbourhood take idNovo, until percentual % of the idVelho voxels of the stack have been swapped or no
        /// drawable swapped voxel has an idVelho neighbour left.
        /// </summary>
        public CFantomaSGI TrocaRegiaoAPartirDePercentual(byte idVelho, byte idNovo, double percentual,
            int cSemente, int lSemente, int fSemente, int c0, int l0, int f0, int dc, int dl, int df, int nDistancia, Random rand)
        {
            CFantomaSGI f = Clone();
            int cf = Math.Min(Colunas, c0 + dc), lf = Math.Min(Linhas, l0 + dl), ff = Math.Min(Fatias, f0 + df);
            c0 = Math.Max(0, c0); l0 = Math.Max(0, l0); f0 = Math.Max(0, f0);
            if (c0 >= cf || l0 >= lf || f0 >= ff || f[fSemente, lSemente, cSemente] != idVelho) return f;
            int NTrocas = (int)(ContaVoxels(idVelho) * percentual / 100.0);
            f[fSemente, lSemente, cSemente] = idNovo;
            int NFeitas = 0;
            List<int[]> lista = new List<int[]> { new[] { fSemente, lSemente, cSemente } };
            while (NFeitas < NTrocas && lista.Count > 0)
            {
                int n = rand.Next(lista.Count), k = lista[n][0], i = lista[n][1], j = lista[n][2];
                lista[n] = lista[lista.Count - 1];
                lista.RemoveAt(lista.Count - 1);
                for (int kv = Math.Max(0, k - nDistancia); kv <= Math.Min(Fatias - 1, k + nDistancia) && NFeitas < NTrocas; kv++)
                    for (int iv = Math.Max(0, i - nDistancia); iv <= Math.Min(Linhas - 1, i + nDistancia) && NFeitas < NTrocas; iv++)
                        for (int jv = Math.Max(0, j - nDistancia); jv <= Math.Min(Colunas - 1, j + nDistancia) && NFeitas < NTrocas; jv++)
                            if (f[kv, iv, jv] == idVelho)
                            {
                                f[kv, iv, jv] = idNovo;
                                NFeitas++;
                                if (kv >= f0 && kv < ff && iv >= l0 && iv < lf && jv >= c0 && jv < cf) lista.Add(new[] { kv, iv, jv });
                            }
            }
            return f;
        }

        /// <summary>
        /// Text boxes: the kept ids (separated by spaces) and the eraser id (CFantoma.MantemIntervaloIDs_FclfVti).
        /// </summary>
        public CFantomaSGI MantemIntervaloIDs_Fclf(FormaCLF fclf) => MantemIds(fclf.ToListByte_TextBox(0), fclf.ToByte(1));

        /// <summary>
        /// Every voxel whose id is not in the list takes idBorracha.
        /// </summary>
        public CFantomaSGI MantemIds(IList<byte> listaIdsMantidos, byte idBorracha)
        {
            CFantomaSGI f = Clone();
            for (int n = 0; n < NVoxels; n++)
                if (!listaIdsMantidos.Contains(f[n])) f[n] = idBorracha;
            return f;
        }

        /// <summary>
        /// Table rows: IDVelho, IDNovo (cells 0 and 1); a voxel takes the new id of the first pair whose old id it
        /// holds (TrocaArrayIdsPorArrayIds).
        /// </summary>
        public CFantomaSGI TrocaColecaoIds_Plh(Planilha plh)
        {
            CConverteWF.ToArray1DByte(plh, 0, out byte[] vtbVelhos, 1, out byte[] vtbNovos);
            return TrocaArrayIdsPorArrayIds(vtbVelhos, vtbNovos);
        }

        /// <summary>
        /// Table rows (value in cell 1): Id Interno, Id do Contorno, Id do Fundo, Nº de Voxels para Parar um Ciclo;
        /// the three ids must differ (CFantoma.TrocaIdInternoPorContorno_MC_PlhArrayList), then
        /// TrocaIdInternoPorContorno_MC.
        /// </summary>
        public CFantomaSGI TrocaIdInternoPorContorno_MC_Plh(Planilha plh)
        {
            byte idInterno = CConverteWF.ToByte(plh, 0, 1), idContorno = CConverteWF.ToByte(plh, 1, 1), idFundo = CConverteWF.ToByte(plh, 2, 1);
            if (idContorno == idInterno || idContorno == idFundo)
                throw new Exception("Os ids informados devem ser diferentes!!!!");
            return TrocaIdInternoPorContorno_MC(idInterno, idContorno, CConverteWF.ToInt(plh, 3, 1));
        }

        /// <summary>
        /// Text boxes: odd sizes of the neighbourhood (columns, rows, slices); each voxel takes the mode of its
        /// neighbourhood in the input (CFantoma.TrocaPorModa_FclfPt3).
        /// </summary>
        public CFantomaSGI TrocaPorModa_Fclf(FormaCLF fclf) => ToCFantomaSGI(CFantoma.TrocaPorModa_FclfPt3(fclf, ToCFantoma()));

        /// <summary>
        /// Text boxes: IdVelhoBuraco, IdNovoContorno, odd edge of the mode filter (CFantoma.TrocaIdsModa_FclfPt3).
        /// </summary>
        public CFantomaSGI TrocaIdsModa_FclfPt3(CForm forma, FormaCLF fclf) => ToCFantomaSGI(CFantoma.TrocaIdsModa_FclfPt3(forma, fclf, ToCFantoma()));

        /// <summary>
        /// Text boxes: IdVelho, IdNovo, width of the hole; radio button: the directions searched (0 columns,
        /// 1 rows, 2 slices, 3 columns and rows, 4 columns and slices, 5 rows and slices, 6 all three), as
        /// CFantoma.PreencheBuracos_FclfPt_CrbR.
        /// </summary>
        public CFantomaSGI PreencheBuracos_FclfCrb(FormaCLF fclf, ColecaoRadioButton crb)
            => PreencheBuracos(fclf.ToByte(0), fclf.ToByte(1), !string.IsNullOrEmpty(fclf[2]) ? fclf.ToInt(2) : 1, crb.tagRadioButton);

        public CFantomaSGI PreencheBuracos(byte idVelho, byte idNovo, int larguraBuraco, int tagDirecoes)
        {
            CFantomaSGI f = Clone();
            if (tagDirecoes == 0 || tagDirecoes == 3 || tagDirecoes == 4 || tagDirecoes == 6) f.PreencheBuracos_Colunas(idVelho, idNovo, larguraBuraco);
            if (tagDirecoes == 1 || tagDirecoes == 3 || tagDirecoes == 5 || tagDirecoes == 6) f.PreencheBuracos_Linhas(idVelho, idNovo, larguraBuraco);
            if (tagDirecoes == 2 || tagDirecoes == 4 || tagDirecoes == 5 || tagDirecoes == 6) f.PreencheBuracos_Fatias(idVelho, idNovo, larguraBuraco);
            return f;
        }

        /// <summary>
        /// Text boxes: IdContorno, IdNovoInterno, IdNovoExterno. Inside the box of the contour id every voxel that
        /// is neither contour nor interior takes the id fd gives for {contour, interior, exterior, row, column,
        /// slice} (ObtemIdVoxel_ContornoInternoOuExterno_2D or _3D: interior when enclosed by the contour),
        /// as CFantoma.PreencheBuracosInternosExternos1Orgao_FclfPt3.
        /// </summary>
        public CFantomaSGI PreencheBuracosInternosExternos1Orgao_Fclf(FormaCLF fclf, fdToByte_Array1DRVolSgi fd)
        {
            byte idContorno = fclf.ToByte(0);
            return PreencheBuracosInternosExternos(idContorno, fclf.ToByte(1), fclf.ToByte(2), VoiFromIds(idContorno, 0), true, Clone(), fd);
        }

        /// <summary>
        /// Text box: IdFundo. Each organ of the stack, in ascending id order, is filled in its own box with its own
        /// id as contour and interior; voxels fd classes as exterior keep their id
        /// (CFantoma.PreencheBuracosInternosExternosNOrgaos_FclfR).
        /// </summary>
        public CFantomaSGI PreencheBuracosInternosExternosNOrgaos_Fclf(FormaCLF fclf, fdToByte_Array1DRVolSgi fd)
        {
            byte idFundo = fclf.ToByte(0);
            CFantomaSGI f = Clone();
            foreach (KeyValuePair<byte, VolumeOfInterest> par in ObtemVois(false, idFundo))
                if (par.Key != idFundo)
                    PreencheBuracosInternosExternos(par.Key, par.Key, idFundo, par.Value, false, f, fd);
            return f;
        }

        private static CFantomaSGI PreencheBuracosInternosExternos(byte idContorno, byte idNovoInterno, byte idNovoExterno, VolumeOfInterest voi,
            bool bEscreverExterno, CFantomaSGI f, fdToByte_Array1DRVolSgi fd)
        {
            for (int k = voi.Fmin; k < voi.FmaxExclusivo; k++)
                for (int i = voi.Lmin; i < voi.LmaxExclusivo; i++)
                    for (int j = voi.Cmin; j < voi.CmaxExclusivo; j++)
                    {
                        byte id = f[k, i, j];
                        if (id == idContorno || id == idNovoInterno) continue;
                        byte idRetornado = fd(new double[] { idContorno, idNovoInterno, idNovoExterno, i, j, k }, voi, f);
                        if (bEscreverExterno || idRetornado != idNovoExterno) f[k, i, j] = idRetornado;
                    }
            return f;
        }
        #endregion Trocas

        #region Órgãos (Estudos)
        /// <summary>
        /// Text boxes: Id Interno (Velho), Id do Contorno (Novo), Nº de Camadas (CFantoma.ConstrucaoContorno_FclfPt3).
        /// </summary>
        public CFantomaSGI ConstrucaoContorno_Fclf(FormaCLF fclf) => ToCFantomaSGI(CFantoma.ConstrucaoContorno_FclfPt3(fclf, ToCFantoma()));

        /// <summary>
        /// Text boxes: Id Interno (Novo), Id do Contorno, Id do Fundo Temporário (CFantoma.PreencheConteudo1Orgao_FclfPt3).
        /// </summary>
        public CFantomaSGI PreencheConteudo1Orgao_Contorno3DFechado_Fclf(FormaCLF fclf) => ToCFantomaSGI(CFantoma.PreencheConteudo1Orgao_FclfPt3(fclf, ToCFantoma()));

        /// <summary>
        /// Text boxes: Id Interno (Novo), Id do Contorno (Velho); CriaConteudo1Orgao in the box of the contour.
        /// </summary>
        public CFantomaSGI CriaConteudo1Orgao_Fclf(FormaCLF fclf)
        {
            byte idContorno = fclf.ToByte(1);
            return CriaConteudo1Orgao(fclf.ToByte(0), idContorno, VoiFromIds(idContorno, 0));
        }

        /// <summary>
        /// Text boxes: Nº de voxels, IdAjustado + ids para troca, sizes of the median filter
        /// (CFantoma.AjustaID_Mediana_MC_Fclf2RVtiPtr3).
        /// </summary>
        public CFantomaSGI AjustaID_Mediana_MC_Fclf(FormaCLF fclf) => ToCFantomaSGI(CFantoma.AjustaID_Mediana_MC_Fclf2RVtiPtr3(fclf, ToCFantoma()));
        #endregion Órgãos (Estudos)

        #region Segmentações
        public CFantomaSGI SegmentacaoLimiarSGI_Flcf(FormaCLF fclf) => SegmentacaoLimiarSGI(fclf.ToDouble());

        /// <summary>
        /// Each slice thresholded at its mean, median or mode (CFantoma.SegmentacaoLimiar).
        /// </summary>
        public CFantomaSGI SegmentacaoLimiar_Enum(CForm forma, EnumMedidasTendencia enumMT) => ToCFantomaSGI(CFantoma.SegmentacaoLimiar(enumMT, ToCFantoma()));

        /// <summary>
        /// Text box: the upper thresholds, separated by spaces (CFantoma.SegmentacaoLimiar).
        /// </summary>
        public CFantomaSGI SegmentacaoLimiar_Fclf(FormaCLF fclf) => ToCFantomaSGI(CFantoma.SegmentacaoLimiar(fclf, ToCFantoma()));

        /// <summary>
        /// Text box: the bit position counted from 1 (SegmentacaoBit counts from 0).
        /// </summary>
        public CFantomaSGI SegmentacaoBit_Fclf(FormaCLF fclf) => SegmentacaoBit(fclf.ToInt() - 1);

        public CFantomaSGI SegmentacaoBit_MC() => SegmentacaoBit_MC(CGNA.randNativo);

        /// <summary>
        /// Each voxel becomes 255 or 0 after one of its eight bits drawn at random (CFantoma.SegmentacaoBit_MC).
        /// </summary>
        public CFantomaSGI SegmentacaoBit_MC(Random rand)
        {
            CFantomaSGI fanSaida = new CFantomaSGI(Size);
            for (int n = 0; n < NVoxels; n++)
                fanSaida[n] = ((this[n] >> rand.Next(0, 8)) & 1) == 1 ? byte.MaxValue : byte.MinValue;
            return fanSaida;
        }

        /// <summary>
        /// Q-Ising on the axial, coronal and sagittal slices (CFantoma.SegmentacaoQIsing_FclfRCrbStrInt).
        /// </summary>
        public CFantomaSGI SegmentacaoQIsing_FclfCrb(bool bComDispersao, string strMedidaTendencia, FormaCLF fclf, ColecaoRadioButton crb)
            => ToCFantomaSGI(CFantoma.SegmentacaoQIsing_FclfRCrbStrInt(fclf, bComDispersao, crb, strMedidaTendencia, ToCFantoma()));

        /// <summary>
        /// Text boxes: Nº CT Limiar, Nº Máximo de Regiões.
        /// </summary>
        public CFantomaSGI SegmentacaoFusao(FormaCLF fclf) => SegmentacaoFusao(fclf.ToDouble(0), fclf.ToInt(1));

        /// <summary>
        /// Fusion of 3D regions: voxels sharing a face fuse into one region when their tones differ by at most
        /// nctLimiar. The NMaximoRegioes largest regions keep the mean tone of their voxels (rounded); the voxels
        /// of the other regions take 0.
        /// </summary>
        public CFantomaSGI SegmentacaoFusao(double nctLimiar, int NMaximoRegioes)
        {
            int[] vtiRotulos = new int[NVoxels];
            List<int> listaTamanhos = new List<int>();
            List<double> listaSomas = new List<double>();
            Stack<int> pilha = new Stack<int>();
            int NPorFatia = Linhas * Colunas;
            for (int n0 = 0; n0 < NVoxels; n0++)
            {
                if (vtiRotulos[n0] != 0) continue;
                int rotulo = listaTamanhos.Count + 1, tamanho = 0;
                double soma = 0;
                vtiRotulos[n0] = rotulo;
                pilha.Push(n0);
                while (pilha.Count > 0)
                {
                    int n = pilha.Pop();
                    tamanho++;
                    soma += this[n];
                    int k = n / NPorFatia, i = n % NPorFatia / Colunas, j = n % Colunas;
                    for (int v = 0; v < 6; v++)
                    {
                        int kv = k + vizinhos6[v, 0], iv = i + vizinhos6[v, 1], jv = j + vizinhos6[v, 2];
                        if (kv < 0 || kv >= Fatias || iv < 0 || iv >= Linhas || jv < 0 || jv >= Colunas) continue;
                        int nv = VoxelAtual(kv, iv, jv);
                        if (vtiRotulos[nv] == 0 && Math.Abs(this[nv] - this[n]) <= nctLimiar)
                        {
                            vtiRotulos[nv] = rotulo;
                            pilha.Push(nv);
                        }
                    }
                }
                listaTamanhos.Add(tamanho);
                listaSomas.Add(soma);
            }
            int[] vtiOrdem = new int[listaTamanhos.Count];
            for (int r = 0; r < vtiOrdem.Length; r++) vtiOrdem[r] = r;
            Array.Sort(vtiOrdem, (a, b) => listaTamanhos[b] != listaTamanhos[a] ? listaTamanhos[b].CompareTo(listaTamanhos[a]) : a.CompareTo(b));
            byte[] vtbTomRotulo = new byte[listaTamanhos.Count + 1];
            for (int r = 0; r < Math.Min(Math.Max(0, NMaximoRegioes), vtiOrdem.Length); r++)
            {
                int ir = vtiOrdem[r];
                vtbTomRotulo[ir + 1] = (byte)Math.Round(listaSomas[ir] / listaTamanhos[ir]);
            }
            CFantomaSGI fanSaida = new CFantomaSGI(Size);
            for (int n = 0; n < NVoxels; n++) fanSaida[n] = vtbTomRotulo[vtiRotulos[n]];
            return fanSaida;
        }
        #endregion Segmentações
        #region Pontos (x, y, z) de arquivos TXT
        /// <summary>
        /// The first three fields (x, y, z) of every non-empty line of the text file, separated by blanks; a
        /// decimal comma or point is read.
        /// </summary>
        public static List<double[]> LePontosXYZ(string strNomeCompletoArquivoTXT)
        {
            List<double[]> listaPontos = new List<double[]>();
            foreach (string strLinha in System.IO.File.ReadAllLines(strNomeCompletoArquivoTXT))
            {
                if (string.IsNullOrWhiteSpace(strLinha)) continue;
                string[] strsCampos = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha.Trim());
                listaPontos.Add(new double[] { CConverteMistas.ToDouble(strsCampos[0]), CConverteMistas.ToDouble(strsCampos[1]), CConverteMistas.ToDouble(strsCampos[2]) });
            }
            return listaPontos;
        }

        /// <summary>
        /// Points in real coordinates (cm) voxelised with a cubic voxel of edge arestaVoxel: the stack spans the
        /// box of the points (floor((max - min) / aresta) + 1 voxels per axis), and the voxel of each point
        /// (column from x, row from y, slice from z) takes id; the others are 0.
        /// </summary>
        public static CFantomaSGI ToCFantomaSGI_PontosReais(IList<double[]> listaPontos, double arestaVoxel, byte id)
        {
            double[] vtrMin = { double.MaxValue, double.MaxValue, double.MaxValue }, vtrMax = { double.MinValue, double.MinValue, double.MinValue };
            foreach (double[] pt in listaPontos)
                for (int e = 0; e < 3; e++)
                {
                    vtrMin[e] = Math.Min(vtrMin[e], pt[e]);
                    vtrMax[e] = Math.Max(vtrMax[e], pt[e]);
                }
            if (listaPontos.Count == 0) return new CFantomaSGI(0, 0, 0);
            Func<double, int, int> indice = (valor, e) => (int)Math.Floor((valor - vtrMin[e]) / arestaVoxel);
            CFantomaSGI fanSaida = new CFantomaSGI(indice(vtrMax[2], 2) + 1, indice(vtrMax[1], 1) + 1, indice(vtrMax[0], 0) + 1);
            foreach (double[] pt in listaPontos)
                fanSaida[indice(pt[2], 2), indice(pt[1], 1), indice(pt[0], 0)] = id;
            return fanSaida;
        }

        /// <summary>
        /// Points given as voxel positions (x column, y row, z slice) of a stack of the given size: the voxel of
        /// each point inside the stack takes id; the others are 0.
        /// </summary>
        public static CFantomaSGI ToCFantomaSGI_PontosPixels(IList<double[]> listaPontos, int colunas, int linhas, int fatias, byte id)
        {
            CFantomaSGI fanSaida = new CFantomaSGI(fatias, linhas, colunas);
            foreach (double[] pt in listaPontos)
            {
                int c = (int)Math.Round(pt[0]), l = (int)Math.Round(pt[1]), f = (int)Math.Round(pt[2]);
                if (c >= 0 && c < colunas && l >= 0 && l < linhas && f >= 0 && f < fatias) fanSaida[f, l, c] = id;
            }
            return fanSaida;
        }
        #endregion Pontos (x, y, z) de arquivos TXT

        #region Escala logarítmica
        /// <summary>
        /// The tones carried onto the logarithmic scale of the MC dose stacks (CriaFanSinteticoEnergiaXY and its
        /// siblings map each value v to ln(v + e)): ln(v + e) is spread linearly so that the smallest and largest
        /// tone of the stack keep their values.
        /// </summary>
        public CFantomaSGI TransformaLogCT()
        {
            byte idMin = Minimo(), idMax = Maximo();
            CFantomaSGI fanSaida = new CFantomaSGI(Size);
            double logMin = Math.Log(idMin + Math.E), logMax = Math.Log(idMax + Math.E);
            for (int n = 0; n < NVoxels; n++)
                fanSaida[n] = logMax == logMin ? this[n]
                    : CConverteWF.ToByteSaturacao(idMin + (Math.Log(this[n] + Math.E) - logMin) * (idMax - idMin) / (logMax - logMin));
            return fanSaida;
        }
        #endregion Escala logarítmica
    }
}
