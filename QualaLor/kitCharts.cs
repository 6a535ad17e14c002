using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    /// <summary>
    /// Reúne os dados e as propriedades que os métodos de CGraficos aplicam a um Chart do
    /// System.Windows.Forms.DataVisualization: séries, tipos, cores, larguras, legendas, títulos,
    /// ponto inicial dos eixos, incrementos e casas decimais.
    /// </summary>
    public class kitCharts
    {
        public EnumTipoGrafico enumTipoGrafico = EnumTipoGrafico.Linear;
        public PointCollection colecaoPtr2dSerie;                  // Série única (pontos e curva ajustada)
        public PointCollection[] vtColecoesPtr2dSeries;            // Uma coleção por série
        public SeriesChartType[] vtTiposSerie;                      // Tipo de cada série
        public System.Drawing.Color[] vtCoresSeries;                // Cor de cada série
        public int[] vtiLarguraSeries;                              // Espessura de cada série
        public string[] strsLegendasSeries;                         // Texto de legenda de cada série (usado quando há Legenda)
        public System.Windows.Forms.DataVisualization.Charting.Legend Legenda;
        public string strTitulo, strTituloX, strTituloY;            // Títulos do gráfico e dos eixos X e Y
        public Font fonteTitulos = new Font("Arial", 9, System.Drawing.FontStyle.Regular);
        public System.Windows.Point ptrInicial;                     // Início (mínimo) dos eixos X e Y
        public System.Windows.Size sizerIncrementos = new System.Windows.Size(1, 1);              // Incrementos principais em X e Y
        public System.Windows.Size sizerIncrementosSecundarios = new System.Windows.Size(1, 1);   // Incrementos secundários em X e Y
        public System.Drawing.Point ptNCasasDecimais;               // Casas decimais dos valores em X e Y
        public bool bLinhasSecundarias = true;                      // Exibe as linhas de grade secundárias
        public System.Drawing.Color corLinhasSecundarias = System.Drawing.Color.LightGray;   // Cor das linhas de grade secundárias

        public kitCharts()
        {
        }

        /// <summary>
        /// Uma série.
        /// </summary>
        public kitCharts(PointCollection colecaoPtr2d)
        {
            colecaoPtr2dSerie = colecaoPtr2d;
            vtColecoesPtr2dSeries = new PointCollection[] { colecaoPtr2d };
        }

        /// <summary>
        /// Uma série por coleção.
        /// </summary>
        public kitCharts(PointCollection[] vtColecoesPtr2d)
        {
            vtColecoesPtr2dSeries = vtColecoesPtr2d;
            colecaoPtr2dSerie = vtColecoesPtr2d.Length > 0 ? vtColecoesPtr2d[0] : null;
        }

        /// <summary>
        /// Duas séries com X comum: (X, Y) e (X, Z) de cada ponto.
        /// </summary>
        public kitCharts(Point3DCollection colecaoPtr3dXY1Y2)
        {
            PointCollection colecaoXY = new PointCollection(), colecaoXZ = new PointCollection();
            foreach (System.Windows.Media.Media3D.Point3D ptr3d in colecaoPtr3dXY1Y2)
            {
                colecaoXY.Add(new System.Windows.Point(ptr3d.X, ptr3d.Y));
                colecaoXZ.Add(new System.Windows.Point(ptr3d.X, ptr3d.Z));
            }
            vtColecoesPtr2dSeries = new PointCollection[] { colecaoXY, colecaoXZ };
            colecaoPtr2dSerie = colecaoXY;
        }
    }
}
