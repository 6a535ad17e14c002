/*
 * Builds small DICOM files byte by byte in a temporary folder and checks that QualaLor's
 * DicomDecoder, DicomFile header, CTSliceInfo buffer, CBitmap conversion and CFantomaSGI stack
 * builder read back what was written. The nested writer appends tag, VR, length and value to an
 * in-memory stream. PreambuloEMeta and ModuloImagem turn its output into a file head and an image
 * module, and CriaDicom16Bits joins them into the 16-bit file several tests share. xUnit creates
 * one instance per test, so each test writes into a fresh folder that Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using QualaLor;
using IOD = QualaLor.DicomFile;
using Xunit;

namespace Tests
{
    public class DicomTests : IDisposable
    {
        /// <summary>
        /// Unique to this instance. The stack tests read the DICOM files of this folder, so it
        /// holds only what that one test wrote, and tests can reuse names such as img01.dcm without
        /// clashing.
        /// </summary>
        private readonly string strPasta;

        public DicomTests()
        {
            // The "N" format prints the GUID as 32 hex digits without hyphens, which makes a valid
            // folder name.
            strPasta = Path.Combine(Path.GetTempPath(), "DicomTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strPasta);
        }

        public void Dispose()
        {
            // Deletes the folder and all its files. An IOException, such as a file still held
            // open, is swallowed so cleanup does not fail a test that has already run; other
            // exception types still propagate.
            try { Directory.Delete(strPasta, true); } catch (IOException) { }
        }

        #region Escrita de arquivos DICOM de teste
        /// <summary>
        /// Writes data elements in little endian, explicit or implicit VR.
        /// </summary>
        private sealed class EscritorDicom
        {
            private readonly MemoryStream ms = new MemoryStream();
            /// <summary>
            /// BinaryWriter writes multi-byte integers in little-endian order on every platform,
            /// the byte order all headers here use.
            /// </summary>
            private readonly BinaryWriter bw;
            /// <summary>
            /// When false, headers carry only the tag and a 4-byte length, as implicit VR requires,
            /// and the VR strings callers pass are ignored.
            /// </summary>
            private readonly bool bExplicito;
            /// <summary>
            /// In explicit VR these value representations take two reserved zero bytes and a 4-byte
            /// length. Every other VR gets a 2-byte length right after its two letters.
            /// </summary>
            private static readonly string[] vrsLongos = { "OB", "OW", "SQ", "UN", "UT" };

            public EscritorDicom(bool bExplicito) { this.bExplicito = bExplicito; bw = new BinaryWriter(ms); }

            /// <summary>
            /// Flushes first so buffered writes are included, then returns a copy of the stream.
            /// The writer stays usable, so more elements can be appended after reading Bytes.
            /// </summary>
            public byte[] Bytes { get { bw.Flush(); return ms.ToArray(); } }

            /// <summary>
            /// Header sizes traced: US in explicit mode is group, element, "US", 2-byte length = 8
            /// bytes; OW is group, element, "OW", two zero bytes, 4-byte length = 12 bytes; in
            /// implicit mode every header is group, element, 4-byte length = 8 bytes.
            /// </summary>
            private void Cabecalho(ushort grupo, ushort elemento, string vr, uint comprimento)
            {
                bw.Write(grupo); bw.Write(elemento);
                if (!bExplicito) { bw.Write(comprimento); return; }
                bw.Write(Encoding.ASCII.GetBytes(vr));
                // The 0xFFFFFFFF undefined length of a sequence fits only this 4-byte form.
                if (vrsLongos.Contains(vr)) { bw.Write((ushort)0); bw.Write(comprimento); }
                else bw.Write((ushort)comprimento);
            }

            /// <summary>
            /// Writes the value unpadded, so callers must pass an even byte count themselves. The
            /// pixel arrays in this file are 24, 12 or 6 bytes long.
            /// </summary>
            public EscritorDicom Bytes_(ushort grupo, ushort elemento, string vr, byte[] valor)
            {
                Cabecalho(grupo, elemento, vr, (uint)valor.Length);
                bw.Write(valor);
                return this;
            }

            public EscritorDicom Texto(ushort grupo, ushort elemento, string vr, string valor)
            {
                byte[] b = Encoding.ASCII.GetBytes(valor);
                // DICOM values have even length, so one pad byte is appended to odd strings: a NUL
                // for UI, a space otherwise. For example, "1.2.3.4.5.6" has 11 characters and
                // becomes 12 bytes ending in 0, "-12.5" becomes "-12.5 ", and "CT" is left as it
                // is.
                if (b.Length % 2 == 1) b = b.Concat(new byte[] { (byte)(vr == "UI" ? 0 : ' ') }).ToArray();
                return Bytes_(grupo, elemento, vr, b);
            }

            /// <summary>
            /// BitConverter uses the host's byte order, so the expected values in these tests hold
            /// on a little-endian host.
            /// </summary>
            public EscritorDicom US(ushort grupo, ushort elemento, ushort valor) => Bytes_(grupo, elemento, "US", BitConverter.GetBytes(valor));

            public EscritorDicom UL(ushort grupo, ushort elemento, uint valor) => Bytes_(grupo, elemento, "UL", BitConverter.GetBytes(valor));

            /// <summary>
            /// A sequence of undefined length with one item of undefined length holding one UI element.
            /// </summary>
            public EscritorDicom SequenciaUmItem(ushort grupo, ushort elemento, ushort grupoItem, ushort elementoItem, string uid)
            {
                // Undefined length is 0xFFFFFFFF. SQ is in vrsLongos, so explicit mode puts it in
                // the 4-byte field after the reserved bytes.
                Cabecalho(grupo, elemento, "SQ", 0xFFFFFFFF);
                // Item tag (FFFE,E000), also of undefined length. Item and delimiter tags carry no
                // VR even in explicit mode, so they are written directly rather than through
                // Cabecalho.
                bw.Write((ushort)0xFFFE); bw.Write((ushort)0xE000); bw.Write(0xFFFFFFFF);
                // The nested UI element uses the same explicit or implicit header form as the rest
                // of the data set.
                Texto(grupoItem, elementoItem, "UI", uid);
                // Item delimitation (FFFE,E00D) with length 0 closes the item, and sequence
                // delimitation (FFFE,E0DD) then closes the sequence. A reader needs both because
                // neither length was given.
                bw.Write((ushort)0xFFFE); bw.Write((ushort)0xE00D); bw.Write(0u);
                bw.Write((ushort)0xFFFE); bw.Write((ushort)0xE0DD); bw.Write(0u);
                return this;
            }
        }

        /// <summary>
        /// Preamble, "DICM" and the file meta group (explicit VR little endian) for transferSyntax.
        /// </summary>
        private static byte[] PreambuloEMeta(string transferSyntax)
        {
            // The meta group is always written in explicit VR, whatever transferSyntax announces
            // for the body that follows. It holds a two-byte OB value and three UIDs, the last
            // being transferSyntax.
            byte[] meta = new EscritorDicom(true)
                .Bytes_(0x0002, 0x0001, "OB", new byte[] { 0, 1 })
                .Texto(0x0002, 0x0002, "UI", "1.2.840.10008.5.1.4.1.1.2")
                .Texto(0x0002, 0x0003, "UI", "1.2.3.4.5.6")
                .Texto(0x0002, 0x0010, "UI", transferSyntax)
                .Bytes;
            // The group length (0002,0000) counts the bytes of the meta elements after it, so it
            // is built afterwards from meta.Length and placed in front. As an explicit UL it takes
            // 8 header bytes plus 4 value bytes.
            byte[] grupoComprimento = new EscritorDicom(true).UL(0x0002, 0x0000, (uint)meta.Length).Bytes;
            // Layout: 128 zero bytes, the four letters DICM, the group length, then the meta
            // group. The caller appends the data set.
            return new byte[128].Concat(Encoding.ASCII.GetBytes("DICM")).Concat(grupoComprimento).Concat(meta).ToArray();
        }

        /// <summary>
        /// Writes modality "CT" and the pixel description. Bits allocated and bits stored both
        /// equal bits, and the high bit is bits - 1, so every allocated bit holds data. Pixel
        /// representation is 1 for signed samples and 0 otherwise. linhas goes to Rows and colunas
        /// to Columns, all cast to ushort.
        /// </summary>
        private static EscritorDicom ModuloImagem(EscritorDicom esc, int linhas, int colunas, int amostras, int bits, bool bSinal, string fotometrica)
        {
            return esc.Texto(0x0008, 0x0060, "CS", "CT")
                .US(0x0028, 0x0002, (ushort)amostras)
                .Texto(0x0028, 0x0004, "CS", fotometrica)
                .US(0x0028, 0x0010, (ushort)linhas)
                .US(0x0028, 0x0011, (ushort)colunas)
                .US(0x0028, 0x0100, (ushort)bits)
                .US(0x0028, 0x0101, (ushort)bits)
                .US(0x0028, 0x0102, (ushort)(bits - 1))
                .US(0x0028, 0x0103, (ushort)(bSinal ? 1 : 0));
        }

        /// <summary>
        /// Explicit VR little endian with preamble: 16-bit grey, 3 rows by 4 columns, window centre 100
        /// and width 200, a sequence before the pixels.
        /// </summary>
        private string CriaDicom16Bits(string strNome, ushort[] pixels)
        {
            EscritorDicom esc = ModuloImagem(new EscritorDicom(true), 3, 4, 1, 16, false, "MONOCHROME2");
            // The sequence with a nested item comes before the pixel data, so readers must step
            // over undefined-length items. The DS values cover a negative decimal, two values
            // split by a backslash, and the window pair. Pixel data is the 12 ushorts as 24 bytes
            // in row order.
            esc.SequenciaUmItem(0x0008, 0x1140, 0x0008, 0x1155, "1.2.3.4.5.7")
               .Texto(0x0020, 0x1041, "DS", "-12.5")
               .Texto(0x0028, 0x0030, "DS", "0.5\\0.5")
               .Texto(0x0028, 0x1050, "DS", "100")
               .Texto(0x0028, 0x1051, "DS", "200")
               .Bytes_(0x7FE0, 0x0010, "OW", pixels.SelectMany(p => BitConverter.GetBytes(p)).ToArray());
            string strArquivo = Path.Combine(strPasta, strNome);
            // The transfer syntax UID in the meta group has to match the explicit body this writer
            // produced.
            File.WriteAllBytes(strArquivo, PreambuloEMeta("1.2.840.10008.1.2.1").Concat(esc.Bytes).ToArray());
            return strArquivo;
        }

        /// <summary>
        /// 12 samples fill 3 rows of 4 in row order. 240 lies above the window top of 200, so the
        /// tests also see clipping.
        /// </summary>
        private static readonly ushort[] pixels16 = { 0, 40, 80, 120, 160, 200, 240, 0, 40, 80, 120, 160 };
        #endregion

        [Fact]
        public void ExplicitLittleEndianFileWithPreambleIsDecodedAndReadBackThroughCBitmapAsDIPDoes()
        {
            string strArquivo = CriaDicom16Bits("img01.dcm", pixels16);

            // The decoder fills its fields while DicomFileName is being set; no separate read call
            // comes before the asserts.
            DicomDecoder dd = new DicomDecoder { DicomFileName = strArquivo };
            Assert.Equal(TypeOfDicomFile.Dicom3File, dd.typeofDicomFile);
            Assert.Equal(4, dd.width);
            Assert.Equal(3, dd.height);
            Assert.Equal(16, dd.bitsAllocated);
            Assert.Equal(1, dd.samplesPerPixel);
            Assert.False(dd.signedImage);
            Assert.Equal(100, dd.windowCentre);
            Assert.Equal(200, dd.windowWidth);
            List<ushort> lista = new List<ushort>();
            // Fills the list passed by reference with the samples in file order, so it must equal
            // pixels16 element for element.
            dd.GetPixels16(ref lista);
            Assert.Equal(pixels16, lista.ToArray());

            // DIP's path (J009, J018): the window stretches 0..200 onto 0..255.
            using (Bitmap bmp = CBitmap.ReadDicomFileAndCreateBmp(strArquivo))
            {
                Assert.NotNull(bmp);
                Assert.Equal(new Size(4, 3), bmp.Size);
                // Centre 100 and width 200 span 0..200, so grey = round(v * 255 / 200) clamped to
                // 0..255. For example, 40 gives 51, 120 gives 153, 200 gives 255, and 240 gives
                // 306, which is clamped to 255.
                int[] esperado = pixels16.Select(v => (int)Math.Max(0, Math.Min(255, Math.Round(v * 255 / 200.0)))).ToArray();
                for (int l = 0; l < 3; l++)
                    for (int c = 0; c < 4; c++)
                    {
                        // GetPixel takes column then row, and esperado is indexed l * 4 + c, the
                        // row-major position in 4 columns.
                        Color cor = bmp.GetPixel(c, l);
                        Assert.Equal(esperado[l * 4 + c], cor.R);
                        Assert.Equal(cor.R, cor.G);
                        Assert.Equal(cor.R, cor.B);
                    }
            }
        }

        [Fact]
        public void HeaderXDocumentNamesTheTagsAndKeepsTheSequence()
        {
            string strArquivo = CriaDicom16Bits("img01.dcm", pixels16);
            DicomFile iod = new DicomFile(strArquivo);
            Assert.Equal(strArquivo, iod.FileName);
            // The header comes back as an XDocument whose root carries the file type and transfer
            // syntax as attributes, with one DataElement child per top-level element.
            XElement raiz = iod.XDocument.Root;
            Assert.Equal("Dicom3File", (string)raiz.Attribute("Tipo"));
            Assert.Equal("1.2.840.10008.1.2.1", (string)raiz.Attribute("TransferSyntaxUID"));
            // Tags are matched as "(gggg,eeee)" text with upper-case hex. Single also proves the
            // tag occurs exactly once at top level.
            XElement rows = raiz.Elements("DataElement").Single(e => (string)e.Attribute("Tag") == "(0028,0010)");
            Assert.Equal("Rows", (string)rows.Attribute("TagName"));
            Assert.Equal("3", (string)rows.Attribute("Valor"));
            XElement seq = raiz.Elements("DataElement").Single(e => (string)e.Attribute("Tag") == "(0008,1140)");
            // The UID written inside the sequence item is reached through Item and then
            // DataElement, so nested elements stay under their sequence instead of appearing at
            // the root.
            Assert.Equal("1.2.3.4.5.7", (string)seq.Element("Item").Element("DataElement").Attribute("Valor"));
            XElement spacing = raiz.Elements("DataElement").Single(e => (string)e.Attribute("Tag") == "(0028,0030)");
            // The backslash between the two spacing values is kept in the value text.
            Assert.Equal("0.5\\0.5", (string)spacing.Attribute("Valor"));
            // Pixel data was written last, so it is the last top-level element.
            Assert.Equal("Pixel Data", (string)raiz.Elements("DataElement").Last().Attribute("TagName"));
        }

        [Fact]
        public void SliceBufferHoldsFourBytesPerPixelThroughTheWindow()
        {
            // The DICOM_Kugle2012 path (IOD/DicomFile, CTSliceInfo) up to the pixel buffer.
            string strArquivo = CriaDicom16Bits("img01.dcm", pixels16);
            // IOD is the alias of DicomFile from the using directives, so the header is read
            // exactly as in the previous test.
            IOD iod = new IOD(strArquivo);
            byte[] buffer = new CTSliceInfo(iod.XDocument, iod.FileName).GetPixelBuffer();
            // One 4-byte group per pixel, so 12 pixels give 48 bytes.
            Assert.Equal(4 * 12, buffer.Length);
            for (int p = 0; p < 12; p++)
            {
                byte cinza = (byte)Math.Max(0, Math.Min(255, Math.Round(pixels16[p] * 255 / 200.0)));
                // Each group is three equal grey bytes, from the same window formula, followed by
                // 255. Pixel 3, value 120, gives 153, 153, 153, 255.
                Assert.Equal(new byte[] { cinza, cinza, cinza, 255 }, buffer.Skip(4 * p).Take(4).ToArray());
            }
        }

        [Fact]
        public void ImplicitOldTypeFileWithoutPreambleGives8BitPixelsAndAStretchedBitmap()
        {
            byte[] pixels = { 10, 20, 30, 40, 50, 60 };
            // Implicit writer, and the file gets neither preamble nor meta group, so it starts
            // directly with the first tag.
            EscritorDicom esc = ModuloImagem(new EscritorDicom(false), 2, 3, 1, 8, false, "MONOCHROME2");
            // The OW label is not written in implicit mode; only the 4-byte length 6 precedes the
            // bytes.
            esc.Bytes_(0x7FE0, 0x0010, "OW", pixels);
            string strArquivo = Path.Combine(strPasta, "velho.dcm");
            File.WriteAllBytes(strArquivo, esc.Bytes);

            DicomDecoder dd = new DicomDecoder { DicomFileName = strArquivo };
            // A data set without the DICM marker in front is classified as the old type but still
            // decoded.
            Assert.Equal(TypeOfDicomFile.DicomOldTypeFile, dd.typeofDicomFile);
            Assert.Equal(3, dd.width);
            Assert.Equal(2, dd.height);
            Assert.Equal(8, dd.bitsAllocated);
            List<byte> lista = new List<byte>();
            dd.GetPixels8(ref lista);
            Assert.Equal(pixels, lista.ToArray());

            // No window in the header: the callers use the pixel range 10..60.
            using (Bitmap bmp = CBitmap.ReadDicomFileAndCreateBmp(strArquivo))
            {
                Assert.Equal(new Size(3, 2), bmp.Size);
                Assert.Equal(0, bmp.GetPixel(0, 0).R);
                // With 10 as black and 60 as white, pixel (0,0) holding 10 gives 0. Pixel (2,1),
                // flat index 1 * 3 + 2 = 5, holds 60 and gives 255.
                Assert.Equal(255, bmp.GetPixel(2, 1).R);
            }
        }

        [Fact]
        public void ColourFileGives24BitPixels()
        {
            // Four pixels as interleaved R, G, B triples: red, green, blue and (10, 20, 30).
            byte[] rgb = { 255, 0, 0, 0, 255, 0, 0, 0, 255, 10, 20, 30 };
            EscritorDicom esc = ModuloImagem(new EscritorDicom(true), 2, 2, 3, 8, false, "RGB");
            // Planar configuration 0 declares that interleaving. Pixel data is OB because the
            // samples are bytes.
            esc.US(0x0028, 0x0006, 0).Bytes_(0x7FE0, 0x0010, "OB", rgb);
            string strArquivo = Path.Combine(strPasta, "cor.dcm");
            File.WriteAllBytes(strArquivo, PreambuloEMeta("1.2.840.10008.1.2.1").Concat(esc.Bytes).ToArray());

            using (Bitmap bmp = CBitmap.ReadDicomFileAndCreateBmp(strArquivo))
            {
                // ToArgb compares alpha too, so the pixels must come out opaque. In the 2-column
                // layout, pixel (1,0) is triple 1, pixel (0,1) is triple 2, and pixel (1,1) is
                // triple 3.
                Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), bmp.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.FromArgb(0, 255, 0).ToArgb(), bmp.GetPixel(1, 0).ToArgb());
                Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), bmp.GetPixel(0, 1).ToArgb());
                Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), bmp.GetPixel(1, 1).ToArgb());
            }
        }

        [Fact]
        public void SignedSamplesAreShiftedOntoTheUnsignedRange()
        {
            short[] valores = { -1000, -10, 0, 10, 500, 1000 };
            EscritorDicom esc = ModuloImagem(new EscritorDicom(false), 2, 3, 1, 16, true, "MONOCHROME2");
            esc.Bytes_(0x7FE0, 0x0010, "OW", valores.SelectMany(v => BitConverter.GetBytes(v)).ToArray());
            string strArquivo = Path.Combine(strPasta, "sinal.dcm");
            // Unlike the old-type file, this implicit body has a preamble and a meta group naming
            // its transfer syntax, so it is classified as a Dicom3File.
            File.WriteAllBytes(strArquivo, PreambuloEMeta("1.2.840.10008.1.2").Concat(esc.Bytes).ToArray());

            DicomDecoder dd = new DicomDecoder { DicomFileName = strArquivo };
            Assert.Equal(TypeOfDicomFile.Dicom3File, dd.typeofDicomFile);
            Assert.True(dd.signedImage);
            List<ushort> lista = new List<ushort>();
            dd.GetPixels16(ref lista);
            // Expected values add 32768: -1000 becomes 31768, 0 becomes 32768 and 1000 becomes
            // 33768, so the order of the signed samples is kept. The sum is done in int before the
            // cast.
            Assert.Equal(valores.Select(v => (ushort)(v + 32768)).ToArray(), lista.ToArray());
        }

        [Fact]
        public void FileThatIsNotDicomIsReportedSoAndGivesNoBitmap()
        {
            string strArquivo = Path.Combine(strPasta, "texto.dcm");
            File.WriteAllText(strArquivo, "isto não é um arquivo DICOM, apenas texto comum para o teste");
            Assert.Equal(TypeOfDicomFile.NotDicom, new DicomDecoder { DicomFileName = strArquivo }.typeofDicomFile);
            // For a file with no DICOM structure, the bitmap reader returns null instead of
            // throwing.
            Assert.Null(CBitmap.ReadDicomFileAndCreateBmp(strArquivo));
        }

        [Fact]
        public void UnknownTransferSyntaxIsReported()
        {
            // A 1x1 module without pixel data; only the header classification is checked.
            EscritorDicom esc = ModuloImagem(new EscritorDicom(true), 1, 1, 1, 8, false, "MONOCHROME2");
            string strArquivo = Path.Combine(strPasta, "jpeg.dcm");
            // The meta group names a transfer syntax the decoder does not support, which it
            // reports as DicomUnknownTransferSyntax.
            File.WriteAllBytes(strArquivo, PreambuloEMeta("1.2.840.10008.1.2.4.50").Concat(esc.Bytes).ToArray());
            Assert.Equal(TypeOfDicomFile.DicomUnknownTransferSyntax, new DicomDecoder { DicomFileName = strArquivo }.typeofDicomFile);
        }

        [Fact]
        public void DicomFilesOfAFolderBecomeAnSgiStack()
        {
            // DIP's "N Arquivos DICOM em uma Pilha SGI" (J018).
            string strArquivo1 = CriaDicom16Bits("img01.dcm", pixels16);
            // Enumerable.Reverse yields a reversed copy. pixels16 is a shared static array, so
            // reversing it in place would change it for the other tests.
            CriaDicom16Bits("img02.dcm", Enumerable.Reverse(pixels16).ToArray());
            using (CForm forma = new CForm())
            {
                forma.strExecucao = "Teste";
                // Given the first file, the builder stacks the DICOM files of its folder, one
                // windowed slice per file in name order.
                CFantomaSGI sgi = CFantomaSGI.ToCFantoma_DICOM_HarshaEtAl2013(forma, strArquivo1);
                Assert.Equal(2, sgi.Fatias);
                Assert.Equal(3, sgi.Linhas);
                Assert.Equal(4, sgi.Colunas);
                // Indexing is [slice, row, column]. Slice 0, row 0, column 1 is pixels16[1] = 40,
                // windowed to 51; row 1, column 1 is pixels16[5] = 200, giving 255.
                Assert.Equal(51, sgi[0, 0, 1]);
                Assert.Equal(255, sgi[0, 1, 1]);
                // Slice 1 comes from img02, whose first sample is the last of pixels16, 160, which
                // gives 204.
                Assert.Equal(204, sgi[1, 0, 0]);
            }
        }

        [Fact]
        public void FolderWhoseFirstFileIsNotAnImageStacksTheReadableFiles()
        {
            // J018 on a folder whose first file in name order gives no bitmap: the stack holds the two images.
            File.WriteAllText(Path.Combine(strPasta, "img00.dcm"), "isto não é um arquivo DICOM");
            string strArquivo1 = CriaDicom16Bits("img01.dcm", pixels16);
            CriaDicom16Bits("img02.dcm", Enumerable.Reverse(pixels16).ToArray());
            using (CForm forma = new CForm())
            {
                forma.strExecucao = "Teste";
                CFantomaSGI sgi = CFantomaSGI.ToCFantoma_DICOM_HarshaEtAl2013(forma, strArquivo1);
                // Only the two readable files become slices, and they keep their name order.
                Assert.Equal(2, sgi.Fatias);
                Assert.Equal(51, sgi[0, 0, 1]);
                Assert.Equal(204, sgi[1, 0, 0]);
            }
        }
    }
}
