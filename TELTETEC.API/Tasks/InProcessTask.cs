/*
 * Base types for tasks that run inside the current process. A task subclasses InProcessTask<T>, or
 * InProcessTask for an object result, and implements Execute. Callers that don't know T use
 * IInProcessTask.ExecuteGeneric, which awaits Execute and returns the result as object. The
 * InProcessTaskContext handed in carries the session, task id and parameters, and it is the shared
 * channel between the running task and whoever polls it. The task writes Title, Description and
 * progress and checks Cancelled, while the runner sets Cancelled, Completed and Exception.
 */
using System;
using System.Collections.Specialized;
using System.Threading.Tasks;

namespace TELTETEC.API.Tasks
{
    [AttributeUsage(AttributeTargets.Class)]
    public class InProcessTaskAttribute : Attribute
    {
        public string TaskName { get; set; }
    }

    /// <summary>
    /// All calls are asynchrony and not run within a managed context therefor an external session instance have to be used everywhere to ensure
    /// the correct access roles are used. E.g. no call should call engine instance methods or call constructors of content classes.
    /// Content classes can is loaded through the session. 
    /// </summary>
    public class InProcessTaskContext
    {
        public InProcessTaskContext(ISession session, Guid taskId, NameValueCollection parameters)
        {
            Session = session;
            TaskId = taskId;
            Parameters = parameters;
        }

        public ISession Session { get; }
        public Guid TaskId { get; }
        public NameValueCollection Parameters { get; }

        public bool Cancelled { get; set; }

        /// <summary>
        /// Cancelled is only a flag, so running code stops only where it calls this method; the
        /// exception then leaves Execute through the normal exception path.
        /// </summary>
        public void AbortIfCancelled()
        {
            if (Cancelled)
                throw new InProcessTaskCancelException("Task was cancelled. ");
        }
        
        public bool Completed { get; set; }
        public Exception Exception { get; set; }
        
        //current progress information
        public string Title { get; set; }
        public string Description { get; set; }
        public double ProgressInPercentage { get; set; }
        public void Progress(double currentCount, double totalCount)
        {
            // A zero total gives 0 instead of dividing by zero. Other results are clamped to
            // 0..100: 30 of 20 computes 150 and is stored as 100, and -5 of 20 computes -25 and is
            // stored as 0.
            if (totalCount != 0)
            {
                ProgressInPercentage = 100 * currentCount / totalCount;
                if (ProgressInPercentage < 0)
                    ProgressInPercentage = 0;
                else if (ProgressInPercentage > 100)
                    ProgressInPercentage = 100;
            }
            else
            {
                ProgressInPercentage = 0;
            }

        }
    }

    public class InProcessTaskCancelException : Exception
    {
        public InProcessTaskCancelException(string message) : base (message)
        {
        }

    }

    public interface IInProcessTask
    {
        Task<object> ExecuteGeneric(InProcessTaskContext context);
    }

    public abstract class InProcessTask<T> : IInProcessTask
    {
        public abstract Task<T> Execute(InProcessTaskContext context);
        
        public async Task<object> ExecuteGeneric(InProcessTaskContext context)
        {
            // Returning through Task<object> boxes a value-type T.
            return await Execute(context);
        }

        public void Notify(InProcessTaskContext context, string title, string message, string icon)
        {
            // The event goes through the global Runtime.Engine, keyed by the context's TaskId, so
            // Runtime.Initialize must already have run.
            Runtime.Engine.TriggerEvent(new TaskNotificationEvent(context.TaskId, title, message, icon));
        }

        public void Notify(InProcessTaskContext context, string title, string message)
        {
            Runtime.Engine.TriggerEvent(new TaskNotificationEvent(context.TaskId, title, message, null));

        }

    }

    
    public abstract class InProcessTask : InProcessTask<object>
    {

    }

}
