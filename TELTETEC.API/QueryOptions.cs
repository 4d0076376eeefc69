/*
 * Option set for query calls, obtained only through the two presets because the constructor is
 * private.
 */
namespace TELTETEC.API {


    /// <summary>
    /// For use with IContentProvider Query() operations
    /// </summary>
    public class QueryOptions {
        /// <summary>
        /// Private, so Default and All are the only ways to get an instance; callers then adjust
        /// the public fields.
        /// </summary>
        private QueryOptions() {
            // hide constructor
        }

        /// <summary>
        /// Returns a new object on each read, so changing its fields never affects other callers;
        /// every flag is false and LCID is 0.
        /// </summary>
        public static QueryOptions Default {
            get {
                return new QueryOptions() {
                    AllCultures = false,
                    AllRevisions = false,
                    ExcludeHidden = false,
                    IncludeUnpublished = false,
                    IncludeDeleted = false,
                    IncludeDerived = false,
                    IncludeOnlyDeleted = false,
                    LCID = 0
                };
            }
        }

        /// <summary>
        /// Turns on cultures, revisions, unpublished, deleted and derived content, but leaves
        /// ExcludeHidden and IncludeOnlyDeleted false.
        /// </summary>
        public static QueryOptions All {
            get {
                return new QueryOptions() {
                    AllCultures = true,
                    AllRevisions = true,
                    ExcludeHidden = false,
                    IncludeUnpublished = true,
                    IncludeDeleted = true,
                    IncludeDerived = true,
                    IncludeOnlyDeleted = false,
                    LCID = 0
                };
            }
        }

        public bool AllCultures;
        public bool AllRevisions;
        public bool ExcludeHidden;
        public bool IncludeUnpublished;
        public bool IncludeDeleted;
        public bool IncludeDerived;
        public bool IncludeOnlyDeleted;
        public int LCID;
    }

}
