using System.Windows.Forms;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    public partial class CFantomaBin
    {
        #region Formas de instância usadas pelo MonteCarlo (GeraFantomasFDPNTouFV)
        /// <summary>
        /// Histograma dos clusters deste fantoma (ContaClusters(this, bClusters)): X tamanho, Y
        /// frequência.
        /// </summary>
        public CPointCollection ContaClusters(bool bClusters) => new CPointCollection(ContaClusters(this, bClusters));

        public CFantomaBin TrocarColunasPorLinhas() => TrocarColunasPorLinhas(this);

        public CFantomaBin TrocarColunasPorFatias() => TrocarColunasPorFatias(this);

        /// <summary>Este fantoma sem as bordas da espessura dada (CortaFantomaBit).</summary>
        public CFantomaBin CortaFantomaBin(Point3D ptr3dEspessuras) => CortaFantomaBit(this, ptr3dEspessuras);

        public CPointCollection TamanhosClustersMinMaxCLF(bool bCluster) => new CPointCollection(TamanhosClustersMinMaxCLF(this, bCluster));

        /// <summary>Probabilidades acumuladas dos clusters em colunas, linhas e fatias (CEstatistica.ProbalilidadeCLF).</summary>
        public Point3D ProbalilidadeCLF(bool bValor) => CEstatistica.ProbalilidadeCLF(bValor, this);

        public Point3D ProbalilidadeCLF(bool bValor, int NPontosMaisFrequentes) => CEstatistica.ProbalilidadeCLF(bValor, NPontosMaisFrequentes, this);

        /// <summary>Fantoma de fundo falso com as sementes verdadeiras (a forma com bNovo verdadeiro).</summary>
        public static CFantomaBin FantomaSinteticoBinario_Sementes(double percAmostraVoxels, double percSementesVoxels, Point3D ptr3d_NC_NL_NF) =>
            FantomaSinteticoBinario_Sementes(true, percAmostraVoxels, percSementesVoxels, ptr3d_NC_NL_NF);

        /// <summary>Diálogo para salvar as pilhas de imagens BIN.</summary>
        public static SaveFileDialog CriaSaveFileDialogBIN(string strTituloDlg)
        {
            SaveFileDialog dlgSave = CIO.CriaSaveFileDialogBIN();
            dlgSave.Title = strTituloDlg;
            return dlgSave;
        }
        #endregion
    }
}
