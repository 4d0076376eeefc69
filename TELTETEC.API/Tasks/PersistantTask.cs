/*
 * Contract for tasks that run in steps. Start creates the task info, then a runner calls
 * ExecuteNext repeatedly. Each call returns a Next that either asks for another call with new
 * state or completes with a result. Cancellation and exception clean-up are optional hooks that do
 * nothing by default.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Specialized;

namespace TELTETEC.API.Tasks
{
    [AttributeUsage(AttributeTargets.Class)]
    public class PersistantTaskAttribute : Attribute
    {
        public string TaskName { get; set; }
  
    }

    public class Next
    {
        object _state;
        object _result;
        action action;

        public object State { get { return _state; } }
        public object Result { get { return _result; } }

        /// <summary>
        /// The constructor is private, so instances come only from This and Complete; each sets
        /// just one of state and result and leaves the other null.
        /// </summary>
        Next(action action)
        {
            this.action = action;
        }

        /// <summary>
        /// True only for Next.This. A Complete result ends the loop, and TaskWorker then drops any
        /// in-process registration.
        /// </summary>
        public bool More { get { return action == action.CallThis;} }

        public static Next This(object newState = null)
        {
            Next n = new Next(action.CallThis);
            n._state = newState;
            return n;
        }

        public static Next Complete(object result = null)
        {
            Next n = new Next(action.Complete);
            n._result = result;
            return n;
        }
    }

    public class PersistantTaskExecutionException : Exception
    {
        public PersistantTaskExecutionException(string message, Exception err) : base(message, err)
        {
        }
    }

    public abstract class PersistantTask
    {
        public abstract Task<PersistantTaskInfo> Start(ISession session, NameValueCollection parameters, TaskWorker hub);
        public abstract Task<Next> ExecuteNext(ISession session, PersistantTaskInfo info, object state);

        public virtual string TaskName { get { return this.GetType().FullName; } }

        public void Notify(PersistantTaskInfo info, string title, string message, string icon)
        {
            Runtime.Engine.TriggerEvent(new TaskNotificationEvent(info.Id, title, message, icon));
        }

        public virtual async Task RequestCancellation(ISession session, PersistantTaskInfo info)
        {
        
        }

        public virtual async Task CleanUpException(ISession session, PersistantTaskInfo info)
        {

        }
    }
}
