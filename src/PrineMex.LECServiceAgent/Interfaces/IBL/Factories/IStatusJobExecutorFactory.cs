using PrineMex.Domain.Lec;
using PrineMex.Status;

namespace PrineMex.LECServiceAgent.Interfaces.IBL.Factories
{
    /// <summary>
    /// Builds the gRPC client that sends installation and queue status to the cloud platform.
    /// </summary>
    public interface IStatusJobExecutorFactory
    {
        IStatusJobExecutor Create(CloudConfiguration cloudConfiguration);
    }
}
