/*
 * Queue interface for ActionInfo entries, added whole or from loose fields and read back by count,
 * session guid and names.
 */
using System;
using System.Collections.Generic;

namespace TELTETEC.API
{
    public interface IActionDebugger
    {
        bool Active { get; }
        void Enqueue(ActionInfo info);
        void Enqueue(string category, string name, string details, Guid sessionGuid, string url, double durationMs);
        List<ActionInfo> Dequeue(int maxCount, Guid sessionGuid, string[] names);
    }
}
