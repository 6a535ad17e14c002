using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using ArquivosDeDados;
using C1.WPF.C1Chart;

namespace QualaLor
{
    /// <summary>
    /// Static helpers that fill canvases with line and bar charts of phantom profiles, with axis
    /// limits rounded to whole ticks.
    /// </summary>
    public class CUtilitarios
    {
        public CUtilitarios()
        {
        }

        /// <summary>
        /// Draws one line series. retMinXYIntervaloXY carries the axis minima in X and Y and the
        /// tick spacings in Width and Height, not a size.
        /// </summary>
        public static void AddChart(Point ptr2dIncrementosXY, System.Drawing.Point ptiNCasasDecimaisXY, Rect retMinXYIntervaloXY, SolidColorBrush pincelGrafico, Canvas canvasChartXY, Canvas canvasChartTexto, Tuple<TextBlock, TextBlock, TextBlock> tupleTextBlockTituloRotuloXRotuloY, CPointCollection colecaoPtr2dXY)
        {
            // Carrega os dados do fantoma...

            DataCollection dataCollection = new DataCollection();

            // Cria uma série de dados...

            DataSeries dataLine1 = new DataSeries
            {
                LineColor = pincelGrafico,
                LineThickness = 2
            };

            // Obtém o número de pontos...

            int iN = colecaoPtr2dXY.Count;

            // Copia os pontos do fantoma...

            for (int ii = 0; ii < iN; ii++) dataLine1.LineSeries.Points.Add(colecaoPtr2dXY[ii]);

            // Adiciona à coleção de linhas...

            dataCollection.DataList.Add(dataLine1);

            // Obtém os valores ajustados de intervalo e tick...

            Point3D ptr3dMinMaxTickX, ptr3dMinMaxTickY;

            // Determina os limites em X e em Y ajustados...

            AjustaLimitesGraficos(ptiNCasasDecimaisXY, retMinXYIntervaloXY, colecaoPtr2dXY, out ptr3dMinMaxTickX, out ptr3dMinMaxTickY);

            // Cria um gráfico2D que vai alterar o 'Canvas'...

            ChartStyleGridlines lines = new ChartStyleGridlines(ptr2dIncrementosXY)
            {
                CanvasChart = canvasChartXY,
                CanvasText = canvasChartTexto,
                Title = tupleTextBlockTituloRotuloXRotuloY.Item1.Text,
                XLabel = tupleTextBlockTituloRotuloXRotuloY.Item2.Text,
                YLabel = tupleTextBlockTituloRotuloXRotuloY.Item3.Text,
                Xmin = ptr3dMinMaxTickX.X,
                Xmax = ptr3dMinMaxTickX.Y,
                XTick = ptr3dMinMaxTickX.Z,
                Ymin = ptr3dMinMaxTickY.X,
                Ymax = ptr3dMinMaxTickY.Y,
                YTick = ptr3dMinMaxTickY.Z,
                GridlinePattern = ChartStyleGridlines.GridlinePatternEnum.Dot,
                GridlineColor = Brushes.Black
            };

            // Adiciona os itens de texto...

            lines.AddChartStyle(tupleTextBlockTituloRotuloXRotuloY.Item1, tupleTextBlockTituloRotuloXRotuloY.Item2, tupleTextBlockTituloRotuloXRotuloY.Item3);

            // Adiciona os pontos...

            dataCollection.AddLines(lines);
        }

