using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Point = System.Windows.Point;

namespace QualaLor
{
    public partial class CFantomaSGI : CFantomaBASE
    {
        #region Segmentação
        /// <summary>
        /// Voxels below nctLimiar become 0 and the others 255.
        /// </summary>
        public CFantomaSGI SegmentacaoLimiarSGI(double nctLimiar)
        {
            CFantomaSGI fanSaida = new CFantomaSGI(Size);
            for (int n = 0; n < NVoxels; n++) fanSaida[n] = this[n] < nctLimiar ? byte.MinValue : byte.MaxValue;
            return fanSaida;
        }
        /// <summary>
        /// The bit plane iPlano (0 = least significant) as a binary stack: 255 where the bit is set, 0 elsewhere.
        /// </summary>
        public CFantomaSGI SegmentacaoBit(int iPlano)
        {
            CFantomaSGI fanSaida = new CFantomaSGI(Size);
            for (int n = 0; n < NVoxels; n++) fanSaida[n] = ((this[n] >> iPlano) & 1) == 1 ? byte.MaxValue : byte.MinValue;
            return fanSaida;
        }
        /// <summary>
        /// A stack of the same size holding idVOI on the voxels of the VOI's organ (voi.VoiId) inside its box
        /// and 0 on every other voxel.
        /// </summary>
        public CFantomaSGI Cria(byte idVOI, VolumeOfInterest voi)
        {
            CFantomaSGI fanSaida = new CFantomaSGI(Size);
            for (int f = voi.Fmin; f < voi.FmaxExclusivo; f++)
                for (int l = voi.Lmin; l < voi.LmaxExclusivo; l++)
                    for (int c = voi.Cmin; c < voi.CmaxExclusivo; c++)
                        if (this[f, l, c] == voi.VoiId) fanSaida[f, l, c] = idVOI;
            return fanSaida;
        }
        #endregion Segmentação

        #region Rotação ortogonal
        /// <summary>
        /// The stack rotated by the angles (degrees, multiples of 90) about the column (X), row (Y) and slice (Z)
        /// axes, applied in that order. The sizes follow the rotation: 90° about Z swaps columns and rows.
        /// </summary>
        public CFantomaSGI RotacaoOrtogonal(Point3D ptr3dAngulosGraus)
        {
            int[,] rx = MatrizRotacao90(0, ptr3dAngulosGraus.X), ry = MatrizRotacao90(1, ptr3dAngulosGraus.Y), rz = MatrizRotacao90(2, ptr3dAngulosGraus.Z);
            int[,] r = Multiplica(rz, Multiplica(ry, rx));
            int[] dims = { Colunas, Linhas, Fatias };
            int[] dimsSaida = new int[3], minimos = new int[3];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                {
                    dimsSaida[i] += Math.Abs(r[i, j]) * dims[j];
                    minimos[i] += Math.Min(0, r[i, j] * (dims[j] - 1));
                }
            CFantomaSGI fanSaida = new CFantomaSGI(new Size3D(dimsSaida[0], dimsSaida[1], dimsSaida[2]));
            int[] p = new int[3], q = new int[3];
            for (p[2] = 0; p[2] < Fatias; p[2]++)
                for (p[1] = 0; p[1] < Linhas; p[1]++)
                    for (p[0] = 0; p[0] < Colunas; p[0]++)
                    {
                        for (int i = 0; i < 3; i++) q[i] = r[i, 0] * p[0] + r[i, 1] * p[1] + r[i, 2] * p[2] - minimos[i];
                        fanSaida[q[2], q[1], q[0]] = this[p[2], p[1], p[0]];
                    }
            fanSaida.Nome = Nome;
            return fanSaida;
        }
        /// <summary>
        /// Integer rotation matrix about axis eixo (0 = X, 1 = Y, 2 = Z) by anguloGraus rounded to a multiple of 90.
        /// </summary>
        private static int[,] MatrizRotacao90(int eixo, double anguloGraus)
        {
            double rad = Math.Round(anguloGraus / 90.0) * Math.PI / 2;
            int cos = (int)Math.Round(Math.Cos(rad)), sen = (int)Math.Round(Math.Sin(rad));
            int a = (eixo + 1) % 3, b = (eixo + 2) % 3;
            int[,] r = new int[3, 3];
            r[eixo, eixo] = 1;
            r[a, a] = cos; r[a, b] = -sen; r[b, a] = sen; r[b, b] = cos;
            return r;
        }
        private static int[,] Multiplica(int[,] m1, int[,] m2)
        {
            int[,] m = new int[3, 3];
            for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++) for (int k = 0; k < 3; k++) m[i, j] += m1[i, k] * m2[k, j];
            return m;
        }
        #endregion Rotação ortogonal

