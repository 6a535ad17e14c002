using System.Drawing;

namespace QualaLor
{
    /// <summary>
    /// Estrutura que reúne tudo o que os métodos de desenho de CGraficos usam sobre um Graphics do
    /// System.Windows.Forms: a superfície, os retângulos (tela, área de plotagem e mundo), as escalas,
    /// os dados, os títulos, as canetas e os pincéis.
    /// </summary>
    public struct kitGraficos
    {
        public Graphics gr;                                     // Superfície de desenho
        public Bitmap bmp;                                      // Imagem associada ao kit
        public CBitmap cbmp;                                    // Imagem associada ao kit
        public Rectangle retGraphics;                           // [pixel] Painel de desenho
        public Rectangle retPlot;                               // [pixel] Área de plotagem, calculada ao desenhar
        public RectangleF retrMundo;                            // Retângulo do mundo: do ponto mínimo (Left, Top) ao máximo (Right, Bottom)
        public SizeF sizerConverteMundoParaPixel;               // [pixel/unidade] Escala mundo → pixel, calculada ao desenhar
        public SizeF sizerdxy;                                  // Incrementos principais em X e Y, em unidades do mundo
        public Point pti2dNRotulosSecudarios;                   // Nº de linhas secundárias entre linhas principais, em X e Y
        public Point pti2dNCasasDecimais;                       // Nº de casas decimais dos rótulos em X e Y
        public PointF ptrCoefs;                                 // Coeficientes angular (X) e linear (Y) da reta
        public EnumTipoGrafico enumTipoGrafico;                 // Tipo de gráfico
        public System.Windows.Media.PointCollection colecaoPtr2d;             // Série de pontos
        public System.Windows.Media.PointCollection[] vtColecoesPtr2dSeries;  // Séries de pontos (gráficos de várias séries)
        public string tituloGraf, tituloX, tituloY;             // Títulos do gráfico e dos eixos
        public Font fonteBase;                                  // Fonte dos títulos; sua altura é a unidade das margens
        public Color corFundo;                                  // Cor de fundo da superfície
        /// <summary>
        /// [0] e [1] linhas principais e secundárias dos papéis; [2] reserva; [3] contorno dos pontos;
        /// [4] moldura e linhas principais de grade; [5] retas e curvas ajustadas; [6] reserva; [7] linhas secundárias de grade.
        /// </summary>
        public Pen[] vtCanetas;
        /// <summary>
        /// [0]–[2] séries; [3] preenchimento dos pontos; [4] área de plotagem; [5] painel; [6] textos.
        /// </summary>
        public SolidBrush[] vtPinceis;

        public kitGraficos(Bitmap bmp) : this()
        {
            this.bmp = bmp;
            Inicializa();
        }

        public kitGraficos(CBitmap cbmp) : this()
        {
            this.cbmp = cbmp;
            Inicializa();
        }

        private void Inicializa()
        {
            corFundo = Color.White;
            fonteBase = new Font("Arial", 10);
            vtCanetas = new Pen[]
            {
                new Pen(Color.DarkGray, 1), new Pen(Color.LightGray, 1), new Pen(Color.Blue, 1), new Pen(Color.Black, 1),
                new Pen(Color.Gray, 1), new Pen(Color.Red, 2), new Pen(Color.Green, 1), new Pen(Color.Gainsboro, 1)
            };
            vtPinceis = new SolidBrush[]
            {
                new SolidBrush(Color.Blue), new SolidBrush(Color.Red), new SolidBrush(Color.Green), new SolidBrush(Color.Yellow),
                new SolidBrush(Color.White), new SolidBrush(Color.WhiteSmoke), new SolidBrush(Color.Black)
            };
        }

        /// <summary>
        /// Desenha o papel de gráfico (grade) na superfície do kit.
        /// </summary>
        public void DesenhaPapeis() => CGraficos.DesenhaPapeis(this);

        /// <summary>
        /// Salva em arquivo (diálogo) a imagem do papel de gráfico, com o tamanho dado.
        /// </summary>
        public void SalvaImagemPapeis(Size sizeImagem, EnumImageFormat enumFormatoImagem) =>
            CIO.SalvaImagem(sizeImagem, this, enumFormatoImagem, CGraficos.DesenhaPapeis);
    }
}
