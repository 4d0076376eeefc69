namespace TELTETEC.API {
    /// <summary>
/// Property of type relation
/// </summary>
    public class APIRelationInfo {
        /// <summary>
        /// Carries only the GUID identifying the relation.
        /// </summary>
        public System.Guid Guid;
    }
}
