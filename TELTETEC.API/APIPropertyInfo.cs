/*
 * Data record for one property definition, holding Guids, names, localized texts and per-class
 * settings.
 */
namespace TELTETEC.API {
    /// <summary>
/// Information about a property definition
/// </summary>
    public class APIPropertyInfo {
        public System.Guid Guid;
        public System.Guid ClassGuid;
        public string CodeName;
        public string TypeName;
        public System.Guid RelationGuid;

        public System.Guid ReadGroupGuid;
        public System.Guid WriteGroupGuid;
        public System.Collections.Generic.Dictionary<int, string> NameByLCID;
        public System.Collections.Generic.Dictionary<int, string> DescriptionByLCID;
        /// <summary>
        /// Settings are looked up first by a class Guid and then by setting name, so one property
        /// can carry different settings for each class.
        /// </summary>
        public System.Collections.Generic.Dictionary<System.Guid, System.Collections.Generic.Dictionary<string, string>> SettingsByClassGuid;
        public System.Guid[] LegalClassIdOfRelation;
    }
}
