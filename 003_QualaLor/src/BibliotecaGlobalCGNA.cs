namespace QualaLor
{
    /// <summary>
    /// Nome antigo da biblioteca dos geradores: BibliotecaGlobalCGNA.CGNA é o próprio CGNA.
    /// </summary>
    public static class BibliotecaGlobalCGNA
    {
        public class CGNA : QualaLor.CGNA
        {
        }
    }
}
