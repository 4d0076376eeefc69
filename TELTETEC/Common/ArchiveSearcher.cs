using System;

namespace TELTETEC.Common
{
    /// <summary>
    /// What the setup program asks a website to pack into a download archive: the website's files
    /// and the database export made by a database extraction job. The site receives
    /// <see cref="GetInputObject"/> and answers the search status as an object[].
    /// </summary>
    public class ArchiveSearcher
    {
        public string DatabaseExtractionId;

        public ArchiveSearcher(string databaseExtractionId)
        {
            DatabaseExtractionId = databaseExtractionId;
        }

        /// <summary>The search settings as sent to the site: object[] { databaseExtractionId }.</summary>
        public object GetInputObject()
        {
            return new object[] { DatabaseExtractionId };
        }

        /// <summary>
        /// Turns the site's answer object[] { completed, filesFound, bytesFound, currentPath } into a status.
        /// </summary>
        public static ArchiveSearchStatus GetStatus(object o)
        {
            object[] a = o as object[];
            if (a == null || a.Length < 4)
                throw new ArgumentException("Unexpected search status from the website.");
            return new ArchiveSearchStatus
            {
                Completed = (bool)a[0],
                FilesFound = Convert.ToInt32(a[1]),
                BytesFound = Convert.ToInt64(a[2]),
                CurrentPath = (string)a[3]
            };
        }
    }

    public class ArchiveSearchStatus
    {
        public bool Completed;
        public int FilesFound;
        public long BytesFound;
        public string CurrentPath;
    }
}
