namespace QualaLor
{
    /// <summary>
    /// Complex vector used by the one-dimensional passes of CFourier. All elements start at 0.
    /// </summary>
    public class VetorComplexo
    {
        public NumeroComplexo[] Vetor;

        public VetorComplexo(int n)
        {
            Vetor = new NumeroComplexo[n];
        }
    }
}
