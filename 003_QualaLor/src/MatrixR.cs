namespace QualaLor
{
    public class MatrixR
    {
    }
}
