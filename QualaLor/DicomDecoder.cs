using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QualaLor
{
    /// <summary>
    /// Setting DicomFileName reads the file's header (through DicomFile) and fills typeofDicomFile
    /// and the image fields; GetPixels8, GetPixels16 and GetPixels24 then read the first frame of
    /// the pixel data. A file that cannot be read as DICOM gives NotDicom.
    /// The window (0028,1050/1051) is given in stored pixel values: the header gives it in output
    /// units, so it is taken back through Rescale Slope and Intercept (0028,1053/1052); a missing
    /// window stays 0.
    /// </summary>
    public class DicomDecoder
    {
        public TypeOfDicomFile typeofDicomFile;
        public int width, height, bitsAllocated, samplesPerPixel;
        public double windowCentre, windowWidth;
        /// <summary>
        /// Pixel Representation 1: samples are two's complement.
        /// </summary>
        public bool signedImage;

        private string strNomeArquivoDICOM;
        private XDocument xdocCabecalho;
        private int bitsStored, planarConfiguration;
        private bool bLittleEndian;

        public string DicomFileName
        {
            get { return strNomeArquivoDICOM; }
            set { strNomeArquivoDICOM = value; LeCabecalho(); }
        }

        private void LeCabecalho()
        {
            typeofDicomFile = TypeOfDicomFile.NotDicom;
            width = height = bitsAllocated = bitsStored = 0; samplesPerPixel = 1;
            windowCentre = windowWidth = 0; signedImage = false; planarConfiguration = 0;
            xdocCabecalho = null;
            try
            {
                xdocCabecalho = new DicomFile(strNomeArquivoDICOM).XDocument;
            }
            catch (Exception)
            {
                return;
            }
            XElement raiz = xdocCabecalho.Root;
            typeofDicomFile = DicomFile.Tipo(xdocCabecalho);
            if (typeofDicomFile == TypeOfDicomFile.NotDicom) return;
            // Without preamble the kind is only guessed from the first group; a file whose header
            // gives no pixel data is not taken as a DICOM image.
            if (typeofDicomFile == TypeOfDicomFile.DicomOldTypeFile && DicomFile.Elemento(raiz, DicomFile.strTagPixelData) == null)
            {
                typeofDicomFile = TypeOfDicomFile.NotDicom;
                return;
            }

            bLittleEndian = (string)raiz.Attribute("LittleEndian") != "false";
            width = DicomFile.ValorInteiro(raiz, "(0028,0011)", 0);
            height = DicomFile.ValorInteiro(raiz, "(0028,0010)", 0);
            bitsAllocated = DicomFile.ValorInteiro(raiz, "(0028,0100)", 0);
            bitsStored = DicomFile.ValorInteiro(raiz, "(0028,0101)", bitsAllocated);
            samplesPerPixel = DicomFile.ValorInteiro(raiz, "(0028,0002)", 1);
            planarConfiguration = DicomFile.ValorInteiro(raiz, "(0028,0006)", 0);
            signedImage = DicomFile.ValorInteiro(raiz, "(0028,0103)", 0) == 1;

            double slope = DicomFile.ValorReal(raiz, "(0028,1053)", 1), intercept = DicomFile.ValorReal(raiz, "(0028,1052)", 0);
            if (slope == 0) slope = 1;
            windowWidth = DicomFile.ValorReal(raiz, "(0028,1051)", 0) / Math.Abs(slope);
            if (DicomFile.ValorTexto(raiz, "(0028,1050)") != null)
                windowCentre = (DicomFile.ValorReal(raiz, "(0028,1050)", 0) - intercept) / slope;
        }

        /// <summary>
        /// The pixel data bytes, checked to hold the first frame of nAmostras samples of bitsAllocated.
        /// </summary>
        private byte[] LePrimeiroQuadro(int nAmostras)
        {
            byte[] dados = xdocCabecalho == null ? null : DicomFile.LeBytesPixelData(xdocCabecalho, strNomeArquivoDICOM);
            if (dados == null || dados.Length < nAmostras * (bitsAllocated / 8))
                throw new System.IO.InvalidDataException("O arquivo DICOM " + strNomeArquivoDICOM + " não tem os dados de pixels da imagem.");
            return dados;
        }

        /// <summary>
        /// One byte per pixel (samplesPerPixel 1, bitsAllocated 8), row by row.
        /// </summary>
        public void GetPixels8(ref List<byte> pixels)
        {
            int nPixels = width * height;
            byte[] dados = LePrimeiroQuadro(nPixels);
            pixels = new List<byte>(nPixels);
            for (int i = 0; i < nPixels; i++) pixels.Add(dados[i]);
        }

        /// <summary>
        /// One value per pixel (samplesPerPixel 1, bitsAllocated 16), row by row. Signed samples are
        /// moved up by 32768 onto 0..65535, the shift the callers apply to the window centre.
        /// </summary>
        public void GetPixels16(ref List<ushort> pixels)
        {
            int nPixels = width * height;
            byte[] dados = LePrimeiroQuadro(nPixels);
            pixels = new List<ushort>(nPixels);
            for (int i = 0; i < nPixels; i++)
            {
                int valor = DicomFile.Amostra(dados, i, 16, bitsStored, signedImage, bLittleEndian);
                pixels.Add((ushort)(signedImage ? valor + 32768 : valor));
            }
        }

        /// <summary>
        /// Three bytes R, G, B per pixel (samplesPerPixel 3, bitsAllocated 8), row by row; colour
        /// planes (Planar Configuration 1) are interleaved.
        /// </summary>
        public void GetPixels24(ref List<byte> pixels)
        {
            int nPixels = width * height;
            byte[] dados = LePrimeiroQuadro(3 * nPixels);
            pixels = new List<byte>(3 * nPixels);
            if (planarConfiguration == 1)
            {
                for (int i = 0; i < nPixels; i++)
                {
                    pixels.Add(dados[i]);
                    pixels.Add(dados[nPixels + i]);
                    pixels.Add(dados[2 * nPixels + i]);
                }
            }
            else
                for (int i = 0; i < 3 * nPixels; i++) pixels.Add(dados[i]);
        }
    }
}
