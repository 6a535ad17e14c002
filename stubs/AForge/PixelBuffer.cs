// Part of the stand-in for AForge.Imaging (AForge.NET): reads and writes the pixel bytes of the
// formats the filters take (8bpp grey, 24bpp RGB, 32bpp RGB/ARGB), in the memory order B, G, R, A.
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace AForge.Imaging
{
    internal sealed class PixelBuffer
    {
        public int Width;
        public int Height;
        public int Stride;
        public int BytesPerPixel;
        public PixelFormat Format;
        public byte[] Data;

        public static bool IsGrey(Bitmap bmp) => bmp.PixelFormat == PixelFormat.Format8bppIndexed;

        public static bool IsColour(Bitmap bmp) =>
            bmp.PixelFormat == PixelFormat.Format24bppRgb ||
            bmp.PixelFormat == PixelFormat.Format32bppRgb ||
            bmp.PixelFormat == PixelFormat.Format32bppArgb ||
            bmp.PixelFormat == PixelFormat.Format32bppPArgb;

        /// <summary>Colour images other than 24/32bpp are first drawn into 24bpp RGB.</summary>
        public static Bitmap AsColour(Bitmap bmp) =>
            IsColour(bmp) ? bmp : Image.Clone(bmp, PixelFormat.Format24bppRgb);

        /// <summary>
        /// The colour filters: a new image where the pixels whose (R, G, B) dentro refuses are black.
        /// </summary>
        public static Bitmap BlackensOutside(Bitmap image, System.Func<byte, byte, byte, bool> dentro)
        {
            Bitmap fonte = AsColour(image);
            PixelBuffer buf = Read(fonte);
            for (int y = 0; y < buf.Height; y++)
                for (int x = 0, i = y * buf.Stride; x < buf.Width; x++, i += buf.BytesPerPixel)
                    if (!dentro(buf.Data[i + 2], buf.Data[i + 1], buf.Data[i]))
                        buf.Data[i + 2] = buf.Data[i + 1] = buf.Data[i] = 0;
            Bitmap saida = buf.ToBitmap(image);
            if (!ReferenceEquals(fonte, image)) fonte.Dispose();
            return saida;
        }

        public static PixelBuffer Read(Bitmap bmp)
        {
            PixelBuffer p = new PixelBuffer
            {
                Width = bmp.Width,
                Height = bmp.Height,
                Format = bmp.PixelFormat,
                BytesPerPixel = System.Drawing.Image.GetPixelFormatSize(bmp.PixelFormat) / 8
            };
            BitmapData bd = bmp.LockBits(new Rectangle(0, 0, p.Width, p.Height), ImageLockMode.ReadOnly, bmp.PixelFormat);
            try
            {
                p.Stride = bd.Stride;
                p.Data = new byte[bd.Stride * p.Height];
                Marshal.Copy(bd.Scan0, p.Data, 0, p.Data.Length);
            }
            finally
            {
                bmp.UnlockBits(bd);
            }
            return p;
        }

        /// <summary>An empty buffer of the same size and format (zero bytes).</summary>
        public PixelBuffer CloneEmpty()
        {
            return new PixelBuffer
            {
                Width = Width, Height = Height, Stride = Stride, BytesPerPixel = BytesPerPixel,
                Format = Format, Data = new byte[Data.Length]
            };
        }

        public PixelBuffer Copy()
        {
            PixelBuffer p = CloneEmpty();
            System.Array.Copy(Data, p.Data, Data.Length);
            return p;
        }

        /// <summary>
        /// A new bitmap holding these bytes. An 8bpp image gets the grey palette (index i = grey i).
        /// </summary>
        public Bitmap ToBitmap(Bitmap resolutionFrom)
        {
            Bitmap bmp = new Bitmap(Width, Height, Format);
            if (resolutionFrom != null && resolutionFrom.HorizontalResolution > 0 && resolutionFrom.VerticalResolution > 0)
                bmp.SetResolution(resolutionFrom.HorizontalResolution, resolutionFrom.VerticalResolution);
            if (Format == PixelFormat.Format8bppIndexed)
                SetGreyPalette(bmp);
            BitmapData bd = bmp.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, Format);
            try
            {
                for (int y = 0; y < Height; y++)
                    Marshal.Copy(Data, y * Stride, bd.Scan0 + y * bd.Stride, System.Math.Min(Stride, bd.Stride));
            }
            finally
            {
                bmp.UnlockBits(bd);
            }
            return bmp;
        }

        public static void SetGreyPalette(Bitmap bmp)
        {
            ColorPalette pal = bmp.Palette;
            for (int i = 0; i < 256; i++)
                pal.Entries[i] = Color.FromArgb(i, i, i);
            bmp.Palette = pal;
        }
    }
}
