namespace QualaLor
{
    public class ConvertBinaryTxt
    {
    }
}
