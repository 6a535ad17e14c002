namespace QualaLor
{
    /// <summary>
    /// Complex number with value semantics, so the transforms in CFourier can write Real and Imag
    /// straight into the elements of VetorComplexo.Vetor and MatrizComplexa.Matriz.
    /// </summary>
    public struct NumeroComplexo
    {
        public double Real;
        public double Imag;

        public NumeroComplexo(double real, double imag)
        {
            Real = real;
            Imag = imag;
        }

        public static NumeroComplexo operator +(NumeroComplexo a, NumeroComplexo b) => new NumeroComplexo(a.Real + b.Real, a.Imag + b.Imag);
        public static NumeroComplexo operator -(NumeroComplexo a, NumeroComplexo b) => new NumeroComplexo(a.Real - b.Real, a.Imag - b.Imag);
        public static NumeroComplexo operator *(NumeroComplexo a, NumeroComplexo b) => new NumeroComplexo(a.Real * b.Real - a.Imag * b.Imag, a.Real * b.Imag + a.Imag * b.Real);
        public static NumeroComplexo operator /(NumeroComplexo a, double d) => new NumeroComplexo(a.Real / d, a.Imag / d);

        public override string ToString() => string.Format("({0}; {1})", Real, Imag);
    }
}
