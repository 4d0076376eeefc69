/*
 * Holds one progress report of a database extraction, as filled by GetDatabaseExtractionStatus.
 */
using TELTETEC.Properties;

namespace TELTETEC
{
    public class DatabaseExtractionStatus
    {
        public string Caption;
        public string Description;
        public bool Completed;
        public double ProgressInPercentage;
    }
}
