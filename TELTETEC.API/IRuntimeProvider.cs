/*
 * Exposes the engine, license, task worker and edit UI to runtime code.
 */
using TELTETEC.API.Tasks;

namespace TELTETEC.API
{
    public interface IRuntimeProvider
    {
        IEngine Engine { get; }

        TELTETEC.API.License.ILicense License { get; }

        TaskWorker TaskWorker { get; }

        IEditUI EditUI { get; }
    }
}
