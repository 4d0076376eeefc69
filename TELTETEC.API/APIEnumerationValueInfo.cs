/*
 * One enumeration entry holding a Guid key, an integer Value, a code name and LCID-keyed localized
 * texts.
 */
namespace TELTETEC.API {
    public class APIEnumerationValueInfo {
        public System.Guid Guid;
        public int Value;
        public string CodeName;
        public System.Collections.Generic.Dictionary<int, string> NameByLCID;
        public System.Collections.Generic.Dictionary<int, string> DescriptionByLCID;
    }
}