        #region Trocas de ids
        /// <summary>
        /// Voxels with either old id (X, Y of the Point4D) become the new id (Z) when one of their 26 neighbours
        /// holds the reference id (W); under tag 6 (2D faces) also when they lie on the row/column border of
        /// their slice, under tag 7 (3D faces) also on the first or last slice. Returns null when the caption
        /// is not the name of the tag in strsNomesOperacoesTroca (as CFantoma.TrocaDoisIdsRadioButton).
        /// </summary>
        public CFantomaSGI TrocaDoisIdsRadioButton(int tagBotaoMarcado, Point4D ptr4dIDVelho1IDVelho2IDNovoIDReferencia, string strLegendaButtonRadioMarcado)
        {
            if (!strLegendaButtonRadioMarcado.Equals(CBitmap.strsNomesOperacoesTroca[tagBotaoMarcado])) return null;
            byte byId1Velho = (byte)ptr4dIDVelho1IDVelho2IDNovoIDReferencia.X, byId2Velho = (byte)ptr4dIDVelho1IDVelho2IDNovoIDReferencia.Y,
                 byIdNovo = (byte)ptr4dIDVelho1IDVelho2IDNovoIDReferencia.Z, byIdReferencia = (byte)ptr4dIDVelho1IDVelho2IDNovoIDReferencia.W;
            CFantomaSGI fanSaida = Clone();
            for (int f = 0; f < Fatias; f++)
                for (int l = 0; l < Linhas; l++)
                    for (int c = 0; c < Colunas; c++)
                        if (fanSaida[f, l, c] == byId1Velho || fanSaida[f, l, c] == byId2Velho)
                        {
                            bool bBordaFatia = l == 0 || c == 0 || l == Linhas - 1 || c == Colunas - 1;
                            if (fanSaida.ContaVizinhos27(byIdReferencia, l, c, f) > 0 ||
                                (tagBotaoMarcado == 6 && bBordaFatia) ||
                                (tagBotaoMarcado == 7 && (bBordaFatia || f == 0 || f == Fatias - 1)))
                                fanSaida[f, l, c] = byIdNovo;
                        }
            return fanSaida;
        }
        /// <summary>
        /// The region of old id (X of ptr2dIDVelhoIDNovo) connected to the seeds (column, row, slice) becomes the
        /// new id (Y): through the six face neighbours with bRegiao3D, else inside the seed's slice through the
        /// four side neighbours.
        /// </summary>
        public CFantomaSGI TrocaRegiaoAPartirDeSementes(bool bRegiao3D, Point ptr2dIDVelhoIDNovo, IList<Point3D> colecaoPtr3dSementes)
        {
            byte byIDVelho = (byte)ptr2dIDVelhoIDNovo.X, byIDNovo = (byte)ptr2dIDVelhoIDNovo.Y;
            CFantomaSGI fanSaida = Clone();
            if (byIDVelho == byIDNovo) return fanSaida;
            int nVizinhos = bRegiao3D ? 6 : 4;
            Queue<int[]> fila = new Queue<int[]>();
            foreach (Point3D ptr in colecaoPtr3dSementes)
            {
                int c = (int)ptr.X, l = (int)ptr.Y, f = (int)ptr.Z;
                if (c >= 0 && c < Colunas && l >= 0 && l < Linhas && f >= 0 && f < Fatias && fanSaida[f, l, c] == byIDVelho)
                {
                    fanSaida[f, l, c] = byIDNovo;
                    fila.Enqueue(new[] { f, l, c });
                }
            }
            while (fila.Count > 0)
            {
                int[] v = fila.Dequeue();
                for (int n = 0; n < nVizinhos; n++)
                {
                    int f = v[0] + vizinhos6[n, 0], l = v[1] + vizinhos6[n, 1], c = v[2] + vizinhos6[n, 2];
                    if (c >= 0 && c < Colunas && l >= 0 && l < Linhas && f >= 0 && f < Fatias && fanSaida[f, l, c] == byIDVelho)
                    {
                        fanSaida[f, l, c] = byIDNovo;
                        fila.Enqueue(new[] { f, l, c });
                    }
                }
            }
            return fanSaida;
        }
        /// <summary>
        /// Fills, in place, the voxels of idBuracoVelho with the mode of their 3×3×3 neighbourhood (read on the
        /// stack as it was on entry) when that mode differs from idBuracoVelho. Random voxels are drawn in passes
        /// of 214748; the passes stop when one of them fills fewer than NVoxelsParar voxels (as
        /// CFantoma.TrocaIdsInternos_MTC_MC). Only the mode is implemented.
        /// </summary>
        public void TrocaIdsInternos_MTC_MC(byte idBuracoVelho, int NVoxelsParar, EnumMedidasTendenciaCentral enumMTCFuncao)
        {
            if (enumMTCFuncao != EnumMedidasTendenciaCentral.Moda)
                throw new Exception("Medida de tendência central ainda não implementada!!!");
            CFantomaSGI fanReferencia = Clone();
            const int nMaximoDeTentativas = 214748;
            int nDeVoxels = int.MaxValue;
            while (nDeVoxels >= NVoxelsParar)
            {
                nDeVoxels = 0;
                for (int m = 0; m < nMaximoDeTentativas; m++)
                {
                    int l = RandomGenerator.randNativo.Next(0, Linhas), c = RandomGenerator.randNativo.Next(0, Colunas), f = RandomGenerator.randNativo.Next(0, Fatias);
                    if (this[f, l, c] != idBuracoVelho) continue;
                    byte byModa = fanReferencia.Moda(f, l, c, ConstantesRENVOTRA.ptr3dVizinhanca3x3x3);
                    if (byModa != idBuracoVelho) { this[f, l, c] = byModa; nDeVoxels++; }
                }
                if (nDeVoxels == 0) break;
            }
            fanReferencia.Dispose();
        }
        #endregion Trocas de ids

