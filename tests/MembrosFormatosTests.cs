/*
 * Runs QualaLor volume and image code on tiny inputs built in the tests. Phantoms are created
 * through Construtor.Novo from an array whose shape sets the size and filled through the flat
 * indexer. CIO writes them into a per-instance folder, and they are read back voxel by voxel.
 * One-row grey CBitmaps pass through tone transforms and are read back one byte per pixel. The
 * flat index runs slice, row, column: with R rows and C columns, voxel (s, r, c) sits at s * R * C
 * + r * C + c.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using QualaLor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The writers of CIO read back through its readers, and a few of the grey-level
    /// transforms, statistics and string helpers.
    /// </summary>
    public class MembrosFormatosTests : IDisposable
    {
        private readonly string strPasta;

        public MembrosFormatosTests()
        {
            // Unique per instance. xUnit creates one instance per test, so each test writes into
            // its own empty folder.
            strPasta = Path.Combine(Path.GetTempPath(), "MembrosFormatosTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strPasta);
        }

        public void Dispose()
        {
            // An IOException during cleanup is ignored so it does not fail a test that has already
            // run.
            try { Directory.Delete(strPasta, true); } catch (IOException) { }
        }

        // CFantoma(double[,,]) is indexed [row, column, slice]; it is the size constructor that
        // holds no WPF MessageBox, and it is invoked through Construtor.Novo (SidTests.cs).
        private static CFantoma Fantoma4x3x2()
        {
            // In the [row, column, slice] order this is 3 rows, 4 columns and 2 slices, 24 voxels
            // in all.
            CFantoma fan = Construtor.Novo<CFantoma>(new double[3, 4, 2]);
            // Voxels 0 to 7, the first two rows of slice 0, hold 0. From voxel 8 on, each holds
            // 7n, from 56 to 161, all within a byte.
            for (int n = 0; n < 24; n++) fan[n] = (byte)(n < 8 ? 0 : 7 * n);
            return fan;
        }

        [Fact]
        public void SgiHeaderIsColumnsRowsSlicesThenOneBytePerVoxel()
        {
            CFantoma fan = Fantoma4x3x2();
            fan.Nome = Path.Combine(strPasta, "a.sgi");
            CIO.WriteSGI(fan);

            byte[] bytes = File.ReadAllBytes(fan.Nome);
            Assert.Equal(12 + 24, bytes.Length);
            // The header is three little-endian 32-bit integers, 4 columns, 3 rows and 2 slices,
            // followed by the 24 voxel bytes.
            Assert.Equal(new byte[] { 4, 0, 0, 0, 3, 0, 0, 0, 2, 0, 0, 0 }, bytes.Take(12).ToArray());

            // The string overload of Novo reads the written file back.
            CFantoma lido = Construtor.Novo<CFantoma>(fan.Nome);
            Assert.Equal(4, (int)lido.Colunas);
            Assert.Equal(3, (int)lido.Linhas);
            Assert.Equal(2, (int)lido.Fatias);
            for (int n = 0; n < 24; n++) Assert.Equal(fan[n], lido[n]);
        }

        [Fact]
        public void RawHasNoHeader()
        {
            CFantoma fan = Fantoma4x3x2();
            fan.Nome = Path.Combine(strPasta, "b.raw");
            CIO.WriteRAW(fan);
            // The RAW file is exactly Buf1D, the voxels in flat order with no header.
            Assert.Equal(fan.Buf1D, File.ReadAllBytes(fan.Nome));
        }

        [Fact]
        public void BinPacksOneBitPerVoxelLowestBitFirst()
        {
            CFantoma fan = Construtor.Novo<CFantoma>(new double[3, 3, 3]);
            // Voxel n is 1 when n is a multiple of 3, and 0 otherwise.
            for (int n = 0; n < 27; n++) fan[n] = (byte)(n % 3 == 0 ? 1 : 0);
            CFantomaBin fanBin = Construtor.Novo<CFantomaBin>(fan);
            fanBin.Nome = Path.Combine(strPasta, "d.bin");
            CIO.WriteBIN(fanBin);

            byte[] bytes = File.ReadAllBytes(fanBin.Nome);
            // 27 bits need 4 bytes (27 / 8 rounded up) after the 12-byte header.
            Assert.Equal(12 + 4, bytes.Length);
            // Voxels 0, 3 and 6 of the first eight: bits 0, 3 and 6.
            Assert.Equal(0x49, bytes[12]);

            CFantomaBin lido = Construtor.Novo<CFantomaBin>(fanBin.Nome);
            // The count is 27, not the 32 bits the four bytes could hold.
            Assert.Equal(27, lido.NVoxels);
            for (int n = 0; n < 27; n++) Assert.Equal(fanBin[n], lido[n]);
        }

        [Fact]
        public void SidRunsAreReadBackByTheListConstructor()
        {
            CFantoma fan = Fantoma4x3x2();
            fan.Nome = Path.Combine(strPasta, "e.sid");
            CIO.WriteSID(fan);

            string[] linhas = File.ReadAllLines(fan.Nome);
            // The first line joins slices, rows and columns with colons: 2, 3 and 4.
            Assert.Equal("SID:2:3:4", linhas[0]);
            // 8 matches the eight leading voxels that hold 0.
            Assert.Equal("8", linhas[1]);

            // The list constructor takes the file's lines in an ArrayList rather than a path.
            CFantoma lido = Construtor.Novo<CFantoma>(new ArrayList(linhas));
            for (int n = 0; n < 24; n++) Assert.Equal(fan[n], lido[n]);
        }

        [Fact]
        public void PercentualAndCountOfAnId()
        {
            CFantoma fan = Fantoma4x3x2();
            // ContaCT counts the voxels holding id 0, the 8 leading ones.
            Assert.Equal(8, CEstatistica.ContaCT(0, fan));
            // Percentual gives that share in percent: 100 * 8 / 24 = 33.33...
            Assert.Equal(100.0 * 8 / 24, CEstatistica.Percentual((byte)0, fan), 10);
        }

        private static CBitmap Cinza(params int[] tons)
        {
            CBitmap cbmp = new CBitmap(tons.Length, 1);
            // Each tone goes into red, green and blue alike.
            for (int j = 0; j < tons.Length; j++) cbmp[j, 0] = Color.FromArgb(tons[j], tons[j], tons[j]);
            return cbmp;
        }

        private static int[] Tons(CBitmap cbmp)
        {
            int[] tons = new int[cbmp.Width];
            for (int j = 0; j < tons.Length; j++) tons[j] = cbmp.ToByte(j, 0);
            return tons;
        }

        [Fact]
        public void BitPlaneTransforms()
        {
            CBitmap cbmp = Cinza(0, 1, 2, 3, 255, 128);
            // Plane 0 keeps bit 0: the odd tones 1, 3 and 255 become 255, and the even tones 0, 2
            // and 128 become 0.
            Assert.Equal(new[] { 0, 255, 0, 255, 255, 0 }, Tons(cbmp.TransPlanoBits(0)));
            // Argument 1 clears planes 0 and 1: 255 becomes 252, 128 keeps its value, and 1, 2 and
            // 3 become 0.
            Assert.Equal(new[] { 0, 0, 0, 0, 252, 128 }, Tons(cbmp.TransZerarNPlanosBits(1)));
        }

        [Fact]
        public void ThreeLinearFunctionsAndGreySlicing()
        {
            CBitmap cbmp = Cinza(0, 50, 100, 150, 255);
            // (0,0)-(100,50)-(200,250)-(255,255)
            Assert.Equal(new[] { 0, 25, 50, 150, 255 }, Tons(cbmp.Trans3FLinear(new double[,] { { 100, 50 }, { 200, 250 } })));
            // Tones 50 to 150 become 200; the others 10 (mode 1) or unchanged (mode 2).
            Assert.Equal(new[] { 10, 200, 200, 200, 10 }, Tons(cbmp.Trans2FatiasCT(new PointF(50, 10), new PointF(150, 10), 200, 1)));
            // Both ends of the range are inclusive: 50 and 150 become 200 in both modes.
            Assert.Equal(new[] { 0, 200, 200, 200, 255 }, Tons(cbmp.Trans2FatiasCT(new PointF(50, 50), new PointF(150, 150), 200, 2)));
            // Here the result is each tone minus the smallest tone, 10, so 61 gives 51.
            Assert.Equal(new[] { 0, 10, 20, 30, 51 }, Tons(Cinza(10, 20, 30, 40, 61).TransLinear0()));
        }

        [Fact]
        public void SeedFillOf7VoxelsReachesOnlyTheSixFaceNeighbours()
        {
            CFantoma fan = Construtor.Novo<CFantoma>(new double[3, 3, 3]);
            for (int n = 0; n < 27; n++) fan[n] = 1;
            // Arguments: old id 1, new id 2, and the centre (1,1,1) of a 3x3x3 block of ones.
            CFantoma.PreencheEmVoltaDaSemente7(1, 2, 1, 1, 1, fan);
            // The six face neighbours change. The seed itself and the 20 edge and corner voxels
            // keep 1.
            Assert.Equal(6, Enumerable.Range(0, 27).Count(n => fan[n] == 2));
        }

        [Fact]
        public void ContourEraseWorksWhenTheNewIdIsTheOldIdPlusOne()
        {
            // One slice, 3 rows, 4 columns: columns 0-2 hold 1, column 3 holds 2. Voxel (row 1,
            // column 2) has three neighbours of id 1 and touches id 2, so it takes id 2.
            CFantoma fan = Construtor.Novo<CFantoma>(new double[3, 4, 1]);
            // n % 4 == 3 marks column 3 of each row.
            for (int n = 0; n < 12; n++) fan[n] = (byte)(n % 4 == 3 ? 2 : 1);
            CFantoma.ApagaIDContorno3D(false, 1, 2, fan);
            // Row 1, column 2 is flat index 1 * 4 + 2 = 6.
            Assert.Equal(2, fan[1 * 4 + 2]);
        }

        [Fact]
        public void SwapOfTwoEqualDimensionsIsPerformed()
        {
            // 2 slices, 2 rows, 3 columns holding their flat index; rows and slices are swapped.
            CFantoma fan = Construtor.Novo<CFantoma>(new double[2, 3, 2]);
            for (int n = 0; n < 12; n++) fan[n] = (byte)n;
            // The order Colunas, Fatias, Linhas exchanges rows and slices. Both are 2, so the size
            // stays the same. Input slice 1, row 0, column 2 has flat index 1 * 6 + 0 * 3 + 2 = 8.
            CFantoma fanSaida = Construtor.Novo<CFantoma>(fan, new[] { EnumNomesDimensoesFantoma.Colunas, EnumNomesDimensoesFantoma.Fatias, EnumNomesDimensoesFantoma.Linhas });
            // Output slice 0, row 1, column 2 is input slice 1, row 0, column 2.
            Assert.Equal(8, fanSaida[0 * 6 + 1 * 3 + 2]);
        }

        [Fact]
        public void MeanOfABinaryNeighbourhoodWithLabelsZeroAndOneSnapsToTheNearerLabel()
        {
            // Polishing binary images with the mean: one voxel of 1 among eight of 0 gives 0.
            byte[,,] viz = new byte[1, 3, 3];
            viz[0, 1, 1] = 1;
            // The mean of nine values with a single 1 is 1/9 ≈ 0.11. That is nearer label 0 than
            // label 1, so the result is 0.
            Assert.Equal((byte)0, CEstatistica.MedidaTendencia_ImagensBinarias(EnumMedidasTendencia.Média, 0, 1, viz));
        }

        [Fact]
        public void SgiSeedFillOf7VoxelsReachesOnlyTheSixFaceNeighbours()
        {
            CFantomaSGI fan = new CFantomaSGI(3, 3, 3);
            for (int n = 0; n < 27; n++) fan[n] = 1;
            // The ids are passed as bytes, and six face neighbours are expected as in the CFantoma
            // seed test.
            fan.PreencheEmVoltaDaSemente7((byte)1, (byte)2, 1, 1, 1);
            Assert.Equal(6, Enumerable.Range(0, 27).Count(n => fan[n] == 2));
        }

        [Fact]
        public void SgiSwapOfTwoEqualDimensionsIsPerformed()
        {
            // 2 slices, 2 rows, 3 columns holding their flat index; rows and slices are swapped.
            CFantomaSGI fan = new CFantomaSGI(2, 2, 3);
            for (int n = 0; n < 12; n++) fan[n] = (byte)n;
            // The same swap of rows and slices on the SGI class is expected to place the same
            // value, 8, at output slice 0, row 1, column 2.
            CFantomaSGI fanSaida = Construtor.Novo<CFantomaSGI>(fan, new[] { EnumNomesDimensoesFantoma.Colunas, EnumNomesDimensoesFantoma.Fatias, EnumNomesDimensoesFantoma.Linhas });
            // Output slice 0, row 1, column 2 is input slice 1, row 0, column 2.
            Assert.Equal(8, fanSaida[0 * 6 + 1 * 3 + 2]);
        }
    }
}
