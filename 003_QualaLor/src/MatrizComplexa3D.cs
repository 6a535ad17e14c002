namespace QualaLor
{
    public class MatrizComplexa3D
    {
    }
}
