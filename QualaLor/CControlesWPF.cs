using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.Drawing.Printing;
using System.Printing;
using System.Threading;

using System.Drawing.Imaging;
using System.IO;

using ArquivosDeDados;
using System.Windows.Threading;
using C1.WPF.C1Chart;
using System.Diagnostics.Eventing.Reader;
using HelixToolkit.Wpf;

using Size = System.Windows.Size;
using Point = System.Drawing.Point;

namespace QualaLor
{    // Classe que contém todas as funções necessárias para manipular itens do Windows presentation foundation
    /// <summary>
    /// Static helpers that build, fill and read WPF controls, export them as images, capture the
    /// screen, build print pages and fill the clipboard. Every member is static, so nothing here
    /// keeps per-window state.
    /// </summary>
    public class CControlesWPF
    {
        // Método estático que cria uma array 2D de TextBox
        public static Grid CriaGridDeTextBox(int ordemMatriz)
        {
            Grid grid = new Grid();
            for (int i = 0; i < ordemMatriz; i++)
            {
                ColumnDefinition coldef = new ColumnDefinition() { Width = GridLength.Auto };
                grid.ColumnDefinitions.Add(coldef);

                RowDefinition rowdef = new RowDefinition() { Height = GridLength.Auto };
                grid.RowDefinitions.Add(rowdef);
            }

            // Children are added row by row, so the TextBox for cell (i, j) sits at Children[i *
            // ordemMatriz + j]. Callers that read the grid back index Children this way, so this
            // order must not change.
            for (int i = 0; i < ordemMatriz; i++)
                for (int j = 0; j < ordemMatriz; j++)
                {
                    TextBox textbox = new TextBox();
                    Grid.SetColumn(textbox, j);
                    Grid.SetRow(textbox, i);
                    grid.Children.Add(textbox);
                }
            return grid;
        }        
        
        // Sobrecarga do método estático que cria uma array 2D de TextBox
        public static Grid CriaGridDeTextBox(bool bSomenteParaLeitura, double larguraTextBox, TextAlignment textAligmentTextBox, int ordemMatriz)
        {
            return CriaGridDeTextBox(bSomenteParaLeitura, larguraTextBox, textAligmentTextBox, ordemMatriz, ordemMatriz);
        }

        // Método estático que cria uma array 2D de TextBox
        public static Grid CriaGridDeTextBox(bool bSomenteParaLeitura, double larguraTextBox, TextAlignment textAligmentTextBox, int nColunas, int nLinhas)
        {
            // Referência a ser retornada
            Grid grid = new Grid();

            // One row definition and one column definition are added per pass, so both counts
            // follow nLinhas. nColunas only sets how many TextBoxes go in each row.
            for (int i = 0; i < nLinhas; i++)
            {
                // Cria a referência para a linha e a adiciona na grid
                RowDefinition rowdef = new RowDefinition() { Height = GridLength.Auto };
                grid.RowDefinitions.Add(rowdef);

                // Cria a referência para a coluna e a adiciona na grid
                ColumnDefinition coldef = new ColumnDefinition() { Width = GridLength.Auto };
                grid.ColumnDefinitions.Add(coldef);
            }

            // Children are added row by row, so a cell's index in Children is i * nColunas + j.
            // For a column vector (nColunas = 1), Children[i] is row i.
            for (int i = 0; i < nLinhas; i++)
            {
                for (int j = 0; j < nColunas; j++)
                {
                    TextBox textbox = new TextBox() { IsReadOnly = bSomenteParaLeitura, Width = larguraTextBox, TextAlignment = textAligmentTextBox };
                    Grid.SetColumn(textbox, j);
                    Grid.SetRow(textbox, i);
                    grid.Children.Add(textbox);
                }
            }
            return grid;
        }

        // Preenche uma array de controles WFC do tipo TextBox com os valores das matrizes A e b e preenche uma terceira matriz com o vetor "x" solução
        public static void PreencheGridTextBox(bool bSomenteParaLeitura, double larguraTextBox, string strFormatoText, TextAlignment textAligmentTextBox, /*Entradas*/MatrixR A, VectorR b, VectorR x, out Grid gridMatrizA, out Grid gridVetorb, out Grid gridVetorx)
        {
            // A and b follow the caller's read-only flag, but the solution grid is always
            // read-only.
            PreencheGridTextBox(bSomenteParaLeitura, larguraTextBox, strFormatoText, textAligmentTextBox, A, out gridMatrizA);
            PreencheGridTextBox(bSomenteParaLeitura, larguraTextBox, strFormatoText, textAligmentTextBox, b, out gridVetorb);
            PreencheGridTextBox(true, larguraTextBox, strFormatoText, textAligmentTextBox, x, out gridVetorx);
        }

        // Preenche uma array de controles WFC do tipo TextBox com os valores das matrizes A e b e preenche uma terceira matriz com o vetor "x" solução sendo esse do tipo array de strings
        public static void PreencheGridTextBox(bool bSomenteParaLeitura, double larguraTextBox, string strFormatoText, TextAlignment textAligmentTextBox, /*Entradas*/MatrixR A, VectorR b, string[] strsx, out Grid gridMatrizA, out Grid gridVetorb, out Grid gridVetorx)
        {
            // The solution comes in as strings and is shown without strFormatoText.
            PreencheGridTextBox(bSomenteParaLeitura, larguraTextBox, strFormatoText, textAligmentTextBox, A, out gridMatrizA);
            PreencheGridTextBox(bSomenteParaLeitura, larguraTextBox, strFormatoText, textAligmentTextBox, b, out gridVetorb);
            PreencheGridTextBox(true, larguraTextBox, textAligmentTextBox, strsx, out gridVetorx);
        }

        // Preenche uma array de controles WFC do tipo TextBox.
        public static void PreencheGridTextBox(bool bSomenteParaLeitura, double larguraTextBox, string strFormatoText, TextAlignment textAligmentTextBox, VectorR vtr, out Grid gridVetor)
        {
            // The grid has one column and GetSize() rows, so Children[i] is the TextBox of element
            // i.
            gridVetor = CriaGridDeTextBox(bSomenteParaLeitura, larguraTextBox, textAligmentTextBox, 1, vtr.GetSize());
            for (int i = 0; i < vtr.GetSize(); i++)
                (gridVetor.Children[i] as TextBox).Text = vtr[i].ToString(strFormatoText);
        }

        // Preenche uma array de controles WFC do tipo TextBox.
        public static void PreencheGridTextBox(bool bSomenteParaLeitura, double larguraTextBox, TextAlignment textAligmentTextBox, string[] strsVetor, out Grid gridVetor)
        {
            // Each string goes into its own row of a one-column grid. An empty array gives a grid
            // with no TextBoxes.
            gridVetor = CriaGridDeTextBox(bSomenteParaLeitura, larguraTextBox, textAligmentTextBox, 1, strsVetor.Length);
            for (int i = 0; i < strsVetor.Length; i++)
                (gridVetor.Children[i] as TextBox).Text = strsVetor[i];
        }

