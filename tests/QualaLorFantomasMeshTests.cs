using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using QualaLor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ImportadorDeFantomaMESH reads the OBJ that CFantomaSGI.CriaListOBJ writes in the
    /// current culture. Both take WPF types (Point3D, Color), so the test runs where WPF is (it is
    /// skipped under Mono).
    /// </summary>
    public class QualaLorFantomasMeshTests
    {
        [WpfFact]
        public void MeshImporterReadsTheObjWrittenInACommaCulture()
        {
            // One voxel of a 2 x 2 x 2 phantom over the unit cube: vertices 0 and 0,500000 ("F6").
            CultureInfo anterior = Thread.CurrentThread.CurrentCulture;
            string strArquivo = Path.Combine(Path.GetTempPath(), "QualaLorFantomasMeshTests.obj");
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            try
            {
                CFantomaSGI sgi = new CFantomaSGI(2, 2, 2);
                sgi[0, 0, 0] = 1;
                File.WriteAllLines(strArquivo, sgi.CriaListOBJ("fantoma.obj", new Point3D(0, 0, 0), new Point3D(1, 1, 1)));
                Model3D modelo = new ImportadorDeFantomaMESH(Colors.Gray).Load(strArquivo, null, false);
                Assert.Equal(new Rect3D(0, 0, 0, 0.5, 0.5, 0.5), modelo.Bounds);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = anterior;
                File.Delete(strArquivo);
            }
        }

        // Id 1 only on slice 0. The downward slice scans (the phantom's, reached by
        // Tag 160 and the counting windows, and the organ's, reached by VoiFromIds and ToCVoi)
        // stopped above that slice and never returned; run in a Task so a hang fails.
        [Fact]
        public void SliceLimitsOfAnIdOnlyOnSliceZeroComeBack()
        {
            int fmin = -1, fmax = -1, omin = -1, omax = -1;
            Task tarefa = Task.Run(() =>
            {
                CFantomaSGI sgi = new CFantomaSGI(2, 2, 2), sgi4 = new CFantomaSGI(4, 2, 2);
                sgi[0, 0, 0] = sgi4[0, 0, 0] = 1;
                sgi4[1, 0, 0] = 2;
                sgi.ObtemLimitesInclusiveFantoma_FMin_FMax(0, out fmin, out fmax);
                sgi4.ObtemLimitesInclusiveOrgao_FMin_FMax(0, 1, out omin, out omax);
            });
            Assert.True(tarefa.Wait(10000));
            Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { fmin, fmax, omin, omax });
        }

        // Id 2 on the last slice, and on the second-last of a taller phantom, while id 1 is
        // only on slice 0: the organ's end is its own last slice, not the phantom's last.
        [Fact]
        public void OrganSliceLimitsEndAtTheOrgansLastSliceWhenDataReachesTheLastSlices()
        {
            int omax3 = -1, omax4 = -1;
            Task tarefa = Task.Run(() =>
            {
                CFantomaSGI sgi3 = new CFantomaSGI(3, 2, 2), sgi4 = new CFantomaSGI(4, 2, 2);
                sgi3[0, 0, 0] = sgi4[0, 0, 0] = 1;
                sgi3[2, 0, 0] = sgi4[2, 0, 0] = 2;
                sgi3.ObtemLimitesInclusiveOrgao_FMin_FMax(0, 1, out int omin3, out omax3);
                sgi4.ObtemLimitesInclusiveOrgao_FMin_FMax(0, 1, out int omin4, out omax4);
            });
            Assert.True(tarefa.Wait(10000));
            Assert.Equal(new[] { 0, 0 }, new[] { omax3, omax4 });
        }

        // Voxel (2,2,2) of id 1 touches two other id-1 voxels by their edges; the first steps
        // (isolated voxels, then voxels with one id-1 neighbour) find no id 2 on their paths.
        // The step for two neighbours turns one face neighbour of id 2 into id 1, whatever
        // side it draws.
        [Fact]
        public void ConnectingVoxelsWithTwoNeighboursExtendsThem()
        {
            CFantomaSGI sgi = new CFantomaSGI(5, 5, 5);
            sgi[2, 2, 2] = sgi[2, 1, 1] = sgi[2, 3, 1] = 1;
            sgi[2, 2, 3] = sgi[2, 1, 2] = sgi[2, 3, 2] = sgi[1, 2, 2] = sgi[3, 2, 2] = 2;
            Assert.Equal(4, sgi.ConectaVoxelIsolado_0_1_2(1, 2).ContaVoxels((byte)1));
        }

        [Fact]
        public void ObjLineReaderReturnsTheLastLineOfTheFile()
        {
            // The OBJ readers split line by line with CIO.ToArray1DStr; a face on the file's last
            // line (no line end after it) is read, and only then does the reader give null.
            using (StreamReader sr = new StreamReader(new MemoryStream(System.Text.Encoding.ASCII.GetBytes("v 1 2 3\n\nf 1 2 3"))))
            {
                Assert.Equal(new[] { "v", "1", "2", "3" }, CIO.ToArray1DStr(' ', sr, out string l1));
                Assert.Equal(new[] { "f", "1", "2", "3" }, CIO.ToArray1DStr(' ', sr, out string l2));
                Assert.Null(CIO.ToArray1DStr(' ', sr, out string l3));
            }
        }
    }
}
