// Stand-in for the CMS host's task worker: the host's only part of TaskWorker is to resolve a
// task name to its type among the loaded plug-ins (by [InProcessTask]/[PersistantTask] TaskName,
// or by full type name, which is how persistent tasks are looked up again).
using System;
using System.Linq;
using System.Reflection;
using TELTETEC.API.Tasks;

namespace TELTETEC.Stubs
{
    public class HostTaskWorker : TaskWorker
    {
        readonly Assembly[] _plugins;

        public HostTaskWorker(Assembly[] plugins)
        {
            _plugins = plugins;
        }

        public override Type GetTaskType(string taskName)
        {
            foreach (var type in _plugins.SelectMany(a => a.GetTypes()))
            {
                var inProcess = type.GetCustomAttribute<InProcessTaskAttribute>();
                var persistent = type.GetCustomAttribute<PersistantTaskAttribute>();
                if (type.FullName == taskName || inProcess?.TaskName == taskName || persistent?.TaskName == taskName)
                    return type;
            }
            throw new Exception("Unknown task: " + taskName);
        }
    }
}