        #region Faces de malhas
        /// <summary>
        /// Index pairs (i, j), i &lt; j, of the face contour points that fall in different voxels (edge
        /// arestaVoxel), each pair of voxels listed once: the segments that cross the face.
        /// </summary>
        public static List<System.Drawing.Point> ObtemListaPontosIJUnivocos(double arestaVoxel, IList<Point3D> colecaoPtr3dFace)
        {
            List<System.Drawing.Point> listPti = new List<System.Drawing.Point>();
            HashSet<string> setParesVoxels = new HashSet<string>();
            Func<Point3D, string> fVoxel = p => string.Format("{0},{1},{2}", Math.Floor(p.X / arestaVoxel), Math.Floor(p.Y / arestaVoxel), Math.Floor(p.Z / arestaVoxel));
            for (int i = 0; i < colecaoPtr3dFace.Count; i++)
                for (int j = i + 1; j < colecaoPtr3dFace.Count; j++)
                {
                    string strVoxelI = fVoxel(colecaoPtr3dFace[i]), strVoxelJ = fVoxel(colecaoPtr3dFace[j]);
                    if (strVoxelI == strVoxelJ) continue;
                    string strPar = string.CompareOrdinal(strVoxelI, strVoxelJ) < 0 ? strVoxelI + ";" + strVoxelJ : strVoxelJ + ";" + strVoxelI;
                    if (setParesVoxels.Add(strPar)) listPti.Add(new System.Drawing.Point(i, j));
                }
            return listPti;
        }
        #endregion Faces de malhas

