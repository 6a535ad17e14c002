namespace QualaLor
{
    public class UserControlGrafico2DLMD
    {
    }
}
