/*
 * Static access point that forwards every member to one IContextProvider stored by Initialize.
 * Initialize must run before any other member, or the call throws NullReferenceException; calling
 * it again replaces the provider for all callers in the process.
 */
using System;

namespace TELTETEC.API {
    /// <summary>
    /// Gets Context that maps to current user and session
    /// </summary>
    public static class Context {
        private static IContextProvider _provider;

        public static void Initialize(IContextProvider provider) {
            _provider = provider;
        }

        public static ISession WebViewSession {
            get {
                return _provider.WebViewSession;
            }
        }

        public static ISession WebAPISession {
            get {
                return _provider.WebAPISession;
            }
        }

        public static string GetConnectionToken(ISession session) {
            return _provider.GetConnectionToken(session);
        }
        /// <summary>
        /// Both the result and the out value come straight from the provider.
        /// </summary>
        public static bool TryGetSessionId(string token, out System.Guid sessionId) {
            return _provider.TryGetSessionId(token, out sessionId);
        }

        public static ISession TryGetSessionBySafeId(System.Guid safeSessionGuid) {
            return _provider.TryGetSessionBySafeId(safeSessionGuid);
        }
    }
}
