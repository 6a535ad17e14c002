using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QualaLor
{
    /// <summary>
    /// Gráfico 2D de uma curva (VtrX, VtrY) que ocupa todo o espaço do controle: título em cima, rótulo
    /// de X embaixo, rótulo de Y girado à esquerda, moldura, grade com cinco intervalos por eixo e os
    /// valores das marcas. O desenho é refeito a cada renderização, por isso valores escritos nos vetores
    /// logo após atribuí-los já aparecem.
    /// </summary>
    public class UserControlGrafico2DLMD : UserControl
    {
        private string title, xLabel, yLabel;
        private double[] vtrX, vtrY;

        public string Title { get => title; set { title = value; InvalidateVisual(); } }
        public string XLabel { get => xLabel; set { xLabel = value; InvalidateVisual(); } }
        public string YLabel { get => yLabel; set { yLabel = value; InvalidateVisual(); } }
        public double[] VtrX { get => vtrX; set { vtrX = value; InvalidateVisual(); } }
        public double[] VtrY { get => vtrY; set { vtrY = value; InvalidateVisual(); } }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            Size size = RenderSize;
            // O fundo é pintado aqui: o Background do UserControl fica numa Border do modelo, por
            // cima deste desenho.
            dc.DrawRectangle(Brushes.White, null, new Rect(size));
            double pixelsPerDip = VisualTreeHelper.GetDpi(this).PixelsPerDip;
            FormattedText Texto(string str, double emSize) =>
                new FormattedText(str ?? string.Empty, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                                  new Typeface("Segoe UI"), emSize, Brushes.Black, pixelsPerDip);

            // Margens: espaço para título, rótulos e valores das marcas.
            Rect retPlot = new Rect(new Point(70, 35), new Point(size.Width - 20, size.Height - 50));
            if (retPlot.Width <= 0 || retPlot.Height <= 0) return;

            FormattedText ftTitulo = Texto(title, 14);
            dc.DrawText(ftTitulo, new Point((size.Width - ftTitulo.Width) / 2, 8));
            FormattedText ftX = Texto(xLabel, 12);
            dc.DrawText(ftX, new Point(retPlot.Left + (retPlot.Width - ftX.Width) / 2, size.Height - ftX.Height - 4));
            FormattedText ftY = Texto(yLabel, 12);
            dc.PushTransform(new RotateTransform(-90, 4, retPlot.Top + (retPlot.Height + ftY.Width) / 2));
            dc.DrawText(ftY, new Point(4, retPlot.Top + (retPlot.Height + ftY.Width) / 2));
            dc.Pop();

            Pen canetaMoldura = new Pen(Brushes.Black, 1);
            Pen canetaGrade = new Pen(Brushes.LightGray, 1) { DashStyle = DashStyles.Dot };
            dc.DrawRectangle(null, canetaMoldura, retPlot);

            int n = (vtrX == null || vtrY == null) ? 0 : Math.Min(vtrX.Length, vtrY.Length);
            if (n == 0) return;

            LimitesEixo(vtrX, n, out double xmin, out double xmax, out double dx);
            LimitesEixo(vtrY, n, out double ymin, out double ymax, out double dy);
            Point Tela(double x, double y) => new Point(retPlot.Left + (x - xmin) * retPlot.Width / (xmax - xmin),
                                                        retPlot.Bottom - (y - ymin) * retPlot.Height / (ymax - ymin));
            string strFormatoX = "F" + CChartWF.CasasDecimais(dx);
            string strFormatoY = "F" + CChartWF.CasasDecimais(dy);

            for (int i = 0; i <= 5; i++)
            {
                Point ptX = Tela(xmin + i * dx, ymin);
                if (i > 0 && i < 5) dc.DrawLine(canetaGrade, ptX, new Point(ptX.X, retPlot.Top));
                FormattedText ftValorX = Texto((xmin + i * dx).ToString(strFormatoX), 11);
                dc.DrawText(ftValorX, new Point(ptX.X - ftValorX.Width / 2, retPlot.Bottom + 3));

                Point ptY = Tela(xmin, ymin + i * dy);
                if (i > 0 && i < 5) dc.DrawLine(canetaGrade, ptY, new Point(retPlot.Right, ptY.Y));
                FormattedText ftValorY = Texto((ymin + i * dy).ToString(strFormatoY), 11);
                dc.DrawText(ftValorY, new Point(retPlot.Left - ftValorY.Width - 4, ptY.Y - ftValorY.Height / 2));
            }

            StreamGeometry curva = new StreamGeometry();
            using (StreamGeometryContext sgc = curva.Open())
            {
                sgc.BeginFigure(Tela(vtrX[0], vtrY[0]), false, false);
                for (int i = 1; i < n; i++) sgc.LineTo(Tela(vtrX[i], vtrY[i]), true, false);
            }
            dc.PushClip(new RectangleGeometry(retPlot));
            dc.DrawGeometry(null, new Pen(Brushes.Blue, 2), curva);
            dc.Pop();
        }

        /// <summary>
        /// Eixo com cinco intervalos de passo 1, 2, 2,5 ou 5 vezes uma potência de 10, começando no maior
        /// múltiplo do passo que não passa do mínimo: dados de 0,02 a 1,05 dão 0 a 1,25 com passo 0,25.
        /// </summary>
        public static void LimitesEixo(double[] vtr, int n, out double minimo, out double maximo, out double passo)
        {
            double min = double.MaxValue, max = double.MinValue;
            for (int i = 0; i < n; i++)
            {
                if (vtr[i] < min) min = vtr[i];
                if (vtr[i] > max) max = vtr[i];
            }
            if (max <= min) max = min + 1;
            double passoBruto = (max - min) / 5;
            double pot10 = Math.Pow(10, Math.Floor(Math.Log10(passoBruto)));
            passo = pot10;
            foreach (double fator in new[] { 1.0, 2.0, 2.5, 5.0, 10.0 })
            {
                passo = fator * pot10;
                if (Math.Floor(min / passo) * passo + 5 * passo >= max) break;
            }
            minimo = Math.Floor(min / passo) * passo;
            maximo = minimo + 5 * passo;
        }
    }
}
