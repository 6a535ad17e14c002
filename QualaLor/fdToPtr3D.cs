using System;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    // Delegate que retorna um ponto 3D e aceita variável int e quatro doubles
    public delegate Point3D fdToPtr3D_Int4R(int x1, double x2, double x3, double x4, double x5);

    // Delegate que retorna um ponto 3D e aceita variável int e cinco doubles
    public delegate Point3D fdToPtr3D_Int5R(int x1, double x2, double x3, double x4, double x5, double x6);

    // Delegate que retorna um ponto 3D e aceita variável int e seis doubles
    public delegate Point3D fdToPtr3D_Int6R(int x1, double x2, double x3, double x4, double x5, double x6, double x7);

    // Delegate que retorna um ponto 3D e aceita variável int e sete doubles
    public delegate Point3D fdToPtr3D_Int7R(int x1, double x2, double x3, double x4, double x5, double x6, double x7, double x8);
}
