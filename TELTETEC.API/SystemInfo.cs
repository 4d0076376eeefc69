/*
 * Snapshot of system health figures: queue, content, cache and row counts, uptime in seconds, page
 * view and session rates, memory in megabytes, and two lists of recent history samples.
 */
using System.Collections.Generic;

namespace TELTETEC.API
{
    public class SystemInfo
    {
        public int SearchIndexQue;
        public int ContentCount;
        public int ContentCache;
        public int DbRowCount;
        public int QueryCache;
        public int UpTimeSecs;

        public int PageViewsLastMinute;
        public int PageViewsLastHour;
        public double AveragePageExecutionLastHourMs;

        public int SessionCount;
        public int SessionCountLastMinute;

        public double AppPoolMemMb;
        public double ManagedMemMb;

        public List<int> AppRestartsLast12Hours;
        public List<int> AppPoolMemUsageLast30Minute;
    }
}
