// Stand-in for C1.WPF.C1Chart.Extended.Export and ImageFormat (ComponentOne WPF chart): SaveImage
// renders the element at its current size and writes it to the stream in the chosen format.
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace C1.WPF.C1Chart.Extended
{
    public enum ImageFormat
    {
        Png,
        Jpeg,
        Bmp,
        Gif,
        Tiff
    }

    public static class Export
    {
        public static void SaveImage(UIElement element, Stream stream, ImageFormat format)
        {
            Size tamanho = element.RenderSize;
            int largura = Math.Max(1, (int)Math.Ceiling(tamanho.Width));
            int altura = Math.Max(1, (int)Math.Ceiling(tamanho.Height));
            RenderTargetBitmap rtb = new RenderTargetBitmap(largura, altura, 96, 96, PixelFormats.Pbgra32);
            rtb.Render(element);
            BitmapEncoder codificador;
            switch (format)
            {
                case ImageFormat.Jpeg: codificador = new JpegBitmapEncoder(); break;
                case ImageFormat.Bmp: codificador = new BmpBitmapEncoder(); break;
                case ImageFormat.Gif: codificador = new GifBitmapEncoder(); break;
                case ImageFormat.Tiff: codificador = new TiffBitmapEncoder(); break;
                default: codificador = new PngBitmapEncoder(); break;
            }
            codificador.Frames.Add(BitmapFrame.Create(rtb));
            codificador.Save(stream);
        }
    }
}
