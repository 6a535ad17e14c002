using System;
using System.IO;
using System.Linq;
using System.Reflection;
using QualaLor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Under Mono a call from this assembly to an overloaded QualaLor constructor is bound by reading
    /// the signatures of every overload with as many parameters, and one that takes a WPF type
    /// (CFantomaSGI(Point3D), CFantoma(Point3D)...) cannot be read there. Such constructors are
    /// invoked by reflection, skipping the overloads whose parameters cannot be read. Inside
    /// QualaLor the same calls are bound directly and need no such step.
    /// </summary>
    internal static class Construtor
    {
        public static T Novo<T>(params object[] args)
        {
            foreach (ConstructorInfo ci in typeof(T).GetConstructors())
            {
                ParameterInfo[] ps;
                try { ps = ci.GetParameters(); } catch (Exception) { continue; }
                if (ps.Length == args.Length && ps.Select((p, i) => p.ParameterType == args[i].GetType()).All(b => b))
                    return (T)ci.Invoke(args);
            }
            throw new MissingMethodException(typeof(T).Name);
        }
    }

    public class SidTests : IDisposable
    {
        private readonly string strPasta;

        public SidTests()
        {
            strPasta = Path.Combine(Path.GetTempPath(), "SidTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strPasta);
        }

        public void Dispose()
        {
            try { Directory.Delete(strPasta, true); } catch (IOException) { }
        }

        [Fact]
        public void SidFileIsReadIntoCFantomaSGI()
        {
            // Slices 1 and 2 of 3, 4 rows, 5 columns. Slice 1 starts at row 1: row 1 has columns 0-1 = 7
            // and 2-4 = 9, row 2 is skipped, row 3 has column 2 = 4. Slice 2 starts at row 0 with
            // columns 3-4 = 5.
            string strArquivo = Path.Combine(strPasta, "fantoma.sid");
            File.WriteAllLines(strArquivo, new[] { "SID:1:2:3:4:5", "1", "0 2 7 3 9", "0 0", "2 1 4", "0", "3 2 5" });

            CFantomaSID sid = new CFantomaSID(strArquivo);
            Assert.Equal(3, sid.Fatias);
            Assert.Equal(4, sid.Linhas);
            Assert.Equal(5, sid.Colunas);
            Assert.Equal(7, sid.Count);
            Assert.Equal(6, sid.ListStrDados.Count);
            Assert.Equal("SID:1:2:3:4:5", sid[0]);

            CFantomaSGI sgi = Construtor.Novo<CFantomaSGI>(sid);
            byte[,,] esperado = new byte[3, 4, 5];
            esperado[1, 1, 0] = esperado[1, 1, 1] = 7;
            esperado[1, 1, 2] = esperado[1, 1, 3] = esperado[1, 1, 4] = 9;
            esperado[1, 3, 2] = 4;
            esperado[2, 0, 3] = esperado[2, 0, 4] = 5;
            for (int f = 0; f < 3; f++)
                for (int l = 0; l < 4; l++)
                    for (int c = 0; c < 5; c++)
                        Assert.Equal(esperado[f, l, c], sgi[f, l, c]);

            CFantomaSID.LiberaEAnula(sid);
            Assert.Null(sid.ListStrDados);
        }

        [Fact]
        public void SidWrittenFromAVolumeReadsBackTheSameVolume()
        {
            CFantomaSGI sgi = new CFantomaSGI(4, 3, 6);
            // Slice 0 and 2 empty, slice 3 with its last row empty.
            sgi[1, 0, 5] = 3; sgi[1, 2, 0] = 1; sgi[1, 2, 1] = 1; sgi[1, 2, 4] = 200;
            sgi[3, 1, 2] = 8; sgi[3, 1, 3] = 8;

            string strArquivo = Path.Combine(strPasta, "ida_volta.sid");
            new CFantomaSID(sgi).SalvaSID(strArquivo);
            Assert.Equal("SID:1:3:4:3:6", File.ReadAllLines(strArquivo)[0]);

            CFantomaSGI sgiLido = Construtor.Novo<CFantomaSGI>(new CFantomaSID(strArquivo));
            Assert.Equal(sgi.Fatias, sgiLido.Fatias);
            Assert.Equal(sgi.Linhas, sgiLido.Linhas);
            Assert.Equal(sgi.Colunas, sgiLido.Colunas);
            for (int n = 0; n < sgi.NVoxels; n++) Assert.Equal(sgi[n], sgiLido[n]);
        }

        [Fact]
        public void FourFieldSidIsReadIntoCFantomaAndWrittenBackByCIO()
        {
            // The layout of CIO.WriteSID, read by CIO.Cria_E_SalvaSGI's path: 5 voxels of id 0, 3 of
            // id 9, 16 of id 0 in 2 slices of 3 rows by 4 columns.
            string strArquivo = Path.Combine(strPasta, "runs.sid");
            string[] linhas = { "SID:2:3:4", "5", "3 9", "16" };
            File.WriteAllLines(strArquivo, linhas);

            CFantomaSID sid = new CFantomaSID(strArquivo);
            Assert.Equal(2, sid.Fatias);
            Assert.Equal(3, sid.Linhas);
            Assert.Equal(4, sid.Colunas);
            Assert.Equal(new[] { "5", "3 9", "16" }, sid.ListStrDados.ToArray());
            CFantoma fan = Construtor.Novo<CFantoma>(sid);
            Assert.Equal(24u, fan.NVoxels);
            for (int n = 0; n < 24; n++) Assert.Equal(n >= 5 && n < 8 ? 9 : 0, fan[n]);

            fan.Nome = Path.Combine(strPasta, "cio.sid");
            CIO.WriteSID(fan);
            Assert.Equal(linhas, File.ReadAllLines(fan.Nome));
        }
    }
}
