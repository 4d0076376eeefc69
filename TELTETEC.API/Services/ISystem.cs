/*
 * Declares system maintenance operations: integrity checks and indexing over node ids within a
 * time limit in milliseconds, full reindexing, cache clearing and status reporting.
 */
using System.Collections.Generic;

namespace TELTETEC.API.Services
{
    public interface ISystem
    {
        IEnumerable<int> EnsureIntegrity(IEnumerable<int> nodeId, int maxDurationInMs);

        IEnumerable<int> IndexContents(IEnumerable<int> nodeId, int maxDurationInMs);

        void ReIndexAllContents();

        void ClearCache();
        SystemStatusInfo GetStatusInfo();
    }
}
