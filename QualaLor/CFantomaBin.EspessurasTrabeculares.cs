using System;

namespace QualaLor
{
    /// <summary>
    /// DIP's Estudos item "eliminar voxels isolados, usando vizinhança 3x3x3 e mantendo o % de 255" (ajuste das
    /// espessuras de trabéculas) on a BIN stack: true is bone (255), false is marrow (0).
    /// </summary>
    public partial class CFantomaBin
    {
        /// <summary>
        /// Lets the user pick the trabecular bone (window OssoTrabecular, ids of ConstantesRENVOTRA.listCSz2D_NomeIdOT)
        /// and gives the default values of the three text boxes of the dialog that follows:
        /// "NMinVizOrtogonais NMinViz26 NPassagens %Tolerância", "NMaxVoxelsBSC NMaxFacesBSC" (0: no limit) and the
        /// % of bone voxels wanted.
        /// </summary>
        public static AxisLabels3D ObtemSzs3dOssoTrabecular(out EnumIdOssoTrabecular enumIdOssoTrabecular)
        {
            OssoTrabecular janelaOssos = new OssoTrabecular();
            janelaOssos.ShowDialog();
            enumIdOssoTrabecular = (EnumIdOssoTrabecular)janelaOssos.IdOssoTrabecular;
            // Bone % of DIP's five trabecular blocks, in the order of EnumIdOssoTrabecular's five bones.
            string[] strsPercOsso = { "11,25", "11,44", "15,24", "21,15", "51,56" };
            int nOsso = Array.IndexOf(new[] { EnumIdOssoTrabecular.Esterno, EnumIdOssoTrabecular.Espinha, EnumIdOssoTrabecular.Femur,
                EnumIdOssoTrabecular.Pelve, EnumIdOssoTrabecular.Cranio }, enumIdOssoTrabecular);
            return new CSzs3D("1 6 10 0,1", "0 0", strsPercOsso[nOsso < 0 ? 2 : nOsso]);
        }

        /// <summary>
        /// Reads the BIN file and the three text boxes of ObtemSzs3dOssoTrabecular and calls
        /// AjustaEspessurasTrabeculares_MC.
        /// </summary>
        public static CFantomaBin AjustaEspessurasTrabecularesFanbin_MC(CForm forma, EnumIdOssoTrabecular enumIdOssoTrabecular, FormaCLF fclf, string strNomeCompletoArquivoBIN)
        {
            double[] vtrVizinhancasPassagens = fclf.ToArray1DR_TextBox(0);
            double[] vtrLimitesBSC = fclf.ToArray1DR_TextBox(1);
            double percOsso = fclf.ToDouble(2);
            forma.Text = string.Format("Ajustando as espessuras trabeculares ({0}) para {1}% de osso...", enumIdOssoTrabecular, percOsso);
            return AjustaEspessurasTrabeculares_MC(new CFantomaBin(strNomeCompletoArquivoBIN),
                (int)vtrVizinhancasPassagens[0], (int)vtrVizinhancasPassagens[1], (int)vtrVizinhancasPassagens[2], vtrVizinhancasPassagens[3],
                (int)vtrLimitesBSC[0], (int)vtrLimitesBSC[1], percOsso);
        }

        /// <summary>
        /// Each pass flips every isolated voxel, bone or marrow: one with fewer than NMinVizOrtogonais voxels of its
        /// own value among its 6 orthogonal neighbours, or fewer than NMinViz26 among its 26 neighbours (neighbours
        /// read on the stack before the pass, those outside the stack not counted). Then, when the bone % is more
        /// than percTolerancia away from percOsso, AjusteFinalBit_Det_MC brings it back. The passes stop after
        /// NPassagens, after a pass that flipped nothing, or once the BSC voxels and faces of the bone are at most
        /// NMaxVoxelsBSC and NMaxFacesBSC (when these are above 0).
        /// </summary>
        public static CFantomaBin AjustaEspessurasTrabeculares_MC(CFantomaBin fanbitEntrada, int NMinVizOrtogonais, int NMinViz26, int NPassagens,
            double percTolerancia, int NMaxVoxelsBSC, int NMaxFacesBSC, double percOsso)
        {
            CFantomaBin fanbit = fanbitEntrada.Clone();
            for (int p = 0; p < NPassagens; p++)
            {
                CFantomaBin fanbitAnterior = fanbit.Clone();
                int NTrocas = 0;
                for (int k = 0; k < fanbit.Fatias; k++)
                    for (int i = 0; i < fanbit.Linhas; i++)
                        for (int j = 0; j < fanbit.Colunas; j++)
                        {
                            int n = fanbit.VoxelAtual(k, i, j);
                            bool b = fanbitAnterior[n];
                            int NOrtogonais = 0, N26 = 0;
                            for (int kv = Math.Max(0, k - 1); kv <= Math.Min(fanbit.Fatias - 1, k + 1); kv++)
                                for (int iv = Math.Max(0, i - 1); iv <= Math.Min(fanbit.Linhas - 1, i + 1); iv++)
                                    for (int jv = Math.Max(0, j - 1); jv <= Math.Min(fanbit.Colunas - 1, j + 1); jv++)
                                    {
                                        int distancia = Math.Abs(kv - k) + Math.Abs(iv - i) + Math.Abs(jv - j);
                                        if (distancia == 0 || fanbitAnterior[fanbit.VoxelAtual(kv, iv, jv)] != b) continue;
                                        N26++;
                                        if (distancia == 1) NOrtogonais++;
                                    }
                            if (NOrtogonais < NMinVizOrtogonais || N26 < NMinViz26)
                            {
                                fanbit[n] = !b;
                                NTrocas++;
                            }
                        }
                if (Math.Abs(fanbit.Percentual(true) - percOsso) > percTolerancia)
                    fanbit = AjusteFinalBit_Det_MC(true, percOsso, fanbit);
                if (NTrocas == 0) break;
                if ((NMaxVoxelsBSC > 0 || NMaxFacesBSC > 0) &&
                    (NMaxVoxelsBSC <= 0 || fanbit.ContaTrueBSC() <= NMaxVoxelsBSC) &&
                    (NMaxFacesBSC <= 0 || fanbit.ContaFacesTrueBSC() <= NMaxFacesBSC))
                    break;
            }
            return fanbit;
        }
    }
}
