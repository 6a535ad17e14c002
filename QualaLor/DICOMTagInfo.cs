namespace QualaLor
{
    /// <summary>
    /// One entry of the public DICOM data dictionary: the value representation and the name of a tag.
    /// </summary>
    public class DICOMTagInfo
    {
        public string VR { get; private set; }
        public string TagName { get; private set; }

        public DICOMTagInfo(string theVR, string theTagName)
        {
            VR = theVR;
            TagName = theTagName;
        }
    }
}
