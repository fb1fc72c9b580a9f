using System;
using PrineMex.BL;
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;

namespace PrineMex.LECServiceAgent.BL.Factories
{
    /// <summary>
    /// Takes the database connection and server details from the scan configuration and the keys and access
    /// token from the cloud configuration.
    /// </summary>
    public class ServiceIntegrationConfigurationFactory : IServiceIntegrationConfigurationFactory
    {
        private readonly IScanConfig _scanConfig;

        public ServiceIntegrationConfigurationFactory(IScanConfig scanConfig)
        {
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        public ServiceIntegrationConfiguration Create(CloudConfiguration cloudConfiguration)
        {
            return new ServiceIntegrationConfiguration(_scanConfig.ConnectionString, _scanConfig, cloudConfiguration);
        }
    }
}
