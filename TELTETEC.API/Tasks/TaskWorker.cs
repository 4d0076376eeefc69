/*
 * Dispatches task lifecycle calls by task name. StartTask resolves the name to a type through the
 * abstract GetTaskType, wraps IInProcessTask types in an InProcessTaskService, and starts the
 * task. In-process services are kept in a static dictionary keyed by task id, since their running
 * state lives only in that object. Later calls find the service again through getTaskService:
 * in-process tasks come from the dictionary, and all others are created as a fresh instance of
 * their type. Completion in ExecuteNext and a call to CleanUpException both remove the in-process
 * entry.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Specialized;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace TELTETEC.API.Tasks
{
    public abstract class TaskWorker
    {
        public abstract Type GetTaskType(string taskName);

        /// <summary>
        /// Static, so every TaskWorker in the process shares it; all access locks the dictionary
        /// itself.
        /// </summary>
        static Dictionary<Guid, InProcessTaskService> _inProcessTasks = new Dictionary<Guid, InProcessTaskService>();

        public async Task<PersistantTaskInfo> StartTask(ISession session, string taskName, NameValueCollection parameters)
        {
            Type taskType = GetTaskType(taskName);

            PersistantTask taskService;

            //lockup Task or InProcessTask
            if (typeof(PersistantTask).IsAssignableFrom(taskType))
            {
                // PersistantTask is checked first, so a type that is both kinds is treated as a
                // persistent task.
                taskService = Activator.CreateInstance(taskType) as PersistantTask;
            }
            else if (typeof(IInProcessTask).IsAssignableFrom(taskType))
            {
                IInProcessTask inProcessTask = Activator.CreateInstance(taskType) as IInProcessTask;
                taskService = new InProcessTaskService(inProcessTask);
            }
            else
            {
                throw new Exception("Invalid task type: " + taskType.FullName);
            }

            //start the task
            PersistantTaskInfo info = await taskService.Start(session, parameters, this);
            
            //register the task if local
            if (taskService is  InProcessTaskService)
            {
                lock(_inProcessTasks)
                {
                    // Registration happens after Start, which has already queued the work on the
                    // thread pool.
                    _inProcessTasks.Add(info.Id, taskService as InProcessTaskService);
                }
            }

            return info;
        }

        public async Task<Next> ExecuteNext(ISession session, PersistantTaskInfo info, object state)
        {
            try
            {
                PersistantTask taskService = getTaskService(session, info);
                // Cancellation is checked both before and after the step, so a cancelled info ends
                // the run with an exception, which the catch below wraps like any other failure.
                info.AbortIfCancelled();

                var next = await taskService.ExecuteNext(session, info, state);
                
                info.AbortIfCancelled();

                // Only a finished task is unregistered here; a failure leaves its entry in place
                // until CleanUpException.
                if (!next.More)
                {
                    //unregister the task if local
                    lock (_inProcessTasks)
                    {
                        if (_inProcessTasks.ContainsKey(info.Id))
                            _inProcessTasks.Remove(info.Id);

                    }
                }

                return next;
            }
            catch(Exception err)
            {
                throw new PersistantTaskExecutionException("Failed during execution of " + info.TaskName, err);
            }
        }


        public Task RequestCancellation(ISession session, PersistantTaskInfo info)
        {
            // A task that is not in-process gets a fresh instance on each call, so its state has
            // to travel in PersistantTaskInfo and the state argument rather than in instance
            // fields.
            PersistantTask taskService = getTaskService(session, info);
            return taskService.RequestCancellation(session, info);
        }

        public Task CleanUpException(ISession session, PersistantTaskInfo info)
        {
            PersistantTask taskService = getTaskService(session, info);

            //unregister the task if local
            lock (_inProcessTasks)
            {
                if (_inProcessTasks.ContainsKey(info.Id))
                    _inProcessTasks.Remove(info.Id);
            }
            
            return taskService.CleanUpException(session, info);
        }

        public PersistantTask getTaskService(ISession session, PersistantTaskInfo info)
        {
            //for local tasks lookup enmemory instance
            if (info.IsInProcessTask )
            {
                lock (_inProcessTasks)
                {
                    if (_inProcessTasks.ContainsKey(info.Id))
                    {
                        return _inProcessTasks[info.Id];
                    }

                    // After a process restart the info still says in-process but the dictionary no
                    // longer has the entry, so the task cannot be resumed.
                    throw new Exception("Unknown InProccessTask. This indicates an aborted InProccessTask due to restart or server crash. Task name: " + info.TaskName);
                }
            }
            
            //do a regular lookup
            Type taskType = GetTaskType(info.TaskName);
            // The as-cast yields null when the resolved type is not a PersistantTask.
            return Activator.CreateInstance(taskType) as PersistantTask;
        }

    }

}
