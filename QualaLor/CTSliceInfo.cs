using System;
using System.Xml.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace QualaLor
{
    /// <summary>
    /// One CT slice: the header read by DicomFile (or IOD) and the file it came from. The pixels of
    /// the first frame are turned into a BGRA image, 4 bytes per pixel, rows top-down. Grey data
    /// (8 or 16 bits) go through Rescale Slope and Intercept and then through the header's window
    /// (the first Window Center and Width), or, without a window, from their minimum (black) to
    /// their maximum (white); MONOCHROME1 is inverted. Colour data (3 samples of 8 bits) are copied.
    /// </summary>
    public class CTSliceInfo
    {
        private readonly XDocument xdocCabecalho;
        private readonly string strNomeArquivo;
        private readonly int linhas, colunas, bitsAllocated, bitsStored, samplesPerPixel, planarConfiguration;
        private readonly bool bSinal, bLittleEndian, bMonochrome1;
        private readonly double rescaleSlope, rescaleIntercept, windowCenter, windowWidth;

        public CTSliceInfo(XDocument theXDocument, string theFileName)
        {
            xdocCabecalho = theXDocument;
            strNomeArquivo = theFileName;
            XElement raiz = theXDocument.Root;
            linhas = DicomFile.ValorInteiro(raiz, "(0028,0010)", 0);
            colunas = DicomFile.ValorInteiro(raiz, "(0028,0011)", 0);
            bitsAllocated = DicomFile.ValorInteiro(raiz, "(0028,0100)", 16);
            bitsStored = DicomFile.ValorInteiro(raiz, "(0028,0101)", bitsAllocated);
            samplesPerPixel = DicomFile.ValorInteiro(raiz, "(0028,0002)", 1);
            planarConfiguration = DicomFile.ValorInteiro(raiz, "(0028,0006)", 0);
            bSinal = DicomFile.ValorInteiro(raiz, "(0028,0103)", 0) == 1;
            bLittleEndian = (string)raiz.Attribute("LittleEndian") != "false";
            bMonochrome1 = (DicomFile.ValorTexto(raiz, "(0028,0004)") ?? string.Empty).Trim() == "MONOCHROME1";
            rescaleSlope = DicomFile.ValorReal(raiz, "(0028,1053)", 1);
            if (rescaleSlope == 0) rescaleSlope = 1;
            rescaleIntercept = DicomFile.ValorReal(raiz, "(0028,1052)", 0);
            windowCenter = DicomFile.ValorReal(raiz, "(0028,1050)", 0);
            windowWidth = DicomFile.ValorReal(raiz, "(0028,1051)", 0);
        }

        /// <summary>
        /// B, G, R, A for each pixel of the slice, row by row.
        /// </summary>
        public byte[] GetPixelBuffer()
        {
            int nPixels = linhas * colunas;
            byte[] dados = DicomFile.LeBytesPixelData(xdocCabecalho, strNomeArquivo);
            if (dados == null || nPixels == 0 || (bitsAllocated != 8 && bitsAllocated != 16) ||
                dados.Length < nPixels * samplesPerPixel * (bitsAllocated / 8))
                throw new System.IO.InvalidDataException("O arquivo DICOM " + strNomeArquivo + " não tem dados de pixels legíveis.");

            byte[] buffer = new byte[4 * nPixels];
            if (samplesPerPixel == 3 && bitsAllocated == 8)
            {
                for (int p = 0; p < nPixels; p++)
                {
                    int r, g, b;
                    if (planarConfiguration == 1) { r = dados[p]; g = dados[nPixels + p]; b = dados[2 * nPixels + p]; }
                    else { r = dados[3 * p]; g = dados[3 * p + 1]; b = dados[3 * p + 2]; }
                    buffer[4 * p] = (byte)b; buffer[4 * p + 1] = (byte)g; buffer[4 * p + 2] = (byte)r; buffer[4 * p + 3] = 255;
                }
                return buffer;
            }

            double[] valores = new double[nPixels];
            double minimo = double.MaxValue, maximo = double.MinValue;
            for (int p = 0; p < nPixels; p++)
            {
                // Only the first sample of each pixel is used for grey data.
                double v = DicomFile.Amostra(dados, p * samplesPerPixel, bitsAllocated, bitsStored, bSinal, bLittleEndian) * rescaleSlope + rescaleIntercept;
                valores[p] = v;
                if (v < minimo) minimo = v;
                if (v > maximo) maximo = v;
            }
            double inferior, largura;
            if (windowWidth >= 1) { inferior = windowCenter - 0.5 * windowWidth; largura = windowWidth; }
            else { inferior = minimo; largura = Math.Max(maximo - minimo, 1); }
            for (int p = 0; p < nPixels; p++)
            {
                double cinza = Math.Max(0, Math.Min(255, Math.Round((valores[p] - inferior) * 255 / largura)));
                byte id = (byte)(bMonochrome1 ? 255 - cinza : cinza);
                buffer[4 * p] = buffer[4 * p + 1] = buffer[4 * p + 2] = id; buffer[4 * p + 3] = 255;
            }
            return buffer;
        }

        /// <summary>
        /// The buffer of GetPixelBuffer as a 96 dpi Bgra32 bitmap.
        /// </summary>
        public BitmapSource GetPixelBufferAsBitmap()
        {
            return BitmapSource.Create(colunas, linhas, 96, 96, PixelFormats.Bgra32, null, GetPixelBuffer(), 4 * colunas);
        }
    }
}