        /// <summary>
        /// Same as the overload above, except that ptr4dDeltaDBEW is passed to ChartStyleGridlines
        /// in place of the increments point.
        /// </summary>
        public static void AddChart(Point4D ptr4dDeltaDBEW, System.Drawing.Point ptiNCasasDecimaisXY, Rect retMinXYIntervaloXY, SolidColorBrush pincelGrafico, Canvas canvasChartXY, Canvas canvasChartTexto, Tuple<TextBlock, TextBlock, TextBlock> tuplaTextBlockTituloRotuloXRotuloY, CPointCollection colecaoPtr2dXY)
        {
            // Cria uma série de dados...

            DataSeries dataLine1 = new DataSeries
            {
                LineColor = pincelGrafico,
                LineThickness = 2
            };

            // Obtém o número de pontos dos dados...

            int iN = colecaoPtr2dXY.Count;

            // Copia os pontos do fantoma...

            for (int ii = 0; ii < iN; ii++) dataLine1.LineSeries.Points.Add(colecaoPtr2dXY[ii]);

            // Carrega os dados do fantoma...

            DataCollection dataCollection = new DataCollection();

            // Adiciona à coleção de linhas...

            dataCollection.DataList.Add(dataLine1);

            // Obtém os valores ajustados de intervalo e tick...

            Point3D ptr3dMinMaxTickX, ptr3dMinMaxTickY;

            // Determina os limites em X e em Y ajustados...

            AjustaLimitesGraficos(ptiNCasasDecimaisXY, retMinXYIntervaloXY, colecaoPtr2dXY, out ptr3dMinMaxTickX, out ptr3dMinMaxTickY);

            // Cria um gráfico2D que vai alterar o 'Canvas'...

            ChartStyleGridlines lines = new ChartStyleGridlines(ptr4dDeltaDBEW)
            {
                CanvasChart = canvasChartXY,
                CanvasText = canvasChartTexto,
                Title = tuplaTextBlockTituloRotuloXRotuloY.Item1.Text,
                XLabel = tuplaTextBlockTituloRotuloXRotuloY.Item2.Text,
                YLabel = tuplaTextBlockTituloRotuloXRotuloY.Item3.Text,
                Xmin = ptr3dMinMaxTickX.X,
                Xmax = ptr3dMinMaxTickX.Y,
                XTick = ptr3dMinMaxTickX.Z,
                Ymin = ptr3dMinMaxTickY.X,
                Ymax = ptr3dMinMaxTickY.Y,
                YTick = ptr3dMinMaxTickY.Z,
                GridlinePattern = ChartStyleGridlines.GridlinePatternEnum.Dot,
                GridlineColor = Brushes.Black
            };

            // Adiciona os itens de texto...

            lines.AddChartStyle(tuplaTextBlockTituloRotuloXRotuloY.Item1, tuplaTextBlockTituloRotuloXRotuloY.Item2, tuplaTextBlockTituloRotuloXRotuloY.Item3);

            // Adiciona os pontos...

            dataCollection.AddLines(lines);
        }

