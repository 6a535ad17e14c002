namespace QualaLor
{
    public class RoiSegmentationForm
    {
    }
}
