using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.BL;

namespace PrineMex.LECServiceAgent.Interfaces.IBL.Factories
{
    /// <summary>
    /// Builds the connection values of the gRPC status and roundtrip clients for a cloud configuration.
    /// </summary>
    public interface IServiceIntegrationConfigurationFactory
    {
        ServiceIntegrationConfiguration Create(CloudConfiguration cloudConfiguration);
    }
}