        /// <summary>
        /// Draws three series (Colunas, Linhas, Fatias) on shared axes, with a legend in the upper
        /// right.
        /// </summary>
        public static void AddCharts(Point4D ptr4dDeltaDBEW, System.Drawing.Point ptiNCasasDecimaisXY, Rect retMinXYIntervaloXY, Tuple<SolidColorBrush, SolidColorBrush, SolidColorBrush> tuplaPinceisSolidBrush, Tuple<TextBlock, TextBlock, TextBlock> tuplaTextBlockTituloRotuloXRotuloY, Canvas canvasChartXY, Canvas canvasChartTexto, Canvas canvasLegend, CSzs3D szs3dNomesSeries, CPointCollection colecaoPtr2dXY1, CPointCollection colecaoPtr2dXY2, CPointCollection colecaoPtr2dXY3)
        {
            // Cria uma série de dados...

            DataSeries dataLine = new DataSeries
            {
                LineColor = tuplaPinceisSolidBrush.Item1,
                LineThickness = 2,
                SeriesName = szs3dNomesSeries.STRColunas
            };

            // Obtém o número de pontos dos dados...

            int iN1 = colecaoPtr2dXY1.Count;

            // Copia os pontos do fantoma...

            for (int ii = 0; ii < iN1; ii++) dataLine.LineSeries.Points.Add(colecaoPtr2dXY1[ii]);

            // Carrega os dados do fantoma...

            DataCollection dataCollection = new DataCollection();

            // Adiciona à coleção de linhas...

            dataCollection.DataList.Add(dataLine);

            // Cria uma série de dados...

            dataLine = new DataSeries
            {
                LineColor = tuplaPinceisSolidBrush.Item2,
                LineThickness = 2,
                SeriesName = szs3dNomesSeries.STRLinhas
            };

            // Obtém o número de pontos dos dados...

            int iN2 = colecaoPtr2dXY2.Count;

            // Copia os pontos do fantoma...

            for (int ii = 0; ii < iN2; ii++) dataLine.LineSeries.Points.Add(colecaoPtr2dXY2[ii]);

            // Adiciona à coleção de linhas...

            dataCollection.DataList.Add(dataLine);

            // Cria uma série de dados...

            dataLine = new DataSeries
            {
                LineColor = tuplaPinceisSolidBrush.Item3,
                LineThickness = 2,
                SeriesName = szs3dNomesSeries.STRFatias
            };

            // Obtém o número de pontos dos dados...

            int iN3 = colecaoPtr2dXY3.Count;

            // Copia os pontos do fantoma...

            for (int ii = 0; ii < iN3; ii++) dataLine.LineSeries.Points.Add(colecaoPtr2dXY3[ii]);

            // Adiciona à coleção de linhas...

            dataCollection.DataList.Add(dataLine);

            // Obtém os valores ajustados de intervalo e tick...

            Point3D ptr3dMinMaxTickX, ptr3dMinMaxTickY;

            // Determina os limites em X e em Y ajustados...

            AjustaLimitesGraficos(ptiNCasasDecimaisXY, retMinXYIntervaloXY, colecaoPtr2dXY1, colecaoPtr2dXY2, colecaoPtr2dXY3, out ptr3dMinMaxTickX, out ptr3dMinMaxTickY);

            // Cria um gráfico2D que vai alterar o 'Canvas'...

            ChartStyleGridlines lines = new ChartStyleGridlines(ptr4dDeltaDBEW)
            {
                CanvasChart = canvasChartXY,
                CanvasText = canvasChartTexto,
                Title = tuplaTextBlockTituloRotuloXRotuloY.Item1.Text,
                XLabel = tuplaTextBlockTituloRotuloXRotuloY.Item2.Text,
                YLabel = tuplaTextBlockTituloRotuloXRotuloY.Item3.Text,
                Xmin = ptr3dMinMaxTickX.X,
                Xmax = ptr3dMinMaxTickX.Y,
                XTick = ptr3dMinMaxTickX.Z,
                Ymin = ptr3dMinMaxTickY.X,
                Ymax = ptr3dMinMaxTickY.Y,
                YTick = ptr3dMinMaxTickY.Z,
                GridlinePattern = ChartStyleGridlines.GridlinePatternEnum.Dot,
                GridlineColor = Brushes.Black
            };

            // Adiciona os itens de texto...

            lines.AddChartStyle(tuplaTextBlockTituloRotuloXRotuloY.Item1, tuplaTextBlockTituloRotuloXRotuloY.Item2, tuplaTextBlockTituloRotuloXRotuloY.Item3);

            // Adiciona os pontos...

            dataCollection.AddLines(lines);

            // The legend is built after AddLines and reads the same dataCollection, so series
            // order and names here set the legend entries.
            Legend legend = new Legend
            {
                CanvasLegend = canvasLegend,
                IsLegend = true,
                LegendPosition = Legend.LegendPositionEnum.NorthEast
            };

            // Adiciona o 'Legend' ao gráfico...

            legend.AddLegend(lines.CanvasChart, dataCollection);
        }

