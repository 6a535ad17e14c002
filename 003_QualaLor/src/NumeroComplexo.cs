namespace QualaLor
{
    public class NumeroComplexo
    {
    }
}
