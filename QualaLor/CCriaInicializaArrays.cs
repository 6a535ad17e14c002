/*
 * Allocates arrays of PointCollection and fills every slot with its own new empty collection, so
 * callers can add points without null checks.
 */
using System.Windows.Media;

namespace QualaLor
{
    public class CCriaInicializaArrays
    {
        public static PointCollection[] CriaInicializaArray1D(int tam)
        {
            PointCollection[] array1D = new PointCollection[tam];
            for (int i = 0; i < tam; i++)
            {
                array1D[i] = new PointCollection();
            }
            return array1D;
        }
        public static PointCollection[,] CriaInicializaArray1D (int Colunas, int Linhas)
        {
            // Columns are passed first but the array is indexed rows first: a call with Colunas 3
            // and Linhas 2 yields a [2,3] array.
            PointCollection[,] array2d = new PointCollection[Linhas, Colunas];
            for (int linhas = 0; linhas < Linhas; linhas++)
            {
                for (int colunas = 0; colunas < Colunas; colunas++)
                {
                    array2d[linhas, colunas] = new PointCollection();
                }
            }
            return array2d;
        }
    }
}