        /// <summary>
        /// The axis minimum comes from the rectangle, and the axis maximum is the first value min +
        /// k*tick at or above the data maximum. For example, min 0, tick 0.5 and data max 1.3 step
        /// through 0.5, 1.0, 1.5, giving Xmax 1.5. Decimal counts must be 0..15 or Math.Round
        /// throws.
        /// </summary>
        public static void AjustaLimitesGraficos(System.Drawing.Point ptiNCasasDecimaisXY, Rect retMinXYIntervaloXY, CPointCollection colecaoPtr2dXY, out Point3D ptr3dMinMaxTickX, out Point3D ptr3dMinMaxTickY)
        {
            // Obtém nº de casas decimais...

            int decX = ptiNCasasDecimaisXY.X, decY = ptiNCasasDecimaisXY.Y;

            // Arredonda...

            double minX = Math.Round(retMinXYIntervaloXY.X, decX);
            // Only the maxima come from the data; the minima ignore it, so points below the given
            // minimum fall outside the axis.
            double maxX = Math.Round(colecaoPtr2dXY.Maximo(true), decX);
            double minY = Math.Round(retMinXYIntervaloXY.Y, decY);
            double maxY = Math.Round(colecaoPtr2dXY.Maximo(false), decY);

            // Obtém os ticks em X...

            double tickX = Math.Round(retMinXYIntervaloXY.Width, decX), valorMaximoX = minX;

            // The tick must round to a positive value at decX decimals, or this loop never ends
            // when maxX > minX. When maxX <= minX, the maximum stays at minX. Rounding each step
            // stops drift such as 0.1 + 0.2 leaving a 0.30000000000000004 limit.
            while (valorMaximoX < maxX)
                valorMaximoX = Math.Round(valorMaximoX + tickX, ptiNCasasDecimaisXY.X);

            // Define os valores de máximo encontrado e tick em 'x'...

            ptr3dMinMaxTickX = new Point3D(minX, valorMaximoX, tickX);

            // Obtém os ticks em Y...

            double tickY = Math.Round(retMinXYIntervaloXY.Height, decY), valorMaximoY = minY;

            // Same rule for Y: tickY must round to a positive value at decY decimals.
            while (valorMaximoY < maxY)
                valorMaximoY = Math.Round(valorMaximoY + tickY, ptiNCasasDecimaisXY.Y);

            // Define os valores de máximo encontrado e tick em 'y'...

            ptr3dMinMaxTickY = new Point3D(minY, valorMaximoY, tickY);
        }

        /// <summary>
        /// Writes the rounded limits and ticks directly into the chart control.
        /// </summary>
        public static void AjustaLimitesGraficos(System.Drawing.Point ptiNCasasDecimaisXY, Rect retMinXYIntervaloXY, CPointCollection colecaoPtr2dXY, ref UserControlXuGrafico2D chartXu)
        {
            // Variáveis utilizadas para obter o máximo e os ticks da interface de gráficos 'RT3DPlan'...

            Point3D ptr3dMinMaxTickX, ptr3dMinMaxTickY;

            // Determina os limites em X e em Y ajustados...

            AjustaLimitesGraficos(ptiNCasasDecimaisXY, retMinXYIntervaloXY, colecaoPtr2dXY, out ptr3dMinMaxTickX, out ptr3dMinMaxTickY);

            // Define os valores de mínimo e máximo e os ticks para os gráficos...

            chartXu.Xmin = ptr3dMinMaxTickX.X;
            chartXu.Xmax = ptr3dMinMaxTickX.Y;
            chartXu.XTick = ptr3dMinMaxTickX.Z;

            chartXu.Ymin = ptr3dMinMaxTickY.X;
            chartXu.Ymax = ptr3dMinMaxTickY.Y;
            chartXu.YTick = ptr3dMinMaxTickY.Z;
        }

