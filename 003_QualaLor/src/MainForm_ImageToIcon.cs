namespace QualaLor
{
    public class MainForm_ImageToIcon
    {
    }
}
