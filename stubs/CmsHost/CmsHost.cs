// Stand-in for the CMS host that loads plug-ins: hands the API its engine and licence
// (IRuntimeProvider), and of the engine (IEngine) only what the API library calls:
// the named key-value stores and TriggerEvent/NewEvent. Everything else throws NotSupportedException.
using System;
using System.Collections.Generic;
using System.Reflection;
using TELTETEC.API;
using TELTETEC.API.KeyValueStore;
using TELTETEC.API.License;
using TELTETEC.API.Tasks;

namespace TELTETEC.Stubs
{
    public class CmsHost : IRuntimeProvider, IEngine
    {
        readonly List<EventData> _events = new List<EventData>();

        /// <summary>
        /// The plug-in assemblies this host has loaded; their tasks are started by name.
        /// </summary>
        public CmsHost(params Assembly[] plugins)
        {
            TaskWorker = new HostTaskWorker(plugins);
        }

        public IEngine Engine { get { return this; } }
        public ILicense License { get; } = new HostLicense();
        public TaskWorker TaskWorker { get; }
        public IKeyValueStores Stores { get; } = new KeyValueStores();

        public event EventHandler<EventData> NewEvent;

        public void TriggerEvent(EventData eventData)
        {
            lock (_events)
                _events.Add(eventData);
            NewEvent?.Invoke(this, eventData);
        }

        /// <summary>
        /// Every event passed to TriggerEvent, in order.
        /// </summary>
        public List<EventData> Events
        {
            get { lock (_events) return new List<EventData>(_events); }
        }

        /// <summary>
        /// Each member from here on only throws NotSupportedException, so a plug-in under this host
        /// that touches sessions, content, storage, debug output or scheduling fails at that call.
        /// </summary>
        public IEditUI EditUI { get { throw new NotSupportedException(); } }
        public ISession ToSession(object session) { throw new NotSupportedException(); }
        public ISession CreateSession(int lcid) { throw new NotSupportedException(); }
        public bool TryLogInSession(ISession session, string username, string password, string twoFactorCode,
            string lastDeviceKey, string clientAddress, out SafeAuthenticationFailureDetails failureReason,
            out SessionUserMeta meta, out string codeRecipient, out string newDeviceKey) { throw new NotSupportedException(); }
        public bool TryLogInSessionWithToken(ISession session, string token,
            out SafeAuthenticationFailureDetails failureReason, out SessionUserMeta meta) { throw new NotSupportedException(); }
        public void EndSession(ISession session) { throw new NotSupportedException(); }
        public bool TryGetSession(Guid sessionId, out ISession session) { throw new NotSupportedException(); }
        public IContent ToAPIContent(object source, QueryOptions options) { throw new NotSupportedException(); }
        public IInnerContent ToAPIInnerContent(object source, QueryOptions options) { throw new NotSupportedException(); }
        public APIDefinition Definition { get { throw new NotSupportedException(); } }
        public IEnumerable<int> GetAllLCIDs() { throw new NotSupportedException(); }
        public void EmitDebugInfo(string message) { throw new NotSupportedException(); }
        public void EmitDebugError(Exception error) { throw new NotSupportedException(); }
        public void EmitDebugWarning(string message) { throw new NotSupportedException(); }
        public ITempStore TempFileStore { get { throw new NotSupportedException(); } }
        public string[] GetStorageIds() { throw new NotSupportedException(); }
        public IFileStorage GetStorage(string id) { throw new NotSupportedException(); }
        public string GetUIConfigPublic() { throw new NotSupportedException(); }
        public void ResetStorages() { throw new NotSupportedException(); }
        public IActionDebugger ActionDebugger { get { throw new NotSupportedException(); } }
        public ITaskScheduler TaskScheduler { get { throw new NotSupportedException(); } }
        public SystemInfo GetSystemInfo() { throw new NotSupportedException(); }
    }
}
