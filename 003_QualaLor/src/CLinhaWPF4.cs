namespace QualaLor
{
    public class CLinhaWPF4
    {
    }
}
