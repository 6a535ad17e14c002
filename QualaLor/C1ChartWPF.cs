/*
 * Extends the C1Chart WPF control with helpers that load XY or category series, apply a theme, set
 * axis limits and scales, and export or print the rendered chart. Every CriaC1Chart_XY overload
 * sets theme and view, adds its series to Data.Children, then passes the series' points as
 * CPointCollection objects to an AjustaLimites overload, all inside a BeginUpdate/EndUpdate pair.
 * The AjustaLimites overloads that take only point collections or series reduce them to four
 * extremes and delegate to the five-double overload, which applies those extremes per axis
 * according to EnumTipoGrafico. Image helpers render the control at its current size and return an
 * encoder, write a file or drive a save dialog, and MenuDeContextoWPF maps a context-menu choice
 * to save, print or close.
 */
using C1.WPF.C1Chart;
using C1.WPF.C1Chart.Extended;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace QualaLor
{
    /// <summary>
    /// Chart control whose axis limits are always written through View.AxisX and View.AxisY, so a
    /// view must be assigned before any AjustaLimites call.
    /// </summary>
    public class C1ChartWPF : C1Chart
    {
        /// <summary>
        /// Takes X extremes with the true flag and Y extremes with the false flag, then delegates.
        /// Unlike the AjustaLimites overloads, it calls Minimo without the second true argument.
        /// </summary>
        public void AjustaLimitesGraficos (EnumTipoGrafico enumTipoGraficao, CPointCollection colecaoPtr2d)
        {
            double x1 = colecaoPtr2d.Minimo(true);
            double x2 = colecaoPtr2d.Maximo(true);
            double y1 = colecaoPtr2d.Minimo(false);
            double y2 = colecaoPtr2d.Maximo(false);
            AjustaLimites(enumTipoGraficao, x1, x2, y1, y2);
        }
        /// <summary>
        /// Same reduction as AjustaLimitesGraficos, except that each minimum is requested with an
        /// extra true argument to Minimo.
        /// </summary>
        public void AjustaLimites(EnumTipoGrafico enumTipoGraficao, CPointCollection colecaoPtr2d)
        {
            double x2 = colecaoPtr2d.Maximo(true);
            double x1 = colecaoPtr2d.Minimo(true, true);
            double y2 = colecaoPtr2d.Maximo(false);
            double y1 = colecaoPtr2d.Minimo(false, true);
            AjustaLimites(enumTipoGraficao, x1, x2, y1, y2);
        }
        /// <summary>
        /// Extremes are taken jointly over both collections by the static CPointCollection helpers,
        /// so both series share one set of axis limits.
        /// </summary>
        public void AjustaLimites(EnumTipoGrafico enumTipoGraficao, CPointCollection colecaoPtr2d1, CPointCollection colecaoPtr2d2)
        {
            double x2 = CPointCollection.Maximo(colecaoPtr2d1, colecaoPtr2d2, true);
            double x1 = CPointCollection.Minimo(colecaoPtr2d1, colecaoPtr2d2, true, true);
            double y2 = CPointCollection.Maximo(colecaoPtr2d1, colecaoPtr2d2, false);
            double y1 = CPointCollection.Minimo(colecaoPtr2d1, colecaoPtr2d2, false, true);
            AjustaLimites(enumTipoGraficao, x1, x2, y1, y2);
        }
        /// <summary>
        /// Three-collection form of the same joint reduction.
        /// </summary>
        public void  AjustaLimites(EnumTipoGrafico enumTipoGraficao, CPointCollection colecaoPtr2d1, CPointCollection colecaoPtr2d2, CPointCollection colecaoPtr2d3)
        {
            double x2 = CPointCollection.Maximo(colecaoPtr2d1, colecaoPtr2d2, colecaoPtr2d3, true);
            double x1 = CPointCollection.Minimo(colecaoPtr2d1, colecaoPtr2d2, colecaoPtr2d3, true, true);
            double y2 = CPointCollection.Maximo(colecaoPtr2d1, colecaoPtr2d2, colecaoPtr2d3, false);
            double y1 = CPointCollection.Minimo(colecaoPtr2d1, colecaoPtr2d2, colecaoPtr2d3, false, true);
            AjustaLimites(enumTipoGraficao, x1, x2, y1, y2);
        }
        /// <summary>
        /// Converts every series to a CPointCollection first, so the extremes cover all series in
        /// the array.
        /// </summary>
        public void AjustaLimites(EnumTipoGrafico enumTipoGraficao, XYDataSeries [] vtSeriesXY)
        {
            CPointCollection [] vtColecaoSeriesXY = CPointCollection.ToArray1DCPointCollection(vtSeriesXY);
            double x2 = CPointCollection.Maximo(vtColecaoSeriesXY, true);
            double x1 = CPointCollection.Minimo(vtColecaoSeriesXY, true, true);
            double y2 = CPointCollection.Maximo(vtColecaoSeriesXY, false);
            double y1 = CPointCollection.Minimo(vtColecaoSeriesXY, false, true);
            AjustaLimites(enumTipoGraficao, x1, x2, y1, y2);
        }
        /// <summary>
        /// Sets explicit origin and tick spacing from the three points and derives each maximum
        /// from the data. Unlike the five-double overload, it does not round linear limits.
        /// </summary>
        public void AjustaLimites(EnumTipoGrafico enumTipoGraficao, System.Windows.Point ptr2dMinXY, System.Windows.Point ptr2dMaxIntervaloXY, System.Windows.Point ptr2dMinIntervaloXY, CPointCollection colecaoPtr2d)
        {
                
                View.AxisX.Min = ptr2dMinXY.X;
                View.AxisX.MajorUnit = ptr2dMaxIntervaloXY.X;
                View.AxisX.MinorUnit = ptr2dMinIntervaloXY.X;
                // The maximum comes from CMatematica.AjustaMaximo, given the axis minimum, the
                // major unit and every X value of the collection.
                View.AxisX.Max = CMatematica.AjustaMaximo(ptr2dMinXY.X, ptr2dMaxIntervaloXY.X, colecaoPtr2d.ToArray1DR(true));

                View.AxisY.Min = ptr2dMinXY.Y;
                View.AxisY.MajorUnit = ptr2dMaxIntervaloXY.Y;
                View.AxisY.MinorUnit = ptr2dMinIntervaloXY.Y;
                View.AxisY.Max = CMatematica.AjustaMaximo(ptr2dMinXY.Y, ptr2dMaxIntervaloXY.Y, colecaoPtr2d.ToArray1DR(false));

                // These snapshots hold the limits just computed, and the log branches below pass
                // them to Potencia10MaisProxima.
                double xmin = View.AxisX.Min;
                double xmax = View.AxisX.Max;
                double ymin = View.AxisY.Min;
                double ymax = View.AxisY.Max;

                // Linear keeps the limits computed above; a LogBase of NaN is the value every
                // linear branch assigns, while log axes get 10.
                if (enumTipoGraficao == EnumTipoGrafico.Linear)
                {
                    View.AxisX.LogBase = double.NaN;
                    View.AxisY.LogBase = double.NaN;
                }
                else if (enumTipoGraficao == EnumTipoGrafico.MonologX)
                {
                    View.AxisX.LogBase = 10;
                    View.AxisX.Min = CMatematica.Potencia10MaisProxima(xmin, false);
                    View.AxisX.Max = CMatematica.Potencia10MaisProxima(xmax, true);
                    View.AxisY.LogBase = double.NaN;
                }
                else if (enumTipoGraficao == EnumTipoGrafico.MonologY)
                {
                    View.AxisX.LogBase = double.NaN;
                    View.AxisY.LogBase = 10;
                    View.AxisY.Min = CMatematica.Potencia10MaisProxima(ymin, false);
                    View.AxisY.Max = CMatematica.Potencia10MaisProxima(ymax, true);
                }
                else if (enumTipoGraficao == EnumTipoGrafico.Dilog)
                {
                    View.AxisX.LogBase = 10;
                    View.AxisX.Min = CMatematica.Potencia10MaisProxima(xmin, false);
                    View.AxisX.Max = CMatematica.Potencia10MaisProxima(xmax, true);
                    View.AxisY.LogBase = 10;
                    View.AxisY.Min = CMatematica.Potencia10MaisProxima(ymin, false);
                    View.AxisY.Max = CMatematica.Potencia10MaisProxima(ymax, true);
                }
                else
                    return;

                // Reached only for the four known chart types. For any other value the method has
                // already returned, leaving the limits written but automatic scaling still on. The
                // chained assignment turns off all four Auto flags so the chart keeps these
                // limits.
                View.AxisX.AutoMin =
                View.AxisX.AutoMax =
                View.AxisY.AutoMin =
                View.AxisY.AutoMax = false;
            
        }
        /// <summary>
        /// Applies ready-made extremes to both axes. Each branch then overwrites Min and Max with a
        /// rounded or power-of-ten value.
        /// </summary>
        public void AjustaLimites(EnumTipoGrafico enumTipoGraficao, double xmin, double xmax, double ymin, double ymax)
        {
            // These raw values remain only when the chart type matches none of the branches.
            View.AxisX.Min = xmin;
            View.AxisX.Max = xmax;
            View.AxisY.Min = ymin;
            View.AxisY.Max = ymax;

            // A linear axis rounds the minimum down and rounds the maximum after adding
            // 0.5, so the limits land on whole numbers. For example, xmin 2.7 gives 2 and xmax 7.2
            // gives Round(7.7) = 8.
            if (enumTipoGraficao == EnumTipoGrafico.Linear)
            {
                View.AxisX.LogBase = double.NaN;
                View.AxisX.Min = Math.Floor(xmin);
                View.AxisX.Max = Math.Round (xmax + .5);
                View.AxisY.LogBase = double.NaN;
                View.AxisY.Min = Math.Floor(ymin);
                View.AxisY.Max = Math.Round(ymax + .5);
            }
            else if (enumTipoGraficao == EnumTipoGrafico.MonologX)
            {
                // A log axis gets its minimum from Potencia10MaisProxima with false and its
                // maximum with true. The other axis keeps the floor/round rule.
                View.AxisX.LogBase = 10;
                View.AxisX.Min = CMatematica.Potencia10MaisProxima(xmin, false);
                View.AxisX.Max = CMatematica.Potencia10MaisProxima(xmax, true);
                View.AxisY.LogBase = double.NaN;
                View.AxisY.Min = Math.Floor(ymin);
                View.AxisY.Max = Math.Round(ymax + .5);
            }
            else if (enumTipoGraficao == EnumTipoGrafico.MonologY)
            {
                View.AxisX.LogBase = double.NaN;
                View.AxisX.Min = Math.Floor(xmin);
                View.AxisX.Max = Math.Round(xmax + .5);
                View.AxisY.LogBase = 10;
                View.AxisY.Min = CMatematica.Potencia10MaisProxima(ymin, false);
                View.AxisY.Max = CMatematica.Potencia10MaisProxima(ymax, true);
            }
            else if (enumTipoGraficao == EnumTipoGrafico.Dilog)
            {
                View.AxisX.LogBase = 10;
                View.AxisX.Min = CMatematica.Potencia10MaisProxima(xmin, false);
                View.AxisX.Max = CMatematica.Potencia10MaisProxima(xmax, true);
                View.AxisY.LogBase = 10;
                View.AxisY.Min = CMatematica.Potencia10MaisProxima(ymin, false);
                View.AxisY.Max = CMatematica.Potencia10MaisProxima(ymax, true);
            }
            else
                return;

            // Disabling the Auto flags after the branches stops the chart from recalculating the
            // limits set here.
            View.AxisX.AutoMin =
            View.AxisX.AutoMax =
            View.AxisY.AutoMin =
            View.AxisY.AutoMax = false;

        }
        /// <summary>
        /// Builds a category chart: one DataSeries of integer values per area, with string labels
        /// along X. Unlike the XY builders, it does not wrap the work in BeginUpdate/EndUpdate or
        /// adjust axis limits.
        /// </summary>
        public void CriaC1Chart_Strs_2SeriesInt(ChartView view0, EnumTemasMicrosoft enumTemaMicrosoft, ChartAxisTitles szs2dNomesSeries, string[] strsX, CPointCollection colecaoPtr2d_Y1Y2)
        {

            Theme = ObtemTemaMicrosoft(enumTemaMicrosoft);
            View = view0; 
            // ObtemDadosAreas splits the point collection into named integer series using the
            // titles in szs2dNomesSeries.
            CDadosChartAreas [] vtDadosChartAreas = colecaoPtr2d_Y1Y2.ObtemDadosAreas(szs2dNomesSeries);
            foreach(CDadosChartAreas dadosAres in vtDadosChartAreas)
            {
                C1.WPF.C1Chart.DataSeries dataSeries01 = new C1.WPF.C1Chart.DataSeries { Label = dadosAres.Nome, ValuesSource = dadosAres.VtiValores };
                Data.Children.Add(dataSeries01);
            }
            // strsX supplies the category names shown for each value position.
            Data.ItemNames = strsX;
        }
        /// <summary>
        /// XY chart with caller-chosen axis origin, major unit and minor unit, passed to the
        /// Point-based AjustaLimites.
        /// </summary>
        public void CriaC1Chart_XY(
            ChartView view0, 
            XYDataSeries serieXY0,
            System.Windows.Point ptr2dMinXY, 
            System.Windows.Point ptr2dMaxIntervaloXY,
            System.Windows.Point ptr2dMinIntervaloXY,
            EnumTemasMicrosoft enumTemaMicrosoft,
            EnumTipoGrafico enumTipoGraf)
        {
            // Between BeginUpdate and EndUpdate the theme, view, series and axis changes are
            // applied as one update.
            BeginUpdate();
            Theme = ObtemTemaMicrosoft(enumTemaMicrosoft);
            View = view0;
           
            Data.Children.Add(serieXY0);
            // The limits are computed from the series' own XValuesSource and ValuesSource,
            // converted into a CPointCollection.
            AjustaLimites(
                enumTipoGraf,
                ptr2dMinXY, 
                ptr2dMaxIntervaloXY,
                ptr2dMinIntervaloXY,
                CPointCollection.ToCPointCollection(serieXY0.XValuesSource, serieXY0.ValuesSource));
            
            EndUpdate();
        }
        /// <summary>
        /// Single-series XY chart whose limits come from the data extremes only.
        /// </summary>
        public void CriaC1Chart_XY(
            ChartView view0,
            XYDataSeries serieXY0,
            EnumTemasMicrosoft enumTemaMicrosoft,
            EnumTipoGrafico enumTipoGraf)
        {
            BeginUpdate();

            Theme = ObtemTemaMicrosoft(enumTemaMicrosoft);
            View = view0;

            Data.Children.Add(serieXY0);
            AjustaLimites(enumTipoGraf, CPointCollection.ToCPointCollection(serieXY0.XValuesSource, serieXY0.ValuesSource));
            
            EndUpdate();
        }

        /// <summary>
        /// Two series share one joint set of limits. The legend goes into the chart's Children, not
        /// into Data.Children.
        /// </summary>
        public void CriaC1Chart_XY(
            ChartView view0,
            XYDataSeries serieXY0_1,
            XYDataSeries serieXY0_2,
            C1.WPF.C1Chart.C1ChartLegend legenda,
            EnumTemasMicrosoft enumTemaMicrosoft,
            EnumTipoGrafico enumTipoGraf)
        {
            BeginUpdate();

            Theme = ObtemTemaMicrosoft(enumTemaMicrosoft);
            View = view0; 

            Data.Children.Add(serieXY0_1);
            Data.Children.Add(serieXY0_2);
            Children.Add(legenda);
            AjustaLimites(
                enumTipoGraf,
                CPointCollection.ToCPointCollection(serieXY0_1.XValuesSource, serieXY0_1.ValuesSource),
                CPointCollection.ToCPointCollection(serieXY0_2.XValuesSource, serieXY0_2.ValuesSource));
            EndUpdate();
        }
        /// <summary>
        /// Three-series form, with limits computed jointly over all three series.
        /// </summary>
        public void CriaC1Chart_XY(
            ChartView view0,
            XYDataSeries serieXY0_1,
            XYDataSeries serieXY0_2,
            XYDataSeries serieXY0_3,
            C1.WPF.C1Chart.C1ChartLegend legenda,
            EnumTemasMicrosoft enumTemaMicrosoft,
            EnumTipoGrafico enumTipoGraf
            )
        {
            BeginUpdate();

            Theme = ObtemTemaMicrosoft(enumTemaMicrosoft);
            View = view0;

            Data.Children.Add(serieXY0_1);
            Data.Children.Add(serieXY0_2);
            Data.Children.Add(serieXY0_3);
            Children.Add(legenda);
            AjustaLimites(
                enumTipoGraf,
                CPointCollection.ToCPointCollection(serieXY0_1.XValuesSource, serieXY0_1.ValuesSource),
                CPointCollection.ToCPointCollection(serieXY0_2.XValuesSource, serieXY0_2.ValuesSource),
                CPointCollection.ToCPointCollection(serieXY0_3.XValuesSource, serieXY0_3.ValuesSource)
            );
            EndUpdate();
        }

        /// <summary>
        /// Adds every series in the array in order, then computes limits across all of them through
        /// the series-array AjustaLimites.
        /// </summary>
        public void CriaC1Chart_XY(
            ChartView view0,
            XYDataSeries[] vtSerieXY0,
            C1.WPF.C1Chart.C1ChartLegend legenda,
            EnumTemasMicrosoft enumTemaMicrosoft,
            EnumTipoGrafico enumTipoGraf)
        {
            BeginUpdate();

            Theme = ObtemTemaMicrosoft(enumTemaMicrosoft);
            View = view0;

            for(int i = 0; i < vtSerieXY0.Length; i++)
                Data.Children.Add(vtSerieXY0[i]);
            Children.Add(legenda);
            AjustaLimites(enumTipoGraf, vtSerieXY0);
            EndUpdate();
        }

        /// <summary>
        /// Looks up a resource keyed by the C1Chart type and the enum member's name. It yields null
        /// when no resource is found or when the resource is not a ResourceDictionary, and that
        /// null is then assigned to Theme.
        /// </summary>
        public ResourceDictionary ObtemTemaMicrosoft(EnumTemasMicrosoft enumTemaMicrosoft)
        {
             return TryFindResource(new ComponentResourceKey(typeof(C1Chart), enumTemaMicrosoft.ToString())) as ResourceDictionary;
        }
        /// <summary>
        /// Renders the control into a bitmap and wraps it as a single PNG frame. The caller decides
        /// where to save it.
        /// </summary>
        public PngBitmapEncoder GetImageFromC1ChartPNG()
        {
            var currentBackground = LayoutTransform;
            var renderWidth = ActualWidth;
            var renderHeight = ActualHeight;

            var renderSize = new Size(renderWidth, renderHeight);
            // Measure and Arrange at the current actual size bring the layout up to date before
            // rendering.
            Measure(renderSize);
            Arrange(new Rect(renderSize));

            // At 96 dpi one pixel equals one device-independent unit. The int cast truncates, so
            // an ActualWidth of 400.7 gives 400 pixels.
            var renderTarget =
              new RenderTargetBitmap((int)renderSize.Width,
                (int)renderSize.Height,
                96,  // dpi x
                96, // dpi y
                PixelFormats.Pbgra32 // pixelformat
              );
            renderTarget.Render(this);

            var pngEncoder = new PngBitmapEncoder();
            pngEncoder.Frames.Add(BitmapFrame.Create(renderTarget));
            return pngEncoder;
        }

        /// <summary>
        /// Same rendering as the PNG helper, but encoded as JPEG, which has no alpha channel, so
        /// transparency from the Pbgra32 render is not kept.
        /// </summary>
        public JpegBitmapEncoder GetImageFromXyChartJPG()
        {
            var currentBackground = LayoutTransform;
            var renderWidth = ActualWidth;
            var renderHeight = ActualHeight;

            var renderSize = new Size(renderWidth, renderHeight);
            Measure(renderSize);
            Arrange(new Rect(renderSize));

            var renderTarget =
              new RenderTargetBitmap((int)renderSize.Width,
                (int)renderSize.Height,
                96,  // dpi x
                96, // dpi y
                PixelFormats.Pbgra32 // pixelformat
              );
            renderTarget.Render(this);

            var jpgEncoder = new JpegBitmapEncoder();
            jpgEncoder.Frames.Add(BitmapFrame.Create(renderTarget));
            return jpgEncoder;
        }

        /// <summary>
        /// Writes the JPEG to fileName and reports success as a bool. Any exception is shown in a
        /// MessageBox and yields false.
        /// </summary>
        public bool SalvaImagemDeXyChartJPG(string fileName)
        {
            try
            {
                // FileMode.Create empties an existing file. The file is opened before rendering,
                // so a failure while rendering can leave an empty file behind.
                using (FileStream fs = new FileStream(fileName, FileMode.Create))
                {
                    JpegBitmapEncoder jpgEncoder = GetImageFromXyChartJPG();
                    jpgEncoder.Save(fs);
                }

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
                return false;
            }
            return true;
        }
        public bool SalvaImagemDeXycharJPG()
        {
            // Returns true whenever the dialog is confirmed, whatever the save result; it returns
            // false only when the dialog is cancelled.
            System.Windows.Forms.SaveFileDialog saveFileDialog = CBitmap.CriaSaveFileDialogBMP("Salvar Imagem PNG Como...");
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                SalvaImagemDeXyChartJPG(saveFileDialog.FileName);
            else
                return false;
            return true;
        }
        /// <summary>
        /// Acts only when the sender is a MenuItem. The option number from
        /// CControlesWPF.MensageiroMenuItemWPF chooses the action: 0 exports the chart, 1 saves the
        /// whole window, 2 prints, and any other value closes the window, with 4 also ending the
        /// application.
        /// </summary>
        public void MenuDeContextoWPF(Window forma, string strLegendaJanela0, ImageFormat formatoImagem, object sender)
        {
            int opc;
            if (sender is MenuItem)
            {
                opc = CControlesWPF.MensageiroMenuItemWPF(forma, sender);
                // Every value below 2, including any negative one, takes the save path.
                if (opc < 2)
                {
                    System.Windows.Forms.SaveFileDialog sfd = CBitmap.CriaSaveFileDialogBMP(EnumImageFormat.png, forma.Title);

                    try
                    {
                        if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            if (opc == 0)
                                SalvaImagemDeC1Chart(sfd.FileName, formatoImagem);
                            else
                                CForm.SalvaImagemDeControlePNG(forma, sfd.FileName);
                        else
                            return;
                    }
                    finally
                    {
                        // Runs after save, cancel or exception, so the dialog is always handed to
                        // CForm.LiberaEAnula.
                        CForm.LiberaEAnula(sfd);
                    }
                }
                else if (opc == 2)
                {
                    PrintDialog printDialog = new PrintDialog();
                    // Prints this chart control, not the window, with "chart" as the job
                    // description.
                    printDialog.PrintVisual(this, "chart");
                }
                else
                {
                    forma.Close();
                    // Only option 4 shuts the application down. Option 3 and higher values other
                    // than 4 just close this window.
                    if (opc == 4)
                        System.Windows.Application.Current.Shutdown();
                }
                    
            }
            else
                return;
            // Reached after a save, print or close, resetting the title to the caption supplied by
            // the caller.
            forma.Title = strLegendaJanela0;
        }

        /// <summary>
        /// Exports through the C1 Extended Export helper in the requested format. File.Create
        /// overwrites an existing file, and exceptions are not caught here but reach the caller.
        /// </summary>
        public void  SalvaImagemDeC1Chart(string fileName, ImageFormat formatoImagem)
        {
            using (FileStream stream = File.Create(fileName))
                C1.WPF.C1Chart.Extended.Export.SaveImage(this, stream, formatoImagem);
        }
        /// <summary>
        /// PNG counterpart of SalvaImagemDeXyChartJPG: errors are shown in a MessageBox and the
        /// method returns false.
        /// </summary>
        public bool SalvaImagemDeC1ChartPNG(string fileName)
        {
            try
            {
                using (FileStream fs = new FileStream(fileName, FileMode.Create))
                {
                    PngBitmapEncoder pngEncoder = GetImageFromC1ChartPNG();
                    pngEncoder.Save(fs);
                }

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
                return false;
            }
            return true;
        }
        public bool SalvaImagemDeXyChartPNG()
        {
            // Returns true after any confirmed dialog, even if SalvaImagemDeC1ChartPNG reported a
            // failure.
            System.Windows.Forms.SaveFileDialog saveFileDialog = CBitmap.CriaSaveFileDialogBMP(EnumImageFormat.png, "Salvar Imagem PNG Como...");
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                SalvaImagemDeC1ChartPNG(saveFileDialog.FileName);
            else
                return false;
            return true;
        }

    }

    /// <summary>
    /// Holds one named integer series for the category chart. The array reference is stored as
    /// given and becomes the DataSeries ValuesSource.
    /// </summary>
    public class CDadosChartAreas
    {
        public string Nome { get; set; } 
        public int[] VtiValores { get; set; } 
        public CDadosChartAreas (string strNome, int[] vtiValores)
        {
            Nome = strNome;
            VtiValores = vtiValores;
        }
    }
}
