namespace QualaLor
{
    public class VtCores
    {
    }
}
