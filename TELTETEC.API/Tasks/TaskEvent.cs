/*
 * Event payload types for task lifecycle notices. Each event class passes a fixed event name, two
 * empty guids, false and 10 to the EventData base together with its payload. The exception event
 * copies the exception's message, stack trace and type name into a plain data object instead of
 * carrying the exception itself.
 */
using System;

namespace TELTETEC.API.Tasks
{
    public class TaskCompletedEvent : EventData
    {
        /// <summary>
        /// Payload is just the task id, raised after a 10 ms delay.
        /// </summary>
        public TaskCompletedEvent(Guid taskId) : base("TaskCompleted", Guid.Empty, Guid.Empty, false, 10, taskId)
        {

        }
    }

    public class TaskExceptionEvent : EventData
    {
        public TaskExceptionEvent(Guid taskId, Exception err) : base("TaskException", Guid.Empty, Guid.Empty, false, 10, new TaskExceptionEventData(taskId, err))
        {

        }
    }

    public class TaskExceptionEventData
    {
        public TaskExceptionEventData(Guid taskId, Exception err)
        {
            TaskId = taskId;
            // Only text is kept, so the payload holds no reference to the live exception; a null
            // err throws here.
            ExceptionMessage = err.Message;
            ExceptionStackTrace = err.StackTrace;
            ExceptionType = err.GetType().FullName;
        }

        public Guid TaskId;
        public string ExceptionMessage;
        public string ExceptionStackTrace;
        public string ExceptionType;
    }

    public class TaskNotificationEvent : EventData
    {
        /// <summary>
        /// Icon may be null, because the Notify overloads without an icon pass null.
        /// </summary>
        public TaskNotificationEvent(Guid taskId, string title, string message, string icon) : base("TaskNotification", Guid.Empty, Guid.Empty, false, 10, new TaskNotificationEventData(taskId, title, message, icon))
        {

        }
    }

    public class TaskNotificationEventData
    {
        public TaskNotificationEventData(Guid taskId, string title, string description, string icon)
        {
            TaskId = taskId;
            Title = title;
            Description = description;
            Icon = icon;
        }

        public Guid TaskId;
        public string Title;
        public string Description;
        public string Icon;
    }
}
