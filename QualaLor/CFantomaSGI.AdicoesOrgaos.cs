/*
 * Builds and edits labelled 3D voxel volumes of byte ids, indexed as [slice, row, column]. It can
 * join volumes along an axis and merge label volumes so that earlier or nonzero labels win. It
 * pastes smaller volumes or tumors at an offset, paints cylinders and randomly placed spheres,
 * relabels ids, swaps axes, voxelizes points and polygon contours, and tests whether a voxel is
 * enclosed on all six axis directions. Static methods mostly return a new volume or a Clone of an
 * input, while Troca, AdicionaOrgao, ObtemSuperficieFantoma, AdicionaSementesAPartirDasFaces and
 * AdicionaVoxels write into this volume. The _Plh methods read parameters from rows of a Planilha
 * and pass them to the geometric methods. Line sampling feeds polygon contours, and those feed
 * ObtemColecaoPtr3dContornoFace.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Media3D;

namespace QualaLor
{

    /// <summary>
    /// Diferença para a classe Fantoma: não utiliza a classe FormaCLF como parte de CFantomaSGI
    /// </summary>
    public partial class CFantomaSGI : CFantomaBASE
    {

        /// <summary>
        /// Joins two volumes side by side along the chosen dimension. The output takes every size
        /// from fanSGI1 and doubles the chosen one. The second half is read from fanSGI2 with its
        /// index shifted back by fanSGI2's size in that dimension, so both inputs are expected to
        /// have the same dimensions. Any enum value other than Colunas or Linhas takes the slice
        /// branch.
        /// </summary>
        public static CFantomaSGI JustapoeFace(EnumNomesDimensoesFantoma enumNomeDimensao, CFantomaSGI fanSGI1, CFantomaSGI fanSGI2)
        {
            CFantomaSGI fanSGISaida;
            if (enumNomeDimensao == EnumNomesDimensoesFantoma.Colunas)
            {
                fanSGISaida = new CFantomaSGI(fanSGI1.Fatias, fanSGI1.Linhas, 2 * fanSGI1.Colunas);
                for (int f = 0; f < fanSGISaida.Fatias; f++)
                {
                    for (int l = 0; l < fanSGISaida.Linhas; l++)
                    {
                        for (int c = 0; c < fanSGISaida.Colunas; c++)
                        {
                            // With 4 columns in fanSGI1 the output has 8, and output column 5
                            // reads column 5-4=1 of fanSGI2.
                            fanSGISaida[f, l, c] = c < fanSGI1.Colunas ? fanSGI1[f, l, c] : fanSGI2[f, l, c-fanSGI2.Colunas];
                        }
                    }
                }                 
            }
            else if (enumNomeDimensao == EnumNomesDimensoesFantoma.Linhas)
            {
                fanSGISaida = new CFantomaSGI(fanSGI1.Fatias, 2 * fanSGI1.Linhas, fanSGI1.Colunas);
                for (int f = 0; f < fanSGISaida.Fatias; f++)
                {
                    for (int l = 0; l < fanSGISaida.Linhas; l++)
                    {
                        for (int c = 0; c < fanSGISaida.Colunas; c++)
                        {
                            // Rows at or past fanSGI1.Linhas come from fanSGI2, shifted back by
                            // its row count.
                            fanSGISaida[f, l, c] = l < fanSGI1.Linhas ? fanSGI1[f, l, c] : fanSGI2[f, l-fanSGI2.Linhas, c];
                        }
                    }
                }
            }
            else
            {
                // Fallback branch: stacks whole slices of fanSGI2 after the slices of fanSGI1.
                fanSGISaida = new CFantomaSGI(2 * fanSGI1.Fatias, fanSGI1.Linhas, fanSGI1.Colunas);
                for (int f = 0; f < fanSGISaida.Fatias; f++)
                {
                    for (int l = 0; l < fanSGISaida.Linhas; l++)
                    {
                        for (int c = 0; c < fanSGISaida.Colunas; c++)
                        {
                            fanSGISaida[f, l, c] = f < fanSGI1.Fatias ? fanSGI1[f, l, c] : fanSGI2[f - fanSGI2.Fatias, l, c];
                        }
                    }
                }
            }
            return fanSGISaida;
        }// JustapoeFace

        /// <summary>
        /// Concatenates two volumes by linear voxel index, with the upper part first. The output is
        /// allocated before the size check. On a row or column mismatch the message is shown in a
        /// MessageBox, and the allocated volume is returned without being filled.
        /// </summary>
        public static CFantomaSGI AdicaoAxial(CFantomaSGI fanParteSuperior, CFantomaSGI fanParteInferior)
        {
            CFantomaSGI fan = new CFantomaSGI(fanParteSuperior.Fatias + fanParteInferior.Fatias, fanParteInferior.Linhas, fanParteInferior.Colunas);
            try
            {
                if (fanParteSuperior.Colunas != fanParteInferior.Colunas || !(fanParteSuperior.Linhas == fanParteInferior.Linhas))
                {
                    throw new Exception("As partes devem ter o mesmo nº de linhas e de colunas da saída!!!");
                }

                // Indices below fanParteSuperior.NVoxels copy the upper part. Higher indices copy
                // the lower part from index i minus that count.
                for (int i = 0; i < fan.NVoxels; i++)
                {
                    fan[i] = i < fanParteSuperior.NVoxels ? fanParteSuperior[i] : fanParteInferior[i - fanParteSuperior.NVoxels];
                }
            }
            catch(Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }

            return fan;
        }//AdicaoAxial

        /// <summary>
        /// Adds two volumes voxel by voxel and clamps each sum to 255. The sum is held in an int,
        /// so 200+100=300 does not wrap and is stored as 255. The output takes the size of the
        /// first input, and the second input is read at the same linear indices.
        /// </summary>
        public static CFantomaSGI AdicaoPixelAPixelSaturada(CFantomaSGI fanEntrada1, CFantomaSGI fanEntrada2)
        {
            CFantomaSGI fanSGISaida = new CFantomaSGI(fanEntrada1.Size);
            int soma;
            for (int i = 0; i < fanSGISaida.NVoxels; i++)
            {
                soma = fanEntrada1[i] + fanEntrada2[i];
                fanSGISaida[i] = soma<=255 ? (Byte)soma : (Byte)255;
            }
            return fanSGISaida;
        }// AdicaoPixelAPixelSaturada

        /// <summary>
        /// Supõe-se que na primeira fan a intenção de leitura. Está na ordem em que foi fornecida a coleção de arquivos
        /// </summary>
        /// <param name="vtFanSaida"></param>
        /// <returns></returns>
        public static CFantomaSGI AdicionaOrgaosPorOrdemLeitura(CFantomaSGI[] vtFanSaida)
        {
            // Merges label volumes so that, at each voxel, the first volume in array order with a
            // nonzero value wins. If three volumes hold 0, 5 and 7 at a voxel, the output gets 5.
            // Voxels that are zero in every volume stay 0, and the output size comes from the
            // first element.
            Byte nBranco = 0;
            Byte englaba;
            CFantomaSGI fanSaida = new CFantomaSGI(vtFanSaida[0].Size, nBranco);

            for (int i = 0; i < fanSaida.NVoxels; i++)
            {
                for (int iFan = 0; iFan < vtFanSaida.Length; iFan++)
                {
                    englaba = vtFanSaida[iFan][i];
                    // Zero is the empty value here. The break stops at the first nonzero label, so
                    // later volumes never overwrite it.
                    if (!(englaba == nBranco))
                    {
                        fanSaida[i] = englaba;
                        break;
                    }
                }
            }
            return fanSaida;
        }// AdicionaOrgaosPorOrdemLeitura()

        /// <summary>
        /// Pastes the smaller volume into a clone of the larger one, with the corner of the smaller
        /// one at ptr3dLocalizacao. X maps to columns, Y to rows and Z to slices, each truncated by
        /// the int cast. Every voxel of the small box is copied, zeros included. Only the upper
        /// edges are checked, so voxels that fall beyond the far faces of the larger volume are
        /// dropped.
        /// </summary>
        public static CFantomaSGI Adiciona(Point3D ptr3dLocalizacao, CFantomaSGI fanEntradaMaior, CFantomaSGI fanEntradaMenor)
        {
            CFantomaSGI fanSaida = fanEntradaMaior.Clone();

            int kDeltaFanMenor = (int)ptr3dLocalizacao.Z;
            int iDeltaFanMenor = (int)ptr3dLocalizacao.Y;
            int jDeltaFanMenor = (int)ptr3dLocalizacao.X;
            int kFanMaior, iFanMaior, jFanMaior;
            for (int kFanMenor = 0; kFanMenor < fanEntradaMenor.Fatias; kFanMenor++)
            {
                for (int iFanMenor = 0; iFanMenor < fanEntradaMenor.Linhas; iFanMenor++)
                {
                    for (int jFanMenor = 0; jFanMenor < fanEntradaMenor.Colunas; jFanMenor++)
                    {
                        // With offset (X=10, Y=20, Z=3), small voxel [1,2,4] lands at [4,22,14].
                        kFanMaior = kFanMenor + kDeltaFanMenor;
                        iFanMaior = iFanMenor + iDeltaFanMenor;
                        jFanMaior = jFanMenor + jDeltaFanMenor;
                        if(kFanMaior < fanSaida.Fatias && iFanMaior < fanSaida.Linhas && jFanMaior < fanSaida.Colunas)
                        {
                            fanSaida[kFanMaior, iFanMaior, jFanMaior] = fanEntradaMenor[kFanMenor, iFanMenor, jFanMenor];
                        }                                              
                    }
                }
            }
            return fanSaida;
        }// Adiciona

        /// <summary>
        /// Loads the first file as the output. Each later file then fills only the voxels that are
        /// still 0 with its nonzero values, so a file earlier in the array keeps priority where
        /// labels overlap. Each extra volume is disposed after merging. All files are read at the
        /// output's linear indices, so they are expected to have equal size.
        /// </summary>
        public static CFantomaSGI AdicionaOrgaos_Strs(String[] strsNomesCompletosArquivosEntradaSGI)
        {
            CListString listaNomesCompletosArquivosEntradaSGI = CListString.ToCListString(strsNomesCompletosArquivosEntradaSGI);
            CFantomaSGI fanSGI;
            CFantomaSGI fanSaida = new CFantomaSGI(listaNomesCompletosArquivosEntradaSGI[0]);
            for (int iStrNomeArquivoSGI = 1; iStrNomeArquivoSGI < listaNomesCompletosArquivosEntradaSGI.Count; iStrNomeArquivoSGI++)
            {
                fanSGI = new CFantomaSGI(listaNomesCompletosArquivosEntradaSGI[iStrNomeArquivoSGI]);                
                for (int j = 0; j < fanSaida.NVoxels; j++)
                {
                    if(fanSaida[j] ==0 && fanSGI[j]!=0)
                    {
                        fanSaida[j] = fanSGI[j];
                    }
                }
                fanSGI.Dispose();
            }
            return fanSaida;
        }//AdicionaOrgaos_Strs()

        /// <summary>
        /// Reads the ids typed in the first text box of the FormaCLF and turns each one into a
        /// string with the format from CStringMistas.StrDnMax(255). It then merges the organ from
        /// the first file whose name contains that string. Ids are applied in typed order, so a
        /// later id overwrites an earlier one at shared voxels.
        /// </summary>
        public static CFantomaSGI AdicionaOrgaosNaOrdemDigitada_Fclf(FormaCLF fclf, String[] strsNomesCompletosArquivosEntradaSGI)
        {
            System.Collections.Generic.List<byte> ByteIDSelecionado = fclf.ToListByte_TextBox(0);
            CListString listaNomesArquivosEntradaSGI = CListString.ToCListString(strsNomesCompletosArquivosEntradaSGI);
            CFantomaSGI fanSaida = new CFantomaSGI(listaNomesArquivosEntradaSGI[0], 0);
            string strDnMax = CStringMistas.StrDnMax(255);
            for (int iByteIDSelecionado = 0; iByteIDSelecionado < ByteIDSelecionado.Count; iByteIDSelecionado++)
            {
                string strAdicionado = ByteIDSelecionado[iByteIDSelecionado].ToString(strDnMax);
                fanSaida.AdicionaOrgao(strAdicionado, listaNomesArquivosEntradaSGI);
            }
            return fanSaida;
        }//AdicionaOrgaosNaOrdemDigitada_Fclf()
        
        /// <summary>
        /// Finds the first name in the list that contains the id string anywhere, loads that
        /// volume, and copies only its voxels equal to the id into this volume. Other voxels of
        /// this volume are left as they are. The method returns after the first matching file. If
        /// no name matches, nothing changes.
        /// </summary>
        public void AdicionaOrgao(string strIdASerAdicionado, CListString listStrNomesRotuladosArquivosEntrada)
        {
            Byte idAdicionado = CConverteMistas.ToByte(strIdASerAdicionado);
            CFantomaSGI fanSGI;
            for (int i = 0; i < listStrNomesRotuladosArquivosEntrada.Count; i++)
            {
                if (listStrNomesRotuladosArquivosEntrada[i].Contains(strIdASerAdicionado))
                {
                    fanSGI = new CFantomaSGI(listStrNomesRotuladosArquivosEntrada[i]);
                    for (int j = 0; j < fanSGI.NVoxels; j++)
                    {
                        if (fanSGI[j] == idAdicionado)
                        {
                            this[j] = idAdicionado;
                        }
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Same logic as the instance overload, but it writes into the volume passed by ref instead
        /// of into this.
        /// </summary>
        public static void AdicionaOrgao(string strIdASerAdicionado, CListString listStrNomesRotuladosArquivosEntrada, ref CFantomaSGI fanSaida)
        {
            Byte idAdicionado = CConverteMistas.ToByte(strIdASerAdicionado);
            for (int i = 0; i < listStrNomesRotuladosArquivosEntrada.Count; i++)
            {
                if (listStrNomesRotuladosArquivosEntrada[i].Contains(strIdASerAdicionado))
                {
                    CFantomaSGI fanSGI = new CFantomaSGI(listStrNomesRotuladosArquivosEntrada[i]);
                    for (int j = 0; j < fanSGI.NVoxels; j++)
                    {
                        if (fanSGI[j] == idAdicionado)
                        {
                            fanSaida[j] = idAdicionado;
                        }
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Adiciona um órgão com a id fornecida na posição fornecida
        /// </summary>
        /// <param name="idAdicionado"></param>
        /// <param name="cx"></param>
        /// <param name="ly"></param>
        /// <param name="fz"></param>
        private void AdicionaOrgaoSemRestricoes(byte idAdicionado,int cx, int ly, int fz)
        {
            // Writes one voxel with no bounds check. The index order is slice, row, column, so
            // callers must pass coordinates already known to be inside the volume.
            this[fz, ly, cx] = idAdicionado;
        }

        /// <summary>
        /// Copies voxels labelled idOrgao from the donor into this volume. Only the inclusive box
        /// returned by ObtemLimitesInclusiveSuperior, called on this volume, is scanned. In that
        /// box, h bounds map to columns j, vo bounds to rows i and v bounds to slices k. Donor
        /// voxels with other ids are ignored.
        /// </summary>
        public void AdicionaOrgaoSemRestricoes(byte idOrgao, CFantomaSGI fanDoador)
        {
            int n_hmin, n_hmax, n_vo_min, n_vo_max, n_v_min, n_v_max;

            ObtemLimitesInclusiveSuperior(idOrgao, out n_hmin, out n_vo_min, out n_v_min, out n_hmax, out n_vo_max, out n_v_max);

            for (int k = n_v_min; k <= n_v_max; k++)
            {
                for (int i = n_vo_min; i <= n_vo_max; i++)
                {
                    for (int j = n_hmin; j <= n_hmax; j++)
                    {
                        if (fanDoador[k, i, j] == idOrgao)
                        {
                            this[k, i, j] = idOrgao;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A partir de planilha preenchida (contida WPF.TabControlSGI)
        /// Plano
        /// IDTumorPixelI,XTumorPixelI,YTumorPixelI,ZTumorPixelI
        /// 14, 259, 259, 261 
        /// TumorInsercaoAlturaTotalEixoZ, TumorInsercaoRaioEixoZ, TumorInsercaoAlturaTotalEixoZ
        /// 11, 119, 11
        /// Circular, 1 raio extra,rotulo, xmin, ymin, zmin
        /// </summary>
        /// <param name="plh"></param>
        public static CFantomaSGI AdicionaTumor_Plh(Planilha plh, string strNomeCompletoArquivoEntradaSGI_Fantoma, string strNomeCompletoArquivoEntradaSGI_Tumor)
        {
            // Builds a Point4D from the sheet output using the index list {5,1,2,3}. AdicionaTumor
            // then takes X as the tumor id and Y, Z, W as the corner position. Both volumes are
            // loaded from files on every call.
            Point4D ptr4d = CConverteWPF.ToPoint4D(plh.listaSaida, new int[] { 5, 1, 2, 3 });
            return AdicionaTumor(ptr4d, new CFantomaSGI(strNomeCompletoArquivoEntradaSGI_Fantoma), new CFantomaSGI(strNomeCompletoArquivoEntradaSGI_Tumor));
        }        

        /// <summary>
        /// Row 0 supplies, in fields 1 to 3, the cylinder id, radius and height. Row 1 supplies the
        /// base centre in fields 1 to 3. The painting itself is done on a clone by
        /// AdicionaCilincdroEixoZ.
        /// </summary>
        public CFantomaSGI AdicionaCilincdroEixoZ_Plh(Planilha plh)
        {
            var listaSaida = plh.listaSaida;
            CLinhaWF clwf = listaSaida[0] as CLinhaWF;
            byte idCilindro = CConverteMistas.ToByte(clwf[1]);
            int raioCilindro = CConverteMistas.ToInt(clwf[2]);
            int alturaCilindro = CConverteMistas.ToInt(clwf[3]);
            clwf = listaSaida[1] as CLinhaWF;
            Point3D ptr3dCentroBaseInicial = clwf.ToPoint3D(1, 2, 3);
            return AdicionaCilincdroEixoZ(idCilindro, raioCilindro, alturaCilindro, ptr3dCentroBaseInicial);
        }//AdicionaCilincdroEixoZ_Plh(Planilha plh)       
          
        /// <summary>
        /// Paints a solid cylinder along the slice axis into a clone of this volume. The box starts
        /// at centre minus radius in X and Y and at the base Z. It spans 2*radius+1 in both X and Y
        /// and alturaCilindro along Z. Each voxel whose in-plane distance from (j, i) to the centre
        /// is at most the radius gets idCilindro, whatever it held before.
        /// </summary>
        public CFantomaSGI AdicionaCilincdroEixoZ(byte idCilindro, int raioCilindro, int alturaCilindro, Point3D ptr3dCentroBaseInicial)
        {
            Point3D ptr3dMin = new Point3D(ptr3dCentroBaseInicial.X - raioCilindro, ptr3dCentroBaseInicial.Y - raioCilindro, ptr3dCentroBaseInicial.Z);
            int szijDim = 2 * raioCilindro + 1;
            Size3D sizeVoi = new Size3D(szijDim,szijDim, alturaCilindro);
            VolumeOfInterest voi = new VolumeOfInterest(ptr3dMin, sizeVoi);
            CFantomaSGI fanSaida = Clone();
            double distancia;
            Point pontoVarredura, pontoCentroCilindro = new Point(ptr3dCentroBaseInicial.X, ptr3dCentroBaseInicial.Y);
            for (int k = voi.Fmin; k <= voi.FmaxInclusive; k++)
            {
                for (int i = voi.Lmin; i <= voi.LmaxInclusive; i++)
                {
                    for (int j = voi.Cmin; j <= voi.CmaxInclusive; j++)
                    {
                        pontoVarredura = new Point(j, i);
                        distancia = CMatematica.DistanciaEntreDoisPontos(pontoVarredura, pontoCentroCilindro);
                        // With radius 2 and centre (10,10), voxel column 12, row 10 is at distance
                        // 2 and is painted. Column 12, row 12 is at about 2.83 and is not.
                        if(distancia <= raioCilindro) { fanSaida[k, i, j] = idCilindro; }
                    }
                }
            }
            return fanSaida;
        }//AdicionaCilincdroEixoZ

        /// <summary>
        /// Sheet layout: row 0 is the box corner, row 1 the box size, row 2 the sphere id and a
        /// comma-separated list of replaceable ids, and row 3 the minimum radius, maximum radius
        /// and number of spheres. The method first draws sphere centres, then paints the spheres on
        /// a clone.
        /// </summary>
        public CFantomaSGI AdicionaEsferas_MC_Plh(Planilha plh)
        {
            var listaSaida = plh.listaSaida;            
            CLinhaWF clwf = listaSaida[0] as CLinhaWF;
            Point3D ptr3dMin = clwf.ToPoint3D(1, 2, 3);
            clwf = listaSaida[1] as CLinhaWF;
            Size3D size = clwf.ToSzi3D(1, 2, 3);
            VolumeOfInterest voi = new VolumeOfInterest(ptr3dMin, size);
            clwf = listaSaida[2] as CLinhaWF;
            byte idEsfera = CConverteMistas.ToByte(clwf[1]);
            byte[] vtbIdsVelhoTroca = CConverteWF.ToArray1DByte(clwf[2], CStringMistas.cVirgula);
            clwf = listaSaida[3] as CLinhaWF;
            byte raio_min = CConverteMistas.ToByte(clwf[1]);
            byte raio_max = CConverteMistas.ToByte(clwf[2]);
            int numeroEsferas = CConverteMistas.ToInt(clwf[3]);

            CFantomaSGI fanSaida = Clone();
            int i, j, k;
            int contaEsferasColocadas=0;
            CPoint3DCollection col = new CPoint3DCollection();
            // Rejection sampling: random voxels in the box are drawn until numeroEsferas of them
            // hold one of the replaceable ids. fanSaida is not changed in this phase, so the same
            // centre can be drawn more than once.
            while (contaEsferasColocadas< numeroEsferas)
            {
                // Coordinates are truncated to int after drawing between the minimum and the
                // exclusive maximum of each axis.
                j = (int)RandomGenerator.Ranu(voi.Cmin, voi.CmaxExclusivo);
                i = (int)RandomGenerator.Ranu(voi.Lmin, voi.LmaxExclusivo);
                k = (int)RandomGenerator.Ranu(voi.Fmin, voi.FmaxExclusivo);
                for (int a = 0; a < vtbIdsVelhoTroca.Length; a++)
                {
                    if (fanSaida[k, i, j] == vtbIdsVelhoTroca[a])
                    {
                        contaEsferasColocadas++;
                        col.Add(new Point3D(j, i, k));
                        break;
                    }
                }
            }

            // The counter is reset and reused as the index into the collected centres.
            contaEsferasColocadas = 0;
            for (; contaEsferasColocadas < col.Count; contaEsferasColocadas++)
            {
                j = (int)col[contaEsferasColocadas].X;
                i = (int)col[contaEsferasColocadas].Y;
                k = (int)col[contaEsferasColocadas].Z;
                // The upper argument is raio_max+1, which follows the same exclusive-upper-bound
                // pattern used for the centre coordinates.
                int raioEsfereAColocar = (int)RandomGenerator.Ranu(raio_min, raio_max+1);
                fanSaida.AdicionaEsfera(k, i, j, raioEsfereAColocar, idEsfera, vtbIdsVelhoTroca);
            }
            return fanSaida;
        }// AdicionaEsferas_MC_Plh()

        /// <summary>
        /// Replaces, inside a sphere, only the voxels whose current id is in vtbIdsVelhos. The scan
        /// box is clamped to the volume's edges, so spheres near a face are cut instead of indexing
        /// outside. Voxels already painted by an earlier sphere keep idEsfera, unless idEsfera
        /// itself appears in the replaceable list.
        /// </summary>
        private void AdicionaEsfera(int kcentro, int icentro, int jcentro, int raio, byte idEsfera, byte[] vtbIdsVelhos)
        {
            int jmin = Math.Max(0, jcentro - raio);
            int jmax = Math.Min(Colunas - 1, jcentro + raio);

            int imin = Math.Max(0, icentro - raio);
            int imax = Math.Min(Linhas - 1, icentro + raio);

            int kmin = Math.Max(0, kcentro - raio);
            int kmax = Math.Min(Fatias - 1, kcentro + raio);

            Point3D ptr3dESferaCentro = new Point3D(jcentro, icentro, kcentro);
            Point3D ptr3dVarredura;
            double distanciaEuclidianaVarredora;

            for (int k = kmin; k <= kmax; k++)
            {
                for (int i = imin; i <= imax; i++)
                {
                    for (int j = jmin; j <= jmax; j++)
                    {
                        ptr3dVarredura = new Point3D(j, i, k); 
                        distanciaEuclidianaVarredora = CMatematica.RaioEsfera(ptr3dESferaCentro, ptr3dVarredura);

                        // The test is against the value from CMatematica.RaioEsfera between centre
                        // and voxel. If that value is the Euclidean distance, radius 1 covers the
                        // centre and its six face neighbours only.
                        if (distanciaEuclidianaVarredora <= raio)
                        {
                            for (int a = 0; a < vtbIdsVelhos.Length; a++)
                            {
                                if (this[k, i, j] == vtbIdsVelhos[a])
                                {
                                    this[k, i, j] = idEsfera;
                                }
                            }
                        }
                    }
                }
            }
        }//AdicionaEsfera

        /// <summary>
        /// Adiciona um tumor maciço, sem classificação hipointenso/hiperintenso. A partir de tumor em dimensão min(1,1,1) e na posição do primeiro vértice fornecido
        /// </summary>
        /// <param name="ptr4d_IdTumorLocalizacao"></param>
        /// <param name="fanEntrada"></param>
        /// <param name="fanTumor"></param>
        /// <returns></returns>
        public static CFantomaSGI AdicionaTumor(Point4D ptr4d_IdTumorLocalizacao, CFantomaSGI fanEntrada, CFantomaSGI fanTumor)
        {
            // Stamps a tumor shape into a clone of fanEntrada. X of the Point4D is the id to
            // write, and Y, Z, W give the corner of a box the size of fanTumor. Every nonzero
            // voxel of fanTumor sets idAdicionado at the matching output voxel. Zero tumor voxels
            // leave the target unchanged, so only the shape and not its labels is carried over.
            byte idAdicionado = (byte)ptr4d_IdTumorLocalizacao.X;
            Point3D ptr3dVertice1AdicionaTumor = new Point3D(ptr4d_IdTumorLocalizacao.Y, ptr4d_IdTumorLocalizacao.Z, ptr4d_IdTumorLocalizacao.W);
            CFantomaSGI fanSaida = fanEntrada.Clone();            
            VolumeOfInterest voiTumor = new VolumeOfInterest(ptr3dVertice1AdicionaTumor, fanTumor.Size);
            byte idAdicionar;
            for (int k = voiTumor.Fmin; k <= voiTumor.FmaxInclusive; k++)
            {
                for (int i = voiTumor.Lmin; i <= voiTumor.LmaxInclusive; i++)
                {
                    for (int j = voiTumor.Cmin; j <= voiTumor.CmaxInclusive; j++)
                    {
                        // Subtracting the box minimums turns output coordinates into tumor-local
                        // coordinates starting at [0,0,0].
                        idAdicionar = fanTumor[k - voiTumor.Fmin, i - voiTumor.Lmin, j - voiTumor.Cmin];
                        if (idAdicionar != 0) { fanSaida[k, i, j] = idAdicionado; }
                    }
                }
            }
            return fanSaida;
        }

        /// <summary>
        /// Relabels voxels using pairs of (old id in X, new id in Y). Each voxel takes the first
        /// pair whose X matches and then stops. Pairs therefore never chain: with (1,2) and (2,3),
        /// a voxel holding 1 becomes 2, not 3.
        /// </summary>
        public void Troca(Point[] vtptr2dIDsVelhoNovo)
        {
            for (int a = 0; a < NVoxels; a++)
            {
                for (int i = 0; i < vtptr2dIDsVelhoNovo.Length; i++)
                {
                    if (vtptr2dIDsVelhoNovo[i].X == this[a])
                    {
                        this[a] = (byte)vtptr2dIDsVelhoNovo[i].Y;
                        break;
                    }
                }
            }
        }
        
        /// <summary>
        /// Modifica a localização do eixo Rx: fanSaida[Fatias,Linhas,Colunas] = fanEntrada[Fatias,Colunas,Linhas]
        /// </summary>
        public CFantomaSGI TrocarColunasPorLinhas()
        {
            // Swaps rows and columns within each slice, so the output has Colunas rows and Linhas
            // columns. Input 10 rows by 20 columns gives output 20 rows by 10 columns, with output
            // [k,i,j] = input [k,j,i].
            CFantomaSGI fanSaida = new CFantomaSGI(Fatias, Colunas, Linhas);
            for (int k = 0; k < fanSaida.Fatias; k++)
            {
                for (int i = 0; i < fanSaida.Linhas; i++)
                {
                    for (int j = 0; j < fanSaida.Colunas; j++)
                    {
                        fanSaida[k, i, j] = this[k, j, i];
                    }
                }
            }
            return fanSaida;
        }

        /// <summary>
        /// Modifica a localização do eixo Rz: fanSaida[Colunas,Linhas,Fatias] = fanEntrada[Fatias,Linhas,Colunas]
        /// </summary>
        public CFantomaSGI TrocarColunasPorFatias()
        {
            // Swaps the slice and column axes. The output has Colunas slices and Fatias columns,
            // and output [k,i,j] = input [j,i,k]. For example, 5 slices by 8 columns becomes 8
            // slices by 5 columns.
            CFantomaSGI fanSaida = new CFantomaSGI(Colunas, Linhas,Fatias);
            for (int k = 0; k < fanSaida.Fatias; k++)
            {
                for (int i = 0; i < fanSaida.Linhas; i++)
                {
                    for (int j = 0; j < fanSaida.Colunas; j++)
                    {
                        fanSaida[k, i, j] = this[j,i,k];
                    }
                }
            }
            return fanSaida;
        }//TrocarColunasPorFatias()

        /// <summary>
        /// Maps each vertex through InterpolacaoLinear with the given coordinate pairs and converts
        /// it to integer voxel coordinates. Points inside the volume are written with id. Only
        /// voxels that did not already hold id are counted and used to track the bounding minimum
        /// and maximum, which go into the returned VolumeOfInterest. The minimum starts at the
        /// volume size and the maximum at the origin, so if no voxel is newly written those start
        /// values are passed on unchanged.
        /// </summary>
        public void Voxelizacao_AdicionaPontos(byte id, CPoint3DCollection colecaoPtr3dVerticesOrgao, Point[] vtptr2d_X01_Y23_Z45, out VolumeOfInterest voiOrgao)
        {            
            Point3D ptr3dOrgao_Minimo = CPoint3DCollection.ToPoint3D(Size);
            Point3D ptr3dOrgao_Maximo = new Point3D(0, 0, 0);
            Point3D ptr3dAux;

            int length = 0;
            for (int i = 0; i < colecaoPtr3dVerticesOrgao.Count; i++)
            {
                Point3D ptr3dInterpolado = InterpolacaoLinear(colecaoPtr3dVerticesOrgao[i], vtptr2d_X01_Y23_Z45);
                CPoint3DCollection.ToInt(ptr3dInterpolado, out int x, out int y, out int z);
                // Points outside the volume on any axis are skipped without counting.
                if (x >= 0 && x < Colunas && y >= 0 && y < Linhas && z >= 0 && z < Fatias)
                {
                    // A voxel already equal to id is neither counted again nor allowed to widen
                    // the bounds. Repeated vertices therefore add to length only once.
                    if (!(this[z, y, x] == id))
                    {
                        this[z, y, x] = id;
                        length++;
                        ptr3dAux = new Point3D(x, y, z);
                        ptr3dOrgao_Maximo = CPoint3DCollection.MaximoPtr3d(ptr3dOrgao_Maximo, ptr3dAux);
                        ptr3dOrgao_Minimo = CPoint3DCollection.MinimoPtr3d(ptr3dOrgao_Minimo, ptr3dAux);
                    }
                }
            }            
            voiOrgao = new VolumeOfInterest(id, length, Size, ptr3dOrgao_Minimo, ptr3dOrgao_Maximo);   
        }//Voxelizacao_AdicionaPontos()

        /// <summary>
        /// O raio da esfera deve ser de pelo menos, NÃO FLEXIVEL ARESTA/2, em qualquer direção
        /// Garante que todas as cúspides serão voxelizadas!
        /// Entrada e saída em pixel coordenates, but center of ball
        /// </summary>
        /// <param name="arestaVoxelCubico"></param>
        /// <param name="ptr3dVerticeVoxeli"></param>
        /// <param name="ptr3dVerticeVoxelf"></param>
        /// <returns></returns>
        public CPoint3DCollection PontosSobreRetaIncluindoExtremos_Pixel(double arestaVoxelCubico, Point3D ptr3dVerticeVoxeli, Point3D ptr3dVerticeVoxelf)
        {
            // Scales voxel coordinates by the voxel edge into physical units. It samples the
            // segment there and converts the samples back with ToCPoint3DCollection_RToPixel, so
            // input and output are both in voxel coordinates.
            Point3D ptr3di = new Point3D(ptr3dVerticeVoxeli.X * arestaVoxelCubico, ptr3dVerticeVoxeli.Y * arestaVoxelCubico, ptr3dVerticeVoxeli.Z * arestaVoxelCubico);
            Point3D ptr3df = new Point3D(ptr3dVerticeVoxelf.X * arestaVoxelCubico, ptr3dVerticeVoxelf.Y * arestaVoxelCubico, ptr3dVerticeVoxelf.Z * arestaVoxelCubico);
            CPoint3DCollection ptr3dRetorno = PontosSobreRetaIncluindoExtremos(arestaVoxelCubico, ptr3di, ptr3df);
            return ptr3dRetorno.ToCPoint3DCollection_RToPixel(arestaVoxelCubico);
        }//PontosSobreRetaIncluindoExtremos_Pixel() 

        //https://math.stackexchange.com/questions/3040362/get-all-points-of-integer-on-a-line
        
        public static CPoint3DCollection PontosSobreRetaIncluindoExtremos(double arestaVoxel, Point3D ptr3di, Point3D ptr3df)
        {
            // Overload that converts both endpoints to Vector3D and calls the sampler below.
            return PontosSobreRetaIncluindoExtremos(arestaVoxel, CPoint3DCollection.ToVector3D(ptr3di), CPoint3DCollection.ToVector3D(ptr3df));
        }

        /// <summary>
        /// Samples points along a segment, always starting with the start point. Equal or
        /// zero-length endpoints return just the start. A segment shorter than 0.75 of an edge
        /// returns only the two ends. Otherwise the method finds a step of about 0.75 of an edge,
        /// so consecutive samples stay less than one edge apart. It adds points at whole multiples
        /// of that step until it reaches or passes the end, then appends the end point itself.
        /// </summary>
        public static CPoint3DCollection PontosSobreRetaIncluindoExtremos(double arestaVoxel, Vector3D vtr3di, Vector3D vtr3df)
        {//https://math.stackexchange.com/questions/3040362/get-all-points-of-integer-on-a-line            
            CPoint3DCollection ptr3dResultado = new CPoint3DCollection();
            Point3D ptr3d0 = CPoint3DCollection.ToPoint3D(vtr3di);
            Point3D ptr3df = CPoint3DCollection.ToPoint3D(vtr3df);
            ptr3dResultado.Add(ptr3d0);

            // Step target: 0.75 of the voxel edge. It grows in tenths of this value, so with edge
            // 1 each increment is 0.075.
            double scaleRaio = 0.75 * arestaVoxel;
            // WPF Point3D equality compares all three coordinates.
            if (ptr3d0 == ptr3df) { return ptr3dResultado; }
            else
            {
                double length = CMatematica.DistanciaEuclidiana(ptr3d0, ptr3df);

                if (length == 0) { return ptr3dResultado; }
                else if (length < scaleRaio) { ptr3dResultado.Add(ptr3df); return ptr3dResultado; }
                else
                {
                    double nx = (vtr3df.X - vtr3di.X) / length;
                    double ny = (vtr3df.Y - vtr3di.Y) / length;
                    double nz = (vtr3df.Z - vtr3di.Z) / length;                    

                    double threshold = scaleRaio / 10;
                    double scale = threshold;
                    Point3D ptrDelta = new Point3D(scale * nx, scale * ny, scale * nz);
                    Point3D ptrTemp = CPoint3DCollection.Soma(ptr3d0, ptrDelta);
                    double tempLength = CMatematica.DistanciaEuclidiana(ptr3d0, ptrTemp);
                    // Grows the step in increments of threshold until its length reaches
                    // scaleRaio. Because floating-point sums can fall just short, edge 1 may end
                    // with a step of 0.75 or 0.825.
                    while (tempLength < scaleRaio)
                    {
                        scale = scale + threshold;
                        ptrDelta = new Point3D(scale * nx, scale * ny, scale * nz);
                        ptrTemp = CPoint3DCollection.Soma(ptr3d0, ptrDelta);
                        tempLength = CMatematica.DistanciaEuclidiana(ptr3d0, ptrTemp);
                    }

                    // Shrinks the step back while it is longer than the whole segment. This
                    // happens only when the length lies between scaleRaio and the grown step.
                    while (tempLength > length)
                    {
                        scale = scale - threshold;
                        ptrDelta = new Point3D(scale * nx, scale * ny, scale * nz);
                        ptrTemp = CPoint3DCollection.Soma(ptr3d0, ptrDelta);
                        tempLength = CMatematica.DistanciaEuclidiana(ptr3d0, ptrTemp);
                    }

                    Vector3D vtrTemp;
                    // With edge 1 and length 3, samples fall near 0.75, 1.5, 2.25 and 3.0, and the
                    // loop stops at the first one whose distance reaches the length. That last
                    // sample can pass the end by up to one step, or coincide with the end point
                    // added next.
                    for (int i = 1; ; i++)
                    {
                        vtrTemp = vtr3di + new Vector3D(i*ptrDelta.X, i*ptrDelta.Y, i*ptrDelta.Z);
                        ptr3dResultado.Add(CPoint3DCollection.ToPoint3D(vtrTemp));
                        tempLength = CMatematica.DistanciaEuclidiana(vtr3di, vtrTemp);
                        if (tempLength >= length) { break; } 
                    }
                    ptr3dResultado.Add(CPoint3DCollection.ToPoint3D(vtr3df));

                    return ptr3dResultado;
                }
            }                        
        }//PontosSobreRetaIncluindoExtremos()               

        /// <summary>
        /// Samples every edge of the polygon, including the closing edge from the last vertex back
        /// to the first, and joins the results in edge order. Each shared vertex appears once at
        /// the end of one edge and again at the start of the next. A single vertex gives one edge
        /// from the vertex to itself, which yields just that point.
        /// </summary>
        public static CPoint3DCollection PontosContornoPoligono(double arestaVoxel, CPoint3DCollection colecaoPtr3dVerticesPoligonoEntrada)
        {           
            CPoint3DCollection[] vtr3d = CPoint3DCollection.CriaInicializaArray1D_CPoint3DCollection(colecaoPtr3dVerticesPoligonoEntrada.Count);
            for (int i = 0; i < colecaoPtr3dVerticesPoligonoEntrada.Count; i++)
            {
                if (i < colecaoPtr3dVerticesPoligonoEntrada.Count - 1)
                {
                    vtr3d[i] = PontosSobreRetaIncluindoExtremos(arestaVoxel, colecaoPtr3dVerticesPoligonoEntrada[i], colecaoPtr3dVerticesPoligonoEntrada[i+1]);
                }
                else
                {
                    vtr3d[i] = PontosSobreRetaIncluindoExtremos(arestaVoxel, colecaoPtr3dVerticesPoligonoEntrada[i], colecaoPtr3dVerticesPoligonoEntrada[0]);
                }
            }
            
            return CPoint3DCollection.ToCPoint3DCollection(vtr3d);
        }//PontosContornoPoligono()

        /// <summary>
        /// Vetor de ids dos pixels vizinhos de (i,j,k) em nesima passagens sobre o especificado pelo usuário
        /// Se atingir o bordo do volume -> id da retícula
        /// Retorna id para troca do voxel (i,j,j)
        ///   • id1:= id de Sítio diferente do especificado que vai à fronteira 
        ///   • id2:= id do Sítio Incluído especificado pelo usuário 
        ///   • id:= id do voxel que deve ser trocado em voiTroca (resposta)
        /// </summary>
        /// <param name="vtr_IdsCIE_CoordsIJK"></param>
        /// <param name="volumeParaTroca"></param>
        /// <param name="fanEntrada"></param>
        /// <returns></returns>
        public static byte ObtemIdVoxel_ContornoInternoOuExterno_3D(double[] vtr_IdsCIE_CoordsIJK, VolumeOfInterest volumeParaTroca, CFantomaSGI fanEntrada)
        {
            // The input vector holds id1, id2, the value n, and row i, column j and slice k. A
            // voxel already holding id1 or id2 returns that id. Otherwise the method scans along
            // rows down and up, columns down and up, and slices down and up within
            // volumeParaTroca. Each scan stops at the first id1 or id2. It returns id2 only when
            // all six directions hit one, meaning the voxel is enclosed; otherwise it returns n.
            byte
                id1 = (byte)vtr_IdsCIE_CoordsIJK[0],//id atual
                id2 = (byte)vtr_IdsCIE_CoordsIJK[1],//novo id a ser alocado no id atual
                n = (byte)vtr_IdsCIE_CoordsIJK[2];
            int i = (int)vtr_IdsCIE_CoordsIJK[3],//iAtual
                j = (int)vtr_IdsCIE_CoordsIJK[4],//jAtual
                k = (int)vtr_IdsCIE_CoordsIJK[5];//kAtual

            // n is the "not found" value for all six directions. Hits can only be told apart from
            // misses if n differs from both id1 and id2.
            byte e = fanEntrada[k, i, j],
                w = n, u = n, b = n, a = n, c = n, d = n;

            int result;
            byte resultado;
            if (e == id1) { result = 1; }
            else if (e == id2) { result = 2; }
            else
            {
                for (int ixcW = i; ixcW >= volumeParaTroca.Lmin; ixcW--)
                {
                    e = fanEntrada[k, ixcW, j];
                    if(e==id1 || e == id2)
                    {
                        w = e;
                        break;
                    }                        
                }

                // The scans are chained: each direction runs only if the previous one found a hit.
                // One open direction skips the rest and leaves their values at n.
                if (w != n)
                {
                    for (int ixcE = i; ixcE <= volumeParaTroca.LmaxInclusive; ixcE++)
                    {
                        e = fanEntrada[k, ixcE, j];
                        if (e == id1 || e == id2)
                        {
                            u = e;
                            break;
                        }
                    }

                    if (u != n)
                    {
                        for (int ixcS = j; ixcS >= volumeParaTroca.Cmin; ixcS--)
                        {
                            e = fanEntrada[k, i, ixcS];
                            if (e == id1 || e == id2)
                            {
                                b = e;
                                break;
                            }
                        }

                        if (b != n)
                        {
                            for (int ixcN = j; ixcN <= volumeParaTroca.CmaxInclusive; ixcN++)
                            {
                                e = fanEntrada[k, i, ixcN];
                                if (e == id1 || e == id2)
                                {
                                    a = e;
                                    break;
                                }
                            }

                            if (a != n)
                            {
                                for (int ixcD = k; ixcD >= volumeParaTroca.Fmin; ixcD--)
                                {
                                    e = fanEntrada[ixcD, i, j];
                                    if (e == id1 || e == id2)
                                    {
                                        c = e;
                                        break;
                                    }
                                }
                                if (c != n)
                                {
                                    for (int ixcX = k; ixcX <= volumeParaTroca.FmaxInclusive; ixcX++)
                                    {
                                        e = fanEntrada[ixcX, i, j];
                                        if (e == id1 || e == id2)
                                        {
                                            d = e;
                                            break;
                                        }
                                    }
                                }//natural d!=n
                            }//natural a!=n
                        }//natural b!=n
                    }//natural u!=n
                }//natural w!=n
                int boolContador;
                // Counts how many of the six directions found id1 or id2. If the upward row scan
                // reaches LmaxInclusive without a hit, the count is below 6 and n is returned.
                byte[] trocas = new byte[] { w, u, b, a, c, d };
                boolContador = 0;
                for(int t=0; t< trocas.Length; t++)
                {
                    if (trocas[t] != n) boolContador++;
                }

                if (boolContador == 6) result = 2; else result = 3;
            }

            if (result == 1) resultado = id1;
            else if (result == 2) resultado = id2;
            else resultado = n;
            return resultado;
        }//ObtemIdVoxel_ContornoInternoOuExterno_3D()

        /// <summary>
        /// Same enclosure test as ObtemIdVoxel_ContornoInternoOuExterno_3D. The only difference is
        /// that it counts hits in an int array, which gives the same result.
        /// </summary>
        public static byte ObtemIdVoxelOrgao_ContornoInternoOuExterno_3D(double[] vtr_IdsCIE_CoordsIJK, VolumeOfInterest volumeParaTroca, CFantomaSGI fan)
        {
            byte id1 = (byte)vtr_IdsCIE_CoordsIJK[0],//id atual
                 id2 = (byte)vtr_IdsCIE_CoordsIJK[1],//novo id a ser alocado no id atual
                 n = (byte)vtr_IdsCIE_CoordsIJK[2];
            int i = (int)vtr_IdsCIE_CoordsIJK[3],//iAtual
                j = (int)vtr_IdsCIE_CoordsIJK[4],//jAtual
                k = (int)vtr_IdsCIE_CoordsIJK[5];//kAtual

            byte e = fan[k, i, j],
                w = n, u = n, b = n, a = n, c = n, d = n;

            int result;
            byte resultado;
            if (e == id1) { result = 1; }
            else if (e == id2) { result = 2; }
            else
            {
                for (int ixcW = i; ixcW >= volumeParaTroca.Lmin; ixcW--)
                {
                    e = fan[k, ixcW, j];
                    if (e == id1 || e == id2)
                    {
                        w = e;
                        break;
                    }
                }

                if (w != n)
                {
                    for (int ixcE = i; ixcE <= volumeParaTroca.LmaxInclusive; ixcE++)
                    {
                        e = fan[k, ixcE, j];
                        if (e == id1 || e == id2)
                        {
                            u = e;
                            break;
                        }
                    }

                    if (u != n)
                    {
                        for (int ixcS = j; ixcS >= volumeParaTroca.Cmin; ixcS--)
                        {
                            e = fan[k, i, ixcS];
                            if (e == id1 || e == id2)
                            {
                                b = e;
                                break;
                            }
                        }

                        if (b != n)
                        {
                            for (int ixcN = j; ixcN <= volumeParaTroca.CmaxInclusive; ixcN++)
                            {
                                e = fan[k, i, ixcN];
                                if (e == id1 || e == id2)
                                {
                                    a = e;
                                    break;
                                }
                            }

                            if (a != n)
                            {
                                for (int ixcD = k; ixcD >= volumeParaTroca.Fmin; ixcD--)
                                {
                                    e = fan[ixcD, i, j];
                                    if (e == id1 || e == id2)
                                    {
                                        c = e;
                                        break;
                                    }
                                }
                                if (c != n)
                                {
                                    for (int ixcX = k; ixcX <= volumeParaTroca.FmaxInclusive; ixcX++)
                                    {
                                        e = fan[ixcX, i, j];
                                        if (e == id1 || e == id2)
                                        {
                                            d = e;
                                            break;
                                        }
                                    }
                                }//natural d!=n
                            }//natural a!=n
                        }//natural b!=n
                    }//natural u!=n
                }//natural w!=n
                int boolContador;
                int[] trocas = new int[] { w, u, b, a, c, d };
                boolContador = 0;
                for (int t = 0; t < trocas.Length; t++)
                {
                    if (trocas[t] != n) boolContador++;
                }

                if (boolContador == 6) result = 2; else result = 3;
            }

            if (result == 1) resultado = id1;
            else if (result == 2) resultado = id2;
            else resultado = n;
            return resultado;
        }//ObtemIdVoxelOrgao_ContornoInternoOuExterno_3D()

        /// <summary>
        /// Marks the outer shell of every non-background region. Each voxel not equal to idFundo,
        /// for which fanCopia.ContaVizinhos7 reports at least one idFundo neighbour, becomes
        /// idSuperficie. Counts are taken on an untouched copy, so voxels relabelled earlier in the
        /// scan do not change the neighbour counts of later ones. The copy is disposed at the end.
        /// </summary>
        public void ObtemSuperficieFantoma(byte idSuperficie, byte idFundo )
        {
            CFantomaSGI fanCopia = Clone();
            int contaVizinhosDistintos;
            for (int k = 0; k < Fatias; k++)
            {
                for (int i = 0; i < Linhas; i++)
                {
                    for (int j = 0; j < Colunas; j++)
                    {
                        if (fanCopia[k, i, j] != idFundo){
                            // The arguments are in row, column, slice order, while the indexer
                            // above uses slice, row, column.
                            contaVizinhosDistintos = fanCopia.ContaVizinhos7(idFundo, i, j, k);                            
                            if(contaVizinhosDistintos>0) this[k, i, j] = idSuperficie;
                        }
                    }
                }
            }
            fanCopia.Dispose();
        }//ObtemSuperficieFantoma()

        /// <summary>
        /// Turns vertex labels into indices by subtracting rotuloMinFacesAtual and skips any index
        /// outside the vertex collection. It then samples the closed contour through the kept
        /// vertices in label-list order. With a minimum of 100, labels [101, 102, 105] and 4
        /// vertices, indices 1 and 2 are kept and 5 is dropped.
        /// </summary>
        public static CPoint3DCollection ObtemColecaoPtr3dContornoFace(int rotuloMinFacesAtual, double arestaVoxel, CPoint3DCollection colecaoPtr3dVerticesOrgao, List<int> listaIntRotulosVerticesAtuais)
        {
            CPoint3DCollection colecaoPtr3dSaida = new CPoint3DCollection();       
            int indexNext;
            for (int f = 0; f < listaIntRotulosVerticesAtuais.Count; f++)
            {
                indexNext = listaIntRotulosVerticesAtuais[f] - rotuloMinFacesAtual;
                if(indexNext >=0 && indexNext < colecaoPtr3dVerticesOrgao.Count) colecaoPtr3dSaida.Add(colecaoPtr3dVerticesOrgao[indexNext]);
            }
            return PontosContornoPoligono(arestaVoxel, colecaoPtr3dSaida);
        }//ObtemColecaoPtr3dContornoFace()


        /// <summary>
        /// Me. Num extremo podemos ter somente faces e noutro extremo só voxels hipo. Se estiver extremo :=SEED
        /// </summary>
        /// <param name="idFundoVelho"></param>
        /// <param name="idFundoNovo"></param>
        /// <param name="voi"></param>
        public void AdicionaSementesAPartirDasFaces(byte idFundoVelho, byte idFundoNovo, VolumeOfInterest voi)
        {
            // Each delta is the box extent minus one. Used as a loop step, it makes the loop visit
            // only the first and last index on that axis. For example, Lmin 2 and LmaxExclusivo 7
            // give a step of 4 and rows 2 and 6. The steps are positive only when every extent is
            // at least 2.
            int dfi = voi.FmaxExclusivo - voi.Fmin - 1;
            int dvo = voi.LmaxExclusivo - voi.Lmin - 1;
            int dv = voi.CmaxExclusivo - voi.Cmin - 1;

            for (int k = voi.Fmin; k < voi.FmaxExclusivo; k++)
            {
                // First pass: the two row faces of the box. idFundoVelho is replaced by
                // idFundoNovo, and other ids are kept.
                for (int i = voi.Lmin; i < voi.LmaxExclusivo; i += dvo)
                {
                    for (int j = voi.Cmin; j < voi.CmaxExclusivo; j++)
                    {
                        if (this[k, i, j]== idFundoVelho) this[k, i, j] = idFundoNovo;
                    }
                }
            }

            // Second pass: the two column faces.
            for (int k = voi.Fmin; k < voi.FmaxExclusivo; k++)
            {
                for (int i = voi.Lmin; i < voi.LmaxExclusivo; i++)
                {
                    for (int j = voi.Cmin; j < voi.CmaxExclusivo; j += dv)
                    {
                        if (this[k, i, j] == idFundoVelho) this[k, i, j] = idFundoNovo;
                    }
                }
            }

            // Third pass: the two slice faces. After the three passes, all six faces of the box
            // have been seeded.
            for (int k = voi.Fmin; k < voi.FmaxExclusivo; k += dfi)
            {
                for (int i = voi.Lmin; i < voi.LmaxExclusivo; i++)
                {
                    for (int j = voi.Cmin; j < voi.CmaxExclusivo; j++)
                    {
                        if (this[k, i, j] == idFundoVelho) this[k, i, j] = idFundoNovo;
                    }
                }
            }
        }//AdicionaSementesAPartirDasFaces()

        /// <summary>
        /// Reads the non-empty lines of a text file and parses each as a point using cSeparador.
        /// Points that pass EPoint3DInternoOuFronteira27_Fantoma are written with idAdicionado. X
        /// is the column, Y the row and Z the slice, each truncated by the int cast. Lines that
        /// fail the check are skipped without error.
        /// </summary>
        public void AdicionaVoxels(byte idAdicionado, string strNomeCompletoArquivoTXT_Voxels, char cSeparador)
        {
            CListString listaInfo = CListString.ToCListString_NaoNulas(strNomeCompletoArquivoTXT_Voxels);

            Point3D ptr3d;
            string strAuxiliar;
            int x, y, z;
            for (int i = 0; i < listaInfo.Count; i++)
            {
                strAuxiliar = listaInfo[i];
                if (CStringMistas.EStringNaoNulaENaoVazia(strAuxiliar))
                {
                    ptr3d = CPoint3DCollection.ToPoint3D(strAuxiliar, cSeparador);
                    if (EPoint3DInternoOuFronteira27_Fantoma(ptr3d))
                    {
                        x = (int)ptr3d.X;
                        y = (int)ptr3d.Y;
                        z = (int)ptr3d.Z;
                        AdicionaOrgaoSemRestricoes(idAdicionado,x, y, z);
                    }
                }
            }
        }//AdicionaVoxels()
    }//class FantomaSGI
}
