namespace QualaLor
{
    public class MainForm_ImageArithmetic
    {
    }
}
