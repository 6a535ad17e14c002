/*
 * Looks up a tag string in a shared static dictionary to return its value representation or name,
 * falling back to a fixed string when the tag is absent.
 */
using System.Collections.Generic;

namespace QualaLor
{
    public partial class PublicDICOMDictionary
    {
        private static readonly Dictionary<string, DICOMTagInfo> mPublicDICOMDictionary;

        public static string GetVR(string theTagString)
        {
            // A tag with no entry yields "UN".
            return mPublicDICOMDictionary.ContainsKey(theTagString) ? mPublicDICOMDictionary[theTagString].VR : "UN";
        }

        public static string GetTagName(string theTagString)
        {
            return mPublicDICOMDictionary.ContainsKey(theTagString) ? mPublicDICOMDictionary[theTagString].TagName : "Not in Dictionary";
        }
    }
}
