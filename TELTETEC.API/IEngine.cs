/*
 * Engine-wide entry point. It creates, logs in, looks up and ends sessions, converts source
 * objects to API content and inner content, and raises and publishes EventData. It also emits
 * debug info, warnings and errors. Beyond that it exposes the definition, LCIDs, the temp store,
 * file storages by id, key-value stores, the task worker and scheduler, and system info.
 */
using System;
using System.Collections.Generic;
using TELTETEC.API.KeyValueStore;
using TELTETEC.API.Tasks;

namespace TELTETEC.API
{
    public interface IEngine
    {
        ISession ToSession(object session);

        #region Session

        ISession CreateSession(int lcid);

        /// <summary>
        /// Every out parameter here must be assigned by the implementation whatever the bool
        /// result: failure details, session metadata, a code recipient and a new device key.
        /// </summary>
        bool TryLogInSession(ISession session, string username, string password, string twoFactorCode,
            string lastDeviceKey, string clientAddress, out SafeAuthenticationFailureDetails failureReason,
            out SessionUserMeta meta, out string codeRecipient, out string newDeviceKey);

        bool TryLogInSessionWithToken(ISession session, string token,
            out SafeAuthenticationFailureDetails failureReason, out SessionUserMeta meta);

        void EndSession(ISession session);

        bool TryGetSession(Guid sessionId, out ISession session);

        IContent ToAPIContent(object source, QueryOptions options);

        IInnerContent ToAPIInnerContent(object source, QueryOptions options);

        #endregion

        APIDefinition Definition { get; }
        IEnumerable<int> GetAllLCIDs();


        event EventHandler<EventData> NewEvent;

        void TriggerEvent(EventData eventData);

        void EmitDebugInfo(string message);

        void EmitDebugError(Exception error);

        void EmitDebugWarning(string message);

        ITempStore TempFileStore { get; }

        string[] GetStorageIds();
        
        IFileStorage GetStorage(string id);

        string GetUIConfigPublic();

        void ResetStorages();

        IActionDebugger ActionDebugger { get; }

        IKeyValueStores Stores { get; }
        
        TaskWorker TaskWorker { get; }

        ITaskScheduler TaskScheduler { get; }

        SystemInfo GetSystemInfo();
    }
}
