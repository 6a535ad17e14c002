using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Forms = System.Windows.Forms;

namespace QualaLor
{
    public partial class CControles
    {
        #region Janelas WinForms: legenda, cursor e fim
        /// <summary>
        /// Repaints the form and sets the wait cursor.
        /// </summary>
        public static void AtualizaJanelaEFixaCursorEspera(Forms.Form forma)
        {
            forma.Update();
            if (forma.Cursor != Forms.Cursors.WaitCursor) forma.Cursor = Forms.Cursors.WaitCursor;
        }
        /// <summary>
        /// Shows strLegendaExecucao as the caption, then repaints and sets the wait cursor.
        /// </summary>
        public static void AtualizaJanelaEFixaCursorEspera(Forms.Form forma, string strLegendaExecucao)
        {
            forma.Text = strLegendaExecucao;
            AtualizaJanelaEFixaCursorEspera(forma);
        }
        /// <summary>
        /// Back to the default cursor and to the caption strLegendaPadrao.
        /// </summary>
        public static void RestabeleceLegendaCursorPadroes(Forms.Form forma, string strLegendaPadrao)
        {
            if (forma.Cursor != Forms.Cursors.Default) forma.Cursor = Forms.Cursors.Default;
            forma.Text = strLegendaPadrao;
        }
        /// <summary>
        /// Asks strMensagem (Yes/No) under strLegenda; Yes ends the application.
        /// </summary>
        public static void FechaAplicativoWF(string strMensagem, string strLegenda)
        {
            Forms.DialogResult diaResult = Forms.MessageBox.Show(strMensagem, strLegenda, Forms.MessageBoxButtons.YesNo,
                Forms.MessageBoxIcon.Asterisk, Forms.MessageBoxDefaultButton.Button1);
            if (diaResult == Forms.DialogResult.Yes) Forms.Application.Exit();
        }
        /// <summary>
        /// Writes in labelNCT the colour under the mouse of the image bmpExibe drawn at pti2dExibe, or
        /// clears it when the mouse is outside the image.
        /// </summary>
        public static void EvenToCFantomaRGB(Forms.Label labelNCT, Forms.MouseEventArgs e, System.Drawing.Point pti2dExibe, System.Drawing.Bitmap bmpExibe)
        {
            int x = e.X - pti2dExibe.X, y = e.Y - pti2dExibe.Y;
            if (bmpExibe != null && x >= 0 && x < bmpExibe.Width && y >= 0 && y < bmpExibe.Height)
            {
                System.Drawing.Color cor = bmpExibe.GetPixel(x, y);
                labelNCT.Text = string.Format("(R, G, B) = ({0}, {1}, {2})   (x, y) = ({3}, {4})", cor.R, cor.G, cor.B, x, y);
            }
            else labelNCT.Text = string.Empty;
        }
        #endregion

        #region Imagem de gráficos WPF
        /// <summary>
        /// Renders the element at its current size, 96 dpi.
        /// </summary>
        private static BitmapFrame RenderizaElemento(FrameworkElement elemento)
        {
            Size size = new Size(elemento.ActualWidth, elemento.ActualHeight);
            elemento.Measure(size);
            elemento.Arrange(new Rect(size));
            RenderTargetBitmap targetBitmap = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96d, 96d, PixelFormats.Pbgra32);
            targetBitmap.Render(elemento);
            return BitmapFrame.Create(targetBitmap);
        }
        public static PngBitmapEncoder GetImageFromC1ChartPNG(FrameworkElement c1chart)
        {
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(RenderizaElemento(c1chart));
            return encoder;
        }
        public static JpegBitmapEncoder GetImageFromXyChartJPG(FrameworkElement xyChart)
        {
            JpegBitmapEncoder encoder = new JpegBitmapEncoder();
            encoder.Frames.Add(RenderizaElemento(xyChart));
            return encoder;
        }
        #endregion
    }
}
