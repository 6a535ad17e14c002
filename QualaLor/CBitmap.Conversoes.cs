/*
 * Converts CBitmap images to and from other forms: numeric and boolean arrays, MatrixR, phantom
 * volume slices, bit vectors, GDI+ lock data, WPF image sources and icons. It also builds derived
 * images such as crops, RGB/CMYK/HSI component planes, complements, colour highlighting and
 * pseudocolour, along with adaptive noise filters and Sobel gradient matrices. Loops walk rows
 * with l or i and columns with c or j, but the CBitmap indexer takes (column, row), so each access
 * swaps the order. Derived images and filters write into a new CBitmap or matrix, so the source is
 * read and not changed. The numeric filters build double matrices and hand them to TransLinear to
 * become an image again.
 */
using ArquivosDeDados;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using Point = System.Windows.Point;

namespace QualaLor
{
    public partial class CBitmap
    {
        #region conversoes do CBitmap = (Array, Lista e outras matrizes)
        /// <summary>
        /// Returns an array indexed [row, column], Height × Width. Each cell holds the byte that
        /// ToByte gives for that pixel, so values stay within 0..255.
        /// </summary>
        public double[,] ToArray2DR()
        {
            int Nl = Height;
            int Nc = Width;
            double[,] datar2d = new double[Nl, Nc];
            for (int l = 0; l < Nl; l++)
                for (int c = 0; c < Nc; c++)
                    datar2d[l, c] = ToByte(c, l);
            return datar2d;
        }
        /// <summary>
        /// Builds one MatrixR per path through ToMatrixR, keeping the input order. An empty path
        /// array gives an empty result.
        /// </summary>
        public static MatrixR[] ToArrayMatrixR(string[] strsNomesArquivosEntradaBMP)
        {
            MatrixR[] mtrParcial = new MatrixR[strsNomesArquivosEntradaBMP.Length];
            for (int i = 0; i < mtrParcial.Length; i++)
                mtrParcial[i] = ToMatrixR(strsNomesArquivosEntradaBMP[i]);
            return mtrParcial;
        }
        /// <summary>
        /// Builds a Height × Width mask indexed [row, column]. Only a gray byte of exactly 0
        /// becomes false; every other value, even 1, becomes true.
        /// </summary>
        public bool[,] ToArray2DBit()
        {
            byte valor;
            int nl = Height;
            int nc = Width;
            bool[,] matrizbool2dBori = new bool[nl, nc];
            for (int l = 0; l < nl; l++)
                for (int c = 0; c < nc; c++)
                {
                    valor = ToByte(c, l);
                    matrizbool2dBori[l, c] = valor == 0 ? false : true;
                }
            return matrizbool2dBori;
        }
        /// <summary>
        /// Flattens the gray bytes in row-major order at index l * Width + c. For example, with
        /// Width 4 the pixel at column 1, row 2 lands at index 9. Filling every index assumes
        /// NPIXELS is at least Width × Height.
        /// </summary>
        public byte[] ToArray1DByte()
        {
            byte[] bytearray1dGL = new byte[NPIXELS];
            for (int l = 0; l < Height; l++)
                for (int c = 0; c < Width; c++)
                    bytearray1dGL[l * Width + c] = ToByte(c, l);
            return bytearray1dGL;
        }
        /// <summary>
        /// Uses the same row-major layout as ToArray1DByte, but stores the bytes widened to int.
        /// </summary>
        public int[] ToArray1DInt()
        {
            int[] intArray1dGL = new int[NPIXELS];
            for (int l = 0; l < Height; l++)
                for (int c = 0; c < Width; c++)
                    intArray1dGL[l * Width + c] = ToByte(c, l);
            return intArray1dGL;
        }

        /// <summary>
        /// Uses the same row-major layout as ToArray1DByte, but stores the bytes as double for
        /// numeric work.
        /// </summary>
        public double[] ToArray1DR()
        {
            double[] datar1d = new double[NPIXELS];
            for (int l = 0; l < Height; l++)
                for (int c = 0; c < Width; c++)
                    datar1d[l * Width + c] = ToByte(c, l);
            return datar1d;
        }
        /// <summary>
        /// Extracts a single channel of each pixel into a row-major double array. A, R and G are
        /// tested explicitly, and any other enum value falls through to the blue channel.
        /// </summary>
        public double[] ToArray1DR_CompenenteRGB(EnumRGBA enumCompenenteEntrada)
        {
            double[] datar1d = new double[NPIXELS];
            Color color;
            int index;
            for (int l = 0; l < Height; l++)
            {
                for (int c = 0; c < Width; c++)
                {
                    color = this[c, l];
                    index = (l * Width) + c;
                    if(enumCompenenteEntrada == EnumRGBA.A)
                        datar1d[index] = color.A;
                    else if (enumCompenenteEntrada == EnumRGBA.R)
                        datar1d[index] = color.R;
                    else if (enumCompenenteEntrada == EnumRGBA.G)
                        datar1d[index] = color.G;
                    else
                        datar1d[index] = color.B;
                }
            }
            return datar1d;
        }
        #endregion
        /// <summary>
        /// Loads each path through the CBitmap(string) constructor, and the result has the same
        /// length and order as the input.
        /// </summary>
        public static CBitmap[] ToArrayCBitmap(string[] strsNomesArquivosBMP)
        {
            CBitmap[] vetorCBmp = new CBitmap[strsNomesArquivosBMP.Length];
            for (int i = 0; i < vetorCBmp.Length; i++)
                vetorCBmp[i] = new CBitmap(strsNomesArquivosBMP[i]);
            return vetorCBmp;
        }

        /// <summary>
        /// Builds a Colunas-wide, Linhas-high image from one slice of the RGB phantom. ToColor
        /// takes (slice, row, column), while the output indexer takes (column, row).
        /// </summary>
        public static CBitmap ToCBitmap(int fatia, CFantomaRGB fanrgbEntrada)
        {
            CBitmap cbmpSaida = new CBitmap(fanrgbEntrada.Colunas, fanrgbEntrada.Linhas);
            for (int l = 0; l < fanrgbEntrada.Linhas; l++)
                for (int c = 0; c < fanrgbEntrada.Colunas; c++)
                    cbmpSaida[c, l] = fanrgbEntrada.ToColor(fatia, l, c);
            return cbmpSaida;
        }
        /// <summary>
        /// Turns one slice of the phantom's bytes into a gray image by writing the same byte to R,
        /// G and B.
        /// </summary>
        public static CBitmap ToCBitmap(int fatia, CFantomaSGI fanEntrada)
        {
            CBitmap cbmpSaida = new CBitmap(fanEntrada.Colunas, fanEntrada.Linhas);
            byte byteLido;
            for (int l = 0; l < fanEntrada.Linhas; l++)
            {
                for (int c = 0; c < fanEntrada.Colunas; c++)
                {
                    byteLido = fanEntrada[fatia, l, c];
                    cbmpSaida[c, l] = Color.FromArgb(byteLido, byteLido, byteLido);
                }
            }
            return cbmpSaida;
        }

