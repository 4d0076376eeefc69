/*
 * Supplies view and API sessions, session-token conversion and session lookup by safe id.
 */
using System;

namespace TELTETEC.API
{
    public interface IContextProvider
    {
        ISession WebViewSession { get; }
        ISession WebAPISession { get; }
        string GetConnectionToken(ISession session);
        bool TryGetSessionId(string token, out Guid sessionId);

        ISession TryGetSessionBySafeId(Guid safeSessionGuid);
    }
}
