namespace QualaLor
{
    public class DICOMTagInfo
    {
    }
}
