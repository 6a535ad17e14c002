using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Media;

namespace QualaLor
{
    public partial class CFantomaSGI : CFantomaBASE
    {
        #region AdicionaTrajetoria
        /// <summary>
        /// Carregado o fantoma será adicionada a ele uma trajetória.
        /// A trajetória será a interseção do strip detector com o plano XY no centro do isocentro.
        /// O problema é que não se pode colocar diretamente as coordenadas do strip detector uma vez
        /// que o voxel é definido como um ponto de dimensões infinitesimais. O intuito é resolver isso
        /// reconstruindo-se os cubos equivalentes aos voxels em termos do ponto d3rLowerLeftCorner.
        /// 
        /// O nome do parâmetro: ptr3dInicial_CLF significa que as dimensões XYZ de ptr3dInicial_CLF
        /// estão no sistema de coordenadas do fantoma (letras minúsculas). Por exemplo: Colunas, Linhas
        /// e Fatias. Observe que se estas dimensões forem informadas no sistema de coordenadas de isocentro,
        /// então a interface baseada em tela (GUI) não funcionará corretamente porque o isocentro
        /// tem coordenadas menores que zero. Assim, eu sempre uso o sistema de coordenadas de fantoma.
        /// </summary>
        public void AdicionaTrajetoria(double EMin, double EMax, double arestaVoxel, byte tomCinzaMin,
            byte tomCinzaMax, Point3D ptr3dInicial_CLF, Point3D ptr3dFinal_CLF, List<Point4D> listPoint4D_E_Voxel0)
        {
            List<Point4D> listPoint4DCopia = new List<Point4D>();
            double energiaDoStrip;
            double x, y, z;
            int i = 0;
            Point PTR2d_0, PTR2d_1;
            List<Point3D> listPoints3D;
            List<byte> listTomCinza;
            byte tomCinza;
            int colunasAxial; // Usado em vez de Colunas, Linhas e Fatias. Assim o mesmo código é usado para qualquer sistema de coordenadas
            int linhasAxial;
            int fatiasAxial;
            Point3D ptr3dAnterior;
            Point3D ptr3dAtual;
            byte tomCinzaAnterior;
            byte tomCinzaAtual;

            // Merges entries that share the same X, Y and Z into one point whose W is the sum of
            // their energies. Positions keep the order of their first appearance. i is never
            // advanced: the inner removal always deletes index 0 together with its duplicates, so
            // the loop ends only when the caller's list is empty, and that list is left empty on
            // return.
            while (i < listPoint4D_E_Voxel0.Count)
            {
                energiaDoStrip = 0;
                x = listPoint4D_E_Voxel0[i].X;
                y = listPoint4D_E_Voxel0[i].Y;
                z = listPoint4D_E_Voxel0[i].Z;
                for (int j = 0; j < listPoint4D_E_Voxel0.Count; j++)
                {
                    if (x == listPoint4D_E_Voxel0[j].X && y == listPoint4D_E_Voxel0[j].Y && z == listPoint4D_E_Voxel0[j].Z)
                        energiaDoStrip += listPoint4D_E_Voxel0[j].W;
                }
                listPoint4DCopia.Add(new Point4D(x, y, z, energiaDoStrip));
                for (int j = listPoint4D_E_Voxel0.Count - 1; j >= 0; j--)
                {
                    if ((listPoint4D_E_Voxel0[j].X == x && listPoint4D_E_Voxel0[j].Y == y && listPoint4D_E_Voxel0[j].Z == z))
                        listPoint4D_E_Voxel0.RemoveAt(j);
                }
            }

            // The grey level is linear in the logarithm of the energy. With EMin 10, EMax 1000 and
            // grey 0 to 200, an energy of 100 lies halfway in ln space and maps to 100.
            PTR2d_0 = new Point(Math.Log(EMin), tomCinzaMin);
            PTR2d_1 = new Point(Math.Log(EMax), tomCinzaMax);
            listPoints3D = new List<Point3D>();
            listTomCinza = new List<byte>();

            for (i = 0; i < listPoint4DCopia.Count; i++)
            {
                energiaDoStrip = listPoint4DCopia[i].W;
                x = listPoint4DCopia[i].X;
                y = listPoint4DCopia[i].Y;
                z = listPoint4DCopia[i].Z;
                // The box is half-open on every axis, so a point lying on the plane of the final
                // corner is left out.
                if (x >= ptr3dInicial_CLF.X && x < ptr3dFinal_CLF.X && y >= ptr3dInicial_CLF.Y && y < ptr3dFinal_CLF.Y && z >= ptr3dInicial_CLF.Z && z < ptr3dFinal_CLF.Z)
                {
                    // Offsets from the initial corner become the column, line and slice indices
                    // written into this phantom.
                    colunasAxial = CConverteMistas.ToInt(x - ptr3dInicial_CLF.X);
                    linhasAxial = CConverteMistas.ToInt(y - ptr3dInicial_CLF.Y);
                    fatiasAxial = CConverteMistas.ToInt(z - ptr3dInicial_CLF.Z);
                    // The merged energy must be positive. Zero gives negative infinity and a
                    // negative sum gives NaN before the interpolation.
                    energiaDoStrip = Math.Log(energiaDoStrip);
                    tomCinza = CConverteWF.ToByteSaturacao(CMatematica.InterpolacaoLinear(energiaDoStrip, PTR2d_0, PTR2d_1));
                    listPoints3D.Add(new Point3D(colunasAxial, linhasAxial, fatiasAxial));
                    listTomCinza.Add(tomCinza);
                }
            }
            // At least one merged point must fall inside the box, or indexing [0] throws
            // ArgumentOutOfRangeException. Segments join consecutive points in the order their
            // positions first appeared, not in spatial order.
            ptr3dAnterior = listPoints3D[0];
            tomCinzaAnterior = listTomCinza[0];
            for (i = 1; i < listTomCinza.Count; i++)
            {
                ptr3dAtual = listPoints3D[i];
                CPoint3DCollection cp3DC = PontosSobreRetaIncluindoExtremos_Pixel(arestaVoxel, ptr3dAnterior, ptr3dAtual);
                tomCinzaAtual = listTomCinza[i];

                for (int j = 0; j < cp3DC.Count; j++)
                {
                    colunasAxial = CConverteMistas.ToInt(cp3DC[j].X);
                    linhasAxial = CConverteMistas.ToInt(cp3DC[j].Y);
                    fatiasAxial = CConverteMistas.ToInt(cp3DC[j].Z);
                    // The grey level ramps linearly from the previous point to the current one
                    // along the segment, using integer arithmetic that truncates. For 100 to 200
                    // over 5 voxels this gives 100, 125, 150, 175, 200. A one-voxel segment takes
                    // the current grey level directly.
                    if (cp3DC.Count > 1)
                        tomCinza = CConverteWF.ToByteSaturacao(((tomCinzaAtual - tomCinzaAnterior) * j / (cp3DC.Count - 1)) + tomCinzaAnterior);
                    else
                        tomCinza = tomCinzaAtual;
                    // The indexer order is [fatia, linha, coluna], that is Z, Y, X. A voxel is
                    // only ever raised, so where segments cross or share an end point the highest
                    // value stays, and grey already in the phantom is never lowered.
                    if (this[fatiasAxial, linhasAxial, colunasAxial] < tomCinza)
                        this[fatiasAxial, linhasAxial, colunasAxial] = tomCinza;
                }
                // Each segment starts where the previous one ended, so shared end points are
                // visited twice. The raise-only rule makes that harmless.
                tomCinzaAnterior = tomCinzaAtual;
                ptr3dAnterior = ptr3dAtual;
            }
        }
        #endregion

