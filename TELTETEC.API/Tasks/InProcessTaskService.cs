/*
 * Adapts an IInProcessTask to the PersistantTask protocol. Start builds the task info and context,
 * marks the info as in-process, and queues the work on the thread pool, returning before the task
 * finishes. The background run and the polling ExecuteNext share state only through _taskContext
 * and _result. The run sets Completed or Exception. Each ExecuteNext call copies progress into the
 * info, then rethrows a stored exception, completes with the result, or asks to be called again.
 */
using System;
using System.Collections.Specialized;
using System.Threading.Tasks;

namespace TELTETEC.API.Tasks
{
    public class InProcessTaskService : PersistantTask
    {
        object _result;
        IInProcessTask _inProcessTask;
        InProcessTaskContext _taskContext;

        public override string TaskName
        {
            get
            {
                // This reports the wrapped task's type name, while PersistantTaskInfo records the
                // type name of this wrapper.
                return _inProcessTask.GetType().FullName;
            }
        }

        public InProcessTaskService(IInProcessTask inProcessTask)
        {
            _inProcessTask = inProcessTask;
        }

        public override async Task<PersistantTaskInfo> Start(ISession session, NameValueCollection parameters, TaskWorker hub)
        {
            //create a task context
            PersistantTaskInfo info = new PersistantTaskInfo(this);
            _taskContext = new InProcessTaskContext(session, info.Id, parameters);

            info.flagAsInProcessTask();
            

            //start the in process task inside its own thread.
            System.Threading.ThreadPool.QueueUserWorkItem(async (s) =>
            {
                // The callback is an async void lambda; execute catches every exception from the
                // task, so a failure is stored on the context instead of escaping the thread-pool
                // callback.
                _result = await execute(_inProcessTask, TaskName, info.Id, session);
            });
             

            return info;
        }

        private async Task<object> execute(IInProcessTask task, string taskName, Guid taskId, ISession session)
        {
            try
            {
                //run code
                var result = await task.ExecuteGeneric(_taskContext);

                //check for cancel
                _taskContext.AbortIfCancelled();

                //set as completed
                _result = result;
                // Completed is set only after the cancel check above passes, so a run cancelled
                // while it was working ends with Exception set instead.
                _taskContext.Completed = true;

                return result;
            }
            catch(Exception err)
            {
                // Any failure, including cancellation, is kept here for the next ExecuteNext poll
                // to rethrow.
                _taskContext.Exception = err;
                return null;
            }

        }

        public override async Task<Next> ExecuteNext(ISession session,PersistantTaskInfo info, object state)
        {
            //update progress info
            info.Title = _taskContext.Title;
            info.Description = _taskContext.Description;
            info.ProgressInPercentage = _taskContext.ProgressInPercentage;

            //report on exceptions
            if (_taskContext.Exception != null)
            {
                // A stored exception takes priority over Completed; TaskWorker wraps this rethrow
                // in a PersistantTaskExecutionException.
                throw _taskContext.Exception;
            }
            
            //if finished task return result
            if (_taskContext.Completed)
            {
                return Next.Complete(_result);
            }

            // Asks to be polled again with state 1; this class never reads that state.
            return Next.This(1);
        }

        public override async Task RequestCancellation(ISession session, PersistantTaskInfo info)
        {
            // Only sets the flag; the task notices it at its own AbortIfCancelled calls or at the
            // check made after it returns.
            _taskContext.Cancelled = true;
        }

    }

}
