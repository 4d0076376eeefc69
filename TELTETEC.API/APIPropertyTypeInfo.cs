/*
 * Names a property type by Guid, with a plain name and LCID-keyed localized names.
 */
namespace TELTETEC.API {
    public class APIPropertyTypeInfo {
        public System.Guid Guid;
        public string Name;
        public System.Collections.Generic.Dictionary<int, string> NameByLCID;
    }
}
