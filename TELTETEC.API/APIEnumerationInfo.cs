/*
 * Describes an enumeration: a Guid key, a code name, LCID-keyed names and descriptions, and an
 * array of Guids in Values.
 */
namespace TELTETEC.API {
    /// <summary>
/// Property of type enumeration
/// </summary>
    public class APIEnumerationInfo {
        public System.Guid Guid;
        public string CodeName;
        public System.Collections.Generic.Dictionary<int, string> NameByLCID;
        public System.Collections.Generic.Dictionary<int, string> DescriptionByLCID;
        public System.Guid[] Values;
    }
}
