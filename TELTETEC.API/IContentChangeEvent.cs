/*
 * Describes one content change: action string, path, info, display name and source session id.
 */
using System;

namespace TELTETEC.API
{
    public interface IContentChangeEvent
    {
        string Action { get; set; }
        ContentPath Path { get; set; }
        ContentInfo Info { get; set; }
        string DisplayName { get; set; }
        Guid SafeSourceSessionId { get; set; }
    }
}
