using System;
using System.Windows;

namespace QualaLor
{
    /// <summary>
    /// Rebuilds a volume of the same size as fanEntrada, one acquisition slice per angle step taken
    /// from the Y of the converted fclf point.
    /// </summary>
    public class CEstudos
    {
        public static CFantoma MicroDoseOssea_FclfPt2(FormaCLF fclf, CFantoma fanEntrada)
        {
            Point Pdados = fclf.ToPointWPF();
            var fan3d = new CFantoma(fanEntrada.Size);              // fan3d tem o tamanho do fan1
            int i = 0;                          // coluna do plano xy
            int j = 0;                          // limite inferior da faixa de fatias
            int k = 0;                          // limite superior da faixa de fatias
            int l = 0;                          // deslocamento a partir da fatia central
            uint n1 = 0;                        // voxel no array de entrada
            uint n2 = 0;                        // voxel no array resultado
            bool lAtribui = false;              // dado o estado atual do limite e das cordenadas
            double angulop = 0;                 // ângulo do ponto relativo ao centro do plano que estiver sendo gerado
            int colunas = (int)fanEntrada.Colunas / 2;
            int fatias = (int)fanEntrada.Fatias / 2;
            for (uint fatia = 0; fatia < fanEntrada.Fatias; fatia++)
            {
                // Angle in radians for this slice, folded into 0..π; with Y = 2 degrees,
                // slice 100 gives 200° which folds to 20°.
                angulop = fatia * Pdados.Y * (Math.PI / 180);
                if (angulop > Math.PI) angulop -= Math.PI * Math.Ceiling(angulop / Math.PI - 1);
                i = 0;
                lAtribui = false;
                // Half-width of the slice band, scaled so a quarter turn reaches fatias; above π/2
                // it starts over from zero.
                if (angulop < Math.PI / 2) l = (int)(2 * angulop * fatias / Math.PI);
                else l = (int)(2 * (angulop - Math.PI / 2) * fatias / Math.PI);
                // Slice 0 fills only the central slice, so j and k both equal fatias.
                if (fatia == 0)
                {
                    j = k = fatias;
                }
                else if (fatia == fatias || (fatias - l < 2))
                {
                    j = 0;
                    k = (int)fanEntrada.Fatias - 1;
                }
                else
                {
                    j = fatias - l;
                    k = fatias + l;
                } // fim do else
                for (int q = j; q <= k; q++)
                {
                    for (int p = 0; p < fanEntrada.Linhas; p++)
                    {
                        for (int f = 0; f < fanEntrada.Colunas; f++)
                        {
                            // For the central slice every column f is written into the single
                            // column colunas, so only the first value reaching each voxel is kept.
                            if (fatia == fatias)
                            {
                                i = colunas;
                                lAtribui = true;
                            }
                            else if (fatia < fanEntrada.Fatias)
                            {
                                i = f;
                                lAtribui = true;
                            }
                            // Only voxels still holding zero are filled, so the earliest slice to
                            // reach a voxel wins and later slices never overwrite it.
                            if (lAtribui)
                            {
                                n2 = fan3d.VoxelAtual(q, p, i);
                                if (fan3d[n2] == 0)
                                {
                                    n1 = fanEntrada.VoxelAtual((int)fatia, p, f);
                                    fan3d[n2] = fanEntrada[n1];
                                }
                                lAtribui = false;
                            }
                        } // fim do for f
                    } // fim do for p
                } // fim do for q
            } // fim do for fatia
            return fan3d;
        } // fim da função
    } // fim da classe CEstudos
}
