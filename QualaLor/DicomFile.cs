using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml.Linq;

namespace QualaLor
{
    /// <summary>
    /// Reads the header of a DICOM file into an XDocument. The root element "DicomFile" carries the
    /// attributes FileName, Tipo (a TypeOfDicomFile name), TransferSyntaxUID, LittleEndian and
    /// ExplicitVR; each data element is a child "DataElement" with Tag "(GGGG,EEEE)", TagName and VR
    /// from PublicDICOMDictionary (VR from the file when it is explicit), VL and, for text and
    /// numbers, Valor (multiple values joined by '\'). A sequence holds "Item" children with their
    /// own DataElements. Pixel Data (7FE0,0010) is not loaded: its element gets Posicao, the offset
    /// of its value in the file, and Encapsulado="true" when its length is undefined.
    /// Files read: a 128-byte preamble followed by "DICM" (or "DICM" at the start), then the file
    /// meta group (explicit VR little endian) and the data set in its transfer syntax (implicit VR
    /// little endian, explicit VR little endian, explicit VR big endian; other syntaxes are marked
    /// DicomUnknownTransferSyntax and their header read as explicit VR little endian). A file without
    /// preamble that starts with group 0000, 0002 or 0008 is an old type file; its syntax is taken
    /// from the meta group when there is one, otherwise from whether a VR follows the first tag.
    /// </summary>
    public class DicomFile
    {
        public const string strTagPixelData = "(7FE0,0010)";
        private const uint uiComprimentoIndefinido = 0xFFFFFFFF;
        private static readonly HashSet<string> setVRs = new HashSet<string>
        { "AE", "AS", "AT", "CS", "DA", "DS", "DT", "FL", "FD", "IS", "LO", "LT", "OB", "OD", "OF", "OL", "OV", "OW",
          "PN", "SH", "SL", "SQ", "SS", "ST", "SV", "TM", "UC", "UI", "UL", "UN", "UR", "US", "UT", "UV" };
        private static readonly HashSet<string> setVRsComprimentoLongo = new HashSet<string>
        { "OB", "OD", "OF", "OL", "OV", "OW", "SQ", "UC", "UN", "UR", "UT", "SV", "UV" };
        private static readonly HashSet<string> setVRsTexto = new HashSet<string>
        { "AE", "AS", "CS", "DA", "DS", "DT", "IS", "LO", "LT", "PN", "SH", "ST", "TM", "UC", "UI", "UR", "UT" };

        private enum EnumFimLeitura { Elemento, FimItem, FimSequencia }

        private byte[] bytes;
        private int pos;
        private bool bLittleEndian = true;

        public string FileName { get; private set; }
        public XDocument XDocument { get; private set; }

        public DicomFile(string strNomeCompletoArquivoDICOM)
        {
            FileName = strNomeCompletoArquivoDICOM;
            bytes = File.ReadAllBytes(strNomeCompletoArquivoDICOM);
            XElement raiz = new XElement("DicomFile", new XAttribute("FileName", FileName));
            XDocument = new XDocument(raiz);

            TypeOfDicomFile tipo;
            if (bytes.Length >= 132 && ETextoEm(128, "DICM")) { pos = 132; tipo = TypeOfDicomFile.Dicom3File; }
            else if (bytes.Length >= 4 && ETextoEm(0, "DICM")) { pos = 4; tipo = TypeOfDicomFile.Dicom3File; }
            else if (bytes.Length >= 8 && (U16(0) == 0x0000 || U16(0) == 0x0002 || U16(0) == 0x0008)) { pos = 0; tipo = TypeOfDicomFile.DicomOldTypeFile; }
            else
            {
                raiz.Add(new XAttribute("Tipo", TypeOfDicomFile.NotDicom.ToString()));
                bytes = null;
                return;
            }

            // File meta information: always explicit VR little endian.
            LeElementos(raiz, bytes.Length, true, 0x0002);
            string strTransferSyntax = ValorTexto(raiz, "(0002,0010)") ?? string.Empty;
            bool bExplicito;
            bool bLerDados = true;
            if (strTransferSyntax == "1.2.840.10008.1.2") bExplicito = false;
            else if (strTransferSyntax == "1.2.840.10008.1.2.1") bExplicito = true;
            else if (strTransferSyntax == "1.2.840.10008.1.2.2") { bExplicito = true; bLittleEndian = false; }
            else if (strTransferSyntax.Length == 0)
                bExplicito = pos + 6 <= bytes.Length && setVRs.Contains(Encoding.ASCII.GetString(bytes, pos + 4, 2));
            else
            {
                // Compressed syntaxes keep an explicit VR little endian header; deflated data sets cannot
                // be read without inflating them.
                tipo = TypeOfDicomFile.DicomUnknownTransferSyntax;
                bExplicito = true;
                bLerDados = strTransferSyntax != "1.2.840.10008.1.2.1.99";
            }
            raiz.Add(new XAttribute("Tipo", tipo.ToString()), new XAttribute("TransferSyntaxUID", strTransferSyntax),
                new XAttribute("LittleEndian", bLittleEndian), new XAttribute("ExplicitVR", bExplicito));

            if (bLerDados)
            {
                try { LeElementos(raiz, bytes.Length, bExplicito, -1); }
                catch (EndOfStreamException) { /* a truncated file keeps the elements read up to the cut */ }
            }
            bytes = null;
        }