        /// <summary>
        /// The list holds the same CBitmap references as the array, not copies, so changing an
        /// image through one changes it through the other.
        /// </summary>
        public static List<CBitmap> ToListBitmap(CBitmap[] vtBmpEntrada)
        {
            List<CBitmap> lstListaBitmap = new List<CBitmap>();
            for (int i = 0; i < vtBmpEntrada.Length; i++)
                lstListaBitmap.Add(vtBmpEntrada[i]);
            return lstListaBitmap;
        }
        /// <summary>
        /// Returns a read-only 32bpp ARGB lock on the bitmap built from the slice. The bitmap is
        /// kept alive as long as the data, as CPID.ConverteParaBmpData does.
        /// </summary>
        public static BitmapData ConverteParaBmpData(int fatia, CFantomaRGB fanrgbEntrada)
        {
            CBitmap cbmpLido = ToCBitmap(fatia, fanrgbEntrada);
            Rectangle rect = new Rectangle(0, 0, cbmpLido.Width, cbmpLido.Height);
            // Asking for Format32bppArgb gives 4 bytes per pixel through Scan0, whatever the
            // bitmap's own format. ReadOnly means writes to that buffer are not copied back into
            // the bitmap.
            BitmapData bmpData = cbmpLido.Bmp.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            // Records which Bitmap owns this lock, so the bitmap can be found again through the
            // returned BitmapData for the later UnlockBits.
            CPID.bitmapsDosDadosBloqueados.Add(bmpData, cbmpLido.Bmp);
            return bmpData;
        }

