using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace QualaLor
{
    /// <summary>
    /// Panel that turns DICOM pixel data into a 24-bit bitmap (bmp) and shows it. Grey data (8 or
    /// 16 bits per sample) go through the window: values from centre - width/2 to centre + width/2
    /// are stretched onto 0..255, values below go to 0 and values above to 255. Colour data (three
    /// 8-bit samples R, G, B per pixel) are copied as they are.
    /// </summary>
    public class ImagePanelControl : UserControl
    {
        /// <summary>
        /// The image built by the last SetParameters. Disposing the panel leaves it alone, since
        /// the callers read it after releasing the panel.
        /// </summary>
        public Bitmap bmp;

        /// <summary>
        /// Set by the caller before the pixel data of a new image; the next SetParameters then
        /// scrolls back to the origin when asked to.
        /// </summary>
        public bool NewImage { get; set; }
        /// <summary>
        /// Whether the 16-bit samples came from signed values; the caller shifts the window centre
        /// to match the unsigned samples.
        /// </summary>
        public bool Signed16Image { get; set; }

        public ImagePanelControl()
        {
            AutoScroll = true;
            DoubleBuffered = true;
        }

        /// <summary>
        /// 8-bit samples: samplesPerPixel 1 is grey through the window, 3 is R, G, B per pixel.
        /// </summary>
        public void SetParameters(ref List<byte> listaPixels, int largura, int altura, double larguraJanela, double centroJanela,
            int samplesPerPixel, bool bReiniciaRolagem, VisualizarDICOM janelaDICOM)
        {
            byte[] bufferBGR = new byte[largura * altura * 3];
            if (samplesPerPixel == 3)
            {
                for (int p = 0, k = 0; p < largura * altura && k + 2 < listaPixels.Count; p++, k += 3)
                {
                    bufferBGR[3 * p] = listaPixels[k + 2];
                    bufferBGR[3 * p + 1] = listaPixels[k + 1];
                    bufferBGR[3 * p + 2] = listaPixels[k];
                }
            }
            else
            {
                byte[] lut = CriaTabelaJanela(256, larguraJanela, centroJanela);
                for (int p = 0; p < largura * altura && p < listaPixels.Count; p++)
                    bufferBGR[3 * p] = bufferBGR[3 * p + 1] = bufferBGR[3 * p + 2] = lut[listaPixels[p]];
            }
            CriaBitmap(bufferBGR, largura, altura, bReiniciaRolagem);
        }

        /// <summary>
        /// 16-bit grey samples through the window.
        /// </summary>
        public void SetParameters(ref List<ushort> listaPixels, int largura, int altura, double larguraJanela, double centroJanela,
            bool bReiniciaRolagem, VisualizarDICOM janelaDICOM)
        {
            byte[] lut = CriaTabelaJanela(65536, larguraJanela, centroJanela);
            byte[] bufferBGR = new byte[largura * altura * 3];
            for (int p = 0; p < largura * altura && p < listaPixels.Count; p++)
                bufferBGR[3 * p] = bufferBGR[3 * p + 1] = bufferBGR[3 * p + 2] = lut[listaPixels[p]];
            CriaBitmap(bufferBGR, largura, altura, bReiniciaRolagem);
        }

        /// <summary>
        /// Grey value 0..255 of each sample value 0..nValores-1 for the window (larguraJanela,
        /// centroJanela). A width below 1 is taken as 1.
        /// </summary>
        public static byte[] CriaTabelaJanela(int nValores, double larguraJanela, double centroJanela)
        {
            double largura = Math.Max(1d, larguraJanela);
            double minimo = centroJanela - 0.5 * largura;
            byte[] lut = new byte[nValores];
            for (int v = 0; v < nValores; v++)
                lut[v] = (byte)Math.Max(0d, Math.Min(255d, Math.Round((v - minimo) * 255d / largura)));
            return lut;
        }

        private void CriaBitmap(byte[] bufferBGR, int largura, int altura, bool bReiniciaRolagem)
        {
            Bitmap bmpNovo = new Bitmap(largura, altura, PixelFormat.Format24bppRgb);
            BitmapData dados = bmpNovo.LockBits(new Rectangle(0, 0, largura, altura), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            for (int l = 0; l < altura; l++)
                Marshal.Copy(bufferBGR, l * largura * 3, IntPtr.Add(dados.Scan0, l * dados.Stride), largura * 3);
            bmpNovo.UnlockBits(dados);
            Bitmap bmpAnterior = bmp;
            bmp = bmpNovo;
            bmpAnterior?.Dispose();
            AutoScrollMinSize = bmp.Size;
            if (NewImage && bReiniciaRolagem)
                AutoScrollPosition = new Point(0, 0);
            NewImage = false;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (bmp != null)
                e.Graphics.DrawImage(bmp, AutoScrollPosition.X, AutoScrollPosition.Y, bmp.Width, bmp.Height);
        }
    }
}
