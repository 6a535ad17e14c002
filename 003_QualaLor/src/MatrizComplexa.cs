namespace QualaLor
{
    public class MatrizComplexa
    {
    }
}
