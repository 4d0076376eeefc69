/*
 * Serializable progress record for a task. Each one is created with a fresh Id, a default title
 * and description, and both timestamps set to now. This record is what gets stored and polled:
 * callers read Title, Description and ProgressInPercentage, and they set Cancelled, which
 * AbortIfCancelled turns into an exception.
 */
using System;

namespace TELTETEC.API.Tasks
{
    /// <summary>
    /// Keeps track of task progress for long running tasks
    /// </summary>
    [Serializable]
    public class PersistantTaskInfo
    {
        public PersistantTaskInfo(PersistantTask task, string title = "Starting", string description = "Please wait...")
        {
            Id = Guid.NewGuid();
            Title = title;
            Description = description;
            ProgressInPercentage = 0;
            TaskName = task.GetType().FullName;
            // TaskStateStorePersistent uses LastAccess for expiry, dropping entries that have not
            // been touched for more than 30 minutes.
            LastAccess = DateTime.Now;
            LastStored = DateTime.Now;
            ScheduledTaskGuid = Guid.Empty;
            
        }

        public void AbortIfCancelled()
        {
            if (Cancelled)
                throw new InProcessTaskCancelException("Task was cancelled. ");
        }

        public Guid Id { get; }
        public Guid ScheduledTaskGuid { get; set; }
        public Guid SessionSafeGuid { get; set; }

        public string TaskName { get; }
        
        //True if task is cancelled.
        public bool Cancelled;

        public DateTime LastAccess;
        public DateTime LastStored;

        //current progress information
        public string Title;
        public string Description;
        public double ProgressInPercentage;


        bool _isInProcessTask;
        internal void flagAsInProcessTask()
        {
            // Internal, so only code in this assembly, such as InProcessTaskService, can mark a
            // task as in-process.
            _isInProcessTask = true;
        }
        public bool IsInProcessTask { get { return _isInProcessTask; } }

        
        public void Progress(double current, double total)
        {
            // Unlike InProcessTaskContext.Progress, this does not clamp: 30 of 20 gives 150. A
            // zero or negative total gives 0.
            if (total <= 0)
            {
                ProgressInPercentage = 0;
            }
            else
            {
                ProgressInPercentage = 100 * current / total;
            }
        }

    }
}