        //BitmapSource
        public static BitmapSource ToBitmapSource(Bitmap bitmap)
        {
            BitmapSource bitmapSaida;
            // GetHbitmap creates a new GDI bitmap handle that belongs to the caller. It is handed
            // to CControles.DeleteObject once WPF has built its own copy of the pixels.
            IntPtr intPtrHandle = bitmap.GetHbitmap();
            BitmapSizeOptions sizeOptions = BitmapSizeOptions.FromEmptyOptions();
            bitmapSaida = Imaging.CreateBitmapSourceFromHBitmap(intPtrHandle, IntPtr.Zero, System.Windows.Int32Rect.Empty, sizeOptions);
            CControles.DeleteObject(intPtrHandle);
            // Freezing makes the BitmapSource immutable, which lets WPF share it across threads,
            // for example when an image is built on a worker thread and shown on the UI thread.
            bitmapSaida.Freeze();            
            return bitmapSaida;
        }
        /// <summary>
        /// Does the same HBITMAP round trip as ToBitmapSource, but returns the source without
        /// freezing it.
        /// </summary>
        public static System.Windows.Media.ImageSource ToImageSource(Bitmap bitmapIcone) 
        {
            IntPtr intPtrHandle = bitmapIcone.GetHbitmap();
            System.Windows.Media.ImageSource imageSaida = Imaging.CreateBitmapSourceFromHBitmap(intPtrHandle, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            CControles.DeleteObject(intPtrHandle);
            return imageSaida;
        }
        public static System.Drawing.Icon ToIconWF(Bitmap bitmapIcone, Size size)
        {
            // The Bitmap(Image, Size) constructor rescales the image to the requested size before
            // the icon handle is taken.
            Bitmap bitmapDimensionado = new Bitmap(bitmapIcone, size);
            IntPtr intPtrHandle = bitmapDimensionado.GetHicon();
            return System.Drawing.Icon.FromHandle(intPtrHandle);
        }
        /// <summary>
        /// Shorthand for ToIconWF with a fixed 32×32 size.
        /// </summary>
        public static System.Drawing.Icon ToIcon32x32WF(Bitmap bitmapIcone)
        { return ToIconWF(bitmapIcone, new Size(32, 32)); }
        /// <summary>
        /// The temporary bitmap is disposed when the using block ends. The returned source was
        /// built from a separate HBITMAP copy, so it does not depend on that bitmap.
        /// </summary>
        public static System.Windows.Media.ImageSource ToImageSource(System.Drawing.Icon icone)
        { using (Bitmap bitmapTemp = icone.ToBitmap()) return ToImageSource(bitmapTemp); }

        public static CBitmap ToCBitmap(MatrixR mtr2dXU)
        {
            // The output is Cols wide and Rows high, and MatrixR is indexed [row, column].
            // Ptr2dMinMax gives the matrix minimum in X and its maximum in Y.
            CBitmap cBmpSaida = new CBitmap(mtr2dXU.Cols, mtr2dXU.Rows);
            Point ptr2dMinMax = mtr2dXU.Ptr2dMinMax();
            byte valor;
            // A matrix whose minimum is exactly 0 and maximum exactly 255 already fits the byte
            // range, so its values are only truncated to byte.
            if (ptr2dMinMax == new Point(0, 255))
            {
                for (int l = 0; l < cBmpSaida.Height; l++)
                    for (int c = 0; c < cBmpSaida.Width; c++)
                    {
                        valor = (byte)mtr2dXU[l, c];
                        cBmpSaida[c, l] = Color.FromArgb(valor, valor, valor);
                    }
            }
            else
            {
                // The anchor points pair the matrix minimum with 0 and the maximum with 255 for
                // CMatematica.InterpolacaoLinear, which stretches the value range onto the gray
                // scale.
                Point ptr2dMinima = new Point(ptr2dMinMax.X, 0);
                Point ptr2dMaxima = new Point(ptr2dMinMax.Y, 255);
                for (int l = 0; l < cBmpSaida.Height; l++)
                    for (int c = 0; c < cBmpSaida.Width; c++)
                    {
                        // A constant matrix has min equal to max, so there is no span to
                        // interpolate over; its single value is cast straight to byte instead.
                        if (ptr2dMinMax.Y != ptr2dMinMax.X)
                            valor = (byte)CMatematica.InterpolacaoLinear(mtr2dXU[l, c], ptr2dMinima, ptr2dMaxima);
                        else
                            valor = (byte)mtr2dXU[l, c];
                        cBmpSaida[c, l] = Color.FromArgb(valor, valor, valor);
                    }
            }
            return cBmpSaida;
        }
        public static CBitmap ToCBitmap(object[,] obj2dEntrada)
        {
            // The minimum and maximum come from CEstatistica.Ptr2dMinMax_Obj, and the image is
            // GetLength(1) wide by GetLength(0) high.
            Point ptr2dMinMax = CEstatistica.Ptr2dMinMax_Obj(obj2dEntrada);
            double vmin = ptr2dMinMax.X;
            double vmax = ptr2dMinMax.Y;
            CBitmap cBmpSaida = new CBitmap(obj2dEntrada.GetLength(1), obj2dEntrada.GetLength(0));
            int iValor;
            int iValorCorrigido;
            Point ptr2dMinima = new Point(vmin, 0);
            Point ptr2dMaxima = new Point(vmax, 255);
            for (int l = 0; l < cBmpSaida.Height; l++)
                for (int c = 0; c < cBmpSaida.Width; c++)
                {
                    // Each cell is read through its ToString form and parsed as int by
                    // CConverteWF.GetValue, so the cell's string form is what gets parsed.
                    iValor = CConverteWF.GetValue<int>(obj2dEntrada[l, c].ToString());
                    iValorCorrigido = (int)CMatematica.InterpolacaoLinear((double)iValor, ptr2dMinima, ptr2dMaxima);
                    // The mapped value is clamped into 0..255 before building the colour, so no
                    // value that escapes the min/max range can exceed the byte range.
                    if (iValorCorrigido > 255)
                        iValorCorrigido = 255;
                    else if (iValorCorrigido < 0)
                        iValorCorrigido = 0;
                    cBmpSaida[c, l] = Color.FromArgb(iValorCorrigido, iValorCorrigido, iValorCorrigido);
                }
            return cBmpSaida;
        }
        public static CBitmap ToCBitmap(byte byteVerdadeiro, byte byteFalso, int NLinhas, System.Collections.BitArray vtbit)
        {
            // Width comes from integer division of the bit count by the row count. For example, 10
            // bits over 3 rows gives 3 columns, and the tenth bit is never read. A row count of 0
            // gives width 0 and avoids dividing by zero.
            int NColunas = NLinhas > 0 ? vtbit.Count / NLinhas : 0;
            CBitmap cbmpSaida = new CBitmap(NColunas, NLinhas);
            byte byteCorCalculada;
            for (int l = 0; l < NLinhas; l++)
                for (int c = 0; c < NColunas; c++)
                {
                    // Bits are read in row-major order, so bit l * NColunas + c becomes the pixel
                    // at column c, row l.
                    byteCorCalculada = vtbit[(l) * NColunas + c] == true ? byteVerdadeiro : byteFalso;
                    cbmpSaida[c, l] = System.Drawing.Color.FromArgb(byteCorCalculada,byteCorCalculada,byteCorCalculada);
                }
            return cbmpSaida;
        }
        public static CBitmap ToCBitmap(byte byteVerdadeiro, byte byteFalso, bool[,] mtbit)
        {
            // Dimensions come straight from the array: dimension 0 gives rows (height) and
            // dimension 1 gives columns (width). Each true cell gets byteVerdadeiro and each false
            // cell gets byteFalso as its gray level.
            int Nlinhas = mtbit.GetLength(0);
            int Ncolunas = mtbit.GetLength(1);
            CBitmap cbmpSaida = new CBitmap(Ncolunas, Nlinhas);
            byte byteCorCalculada;
            for (int l = 0; l < Nlinhas; l++)
                for (int c = 0; c < Ncolunas; c++)
                {
                    byteCorCalculada = mtbit[l, c] == true ? byteVerdadeiro : byteFalso;
                    cbmpSaida[c, l] = System.Drawing.Color.FromArgb(byteCorCalculada,byteCorCalculada,byteCorCalculada);
                }
            return cbmpSaida;
        }
        //ToCBitmap- VisualBMP
        public CBitmap ToCBitmap(EnumVisualBMP enumVisualBMP)
        {
            // Monochromatic makes a gray copy using each pixel's ToByte value. Any other enum
            // value copies the colours pixel for pixel.
            CBitmap cbmpSaida = new CBitmap(Size);
            if (enumVisualBMP == EnumVisualBMP.Monochromatic)
            {
                int i;
                for (int l = 0; l < cbmpSaida.Height; l++)
                    for (int c = 0; c < cbmpSaida.Width; c++)
                    {
                        i = ToByte(c, l);
                        cbmpSaida[c, l] = Color.FromArgb(i, i, i);
                    }
            }
            else
                for (int l = 0; l < cbmpSaida.Height; l++)
                    for (int c = 0; c < cbmpSaida.Width; c++)
                        cbmpSaida[c, l] = this[c, l];
            return cbmpSaida;
        }
        /// <summary>
        /// Maps each boolean voxel of the chosen slice to white (255) when true and black (0) when
        /// false.
        /// </summary>
        public static CBitmap ToCBitmap(int fatia, CFantomaBIN fanbinEntrada)
        {
            CBitmap cbmpSaida = new CBitmap(fanbinEntrada.Colunas, fanbinEntrada.Linhas);
            byte byteLido;
            for (int l = 0; l < cbmpSaida.Height; l++)
                for (int c = 0; c < cbmpSaida.Width; c++)
                {
                    byteLido = (fanbinEntrada[fatia, l, c] == true) ? (byte)255 : (byte)0;
                    cbmpSaida[c, l] = Color.FromArgb(byteLido, byteLido, byteLido);
                }
            return cbmpSaida;
        }

        //Recorte (Corte)
        public CBitmap Corte(Size szi2dSaida)
        {
            CBitmap cbmpSaida = new CBitmap(szi2dSaida);
            // The offset centres the crop, using integer division. For example, cutting a 100-wide
            // image to 60 starts at column 20, so columns 20..79 are copied.
            System.Drawing.Point pt2d = new System.Drawing.Point((Width - cbmpSaida.Width) / 2, (Height - cbmpSaida.Height) / 2);
            int l, c;
            for (int ic = 0; ic < cbmpSaida.Height; ic++)
                for (int jc = 0; jc < cbmpSaida.Width; jc++)
                {
                    l = pt2d.Y + ic;
                    // Rows and columns that run past the bottom or right edge are clamped to the
                    // last row or column, which repeats the edge pixels there.
                    if (l >= Height) l = Height - 1;
                    c = pt2d.X + jc;
                    if (c >= Width) c = Width - 1;
                    cbmpSaida[jc, ic] = this[c, l];
                }
            return cbmpSaida;
        }
        public double[,] CortaMtr2d(int jcoluna, int ilinha, Point ptr2dViz)
        {
            int i, j;
            // Half sizes are truncated, so a 3×3 request gives half 1 and a true 3×3 window, while
            // a 4×4 request gives half 2 and a 5×5 window. X sets the horizontal extent and Y the
            // vertical one.
            int hmetade = (int)(0.5 * ptr2dViz.X);
            int vmetade = (int)(0.5 * ptr2dViz.Y);
            int nLinhas = Height;
            int nColunas = Width;
            int imin, imax;
            int jmin, jmax;
            // Near the borders AjustaMinMax clips the window, so it shrinks. For example, a 3×3
            // request at pixel (0,0) returns a 2×2 matrix of rows 0..1 and columns 0..1.
            AjustaMinMax(ilinha, vmetade, nLinhas, out imin, out imax);
            AjustaMinMax(jcoluna, hmetade, nColunas, out jmin, out jmax);
            double[,] m = new double[(imax - imin + 1), (jmax - jmin + 1)];
            for (i = imin; i <= imax; i++)
                for (j = jmin; j <= jmax; j++)
                    m[i - imin, j - jmin] = CConverteWF.ToByte(this[j, i]);
            return m;
        }
        public CBitmap CortaArea_Plh(Planilha plh)
        {
            // Crops the rectangle stored in the sheet's retCorte field.
            return CortaArea(plh.retCorte);
        }
        public CBitmap CortaArea(Rectangle ret)
        {
            int x, y;
            // Output has the rectangle's size. Source coordinates beyond the bottom or right edge
            // are clamped to the last row or column, so the edge pixels repeat.
            CBitmap cBmpArea = new CBitmap(ret.Size);
            for (int i = 0; i < cBmpArea.Height; i++)
                for (int j = 0; j < cBmpArea.Width; j++)
                {
                    y = ret.Y + i;
                    if (y >= Height) y = Height - 1;
                    x = ret.X + j;
                    if (x >= Width) x = Width - 1;
                    cBmpArea[j, i] = this[x, y];
                }
            return cBmpArea;
        }

        //Todas as fatias e componentes
        public CBitmap[] CriaImagensComponentesRGB()
        {
            // Index 0 receives the red channel, 1 the green and 2 the blue, each as a gray image
            // of the same size as the source.
            CBitmap[] vcbmpSaida = new CBitmap[3];
            for (int i = 0; i < vcbmpSaida.Length; i++)
                vcbmpSaida[i] = new CBitmap(Size);
            for (int l = 0; l < Height; l++)
            {
                for (int c = 0; c < Width; c++)
                {
                    Color color = this[c, l];
                    vcbmpSaida[0][c, l] = Color.FromArgb(color.R, color.R, color.R);
                    vcbmpSaida[1][c, l] = Color.FromArgb(color.G, color.G, color.G);
                    vcbmpSaida[2][c, l] = Color.FromArgb(color.B, color.B, color.B);
                }
            }
            return vcbmpSaida;
        }
        /// <summary>
        /// Static form of the instance method, for callers that hold the bitmap as an argument.
        /// </summary>
        public static CBitmap[] CriaImagensComponentesRGB(CBitmap cbmpEntrada)
        { return cbmpEntrada.CriaImagensComponentesRGB(); }
       
        public CBitmap CriaImagemDestaqueCompenteRGB(bool bUsandoCubo, Planilha plh)
        {
            CLinhaWF linecorReferencia = plh.listaSaida[0] as CLinhaWF;
            Color corReferencia = RgbColor.ToColor(linecorReferencia, 1, 2, 3);
            linecorReferencia = plh.listaSaida[1] as CLinhaWF;
            Color corSubstituta = RgbColor.ToColor(linecorReferencia, 1, 2, 3);
            linecorReferencia = plh.listaSaida[2] as CLinhaWF;
            byte diferencaRaio = Convert.ToByte(linecorReferencia[1]);
            CBitmap cbmpSaida = new CBitmap(Size);
            // The cube test uses half the tolerance, truncated, per channel. A tolerance of 21
            // gives 10, so a pixel is kept only if R, G and B each lie within 10 of the reference.
            Color color; byte bMetade = (byte)(0.5 * diferencaRaio);
            double dDist;
            for (int l = 0; l < cbmpSaida.Height; l++)
            {
                for (int c = 0; c < cbmpSaida.Width; c++)
                {
                    color = this[c, l];
                    if (bUsandoCubo)
                    {
                        // Pixels outside the cube around the reference colour are replaced by the
                        // substitute colour, and pixels inside keep their original colour.
                        if (!((Math.Abs(color.R - corReferencia.R) <= bMetade) &&
                              (Math.Abs(color.G - corReferencia.G) <= bMetade) &&
                              (Math.Abs(color.B - corReferencia.B) <= bMetade)))
                            color = corSubstituta;
                    }
                    else
                    {
                        // Squared distance is compared with the squared tolerance, which avoids a
                        // square root. For example, reference (100,100,100) and pixel
                        // (110,110,110) give 300, which is below 400 for a tolerance of 20, so the
                        // pixel is kept.
                        dDist = (Math.Pow(color.R - corReferencia.R, 2) +
                                 Math.Pow(color.G - corReferencia.G, 2) +
                                 Math.Pow(color.B - corReferencia.B, 2));
                        if (dDist > Math.Pow(diferencaRaio, 2))
                            color = corSubstituta;
                    }
                    cbmpSaida[c, l] = color;
                }
            }
            return cbmpSaida;
        }

        //Cria imagens- FOTOGRAFIAS
        public static CBitmap[] CriaImagens(string[] strsNomesCompletosBMP)
        {
            // Loads each path in order into an array of the same length as the input. The index
            // advances only after a slot is stored.
            CBitmap[] vetorbmp = new CBitmap[strsNomesCompletosBMP.Length];
            int idbmp = 0;
            while (idbmp < vetorbmp.Length)
            {
                CBitmap btmp = new CBitmap(strsNomesCompletosBMP[idbmp]);
                if (btmp != null) vetorbmp[idbmp++] = btmp;
            }
            return vetorbmp;
        }

        //Cria Imagens CMYK = Ciano, Magenta, Amarelo & Preto
        public static CBitmap[] CriaImagensComponentesCMYK(CBitmap cbmpEntrada)
        {
            // Produces four gray planes from RgbColor.ToArray1DByte_CMYK, in the order cyan,
            // magenta, yellow and black, matching indexes 0..3 of the byte array it returns.
            CBitmap[] vt = new CBitmap[4];
            Color color;
            byte[] cmyk;
            byte C, M, Y, K;
            for (int i = 0; i < vt.Length; i++)
                vt[i] = new CBitmap(cbmpEntrada.Size);
            for (int l = 0; l < cbmpEntrada.Height; l++)
            {
                for (int c = 0; c < cbmpEntrada.Width; c++)
                {
                    color = cbmpEntrada[c, l];
                    cmyk = RgbColor.ToArray1DByte_CMYK(color);
                    C = cmyk[0];
                    M = cmyk[1];
                    Y = cmyk[2];
                    K = cmyk[3];
                    vt[0][c, l] = Color.FromArgb(C, C, C);
                    vt[1][c, l] = Color.FromArgb(M, M, M);
                    vt[2][c, l] = Color.FromArgb(Y, Y, Y);
                    vt[3][c, l] = Color.FromArgb(K, K, K);
                }
            }
            return vt;
        }
        //Cria Imagens COMPLEMENTARES RGB e HSI
        public CBitmap CriaImagemComplementarRGB()
        {
            // Each channel becomes 255 minus itself, so (10,200,255) becomes (245,55,0). FromArgb
            // with three arguments sets alpha to 255.
            CBitmap cbmpSaida = new CBitmap(Size);
            Color color;
            for (int l = 0; l < Height; l++)
            {
                for (int c = 0; c < Width; c++)
                {
                    color = this[c, l];
                    cbmpSaida[c, l] = Color.FromArgb((255 - color.R), (255 - color.G), (255 - color.B));
                }
            }
            return cbmpSaida;
        }
        public CBitmap CriaImagemComplementarHSI()
        {
            CBitmap cbmpSaida = new CBitmap(Size);
            byte[] vt;
            byte H, S, I;
            // Hue, saturation and intensity come as bytes from ToArray1DByte_HSI. The output image
            // stores them directly in its R, G and B channels rather than converting back to RGB.
            byte bMaximo = 255, bMedio = 128;
            for (int l = 0; l < Height; l++)
            {
                for (int c = 0; c < Width; c++)
                {
                    vt = ToArray1DByte_HSI(c, l);
                    // Shifts hue by half the 0..255 circle using integer arithmetic. For example,
                    // 64 becomes 64 * 127 / 128 + 128 = 63 + 128 = 191, and 200 becomes 128 * 72 /
                    // 127 = 72. Saturation is kept, and intensity is inverted as 255 minus I.
                    if (vt[0] < bMedio)
                        H = (byte)((vt[0] * (bMaximo - bMedio) / bMedio) + bMedio);
                    else
                        H = (byte)(bMedio * (vt[0] - bMedio) / (bMaximo - bMedio));
                    S = vt[1];
                    I = (byte)(bMaximo - vt[2]);
                    cbmpSaida[c, l] = Color.FromArgb(H, S, I);
                }
            }
            return cbmpSaida;
        }

        //Cria Imagens HSI = Matiz (HUE), Saturacao e Luminancia
        public CBitmap[] CriaImagensComponentesHSI()
        {
            // Three gray planes hold hue, saturation and brightness, in that order, each scaled to
            // 0..255.
            CBitmap[] vt = new CBitmap[3];
            Color color;
            int H, S, I;
            for (int i = 0; i < vt.Length; i++)
                vt[i] = new CBitmap(Size);           
            for (int l = 0; l < Height; l++)
            {
                for (int c = 0; c < Width; c++)
                {
                    color = this[c, l];
                    // GetHue returns degrees from 0 up to 360, so 180 scales to 127 after
                    // truncation. Saturation and brightness run from 0 to 1 and are multiplied by
                    // 255. GDI+ brightness is the HSL lightness, the mean of the largest and
                    // smallest channel.
                    H = (int)(color.GetHue() * 255 / 360);
                    S = (int)(color.GetSaturation() * 255);
                    I = (int)(color.GetBrightness() * 255);
                    vt[0][c, l] = Color.FromArgb(H, H, H);
                    vt[1][c, l] = Color.FromArgb(S, S, S);
                    vt[2][c, l] = Color.FromArgb(I, I, I);
                }
            }
            return vt;
        }
        public static CBitmap[] CriaImagensComponentesHSI(CBitmap cbmpEntrada)
        { return cbmpEntrada.CriaImagensComponentesHSI(); }

        public static CBitmap CriaEInicia(Point3D ptr3dLarguraAlturaId)
        {
            // The Point3D packs the width in X, the height in Y and the gray fill level in Z. For
            // example, (640,480,255) gives a white 640×480 image.
            int Larg = (int)ptr3dLarguraAlturaId.X;
            int Alt = (int)ptr3dLarguraAlturaId.Y;
            byte bByte = (byte)ptr3dLarguraAlturaId.Z;
            CBitmap cbmp = new CBitmap(Larg, Alt);           
            for (int l = 0; l < cbmp.Height; l++)
                for (int c = 0; c < cbmp.Width; c++)
                    cbmp[c, l] = Color.FromArgb(bByte, bByte, bByte);
            return cbmp;
        }
        public static CBitmap CriaEInicia(Point ptr2dLarguraAltura, EnumProjecaoDeImagem enumProjecaoImagemCorFundo)
        {
            // The background is 0 when the enum's string form contains CStringMistas.strZero, and
            // 255 otherwise.
            int idParcial = CStringWF.ToString(enumProjecaoImagemCorFundo).Contains(CStringMistas.strZero) ? 0 : 255;
            return CriaEInicia(new Point3D(ptr2dLarguraAltura.X, ptr2dLarguraAltura.Y, idParcial));
        }

        public static CBitmap CriaEInicia(Point3D ptr3dLarguraAlturaId, PixelFormat pixelFormat)
        {
            //pixelFormat: é um formato imposto
            int Larg = (int)ptr3dLarguraAlturaId.X;
            int Alt = (int)ptr3dLarguraAlturaId.Y;
            byte bByte = (byte)ptr3dLarguraAlturaId.Z;
            CBitmap cbmp = new CBitmap(Larg, Alt, pixelFormat);
            
            for (int l = 0; l < cbmp.Height; l++)
                for (int c = 0; c < cbmp.Width; c++)
                    cbmp[c, l] = Color.FromArgb(bByte, bByte, bByte);
            return cbmp;
        }
        public CBitmap CriaEProcessaBMP_PseudoColorida()
        {
            // Pseudocolour picks a colour from the system table by 255 minus the gray value, so
            // gray 0 takes entry 255 and gray 255 takes entry 0. The table must therefore have at
            // least 256 entries.
            VtCores vtCores = RgbColor.TabelaCoresSistema();
            CBitmap cbmpSaida = new CBitmap(Size);
            int i;
            for (int l = 0; l < cbmpSaida.Height; l++)
                for (int c = 0; c < cbmpSaida.Width; c++)
                {
                    i = ToByte(c, l);
                    cbmpSaida[c, l] = vtCores[255 - i];
                }
            return cbmpSaida;
        }

        public static CBitmap CriaEFixaFormat24bppRgb(string strNomeArquivoImagem)
        {
            CBitmap cbmpSaidaFormat24bppRgb = new CBitmap(strNomeArquivoImagem);
            // Images already in 24bpp RGB are returned as loaded. Otherwise they are cloned into
            // that format with AForge, and the loaded image is disposed before a clone of the
            // converted image is returned.
            if (cbmpSaidaFormat24bppRgb.PixelFormat != PixelFormat.Format24bppRgb)
            {
                CBitmap cbmpParcial = new CBitmap(AForge.Imaging.Image.Clone(cbmpSaidaFormat24bppRgb.Bmp, PixelFormat.Format24bppRgb));
                cbmpSaidaFormat24bppRgb.Dispose();
                cbmpSaidaFormat24bppRgb = cbmpParcial.Clone();
            }
            return cbmpSaidaFormat24bppRgb;
        }

        public CBitmap FiltroAdaptavelMedianas_FclfPt2(FormaCLF fclf)
        {
            // The form gives the largest window size in X and the number of passes in Y. Each pass
            // filters the previous pass's output, and zero passes return a plain clone.
            Point ptr2dMedEi = fclf.ToPointWPF();
            int N = (int)ptr2dMedEi.Y;
            double dimMaxCorte = ptr2dMedEi.X;
            CBitmap cbmpSaida = Clone();
            for (int k = 0; k < N; k++)
                cbmpSaida = cbmpSaida.FiltroAdaptavelMedianas(dimMaxCorte);
            return cbmpSaida;
        }      
        public CBitmap FiltroAdaptavelMedianas(double dimMax)
        {
            int difmin, difmax;
            int Zmin, Zmax, Zmed, Vij;
            double[,] mtZij;
            bool bGanhou;
            // Windows are read from cbmpSaida while it is being written, so pixels already
            // filtered in earlier rows and columns feed the windows of later pixels.
            CBitmap cbmpSaida = Clone();
            // The toggle is declared outside the pixel loops, so the alternation between growing
            // width and growing height carries over from one pixel to the next.
            bool bAltura = true;
            for (int i = 0; i < Height; i++)
                for (int j = 0; j < Width; j++)
                {
                    Vij = CConverteWF.ToByte(cbmpSaida[j, i]);
                    Point ptr2dViz = new Point(3, 3);
                    while (true)
                    {
                        mtZij = cbmpSaida.CortaMtr2d(j, i, ptr2dViz);
                        // A window of identical values leaves the pixel as it is.
                        bGanhou = CMatematica.MatrizComElementosIguais(mtZij);
                        if (bGanhou)
                        {
                            Zmed = Vij;
                            break;
                        }
                        Zmed = (int)CEstatistica.Mediana(mtZij);
                        // When the median equals the pixel, the pixel is kept and the window stops
                        // growing.
                        if (Vij == Zmed)
                        {
                            Vij = Zmed;
                            break;
                        }
                        Zmin = (int)CEstatistica.Minimo(mtZij);
                        Zmax = (int)CEstatistica.Maximo(mtZij);
                        difmin = Zmed - Zmin;
                        difmax = Zmed - Zmax;
                        // When the median lies strictly between the window minimum and maximum,
                        // the pixel is kept if it also lies strictly between them; otherwise it is
                        // replaced by the median.
                        if ((difmin > 0) && (difmax < 0))
                        {
                            int difparcial1 = Vij - Zmin;
                            int difparcial2 = Vij - Zmax;
                            Vij = ((difparcial1 > 0) && (difparcial2 < 0)) ? Vij : Zmed;
                            break;
                        }
                        // Growth stops only once both window dimensions exceed dimMax, and then
                        // the median is used. With dimMax 7 and the toggle on width, the window
                        // grows 3×3, 5×3, 5×5, 7×5, 7×7, 9×7 and 9×9, where it stops.
                        if ((ptr2dViz.X > dimMax) && (ptr2dViz.Y > dimMax))
                        {
                            Zmed = (int)CEstatistica.Mediana(mtZij);
                            Vij = Zmed;
                            break;
                        }
                        if (bAltura)
                        {
                            ptr2dViz.X += 2; bAltura = false;
                        }
                        else
                        {
                            ptr2dViz.Y += 2; bAltura = true;
                        }
                    }
                    cbmpSaida[j, i] = Color.FromArgb(Vij, Vij, Vij);
                }
            return cbmpSaida;
        }
        public static void AjustaMinMax(int xatual, int xmetade, int dimensaoBmp, out int xmin, out int xmax)
        {
            // Clamps the range to 0..dimensaoBmp - 1. For example, position 1 with half 2 in a
            // dimension of 10 gives 0..3, and position 2 with half 2 in a dimension of 3 gives
            // 0..2.
            xmin = xatual - xmetade; if (xmin < 0) xmin = 0;
            xmax = xatual + xmetade; if (xmax > (dimensaoBmp - 1)) xmax = (dimensaoBmp - 1);
        }

        public CBitmap FiltroAdaptavelMedias_FclfPt3(FormaCLF fclf)
        {
            Point3D vg = fclf.ToPoint3D();
            // The window size comes from CPointCollection.ToPointWPF applied to the point's
            // components, and the noise level is its Z.
            Point ptr2dRaioNEi = CPointCollection.ToPointWPF(vg, 1, 2);
            double NEi = vg.Z;
            int valorpixel;
            int imax = 255;
            double dSig, dSig2;
            double ENEi2 = Math.Pow(NEi, 2);
            double[,] mtrfr = new double[Height, Width];
            double[,] mtrZij;
            int N_Linhas = Height, N_Colunas = Width;
            for (int i = 0; i < N_Linhas; i++)
                for (int j = 0; j < N_Colunas; j++)
                {
                    mtrZij = CortaMtr2d(j, i, ptr2dRaioNEi);
                    valorpixel = ToByte(j, i);
                    double dmedia = CEstatistica.Media(mtrZij);
                    dSig = Math.Pow(CEstatistica.DesvioPadraoMedia(mtrZij), 2);
                    // The gain is the noise variance over the local variance, capped at 1. A zero
                    // local deviation sets it to 255, and because the centre pixel lies in its own
                    // window, such a constant window has a mean equal to the pixel, so the output
                    // stays equal to it.
                    if (dSig != 0)
                        dSig2 = ((ENEi2 > dSig) ? 1 : (ENEi2 / dSig));
                    else
                        dSig2 = imax;
                    // Pulls the pixel toward the local mean by the gain. With noise 10 (variance
                    // 100), local variance 400, pixel 200 and mean 160, the gain is 0.25 and the
                    // output is 200 - 0.25 × 40 = 190.
                    mtrfr[i, j] = valorpixel - dSig2 * (valorpixel - dmedia);
                }
            return TransLinear(mtrfr);
        }
 
        public CBitmap FiltroAdaptavelMMSE_FclfPt3(FormaCLF fclf)
        {
            int nLinhas = Height, nColunas = Width;
            Point3D ptr3dClBk = fclf.ToPoint3D();
            // X is the square window side, Y the noise level and Z the number of cycles. The half
            // width is (X - 1) / 2, so a side of 5 covers offsets -2..2.
            int iDimXYFatiaVetor = (int)ptr3dClBk.X;
            int varCiclos = (int)ptr3dClBk.Z;
            double NEi = ptr3dClBk.Y;
            double ENEi2 = Math.Pow(NEi, 2);
            MatrixR vetor = ToMatrixR();
            MatrixR vetaux = new MatrixR(nLinhas, nColunas);
            MatrixR mtrUXY = new MatrixR(iDimXYFatiaVetor, iDimXYFatiaVetor);
            int ivai, jvaj, itau, jtau;
            float varMIJ, varSIJ, Dij;
            int iXYmetade = (iDimXYFatiaVetor - 1) / 2;
            for (int ik = 1; ik <= varCiclos; ik++)
            {
                // From the second cycle on, the previous cycle's output becomes the input, so the
                // cycles are chained.
                if (ik != 1)
                    for (ivai = 0; ivai < nLinhas; ivai++)
                        for (jvaj = 0; jvaj < nColunas; jvaj++)
                            vetor[ivai, jvaj] = vetaux[ivai, jvaj];
                // Only pixels at least half a window from every border are processed, so vetaux
                // entries in that border band are never written by this loop.
                for (ivai = iXYmetade; ivai < nLinhas - iXYmetade; ivai++)
                    for (jvaj = iXYmetade; jvaj < nColunas - iXYmetade; jvaj++)
                    {
                        float somaeAmostrasdaFatia = 0;
                        float somampow_2_deAmostrasdaFatia = 0;
                        for (itau = -iXYmetade; itau <= iXYmetade; itau++)
                            for (jtau = -iXYmetade; jtau <= iXYmetade; jtau++)
                            {
                                varMIJ = (float)vetor[ivai + itau, jvaj + jtau];
                                // mtrUXY receives a copy of the current window for Media and
                                // Mediana. Every entry is overwritten for each pixel, so no stale
                                // values remain from the previous pixel.
                                mtrUXY[iXYmetade + itau, iXYmetade + jtau] = varMIJ;
                                somaeAmostrasdaFatia = somaeAmostrasdaFatia + varMIJ;
                                somampow_2_deAmostrasdaFatia = somampow_2_deAmostrasdaFatia + varMIJ * varMIJ;
                            }
                        varMIJ = somaeAmostrasdaFatia / (iDimXYFatiaVetor * iDimXYFatiaVetor);
                        // Local variance is the mean of the squares minus the square of the mean,
                        // both computed in float.
                        varSIJ = somampow_2_deAmostrasdaFatia / (iDimXYFatiaVetor * iDimXYFatiaVetor) - varMIJ * varMIJ;
                        // The blend weight is 0.5 plus the noise-to-local-variance ratio, capped
                        // at 1. Noise variance 25 against local variance 100 gives 0.75, and with
                        // pixel 120 and mean 100 the result is 0.25 × 120 + 0.75 × 100 = 105.
                        Dij = (float)(0.5 + (ENEi2 / varSIJ));
                        if (Dij > 1) Dij = 1;
                        // With a non-negative noise variance, the weight falls below 0.5, sending
                        // the pixel to the window median, only when the computed variance is
                        // negative.
                        if (Dij >= 0.5)
                        {
                            double dmedia = CEstatistica.Media(mtrUXY);
                            vetaux[ivai, jvaj] = (1 - Dij) * vetor[ivai, jvaj] + Dij * dmedia;
                        }
                        else
                            vetaux[ivai, jvaj] = CEstatistica.Mediana(mtrUXY);
                    }
            }
            return TransLinear(vetaux);
        }
       
        public CBitmap FiltroAdaptavelDifusaoAnisotropica_FclfPt3(FormaCLF fclf)
        {
            //inicio do bloco especial
            int nLinhas = Height, nColunas = Width;
            Point3D ptr3dCmL = fclf.ToPoint3D();
            // X is the conduction constant, Y the step size applied to the summed fluxes, and Z
            // the number of cycles, each chained to the previous one's output.
            double cval = (double)ptr3dCmL.X;
            double lag = (double)ptr3dCmL.Y;
            int varCiclos = (int)ptr3dCmL.Z;
            MatrixR vetor = ToMatrixR();
            MatrixR vetaux = new MatrixR(nLinhas, nColunas);
            for (int ik = 1; ik <= varCiclos; ik++)
            {
                if (ik != 1)
                    for (int i = 0; i < nLinhas; i++)
                        for (int j = 0; j < nColunas; j++)
                            vetor[i, j] = vetaux[i, j];
                //fim do bloco especial
                for (int i = 1; i < nLinhas - 1; i++)
                    for (int j = 1; j < nColunas - 1; j++)
                    {
                        float dn = (float)(vetor[i, j] - vetor[i - 1, j]);//dn = norte
                        float ds = (float)(vetor[i + 1, j] - vetor[i, j]);//Vi+1,j - vij //ds = sul
                        float dl = (float)(vetor[i, j] - vetor[i, j - 1]);//dl = esquerda
                        float dr = (float)(vetor[i, j + 1] - vetor[i, j]);//Vi,j+1 - vij //dr = direita
                        // Each difference is damped by exp(-c·d²), so strong edges barely diffuse.
                        // With c = 0.01, a step of 10 keeps exp(-1)·10 ≈ 3.68, while a step of 30
                        // keeps only exp(-9)·30 ≈ 0.0037.
                        dn = (float)(Math.Exp((-1) * dn * dn * cval) * dn);
                        ds = (float)(Math.Exp((-1) * ds * ds * cval) * ds);
                        dl = (float)(Math.Exp((-1) * dl * dl * cval) * dl);
                        dr = (float)(Math.Exp((-1) * dr * dr * cval) * dr);
                        // Adds the net flux, south minus north plus right minus left, scaled by
                        // the step, to the current value. This is one explicit diffusion step.
                        vetaux[i, j] = vetor[i, j] + lag * (ds - dn + dr - dl);//vetaux = saida
                    }
            }
            return TransLinear(vetaux);
        }

        public CBitmap FiltroMPRF_Fclf(FormaCLF fclf)
        {
            // The form supplies a single correction factor that weights the vertical neighbours.
            double dParametroCorrecaoMPRF = fclf.ToDouble();
            int sup, inf;
            double[,] matrizbmpfr2d = new double[Height, Width];
            for (int l = 0; l < Height; l++)
                for (int c = 0; c < Width; c++)
                {
                    matrizbmpfr2d[l, c] = ToByte(c, l);
                    // Only rows that have both a row above and a row below are corrected, so the
                    // first and last rows keep their gray values. For example, factor 0.25, value
                    // 100 and neighbours 80 and 120 give 100 - 50 = 50 before TransLinear rescales
                    // the matrix.
                    if ((l > 0) & (l < Height - 1))
                    {
                        sup = CConverteWF.ToByte(this[c, l + 1]);
                        inf = CConverteWF.ToByte(this[c, l - 1]);
                        matrizbmpfr2d[l, c] = matrizbmpfr2d[l, c] - (sup + inf) * dParametroCorrecaoMPRF;
                    }
                }
            return TransLinear(matrizbmpfr2d);
        }

        //Matrizes parciais CALCULADAS nos filtros
        public MatrixR MatrizSobel2D()
        {
            // The copy is two pixels larger in each dimension, and Adiciona places this image at
            // offset (1,1). Every original pixel then has a full 3×3 neighbourhood within the
            // padded copy.
            CBitmap cBmpCopia1 = new CBitmap(this, new Size(Width + 2, Height + 2));
            CBitmap cBmpCopia2 = Adiciona(new System.Drawing.Point(1, 1), cBmpCopia1, this);

            int l_Sobel_Inferior, l_Sobel_Superior, c_Sobel_Direita, c_Sobel_Esquerda;
            int nLinhas = Height, nColunas = Width;

            MatrixR mtrPartialHorizontal = new MatrixR(nLinhas, nColunas);
            MatrixR mtrPartialVertical = new MatrixR(nLinhas, nColunas);

            int sj, si;
            double[,] mtrOriginal = new double[3, 3];

            //Sobel Horizontal 3x3Array2d
            double[,] mtrMascaras_3x3Horizontal = Matrix_DE.Sobel3x3Horizontal;

            //Sobel Vertical 3x3Array2d
            double[,] mtrMascaras_3x3Vertical = Matrix_DE.Sobel3x3Vertical;

            // Looping over the interior of the padded image visits each original pixel once. The
            // padded position (i, j) corresponds to original row i - 1 and column j - 1, which is
            // where results are stored.
            for (int i = 1; i < cBmpCopia2.Height - 1; i++)
            {
                l_Sobel_Superior = i - 1;
                l_Sobel_Inferior = i + 1;
                for (int j = 1; j < cBmpCopia2.Width - 1; j++)
                {
                    c_Sobel_Esquerda = j - 1;
                    c_Sobel_Direita = j + 1;
                    for (int k = l_Sobel_Superior; k <= l_Sobel_Inferior; k++)
                        for (int l = c_Sobel_Esquerda; l <= c_Sobel_Direita; l++)
                        {
                            sj = k - l_Sobel_Superior;
                            si = l - c_Sobel_Esquerda;
                            // Fills the 3×3 window indexed [row, column] with gray bytes from the
                            // padded copy.
                            mtrOriginal[sj, si] = CConverteWF.ToByte(cBmpCopia2[l, k]);
                        }
                    mtrPartialHorizontal[l_Sobel_Superior, c_Sobel_Esquerda] = Math.Abs(CEstatistica.Convolucao(mtrMascaras_3x3Horizontal, mtrOriginal));
                    mtrPartialVertical[l_Sobel_Superior, c_Sobel_Esquerda] = Math.Abs(CEstatistica.Convolucao(mtrMascaras_3x3Vertical, mtrOriginal));
                }
            }
            // Sums the absolute horizontal and vertical responses to give the edge magnitude for
            // each pixel.
            MatrixR mtrSaida = mtrPartialHorizontal + mtrPartialVertical;
            return mtrSaida;
        }
       
        public MatrixR[] Array1D_MatrizesDerivadasParciaisSobelRGB()
        {
            int intFatia = 1;//fatia: j,i +- 1
            // Pads by one pixel on every side as MatrizSobel2D does, so an original pixel (c, l)
            // sits at (c + 1, l + 1) in the padded copy.
            CBitmap bmpSize = new CBitmap(this, new Size(Width + (2 * intFatia), Height + (2 * intFatia)));//bmpSize possui margem 1 a mais
            CBitmap bmpSaidaCompletoComBordas = Adiciona(new System.Drawing.Point(intFatia, intFatia), bmpSize, this);//bmp+m
            
            int grad_HInferior, grad_HSuperior, grad_VDireita, grad_VEsquerda;
            // Entries 0 and 1 hold the horizontal and vertical responses of red, 2 and 3 those of
            // green, and 4 and 5 those of blue.
            MatrixR[] vtSobel = new MatrixR[6];

            double[,] mtrHoriz, mtrVert, mtrB;
            int l_, c_;
            Color color;
            
            for (int i = 0; i < vtSobel.Length; i++)
                vtSobel[i] = new MatrixR(Height, Width);//aloca a Array1Derivada            
            mtrHoriz = new double[3, 3];
            mtrVert = new double[3, 3];
            mtrB = new double[3, 3];
            double[,] mtrSobelHorizontal = Matrix_DE.Sobel3x3Horizontal;
            double[,] mtrSobelVertical = Matrix_DE.Sobel3x3Vertical;
            for (int ii = 0; ii < vtSobel.Length; ii++)
                for (int l = 0; l < Height; l++)
                {
                    grad_HInferior = l - intFatia;
                    grad_HSuperior = l + intFatia;
                    for (int c = 0; c < Width; c++)
                    {
                        grad_VEsquerda = c - intFatia;
                        grad_VDireita = c + intFatia;
                        for (int k = grad_HInferior; k <= grad_HSuperior; k++)
                            for (int pp = grad_VEsquerda; pp <= grad_VDireita; pp++) 
                            {
                                l_ = k - grad_HInferior;
                                c_ = pp - grad_VEsquerda;
                                //considerando R, G and B como entrada, calcula todos as Mtr2d
                                color = bmpSaidaCompletoComBordas[pp + intFatia, k + intFatia];
                                // Despite the names, mtrHoriz holds the red window, mtrVert the
                                // green window and mtrB the blue window.
                                mtrHoriz[l_, c_] = color.R;
                                mtrVert[l_, c_] = color.G;
                                mtrB[l_, c_] = color.B;
                            }                    
                        // Each channel window is convolved with both Sobel masks, and the absolute
                        // response is stored at the original pixel position.
                        vtSobel[0][l, c] = Math.Abs(CEstatistica.Convolucao(mtrSobelHorizontal, mtrHoriz));
                        vtSobel[1][l, c] = Math.Abs(CEstatistica.Convolucao(mtrSobelVertical, mtrHoriz));
                        vtSobel[2][l, c] = Math.Abs(CEstatistica.Convolucao(mtrSobelHorizontal, mtrVert));
                        vtSobel[3][l, c] = Math.Abs(CEstatistica.Convolucao(mtrSobelVertical, mtrVert));
                        vtSobel[4][l, c] = Math.Abs(CEstatistica.Convolucao(mtrSobelHorizontal, mtrB));
                        vtSobel[5][l, c] = Math.Abs(CEstatistica.Convolucao(mtrSobelVertical, mtrB));
                    }
                }
            return vtSobel;
        }
    }
}
