/*
 * Turns numeric data into 2D point collections and draws them as WPF line charts with dotted
 * gridlines, axis labels and, for several series, a legend. Data enters through the
 * ColecaoPontosGrafico overloads, which take two columns or coordinates from vectors, sorted
 * lists, 3D point arrays or matrices. Axis ranges and tick steps come from AjustaLimites or from
 * the FDA/FDP methods, which pack them into a three-point collection read as minimum, maximum and
 * increment. Every AddChart overload builds one DataSeries per curve, draws it on a chart canvas
 * with a gridline style on a text canvas, and the multi-series ones add a legend on a third
 * canvas. CurvaEvolucaoTemporal and DiagramaFase instead append one point per call to a Polyline,
 * widening a symmetric range until the point fits the canvas and returning that limit to the
 * caller.
 */
using ArquivosDeDados;
using Petzold.Media3D;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    public class CChartWPF
    {
        /// <summary>
        /// Derives tick sizes from the data's bounding box: the primary step is a fifth of each
        /// range and the secondary step a fifth of that. For example, X from 2 to 12 gives a
        /// primary width of 2 and a secondary width of 0.4; if all X values are equal, both widths
        /// are 0.
        /// </summary>
        public static void AjustaLimites
                           (out Size szrIncrementosPri, out Size szrIncrementosSec,
                            CPointCollection colecaoPtr2d)
        {
            double dblXMin = colecaoPtr2d.Minimo(true);
            double dblXMax = colecaoPtr2d.Maximo(true);
            double dblYMin = colecaoPtr2d.Minimo(false);
            double dblYMax = colecaoPtr2d.Maximo(false);
            double dblDeltaX = dblXMax - dblXMin;
            double dblDeltaY = dblYMax - dblYMin;
            szrIncrementosPri = new Size(dblDeltaX / 5, dblDeltaY / 5);
            szrIncrementosSec = new Size(szrIncrementosPri.Width / 5, szrIncrementosPri.Height / 5);
        }

        /// <summary>
        /// Like the overload above, but the origin is the data minimum and the numbers of divisions
        /// come from the X and Y of the two integer points. For example, X from 0 to 10 with
        /// pti2dNPartesPri.X = 4 and pti2dNPartesSec.X = 5 gives steps 2.5 and 0.5. The division is
        /// done in double, so a part count of 0 yields an infinite or NaN size, not an exception.
        /// </summary>
        public static void AjustaLimites
                           (out Point ptr2dInicial,
                            out Size szrIncrementosPri, out Size szrIncrementosSec,
                            System.Drawing.Point pti2dNPartesPri, System.Drawing.Point pti2dNPartesSec,
                            CPointCollection colecaoPtr2d)
        {
            double dblXMin = colecaoPtr2d.Minimo(true);
            double dblXMax = colecaoPtr2d.Maximo(true);
            double dblYMin = colecaoPtr2d.Minimo(false);
            double dblYMax = colecaoPtr2d.Maximo(false);
            double dblDeltaX = dblXMax - dblXMin;
            double dblDeltaY = dblYMax - dblYMin;
            ptr2dInicial = new Point(dblXMin, dblYMin);
            // Each primary step is the range split into the requested number of parts; the
            // secondary step splits one primary step again.
            szrIncrementosPri = new Size(dblDeltaX / pti2dNPartesPri.X, dblDeltaY / pti2dNPartesPri.Y);
            szrIncrementosSec = new Size(szrIncrementosPri.Width / pti2dNPartesSec.X, szrIncrementosPri.Height / pti2dNPartesSec.Y);
        }

        /// <summary>
        /// Draws a single curve whose X axis runs from 0 to the rounded data maximum in five ticks
        /// and whose Y axis is fixed at 0 to 1 in steps of 0.2, whatever the Y values are.
        /// </summary>
        public void DesenhaGraficoFDA(
                    double largura, double altura, Brush pincel,
                    Canvas chartCanvasFDA, Canvas textCanvasFDA,
                    TextBlock[] vtTextBlockTituloRotuloXRotuloY,
                    string[] strsTituloRotuloXRotuloY,
                    CPointCollection colecaoPtr2dEnergiaFda)
        {
            // Only the text canvas is resized here; the chart canvas keeps whatever size it
            // already has.
            textCanvasFDA.Width = largura;
            textCanvasFDA.Height = altura;
            // Clears all but the first child of each canvas, so each one must already hold at
            // least one child; with none, the count passed is -1.
            chartCanvasFDA.Children.RemoveRange(1, chartCanvasFDA.Children.Count - 1);
            textCanvasFDA.Children.RemoveRange(1, textCanvasFDA.Children.Count - 1);
            CPointCollection colecaoPtr2dLimitesInferiorSuperiorIncremento = new CPointCollection();
            // The three points must stay in this order: lower corner, upper corner, tick
            // increments, because AddChart reads them by index 0, 1 and 2.
            colecaoPtr2dLimitesInferiorSuperiorIncremento.Add(new Point(0, 0));
            // X is rounded to three decimals before ticks are derived, e.g. a maximum of 4.12349
            // gives Xmax 4.123 and incrX 0.8246.
            double Xmax = System.Math.Round(colecaoPtr2dEnergiaFda.Maximo(true), 3);
            double incrX = Xmax / 5.0;
            double Ymax = 1, incrY = 0.2;
            colecaoPtr2dLimitesInferiorSuperiorIncremento.Add(new Point(Xmax, Ymax));
            colecaoPtr2dLimitesInferiorSuperiorIncremento.Add(new Point(incrX, incrY));
            AddChart(pincel, new Canvas[] { chartCanvasFDA, textCanvasFDA },
                vtTextBlockTituloRotuloXRotuloY, strsTituloRotuloXRotuloY,
                colecaoPtr2dEnergiaFda, colecaoPtr2dLimitesInferiorSuperiorIncremento);
        }

        /// <summary>
        /// Same layout as DesenhaGraficoFDA, but the Y range is fitted to the data peak instead of
        /// being fixed at 1.
        /// </summary>
        public void DesenhaGraficoFDP(
                    double largura, double altura, Brush pincel,
                    Canvas chartCanvasFDP, Canvas textCanvasFDP,
                    TextBlock[] vtTextBlockTituloRotuloXRotuloY,
                    string[] strsTituloRotuloXRotuloY,
                    CPointCollection colecaoPtr2dEnergiaFdp)
        {
            textCanvasFDP.Width = largura;
            textCanvasFDP.Height = altura;
            chartCanvasFDP.Children.RemoveRange(1, chartCanvasFDP.Children.Count - 1);
            textCanvasFDP.Children.RemoveRange(1, textCanvasFDP.Children.Count - 1);
            CPointCollection colecaoPtr2dLimitesInferiorSuperiorIncremento = new CPointCollection();
            colecaoPtr2dLimitesInferiorSuperiorIncremento.Add(new Point(0, 0));
            double Xmax = System.Math.Round(colecaoPtr2dEnergiaFdp.Maximo(true), 3);
            double incrX = Xmax / 5.0;
            // Zero is the marker that the search loop below found no bound; the check after the
            // loop relies on it.
            double Ymax = 0, incrY = 0;
            // Only the largest Y value drives the upper bound; the lower Y bound stays 0 from the
            // first point added above.
            double maximo = colecaoPtr2dEnergiaFdp.Maximo(false);
            double ymax = 0.01;
            // Ymax becomes the smallest multiple of 0.01 that reaches the data peak, and the tick
            // is a fifth of it. For example, a peak of 0.237 gives Ymax 0.24 and incrY 0.048. A
            // peak of 0 or less stops at 0.01. A peak above 1.00 takes the same rounding after
            // the loop.
            for (int i = 1; i <= 100; i++)
            {
                if (maximo <= ymax * i)
                {
                    Ymax = ymax * i;
                    incrY = Ymax / 5.0;
                    break;
                }
            }
            // Still 0 only when no multiple up to 1.00 reached the peak, which also happens when
            // the peak is NaN.
            if (Ymax == 0)
            {
                // For example, a peak of 3.456 gives Ceiling(345.6) = 346, so Ymax 3.46 and incrY
                // 0.692.
                Ymax = System.Math.Ceiling(maximo / ymax) * ymax;
                incrY = Ymax / 5.0;
            }
            // Upper corner and increments go in after the lower corner added earlier, keeping the
            // index order AddChart expects.
            colecaoPtr2dLimitesInferiorSuperiorIncremento.Add(new Point(Xmax, Ymax));
            colecaoPtr2dLimitesInferiorSuperiorIncremento.Add(new Point(incrX, incrY));
            AddChart(pincel, new Canvas[] { chartCanvasFDP, textCanvasFDP },
                vtTextBlockTituloRotuloXRotuloY, strsTituloRotuloXRotuloY,
                colecaoPtr2dEnergiaFdp, colecaoPtr2dLimitesInferiorSuperiorIncremento);
        }

        /// <summary>
        /// Pairs the i-th X with the i-th Y; the count comes from the X vector, so the Y vector
        /// must be at least as long.
        /// </summary>
        public static CPointCollection ColecaoPontosGrafico(VectorR vtrXuX, VectorR vtrXuY)
        {
            CPointCollection colecaoPtr2d = new CPointCollection();
            for (int i = 0; i < vtrXuX.GetSize(); i++)
                colecaoPtr2d.Add(new Point(vtrXuX[i], vtrXuY[i]));
            return colecaoPtr2d;
        }

        /// <summary>
        /// Keys become X values and the chosen column of each value array becomes Y; SortedList
        /// keeps keys ascending, so the curve runs left to right.
        /// </summary>
        public static CPointCollection ColecaoPontosGrafico(int iColunaY0, SortedList<double, double[]> sortedListEntrada)
        {
            CPointCollection colecaoPtr2d = new CPointCollection();
            for (int i = 0; i < sortedListEntrada.Count; i++)
                colecaoPtr2d.Add(new Point(sortedListEntrada.Keys[i], sortedListEntrada.Values[i][iColunaY0]));
            return colecaoPtr2d;
        }

        /// <summary>
        /// Same as the double-keyed overload; integer keys are widened to double for the points.
        /// </summary>
        public static CPointCollection ColecaoPontosGrafico(int iColunaY0, SortedList<int, double[]> sortedListEntrada)
        {
            CPointCollection colecaoPtr2d = new CPointCollection();
            for (int i = 0; i < sortedListEntrada.Count; i++)
                colecaoPtr2d.Add(new Point(sortedListEntrada.Keys[i], sortedListEntrada.Values[i][iColunaY0]));
            return colecaoPtr2d;
        }

        /// <summary>
        /// Picks two coordinates of each 3D point as X and Y by index: 0 is X, 1 is Y, and any
        /// other X index selects Z.
        /// </summary>
        public static CPointCollection ColecaoPontosGrafico(int iColunaX0, int iColunaY0, Point3D[] vtptr3dEntrada)
        {
            CPointCollection colecaoPtr2d = new CPointCollection();
            double x, y;

            for (int i = 0; i < vtptr3dEntrada.Length; i++)
            {
                // Y is chosen only among the two coordinates that are not X, so passing the same
                // index for both does not repeat it: for example, (0, 0) gives X against Z.
                if (iColunaX0 == 0)
                {
                    x = vtptr3dEntrada[i].X;
                    y = iColunaY0 == 1 ? vtptr3dEntrada[i].Y : vtptr3dEntrada[i].Z;
                }
                else if (iColunaX0 == 1)
                {
                    x = vtptr3dEntrada[i].Y;
                    y = iColunaY0 == 0 ? vtptr3dEntrada[i].X : vtptr3dEntrada[i].Z;
                }
                else
                {
                    x = vtptr3dEntrada[i].Z;
                    y = iColunaY0 == 0 ? vtptr3dEntrada[i].X : vtptr3dEntrada[i].Y;
                }

                colecaoPtr2d.Add(new Point(x, y));
            }
            return colecaoPtr2d;
        }

        /// <summary>
        /// Each matrix row becomes one point, with the two column indices choosing X and Y; both
        /// must be within the column count.
        /// </summary>
        public static CPointCollection ColecaoPontosGrafico(int iColunaX0, int iColunaY0, double[,] mtr2dDados)
        {
            CPointCollection colecaoPtr2d = new CPointCollection();
            double x, y;

            for (int i = 0; i < mtr2dDados.GetLength(0); i++)
            {
                x = mtr2dDados[i, iColunaX0];
                y = mtr2dDados[i, iColunaY0];

                colecaoPtr2d.Add(new Point(x, y));
            }
            return colecaoPtr2d;
        }

        /// <summary>
        /// Adds one point to a running time curve while tReal is below tmaxReal and returns the
        /// vertical limit to keep using. X is mapped over xminReal..xmaxReal and shifted by x0Tela;
        /// Y is mapped over the symmetric range -limit..limit. Only the vertical position is
        /// checked, and points already in the polyline keep the scale they were drawn with.
        /// </summary>
        public static double CurvaEvolucaoTemporal
                           (double tReal, double tmaxReal,
                            double x0Tela, double xminReal, double xmaxReal, double xReal, double yReal, double yValorLimiteReal,
                            Canvas canvasEvolucaoTemporal, System.Windows.Shapes.Polyline polilinha)
        {
            double yLimiteReal = yValorLimiteReal;

            // At or beyond tmaxReal nothing is drawn and the incoming limit is returned unchanged.
            if (tReal < tmaxReal)
            {
                Point ptrTela = new Point(x0Tela + XNormalize(canvasEvolucaoTemporal, xReal, xminReal, xmaxReal),
                                          YNormalize(canvasEvolucaoTemporal, yReal, -yLimiteReal, yLimiteReal));

                // Widens the range by 1 until the point lands inside the canvas height. For
                // example, with height 200, limit 1 and y 2.5, the screen Y is -150, then -25 at
                // limit 2, and 16.7 at limit 3, so 3 is returned.
                while (ptrTela.Y < 0 || ptrTela.Y > canvasEvolucaoTemporal.Height)
                {
                    yLimiteReal++;

                    ptrTela = new Point(x0Tela + XNormalize(canvasEvolucaoTemporal, xReal, xminReal, xmaxReal),
                                        YNormalize(canvasEvolucaoTemporal, yReal, -yLimiteReal, yLimiteReal));
                }

                polilinha.Points.Add(ptrTela);
            }

            return yLimiteReal;
        }

        /// <summary>
        /// Adds one point to a phase-plane trace while tReal is below tmaxReal, using one symmetric
        /// limit for both axes so the plot keeps equal scales, and moves the ellipse to the newest
        /// point. The widened limit is returned for the caller to keep.
        /// </summary>
        public static double DiagramaFase
                         (double tReal, double tmaxReal,
                          double xReal, double yReal, double xyValorLimiteReal,
                          Canvas canvasDiagramaFase, System.Windows.Shapes.Polyline polilinha,
                          EllipseGeometry elipse)
        {
            double xyLimiteReal = xyValorLimiteReal;

            if (tReal < tmaxReal)
            {
                Point ptrTela = new Point(XNormalize(canvasDiagramaFase, xReal, -xyLimiteReal, xyLimiteReal),
                                          YNormalize(canvasDiagramaFase, yReal, -xyLimiteReal, xyLimiteReal));

                // Both axes are checked here. For example, on a 100 by 100 canvas with limit 1 and
                // x 1.5, screen X is 125; at limit 2 it is 87.5, which fits.
                while (ptrTela.X < 0 || ptrTela.Y < 0 || ptrTela.X > canvasDiagramaFase.Width || ptrTela.Y > canvasDiagramaFase.Height)
                {
                    xyLimiteReal++;

                    ptrTela = new Point(XNormalize(canvasDiagramaFase, xReal, -xyLimiteReal, xyLimiteReal),
                                        YNormalize(canvasDiagramaFase, yReal, -xyLimiteReal, xyLimiteReal));
                }

                polilinha.Points.Add(ptrTela);
                // The ellipse is centred on the same screen point just added, so it marks the
                // latest position of the trace.
                elipse.Center = ptrTela;
            }

            return xyLimiteReal;
        }

        /// <summary>
        /// Linear map from xmin..xmax to 0..Width, e.g. x 5 over 0..10 on a 400-wide canvas gives
        /// 200. The canvas needs an explicit Width, since an unset WPF Width is NaN, and xmin equal
        /// to xmax divides by zero.
        /// </summary>
        public static double XNormalize(Canvas canvas, double x, double xmin, double xmax)
        {
            return (x - xmin) * canvas.Width / (xmax - xmin);
        }

        public static double YNormalize(Canvas canvas, double y, double ymin, double ymax)
        {
            // Same linear map as XNormalize, subtracted from the height so that ymax lands at 0
            // (top) and ymin at Height (bottom), as WPF's Y axis points down.
            return canvas.Height - ((y - ymin) * canvas.Height / (ymax - ymin));
        }

        /// <summary>
        /// Combines the two normalizers; note the argument order xmin, ymin, xmax, ymax.
        /// </summary>
        public static Point PontoNormalizado(Canvas canvas, double x, double y,
                                             double xmin, double ymin, double xmax, double ymax)
        {
            double xTela = XNormalize(canvas, x, xmin, xmax);
            double yTela = YNormalize(canvas, y, ymin, ymax);

            return new Point(xTela, yTela);
        }

        /// <summary>
        /// Point form of the overload above: the two corner points give the minimum and maximum on
        /// each axis.
        /// </summary>
        public static Point PontoNormalizado(Canvas canvas, Point ptr2d, Point ptr2dMin, Point ptr2dMax)
        {
            double xTela = XNormalize(canvas, ptr2d.X, ptr2dMin.X, ptr2dMax.X);
            double yTela = YNormalize(canvas, ptr2d.Y, ptr2dMin.Y, ptr2dMax.Y);

            return new Point(xTela, yTela);
        }

        /// <summary>
        /// Unpacks the tuples into the array and the three-point limits collection (lower, upper,
        /// increment, in that order) and forwards them. The forwarded call passes the data
        /// collection before the limits, matching the next overload's parameter order.
        /// </summary>
        public void AddChart(SolidColorBrush pincel, Canvas[] vtCanvasChartText,
                   Tuple<TextBlock, TextBlock, TextBlock> tupleTituloRotuloXRotuloY,
                   Tuple<Point, Point, Point> tuplaPtr2dLimitesInferiorSuperiorIncremento,
                   CPointCollection colecaoPtr2d)
        {
            TextBlock[] vtTextBlockTituloRotuloXRotuloY = { tupleTituloRotuloXRotuloY.Item1, tupleTituloRotuloXRotuloY.Item2, tupleTituloRotuloXRotuloY.Item3 };
            CPointCollection colecaoPtr2dLimitesInferiorSuperiorIncremento = new CPointCollection();
            colecaoPtr2dLimitesInferiorSuperiorIncremento.Add(tuplaPtr2dLimitesInferiorSuperiorIncremento.Item1);
            colecaoPtr2dLimitesInferiorSuperiorIncremento.Add(tuplaPtr2dLimitesInferiorSuperiorIncremento.Item2);
            colecaoPtr2dLimitesInferiorSuperiorIncremento.Add(tuplaPtr2dLimitesInferiorSuperiorIncremento.Item3);
            AddChart(pincel, vtCanvasChartText, vtTextBlockTituloRotuloXRotuloY, colecaoPtr2d, colecaoPtr2dLimitesInferiorSuperiorIncremento);
        }
        /// <summary>
        /// Uses the current Text of the three TextBlocks as title and axis labels, so they must
        /// already hold the wanted text.
        /// </summary>
        public void AddChart(Brush pincel, Canvas[] vtCanvasChartText,
                             TextBlock[] vtTextBlockTituloRotuloXRotuloY,
                             CPointCollection colecaoPtr2d, CPointCollection colecaoPtr2dLimitesInferiorSuperiorIncremento)
        {
            AddChart(pincel, vtCanvasChartText, vtTextBlockTituloRotuloXRotuloY,
                     new string[] { vtTextBlockTituloRotuloXRotuloY[0].Text, vtTextBlockTituloRotuloXRotuloY[1].Text, vtTextBlockTituloRotuloXRotuloY[2].Text },
                     colecaoPtr2d, colecaoPtr2dLimitesInferiorSuperiorIncremento);
        }

        /// <summary>
        /// Draws one series of width 2 in the given brush. The title and labels come from the
        /// strings, while the TextBlocks are passed to the style to be shown. Ranges and ticks are
        /// read from indices 0, 1 and 2 of the limits collection, so it needs at least three
        /// points.
        /// </summary>
        public void AddChart(Brush pincel, Canvas[] vtCanvasChartText,
                             TextBlock[] vtTextBlockTituloRotuloXRotuloY,
                             string[] strsTituloRotuloXRotuloY,
                             CPointCollection colecaoPtr2d, CPointCollection colecaoPtr2dLimitesInferiorSuperiorIncremento)
        {
            DataCollection myLine = new DataCollection();
            DataSeries myDataSeries = new DataSeries()
            {
                LineColor = pincel, LineThickness = 2
            };
            for (int i = 0; i < colecaoPtr2d.Count; i++)
                myDataSeries.LineSeries.Points.Add(colecaoPtr2d[i]);
            myLine.DataList.Add(myDataSeries);
            // Canvas 0 receives the curve and canvas 1 the title, labels and tick text, so the
            // array needs at least two canvases.
            ChartStyleGridlines myGridlines = new ChartStyleGridlines()
            {
                CanvasChart = vtCanvasChartText[0], CanvasText = vtCanvasChartText[1],
                Title = strsTituloRotuloXRotuloY[0],
                Xmin = colecaoPtr2dLimitesInferiorSuperiorIncremento[0].X, Xmax = colecaoPtr2dLimitesInferiorSuperiorIncremento[1].X, XTick = colecaoPtr2dLimitesInferiorSuperiorIncremento[2].X,
                XLabel = strsTituloRotuloXRotuloY[1],
                Ymin = colecaoPtr2dLimitesInferiorSuperiorIncremento[0].Y, Ymax = colecaoPtr2dLimitesInferiorSuperiorIncremento[1].Y, YTick = colecaoPtr2dLimitesInferiorSuperiorIncremento[2].Y,
                YLabel = strsTituloRotuloXRotuloY[2],
                GridlinePattern = ChartStyleGridlines.GridlinePatternEnum.Dot, GridlineColor = System.Windows.Media.Brushes.Black
            };
            // As in every overload here, the style is applied before the lines are added.
            myGridlines.AddChartStyle(vtTextBlockTituloRotuloXRotuloY[0], vtTextBlockTituloRotuloXRotuloY[1], vtTextBlockTituloRotuloXRotuloY[2]);
            myLine.AddLines(myGridlines);
        }
        /// <summary>
        /// Two-series variant: each series gets its own brush and name, and a legend is placed at
        /// the north-east of the chart canvas using canvas 2. Brushes and names need two entries
        /// each and the canvas array needs three.
        /// </summary>
        public void AddChart(Brush[] vtPinceis, Canvas[] vtCanvasCTL,
                             TextBlock[] vtTextBlockTituloRotuloXRotuloY,
                             string[] strsNomesSeries, string[] strsTituloRotuloXRotuloY,
                             CPointCollection colecaoPtr2d1, CPointCollection colecaoPtr2d2,
                             CPointCollection colecaoPtr2dLimitesInferiorSuperiorIncremento)
        {
            DataCollection myLines = new DataCollection();
            DataSeries myDataSeries = new DataSeries()
            {
                LineColor = vtPinceis[0], LineThickness = 2, SeriesName = strsNomesSeries[0]
            };
            for (int i = 0; i < colecaoPtr2d1.Count; i++)
                myDataSeries.LineSeries.Points.Add(colecaoPtr2d1[i]);
            myLines.DataList.Add(myDataSeries);
            // The first series is already in the data list, so reusing the variable for a new
            // series leaves it intact.
            myDataSeries = new DataSeries()
            {
                LineColor = vtPinceis[1], SeriesName = strsNomesSeries[1], LineThickness = 2
            };
            for (int i = 0; i < colecaoPtr2d2.Count; i++)
                myDataSeries.LineSeries.Points.Add(colecaoPtr2d2[i]);
            myLines.DataList.Add(myDataSeries);
            ChartStyleGridlines myGridlines = new ChartStyleGridlines()
            {
                CanvasChart = vtCanvasCTL[0], CanvasText = vtCanvasCTL[1],
                Title = strsTituloRotuloXRotuloY[0],
                Xmin = colecaoPtr2dLimitesInferiorSuperiorIncremento[0].X, Xmax = colecaoPtr2dLimitesInferiorSuperiorIncremento[1].X, XTick = colecaoPtr2dLimitesInferiorSuperiorIncremento[2].X,
                XLabel = strsTituloRotuloXRotuloY[1],
                Ymin = colecaoPtr2dLimitesInferiorSuperiorIncremento[0].Y, Ymax = colecaoPtr2dLimitesInferiorSuperiorIncremento[1].Y, YTick = colecaoPtr2dLimitesInferiorSuperiorIncremento[2].Y,
                YLabel = strsTituloRotuloXRotuloY[2],
                GridlinePattern = ChartStyleGridlines.GridlinePatternEnum.Dot, GridlineColor = System.Windows.Media.Brushes.Black
            };
            myGridlines.AddChartStyle(vtTextBlockTituloRotuloXRotuloY[0], vtTextBlockTituloRotuloXRotuloY[1], vtTextBlockTituloRotuloXRotuloY[2]);
            myLines.AddLines(myGridlines);
            Legend myLegend = new Legend()
            {
                CanvasLegend = vtCanvasCTL[2],
                IsLegend = true,
                LegendPosition = Legend.LegendPositionEnum.NorthEast
            };
            // The legend reads the series names from the data collection, so every series needs a
            // name set before this call.
            myLegend.AddLegend(myGridlines.CanvasChart, myLines);
        }

        /// <summary>
        /// Three-series variant built the same way as the two-series one; the brush and name arrays
        /// need three entries each.
        /// </summary>
        public void AddChart(Brush[] vtPinceis, Canvas[] vtCanvasCTL,
                             TextBlock[] vtTextBlockTituloRotuloXRotuloY,
                             string[] strsNomesSeries, string[] strsTituloRotuloXRotuloY,
                             CPointCollection colecaoPtr2d1, CPointCollection colecaoPtr2d2, CPointCollection colecaoPtr2d3,
                             CPointCollection colecaoPtr2dLimitesInferiorSuperiorIncremento)
        {
            DataCollection myLines = new DataCollection();
            DataSeries myDataSeries = new DataSeries()
            {
                LineColor = vtPinceis[0], LineThickness = 2, SeriesName = strsNomesSeries[0]
            };
            for (int i = 0; i < colecaoPtr2d1.Count; i++)
                myDataSeries.LineSeries.Points.Add(colecaoPtr2d1[i]);
            myLines.DataList.Add(myDataSeries);
            myDataSeries = new DataSeries()
            {
                LineColor = vtPinceis[1], SeriesName = strsNomesSeries[1], LineThickness = 2
            };
            for (int i = 0; i < colecaoPtr2d2.Count; i++)
                myDataSeries.LineSeries.Points.Add(colecaoPtr2d2[i]);
            myLines.DataList.Add(myDataSeries);
            myDataSeries = new DataSeries()
            {
                LineColor = vtPinceis[2], SeriesName = strsNomesSeries[2], LineThickness = 2
            };
            for (int i = 0; i < colecaoPtr2d3.Count; i++)
                myDataSeries.LineSeries.Points.Add(colecaoPtr2d3[i]);
            myLines.DataList.Add(myDataSeries);
            ChartStyleGridlines myGridlines = new ChartStyleGridlines()
            {
                CanvasChart = vtCanvasCTL[0], CanvasText = vtCanvasCTL[1],
                Title = strsTituloRotuloXRotuloY[0],
                Xmin = colecaoPtr2dLimitesInferiorSuperiorIncremento[0].X, Xmax = colecaoPtr2dLimitesInferiorSuperiorIncremento[1].X, XTick = colecaoPtr2dLimitesInferiorSuperiorIncremento[2].X,
                XLabel = strsTituloRotuloXRotuloY[1],
                Ymin = colecaoPtr2dLimitesInferiorSuperiorIncremento[0].Y, Ymax = colecaoPtr2dLimitesInferiorSuperiorIncremento[1].Y, YTick = colecaoPtr2dLimitesInferiorSuperiorIncremento[2].Y,
                YLabel = strsTituloRotuloXRotuloY[2],
                GridlinePattern = ChartStyleGridlines.GridlinePatternEnum.Dot, GridlineColor = System.Windows.Media.Brushes.Black
            };
            myGridlines.AddChartStyle(vtTextBlockTituloRotuloXRotuloY[0], vtTextBlockTituloRotuloXRotuloY[1], vtTextBlockTituloRotuloXRotuloY[2]);
            myLines.AddLines(myGridlines);
            Legend myLegend = new Legend()
            {
                CanvasLegend = vtCanvasCTL[2],
                IsLegend = true,
                LegendPosition = Legend.LegendPositionEnum.NorthEast
            };
            myLegend.AddLegend(myGridlines.CanvasChart, myLines);
        }

        /// <summary>
        /// Plots two curves from one collection of 3D points. Both use the Colunas dimension as X,
        /// against Linhas for the first curve and Fatias for the second. A legend is drawn on
        /// canvas 2 as in the other multi-series overloads.
        /// </summary>
        public void AddChart(Brush[] vtPinceis, Canvas[] vtCanvasChartTextLegend,
                             TextBlock[] vtTextBlockTituloRotuloXRotuloY,
                             string[] strsNomesSeries, string[] strsTituloRotuloXRotuloY,
                             CPoint3DCollection colecaoPtr3dXY1Y2,
                             CPointCollection colecaoPtr2dLimitesInferiorSuperiorIncremento)
        {
            DataCollection myLines = new DataCollection();
            DataSeries myDataSeries = new DataSeries()
            {
                LineColor = vtPinceis[0], LineThickness = 2, SeriesName = strsNomesSeries[0]
            };
            CPointCollection colecaoPtr2d = colecaoPtr3dXY1Y2.
                                                            ToCPointCollection(EnumNomesDimensoesFantoma.Colunas,
                                                                               EnumNomesDimensoesFantoma.Linhas);
            // The loop bound is the 3D collection's count, so the converted collection is assumed
            // to hold one point per 3D point.
            for (int i = 0; i < colecaoPtr3dXY1Y2.Count; i++)
                myDataSeries.LineSeries.Points.Add(colecaoPtr2d[i]);
            myLines.DataList.Add(myDataSeries);
            myDataSeries = new DataSeries()
            {
                LineColor = vtPinceis[1], LineThickness = 2, SeriesName = strsNomesSeries[1]
            };
            // Same X dimension as the first curve, so both curves share their horizontal
            // positions.
            colecaoPtr2d = colecaoPtr3dXY1Y2.ToCPointCollection(EnumNomesDimensoesFantoma.Colunas,
                                                                EnumNomesDimensoesFantoma.Fatias);
            for (int i = 0; i < colecaoPtr3dXY1Y2.Count; i++)
                myDataSeries.LineSeries.Points.Add(colecaoPtr2d[i]);
            myLines.DataList.Add(myDataSeries);
            ChartStyleGridlines myGridlines = new ChartStyleGridlines()
            {
                CanvasChart = vtCanvasChartTextLegend[0], CanvasText = vtCanvasChartTextLegend[1],
                Title = strsTituloRotuloXRotuloY[0],
                Xmin = colecaoPtr2dLimitesInferiorSuperiorIncremento[0].X, Xmax = colecaoPtr2dLimitesInferiorSuperiorIncremento[1].X, XTick = colecaoPtr2dLimitesInferiorSuperiorIncremento[2].X,
                XLabel = strsTituloRotuloXRotuloY[1],
                Ymin = colecaoPtr2dLimitesInferiorSuperiorIncremento[0].Y, Ymax = colecaoPtr2dLimitesInferiorSuperiorIncremento[1].Y, YTick = colecaoPtr2dLimitesInferiorSuperiorIncremento[2].Y,
                YLabel = strsTituloRotuloXRotuloY[2],
                GridlinePattern = ChartStyleGridlines.GridlinePatternEnum.Dot, GridlineColor = System.Windows.Media.Brushes.Black
            };
            myGridlines.AddChartStyle(vtTextBlockTituloRotuloXRotuloY[0], vtTextBlockTituloRotuloXRotuloY[1], vtTextBlockTituloRotuloXRotuloY[2]);
            myLines.AddLines(myGridlines);
            Legend myLegend = new Legend()
            {
                CanvasLegend = vtCanvasChartTextLegend[2],
                IsLegend = true,
                LegendPosition = Legend.LegendPositionEnum.NorthEast
            };
            myLegend.AddLegend(myGridlines.CanvasChart, myLines);
        }
    }
}