        /// <summary>
        /// Combines the limits of three series into one set of axes: the smallest minimum, the
        /// largest maximum and the largest tick.
        /// </summary>
        public static void AjustaLimitesGraficos(System.Drawing.Point ptiNCasasDecimaisXY, Rect rectMinXYIntervaloXY, CPointCollection colecaoPtr2dXY1, CPointCollection colecaoPtr2dXY2, CPointCollection colecaoPtr2dXY3, out Point3D ptr3dMinMaxTickX, out Point3D ptr3dMinMaxTickY)
        {
            Point3D ptr3dMinMaxTickXAux, ptr3dMinMaxTickYAux;

            // Determina os limites em X e em Y ajustados para a Data Série 1...

            AjustaLimitesGraficos(ptiNCasasDecimaisXY, rectMinXYIntervaloXY, colecaoPtr2dXY1, out ptr3dMinMaxTickXAux, out ptr3dMinMaxTickYAux);

            // Cria uma lista e adiciona...

            List<Point3D> ptr3dListaMinMaxTickX = new List<Point3D>
            {
                ptr3dMinMaxTickXAux
            };

            // Index i in both lists holds series i+1, which the three-way reductions below rely
            // on.
            List<Point3D> ptr3dListaMinMaxTickY = new List<Point3D>
            {
                ptr3dMinMaxTickYAux
            };

            // Determina os limites em X e em Y ajustados para a Data Série 2...

            AjustaLimitesGraficos(ptiNCasasDecimaisXY, rectMinXYIntervaloXY, colecaoPtr2dXY2, out ptr3dMinMaxTickXAux, out ptr3dMinMaxTickYAux);

            // Adiciona na lista os valores do 'TICK' X e Y, min X e Y...

            ptr3dListaMinMaxTickX.Add(ptr3dMinMaxTickXAux);
            ptr3dListaMinMaxTickY.Add(ptr3dMinMaxTickYAux);

            // Determina os limites em X e em Y ajustados para a Data Série 3...

            AjustaLimitesGraficos(ptiNCasasDecimaisXY, rectMinXYIntervaloXY, colecaoPtr2dXY3, out ptr3dMinMaxTickXAux, out ptr3dMinMaxTickYAux);

            // Adiiona novamente na lista...

            ptr3dListaMinMaxTickX.Add(ptr3dMinMaxTickXAux);
            ptr3dListaMinMaxTickY.Add(ptr3dMinMaxTickYAux);

            // Obtém o maior dos ticks em X e Y ( para as 3 linhas 'CP', 'CL' e 'CS')...

            double maxmaxTickX = CEstatistica.Maximo(ptr3dListaMinMaxTickX[0].Z, ptr3dListaMinMaxTickX[1].Z, ptr3dListaMinMaxTickX[2].Z);
            // All three calls share the same rectangle, so the ticks and minima are equal and only
            // the maxima differ. The chosen maximum is therefore still min + k*tick and stays on
            // the grid.
            double maxmaxTickY = CEstatistica.Maximo(ptr3dListaMinMaxTickY[0].Z, ptr3dListaMinMaxTickY[1].Z, ptr3dListaMinMaxTickY[2].Z);

            // Obtém o mínimo dos 'minimos' em X e em Y (para as 3 linhas 'CP', 'CL' e 'CS')...

            double minminMinimoX = CEstatistica.Minimo(ptr3dListaMinMaxTickX[0].X, ptr3dListaMinMaxTickX[1].X, ptr3dListaMinMaxTickX[2].X);

            // Encontra o máximo dos máximos em X e em Y das séries...

            double maxmaxMaximoX = CEstatistica.Maximo(ptr3dListaMinMaxTickX[0].Y, ptr3dListaMinMaxTickX[1].Y, ptr3dListaMinMaxTickX[2].Y);

            // Y is reduced exactly as X is above.
            double minminMinimoY = CEstatistica.Minimo(ptr3dListaMinMaxTickY[0].X, ptr3dListaMinMaxTickY[1].X, ptr3dListaMinMaxTickY[2].X);
            double maxmaxMaximoY = CEstatistica.Maximo(ptr3dListaMinMaxTickY[0].Y, ptr3dListaMinMaxTickY[1].Y, ptr3dListaMinMaxTickY[2].Y);

            // Define o máximo que será apresentado no gráfico...

            ptr3dMinMaxTickX = new Point3D(minminMinimoX, maxmaxMaximoX, maxmaxTickX);
            ptr3dMinMaxTickY = new Point3D(minminMinimoY, maxmaxMaximoY, maxmaxTickY);
        }

