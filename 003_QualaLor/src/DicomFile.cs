namespace QualaLor
{
    public class DicomFile
    {
    }
}
