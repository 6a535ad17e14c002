namespace QualaLor
{
    public class MainForm_ImageEdgeDetection
    {
    }
}
