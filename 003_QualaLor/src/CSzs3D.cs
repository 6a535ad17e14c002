namespace QualaLor
{
    public class CSzs3D
    {
    }
}
