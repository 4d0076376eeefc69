/*
 * Plain data record describing a content class: Guid and integer identifiers, another class Guid
 * in InheritGuid, LCID-keyed names and descriptions, arrays of property Guids, layout text and
 * string-keyed settings, with no behavior.
 */
namespace TELTETEC.API {
    public class APIContentClassInfo {
        public System.Guid Guid;
        public int Id;
        public System.Guid InheritGuid;
        public string ClassType;
        public string Namespace;
        public string IconSVG;
        public string ClassName;
        public System.Collections.Generic.Dictionary<int, string> NameByLCID;
        public System.Collections.Generic.Dictionary<int, string> DescriptionByLCID;
        public string ModuleName;
        public string ClassGroup;
        public System.Guid[] Properties;
        public System.Guid[] PropertiesWithInherited;
        public string Layout;
        public System.Collections.Generic.Dictionary<string, string> Settings;
    }
}
