using System;

namespace QualaLor
{
    // Double
    // Delegate que retorna um double e aceita quatro doubles
    public unsafe delegate double DoubleFromFourDoubles(double anguloGraus, double A, double freq, double faseGraus);
}
