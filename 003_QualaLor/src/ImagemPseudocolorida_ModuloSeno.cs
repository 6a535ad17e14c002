namespace QualaLor
{
    public class ImagemPseudocolorida_ModuloSeno
    {
    }
}