        // Preenche uma array de controles WFC do tipo TextBox
        public static void PreencheGridTextBox(bool bSomenteParaLeitura, double larguraTextBox, string strFormatoText, TextAlignment textAligmentTextBox, MatrixR mtr2d, out Grid gridMatriz)
        {
            int k;
            // The grid is square with side mtr2d.Cols. The matrix is then written through
            // GetElementIndex, so that index must follow the grid's row-by-row child order.
            gridMatriz = CriaGridDeTextBox(bSomenteParaLeitura, larguraTextBox, textAligmentTextBox, mtr2d.Cols);
            for (int i = 0; i < mtr2d.Rows; i++)
                for (int j = 0; j < mtr2d.Cols; j++)
                {
                    // k must equal the TextBox's position in Children. With Cols = 3, cell (1, 2)
                    // must map to 5.
                    k = mtr2d.GetElementIndex(i, j);
                    (gridMatriz.Children[k] as TextBox).Text = mtr2d[i, j].ToString(strFormatoText);
                }
        }

        /// <summary>
        /// Estimates the screen rectangle of a window's content, leaving out the caption bar and
        /// borders. Only Border, Grid, StackPanel and Viewbox roots are measured. Any other root
        /// gives a size of zero.
        /// </summary>
        public static Rectangle ObtemRetanguloConteudoJanelaWPF(Window formaWPF)
        {
            object o = formaWPF.Content;

            double larguraMargens = 0.0, alturaMargens = 0.0;

            if (o is Border)
            {
                Border border = o as Border;
                // The width and height here include the content's own margins.
                larguraMargens = border.ActualWidth + border.Margin.Left + border.Margin.Right;
                alturaMargens = border.ActualHeight + border.Margin.Top + border.Margin.Bottom;
            }
            else if (o is Grid)
            {
                Grid grid = o as Grid;
                larguraMargens = grid.ActualWidth + grid.Margin.Left + grid.Margin.Right;
                alturaMargens = grid.ActualHeight + grid.Margin.Top + grid.Margin.Bottom;
            }
            else if (o is StackPanel)
            {
                StackPanel stackpanel = o as StackPanel;
                larguraMargens = stackpanel.ActualWidth + stackpanel.Margin.Left + stackpanel.Margin.Right;
                alturaMargens = stackpanel.ActualHeight + stackpanel.Margin.Top + stackpanel.Margin.Bottom;
            }
            else if (o is Viewbox)
            {
                Viewbox viewbox = o as Viewbox;
                larguraMargens = viewbox.ActualWidth + viewbox.Margin.Left + viewbox.Margin.Right;
                alturaMargens = viewbox.ActualHeight + viewbox.Margin.Top + viewbox.Margin.Bottom;
            }

            // The content is taken as centred horizontally. A window 800 wide with content 760
            // wide gives an offset of 20 on each side.
            Double Xoffset = (formaWPF.ActualWidth - larguraMargens) / 2.0;
            // Vertically, 20 % of the leftover height is added, then the caption height. A window
            // 600 high with content 500 high gives 20 plus the caption height.
            Double Yoffset = 20.0 * (formaWPF.ActualHeight - alturaMargens) / 100.0 + SystemParameters.WindowCaptionHeight;

            // The casts to int truncate, so the rectangle can sit up to one unit left of or above
            // the true position.
            int x = (int)(formaWPF.Left + Xoffset);
            int y = (int)(formaWPF.Top + Yoffset);
            return new Rectangle(x, y, (int)larguraMargens, (int)alturaMargens);
        }

        // Obtém os dados das girds de TextBoxes retornando uma matriz e um vetor
        public static void ObtemDadosGridTextBox(Grid gridMatrizA, Grid gridVetorb, out MatrixR A, out VectorR b)
        {
            // The matrix order is the square root of the child count, so 9 TextBoxes give a 3 x 3
            // matrix. A count that is not a perfect square is truncated, for example 10 gives
            // order 3.
            int ordem = (int)Math.Sqrt(gridMatrizA.Children.Count);
            /*Saídas*/
            A = new MatrixR(ordem, ordem);
            // b is sized from its own grid, but only A.Rows entries are read. gridVetorb needs at
            // least as many children as A has rows.
            b = new VectorR(gridVetorb.Children.Count);
            // Entradas
            int k;
            for (int i = 0; i < A.Rows; i++)
            {
                // Vetor b - 
                b[i] = CConverteMistas.ToDouble((gridVetorb.Children[i] as TextBox).Text);
                for (int j = 0; j < A.Cols; j++)
                {
                    // Matriz A
                    k = A.GetElementIndex(i, j);
                    // k follows the row-by-row child order that CriaGridDeTextBox builds.
                    A[i, j] = CConverteMistas.ToDouble((gridMatrizA.Children[k] as TextBox).Text);
                }
            }
        }

