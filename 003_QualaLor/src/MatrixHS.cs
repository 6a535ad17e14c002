namespace QualaLor
{
    public class MatrixHS
    {
    }
}
