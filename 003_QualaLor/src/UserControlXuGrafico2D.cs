namespace QualaLor
{
    public class UserControlXuGrafico2D
    {
    }
}
