using System;

using System.Windows;
using System.Drawing;

namespace QualaLor
{
    // Delegate que retorna um double e aceita Sgi
    public unsafe delegate double DoubleFromPhantomSgi(CFantomaSGI fan);

    // Delegate que retorna um double e não recebe parâmetro
    public unsafe delegate double GetDouble();

    // Delegate que retorna um double e aceita variável de um double
    public unsafe delegate double DoubleFromDouble(double x);

    // Delegate que retorna um double e aceita variável de um vetor de float
    public unsafe delegate double fdToR_Array1DFloat(float[] vtr);

    // Delegate que retorna um double e aceita variável de um vetor de double
    public unsafe delegate double fdToR_Array1DR(double[] vtr);

    // Delegate que retorna um double e aceita variável de um vetor de double e delegate
    public unsafe delegate double fdToR_Array1DRDelegate(double[] vtr, DoubleFromDouble funcaoDD);

    // Delegate que retorna um double e aceita variável de uma matriz de double
    public unsafe delegate double fdToR_Array2DR(double[,] mtr);

    // Delegate que retorna um double e aceita variável de um buffer double
    public unsafe delegate double fdToR_Array3DR(double[,,] bufr);

    // Delegate que retorna um double e aceita variável enum e coleção de pontsf
    public unsafe delegate double fdToR_EnumTipoGraficoCPointCollection(
        EnumTipoGrafico enumTipoGrafico, CPointCollection colecaoPtr2d);

    // Delegate que retorna um double e aceita variável int, double e double
    public unsafe delegate double DoubleFromIntAndTwoDoubles(int x1, double x2, double x3);

    // Delegate que retorna um double e aceita variável de pointf e double
    public unsafe delegate double DoubleFromPointFAndDouble(System.Drawing.PointF ptrAB, double x);

    // Delegate que retorna um double e aceita variável de um double e vetor de double
    public unsafe delegate double fdToR_RArray1DR(
        double x, double[] vtr);

    // Delegate que retorna um double e aceita variável de um double e vetor de polinômio
    public unsafe delegate double fdToR_RVectorR(
        double x, VectorR vtrCoeficientesPolinomios);

    // Delegate que retorna um double e aceita uma rnd e dois doubles
    public unsafe delegate double fdToR_Random2R(System.Random rnd, double x, double y);

    // Delegate que retorna um double e aceita uma rnd e três doubles
    public unsafe delegate double fdToR_Random3R(System.Random rnd, double x, double y, double z);

    // Delegate que retorna um double e aceita uma rnd e um int
    public unsafe delegate double fdToR_RandomInt(System.Random rnd, int x);

    // Delegate que retorna um double e aceita uma rnd, um int e um double
    public unsafe delegate double fdToR_RandomIntR(System.Random rnd, int x, double y);

    // Delegate que retorna um double e aceita uma rnd e um double
    public unsafe delegate double fdToR_RandomR(System.Random rnd, double x);

    // Delegate que retorna um double e aceita variável de três doubles
    public unsafe delegate double DoubleFromThreeDoubles(
                            double x1, double x2, double x3);

    // Delegate que retorna um double e aceita variável int, int e double
    public unsafe delegate double DoubleFromTwoIntsAndDouble(int x1, int x2, double x3);

    // Delegate que retorna um double e aceita variável de dois pontos
    public unsafe delegate double fdToR_2Ptr2d(System.Windows.Point ptr2d1, System.Windows.Point ptr2d2);

    // Delegate que retorna um double e aceita variável de dois doubles
    public unsafe delegate double DoubleFromTwoDoubles(double x, double y);

    // Delegate que retorna um double e aceita variável de três int
    public unsafe delegate double DoubleFromThreeInts(int x1, int x2, int x3);
}
