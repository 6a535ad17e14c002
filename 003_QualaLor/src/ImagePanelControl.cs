namespace QualaLor
{
    public class ImagePanelControl
    {
    }
}
