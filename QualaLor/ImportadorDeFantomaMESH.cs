using System;
using System.Globalization;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Threading;

namespace QualaLor
{
    /// <summary>
    /// Reads a phantom mesh written as a Wavefront OBJ file ("v x y z" vertices and "f" faces,
    /// whose indices may be "i", "i/t", "i//n" or "i/t/n", 1-based or negative) into a WPF model.
    /// Each object or group ("o" / "g") becomes one GeometryModel3D, faces with more than three
    /// vertices are split into a triangle fan, and every part gets the material colour given to
    /// the constructor.
    /// </summary>
    public class ImportadorDeFantomaMESH
    {
        private readonly Color corMaterial;

        public ImportadorDeFantomaMESH(Color corMaterial)
        {
            this.corMaterial = corMaterial;
        }

        /// <summary>
        /// With a dispatcher the model is built on its thread; with bCongelar it is frozen, so it
        /// can be used from other threads.
        /// </summary>
        public Model3D Load(string strNomeArquivoMESH, Dispatcher dispatcher, bool bCongelar)
        {
            if (dispatcher != null && !dispatcher.CheckAccess())
                return dispatcher.Invoke(new Func<Model3D>(() => Load(strNomeArquivoMESH, null, bCongelar)));

            Model3DGroup grupo = new Model3DGroup();
            Point3DCollection vertices = new Point3DCollection();
            MeshGeometry3D malhaAtual = null;
            // Position in the current part of each vertex already used by it (-1: not yet used).
            int[] vtiIndiceNaParte = new int[0];
            Material material = new DiffuseMaterial(new SolidColorBrush(corMaterial));

            foreach (string strLinhaLida in File.ReadLines(strNomeArquivoMESH))
            {
                string strLinha = strLinhaLida.Trim();
                if (strLinha.Length == 0 || strLinha[0] == '#')
                    continue;
                string[] strsPartes = strLinha.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                switch (strsPartes[0])
                {
                    case "v":
                        vertices.Add(new Point3D(CConverteMistas.ToDouble(strsPartes[1]), CConverteMistas.ToDouble(strsPartes[2]), CConverteMistas.ToDouble(strsPartes[3])));
                        break;
                    case "o":
                    case "g":
                        FechaParte(grupo, malhaAtual, material);
                        malhaAtual = null;
                        break;
                    case "f":
                        if (malhaAtual == null)
                        {
                            malhaAtual = new MeshGeometry3D();
                            vtiIndiceNaParte = new int[vertices.Count];
                            for (int i = 0; i < vtiIndiceNaParte.Length; i++)
                                vtiIndiceNaParte[i] = -1;
                        }
                        if (vtiIndiceNaParte.Length < vertices.Count)
                        {
                            int nAnterior = vtiIndiceNaParte.Length;
                            Array.Resize(ref vtiIndiceNaParte, vertices.Count);
                            for (int i = nAnterior; i < vtiIndiceNaParte.Length; i++)
                                vtiIndiceNaParte[i] = -1;
                        }
                        int[] vtiFace = new int[strsPartes.Length - 1];
                        for (int i = 1; i < strsPartes.Length; i++)
                        {
                            int indice = int.Parse(strsPartes[i].Split('/')[0], CultureInfo.InvariantCulture);
                            indice = indice < 0 ? vertices.Count + indice : indice - 1;
                            if (vtiIndiceNaParte[indice] < 0)
                            {
                                vtiIndiceNaParte[indice] = malhaAtual.Positions.Count;
                                malhaAtual.Positions.Add(vertices[indice]);
                            }
                            vtiFace[i - 1] = vtiIndiceNaParte[indice];
                        }
                        for (int i = 1; i + 1 < vtiFace.Length; i++)
                        {
                            malhaAtual.TriangleIndices.Add(vtiFace[0]);
                            malhaAtual.TriangleIndices.Add(vtiFace[i]);
                            malhaAtual.TriangleIndices.Add(vtiFace[i + 1]);
                        }
                        break;
                }
            }
            FechaParte(grupo, malhaAtual, material);

            if (bCongelar && grupo.CanFreeze)
                grupo.Freeze();
            return grupo;
        }

        private static void FechaParte(Model3DGroup grupo, MeshGeometry3D malha, Material material)
        {
            if (malha == null || malha.TriangleIndices.Count == 0)
                return;
            grupo.Children.Add(new GeometryModel3D(malha, material) { BackMaterial = material });
        }
    }
}
