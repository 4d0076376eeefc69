using System;
using System.IO;

namespace TELTETEC.API {
    /// <summary>
    /// One logged action; the timestamp is in UTC.
    /// </summary>
    public class ActionInfo {
        /// <summary>
        /// Time in UTC when the action happened.
        /// </summary>
        public DateTime UTC;
        /// <summary>
        /// Category is for example "Webb", "Admin", "Purge", "TermSvc", "File", "RSS"
        /// </summary>
        public string Category;
        /// <summary>
        /// Name is for example "Login", "Logout",  "GetData", "UploadFile", "Query"
        /// </summary>
        public string Name;
        /// <summary>
        /// For example the session id.
        /// </summary>
        public string Details;

        /// <summary>
        /// Duration in ms
        /// </summary>
        public double DurationMs;

        /// <summary>
        /// Request header URL
        /// </summary>
        public string Url;

        /// <summary>
        /// User name
        /// </summary>
        public string UserName;

        /// <summary>
        /// Web session id
        /// </summary>
        public System.Guid Session;
    }
}