        #region CriaFanSinteticoIsodoseXY
        public CFantomaSGI CriaFanSinteticoIsodoseXY(CForm forma, double desvioPercIsodose, double[] vtrPercentuaisProcurados, out byte[] vtbIdsEquivalentesPercProcurados)
        {
            
            forma.Text = "Construindo o fantoma sintético axial das isodoses solicitadas (XY)...";
            byte idMaximo = IdMaximo();
            // This is one percent of the highest grey level. With an IdMaximo of 250, 80 percent
            // becomes grey 200.
            double unitario_idMaximo = idMaximo / 100d;

            double[] vtrPercAjustado = new double[vtrPercentuaisProcurados.Length];
            // The result of ValorCorrespondenteAPercentual is divided by 100 to give the fraction
            // applied above and below each isodose grey.
            for (int i = 0; i != vtrPercentuaisProcurados.Length; i++)
                vtrPercAjustado[i] = CEstatistica.ValorCorrespondenteAPercentual(desvioPercIsodose, vtrPercentuaisProcurados[i]) / 100d;

            CFantomaSGI fanAxial_Isodoses = new CFantomaSGI(Size, 0);

            vtbIdsEquivalentesPercProcurados = new byte[vtrPercentuaisProcurados.Length];
            for (int i = 0; i < vtrPercentuaisProcurados.Length; i++)
            {
                byte tomCinzaIsodose = CConverteWF.ToByteSaturacao(vtrPercentuaisProcurados[i] * unitario_idMaximo);
                vtbIdsEquivalentesPercProcurados[i] = tomCinzaIsodose;
                // This is the tolerance window around the isodose grey. For grey 100 and a
                // fraction of 0.05 it runs from 95 to 105.
                byte minlimiar = CConverteWF.ToByteSaturacao(tomCinzaIsodose * (1 - vtrPercAjustado[i]));
                byte maxlimiar = CConverteWF.ToByteSaturacao(tomCinzaIsodose * (1 + vtrPercAjustado[i]));
                for (int fT = 0; fT < Fatias; fT++)
                {
                    for (int lT = 0; lT < Linhas; lT++)
                    {
                        // Voxels inside [minlimiar, maxlimiar], both ends inclusive, take the
                        // isodose grey. Where the windows of several percentages overlap, the
                        // highest isodose grey wins.
                        for (int cT = 0; cT < Colunas; cT++)
                            if (this[fT, lT, cT] >= minlimiar && !(this[fT, lT, cT] > maxlimiar))
                                if (fanAxial_Isodoses[fT, lT, cT] < tomCinzaIsodose)
                                    fanAxial_Isodoses[fT, lT, cT] = tomCinzaIsodose;
                    }
                }
            }

            forma.Text = "Polindo as ragiões de isodoses...";
            //apaga os pixels das extremidades de cada isodose
            VolumeOfInterest[] cvoi_RepresentacoesDasIsodosesDosVoxels = new VolumeOfInterest[vtbIdsEquivalentesPercProcurados.Length];
            // A voxel below the current isodose is promoted when ContaVizinhos27 reports at least
            // 11 neighbours holding that isodose. The pass writes in place, so voxels promoted
            // earlier in the scan count toward later ones. ContaVizinhos27 takes line, column,
            // slice, not the indexer's slice, line, column.
            int contVizinhos = 11;
            for (int i = 0; i < vtbIdsEquivalentesPercProcurados.Length; i++)
            {
                byte iAtual = vtbIdsEquivalentesPercProcurados[i];
                // Each isodose is processed only inside the bounding box that VoiFromIds returns
                // for its id.
                cvoi_RepresentacoesDasIsodosesDosVoxels[i] = fanAxial_Isodoses.VoiFromIds(iAtual, 0);
                for (int fT = cvoi_RepresentacoesDasIsodosesDosVoxels[i].Fmin; fT < cvoi_RepresentacoesDasIsodosesDosVoxels[i].FmaxExclusivo; fT++)
                {
                    for (int lT = cvoi_RepresentacoesDasIsodosesDosVoxels[i].Lmin; lT < cvoi_RepresentacoesDasIsodosesDosVoxels[i].LmaxExclusivo; lT++)
                    {
                        for (int cT = cvoi_RepresentacoesDasIsodosesDosVoxels[i].Cmin; cT < cvoi_RepresentacoesDasIsodosesDosVoxels[i].CmaxExclusivo; cT++)
                            if (fanAxial_Isodoses[fT, lT, cT] < iAtual)
                            {
                                int contAux = fanAxial_Isodoses.ContaVizinhos27(iAtual, lT, cT, fT);
                                if (contAux >= contVizinhos)
                                    fanAxial_Isodoses[fT, lT, cT] = iAtual;
                            }
                    }
                }
            }

            forma.Text = "Construindo o fantoma sintético com as superfícies de isodoses máximas...";
            //este código adiciona os contornos, começando pelo contorno de maior valor
            CFantomaSGI fanAxial_IsodosesContorno = null;
            for (int i = 0; i < vtbIdsEquivalentesPercProcurados.Length; i++)
            {
                byte iAtual = vtbIdsEquivalentesPercProcurados[i];
                CFantomaSGI f = fanAxial_Isodoses.CopiaOrgao(iAtual, cvoi_RepresentacoesDasIsodosesDosVoxels[i]);
                f.PreencheInteriorComContorno(0, iAtual, cvoi_RepresentacoesDasIsodosesDosVoxels[i]);
                // The first percentage in the list is taken whole, with its filled interior. Later
                // ones add only their surface voxels, so the order of vtrPercentuaisProcurados
                // changes the result.
                if (i == 0)
                    fanAxial_IsodosesContorno = f.Clone();
                else
                {
                    //este código sobrepoe as isodoses de menor valor percentual
                    //o código preenche o interior das isodoses obtidas da segunda isodose em diante
                    //com qualquer valor maior que 0 da isodose em menor valor percentual.
                    //Por exemplo, se pegar a isodose de 50% e tiver 80 em seu interior (ou seja, 50).
                    //Depois repete com 60% e percebe que já tem um 50 e sobrepões o 40... assim o 50% fica realmente
                    //sendo envolvido pelo 60%, etc...
                    for (int fT = cvoi_RepresentacoesDasIsodosesDosVoxels[i].Fmin; fT < cvoi_RepresentacoesDasIsodosesDosVoxels[i].FmaxExclusivo; fT++)
                    {
                        for (int lT = cvoi_RepresentacoesDasIsodosesDosVoxels[i].Lmin; lT < cvoi_RepresentacoesDasIsodosesDosVoxels[i].LmaxExclusivo; lT++)
                        {
                            for (int cT = cvoi_RepresentacoesDasIsodosesDosVoxels[i].Cmin; cT < cvoi_RepresentacoesDasIsodosesDosVoxels[i].CmaxExclusivo; cT++)
                                if (f[fT, lT, cT] == iAtual && fanAxial_IsodosesContorno[fT, lT, cT] < iAtual)
                                {
                                    int itmpAux = f.ContaVizinhos27(0, lT, cT, fT);
                                    if (itmpAux > 0)
                                        fanAxial_IsodosesContorno[fT, lT, cT] = iAtual;
                                }
                        }
                    }
                }
            }

            forma.Text = "Polindo o fantoma sintético axial (XY) com o filtro de moda 3 x 3 x 3...";
            //Este código faz o contorno dar mais um zoom para frente
            //polindo o fan sintetico em formato de cebolinha
            //o código funciona porque deixa pra trás o interior da isodose de menor valor percentual
            //que tinha sido eliminado pela filtragem por contagem de vizinhos
            VolumeOfInterest ONGmaxAtual = cvoi_RepresentacoesDasIsodosesDosVoxels[cvoi_RepresentacoesDasIsodosesDosVoxels.Length - 1];
            //precisa de uma cópia: pois se modificar o fanAxial_IsodosesContorno o algoritmo "moda" irá pegar os vizinhos já modificados
            //e que possivelmente não será o tom de cinza mais frequente. Os vizinhos modificados na iteração anterior é que devem ser calculados os 
            //tons de cinza mais frequentes. Assim, tem que copiar o fanAxial_IsodosesContorno para então dizer quais serão os maiores moda.
            //O código abaixo não assume nada sobre o fundo ser o tom 0 ou 255
            CFantomaSGI fanAxial_IsodosesContorno_FCopy = fanAxial_IsodosesContorno.Clone();
            for (int fT = ONGmaxAtual.Fmin; fT < ONGmaxAtual.FmaxExclusivo; fT++)
            {
                for (int lT = ONGmaxAtual.Lmin; lT < ONGmaxAtual.LmaxExclusivo; lT++)
                {
                    for (int cT = ONGmaxAtual.Cmin; cT < ONGmaxAtual.CmaxExclusivo; cT++)
                    {
                        // Reading the mode from the frozen copy makes the result independent of
                        // scan order. Only raising a voxel keeps the filled contours from being
                        // eroded.
                        byte modaAtual = fanAxial_IsodosesContorno_FCopy.Moda(fT, lT, cT, ConstantesRENVOTRA.ptr3dVizinhanca3x3x3);
                        if (fanAxial_IsodosesContorno[fT, lT, cT] < modaAtual)
                            fanAxial_IsodosesContorno[fT, lT, cT] = modaAtual;
                    }
                }
            }

            forma.Text = "Ajustando o fundo do fantoma sintético axial (XY) para 0 e as regiões sem isodose para 1...";
            //este código pega as isodoses axiais e preenche de tom 1 as regiões de ar e de 0
            //os locais sem isodoses. Assim consegue-se obter regiões em specific gravity e após
            //aplicar-se a fórmula obtém-se as coordenadas das isodoses
            //assim, todas as isodoses são de mesmo volume
            for (int i = 0; i < fanAxial_IsodosesContorno.NVoxels; i++)
            {
                // After this loop, 0 appears only where the source phantom is 0. Every nonzero
                // source voxel that received no isodose holds 1.
                if (this[i] == 0 && fanAxial_IsodosesContorno[i] != 0)
                    fanAxial_IsodosesContorno[i] = 0;
                else if (this[i] != 0 && fanAxial_IsodosesContorno[i] == 0)
                    fanAxial_IsodosesContorno[i] = 1;
            }

            return fanAxial_IsodosesContorno;
        }
        #endregion