        #region Leitura dos elementos
        /// <summary>
        /// Reads elements into pai up to fim, an item delimiter or a sequence delimiter; with
        /// somenteGrupo >= 0 it stops before the first element of another group.
        /// </summary>
        private EnumFimLeitura LeElementos(XElement pai, long fim, bool bExplicito, int somenteGrupo)
        {
            while (pos + 4 <= fim)
            {
                if (somenteGrupo >= 0 && U16(pos) != somenteGrupo) break;
                EnumFimLeitura fimLeitura = LeElemento(pai, bExplicito);
                if (fimLeitura != EnumFimLeitura.Elemento) return fimLeitura;
            }
            return EnumFimLeitura.Elemento;
        }

        private EnumFimLeitura LeElemento(XElement pai, bool bExplicito)
        {
            int grupo = U16(pos), elemento = U16(pos + 2);
            string strTag = string.Format("({0:X4},{1:X4})", grupo, elemento);
            pos += 4;
            if (grupo == 0xFFFE)
            {
                uint comprimentoItem = U32(pos); pos += 4;
                if (elemento == 0xE00D) return EnumFimLeitura.FimItem;
                if (elemento == 0xE0DD) return EnumFimLeitura.FimSequencia;
                if (comprimentoItem != uiComprimentoIndefinido) Avanca(comprimentoItem);
                return EnumFimLeitura.Elemento;
            }

            string strVR;
            uint comprimento;
            if (bExplicito)
            {
                Exige(2);
                strVR = Encoding.ASCII.GetString(bytes, pos, 2); pos += 2;
                if (!setVRs.Contains(strVR))
                    throw new InvalidDataException(string.Format("VR inválido \"{0}\" no elemento {1} de {2}.", strVR, strTag, FileName));
                if (setVRsComprimentoLongo.Contains(strVR)) { pos += 2; comprimento = U32(pos); pos += 4; }
                else { comprimento = (uint)U16(pos); pos += 2; }
            }
            else
            {
                strVR = PublicDICOMDictionary.GetVR(strTag);
                comprimento = U32(pos); pos += 4;
            }
            bool bIndefinido = comprimento == uiComprimentoIndefinido;

            XElement elementoXML = new XElement("DataElement",
                new XAttribute("Tag", strTag),
                new XAttribute("TagName", PublicDICOMDictionary.GetTagName(strTag)),
                new XAttribute("VR", strVR),
                new XAttribute("VL", bIndefinido ? "Indefinido" : comprimento.ToString(CultureInfo.InvariantCulture)));
            pai.Add(elementoXML);

            if (strTag == strTagPixelData)
            {
                elementoXML.Add(new XAttribute("Posicao", pos));
                if (bIndefinido)
                {
                    elementoXML.Add(new XAttribute("Encapsulado", true));
                    PulaFragmentos();
                }
                else Avanca(comprimento);
            }
            else if (strVR == "SQ" || bIndefinido)
            {
                // An undefined-length UN holds its items in implicit VR little endian.
                LeSequencia(elementoXML, comprimento, bExplicito && strVR != "UN");
            }
            else
            {
                Exige(comprimento);
                string strValor = ValorComoTexto(strVR, pos, (int)comprimento);
                if (strValor != null) elementoXML.Add(new XAttribute("Valor", strValor));
                pos += (int)comprimento;
            }
            return EnumFimLeitura.Elemento;
        }

