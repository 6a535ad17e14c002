using System.Collections.Generic;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    public static class ConstantesRENVOTRA
    {
        /// <summary>
        /// Número de Avogadro [1/mol].
        /// </summary>
        public const double NAvogadro = 6.02214076e23;

        /// <summary>
        /// MBq em 1 Ci (1 Ci = 3,7e10 Bq).
        /// </summary>
        public const double converteCiparaMBq = 3.7e4;

        /// <summary>
        /// J em 1 MeV.
        /// </summary>
        public const double converteMeVparJoule = 1.602176634e-13;

        /// <summary>
        /// cm em 1 polegada.
        /// </summary>
        public const double convertePolegadaparaCentimetro = 2.54;

        /// <summary>
        /// C/kg em 1 R (roentgen).
        /// </summary>
        public const double converteRparaCporKG = 2.58e-4;

        /// <summary>
        /// Gy (kerma no ar) em 1 R de exposição.
        /// </summary>
        public const double converteRparaGy = 8.76e-3;

        /// <summary>
        /// Tamanho (X colunas, Y linhas, Z fatias) da vizinhança recortada em volta de um voxel,
        /// 3x3x3 de início. É um campo, não uma constante: os filtros adaptativos de CFantoma e
        /// CFantomaSGI o aumentam de 2 em 2 enquanto procuram a mediana.
        /// </summary>
        public static Point3D ptr3dVizinhanca3x3x3 = new Point3D(3, 3, 3);

        /// <summary>
        /// Ossos trabeculares: STRColunas é o nome mostrado e STRLinhas o id do osso na matriz de
        /// densidades do fantoma (os valores de EnumIdOssoTrabecular). OssoTrabecular preenche
        /// seus botões de rádio nesta ordem, um por item.
        /// </summary>
        public static List<CSzs2D> listCSz2D_NomeIdOT = new List<CSzs2D>
        {
            new CSzs2D("Esterno", ((int)EnumIdOssoTrabecular.Esterno).ToString()),
            new CSzs2D("Espinha", ((int)EnumIdOssoTrabecular.Espinha).ToString()),
            new CSzs2D("Fêmur", ((int)EnumIdOssoTrabecular.Femur).ToString()),
            new CSzs2D("Pelve", ((int)EnumIdOssoTrabecular.Pelve).ToString()),
            new CSzs2D("Crânio", ((int)EnumIdOssoTrabecular.Cranio).ToString())
        };
    }
}