        /// <summary>
        /// Obs: para simular apenas os contornos deve-se usar o método PreencheInteriorComContorno com
        /// o idContorno igual a ZERO. (o fundo do fantoma SGI é sempre 0)
        /// </summary>
        #region PreencheInteriorComContorno
        public void PreencheInteriorComContorno(byte idFundoVelho, byte idContornoEInterior, VolumeOfInterest volumeOrgao)
        {
            byte idVerdadeiroTempFUNDO = 1;
            //Encontra um valor que não seja igual a idVerdadeiroTempFUNDO e idContornoEInterior
            while (idVerdadeiroTempFUNDO == idFundoVelho || idVerdadeiroTempFUNDO == idContornoEInterior) idVerdadeiroTempFUNDO++;
            TrocaFundoExterno_Fantoma_RENVOTRA(idFundoVelho, idVerdadeiroTempFUNDO, volumeOrgao);

            //por enquanto os pixels internos serão idFundoVelho
            for (int fT = volumeOrgao.Fmin; fT < volumeOrgao.FmaxExclusivo; fT++)
            {
                for (int lT = volumeOrgao.Lmin; lT < volumeOrgao.LmaxExclusivo; lT++)
                {
                    // Voxels still holding idFundoVelho after the relabelling above are taken as
                    // enclosed interior and receive the contour id.
                    for (int cT = volumeOrgao.Cmin; cT < volumeOrgao.CmaxExclusivo; cT++)
                        if (this[fT, lT, cT] == idFundoVelho)
                            this[fT, lT, cT] = idContornoEInterior;
                }
            }

            //Volta ao original
            for (int fT = volumeOrgao.Fmin; fT < volumeOrgao.FmaxExclusivo; fT++)
            {
                for (int lT = volumeOrgao.Lmin; lT < volumeOrgao.LmaxExclusivo; lT++)
                {
                    // This restore must follow the interior fill. If it ran earlier, the outer
                    // background would be filled along with the interior.
                    for (int cT = volumeOrgao.Cmin; cT < volumeOrgao.CmaxExclusivo; cT++)
                        if (this[fT, lT, cT] == idVerdadeiroTempFUNDO)
                            this[fT, lT, cT] = idFundoVelho;
                }
            }
        }
        #endregion

