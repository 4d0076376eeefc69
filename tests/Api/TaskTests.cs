/*
 * Drives TaskWorker through both task kinds it runs. InProcessTask subclasses run Execute once and
 * are then polled. PersistantTask subclasses advance one ExecuteNext call at a time, with the
 * state handed back by the caller. Each test instance builds a CmsHost over this assembly and
 * passes it to Runtime.Initialize, so tasks can be started by their TaskName, and the host's
 * recorded Events and Stores can be inspected. RunToEnd is the polling loop the task tests share.
 * The last tests cover progress arithmetic and TaskStateStorePersistent's storage, refresh and
 * 30-minute purge.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using TELTETEC.API;
using TELTETEC.API.Tasks;
using TELTETEC.Stubs;
using Xunit;

namespace TELTETEC.Tests.Api
{
    [InProcessTask(TaskName = "Api.Sum")]
    public class SumTask : InProcessTask<int>
    {
        public override async Task<int> Execute(InProcessTaskContext context)
        {
            // Yielding first makes the rest of Execute, including the result, finish only after
            // Execute has already handed its task back to the caller.
            await Task.Yield();
            context.Title = "Adding";
            // 3 of 12 is 25 percent, the value the first test checks.
            context.Progress(3, 12);
            Notify(context, "Sum", "added");
            return int.Parse(context.Parameters["a"]) + int.Parse(context.Parameters["b"]);
        }
    }

    [InProcessTask(TaskName = "Api.Wait")]
    public class WaitTask : InProcessTask
    {
        public override async Task<object> Execute(InProcessTaskContext context)
        {
            for (int i = 0; i < 1000; i++)
            {
                context.AbortIfCancelled();
                await Task.Delay(5);
            }
            return null;
        }
    }

    [InProcessTask(TaskName = "Api.Fail")]
    public class FailTask : InProcessTask
    {
        public override Task<object> Execute(InProcessTaskContext context)
        {
            throw new InvalidOperationException("boom");
        }
    }

    [PersistantTask(TaskName = "Api.Steps")]
    public class StepsTask : PersistantTask
    {
        public override Task<PersistantTaskInfo> Start(ISession session, NameValueCollection parameters, TaskWorker hub)
        {
            return Task.FromResult(new PersistantTaskInfo(this));
        }

        public override Task<Next> ExecuteNext(ISession session, PersistantTaskInfo info, object state)
        {
            // State is null on the first call, so n runs 1, 2, 3. Next.This(n) hands n back for
            // the next call, and at n == 3 the task completes with "done 3" and progress 3/3,
            // which is 100 percent.
            int n = (int)(state ?? 0) + 1;
            info.Progress(n, 3);
            if (n == 3)
                Notify(info, "Steps", "done", "icon");
            return Task.FromResult(n < 3 ? Next.This(n) : Next.Complete("done " + n));
        }
    }

    /// <summary>
    /// Runtime.Initialize sets up the runtime with each instance's own host. Sharing a named
    /// collection keeps xUnit from running these tests in parallel with other classes in the same
    /// collection.
    /// </summary>
    [Collection("ApiRuntime")]
    public class TaskTests
    {
        readonly CmsHost _host = new CmsHost(typeof(TaskTests).Assembly);
        TaskWorker Worker { get { return _host.TaskWorker; } }

        public TaskTests()
        {
            // Every test gets a fresh host, so Events and Stores start empty, which the Single()
            // checks depend on.
            Runtime.Initialize(_host);
        }

        async Task<Next> RunToEnd(PersistantTaskInfo info)
        {
            // Next.This() with no state starts the loop with More set and a null state. Each pass
            // feeds the returned State into the next step, and the delay spaces out the polls.
            var next = Next.This();
            while (next.More)
            {
                await Task.Delay(5);
                next = await Worker.ExecuteNext(null, info, next.State);
            }
            return next;
        }

        [Fact]
        public async Task InProcessTask_RunsToResult_WithProgressAndNotification()
        {
            var info = await Worker.StartTask(null, "Api.Sum", new NameValueCollection { { "a", "2" }, { "b", "3" } });
            Assert.True(info.IsInProcessTask);
            // The result is 2 + 3 from the "a" and "b" parameters.
            Assert.Equal(5, (await RunToEnd(info)).Result);
            Assert.Equal(("Adding", 25d), (info.Title, info.ProgressInPercentage));
            var data = (TaskNotificationEventData)_host.Events.Single(e => e.Name == "TaskNotification").Data;
            Assert.Equal((info.Id, "Sum", "added"), (data.TaskId, data.Title, data.Description));
            // Finished, so unregistered: a further step fails, wrapped like every other failure.
            await Assert.ThrowsAsync<PersistantTaskExecutionException>(() => Worker.ExecuteNext(null, info, null));
        }

        [Fact]
        public async Task PersistentTask_StepsToCompletion()
        {
            var info = await Worker.StartTask(null, "Api.Steps", null);
            Assert.False(info.IsInProcessTask);
            Assert.Equal("done 3", (await RunToEnd(info)).Result);
            Assert.Equal(100d, info.ProgressInPercentage);
            // Single() holds because StepsTask raises its notification only on the third step.
            Assert.Equal("icon", ((TaskNotificationEventData)_host.Events.Single().Data).Icon);
        }

        [Theory]
        [InlineData("Api.Fail", false, typeof(InvalidOperationException))]
        [InlineData("Api.Wait", true, typeof(InProcessTaskCancelException))]
        public async Task FailureAndCancellation_AreWrapped_ThenCleanedUp(string task, bool cancel, Type inner)
        {
            var info = await Worker.StartTask(null, task, null);
            // Cancellation is requested before any polling. WaitTask checks AbortIfCancelled every
            // 5 ms, so the cancel exception surfaces on a later poll.
            if (cancel)
                await Worker.RequestCancellation(null, info);
            var error = await Assert.ThrowsAsync<PersistantTaskExecutionException>(() => RunToEnd(info));
            Assert.IsType(inner, error.InnerException);
            // After CleanUpException the worker can no longer find a service for this task, so the
            // lookup below throws.
            await Worker.CleanUpException(null, info);
            Assert.ThrowsAny<Exception>(() => Worker.getTaskService(null, info));
        }

        [Fact]
        public async Task CancelledInfo_StopsBeforeTheStep()
        {
            var info = await Worker.StartTask(null, "Api.Steps", null);
            // Marking the info as cancelled is enough for ExecuteNext to throw before running the
            // step, which is why progress stays at 0.
            info.Cancelled = true;
            var error = await Assert.ThrowsAsync<PersistantTaskExecutionException>(() => Worker.ExecuteNext(null, info, null));
            Assert.IsType<InProcessTaskCancelException>(error.InnerException);
            Assert.Equal(0d, info.ProgressInPercentage);
        }

        [Fact]
        public async Task TypeThatIsNoTask_IsRefused()
        {
            // A name that resolves to a type that is not a task is refused with a message starting
            // "Invalid task type".
            var error = await Assert.ThrowsAnyAsync<Exception>(() => Worker.StartTask(null, typeof(TaskTests).FullName, null));
            Assert.StartsWith("Invalid task type", error.Message);
        }

        [Theory]
        [InlineData(3, 12, 25, 25)]
        [InlineData(20, 10, 100, 200)]
        [InlineData(-1, 10, 0, -10)]
        [InlineData(1, 0, 0, 0)]
        public void Progress_ContextClampsInfoDoesNot(double current, double total, double context, double info)
        {
            // The context clamps to 0–100, while the info computes current/total×100 unclamped.
            // 20/10 gives 100 for the context but 200 for the info, and -1/10 gives 0 against -10.
            // A total of 0 gives 0 for both.
            var c = new InProcessTaskContext(null, Guid.Empty, null);
            c.Progress(current, total);
            var i = new PersistantTaskInfo(new StepsTask());
            i.Progress(current, total);
            Assert.Equal((context, info), (c.ProgressInPercentage, i.ProgressInPercentage));
        }

        [Fact]
        public void StateStore_StoresReadsRefreshesAndClears()
        {
            // The store is backed by the host's engine store named "tasks", keyed by the task Id
            // as a string.
            var tasks = new TaskStateStorePersistent("tasks");
            var info = new PersistantTaskInfo(new StepsTask());
            tasks.SetStateAndInfo(info, 7);
            // LastAccess is moved 10 minutes back so the later check can show that a read resets
            // it to now.
            info.LastAccess = DateTime.Now.AddMinutes(-10);

            // A second store over the same named engine store sees the pair and refreshes it.
            var other = new TaskStateStorePersistent("tasks");
            Assert.Equal(7, other.GetStateAndInfo(info.Id).State);
            Assert.True(DateTime.Now.Subtract(info.LastAccess).TotalMinutes < 1);
            // GetAllInfo returns the very object that was stored, not an equal copy.
            Assert.Same(info, tasks.GetAllInfo().Single());
            Assert.Equal(new[] { info.Id.ToString() }, _host.Stores["tasks"].GetAllKeys());
            // Writing to "tasks" leaves other named stores untouched.
            Assert.Empty(_host.Stores["other"].GetAllKeys());

            tasks.Clear(info.Id);
            // After Clear, TryGetInfo returns null while GetInfo throws.
            Assert.Null(other.TryGetInfo(info.Id));
            Assert.ThrowsAny<Exception>(() => tasks.GetInfo(info.Id));
        }

        [Theory]
        [InlineData(29, true)]
        [InlineData(31, false)]
        public void StateStore_PurgesAfter30Minutes(int minutesAgo, bool kept)
        {
            var tasks = new TaskStateStorePersistent("tasks");
            var info = new PersistantTaskInfo(new StepsTask());
            tasks.SetStateAndInfo(info, null);
            info.LastAccess = DateTime.Now.AddMinutes(-minutesAgo);
            // An entry under "tasks" that is not a task pair is dropped along with expired ones.
            // The key count is 1 when the task is kept and 0 otherwise.
            _host.Stores["tasks"]["unreadable"] = "not a task";

            // At 29 minutes the task is kept and at 31 it is purged, so the cut-off lies between.
            Assert.Equal(kept ? 1 : 0, tasks.GetAll().Count);
            Assert.Equal(kept, tasks.TryGetInfo(info.Id) != null);
            Assert.Equal(kept ? 1 : 0, _host.Stores["tasks"].GetAllKeys().Count);
        }
    }
}
