using PrineMex.Domain.Lec;
using PrineMex.Roundtrip;

namespace PrineMex.LECServiceAgent.Interfaces.IBL.Factories
{
    /// <summary>
    /// Builds the gRPC client that sends message results back to the cloud platform.
    /// </summary>
    public interface IRoundTripJobExecutorFactory
    {
        IRoundtripJobExecutor Create(CloudConfiguration cloudConfiguration);
    }
}