        #region Órgãos: conteúdo, contorno e camadas (dentro do VOI de cada órgão)
        private static readonly int[,] vizinhos6 = { { 0, 0, -1 }, { 0, 0, 1 }, { 0, -1, 0 }, { 0, 1, 0 }, { -1, 0, 0 }, { 1, 0, 0 } };
        /// <summary>
        /// Number of the six face neighbours of (f, l, c) that hold a value accepted by fAceito (voxels outside the
        /// stack do not count).
        /// </summary>
        private int ContaVizinhos6(int f, int l, int c, Func<byte, bool> fAceito)
        {
            int n = 0;
            for (int v = 0; v < 6; v++)
            {
                int fv = f + vizinhos6[v, 0], lv = l + vizinhos6[v, 1], cv = c + vizinhos6[v, 2];
                if (fv >= 0 && fv < Fatias && lv >= 0 && lv < Linhas && cv >= 0 && cv < Colunas && fAceito(this[fv, lv, cv])) n++;
            }
            return n;
        }
        /// <summary>
        /// The voxels (f, l, c) of the VOI box grown by iMargem on every side, clipped to the stack.
        /// </summary>
        private IEnumerable<int[]> VoxelsDoVoi(VolumeOfInterest voi, int iMargem)
        {
            for (int f = Math.Max(0, voi.Fmin - iMargem); f < Math.Min(Fatias, voi.FmaxExclusivo + iMargem); f++)
                for (int l = Math.Max(0, voi.Lmin - iMargem); l < Math.Min(Linhas, voi.LmaxExclusivo + iMargem); l++)
                    for (int c = Math.Max(0, voi.Cmin - iMargem); c < Math.Min(Colunas, voi.CmaxExclusivo + iMargem); c++)
                        yield return new[] { f, l, c };
        }
        /// <summary>
        /// Splits the organ id inside its VOI: the contour (voxels of id with a face neighbour of another id or on
        /// the stack border) keeps id and the content (voxels whose six face neighbours are all id) becomes
        /// idConteudo. Returns a new stack.
        /// </summary>
        public CFantomaSGI SeparaConteudoEContornoOrgao(byte id, byte idConteudo, VolumeOfInterest voi)
        {
            CFantomaSGI fanSaida = Clone();
            foreach (int[] v in VoxelsDoVoi(voi, 0))
                if (this[v[0], v[1], v[2]] == id && ContaVizinhos6(v[0], v[1], v[2], b => b == id) == 6)
                    fanSaida[v[0], v[1], v[2]] = idConteudo;
            return fanSaida;
        }
        /// <summary>
        /// Turns porcentagem % of the voxels of the organ id (counted in this stack, inside the VOI) into
        /// idTransicao in fanSaida, growing the idTransicao part layer by layer from the voxels that touch it
        /// (deterministic); the last layer, and the first voxel when no voxel of id touches idTransicao, are
        /// drawn at random (Monte Carlo). fanSaida is changed and returned.
        /// </summary>
        public CFantomaSGI SeparaOrgaoEmDuasPartesDetMC(byte idTransicao, byte id, double porcentagem, VolumeOfInterest voi,
            Random rand, ref CFantomaSGI fanSaida)
        {
            int nOrgao = 0;
            foreach (int[] v in VoxelsDoVoi(voi, 0)) if (this[v[0], v[1], v[2]] == id) nOrgao++;
            int nRestante = (int)Math.Round(porcentagem * nOrgao / 100.0);
            CFantomaSGI fan = fanSaida;
            while (nRestante > 0)
            {
                List<int[]> listCandidatos = new List<int[]>(), listOrgao = new List<int[]>();
                foreach (int[] v in VoxelsDoVoi(voi, 0))
                    if (fan[v[0], v[1], v[2]] == id)
                    {
                        listOrgao.Add(v);
                        if (fan.ContaVizinhos6(v[0], v[1], v[2], b => b == idTransicao) > 0) listCandidatos.Add(v);
                    }
                if (listOrgao.Count == 0) break;
                if (listCandidatos.Count == 0) listCandidatos.Add(listOrgao[rand.Next(listOrgao.Count)]);
                int nCamada = Math.Min(nRestante, listCandidatos.Count);
                bool bCamadaInteira = nCamada == listCandidatos.Count;
                for (int n = 0; n < nCamada; n++)
                {
                    int k = bCamadaInteira ? 0 : rand.Next(listCandidatos.Count);
                    fan[listCandidatos[k][0], listCandidatos[k][1], listCandidatos[k][2]] = idTransicao;
                    listCandidatos.RemoveAt(k);
                }
                nRestante -= nCamada;
            }
            return fanSaida;
        }
        /// <summary>
        /// Monte Carlo adjustment of the contour of the organ id inside its VOI: each voxel of id in fanSaida that
        /// has a face neighbour with one of vtbIdsVizinhos becomes idNovo with probability probabilidade (0 to 1,
        /// or a percentage above 1). fanSaida is changed and returned.
        /// </summary>
        public CFantomaSGI AjustaConteudoEContornoOrgaoMC(byte idNovo, byte id, byte[] vtbIdsVizinhos, double probabilidade,
            VolumeOfInterest voi, Random rand, ref CFantomaSGI fanSaida)
        {
            double p = probabilidade > 1 ? probabilidade / 100.0 : probabilidade;
            CFantomaSGI fanReferencia = fanSaida.Clone();
            foreach (int[] v in VoxelsDoVoi(voi, 0))
                if (fanReferencia[v[0], v[1], v[2]] == id &&
                    fanReferencia.ContaVizinhos6(v[0], v[1], v[2], b => Array.IndexOf(vtbIdsVizinhos, b) >= 0) > 0 &&
                    rand.NextDouble() < p)
                    fanSaida[v[0], v[1], v[2]] = idNovo;
            fanReferencia.Dispose();
            return fanSaida;
        }
        /// <summary>
        /// Adds one layer of voxels around the organ id: the voxels of the VOI grown by one, holding one of
        /// vtbIdsSubstituiveis in fanSaida, that touch the organ (in this stack) through a face become id.
        /// fanSaida is changed and returned.
        /// </summary>
        public CFantomaSGI AdicionaUmaCamadaDeVoxelsNOrgaos(byte id, byte[] vtbIdsSubstituiveis, VolumeOfInterest voi, ref CFantomaSGI fanSaida)
        {
            foreach (int[] v in VoxelsDoVoi(voi, 1))
                if (Array.IndexOf(vtbIdsSubstituiveis, fanSaida[v[0], v[1], v[2]]) >= 0 && this[v[0], v[1], v[2]] != id &&
                    ContaVizinhos6(v[0], v[1], v[2], b => b == id) > 0)
                    fanSaida[v[0], v[1], v[2]] = id;
            return fanSaida;
        }
        #endregion Órgãos

