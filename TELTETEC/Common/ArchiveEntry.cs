namespace TELTETEC.Common
{
    /// <summary>
    /// One file in an archive.
    /// </summary>
    public class ArchiveEntry
    {
        /// <summary>
        /// The file's path inside the archive with backslashes, e.g. App_Data\TELTETEC_Database.archive.
        /// </summary>
        public string PathInArchive;
    }
}
