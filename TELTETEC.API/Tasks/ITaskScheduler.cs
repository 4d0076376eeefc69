/*
 * Declares a task scheduler in which every call takes a session. Queueing a named task with
 * parameters returns a Guid, and cancelling, fetching a result and looking up task info all take a
 * task id.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading.Tasks;

namespace TELTETEC.API.Tasks
{
    public interface ITaskScheduler
    {
        List<PersistantTaskInfo> GetExecutingTasks(ISession session);
        Task<Guid> QueueTask(ISession session, Guid scheduledTaskGuid, string taskName, NameValueCollection parameters);
        Task CancelTask(ISession session, Guid taskId);
        Task<object> GetTaskResult(ISession session, Guid taskId);
        PersistantTaskInfo TryGetTaskInfo(ISession session, Guid taskId);
    }
}