        // Função que retorna um JpegBitmapEncoder de um objeto controle do windows presentation foundation
        public static JpegBitmapEncoder GetImageFromControlJPG(object controlToConvert)
        {
            // The control is measured and arranged at its current ActualWidth and ActualHeight
            // before rendering. This way the bitmap matches what is on screen. A control that has
            // never been laid out has a size of zero.
            RenderTargetBitmap bmp;
            if (controlToConvert is Grid)
            {
                Grid grid = controlToConvert as Grid;
                Transform originalTransform = grid.LayoutTransform;
                Size sz = new Size(grid.ActualWidth, grid.ActualHeight);
                grid.Measure(sz);
                grid.Arrange(new Rect(sz));
                // The size is truncated to whole pixels at 96 DPI, so 100.7 becomes 100. Pbgra32
                // keeps an alpha channel, but JPEG does not store one.
                bmp = new RenderTargetBitmap((int)sz.Width, (int)sz.Height, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
                
                bmp.Render(grid);
            }
            else if (controlToConvert is StackPanel)
            {
                StackPanel stackpanel = controlToConvert as StackPanel;
                Transform originalTransform = stackpanel.LayoutTransform;
                Size sz = new Size(stackpanel.ActualWidth, stackpanel.ActualHeight);
                stackpanel.Measure(sz);
                stackpanel.Arrange(new Rect(sz));
                bmp = new RenderTargetBitmap((int)sz.Width, (int)sz.Height, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);

                bmp.Render(stackpanel);
            }

            else if (controlToConvert is Border)
            {
                Border border = controlToConvert as Border;
                Transform originalTransform = border.LayoutTransform;
                Size sz = new Size(border.ActualWidth, border.ActualHeight);
                border.Measure(sz);
                border.Arrange(new Rect(sz));
                bmp = new RenderTargetBitmap((int)sz.Width, (int)sz.Height, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);

                bmp.Render(border);
            }

            else if (controlToConvert is Window)
            {
                Window window = controlToConvert as Window;
                Transform originalTransform = window.LayoutTransform;
                Size sz = new Size(window.ActualWidth, window.ActualHeight);
                window.Measure(sz);
                window.Arrange(new Rect(sz));
                bmp = new RenderTargetBitmap((int)sz.Width, (int)sz.Height, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);

                bmp.Render(window);
            }

            else if (controlToConvert is UserControl)
            {
                UserControl usercontrol = controlToConvert as UserControl;
                Transform originalTransform = usercontrol.LayoutTransform;
                Size sz = new Size(usercontrol.ActualWidth, usercontrol.ActualHeight);
                usercontrol.Measure(sz);
                usercontrol.Arrange(new Rect(sz));
                bmp = new RenderTargetBitmap((int)sz.Width, (int)sz.Height, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);

                bmp.Render(usercontrol);
            }

            else if (controlToConvert is C1Chart)
            {
                C1Chart chart = controlToConvert as C1Chart;
                Transform originalTransform = chart.LayoutTransform;
                Size sz = new Size(chart.ActualWidth, chart.ActualHeight);
                chart.Measure(sz);
                chart.Arrange(new Rect(sz));
                bmp = new RenderTargetBitmap((int)sz.Width, (int)sz.Height, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);

                bmp.Render(chart);
            }

            else
                    return null;

            // Codifica a imagem em jpg 
            JpegBitmapEncoder jpegEncoder = new JpegBitmapEncoder();
            jpegEncoder.Frames.Add(BitmapFrame.Create(bmp));
            return jpegEncoder;
        }

        // Função que retorna um PngBitmapEncoder de um objeto controle do windows presentation foundation
        public static PngBitmapEncoder GetImageFromControlPNG(object controlToConvert)
        {
            // Most controls render at a fixed 96 DPI. Window and UserControlGrafico2DLMD use the
            // monitor DPI instead, so their image resolution follows the display scaling.
            double resolucaox = 96.0, resolucaoy = 96.0;
            RenderTargetBitmap bmp;
            if (controlToConvert is Grid)
            {
                Grid grid = controlToConvert as Grid;
                Transform originalTransform = grid.LayoutTransform;
                Size sz = new Size(grid.ActualWidth, grid.ActualHeight);
                grid.Measure(sz);
                grid.Arrange(new Rect(sz));
                bmp = new RenderTargetBitmap((int)sz.Width, (int)sz.Height, resolucaox, resolucaoy, System.Windows.Media.PixelFormats.Pbgra32);

                bmp.Render(grid);
            }
            else if (controlToConvert is StackPanel)
            {
                StackPanel stackpanel = controlToConvert as StackPanel;
                Transform originalTransform = stackpanel.LayoutTransform;
                Size sz = new Size(stackpanel.ActualWidth, stackpanel.ActualHeight);
                stackpanel.Measure(sz);
                stackpanel.Arrange(new Rect(sz));
                bmp = new RenderTargetBitmap((int)sz.Width, (int)sz.Height, resolucaox, resolucaoy, System.Windows.Media.PixelFormats.Pbgra32);

                bmp.Render(stackpanel);
            }

            else if (controlToConvert is Border)
            {
                Border border = controlToConvert as Border;
                Transform originalTransform = border.LayoutTransform;
                Size sz = new Size(border.ActualWidth, border.ActualHeight);
                border.Measure(sz);
                border.Arrange(new Rect(sz));
                bmp = new RenderTargetBitmap((int)sz.Width, (int)sz.Height, resolucaox, resolucaoy, System.Windows.Media.PixelFormats.Pbgra32);

                bmp.Render(border);
            }

            else if (controlToConvert is Window)
            {
                Window window = controlToConvert as Window;
                Transform originalTransform = window.LayoutTransform;
                Size sz = new Size(window.ActualWidth, window.ActualHeight);
                window.Measure(sz);
                window.Arrange(new Rect(sz));
                // The pixel size is the device-independent ActualWidth and ActualHeight scaled
                // by the monitor DPI, so the whole window fits in the bitmap.
                DpiScale dpi = VisualTreeHelper.GetDpi(window);
                bmp = new RenderTargetBitmap((int)(sz.Width * dpi.DpiScaleX), (int)(sz.Height * dpi.DpiScaleY), dpi.PixelsPerInchX, dpi.PixelsPerInchY, System.Windows.Media.PixelFormats.Pbgra32);

                bmp.Render(window);
            }

            else if (controlToConvert is UserControlGrafico2DLMD)
            {
                UserControlGrafico2DLMD usercontrol = controlToConvert as UserControlGrafico2DLMD;
                Transform originalTransform = usercontrol.LayoutTransform;
                Size sz = new Size(usercontrol.ActualWidth, usercontrol.ActualHeight);
                usercontrol.Measure(sz);
                usercontrol.Arrange(new Rect(sz));
                DpiScale dpi = VisualTreeHelper.GetDpi(usercontrol);
                bmp = new RenderTargetBitmap((int)(sz.Width * dpi.DpiScaleX), (int)(sz.Height * dpi.DpiScaleY), dpi.PixelsPerInchX, dpi.PixelsPerInchY, System.Windows.Media.PixelFormats.Pbgra32);

                bmp.Render(usercontrol);
            }

            else if (controlToConvert is DockPanel)
            {
                DockPanel dockpanel = controlToConvert as DockPanel;
                Transform originalTransform = dockpanel.LayoutTransform;
                Size sz = new Size(dockpanel.ActualWidth, dockpanel.ActualHeight);
                dockpanel.Measure(sz);
                dockpanel.Arrange(new Rect(sz));
                bmp = new RenderTargetBitmap((int)sz.Width, (int)sz.Height, resolucaox, resolucaoy, System.Windows.Media.PixelFormats.Pbgra32);

                bmp.Render(dockpanel);
            }

            else if (controlToConvert is Viewbox)
            {
                Viewbox viewbox = controlToConvert as Viewbox;
                Transform originalTransform = viewbox.LayoutTransform;
                Size sz = new Size(viewbox.ActualWidth, viewbox.ActualHeight);
                viewbox.Measure(sz);
                viewbox.Arrange(new Rect(sz));
                bmp = new RenderTargetBitmap((int)sz.Width, (int)sz.Height, resolucaox, resolucaoy, System.Windows.Media.PixelFormats.Pbgra32);

                bmp.Render(viewbox);
            }

            else if (controlToConvert is Viewport3D)
            {
                Viewport3D viewport3d = controlToConvert as Viewport3D;
                Transform originalTransform = viewport3d.LayoutTransform;
                Size sz = new Size(viewport3d.ActualWidth, viewport3d.ActualHeight);
                viewport3d.Measure(sz);
                viewport3d.Arrange(new Rect(sz));
                bmp = new RenderTargetBitmap((int)sz.Width, (int)sz.Height, resolucaox, resolucaoy, System.Windows.Media.PixelFormats.Pbgra32);

                bmp.Render(viewport3d);
            }
            else if (controlToConvert is HelixViewport3D)
            {
                HelixViewport3D viewport3d = controlToConvert as HelixViewport3D;
                Transform originalTransform = viewport3d.LayoutTransform;
                Size sz = new Size(viewport3d.ActualWidth, viewport3d.ActualHeight);
                viewport3d.Measure(sz);
                viewport3d.Arrange(new Rect(sz));
                bmp = new RenderTargetBitmap((int)sz.Width, (int)sz.Height, resolucaox, resolucaoy, System.Windows.Media.PixelFormats.Pbgra32);

                bmp.Render(viewport3d);
            }

            else if (controlToConvert is Canvas)
            {
                Canvas canvas = controlToConvert as Canvas;
                Transform originalTransform = canvas.LayoutTransform;
                Size sz = new Size(canvas.ActualWidth, canvas.ActualHeight);
                canvas.Measure(sz);
                canvas.Arrange(new Rect(sz));
                bmp = new RenderTargetBitmap((int)sz.Width, (int)sz.Height, resolucaox, resolucaoy, System.Windows.Media.PixelFormats.Pbgra32);

                bmp.Render(canvas);
            }

            else if (controlToConvert is GroupBox)
            {
                GroupBox groupbox = controlToConvert as GroupBox;
                Transform originalTransform = groupbox.LayoutTransform;
                Size sz = new Size(groupbox.ActualWidth, groupbox.ActualHeight);
                groupbox.Measure(sz);
                groupbox.Arrange(new Rect(sz));
                bmp = new RenderTargetBitmap((int)sz.Width, (int)sz.Height, resolucaox, resolucaoy, System.Windows.Media.PixelFormats.Pbgra32);

                bmp.Render(groupbox);
            }

            else
                return null;

            // Codifica a imagem em Png 
            PngBitmapEncoder pngEncoder = new PngBitmapEncoder();
            pngEncoder.Frames.Add(BitmapFrame.Create(bmp));
            return pngEncoder;
        }

        // Converte um objeto do tipo Grid em uma figura.png e retorna essa figura
        public static ImageSource GetImageOfControl(Grid controlToConvert)
        {
            // The result is used straight away, so the control must be one of the types
            // GetImageFromControlPNG handles. Otherwise pngEncoder is null.
            PngBitmapEncoder pngEncoder = GetImageFromControlPNG(controlToConvert);
            return pngEncoder.Frames[0];
        }

        /// <summary>
        /// A row counts as a good page break when its colour spread is below the threshold. A
        /// nearly uniform row, such as a blank gap, scores close to zero.
        /// </summary>
        public static bool IsRowGoodBreakingPoint(Bitmap bmp, int row)
        {
            // The threshold is in the units of RowPixelDeviation, which works on packed 24-bit
            // colour values.
            double desvioPadrao = 0.162750000e+7;

            Boolean goodToBreak = false;

            if (RowPixelDeviation(bmp, row) < desvioPadrao)
            {
                goodToBreak = true;
            }
            return goodToBreak;
        }

        /// <summary>
        /// Returns the standard deviation of the packed RGB values of one pixel row. row must be
        /// from 0 to Height - 1, because no bounds are checked before the pointer is used.
        /// </summary>
        public static unsafe double RowPixelDeviation(Bitmap bmp, int row)
        {
            int n = 0;
            double soma = 0, somaquadrados = 0, desvio = 0;

            Rectangle cloneRect = new Rectangle(0, 0, bmp.Width, bmp.Height);
            System.Drawing.Imaging.PixelFormat format = bmp.PixelFormat;
            // The whole bitmap is locked, in its own pixel format, for every call. A page scan
            // that calls this once per row therefore locks the bitmap once per row.
            BitmapData bmpData = bmp.LockBits(cloneRect, ImageLockMode.ReadOnly, format);

            //get stride ... the total number of bytes in a "row" of the image.
            int stride = bmpData.Stride;

            IntPtr Scan0 = bmpData.Scan0;
            byte* p = (byte*)(void*)Scan0;
            // Rows are reached by stride, not by Width * 3, because stride includes the padding at
            // the end of each row.
            p += stride * (row);

            for (int x = 0; x < bmp.Width; x++)
            {
                ++n;
                // Bytes are read as blue, green, red, three per pixel. This matches 24-bit RGB
                // memory layout only. A 32-bit bitmap would be read misaligned.
                byte blue = *(p);
                byte green = *(p + 1);
                byte red = *(p + 2);
                // With alpha 0, ToArgb gives red * 65536 + green * 256 + blue. Black is 0 and
                // white is 16777215.
                int media = System.Drawing.Color.FromArgb(0, red, green, blue).ToArgb();
                soma = soma + media; 
                // The deviation uses the running mean up to this pixel, not the mean of the whole
                // row. The result is therefore an estimate that depends on pixel order.
                double mediarecursiva = soma / n;
                somaquadrados = somaquadrados + Math.Pow(media - mediarecursiva, 2);
                desvio = Math.Sqrt(somaquadrados / n);
                p += 3; // Passa para o próximo conjunto de pixels RGB já que nesse caso estamos combinando branco e preto (16777215)
            }
            bmp.UnlockBits(bmpData);
            return desvio;
        }

        /// <summary>
        /// Builds one printed page from the bitmap rows top to bottom - 1. bottom must be greater
        /// than top, and both must lie inside the bitmap, for Clone to succeed.
        /// </summary>
        public static PageContent GeneratePageContent(
            Bitmap bmp,
            int top,
            int bottom,
            double pageWidth,
            double PageHeight,
            PrintCapabilities capabilities)
        {
            FixedPage fixedPage = new FixedPage()
            {
                Width = pageWidth,
                Height = PageHeight
            };

            int diff = bottom - top;

            // Clipa a bitmap de entrada
            Bitmap newbmp = bmp.Clone(new Rectangle(0, top, bmp.Width, diff), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            // Cria uma imagem e converte a bitmap de entrada
            var image = new System.Windows.Controls.Image();
            // GetHbitmap creates a GDI bitmap handle for the strip, which is released after the
            // conversion.
            IntPtr hBitmap = newbmp.GetHbitmap();
            BitmapSource bs = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromWidthAndHeight(bmp.Width, diff));
            CControles.DeleteObject(hBitmap);
            newbmp.Dispose();
            image.Source = bs;
            image.VerticalAlignment = VerticalAlignment.Top;
            // Adiciona a imagem na página
            fixedPage.Children.Add(image);
            // Gera um conteudo para página
            PageContent pageContent = new PageContent();
            ((System.Windows.Markup.IAddChild)pageContent).AddChild(fixedPage);
            // Define a margem para a margem da impressora
            FixedPage.SetLeft(image, capabilities.PageImageableArea.OriginWidth);
            // The image is placed at the printer's imageable origin, so content starts inside the
            // printer's margins.
            FixedPage.SetTop(image, capabilities.PageImageableArea.OriginHeight);
            // Width and height are both set to the imageable area. A short last strip is scaled to
            // fill the whole area, as far as the image's default stretch allows.
            image.Width = capabilities.PageImageableArea.ExtentWidth;
            image.Height = capabilities.PageImageableArea.ExtentHeight;
            return pageContent;
        }

        // Percorre e adiciona checkbox com descrições dos Orgãos do corpo humano em um wrappanel que é a Lista 
        public static void LimpaConteinerEAdicionaColecaoCheckBox(CListString listaStrNomesOrgaosCheckBox, ref StackPanel stackpanelConteiner)
        {
            // The panel is always cleared first, so calling this twice leaves only the second
            // list.
            stackpanelConteiner.Children.Clear();
            for (int i = 0; i < listaStrNomesOrgaosCheckBox.Count; i++)
                stackpanelConteiner.Children.Add(new CheckBox { Content = listaStrNomesOrgaosCheckBox[i], IsThreeState = false, IsChecked = false });
        }

        /// <summary>
        /// Copies a DataGrid's rows as text. The column count decides which row type the items are
        /// read as (2, 3, 4, 6, 8 or 9 columns). Any other count returns without touching the
        /// clipboard.
        /// </summary>
        public static void CopiaDataGridToClipboard(DataGrid dataGrid)
        {
            // Cria um StringBuilder para armazenada a string temporariamente
            StringBuilder strBuilder = new StringBuilder();
            int i, count = dataGrid.Columns.Count;

            CListString listStr;

            if (count == 2)
            {
                System.Collections.Generic.List<CLinha2> list2d = new System.Collections.Generic.List<CLinha2>();
                foreach (var item in dataGrid.ItemsSource)
                {
                    // An item of another type becomes null in the list rather than throwing.
                    list2d.Add(item as CLinha2);
                }
                listStr = CListString.ToListString(list2d);
            }
            else if (count == 3)
            {
                System.Collections.Generic.List<CLinha3> list3d = new System.Collections.Generic.List<CLinha3>();
                foreach (var item in dataGrid.ItemsSource)
                {
                    list3d.Add(item as CLinha3);
                }
                listStr = CListString.ToListString(list3d);
            }
            else if (count == 4)
            {
                System.Collections.Generic.List<CLinha4> list4d = new System.Collections.Generic.List<CLinha4>();
                foreach (var item in dataGrid.ItemsSource)
                {
                    list4d.Add(item as CLinha4);
                }
                listStr = CListString.ToListString(list4d);
            }
            else if (count == 6)
            {
                System.Collections.Generic.List<CLinha6> list6d = new System.Collections.Generic.List<CLinha6>();
                foreach (var item in dataGrid.ItemsSource)
                {
                    list6d.Add(item as CLinha6);
                }
                listStr = CListString.ToListString(list6d);
            }
            else if (count == 8)
            {
                System.Collections.Generic.List<CLinha8> list8d = new System.Collections.Generic.List<CLinha8>();
                foreach (var item in dataGrid.ItemsSource)
                {
                    list8d.Add(item as CLinha8);
                }
                listStr = CListString.ToListString(list8d);
            }
            else if (count == 9)
            {
                System.Collections.Generic.List<CLinha9> list9d = new System.Collections.Generic.List<CLinha9>();
                foreach (var item in dataGrid.ItemsSource)
                {
                    list9d.Add(item as CLinha9);
                }
                listStr = CListString.ToListString(list9d);
            }
            else
                return;

            for (i = 0; i < listStr.Count; i++)
            {
                strBuilder.Append(listStr[i]);
                // A line separator goes between lines only, so the text has no trailing newline.
                if (i < listStr.Count - 1)
                    strBuilder.Append(CStringMistas.strProximaLinha);
            }
            // Armazena a cade de caracteres na área de transferência para posterior transferência para conversa
            // Um dado armazenado na área de transferência poderá sc colado (Ctrl+V) onde se queira
            Clipboard.SetText(strBuilder.ToString());
            // Desfaz a seleção das células
            dataGrid.UnselectAllCells();
        }

        // Copia o conteúdo da ListBox para a área de tranferência        
        public static void CopiaListBoxToClipboard(ListBox listBoxE)
        {
            // Cria um StringBulder para armazenada a string temporariamente
            StringBuilder strBuilder = new StringBuilder();

            // Incrementa char por char da string no StringBuilder
            for (int j = 0; j < listBoxE.Items.Count; j++)
            {
                // Para cada linha sai um caracter de "\n"
                strBuilder.Append(listBoxE.Items[j].ToString());
                // Items are joined with "\n" alone, not Environment.NewLine, and there is no
                // newline after the last item.
                if (j < listBoxE.Items.Count - 1)
                    strBuilder.Append("\n");
            }
            // Armazena a cade de caracteres na área de transferência para posterior transferência para conversa
            // Um dado armazenado na área de transferência poderá sc colado (Ctrl+V) onde se queira
            Clipboard.SetText(strBuilder.ToString());
        }

        // Habilita memsagem a ser copiada de ListBox
        public static void CtrlCCopyCmdCanExecute_ListBox(CanExecuteRoutedEventArgs e)
        {
            // The command source must be a ListBox. The copy is only offered while something is
            // selected.
            ListBox lb = e.OriginalSource as ListBox;
            if (lb.SelectedItems.Count > 0)
                e.CanExecute = true;
            else
                e.CanExecute = false;
        }

        // Copia seleção para área de transferência
        public static void CtrlCCopyCmdExecuted_ListBox(ExecutedRoutedEventArgs e)
        {
            ListBox lb = e.OriginalSource as ListBox;
            string cp = string.Empty;
            // Unlike CopiaListBoxToClipboard, every copied item, including the last, ends with
            // Environment.NewLine. Null items are skipped.
            foreach (var item in lb.SelectedItems)
            {
                if (item != null)
                {
                    cp += (item != null ? item.ToString() : null);
                    cp += Environment.NewLine;
                }
            }
            // When no item is non-null, an empty string is copied.
            Clipboard.SetText(cp);
        }

        // Método genérico que recebe uma Janela, Forma ou Grid
        public static CBitmap CapturaJanelaCompleta(object objForma)
        {

            // Captures a window's screen area. Only a WPF Window or a CForm is accepted, and any
            // other object gives null.
            System.Drawing.Size size;
            Point ptWindProcessamento;
            Point pointOrigemCaptura = new Point(0, 0);
            Bitmap bmpScreenshot;
            Graphics gfxScreenshot;
            if (objForma is Window)
            {
                Window windowForma = objForma as Window;
                // The calling thread is blocked for 200 ms before the position and size are read
                // and the screen is copied.
                Thread.Sleep(200);
                // The WPF size and position are device-independent units, so they are scaled by
                // the monitor DPI into the screen pixels CopyFromScreen works in, then truncated to int.
                DpiScale dpi = VisualTreeHelper.GetDpi(windowForma);
                size = new System.Drawing.Size((int)(windowForma.ActualWidth * dpi.DpiScaleX), (int)(windowForma.ActualHeight * dpi.DpiScaleY));
                ptWindProcessamento = new Point((int)(windowForma.Left * dpi.DpiScaleX), (int)(windowForma.Top * dpi.DpiScaleY));
            }

            else if (objForma is CForm)
            {
                CForm windowForma = objForma as CForm;
                Thread.Sleep(200);
                size = windowForma.Size;                
                ptWindProcessamento = windowForma.Location;
            }

            else
                return null;

            bmpScreenshot = new Bitmap(size.Width, size.Height);
            gfxScreenshot = Graphics.FromImage(bmpScreenshot);
            // Copies whatever is on screen at that rectangle, including any window lying over it.
            gfxScreenshot.CopyFromScreen(ptWindProcessamento, pointOrigemCaptura, size);

            // Libara os recursos gerados durante a captura da tela
            gfxScreenshot.Dispose();
            
            // Retorna a bitmap da forma utilizando a estrutura CBitmap
            return new CBitmap(bmpScreenshot);
        }
             
        // Captura somente o conteúdo de uma janela W P F. O avatar e botões maximizar minimizar e fachar são excluídos
        public static CBitmap CapturaConteudoJanelaWPF(Window formaWPF)
        {
            // Chama a função local que retorna os limites para sanpshot do conteúdo da janela do windows presentation foundation
            Rectangle rectConteudoJanela = ObtemRetanguloConteudoJanelaWPF(formaWPF);

            // The rectangle comes from the centring estimate in ObtemRetanguloConteudoJanelaWPF,
            // so the capture is only as exact as that estimate.
            // The rectangle is in device-independent units, so it is scaled by the monitor DPI
            // into the screen pixels CopyFromScreen works in.
            DpiScale dpi = VisualTreeHelper.GetDpi(formaWPF);
            System.Drawing.Size size = new System.Drawing.Size((int)(rectConteudoJanela.Width * dpi.DpiScaleX), (int)(rectConteudoJanela.Height * dpi.DpiScaleY));
            Point ptWind = new Point((int)(rectConteudoJanela.X * dpi.DpiScaleX), (int)(rectConteudoJanela.Y * dpi.DpiScaleY));
            Point ptImage = new Point(0, 0);

            // A content size of zero, from an unsupported root type, makes this Bitmap constructor
            // throw.
            Bitmap bmpScreenshot = new Bitmap(size.Width, size.Height);

            // Blocks the thread 200 ms between sizing the bitmap and copying the screen.
            Thread.Sleep(200);
            // Cria um objeto do tipo graphics a partir da bitmap
            Graphics gfxScreenshot = Graphics.FromImage(bmpScreenshot);
            // Tira uma radiografia da tela
            gfxScreenshot.CopyFromScreen(ptWind, ptImage, size);
            // Libara os recursos gerados durante a captura da tela
            gfxScreenshot.Dispose();

            return new CBitmap(bmpScreenshot);
        }
                   
        // Troca o texto do item do menu de contexto cujo cabeçalho corresponde à descrição do enumerador
        public static void TrocarTextoEmMenuItemWPF(EnumMenuItemTAG_WPF_Pt enumMenuItem, string strTextoParaTroca, ContextMenu menuDeContexto)
        {
            // Finds the header text for enumMenuItem, then renames the first context-menu item
            // whose header equals it. If no header matches, nothing changes.
            EnumDescripionDictionary<EnumMenuItemTAG_WPF_Pt> dicionarioMenuTAG = new EnumDescripionDictionary<EnumMenuItemTAG_WPF_Pt>();
            foreach (EnumMenuItemTAG_WPF_Pt enumItem in dicionarioMenuTAG.Keys)
                if (enumItem == enumMenuItem)
                {
                    for (int i = 0; i < menuDeContexto.Items.Count; i++)
                    {
                        if (menuDeContexto.Items[i] is MenuItem)
                        {
                            // A MenuItem whose Header is not a string gives null here, and Equals
                            // then throws.
                            string strHeader = (menuDeContexto.Items[i] as MenuItem).Header as string;
                            if (strHeader.Equals(dicionarioMenuTAG[enumItem]))
                            {
                                (menuDeContexto.Items[i] as MenuItem).Header = strTextoParaTroca;
                                break;
                            }
                        }
                    }
                    // Once the matching key is found, the search over the dictionary stops.
                    break;
                }  
        }

        // Captura informações de botões de mensagens e aplica mensagenia entre usuário e computador
        public static int MensageiroMenuItemWPF(Window janela, object sender)
        {
            MenuItem menuItemWPF = sender as MenuItem;
            // Tag holds an enum value set by AdicionaMenuDeContextoWPF_Pt. Convert.ToInt16 turns
            // it into the enum's number, so the value must fit in a short.
            int nItemAjuste = Convert.ToInt16(menuItemWPF.Tag);
            // The window title takes the clicked item's header text.
            janela.Title = menuItemWPF.Header as string;
            return nItemAjuste;
        }

        // Captura informações de botões de mensagens e aplica mensagenia entre usuário e computador
        public static int MensageiroMenuItemWPF(UserControlGrafico2DLMD userControlGraf2d, object sender)
        {
            MenuItem menuItemWPF = sender as MenuItem;
            // Same as the Window overload, but the header goes into the chart control's Title.
            int nItemAjuste = Convert.ToInt16(menuItemWPF.Tag);
            userControlGraf2d.Title = menuItemWPF.Header as string;
            return nItemAjuste;
        }

        /// <summary>
        /// Builds a context menu with one item per value of EnumMenuItemTAG_WPF_Pt, in declaration
        /// order. Position k of vtbHabilitarItem switches the k-th value on. Values beyond the
        /// array's length are never added.
        /// </summary>
        public static ContextMenu AdicionaMenuDeContextoWPF_Pt(bool [] vtbHabilitarItem, fdToVoid_ObjRoutedEventArgs fd)
        {
            ContextMenu menuContexto = new ContextMenu();
            // The number of enabled items limits where separators go.
            int linhasHabilitadas = ContaTrue(vtbHabilitarItem);
            MenuItem menuItemWPF;
            int itemDict = 0;
            foreach (EnumMenuItemTAG_WPF_Pt enumItem in vtMenuItemWPF_Pt)
            {
                // An array shorter than the enum silently leaves out the remaining values.
                if (itemDict < vtbHabilitarItem.Length)
                {
                    if (vtbHabilitarItem[itemDict]) // Opção está habilitada
                    {
                        // Tag stores the enum value that MensageiroMenuItemWPF reads back.
                        // IsEnabled is always true here, because only enabled entries are added.
                        menuItemWPF = new MenuItem() { Tag = enumItem, Header = dicionarioMenuItemWPF_Pt[enumItem], IsEnabled = vtbHabilitarItem[itemDict] };
                        menuItemWPF.Click += new RoutedEventHandler(fd);
                        // Adiciona o botão dom indice enumItem na lista do menu de contexto WPF da janela
                        menuContexto.Items.Add(menuItemWPF);
                        // Adiciona separadores entre as linhas
                        if (itemDict < linhasHabilitadas - 1)
                            menuContexto.Items.Add(new Separator());
                    }
                    // The position advances for every value within the array, enabled or not, so
                    // the array stays aligned with the enum.
                    itemDict++;
                }
            }
            return menuContexto;
        }

        /// <summary>
        /// Conta quantas posições do verdetor de boleanos estão habilitadas
        /// </summary>
        private static int ContaTrue(bool [] vtbool)
        {
            // Counts the true entries. An empty array gives 0.
            int cont = 0;
            for (int i = 0; i < vtbool.Length; i++)
                if (vtbool[i])
                    cont++;
            return cont;
        }
        
        // Cria uma coleção de RadioButton para ser utilizada no SelectProcess de arquivos de dados
        public static EnumDescripionDictionary<EnumFDD> LimpaConteinerECriaColecaoRadioButtonWPFEnumFDD(fdToVoid_ObjRoutedEventArgs fd, ref StackPanel stackPanelWPF)
        {
            // One RadioButton per dictionary key, in the dictionary's key order. The returned
            // dictionary lets the handler map a button's text back to its enum value.
            EnumDescripionDictionary<EnumFDD> dictionarioEnumPlotaD = new EnumDescripionDictionary<EnumFDD>();
            stackPanelWPF.Children.Clear();
            foreach (EnumFDD flag in dictionarioEnumPlotaD.Keys)
            {
                RadioButton rbASCIIEnum = new RadioButton() { Content = dictionarioEnumPlotaD[flag] };
                // Every button shares the same Checked handler, so fd must tell the buttons apart
                // by their content.
                rbASCIIEnum.Checked += new RoutedEventHandler(fd);
                stackPanelWPF.Children.Add(rbASCIIEnum);
            }
            return dictionarioEnumPlotaD;
        }
        
        // Cria uma coleção de RadioButton para ser utilizada no SelectProcess de arquivos de dados
        public static EnumDescripionDictionary<EnumFDP> LimpaConteinerECriaColecaoRadioButtonWPFEnumFDP(fdToVoid_ObjRoutedEventArgs fd, ref StackPanel stackPanelWPF)
        {
            // Same pattern as the EnumFDD version, for EnumFDP.
            EnumDescripionDictionary<EnumFDP> dictionarioEnumPlotaD = new EnumDescripionDictionary<EnumFDP>();

            // Limpa o conteiner antes de adicionar ao stackpanel
            stackPanelWPF.Children.Clear();
            foreach (EnumFDP flag in dictionarioEnumPlotaD.Keys)
            {
                RadioButton rbASCIIEnum = new RadioButton() { Content = dictionarioEnumPlotaD[flag] };
                rbASCIIEnum.Checked += new RoutedEventHandler(fd);
                stackPanelWPF.Children.Add(rbASCIIEnum);
            }
            return dictionarioEnumPlotaD;
        }

        // Cria uma coleção de RadioButton para ser utilizada no SelectProcess de arquivos de dados
        public static EnumDescripionDictionary<EnumOperacoesMatematicas> LimpaConteinerECriaColecaoRadioButtonWPFEnumOperacoesMatematicas(fdToVoid_ObjRoutedEventArgs fd, ref StackPanel stackPanelWPF)
        {
            // Same pattern, for EnumOperacoesMatematicas.
            EnumDescripionDictionary<EnumOperacoesMatematicas> dictionarioEnumPlotaD = new EnumDescripionDictionary<EnumOperacoesMatematicas>();

            // Limpa o conteiner antes de adicionar ao stackpanel
            stackPanelWPF.Children.Clear();
            foreach (EnumOperacoesMatematicas flag in dictionarioEnumPlotaD.Keys)
            {
                RadioButton rbASCIIEnum = new RadioButton() { Content = dictionarioEnumPlotaD[flag] };
                rbASCIIEnum.Checked += new RoutedEventHandler(fd);
                stackPanelWPF.Children.Add(rbASCIIEnum);
            }
            return dictionarioEnumPlotaD;
        }

        // Cria uma coleção de RadioButton para ser utilizada no SelectProcess de arquivos de dados
        public static EnumDescripionDictionary<EnumOrgaosICRP103> LimpaConteinerECriaColecaoRadioButtonWPFEnumOrgaosICRP103(fdToVoid_ObjRoutedEventArgs fd, ref StackPanel stackPanelWPF)
        {
            // Same pattern, for EnumOrgaosICRP103, with nothing pre-selected.
            EnumDescripionDictionary<EnumOrgaosICRP103> dictionarioEnumPlotaD = new EnumDescripionDictionary<EnumOrgaosICRP103>();

            // Limpa o conteiner antes de adicionar ao stackpanel
            stackPanelWPF.Children.Clear();
            foreach (EnumOrgaosICRP103 flag in dictionarioEnumPlotaD.Keys)
            {
                RadioButton rbASCIIEnum = new RadioButton() { Content = dictionarioEnumPlotaD[flag] };
                rbASCIIEnum.Checked += new RoutedEventHandler(fd);
                stackPanelWPF.Children.Add(rbASCIIEnum);
            }
            return dictionarioEnumPlotaD;
        }

        // Cria uma coleção de RadioButton para ser utilizada no SelectProcess de arquivos de dados
        public static EnumDescripionDictionary<EnumOrgaosICRP103> LimpaConteinerECriaColecaoRadioButtonWPFEnumOrgaosICRP103( bool bMarcarRadioButtonAleatorio, fdToVoid_ObjRoutedEventArgs fd, ref StackPanel stackPanelWPF, out EnumOrgaosICRP103 enumOrgaosSelecionado)
        {
            EnumDescripionDictionary<EnumOrgaosICRP103> dictionarioEnumPlotaD = new EnumDescripionDictionary<EnumOrgaosICRP103>();

            // Limpa o conteiner antes de adicionar ao stackpanel
            stackPanelWPF.Children.Clear();
            // If no button is checked below, the out value stays ParededaBexiga.
            enumOrgaosSelecionado = EnumOrgaosICRP103.ParededaBexiga;
            foreach (EnumOrgaosICRP103 flag in dictionarioEnumPlotaD.Keys)
            {
                RadioButton rbASCIIEnum = new RadioButton() { Content = dictionarioEnumPlotaD[flag] };
                rbASCIIEnum.Checked += new RoutedEventHandler(fd);
                stackPanelWPF.Children.Add(rbASCIIEnum);
            }
           
            // Marca um radioButton aleatório no conteiner dos radiobutton
            if(bMarcarRadioButtonAleatorio)
            {
                // The random value is truncated to an index. If Ranu stays below its upper bound,
                // the index runs from 0 to Count - 1.
                int indice1 = (int)RandomGenerator.Ranu(0.0, stackPanelWPF.Children.Count);

                int i = 0;
                foreach (EnumOrgaosICRP103 flag in dictionarioEnumPlotaD.Keys)
                {
                    // Keys are walked in the order the buttons were added, so index i in the panel
                    // matches the i-th key.
                    if (i == indice1)
                    {
                        (stackPanelWPF.Children[i] as RadioButton).IsChecked = true;
                        enumOrgaosSelecionado = flag;                        
                        break;
                    }
                    i++;
                }
            }
            return dictionarioEnumPlotaD;
        }

        // Desmarca um radioButton em um grid
        public static void DesmarcaRadioButtonEmGrid(Grid gridEntrada)
        {
            // Desmarca todos os radioButton que estejam marcados
            for (int i = 0; i < gridEntrada.Children.Count; i++)
            {  
                // Only the first checked RadioButton is cleared, because the loop stops there.
                // That is enough when the buttons share one group.
                if (gridEntrada.Children[i] is RadioButton)
                {
                    RadioButton radioButtonTemp = gridEntrada.Children[i] as RadioButton;
                    // IsChecked.Value throws if a button is in the indeterminate (null) state.
                    if (radioButtonTemp.IsChecked.Value)
                    {
                        radioButtonTemp.IsChecked = false;
                        break;
                    }
                }
            }
        }

        // Desmarca qualquer RadioButton em um StackPanel
        public static void DesmarcaRadioButtonEmStackPanel(StackPanel stackpanelEntrada)
        {
            // Desmarca todos os radioButton que estejam marcados
            for (int i = 0; i < stackpanelEntrada.Children.Count; i++)
            {
                // Stops at the first checked RadioButton, as in the Grid version.
                if (stackpanelEntrada.Children[i] is RadioButton)
                {
                    RadioButton radioButtonTemp = stackpanelEntrada.Children[i] as RadioButton;
                    if (radioButtonTemp.IsChecked.Value)
                    {
                        radioButtonTemp.IsChecked = false;
                        break;
                    }
                }
            }
        }

        // Limpa todos os textbox em um container, usualmente um Grid
        public static void LimpaTextBox(object conteiner)
        {
            // Only a Grid is handled. For any other container nothing is cleared, and nested
            // TextBoxes inside child panels are not reached.
            if (conteiner is Grid)
            {
                Grid grid = conteiner as Grid;
                for (int i = 0; i < grid.Children.Count; i++)
                {
                    if (grid.Children[i] is TextBox)
                    {
                        TextBox textBoxTemp = grid.Children[i] as TextBox;
                        textBoxTemp.Clear();
                    }
                }
            }
        }

        // Habilita o cursor de espera e atuliza o windows presentation foundation
        public static void AtualizaJanelaEFixaCursorEspera(Window formaWPF)
        {
            // Atualiza a forma e o próprio formaWPF.Cursor
            formaWPF.UpdateLayout();
            // The cursor is set only when it differs, so repeated calls do not reassign it.
            if (!(formaWPF.Cursor == Cursors.Wait))
                formaWPF.Cursor = Cursors.Wait;
        }

        // Volta os cursores para suas origens
        public static void RestabeleceLegendaCursorPadroes(Window formaWPF)
        {
            // Returns to the arrow cursor, not to whatever cursor the window had before.
            if (!(formaWPF.Cursor == Cursors.Arrow))
                formaWPF.Cursor = Cursors.Arrow;
        }

        // Fecha janelas secundárias na forma principal Forma Principal WPF
        public static void FechaJanelasSecundariaEPrincipalWPF(Window janelaSecundaria)
        {
            // Fecha a janela secundáira
            janelaSecundaria.Close();
            // Fecha a outra janela do sistema que geralmente é a principal
            System.Windows.Application.Current.Shutdown();
        }


        // Procedimento de fachar a janela WPF, geralmente precedido de "private" ou "public"
        public static void FechaJanelaWPF(Window janela, string strMensagem, string strLegenda)
        {
            //Chama a janela para uma pergunta de sim-não.
            MessageBoxResult msgBoxRes = MessageBox.Show(strMensagem, strLegenda, MessageBoxButton.YesNo);
            // Fecha a janela se selecionado Yes
            if (msgBoxRes == MessageBoxResult.Yes)
                janela.Close();
        }

        /// <summary>
        /// These enum value arrays and description dictionaries are built once, when the class is
        /// first used, and are shared by every caller.
        /// </summary>
        public static EnumDescripionDictionary<EnumItemMenuTAG_Pt> dicionarioItemMenu_Pt = new EnumDescripionDictionary<EnumItemMenuTAG_Pt>();
        /// <summary>
        /// Enum.GetValues orders the values by their numeric value. AdicionaMenuDeContextoWPF_Pt
        /// uses this order to line up the enable flags.
        /// </summary>
        public static EnumMenuItemTAG_WPF_Pt[] vtMenuItemWPF_Pt = (EnumMenuItemTAG_WPF_Pt[])System.Enum.GetValues(typeof(EnumMenuItemTAG_WPF_Pt));
        public static EnumDescripionDictionary<EnumMenuItemTAG_WPF_Pt> dicionarioMenuItemWPF_Pt = new EnumDescripionDictionary<EnumMenuItemTAG_WPF_Pt>();
        public static EnumItemMenuTAG_En[] vtItemMenu_En = (EnumItemMenuTAG_En[])System.Enum.GetValues(typeof(EnumItemMenuTAG_En));
        public static EnumDescripionDictionary<EnumItemMenuTAG_En> dicionarioItemMenu_En = new EnumDescripionDictionary<EnumItemMenuTAG_En>();

        /// <summary>
        /// Text shown when a run ends.
        /// </summary>
        public static String strMensagemBoxFim = "Fim de Execução!";        
    }
}