        private void LeSequencia(XElement sequencia, uint comprimento, bool bExplicito)
        {
            long fim = comprimento == uiComprimentoIndefinido ? bytes.Length : pos + comprimento;
            while (pos + 8 <= fim)
            {
                int grupo = U16(pos), elemento = U16(pos + 2);
                uint comprimentoItem = U32(pos + 4);
                pos += 8;
                if (grupo == 0xFFFE && elemento == 0xE0DD) return;
                if (grupo != 0xFFFE || elemento != 0xE000)
                    throw new InvalidDataException(string.Format("Item esperado na sequência {0} de {1}.", sequencia.Attribute("Tag").Value, FileName));
                XElement item = new XElement("Item");
                sequencia.Add(item);
                long fimItem = comprimentoItem == uiComprimentoIndefinido ? fim : pos + comprimentoItem;
                LeElementos(item, fimItem, bExplicito, -1);
            }
        }

        /// <summary>
        /// Skips the items of encapsulated pixel data up to its sequence delimiter.
        /// </summary>
        private void PulaFragmentos()
        {
            while (pos + 8 <= bytes.Length)
            {
                int grupo = U16(pos), elemento = U16(pos + 2);
                uint comprimentoItem = U32(pos + 4);
                pos += 8;
                if (grupo == 0xFFFE && elemento == 0xE0DD) return;
                Avanca(comprimentoItem);
            }
            pos = bytes.Length;
        }

        private string ValorComoTexto(string strVR, int inicio, int comprimento)
        {
            if (setVRsTexto.Contains(strVR))
                return Encoding.GetEncoding(28591).GetString(bytes, inicio, comprimento).TrimEnd('\0', ' ').TrimStart(' ');

            List<string> valores = new List<string>();
            CultureInfo ci = CultureInfo.InvariantCulture;
            switch (strVR)
            {
                case "US": for (int i = 0; i + 2 <= comprimento; i += 2) valores.Add(U16(inicio + i).ToString(ci)); break;
                case "SS": for (int i = 0; i + 2 <= comprimento; i += 2) valores.Add(((short)U16(inicio + i)).ToString(ci)); break;
                case "UL": for (int i = 0; i + 4 <= comprimento; i += 4) valores.Add(U32(inicio + i).ToString(ci)); break;
                case "SL": for (int i = 0; i + 4 <= comprimento; i += 4) valores.Add(((int)U32(inicio + i)).ToString(ci)); break;
                case "FL": for (int i = 0; i + 4 <= comprimento; i += 4) valores.Add(BitConverter.ToSingle(Ordenados(inicio + i, 4), 0).ToString("R", ci)); break;
                case "FD": for (int i = 0; i + 8 <= comprimento; i += 8) valores.Add(BitConverter.ToDouble(Ordenados(inicio + i, 8), 0).ToString("R", ci)); break;
                case "AT": for (int i = 0; i + 4 <= comprimento; i += 4) valores.Add(string.Format("({0:X4},{1:X4})", U16(inicio + i), U16(inicio + i + 2))); break;
                default: return null; // binary values (OB, OW, UN...) are not copied into the header
            }
            return string.Join("\\", valores);
        }
        #endregion

        #region Bytes
        private bool ETextoEm(int inicio, string strTexto) => Encoding.ASCII.GetString(bytes, inicio, strTexto.Length) == strTexto;

        private void Exige(long n)
        {
            if (pos + n > bytes.Length) throw new EndOfStreamException("Fim inesperado do arquivo DICOM " + FileName);
        }

        private void Avanca(uint n)
        {
            Exige(n);
            pos += (int)n;
        }

        private int U16(int i)
        {
            if (i + 2 > bytes.Length) throw new EndOfStreamException("Fim inesperado do arquivo DICOM " + FileName);
            return bLittleEndian ? bytes[i] | (bytes[i + 1] << 8) : (bytes[i] << 8) | bytes[i + 1];
        }