        /// <summary>
        /// Called only by CForm.CriaESalvaMicroCTData_FclfCrb, which no menu reaches. The layout of the
        /// micro-CT file for EGSnrc it should write (bone id, centre ptlCentral, folder) is not shown anywhere in
        /// the code, so it stops with the project's own message instead of writing a guessed file.
        /// </summary>
        public void CriaSalvaArquivoMicroCTEGSnrcWF(CForm forma, int idMaterial, Point3D ptlCentral, string strNomeCompletoPasta)
        {
            throw new Exception("A operação solicitada ainda não está implementada!");
        }

        #region Contorno interno ou externo
        /// <summary>
        /// Id for voxel (row i, column j, slice k) of vtr_IdsCIE_CoordsIJK = {internal id, external id, test id, i,
        /// j, k}: the internal or external id when the voxel holds it; otherwise the external id when the four
        /// directions of its slice (up and down the rows, left and right along the columns), searched inside the
        /// volume, all meet an internal or external voxel, and the test id when one of them does not (as
        /// CFantoma.ObtemIdVoxel_ContornoInternoOuExterno_2D; ObtemIdVoxel_ContornoInternoOuExterno_3D adds the slices).
        /// </summary>
        public static byte ObtemIdVoxel_ContornoInternoOuExterno_2D(double[] vtr_IdsCIE_CoordsIJK, VolumeOfInterest volumeParaTroca, CFantomaSGI fanEntrada)
        {
            byte idInterno = (byte)vtr_IdsCIE_CoordsIJK[0], idExterno = (byte)vtr_IdsCIE_CoordsIJK[1], idTeste = (byte)vtr_IdsCIE_CoordsIJK[2];
            int i = (int)vtr_IdsCIE_CoordsIJK[3], j = (int)vtr_IdsCIE_CoordsIJK[4], k = (int)vtr_IdsCIE_CoordsIJK[5];
            byte teste = fanEntrada[k, i, j];
            if (teste == idInterno) return idInterno;
            if (teste == idExterno) return idExterno;
            Func<int, int, bool> fAchaNaDirecao = (dl, dc) =>
            {
                for (int l = i, c = j; l >= volumeParaTroca.Lmin && l < volumeParaTroca.LmaxExclusivo &&
                                       c >= volumeParaTroca.Cmin && c < volumeParaTroca.CmaxExclusivo; l += dl, c += dc)
                {
                    byte id = fanEntrada[k, l, c];
                    if (id == idInterno || id == idExterno) return true;
                }
                return false;
            };
            return fAchaNaDirecao(-1, 0) && fAchaNaDirecao(1, 0) && fAchaNaDirecao(0, -1) && fAchaNaDirecao(0, 1) ? idExterno : idTeste;
        }
        #endregion Contorno interno ou externo
    }
}
