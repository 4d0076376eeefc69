/*
 * Layout tree node holding a Guid; the constructor starts Children as an empty list, so children
 * can be added without a null check.
 */
namespace TELTETEC.API {
    public class APILayoutNode {
        public APILayoutNode(System.Guid guid) {
            this.Guid = guid;
            Children = new System.Collections.Generic.List<APILayoutNode>();
        }
        public System.Guid Guid;
        public System.Collections.Generic.List<APILayoutNode> Children;
    }
}