        #region CopiaOrgao
        public CFantomaSGI CopiaOrgao(byte idAtual, VolumeOfInterest volumeOrgao)
        {
            CFantomaSGI f = new CFantomaSGI(Size, 0);
            // Only voxels equal to idAtual inside the box are copied. Everything else keeps the
            // value the new phantom was built with.
            for (int fT = volumeOrgao.Fmin; fT < volumeOrgao.FmaxExclusivo; fT++)
            {
                for (int lT = volumeOrgao.Lmin; lT < volumeOrgao.LmaxExclusivo; lT++)
                {
                    for (int cT = volumeOrgao.Cmin; cT < volumeOrgao.CmaxExclusivo; cT++)
                        if (this[fT, lT, cT] == idAtual)
                            f[fT, lT, cT] = idAtual;
                }
            }

            return f;
        }
        #endregion

        #region DadosFantomasVoxels_ICRP103

        /// <summary>
        /// Todos os dados abaixo foram tabulados diretamente da tabela da ICRP103.
        /// Após tabulados, os tempos de percurso precisaram ser normalizados para a aresta de 8 
        /// (diferente do usado pelo VoxelMAN, que é de 1.2 cm) para então poder ser inserido no cálculo do strip detector.
        ///
        /// É uma tabela numérica, cujas colunas são:
        ///
        /// ComprimentoNaDiagonalDoVoxel	Coeficiente_Atenuacao_Por_cm	PesoMedioVoxel
        /// 12	                            0                             1.09
        /// </summary>
        public static CPoint3DCollection DadosFantomasVoxels_ICRP103()
        {
            double[] ndf = { 12, 8, 4, 1, 0.9230769230769231, 0 };
            // cDA and the zero entry are indexed from the end of ndf, so adding a value to ndf
            // changes which numbers they pick.
            double cDA = ndf[ndf.Length - 2];
            CPoint3DCollection voxelsAxiais = new CPoint3DCollection();
            // Each point holds an organ id in X, a value taken from ndf in Y, and the tabulated
            // weight in Z. The ids ascend but skip values.
            voxelsAxiais.Add(new Point3D(1, ndf[3], 1.09));
            voxelsAxiais.Add(new Point3D(2, ndf[ndf.Length - 1], 0.95));
            voxelsAxiais.Add(new Point3D(4, ndf[ndf.Length - 1], 1.05));
            voxelsAxiais.Add(new Point3D(5, ndf[ndf.Length - 1], 1.05));
            voxelsAxiais.Add(new Point3D(6, cDA, 1.05));
            voxelsAxiais.Add(new Point3D(7, ndf[3], 1.05));
            voxelsAxiais.Add(new Point3D(8, ndf[ndf.Length - 1], 1.04));
            voxelsAxiais.Add(new Point3D(9, cDA, 1.03));
            voxelsAxiais.Add(new Point3D(10, ndf[0], 0.28));
            voxelsAxiais.Add(new Point3D(12, cDA, 1.05));
            voxelsAxiais.Add(new Point3D(13, ndf[2], 1.05));
            voxelsAxiais.Add(new Point3D(14, cDA, 1.05));
            voxelsAxiais.Add(new Point3D(15, cDA, 1.03));
            voxelsAxiais.Add(new Point3D(16, cDA, 1.04));
            voxelsAxiais.Add(new Point3D(17, cDA, 1.03));
            voxelsAxiais.Add(new Point3D(18, cDA, 1.05));
            voxelsAxiais.Add(new Point3D(19, cDA, 1.03));
            voxelsAxiais.Add(new Point3D(20, ndf[3], 1.03));
            voxelsAxiais.Add(new Point3D(21, ndf[3], 1.03));
            voxelsAxiais.Add(new Point3D(22, ndf[3], 1.03));
            voxelsAxiais.Add(new Point3D(24, cDA, 1.03));
            voxelsAxiais.Add(new Point3D(26, ndf[2], 1.03));
            voxelsAxiais.Add(new Point3D(27, ndf[ndf.Length - 1], 1.03));
            voxelsAxiais.Add(new Point3D(28, ndf[2], 1.04));
            voxelsAxiais.Add(new Point3D(29, ndf[ndf.Length - 1], 1.03));
            voxelsAxiais.Add(new Point3D(30, ndf[ndf.Length - 1], 1.03));
            voxelsAxiais.Add(new Point3D(32, ndf[ndf.Length - 1], 1.03));
            voxelsAxiais.Add(new Point3D(34, ndf[ndf.Length - 1], 1.03));
            voxelsAxiais.Add(new Point3D(36, ndf[ndf.Length - 1], 1.03));
            voxelsAxiais.Add(new Point3D(38, ndf[ndf.Length - 1], 1.03));
            voxelsAxiais.Add(new Point3D(39, cDA, 1.03));
            voxelsAxiais.Add(new Point3D(40, ndf[1], 1.04));
            voxelsAxiais.Add(new Point3D(41, cDA, 1.03));
            voxelsAxiais.Add(new Point3D(42, ndf[ndf.Length - 1], 1.04));
            voxelsAxiais.Add(new Point3D(43, ndf[ndf.Length - 1], 1.04));
            voxelsAxiais.Add(new Point3D(46, ndf[0], 1.02));
            voxelsAxiais.Add(new Point3D(48, ndf[ndf.Length - 1], 1.06));
            voxelsAxiais.Add(new Point3D(49, ndf[ndf.Length - 1], 1.04));
            voxelsAxiais.Add(new Point3D(50, ndf[ndf.Length - 1], 0.95));
            voxelsAxiais.Add(new Point3D(55, ndf[ndf.Length - 1], 1.04));
            voxelsAxiais.Add(new Point3D(89, cDA, 1.03));
            voxelsAxiais.Add(new Point3D(90, ndf[1], 1.04));
            voxelsAxiais.Add(new Point3D(91, ndf[0], 1.04));
            voxelsAxiais.Add(new Point3D(93, cDA, 1.04));
            voxelsAxiais.Add(new Point3D(95, ndf[0], 1.04));
            voxelsAxiais.Add(new Point3D(97, ndf[2], 1.04));
            voxelsAxiais.Add(new Point3D(98, ndf[ndf.Length - 1], 0.95));
            voxelsAxiais.Add(new Point3D(99, cDA, 1.05));
            voxelsAxiais.Add(new Point3D(100, ndf[ndf.Length - 1], 2.75));
            voxelsAxiais.Add(new Point3D(101, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(102, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(103, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(104, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(105, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(106, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(107, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(108, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(109, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(110, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(111, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(112, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(113, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(114, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(115, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(116, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(117, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(118, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(119, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(120, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(121, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(122, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(123, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(124, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(125, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(126, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(127, ndf[ndf.Length - 1], 1.92));
            voxelsAxiais.Add(new Point3D(128, ndf[ndf.Length - 1], 1.1));
            voxelsAxiais.Add(new Point3D(131, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(132, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(133, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(134, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(135, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(136, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(137, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(138, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(139, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(140, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(141, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(142, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(143, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(144, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(145, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(146, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(147, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(148, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(149, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(150, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(151, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(152, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(153, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(154, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(155, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(156, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(157, ndf[0], 1.18));
            voxelsAxiais.Add(new Point3D(161, ndf[ndf.Length - 1], 0.98));
            voxelsAxiais.Add(new Point3D(162, ndf[ndf.Length - 1], 0.98));
            voxelsAxiais.Add(new Point3D(163, ndf[ndf.Length - 1], 0.98));
            voxelsAxiais.Add(new Point3D(164, ndf[ndf.Length - 1], 0.98));
            voxelsAxiais.Add(new Point3D(165, ndf[ndf.Length - 1], 0.98));
            voxelsAxiais.Add(new Point3D(166, ndf[ndf.Length - 1], 0.98));
            voxelsAxiais.Add(new Point3D(167, ndf[ndf.Length - 1], 0.98));
            voxelsAxiais.Add(new Point3D(168, ndf[ndf.Length - 1], 0.98));
            voxelsAxiais.Add(new Point3D(170, ndf[ndf.Length - 1], 1.1));
            voxelsAxiais.Add(new Point3D(171, ndf[ndf.Length - 1], 1.1));
            voxelsAxiais.Add(new Point3D(172, ndf[ndf.Length - 1], 1.1));
            voxelsAxiais.Add(new Point3D(173, ndf[ndf.Length - 1], 1.1));
            voxelsAxiais.Add(new Point3D(174, ndf[ndf.Length - 1], 1.1));
            voxelsAxiais.Add(new Point3D(175, ndf[ndf.Length - 1], 1.1));
            voxelsAxiais.Add(new Point3D(176, ndf[ndf.Length - 1], 1.1));
            voxelsAxiais.Add(new Point3D(177, ndf[ndf.Length - 1], 1.1));
            voxelsAxiais.Add(new Point3D(180, ndf[ndf.Length - 1], 1.18));
            voxelsAxiais.Add(new Point3D(182, ndf[ndf.Length - 1], 1.18));
            voxelsAxiais.Add(new Point3D(184, ndf[ndf.Length - 1], 1.18));
            voxelsAxiais.Add(new Point3D(186, ndf[ndf.Length - 1], 1.18));
            voxelsAxiais.Add(new Point3D(200, ndf[ndf.Length - 1], 0.0012050));

            return voxelsAxiais;
        }
        #endregion

        #region CriaSortedListNomeCBitmap_XY_YZ_XZ
        /// <summary>
        /// Esta função cria os arquivos para o fantoma axial, sagital e coronal. A direção da função é do tipo XY, YZ e XZ
        /// pois esta é a direção usada pela função ProjecaoFantomaSintetico na escolha do tipo de projeção.
        /// </summary>
        public SortedList<string, CBitmap> CriaSortedListNomeCBitmap_XY_YZ_XZ(string strNomeBaseArquivoBMP, string strParteNome1, string[] strsParteNome2,
                byte[] vtbIdsEquivalentesPercProcurados, Point4D ptr4dPontoSimetriaPercFatias)
        {
            SortedList<string, CBitmap> sl = new SortedList<string, CBitmap>();

            // strsParteNome2 needs at least three entries, and the three full names must differ,
            // or SortedList.Add throws ArgumentException. The list returns them sorted by name,
            // not in axial, sagittal, coronal order.
            string nomeCompleto = strNomeBaseArquivoBMP + strParteNome1 + strsParteNome2[0] + CStringWF.StrExtensaoComPontoImagem(EnumImageFormat.png);
            CBitmap bmp = ProjecaoFantomaSintetico(EnumTipoProjecao.AxialXY, vtbIdsEquivalentesPercProcurados, ptr4dPontoSimetriaPercFatias);
            sl.Add(nomeCompleto, bmp);

            nomeCompleto = strNomeBaseArquivoBMP + strParteNome1 + strsParteNome2[1] + CStringWF.StrExtensaoComPontoImagem(EnumImageFormat.png);
            bmp = ProjecaoFantomaSintetico(EnumTipoProjecao.SagitalYZ, vtbIdsEquivalentesPercProcurados, ptr4dPontoSimetriaPercFatias);
            sl.Add(nomeCompleto, bmp);

            nomeCompleto = strNomeBaseArquivoBMP + strParteNome1 + strsParteNome2[2] + CStringWF.StrExtensaoComPontoImagem(EnumImageFormat.png);
            bmp = ProjecaoFantomaSintetico(EnumTipoProjecao.CoronalXZ, vtbIdsEquivalentesPercProcurados, ptr4dPontoSimetriaPercFatias);
            sl.Add(nomeCompleto, bmp);
            return sl;
        }

        public void CriaListFan_XY_YZ_XZ(string strNomeBaseArquivoSGI, string strParteNome1, string[] strsParteNome2)
        {
            string nomeCompleto = strNomeBaseArquivoSGI + strParteNome1 + strsParteNome2[0] + CStringWF.StrExtensaoComPontoFormatoRENVOTRA(EnumImageFormatRENVOTRA.sgi);
            SalvaSGI(nomeCompleto);
            // fan starts null and is disposed at the end, so the SalvaSGI overload has to assign
            // it through ref.
            CFantomaSGI fan = null;
            string nomeCompleto2;

            // Replace swaps every occurrence of the first suffix anywhere in the path, the base
            // name included.
            nomeCompleto2 = nomeCompleto.Replace(strsParteNome2[0], strsParteNome2[1]);
            SalvaSGI(EnumTipoProjecao.SagitalYZ, nomeCompleto2, ref fan);
            nomeCompleto2 = nomeCompleto.Replace(strsParteNome2[0], strsParteNome2[2]);
            SalvaSGI(EnumTipoProjecao.CoronalXZ, nomeCompleto2, ref fan);

            fan.Dispose();
        }
        #endregion

        #region Braquiterapia
        /// <summary>
        /// Cria e armazena também a parte do arquivo Braquiterapia referente as dimensões do fantoma.
        /// </summary>
        public void CriaESalvaArquivoFonteBraquiterapia_Fclf(FormaCLF fclf, string strNomeCompletoArquivoSaidaTXT)
        {
            byte tomCinzaPillSeedSSD = fclf.ToByte();
            VolumeOfInterest volumePillFonte = new VolumeOfInterest(this, tomCinzaPillSeedSSD, false/*esse false mantem o fclf*/);

            CListString clsFonte = CriaCListStringFonteBraquiterapia(tomCinzaPillSeedSSD, volumePillFonte);
            clsFonte.Write(strNomeCompletoArquivoSaidaTXT);
        }

        public static List<CFantomaSGI> CriaList_CFantomaSGI(string[] strsNomesCompletosArquivosSaidaSGI)
        {
            List<CFantomaSGI> lf = new List<CFantomaSGI>();
            // One phantom is loaded per file, in the order the names are given.
            for (int i = 0; i != strsNomesCompletosArquivosSaidaSGI.Length; i++)
                lf.Add(new CFantomaSGI(strsNomesCompletosArquivosSaidaSGI[i]));
            return lf;
        }

        /// <summary>
        /// Para casos de braquiterapia:
        /// Este código cria o conteúdo em texto de um arquivo contendo informações de todos os voxels da braquiterapia (s 
        /// somente da braquiterapia).
        /// O cálculo é feito considerando invés do "origin", ou seja, o canto esquerdo superior. 
        /// Pois a localização termina como sendo o voxel entre (1.5 em coluna, 1.5 em linha e 1.5 em fatia).
        /// Assim, isto converte a localização para o espaço (2,2,2)
        /// Este método cria o texto para ser gravado posteriormente com CListString.Write
        /// </summary>
        public CListString CriaCListStringFonteBraquiterapia(byte idVoxelCentral, VolumeOfInterest volumeVoxelCentral)
        {
            CListString cls = new CListString();
            // The field width is the digit count of the largest dimension. For 256 it is 3, giving
            // right-aligned fields of width 3 separated by strEspacoBranco. The width is only a
            // minimum, so an index pushed past that digit count by the +2 just widens its field.
            int maximo = CEstatistica.Maximo(Colunas, Linhas, Fatias);
            int tamanho = maximo.ToString().ToCharArray().Length;
            string formato = "{0," + tamanho.ToString() + "}" + CStringMistas.strEspacoBranco + "{1," + tamanho.ToString() + "}" + CStringMistas.strEspacoBranco + "{2," + tamanho.ToString() + "}";

            for (int fT = volumeVoxelCentral.Fmin; fT < volumeVoxelCentral.FmaxExclusivo; fT++)
            {
                for (int lT = volumeVoxelCentral.Lmin; lT < volumeVoxelCentral.LmaxExclusivo; lT++)
                {
                    for (int cT = volumeVoxelCentral.Cmin; cT < volumeVoxelCentral.CmaxExclusivo; cT++)
                        if (this[fT, lT, cT] == idVoxelCentral)
                        {
                            // Coordinates are written as column, line, slice, each 0-based index
                            // shifted by 2, so voxel (0, 0, 0) is written as 2 2 2.
                            cls.Add(string.Format(formato, cT + 2, lT + 2, fT + 2));
                        }
                }
            }
            return cls;
        }
        #endregion

        public CFantomaSGI ApagaIDInterno3D_Fclf(FormaCLF fclf)
        {
            Point3D p = fclf.ToPoint3D();
            byte idVelho = (byte)p.X;
            byte idContorno = (byte)p.Y;
            byte idPreservado = (byte)p.Z;

            CFantomaSGI f = this.Clone();

            //os voxeis internos de idVelho são atribuídos ao tom de cinza idContorno
            //e os voxeis externos são deixados em seus respectivos tons antigos
            for (int i = 0; i < NVoxels; i++)
            {
                if (this[i] == idVelho)
                {
                    if (this.EVoxelInterno3D(idPreservado, i))
                        f[i] = idContorno;
                }
            }

            return f;
        }
        #region PtiMinMax
        /// <summary>
        /// Este método retorna o tom de cinza mínimo e o tom de cinza máximo do fantoma.
        /// IMPORTANTE: NÃO CONFUNDIR COM OS DADOS DA CLASSE vecTABELAMinMax.
        /// </summary>
        public System.Drawing.Point PtiMinMax()
        {
            int iAtual;
            // These are sentinels that the first voxel replaces on both sides. With no voxels the
            // result stays (int.MaxValue, int.MinValue).
            System.Drawing.Point ptiMINMAX = new System.Drawing.Point(int.MaxValue, int.MinValue);
            for (int i = 0; i < NVoxels; i++)
            {
                iAtual = this[i];
                ptiMINMAX.X = Math.Min(iAtual, ptiMINMAX.X);
                ptiMINMAX.Y = Math.Max(iAtual, ptiMINMAX.Y);
            }
            return ptiMINMAX;
        }
        /// <summary>
        /// Conversor entre System.Drawing.Point para System.Windows.Point.
        /// </summary>
        public System.Windows.Point Ptr2dMinMax()
        {
            // The integer pair passes through System.Drawing.PointF on its way to the WPF point.
            return CPointCollection.ToPointWPF((System.Drawing.PointF)PtiMinMax());
        }
        #endregion

        #region PtiMinMax
        /// <summary>
        /// Este método retorna o tom de cinza mínimo e o tom de cinza máximo do fantoma na fatia gerada.
        /// </summary>
        public System.Drawing.Point PtiMinMax(int fatiaAtual)
        {
            int iAtual;
            System.Drawing.Point ptiMINMAX = new System.Drawing.Point(int.MaxValue, int.MinValue);
            // Only the given slice is scanned, with the same sentinels as the whole-phantom
            // version.
            for (int lT = 0; lT < Linhas; lT++)
            {
                for (int cT = 0; cT < Colunas; cT++)
                {
                    iAtual = this[VoxelAtual(fatiaAtual, lT, cT)];
                    ptiMINMAX.X = Math.Min(iAtual, ptiMINMAX.X);
                    ptiMINMAX.Y = Math.Max(iAtual, ptiMINMAX.Y);
                }
            }
            return ptiMINMAX;
        }
        #endregion

        /// <summary>
        /// Método criado para obter o VolumeOfInterest de um só tom de cinza de um fantoma, em todo o espaço de um fantoma
        /// e não somente em um VolumeOfInterest.
        /// </summary>
        #region PtMinMax3D
        public VolumeOfInterest PtMinMax3D(int idFundo)
        {
            VolumeOfInterest cvoi = new VolumeOfInterest(int.MaxValue, int.MaxValue, int.MaxValue, 0, 0, 0);

            int atual;
            int Cmin, Lmin, Fmin;
            int Cmax = 0, Lmax = 0, Fmax = 0;

            for (int f = 0; f != Fatias; f++)
            {
                for (int l = 0; l != Linhas; l++)
                {
                    for (int c = 0; c != Colunas; c++)
                    {
                        atual = VoxelAtual(f, l, c);
                        if (this[atual] != idFundo)
                        {
                            Cmin = Math.Min((int)cvoi.PTR3DLocalizacao.X, c);
                            Lmin = Math.Min((int)cvoi.PTR3DLocalizacao.Y, l);
                            Fmin = Math.Min((int)cvoi.PTR3DLocalizacao.Z, f);
                            // During the scan, VoiDimensions holds the largest column, line and
                            // slice indices found so far, not sizes. They become sizes only after
                            // the loop.
                            Cmax = Math.Max(cvoi.Colunas, c);
                            Lmax = Math.Max(cvoi.Linhas, l);
                            Fmax = Math.Max(cvoi.Fatias, f);
                            cvoi.PTR3DLocalizacao = new Point3D(Cmin, Lmin, Fmin);
                            cvoi.VoiDimensions = new Size3D(Cmax, Lmax, Fmax);
                        }
                    }
                }
            }

            // The size is max minus min plus one, so non-background columns 3 to 7 give a width of
            // 5. If every voxel equals idFundo, the location stays at int.MaxValue and the sizes
            // come out negative, which Size3D rejects with ArgumentException.
            cvoi.VoiDimensions = new Size3D((int)(Cmax - cvoi.PTR3DLocalizacao.X + 1),
                (int)(Lmax - cvoi.PTR3DLocalizacao.Y + 1), (int)(Fmax - cvoi.PTR3DLocalizacao.Z + 1));
            return cvoi;
        }
        #endregion

        #region ObtemLimitesInclusive_CMin_LMin_CMax_LMax
        /// <summary>
        /// Este método retorna em CminLocal a menor coluna que tem o valor idFatia. Assim é possível saber precisamente qual o retângulo de cada isodose.
        /// </summary>
        public void ObtemLimitesInclusive_CMin_LMin_CMax_LMax(byte idFatia, int Cmin, int Lmin, int CmaxInclusive, int LmaxInclusive, int kfatia,
            out int CminLocal, out int LminLocal, out int CmaxInclusiveLocal, out int LmaxInclusiveLocal)
        {
            // The bounds are inclusive. When no voxel in the region equals idFatia, the outputs
            // stay at int.MaxValue and int.MinValue, so a minimum above its maximum means nothing
            // was found.
            CminLocal = int.MaxValue;
            LminLocal = int.MaxValue;
            CmaxInclusiveLocal = int.MinValue;
            LmaxInclusiveLocal = int.MinValue;

            // The indexer order is slice, line, column, with kfatia fixed for the whole search.
            for (int lT = Lmin; lT <= LmaxInclusive; lT++)
            {
                for (int cT = Cmin; cT <= CmaxInclusive; cT++)
                    if (this[kfatia, lT, cT] == idFatia)
                    {
                        CminLocal = Math.Min(CminLocal, cT);
                        LminLocal = Math.Min(LminLocal, lT);
                        CmaxInclusiveLocal = Math.Max(CmaxInclusiveLocal, cT);
                        LmaxInclusiveLocal = Math.Max(LmaxInclusiveLocal, lT);
                    }
            }
        }
        #endregion
    }
}