        private uint U32(int i)
        {
            if (i + 4 > bytes.Length) throw new EndOfStreamException("Fim inesperado do arquivo DICOM " + FileName);
            return bLittleEndian
                ? (uint)(bytes[i] | (bytes[i + 1] << 8) | (bytes[i + 2] << 16) | (bytes[i + 3] << 24))
                : (uint)((bytes[i] << 24) | (bytes[i + 1] << 16) | (bytes[i + 2] << 8) | bytes[i + 3]);
        }

        /// <summary>
        /// The n bytes at inicio in the machine's order (BitConverter is little endian).
        /// </summary>
        private byte[] Ordenados(int inicio, int n)
        {
            byte[] b = new byte[n];
            Array.Copy(bytes, inicio, b, 0, n);
            if (bLittleEndian != BitConverter.IsLittleEndian) Array.Reverse(b);
            return b;
        }
        #endregion

        #region Consulta do cabeçalho (DicomDecoder, CTSliceInfo, VisualizarDICOM)
        /// <summary>
        /// The kind of file recorded on the root.
        /// </summary>
        internal static TypeOfDicomFile Tipo(XDocument xdoc)
        {
            XAttribute atributo = xdoc.Root.Attribute("Tipo");
            return atributo == null ? TypeOfDicomFile.NotDicom : (TypeOfDicomFile)Enum.Parse(typeof(TypeOfDicomFile), atributo.Value);
        }

        /// <summary>
        /// The top-level data element with this tag, or null.
        /// </summary>
        internal static XElement Elemento(XElement raiz, string strTag)
        {
            foreach (XElement el in raiz.Elements("DataElement"))
                if ((string)el.Attribute("Tag") == strTag) return el;
            return null;
        }

        internal static string ValorTexto(XElement raiz, string strTag)
        {
            XElement el = Elemento(raiz, strTag);
            return el == null ? null : (string)el.Attribute("Valor");
        }

        /// <summary>
        /// The first of the values of the tag as a number, or padrao when absent or unreadable.
        /// </summary>
        internal static double ValorReal(XElement raiz, string strTag, double padrao)
        {
            string strValor = ValorTexto(raiz, strTag);
            if (string.IsNullOrEmpty(strValor)) return padrao;
            double valor;
            return double.TryParse(strValor.Split('\\')[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out valor) ? valor : padrao;
        }

        internal static int ValorInteiro(XElement raiz, string strTag, int padrao) => (int)Math.Round(ValorReal(raiz, strTag, padrao));

        /// <summary>
        /// The bytes of the native (not encapsulated) pixel data, read from the file at the recorded
        /// position; fewer than VL when the file ends first. Null when there is none.
        /// </summary>
        internal static byte[] LeBytesPixelData(XDocument xdoc, string strNomeArquivo)
        {
            XElement el = Elemento(xdoc.Root, strTagPixelData);
            if (el == null || el.Attribute("Encapsulado") != null || el.Attribute("Posicao") == null) return null;
            long posicao = (long)el.Attribute("Posicao");
            long comprimento = long.Parse(el.Attribute("VL").Value, CultureInfo.InvariantCulture);
            using (FileStream fs = new FileStream(strNomeArquivo, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                comprimento = Math.Max(0, Math.Min(comprimento, fs.Length - posicao));
                byte[] dados = new byte[comprimento];
                fs.Position = posicao;
                int lidos = 0;
                while (lidos < comprimento)
                {
                    int n = fs.Read(dados, lidos, (int)comprimento - lidos);
                    if (n <= 0) break;
                    lidos += n;
                }
                return dados;
            }
        }

        /// <summary>
        /// Stored value of sample number indice (bitsAllocated 8 or 16): masked to bitsStored and,
        /// for signed data, sign-extended from bit bitsStored - 1.
        /// </summary>
        internal static int Amostra(byte[] dados, int indice, int bitsAllocated, int bitsStored, bool bSinal, bool bLittleEndian)
        {
            int valor;
            if (bitsAllocated == 8) valor = dados[indice];
            else
            {
                int i = 2 * indice;
                valor = bLittleEndian ? dados[i] | (dados[i + 1] << 8) : (dados[i] << 8) | dados[i + 1];
            }
            if (bitsStored <= 0 || bitsStored > bitsAllocated) bitsStored = bitsAllocated;
            valor &= (1 << bitsStored) - 1;
            if (bSinal && (valor & (1 << (bitsStored - 1))) != 0) valor -= 1 << bitsStored;
            return valor;
        }
        #endregion
    }
}
