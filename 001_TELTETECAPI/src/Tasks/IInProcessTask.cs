using System.Threading.Tasks;

namespace TELTETEC.API.Tasks
{
    public interface IInProcessTask
    {
        /// <summary>
        /// The result is untyped, so callers must cast it to the type the task produces.
        /// </summary>
        Task<object> ExecuteGeneric(InProcessTaskContext context);
    }
}
