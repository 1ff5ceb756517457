// Stand-in for the maker's adtoCommon library (not available): splits a string on one separator.
namespace adtoCommon
{
    public static class StringHelper
    {
        /// <summary>Splits on the separator, keeping empty entries; null gives an empty array.</summary>
        public static string[] SplitString(string source, char separator)
        {
            return source == null ? new string[0] : source.Split(separator);
        }
    }
}
