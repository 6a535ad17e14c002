using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QualaLor
{
    /// <summary>
    /// Gráfico 2D de linhas: título em cima, rótulo de Y girado à esquerda, rótulo de X embaixo e, no
    /// meio, canvasText (valores dos eixos) com canvasChart (moldura, grade e séries) dentro. O tamanho
    /// é fixo; a janela o amplia com um Viewbox. ControlChartStyle desenha o estilo e ControlDataCollection
    /// guarda e desenha as séries.
    /// </summary>
    public class UserControlXuGrafico2D : UserControl
    {
        public double Xmin { get; set; } = 0;
        public double Xmax { get; set; } = 1;
        public double XTick { get; set; } = 0.2;
        public double Ymin { get; set; } = 0;
        public double Ymax { get; set; } = 1;
        public double YTick { get; set; } = 0.2;
        public string Title { get; set; } = "Título";
        public string XLabel { get; set; } = "X";
        public string YLabel { get; set; } = "Y";
        public bool IsXGrid { get; set; } = true;
        public bool IsYGrid { get; set; } = true;
        public Brush GridlineColor { get; set; } = Brushes.LightGray;
        public ChartStyleUserControlXuGrafico2D.GridlinePatternEnum GridlinePattern { get; set; } = ChartStyleUserControlXuGrafico2D.GridlinePatternEnum.Dot;

        public readonly Canvas canvasText;
        public readonly Canvas canvasChart;
        public readonly TextBlock textBlockTitle;
        public readonly TextBlock textBlockX;
        public readonly TextBlock textBlockY;

        public ChartStyleUserControlXuGrafico2D ControlChartStyle { get; }
        public DataCollectionUserControlXuGrafico2D ControlDataCollection { get; }

        public UserControlXuGrafico2D()
        {
            Grid grid = new Grid { Margin = new Thickness(10), Background = Brushes.White };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            textBlockTitle = new TextBlock { Margin = new Thickness(2), FontSize = 14, FontWeight = FontWeights.Bold, TextAlignment = TextAlignment.Center };
            Grid.SetRow(textBlockTitle, 0);
            Grid.SetColumn(textBlockTitle, 1);
            textBlockX = new TextBlock { Margin = new Thickness(2), TextAlignment = TextAlignment.Center };
            Grid.SetRow(textBlockX, 2);
            Grid.SetColumn(textBlockX, 1);
            textBlockY = new TextBlock { Margin = new Thickness(2), TextAlignment = TextAlignment.Center, VerticalAlignment = VerticalAlignment.Center, LayoutTransform = new RotateTransform(-90) };
            Grid.SetRow(textBlockY, 1);
            Grid.SetColumn(textBlockY, 0);

            // canvasChart começa com o tamanho aproximado que o estilo lhe dará, para que as séries
            // normalizadas antes do primeiro estilo caiam na área do gráfico.
            canvasText = new Canvas { Width = 500, Height = 300, Margin = new Thickness(2), ClipToBounds = true };
            canvasChart = new Canvas { Width = 440, Height = 278, ClipToBounds = true };
            Canvas.SetLeft(canvasChart, 45);
            Canvas.SetBottom(canvasChart, 15);
            canvasText.Children.Add(canvasChart);
            Grid.SetRow(canvasText, 1);
            Grid.SetColumn(canvasText, 1);

            grid.Children.Add(textBlockTitle);
            grid.Children.Add(textBlockX);
            grid.Children.Add(textBlockY);
            grid.Children.Add(canvasText);
            Content = grid;

            ControlChartStyle = new ChartStyleUserControlXuGrafico2D(this);
            ControlDataCollection = new DataCollectionUserControlXuGrafico2D(this);
            AtualizaGrafico();
        }

        /// <summary>
        /// Apaga o desenho anterior (valores dos eixos, moldura, grade e séries) e escreve o título e os
        /// rótulos atuais.
        /// </summary>
        public void AtualizaGrafico()
        {
            canvasChart.Children.Clear();
            canvasText.Children.Clear();
            canvasText.Children.Add(canvasChart);
            textBlockTitle.Text = Title;
            textBlockX.Text = XLabel;
            textBlockY.Text = YLabel;
        }
    }
}
