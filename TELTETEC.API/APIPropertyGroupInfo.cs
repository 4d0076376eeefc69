/*
 * Display settings for a property group; Border and Inline start as true and ShowTitle as false
 * unless assigned, while size and color stay as strings.
 */
namespace TELTETEC.API {
    public class APIPropertyGroupInfo {
        public System.Guid Guid;
        public string Name;
        public System.Collections.Generic.Dictionary<int, string> NameByLCID;
        public bool Border = true;
        public bool Inline = true;
        public string GroupType;
        public string Height;
        public string Width;
        public string Color;
        public bool ShowTitle;
    }
}
