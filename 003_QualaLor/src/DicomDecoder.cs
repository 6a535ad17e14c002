namespace QualaLor
{
    public class DicomDecoder
    {
    }
}
