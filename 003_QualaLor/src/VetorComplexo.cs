namespace QualaLor
{
    public class VetorComplexo
    {
    }
}
