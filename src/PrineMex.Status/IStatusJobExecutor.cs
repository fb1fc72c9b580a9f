/*
 * Declares the asynchronous jobs that send partial status, full status and queue information, and
 * it makes the executor disposable.
 */
using System;
using System.Threading.Tasks;

namespace PrineMex.Status
{
    public interface IStatusJobExecutor : IDisposable
    {
        Task SendStatusInfoPartialAsync();
        Task SendStatusInfoFullAsync();
        Task SendQueueInfoAsync();
    }
}