        /// <summary>
        /// Draws one bar series. The Point4D packs the bar width (X), the X offset (Y) and the grid
        /// increments (Z, W).
        /// </summary>
        public static void AddChartHist(System.Drawing.Point ptiNCasasDecimaisXY, Point4D ptr4fLarguraColunasOffsetXIncrementosXY, Rect retMinXYIntervaloXY, SolidColorBrush pincelBorda, SolidColorBrush pincelPreenchimento, Canvas canvasChartXY, Canvas canvasChartTexto, Tuple<TextBlock, TextBlock, TextBlock> tupleTextBlockTituloRotuloXRotuloY, CPoint3DCollection colecaoPtr3dXYZ)
        {
            // Obtém a largura e o offset em X...

            double barWidthX = ptr4fLarguraColunasOffsetXIncrementosXY.X;

            // The offset shifts every bar along X, but the limits are computed from the unshifted
            // points, so offsetX does not enter Xmax.
            double offsetX = ptr4fLarguraColunasOffsetXIncrementosXY.Y;

            // Obtém os incrementos em X e Y...

            Point ptr2dIncrementosXY = new Point(ptr4fLarguraColunasOffsetXIncrementosXY.Z, ptr4fLarguraColunasOffsetXIncrementosXY.W);

            // Transforma as coordenadas do fantoma no formato esperado pela função de gráfico...

            CPointCollection colecaoPtr2dXY = colecaoPtr3dXYZ.ToCPointCollection(EnumNomesDimensoesFantoma.Linhas, EnumNomesDimensoesFantoma.Fatias);

            // Carrega os dados em uma coleção de dados de colunas...

            DataCollectionBar dataCollectionBar = new DataCollectionBar
            {
                BarType = DataCollectionBar.BarTypeEnum.Vertical
            };

            // o nº de pontos que devo plotar ...

            int iN = colecaoPtr3dXYZ.Count;

            // Cria a coleção de valores do fantoma...

            DataSeriesBar dataSeriesBar = new DataSeriesBar
            {
                BorderColor = pincelBorda,
                FillColor = pincelPreenchimento,
                BarWidth = barWidthX
            };

            // Copia os pontos do fantoma...

            for (int ii = 0; ii < iN; ii++) dataSeriesBar.LineSeries.Points.Add(new Point(colecaoPtr2dXY[ii].X + offsetX, colecaoPtr2dXY[ii].Y));

            // Adiciona à coleção de barras...

            dataCollectionBar.DataList.Add(dataSeriesBar);

            // Obtém os valores ajustados de intervalo e tick...

            Point3D ptr3dMinMaxTickX, ptr3dMinMaxTickY;

            // Determina os limites em X e em Y ajustados...

            AjustaLimitesGraficos(ptiNCasasDecimaisXY, retMinXYIntervaloXY, colecaoPtr2dXY, out ptr3dMinMaxTickX, out ptr3dMinMaxTickY);

            // Cria um gráfico2D que vai alterar o 'Canvas'...

            ChartStyleGridlines lines = new ChartStyleGridlines(ptr2dIncrementosXY)
            {
                CanvasChart = canvasChartXY,
                CanvasText = canvasChartTexto,
                Title = tupleTextBlockTituloRotuloXRotuloY.Item1.Text,
                XLabel = tupleTextBlockTituloRotuloXRotuloY.Item2.Text,
                YLabel = tupleTextBlockTituloRotuloXRotuloY.Item3.Text,
                Xmin = ptr3dMinMaxTickX.X,
                Xmax = ptr3dMinMaxTickX.Y,
                XTick = ptr3dMinMaxTickX.Z,
                Ymin = ptr3dMinMaxTickY.X,
                Ymax = ptr3dMinMaxTickY.Y,
                YTick = ptr3dMinMaxTickY.Z,
                GridlinePattern = ChartStyleGridlines.GridlinePatternEnum.Dot,
                GridlineColor = Brushes.Black
            };

            // Adiciona os itens de texto...

            lines.AddChartStyle(tupleTextBlockTituloRotuloXRotuloY.Item1, tupleTextBlockTituloRotuloXRotuloY.Item2, tupleTextBlockTituloRotuloXRotuloY.Item3);

            // Adiciona os pontos...

            dataCollectionBar.AddBars(lines);
        }
    }
}
